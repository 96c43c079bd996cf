using UnityEngine;
using System;

/// <summary>
/// The stage prefabs of one pet type.
/// </summary>
[Serializable]
public class PetSpriteCollection
{
    public PetType type;
    public GameObject egg;
    public GameObject small;
    public GameObject teen;
    public GameObject big;
    public GameObject small_sleep;
    public GameObject teen_sleep;
    public GameObject big_sleep;
}
