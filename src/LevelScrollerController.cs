using System;
using UnityEngine;

/// <summary>
/// Shows one of the worlds 1 to WorldCount at a time; the arrows loop round.
/// </summary>
public class LevelScrollerController : MonoBehaviour
{
    public event Action<int, int> WorldInDisplayChanged;
    public int WorldCount = 1;
    private int _world = 1;

    public void NextWorld()
    {
        ShowWorld(_world % WorldCount + 1);
    }

    public void PreviousWorld()
    {
        ShowWorld((_world + WorldCount - 2) % WorldCount + 1);
    }

    void ShowWorld(int newWorld)
    {
        int oldWorld = _world;
        _world = newWorld;
        if (WorldInDisplayChanged != null)
            WorldInDisplayChanged(oldWorld, newWorld);
    }
}
