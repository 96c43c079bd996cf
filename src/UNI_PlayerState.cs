using UnityEngine;

/// <summary>
/// The player's level and balances; the balances are saved and load again at start.
/// </summary>
public class UNI_PlayerState : MonoBehaviour {
	public static UNI_PlayerState Instance;
	public int level;
	public int petcoins;
	public int acorns;
	public int crystals;

	void Awake () {
		Instance = this;
		petcoins = PlayerPrefs.GetInt("petcoins", petcoins);
		acorns = PlayerPrefs.GetInt("acorns", acorns);
		crystals = PlayerPrefs.GetInt("crystals", crystals);
	}

	public void AddCoins (int _count, CurrencyType _type) {
		if (_type == CurrencyType.petcoins) petcoins += _count;
		if (_type == CurrencyType.acorns) acorns += _count;
		if (_type == CurrencyType.crystals) crystals += _count;
		Save();
	}

	public void RemoveCoins (int _count, CurrencyType _type) {
		AddCoins(-_count, _type);
	}

	public void Save () {
		PlayerPrefs.SetInt("petcoins", petcoins);
		PlayerPrefs.SetInt("acorns", acorns);
		PlayerPrefs.SetInt("crystals", crystals);
	}
}
