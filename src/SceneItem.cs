using UnityEngine;
using System;

[Serializable]
public class SceneItem
{
    public int itemID;
    public GameObject obj;
    public SceneItemType type;
}
