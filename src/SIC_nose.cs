using UnityEngine;

public class SIC_nose : MonoBehaviour
{
    public GameObject nose;
    public GameObject nonose;
}
