using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs loaders as coroutines; StopCoroutineEx stops those made by the iterator method of that name.
/// </summary>
public class CoroutineManager : MonoBehaviour {
    public static CoroutineManager ins;

    private Dictionary<IEnumerator, Coroutine> loaders = new Dictionary<IEnumerator, Coroutine>();

    void Awake() {
        ins = this;
    }

    public Coroutine StartLoader(IEnumerator loader) {
        Coroutine coroutine = StartCoroutine(loader);
        loaders[loader] = coroutine;
        return coroutine;
    }

    public void StopCoroutineEx(string name) {
        // An iterator method's compiled type is named "<name>d__N".
        foreach (IEnumerator loader in new List<IEnumerator>(loaders.Keys)) {
            if (loader.GetType().Name.StartsWith("<" + name + ">")) {
                StopCoroutine(loaders[loader]);
                loaders.Remove(loader);
            }
        }
    }
}
