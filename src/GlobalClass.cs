using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The glade's hub, on the object named "GlobalClass": the managers, the pet, the clock and time of
/// day, the settings and the texts. It starts the billing.
/// </summary>
public class GlobalClass : MonoBehaviour {
	public static GlobalClass Instance;

	public Game_Manager manager;
	public PetClass pet;
	public GUI_Manager gui;
	public GUI_NewPet new_pet;
	public GarbageClass garbage;
	public Comics_Manager comics;
	public SceneItems_Manager scene_items;
	public Sound_Manager sound_manager;
	public UNI_PlayerState player;
	public ItemsDatabase itemsDatabase;
	public ItemsInventory itemsInventory;

	public double currentTimeUnix;
	public TimesofDay currentToD;
	public int rain_time;
	public bool umbrella;
	public bool paused;
	public bool sound = true;
	public bool notification = true;

	public Color color_morning;
	public Color color_day;
	public Color color_evening;
	public Color color_night;
	public Color color_rain;
	public Color color_morning_pet;
	public Color color_evening_pet;
	public Color color_night_pet;
	public Color color_rain_pet;

	Dictionary<string, string> local;

	void Awake () {
		Instance = this;
		Clock();
	}

	void Start () {
		// The database, inventory and player state sit on this object.
		if (player == null) player = GetComponent<UNI_PlayerState>();
		if (itemsDatabase == null) itemsDatabase = GetComponent<ItemsDatabase>();
		if (itemsInventory == null) itemsInventory = GetComponent<ItemsInventory>();
		GameBillingManager.init();
	}

	void Update () {
		Clock();
	}

	/// <summary>
	/// It rains until rain_time.
	/// </summary>
	public bool rain {
		get { return currentTimeUnix < rain_time; }
	}

	void Clock () {
		currentTimeUnix = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
		currentToD = rain ? TimesofDay.rain : ToD(DateTime.Now.Hour);
	}

	/// <summary>
	/// Morning from 5, day from 11, evening from 17, night from 22.
	/// </summary>
	public static TimesofDay ToD (int hour) {
		if (hour >= 5 && hour < 11) return TimesofDay.morning;
		if (hour >= 11 && hour < 17) return TimesofDay.day;
		if (hour >= 17 && hour < 22) return TimesofDay.evening;
		return TimesofDay.night;
	}

	/// <summary>
	/// The text for key from the shipped Resources/local table (key, tab, text), else key.
	/// </summary>
	public string FindLocal (string key) {
		if (local == null) {
			local = new Dictionary<string, string>();
			TextAsset data = Resources.Load<TextAsset>("local");
			if (data != null) {
				foreach (string line in data.text.Split('\n')) {
					string[] f = line.TrimEnd('\r').Split('\t');
					if (f.Length == 2) local[f[0]] = f[1];
				}
			}
		}
		string text;
		return local.TryGetValue(key, out text) ? text : key;
	}
}
