using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The component on the block prefab, which BlockFactory.GetBlock hands out.
    /// </summary>
    public class Block : MonoBehaviour
    {
    }
}
