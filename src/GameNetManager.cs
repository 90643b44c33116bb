using UnityEngine;

public class GameNetManager : MonoBehaviour {
}
