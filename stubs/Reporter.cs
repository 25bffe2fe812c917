// Stand-in for Reporter, the in-game log viewer asset: it gathers what Debug.Log and print log,
// and each OnGUIDraw writes to the console the lines it has not shown yet, as its window would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> lines = new List<string>();
    int shown;

    void Awake() => Application.logMessageReceived += Gather;
    void OnDestroy() => Application.logMessageReceived -= Gather;
    void Gather(string condition, string stackTrace, LogType type) => lines.Add(condition);

    public void OnGUIDraw()
    {
        for (; shown < lines.Count; shown++) Console.WriteLine("[log] " + lines[shown]);
    }
}
