/*
 * Registers this object at start in each dirt list it can reach: the global pet's list, and those
 * of any PetDummyClass or PetMannequinClass on it or its ancestors.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening; 

public class PetDirtyCollections : MonoBehaviour {
    public PetDirty type;

    private GlobalClass gv;
    private PetDummyClass pdc;
    private PetMannequinClass pmc;

    private void Awake() {
        gv = GameObject.Find("GlobalClass").GetComponent<GlobalClass>();
    }

    // Use this for initialization
    void Start () {
        // GetComponentInParent checks this object first, then each ancestor in turn.
        pdc = transform.GetComponentInParent<PetDummyClass>();
        pmc = transform.GetComponentInParent<PetMannequinClass>();

        // gv was set in Awake, which runs before Start.
        if (gv != null && gv.pet != null) {
            gv.pet.dirtys.Add(gameObject);
        }
        if (pdc != null) {
            pdc.dirtys.Add(gameObject);
        }
        if(pmc != null) {
            pmc.dirtys.Add(gameObject);
        }
    }

}
