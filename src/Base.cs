using UnityEngine;

public class Base : MonoBehaviour {
}

public class Manager : Base {
}
