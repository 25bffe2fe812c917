using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class pools instances of GameObjects organized by key. If there is no GameObject available for the specific
/// key an instance will be created.
/// Usage: 
/// GameObject myAmmo = GameObjectCache.Instance.Get("Ammo");
/// myAmmo.transform.position = new Vector3();
/// 
/// GameObjectCache.Instance.Return(myAmmo);
/// </summary>
public class GameObjectCache
{
    public delegate GameObject Create();
    public delegate void Initialize(GameObject obj);

    private Dictionary<string, List<GameObject>> _gameObjects = new Dictionary<string, List<GameObject>>();

    protected GameObjectCache() { }

    public static GameObjectCache Instance
    {
        get { return SyvobexSingleton<GameObjectCache>.Instance; }
    }

	/// <summary>
	/// Reuses the first inactive object under key and reactivates it before init runs; otherwise
	/// builds one with create or as an empty GameObject and stores it under key.
	/// </summary>
	public GameObject Get(string key, Initialize init = null, Create create = null)
	{
        // Scans every key rather than looking key up; only the matching list is searched.
        foreach (KeyValuePair<string, List<GameObject>> tuple in _gameObjects)
        {
            if (tuple.Key == key)
            {
                foreach (GameObject obj in tuple.Value)
                {
                    if (!obj.activeInHierarchy)
                    {
                        obj.SetActive(true);

                        if (init != null)
                        {
                            init(obj);
                        }
                        
                        return obj;
                    }
                }
            }
        }

        GameObject gameObj;

        if (create != null)
        {
            gameObj = create();
        }
        else
        {
            gameObj = new GameObject();
        }

        // Fresh objects are returned active and get the same init as reused ones.
        if (init != null)
        {
            init(gameObj);
        }

        if (!_gameObjects.ContainsKey(key))
        {
            List<GameObject> gos = new List<GameObject>();
            gos.Add(gameObj);

            _gameObjects.Add(key, gos);
        }
        else
        {
            _gameObjects[key].Add(gameObj);
        }

        return gameObj;
	}
 
	public void Return(GameObject obj)
	{
		// The object stays in its list, and being inactive is what marks it free for Get.
		obj.SetActive(false);
	}

    public void Remove(GameObject obj)
    {
        // Searches every key's list, since the object's name need not equal its key.
        foreach (List<GameObject> gos in _gameObjects.Values)
        {
            gos.Remove(obj);
        }
    }

    public void Clear()
    {
        _gameObjects.Clear();
    }
}
