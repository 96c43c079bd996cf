using UnityEngine;

/// <summary>
/// The parts of one stage object of a pet: head, ears, ache and shadow, and the anchors worn items
/// hang on.
/// </summary>
public class PetSpritesClass : MonoBehaviour
{
    public GameObject head_ache_sprite;
    public GameObject head_crop_sprite;
    public GameObject head_sprite;
    public GameObject l_ear;
    public GameObject r_ear;
    public GameObject shadow;
    public GameObject hat;
    public GameObject glass;
    public GameObject necklace;
}
