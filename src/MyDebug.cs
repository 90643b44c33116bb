/*
 * Log passes any message unchanged to Unity's Debug.Log.
 */
using UnityEngine;

public class MyDebug {
    public static void Log(object message) {
        Debug.Log(message);
    }
}
