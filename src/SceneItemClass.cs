using UnityEngine;

public class SceneItemClass : MonoBehaviour
{
    public Item item;
    public SceneItem sceneitem;
}
