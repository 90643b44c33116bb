/*
 * Runs repeating callbacks counted in frames. Awake publishes the component as ins, and each
 * Update counts every timer down, then fires and rewinds it at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls each timer's callback every `frames` frames until RemoveTimer(key).
/// </summary>
public class TimerManager : MonoBehaviour {
    public static TimerManager ins;

    private class Timer {
        public int frames;
        public int left;
        public Action callback;
    }

    private Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    void Awake() {
        ins = this;
    }

    public void AddTimer(object owner, string key, int frames, Action callback) {
        // A key already in use is replaced, which restarts its count.
        timers[key] = new Timer { frames = frames, left = frames, callback = callback };
    }

    public void RemoveTimer(string key) {
        timers.Remove(key);
    }

    void Update() {
        // Keys are copied so callbacks can add or remove timers; TryGetValue skips removed ones.
        foreach (string key in new List<string>(timers.Keys)) {
            Timer timer;
            // With frames 3, left goes 2, 1, 0, so the callback fires every third Update. A value
            // of 1 or less fires every frame.
            if (!timers.TryGetValue(key, out timer) || --timer.left > 0) continue;
            timer.left = timer.frames;
            timer.callback();
        }
    }
}
