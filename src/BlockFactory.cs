/*
 * Scene singleton that creates a new instance of the block prefab on each call and returns its
 * Block component.
 */
using UnityEngine;
using Assets.Scripts;

public class BlockFactory : SceneSingleton<BlockFactory> {

    public GameObject BlockPreafab;

    public Block GetBlock()
    {
        return Instantiate(BlockPreafab).GetComponent<Block>();
    }
}
