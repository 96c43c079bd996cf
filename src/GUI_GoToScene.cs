/*
 * Saves the game through the shared GlobalClass manager and, if the pet's age is neither 0 nor 1,
 * opens each destination scene whose inspector flag is set. Every set flag first reports the move
 * to UnityMyAnalytics with a "fromGlade" source and then asks Application.LoadLevel for its scene.
 */
using UnityEngine;

public class GUI_GoToScene : MonoBehaviour {

	public bool need_go_instagram = false;
	public bool need_go_fastfeed_game = false;
	public bool need_go_tapbug_game = false;
	public bool need_go_map = false;
	public bool need_go_beauty_contest = false;
	public bool need_go_waterfall = false;
	public bool need_go_marketplace = false;
	public bool need_go_shop = false;
	public bool need_go_forest = false;
	public bool need_go_beach = false;
	public bool need_go_home = false;
	public bool need_go_laboratory = false;
	public bool need_go_m3game = false;

	GlobalClass gv;

	void Awake()
	{
		// Caches the shared GlobalClass, found by object name, so GoToApplication can read the pet
		// and the save manager from it.
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void GoToApplication()
	{
		// Saving comes before the age check, so progress is written even when the pet is too young
		// to leave and no scene loads.
		if (gv != null) 
		{
			gv.manager.SaveGame();
			gv.manager.SaveItems();
		}

		// Ages 0 and 1 block every destination, and any other value lets the flags below act.
		if ((gv.pet.petAge != 0) && (gv.pet.petAge != 1))
		{		
			// The flags are separate ifs checked in this order, so if more than one is set, each
			// logs its own event and requests its own scene.
			if (need_go_instagram)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","instagram");
				Application.LoadLevel("instagram");
			}
			if (need_go_map)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","map");
				Application.LoadLevel("map");
			}
			if (need_go_beauty_contest)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","contest_beauty");
				Application.LoadLevel("contest_beauty");
			}
			if (need_go_fastfeed_game)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","subgame_fast_feed");
				Application.LoadLevel("subgame_fast_feed");
			}
			if (need_go_tapbug_game)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","subgame_tap_bug");
				Application.LoadLevel("subgame_tap_bug");
			}
			if (need_go_waterfall)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","waterfall");
				Application.LoadLevel("waterfall");
			}
			if (need_go_marketplace)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","marketplace");
				Application.LoadLevel("marketplace");
			}
			// The analytics label here is "shop" while the scene loaded is "shop_inside".
			if (need_go_shop)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","shop");
				Application.LoadLevel("shop_inside");
			}
			if (need_go_forest)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","forest");
				Application.LoadLevel("forest");
			}
			if (need_go_beach)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","beach");
				Application.LoadLevel("beach");
			}
			if (need_go_home)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","home");
				Application.LoadLevel("home");
			}
			if (need_go_laboratory)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade","laboratory");
				Application.LoadLevel("laboratory");
			}
			if (need_go_m3game)
			{
				UnityMyAnalytics.Instance.ToScene("fromGlade", "m3_map");
				Application.LoadLevel("m3_map");
			}
		}
	}
}
