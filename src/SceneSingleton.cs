using UnityEngine;

/// <summary>
/// Inherit SceneSingleton for a MonoBehaviour that is a singleton limited to the scene.
/// </summary>
/// <typeparam name="T">The type of the mono behaviour.</typeparam>
public class SceneSingleton<T> : OakMonoBehaviour where T : OakMonoBehaviour
{
    protected static T _instance;

    private static object _lock = new object();

    private static bool _applicationIsQuitting = false;


    public static T Instance
    {
        get
        {
            lock( _lock ) {
                if ( _instance == null ) {
                    // An instance already in the scene is preferred; a new GameObject named after
                    // T is created only when none exists.
                    _instance = (T)FindObjectOfType( typeof( T ) );

                    if ( _instance == null ) {
                        var obj = new GameObject ( typeof( T ).Name );
                        // AddComponent runs Awake before this assignment, so a GameSingleton has
                        // already set _instance to the same object.
                        _instance = obj.AddComponent<T> ();
                    }
                }

                return _instance;
            }
        }
    }

	protected SceneSingleton() {}
}
