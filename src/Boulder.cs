/*
 * Removes a boulder one second after DestroyBoudler is called, first emitting particles at its
 * position.
 */
using Assets.Scripts.FunctionScripts;
using UnityEngine;

public class Boulder : MonoBehaviour
{
    private Transform _transform;

    private void Awake()
    {
        _transform = GetComponent<Transform>();
    }

    public void DestroyBoudler()
    {
        // The string names the private Destroy method below, so renaming that method breaks this
        // call without a compile error.
        Invoke("Destroy", 1f);
    }

    private void Destroy()
    {
        SceneSingleton<ParticlesCache>.Instance.EmitParts(_transform.position);
        Destroy(gameObject);
    }
}
