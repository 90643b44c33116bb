using System.Collections;
using UnityEngine;

/// <summary>
/// Runs loaders as coroutines; each loader is stopped through the Coroutine StartLoader returns.
/// </summary>
public class CoroutineManager : MonoBehaviour {
    public static CoroutineManager ins;

    void Awake() {
        ins = this;
    }

    public Coroutine StartLoader(IEnumerator loader) {
        return StartCoroutine(loader);
    }
}
