using UnityEngine;

public class OakMonoBehaviour : MonoBehaviour
{
	protected Transform _thisTransform;

    protected virtual void Awake() {
		_thisTransform = transform;
	}

    protected virtual void OnDestroy() {
        // Drops this object from the pool's lists, so a destroyed object is not left there.
        GameObjectCache.Instance.Remove(gameObject);
    }

    /// <summary>
    /// Better way of caching this transform
    /// </summary>
    public Transform CachedTransform { get { return _thisTransform; } }

}
