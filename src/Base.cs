/*
 * An empty MonoBehaviour; Manager derives from it and adds nothing either.
 */
using UnityEngine;

public class Base : MonoBehaviour {
}
