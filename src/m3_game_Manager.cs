using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match-3 board: the pieces on it register here while they exist.
/// </summary>
public class m3_game_Manager : MonoBehaviour {
    public static m3_game_Manager Instance;
    public List<m3_game_element> gems = new List<m3_game_element>();

    private void Awake() {
        Instance = this;
    }
}
