/*
 * Lets MonoBehaviour Invoke-family calls take a delegate, passing only its method name to Unity,
 * and adds a search for a component up the parent chain.
 */
using UnityEngine;

public delegate void SyvobexTask();

public static class MonoBehaviourExtensions
{
    public static void Invoke(this MonoBehaviour mono, SyvobexTask task, float time)
    {
        // Unity looks the name up on this MonoBehaviour, so the delegate's target is ignored.
        mono.Invoke(task.Method.Name, time);
    }

    public static void InvokeRepeating(this MonoBehaviour mono, SyvobexTask task, float time, float repeatRate)
    {
        mono.InvokeRepeating(task.Method.Name, time, repeatRate);
    }

    public static void CancelInvoke(this MonoBehaviour mono, SyvobexTask task)
    {
        mono.CancelInvoke(task.Method.Name);
    }

    public static bool IsInvoking(this MonoBehaviour mono, SyvobexTask task)
    {
        return mono.IsInvoking(task.Method.Name);
    }

    public static T GetComponentInAncestor<T>(this MonoBehaviour mono) where T : Component
    {
        // Starts at this object itself, so its own component wins over a parent's.
        for (Transform trans = mono.transform; trans != null; trans = trans.parent)
        {
            
            T comp = trans.gameObject.GetComponent<T>();

            if (comp != null)
            {
                return comp;
            }
        }

        return null;
    }
}
