using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;
#if UNITY_ANDROID
using SA.Common.Pattern;
#endif


public class Game_Manager : MonoBehaviour {
	public float savegametimer = 30;
	public float _savegametimer;
	public int lastSaveTime;

	public int loginDeltaTime;


	int notif_id;
	float _notif_send_time;
	float notif_send_time = 5;

	public string notif_sweet_title = string.Empty;
	public string notif_hunger_title= string.Empty;
	public string notif_happy_title= string.Empty;
	public string notif_clean_title= string.Empty;
	public string notif_wash_title= string.Empty;

	public List<string> notif_sweet_message = new List<string>();
	public List<string> notif_hunger_message= new List<string>();
	public List<string> notif_happy_message= new List<string>();
	public List<string> notif_clean_message= new List<string>();
	public List<string> notif_wash_message= new List<string>();
	public List<string> notif_1day_message= new List<string>();
	public List<string> notif_2day_message= new List<string>();
	public List<string> notif_3day_message= new List<string>();
	public List<string> notif_7day_message= new List<string>();
	public List<string> notif_14day_message= new List<string>();
	public List<string> notif_21day_message= new List<string>();
	public List<string> notif_30day_message= new List<string>();

	GlobalClass gv;


	void Awake () {
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) {
			gv.manager = this;
        }
	}

	void OnApplicationPause(bool pauseStatus) {
		gv.paused = pauseStatus;

		if (pauseStatus) {

			if (gv.gui.cr_BottomMenu_controller.GetBool ("Open_SM_BuyGold") ||
				gv.gui.cr_BottomMenu_controller.GetBool ("Open_SM_BuySetGold") ||
				gv.gui.cr_BottomMenu_controller.GetBool ("Open_Instagram") ||
				gv.gui.cr_BottomMenu_controller.GetBool ("Open_ActionUmbrella") ||
				gv.gui.cr_BottomMenu_controller.GetBool ("Open_Action") || 
				gv.gui.ad_show){
				//fix bug pause when open embedded pop-up
			}else{
				UnityEngine.SceneManagement.SceneManager.LoadScene ("loading");
			}			
		} else {
		}
	}

	//fix bug quit second life
	void OnApplicationQuit() {
		SaveGame ();
		SaveItems ();



		if (IdleClicker_Manager.Instance != null)
		{
			IdleClicker_Manager.Instance.Save();
		}
			
	}

	// Use this for initialization
	void Start () {


		UNI_Utility.UnloadUnusedAssets ();


		notif_id = 0;

		CleanAllNotifications ();
		
		//ini
		if (PlayerPrefs.HasKey ("first_manager")) {
			LoadGame ();
			loginDeltaTime = (int)gv.currentTimeUnix - lastSaveTime;
		
			LoadItems ();
		} else {
			lastSaveTime = (int)gv.currentTimeUnix;
			loginDeltaTime = (int)gv.currentTimeUnix - lastSaveTime;

			PlayerPrefs.SetString ("first_manager", "yes");
		}

		if (loginDeltaTime < 0) {
			loginDeltaTime = 0;
		}
			

		DecorIni ();

		//TD Events
		string event_name = "scene_Home Screen";
		Dictionary<string, object> eventArgument = new Dictionary<string, object>();
		eventArgument.Add("currentToD", gv.currentToD.ToString());
		eventArgument.Add("rain", gv.rain);
		Analytics.CustomEvent(event_name, eventArgument); 

	}
	

	// Update is called once per frame
	void Update () {

		//save
		_savegametimer += Time.deltaTime;
		if(_savegametimer >= savegametimer){ 
			_savegametimer = 0;
			lastSaveTime = (int)gv.currentTimeUnix;
			SaveGame ();
			SaveItems ();


			if (IdleClicker_Manager.Instance != null)
			{
				IdleClicker_Manager.Instance.Save();
			}
		}


		if (gv.gui != null) {
			gv.gui.HealtMenuUpdate ();
		}

		//send notif
		#region send notif
		if ((gv.pet.petAge) != 0 && (gv.pet.petAge) != 1)  {
			_notif_send_time += Time.deltaTime;
			if (_notif_send_time >= (notif_send_time) && notif_id <=12) {
				_notif_send_time = 0;
				notif_id++;
				SendNotifications ();
			}
		}

		#endregion


	}

	//save/load

	#region save/load

	public void SaveGame(){

		lastSaveTime = (int)gv.currentTimeUnix;

		PlayerPrefs.SetInt ("level", gv.player.level);
		PlayerPrefs.SetInt ("login", lastSaveTime);

		PlayerPrefs.SetInt ("raintime", gv.rain_time);

		int _petDead = 0;
		if (gv.pet.dead) {
			_petDead = 1;
		}

		PlayerPrefs.SetInt ("petDead", _petDead);

		PlayerPrefs.SetString ("petName", gv.pet.petName);
		PlayerPrefs.SetInt ("pettype", gv.pet.petType);

		PlayerPrefs.SetInt ("petage", gv.pet.petAge);
		PlayerPrefs.SetFloat ("weight", gv.pet.weight);
		PlayerPrefs.SetFloat ("petlifetime", gv.pet.petLifeTime);

		PlayerPrefs.SetFloat ("petbeaty", gv.pet.petBeaty);
		PlayerPrefs.SetFloat ("petHealt_ache", gv.pet.petHealt_ache);

		PlayerPrefs.SetFloat ("petHunger_water", gv.pet.petHunger_water);
		PlayerPrefs.SetFloat ("petHunger_meat", gv.pet.petHunger_meat);
		PlayerPrefs.SetFloat ("petHunger_fish", gv.pet.petHunger_fish);
		PlayerPrefs.SetFloat ("petHunger_vegan", gv.pet.petHunger_vegan);
		PlayerPrefs.SetFloat ("petHunger_fruit", gv.pet.petHunger_fruit);
		PlayerPrefs.SetFloat ("petHunger_sweet", gv.pet.petHunger_sweet);

		PlayerPrefs.SetFloat ("petHappy_activegame", gv.pet.petHappy_activegame);
		PlayerPrefs.SetFloat ("petHappy_braingame", gv.pet.petHappy_braingame);
		PlayerPrefs.SetFloat ("petHappy_sweet", gv.pet.petHappy_sweet);

		PlayerPrefs.SetFloat ("petClean_wash", gv.pet.petClean_wash);
		PlayerPrefs.SetFloat ("petClean_popo", gv.pet.petClean_popo);

		PlayerPrefs.SetFloat ("petBeaty_wash", gv.pet.petBeaty_wash);
		PlayerPrefs.SetFloat ("petBeaty_food", gv.pet.petBeaty_food);

		PlayerPrefs.SetFloat ("totalHunger_water", gv.pet.totalHunger_water);
		PlayerPrefs.SetFloat ("totalHunger_meat", gv.pet.totalHunger_meat);
		PlayerPrefs.SetFloat ("totalHunger_fish", gv.pet.totalHunger_fish);
		PlayerPrefs.SetFloat ("totalHunger_vegan", gv.pet.totalHunger_vegan);
		PlayerPrefs.SetFloat ("totalHunger_fruit", gv.pet.totalHunger_fruit);
		PlayerPrefs.SetFloat ("totalHunger_sweet", gv.pet.totalHunger_sweet);

		PlayerPrefs.SetFloat ("totalHappy_activegame", gv.pet.totalHappy_activegame);
		PlayerPrefs.SetFloat ("totalHappy_braingame", gv.pet.totalHappy_braingame);
		PlayerPrefs.SetFloat ("totalHappy_sweet", gv.pet.totalHappy_sweet);

		PlayerPrefs.SetFloat ("totalClean_wash", gv.pet.totalClean_wash);
		PlayerPrefs.SetFloat ("totalClean_popo", gv.pet.totalClean_popo);

		PlayerPrefs.SetFloat ("totalBeaty_wash", gv.pet.totalBeaty_wash);
		PlayerPrefs.SetFloat ("totalBeaty_food", gv.pet.totalBeaty_food);

		//setting
		int _setting_s = 0;
		int _setting_n = 0;

		if(gv.sound){
			_setting_s = 1;
		}
		if(gv.notification){
			_setting_n = 1;
		}

		PlayerPrefs.SetInt("setting_sound", _setting_s);
		PlayerPrefs.SetInt("setting_notif", _setting_n);
	}



	public void LoadGame(){
		gv.player.level = PlayerPrefs.GetInt ("level");
		lastSaveTime = PlayerPrefs.GetInt ("login");

		gv.rain_time = PlayerPrefs.GetInt ("raintime");

		bool _petdead = false;
		int _getpetDead = PlayerPrefs.GetInt ("petDead");
		if (_getpetDead == 1) {
			_petdead = true;
		}
			
		gv.pet.dead = _petdead;

		gv.pet.petName = PlayerPrefs.GetString ("petName");
		gv.pet.petType = PlayerPrefs.GetInt ("pettype");

		gv.pet.petAge = PlayerPrefs.GetInt ("petage");
		gv.pet.weight = PlayerPrefs.GetFloat ("weight");
		gv.pet.petLifeTime = PlayerPrefs.GetFloat ("petlifetime");

		gv.pet.petHealt_ache = PlayerPrefs.GetFloat ("petHealt_ache");

		gv.pet.petHunger_water = PlayerPrefs.GetFloat ("petHunger_water");
		gv.pet.petHunger_meat = PlayerPrefs.GetFloat ("petHunger_meat");
		gv.pet.petHunger_fish = PlayerPrefs.GetFloat ("petHunger_fish");
		gv.pet.petHunger_vegan = PlayerPrefs.GetFloat ("petHunger_vegan");
		gv.pet.petHunger_fruit = PlayerPrefs.GetFloat ("petHunger_fruit");
		gv.pet.petHunger_sweet = PlayerPrefs.GetFloat ("petHunger_sweet");

		gv.pet.petHappy_activegame = PlayerPrefs.GetFloat ("petHappy_activegame");
		gv.pet.petHappy_braingame = PlayerPrefs.GetFloat ("petHappy_braingame");
		gv.pet.petHappy_sweet = PlayerPrefs.GetFloat ("petHappy_sweet");

		gv.pet.petClean_wash = PlayerPrefs.GetFloat ("petClean_wash");
		gv.pet.petClean_popo = PlayerPrefs.GetFloat ("petClean_popo");;

		gv.pet.petBeaty_wash = PlayerPrefs.GetFloat ("petBeaty_wash");
		gv.pet.petBeaty_food = PlayerPrefs.GetFloat ("petBeaty_food");

		gv.pet.totalHunger_water = PlayerPrefs.GetFloat ("totalHunger_water");
		gv.pet.totalHunger_meat = PlayerPrefs.GetFloat ("totalHunger_meat");
		gv.pet.totalHunger_fish = PlayerPrefs.GetFloat ("totalHunger_fish");
		gv.pet.totalHunger_vegan = PlayerPrefs.GetFloat ("totalHunger_vegan");
		gv.pet.totalHunger_fruit = PlayerPrefs.GetFloat ("totalHunger_fruit");
		gv.pet.totalHunger_sweet = PlayerPrefs.GetFloat ("totalHunger_sweet");

		gv.pet.totalHappy_activegame = PlayerPrefs.GetFloat ("totalHappy_activegame");
		gv.pet.totalHappy_braingame = PlayerPrefs.GetFloat ("totalHappy_braingame");
		gv.pet.totalHappy_sweet = PlayerPrefs.GetFloat ("totalHappy_sweet");

		gv.pet.totalClean_wash = PlayerPrefs.GetFloat ("totalClean_wash");
		gv.pet.totalClean_popo = PlayerPrefs.GetFloat ("totalClean_popo");;

		gv.pet.totalBeaty_wash = PlayerPrefs.GetFloat ("totalBeaty_wash");
		gv.pet.totalBeaty_food = PlayerPrefs.GetFloat ("totalBeaty_food");

		//setting
		bool _setting_s = false;
		bool _setting_n = false;

		if (PlayerPrefs.GetInt ("setting_sound") == 1) {
			_setting_s = true;
		}
		if (PlayerPrefs.GetInt ("setting_notif") == 1) {
			_setting_n = true;
		}

		gv.sound = _setting_s;
		gv.notification = _setting_n;

	}



	//items

	public void SaveItems(){
		List<Item> items = gv.itemsInventory.items;

		foreach(Item x in items)
		{
			//set all items for save
			SaveItem (x);
		}
	}

	public void SaveItem(Item save_item) {
		PlayerPrefs.SetInt("itemID_" + save_item.itemID, save_item.itemCount);
		PlayerPrefs.SetFloat("cd_itemID_" + save_item.itemID, save_item._itemColdDown);
		PlayerPrefs.SetInt("active_itemID_" + save_item.itemID, save_item.itemActive);
	}

	public void LoadItems(){
		for (int i = 0; i <= 3000; i++) {
			if (PlayerPrefs.HasKey ("itemID_" + i)) {
				int _count = PlayerPrefs.GetInt ("itemID_" + i);
				float _cd = PlayerPrefs.GetFloat ("cd_itemID_" + i) + loginDeltaTime;
				int _active = PlayerPrefs.GetInt ("active_itemID_" + i);
				if (_count > 0) {
					gv.itemsInventory.LoadItem (i, _count, _cd, _active);
				}
			}
		}
	}



	//CLEANall

	public void CleanAllPrefs() {
		PlayerPrefs.DeleteAll ();
	}

	public void CleanItemsPrefs(){		
		for (int i = 0; i <= 3000; i++) {
			if (PlayerPrefs.HasKey ("itemID_" + i)) {
				PlayerPrefs.DeleteKey("itemID_" + i);

			}
			if (PlayerPrefs.HasKey ("cd_itemID_" + i)) {
				PlayerPrefs.DeleteKey("cd_itemID_" + i);
			}
		}
	}

	#endregion

	#region DecorIni()

	public void DecorIni(){
		if (gv.itemsInventory != null) {
			foreach (Item _item in gv.itemsInventory.items) {				
				if (_item.itemID == 300 ) { //Umbrella
					gv.umbrella = true;//fix
					gv.comics.ResetAllEmo ();
				}
			}
		}
	}
	#endregion


	public void CleanAllNotifications(){
	}



	public void SendAllNotifications(int _reset){
		if (_reset != 0) {
			for (int i = 0; i <= 12; i++) {
				notif_id = i;

				SendNotifications ();
			}
		} else {
		}

	}

	public void SendNotifications(){

		if (gv.notification) {

		float _time = 3600f;//1hour

		//1
		if (notif_id == 1 ) {//sweet
			int _id = 10;
			int _delay = (int)(gv.pet.petHunger_sweet * 6 * _time);

			if (_delay <= (0.35f * _time)) {
				_delay = (int)(0.35f * _time);
			}

				SendNotification (_id, _delay, NotifType.sweet);
			}
		//2
		if (notif_id == 2 ) {//hungry
			int _id = 20;
			int _delay = (int)(gv.pet.petHunger * 6 * _time);

			if (_delay <= (0.4f * _time)) {
				_delay = (int)(0.4f * _time);
			}
			
			SendNotification (_id, _delay, NotifType.hunger);
		}
		//3
		if (notif_id == 3 ) {//happy
			int _id = 30;
			int _delay = (int)(gv.pet.petHappy * 12 * _time);

			if (_delay <= (0.5f * _time)) {
				_delay = (int)(0.5f * _time);
			}
			
			SendNotification (_id, _delay, NotifType.happy);
		}
		//4
		if (notif_id == 4 ) {//low hygiene BATHROOM
			int _id = 40;
			int _delay = (int)(gv.pet.petClean_popo * 24 * _time);

			if (_delay <= (0.6f * _time)) {
				_delay = (int)(0.6f * _time);
			}
			
			SendNotification (_id, _delay, NotifType.clean);
		}
		//5
		if (notif_id == 5 ) {//dirty
			int _id = 50;
			int _delay = (int)(gv.pet.petClean_wash*48 *_time);

			if (_delay <= (0.7f*_time)) {
				_delay = (int)(0.7f*_time);
			}

			SendNotification (_id, _delay, NotifType.wash);
		}


			//6
			if (notif_id == 6 ) {//1 d
				int _id = 60;
				int _delay = (int)(24 * _time);//1d

				SendNotification (_id, _delay, NotifType.day1);
		}
			//7
			if (notif_id == 7 ) {//2 d
				int _id = 70;
				int _delay = (int)(48 * _time);//2d
				SendNotification (_id, _delay, NotifType.day2);
		}
			//8
			if (notif_id == 8 ) {//3 d
				int _id = 80;
				int _delay = (int)(72 * _time);//3d
				SendNotification (_id, _delay, NotifType.day3);
		}
			//9
			if (notif_id == 9 ) {//7 d
				int _id = 90;
				int _delay = (int)(168 * _time);//7d
				SendNotification (_id, _delay, NotifType.day7);
		}
			//10
			if (notif_id == 10 ) {//2 week
				int _id = 100;
				int _delay = (int)(336 * _time);//14d
				SendNotification (_id, _delay, NotifType.day14);
		}
			//11
			if (notif_id == 11 ) {//3 week
				int _id = 110;
				int _delay = (int)(504 * _time);//21d
				SendNotification (_id, _delay, NotifType.day21);
		}
			//12
		if(notif_id == 12){//30 d
				int _id = 120;
				int _delay = (int)(30 * 24 * _time);//30d
				SendNotification (_id, _delay, NotifType.day30);
		}


		}
	}


	public void SendNotification(int _id, int _delay, NotifType _type){

		//message
		string _title = string.Empty;
		string _message = string.Empty;
		//title
		_title = gv.pet.petName;

		if (_type == NotifType.NONE) {

		}else if(_type == NotifType.sweet)
		{
				
				int n = UnityEngine.Random.Range(0, notif_sweet_message.Count);
				_message = gv.FindLocal(notif_sweet_message[n]);
		}else if(_type == NotifType.hunger)
		{
                int n = UnityEngine.Random.Range(0, notif_hunger_message.Count);
                _message = gv.FindLocal(notif_hunger_message[n]);
		}else if(_type == NotifType.happy)
		{
                int n = UnityEngine.Random.Range(0, notif_happy_message.Count);
                _message = gv.FindLocal(notif_happy_message[n]);
		}else if(_type == NotifType.clean)
		{
                int n = UnityEngine.Random.Range(0, notif_clean_message.Count);
                _message = gv.FindLocal(notif_clean_message[n]);
		}else if(_type == NotifType.wash)
		{
                int n = UnityEngine.Random.Range(0, notif_wash_message.Count);
                _message = gv.FindLocal(notif_wash_message[n]);
		}else if(_type == NotifType.day1)
		{
                int n = UnityEngine.Random.Range(0, notif_1day_message.Count);
                _message = gv.FindLocal(notif_1day_message[n]);
		}else if(_type == NotifType.day2)
		{
                int n = UnityEngine.Random.Range(0, notif_2day_message.Count);
                _message = gv.FindLocal(notif_2day_message[n]);
		}else if(_type == NotifType.day3)
		{
                int n = UnityEngine.Random.Range(0, notif_3day_message.Count);
                _message = gv.FindLocal(notif_3day_message[n]);
		}else if(_type == NotifType.day7)
		{
                int n = UnityEngine.Random.Range(0, notif_7day_message.Count);
                _message = gv.FindLocal(notif_7day_message[n]);
		}else if(_type == NotifType.day14)
		{
                int n = UnityEngine.Random.Range(0, notif_14day_message.Count);
                _message = gv.FindLocal(notif_14day_message[n]);
		}else if(_type == NotifType.day21)
		{
                int n = UnityEngine.Random.Range(0, notif_21day_message.Count);
                _message = gv.FindLocal(notif_21day_message[n]);
		}else if(_type == NotifType.day30)
		{
                int n = UnityEngine.Random.Range(0, notif_30day_message.Count);
                _message = gv.FindLocal(notif_30day_message[n]);
		}

		#if UNITY_ANDROID
		AndroidNotificationBuilder notificationBuilder = new AndroidNotificationBuilder(_id, _title, _message, _delay);
		if (gv.pet.petType == 2) {
			notificationBuilder.SetLargeIcon ("ic_launcher_fox_big");
		}
		if (gv.pet.petType == 3) {
			notificationBuilder.SetLargeIcon ("ic_launcher_cat_big");
		}
		if (gv.pet.petType == 5) {
			notificationBuilder.SetLargeIcon ("ic_launcher_lem_big");
		}
		if (gv.pet.petType == 4) {
			notificationBuilder.SetLargeIcon ("ic_launcher_rabbit_big");
		}
		if (gv.pet.petType == 6) {
			notificationBuilder.SetLargeIcon ("ic_launcher_huskey_big");
		}
		if (gv.pet.petType == 7) {
			notificationBuilder.SetLargeIcon ("ic_launcher_piggy_big");
		}
		notificationBuilder.SetIconName ("ic_launcher");
		Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification (notificationBuilder);
		#endif

	}


    public void SendNotificationReset(){
		notif_id = 0;
	}
}
