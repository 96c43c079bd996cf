using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fast-feed game's sides, as pet types: the vegans and the predators.
/// </summary>
public class fastfeed_Game_Manager : MonoBehaviour {
    public static fastfeed_Game_Manager Instance;
    public List<int> vegan_list = new List<int> { (int)PetType.nom, (int)PetType.rabbit, (int)PetType.lemur, (int)PetType.piggy };
    public List<int> predator_list = new List<int> { (int)PetType.fox, (int)PetType.kitten, (int)PetType.husky };

    void Awake() {
        Instance = this;
    }
}
