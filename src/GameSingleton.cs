using UnityEngine;

/// <summary>
/// Inherit from this to create a don't destroy on load singleton.
/// public class MySingleton : GameSingleton<MySingleton> { }
/// </summary>
public class GameSingleton<T> : SceneSingleton<T> where T : OakMonoBehaviour
{
    protected override void Awake()
    {
        // A second copy destroys its whole GameObject, leaving the first as the only instance
        // across scenes; this one may already be the instance if Instance was read before Awake.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        _instance = this as T;

        base.Awake();

        // Unity keeps only root GameObjects across scene loads.
        DontDestroyOnLoad(this);
    }
}
