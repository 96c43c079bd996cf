/*
 * Carries one shop lot; the buy popups read it through their parent field.
 */
using UnityEngine;

public class Forest_UI_ShopButton : MonoBehaviour {
    public ShopLot lot;
}
