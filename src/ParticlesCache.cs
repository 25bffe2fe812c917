using System.Collections;
using UnityEngine;

namespace Assets.Scripts.FunctionScripts
{
    /// <summary>
    /// Emits pooled particles objects, each given back to GameObjectCache after Lifetime seconds.
    /// </summary>
    public class ParticlesCache : SceneSingleton<ParticlesCache>
    {
        public GameObject ParticlesPrefab;
        public float Lifetime = 1f;

        public void EmitParts(Vector3 position)
        {
            // Copies are named after their key.
            string key = ParticlesPrefab.name;
            GameObject parts = GameObjectCache.Instance.Get(key, null, () => {
                GameObject obj = Instantiate(ParticlesPrefab);
                obj.name = key;
                return obj;
            });
            parts.transform.position = position;
            StartCoroutine(ReturnLater(parts));
        }

        IEnumerator ReturnLater(GameObject parts)
        {
            yield return new WaitForSeconds(Lifetime);
            GameObjectCache.Instance.Return(parts);
        }
    }
}
