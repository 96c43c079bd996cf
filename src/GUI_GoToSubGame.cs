/*
 * Saves the game and then opens every mini-game scene whose inspector flag is set, logging each
 * move to UnityMyAnalytics first. There is no pet-age check here, unlike GUI_GoToScene, so the
 * save and loads run at any age.
 */
using UnityEngine;

public class GUI_GoToSubGame : MonoBehaviour {
	
	public bool need_go_bug_game = false;
	public bool need_go_2048_game = false;
	public bool need_go_trexrun_game = false;
	public bool need_go_doggyrun_game = false;
	public bool need_go_memory_game = false;
	public bool need_go_jump_up_game = false;
	public bool need_go_jump_run_game = false;
	public bool need_go_jump_long_game = false;
	
	GlobalClass gv;
	
	void Awake()
	{
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public void GoToApplication()
	{
		// Both saves run before any flag is read, so they happen even when no flag is set.
		gv.manager.SaveGame();
		gv.manager.SaveItems();
		if (need_go_bug_game)
		{
			// Every branch sends the same "fromGlade" and "glade" pair, so these analytics events
			// do not record which mini-game was picked.
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_bug_runner");
		}
		if (need_go_2048_game)
		{
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_2048");
		}
		if (need_go_trexrun_game)
		{
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_trex_runner");
		}
		if (need_go_doggyrun_game)
		{
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_doggy_runner");
		}
		if (need_go_memory_game)
		{
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_memory");
		}
		if (need_go_jump_up_game)
		{
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_jump_up");
		}
		if (need_go_jump_run_game)
		{
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_jump_run");
		}
		if (need_go_jump_long_game)
		{
			UnityMyAnalytics.Instance.ToScene("fromGlade","glade");
			Application.LoadLevel("subgame_jump_long");
		}
	}
}
