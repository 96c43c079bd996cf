using UnityEngine;

public class PetEmotionsCollections : MonoBehaviour
{
    public PetEmotions type;

    private GlobalClass gv;
    private PetDummyClass pdc;

    private void Awake()
    {
        gv = GameObject.Find("GlobalClass").GetComponent<GlobalClass>();
    }

    // Registers with the pet and with a dummy above it, as PetDirtyCollections does, since the
    // pet's CreateNewPet empties its list.
    void Start()
    {
        pdc = transform.GetComponentInParent<PetDummyClass>();

        if (gv != null && gv.pet != null)
        {
            gv.pet.emotions.Add(gameObject);
        }
        if (pdc != null)
        {
            pdc.emotions.Add(gameObject);
        }
    }
}
