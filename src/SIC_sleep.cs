using UnityEngine;

public class SIC_sleep : MonoBehaviour
{
    public GameObject sleep;
    public GameObject nosleep;
}
