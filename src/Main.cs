using UnityEngine;

/// <summary>
/// The start component, on the scene object "GameManager".
/// </summary>
public class Main : MonoBehaviour {
    void Start() {
        AppFacade.Instance.StartUp();
    }
}
