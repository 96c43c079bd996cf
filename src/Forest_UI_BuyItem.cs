/*
 * Fills a purchase confirmation panel from one ShopLot, taken from the parent shop button when one
 * is set. It picks the icon atlas by lot type, replays the icon tweens and shows the special and
 * discount marks. It then sets the question text, price and buttons for a free item, for one the
 * player can afford, or for one the player's acorns don't cover.
 */
using UnityEngine;

public class Forest_UI_BuyItem : MonoBehaviour {
    public Forest_UI_ShopButton parent;
    public ShopLot lot;
    public GameObject btn_ok;
    public GameObject btn_no;
    public GameObject btn_back;
    public GameObject btn_buycoin;
    public GameObject icon;
    public GameObject label;
    public GameObject price;
    public GameObject offersprite;
    public GameObject offerlabel;
    public GameObject specialsprite;

    public void Change() {
        if (parent != null) {
            lot = parent.lot;
        }

        // Hats, glasses and necklaces use iconsAtlas; loot, prerecvisits and forest_shop use
        // iconsCollectionAtlas; every other type uses interfaceAtlas.
        if (lot.lotType != LotType.hat && lot.lotType != LotType.glass && lot.lotType != LotType.necklace) {
            if (lot.lotType == LotType.loot || lot.lotType == LotType.prerecvisits || lot.lotType == LotType.forest_shop) {
                icon.GetComponent<UISprite>().atlas = Forest_UI_Manager.Instance.iconsCollectionAtlas;

            } else {
                icon.GetComponent<UISprite>().atlas = Forest_UI_Manager.Instance.interfaceAtlas;
            }
        } else {
            icon.GetComponent<UISprite>().atlas = Forest_UI_Manager.Instance.iconsAtlas;

        }
        icon.GetComponent<UISprite>().spriteName = lot.iconName;

        UITweenCollections tweens = icon.GetComponent<UITweenCollections>();
        if (tweens == null) {
            Debug.LogError(name + " no have tweencollection");
        } else {
            // With zero duration, the reverse play of pos_1 finishes at once; the 0.5 s duration
            // is then put back so later plays animate.
            tweens.pos_1.duration = 0;
            tweens.pos_1.PlayReverse();
            tweens.pos_1.duration = 0.5f;
            tweens.pos_0.PlayForward();
        }

        if (lot.lotSubType != LotSubType.special) {
            specialsprite.SetActive(false);
        } else {
            specialsprite.SetActive(true);

        }
        if (lot.lotdiscount <= 0) {
            offersprite.SetActive(false);
        } else {
            offersprite.SetActive(true);
            offerlabel.GetComponent<UILabel>().text = lot.lotdiscount.ToString() + "%";
        }

        // A gift, or a price of zero or less, counts as free; the discount sprite turned on above
        // is hidden again here even when lotdiscount is positive.
        if (lot.lotprice <= 0 || lot.lotType == LotType.gift) {
            label.GetComponent<UILabel>().text = "Receive a free " + lot.lotName + "?";
            price.GetComponent<UILabel>().text = string.Empty;
            price.SetActive(false);
            offersprite.SetActive(false);
            btn_ok.SetActive(true);
            btn_no.SetActive(true);
            btn_back.SetActive(false);
            btn_buycoin.SetActive(false);
        } else {

            label.GetComponent<UILabel>().text = "You want to buy a " + lot.lotName + "?";
            price.GetComponent<UILabel>().text = string.Empty + lot.lotprice;

            // With too few acorns, the confirm button is replaced by the buy-coin button, while
            // the decline button stays.
            if (UNI_PlayerState.Instance.acorns >= lot.lotprice) {
                btn_ok.SetActive(true);
                btn_no.SetActive(true);
                btn_back.SetActive(false);
                btn_buycoin.SetActive(false);
            } else {
                btn_ok.SetActive(false);
                btn_no.SetActive(true);
                btn_back.SetActive(false);
                btn_buycoin.SetActive(true);
            }
            price.SetActive(true);


        }
    }

}
