using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene prefab of every item that can be worn.
/// </summary>
public class ItemSpriteCollections : MonoBehaviour
{
    public List<SceneItem> items_collection = new List<SceneItem>();
}
