/*
 * Repeating timers kept by name, all advanced by TimerManager's Update. Adding under a name
 * already in use replaces that timer and restarts its elapsed time at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public float Interval;
        public float Elapsed;
        public Action<object[]> Callback;
    }

    private static readonly Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    public static void AddTimerRepeat(string _name, float _interval, Action<object[]> _callback)
    {
        timers[_name] = new Timer { Interval = _interval, Callback = _callback };
    }

    public static void Destroy(string _name)
    {
        timers.Remove(_name);
    }

    void Update()
    {
        // Iterates a copy so that a callback can add or remove timers.
        foreach (Timer timer in new List<Timer>(timers.Values))
        {
            timer.Elapsed += Time.deltaTime;
            // A frame longer than the interval fires more than once: with interval 0.5 and
            // deltaTime 1, the callback runs twice.
            while (timer.Elapsed >= timer.Interval)
            {
                timer.Elapsed -= timer.Interval;
                timer.Callback(null);
            }
        }
    }
}
