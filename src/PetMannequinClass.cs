using UnityEngine;
using System.Collections.Generic;

public class PetMannequinClass : MonoBehaviour
{
    public List<GameObject> dirtys = new List<GameObject>();
}
