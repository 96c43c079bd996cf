/*
 * Each board gem shows the child object that matches its type, plus at most one overlay, boom or
 * shiny, and keeps itself in the manager's gems list while it exists. Callers change the type or
 * flags through GenerateGem or an overload of SwitchType, and each of these ends in UpdateGem to
 * redraw. Update hides the shiny overlay again about 1.8 seconds after it is requested. GoToHelp
 * and GoToIdle toggle the Animator's Help bool.
 */
using System.Collections.Generic;
using UnityEngine;

public class m3_game_element : MonoBehaviour {

    [SerializeField] public GemType type;
    [SerializeField] public bool need_boom = false;
    public bool need_shiny = false;

    [SerializeField] public GameObject _boom;
    [SerializeField] public GameObject _shiny;
    [SerializeField] public GameObject _red;
    [SerializeField] public GameObject _blue;
    [SerializeField] public GameObject _green;
    [SerializeField] public GameObject _yellow;
    [SerializeField] public GameObject _earth;
    [SerializeField] public GameObject _dark;
    [SerializeField] public GameObject _candy;
    [SerializeField] public GameObject _atk;
    [SerializeField] public GameObject _hp;
    [SerializeField] public GameObject _def;
    [SerializeField] public GameObject _skull;
    [SerializeField] public GameObject _dummy;
    [SerializeField] public GameObject _destroy;
    [SerializeField] public Animator anim;
    /// <summary>
    /// Seconds counted while need_shiny is set; it is reset to zero when the overlay is hidden.
    /// </summary>
    private float _shiny_time = 0;

    private void Start()
    {
        // If no manager instance exists when Start runs, this gem is never added to the list.
        if (m3_game_Manager.Instance != null)
            m3_game_Manager.Instance.gems.Add(this);
    }

    private void OnDestroy()
    {
        if (m3_game_Manager.Instance != null)
            m3_game_Manager.Instance.gems.Remove(this);
    }
    void Update()
    {

        if (need_shiny) {
            _shiny_time += Time.deltaTime;
            // At 60 frames per second, deltaTime is about 0.0167, so the overlay hides after
            // roughly 108 frames.
            if (_shiny_time > 1.8f) {
                _shiny_time = 0;
                need_shiny = false;
                _shiny.SetActive(false);
            }
        }
           
    }

    public void GoToIdle() {
        anim.SetBool("Help", false);
    }

    public void GoToHelp() {
        anim.SetBool("Help", true);
    }
    
    public void GenerateGem(List<GemType> _listOfGems)
    {
        // Random.Range with ints excludes its upper bound, so the index runs from 0 to Count-1; an
        // empty list makes the indexer throw.
        SwitchType(_listOfGems[UnityEngine.Random.Range(0, _listOfGems.Count)]);
    }
    public void SwitchType(GemType _type)
    {
        type = _type;
        UpdateGem();
    }
    public void SwitchType(GemType _type, bool _shiny)
    {
        type = _type;
        need_shiny = _shiny;
        UpdateGem();
    }
    /// <summary>
    /// Only the boom flag changes; the current type is kept and redrawn.
    /// </summary>
    public void SwitchType(bool _boom)
    {
        need_boom = _boom;
        UpdateGem();
    }

    public void UpdateGem()
    {

        // Every child is hidden first so the previous type's visual and overlay do not stay
        // visible.
        _boom.SetActive(false);
        _shiny.SetActive(false);
        _red.SetActive(false);
        _blue.SetActive(false);
        _green.SetActive(false);
        _yellow.SetActive(false);
        _earth.SetActive(false);
        _dark.SetActive(false);
        _candy.SetActive(false);
        _atk.SetActive(false);
        _hp.SetActive(false);
        _def.SetActive(false);
        _skull.SetActive(false);
        _dummy.SetActive(false);
        _destroy.SetActive(false);
        
      
        // Boom wins over shiny: if both are set, only boom shows, but need_shiny stays true, so
        // Update's timer still runs and later hides _shiny.
        if (need_boom)
            _boom.SetActive(true);
        else if (need_shiny)
            _shiny.SetActive(true);
        // A type with no matching case leaves all type visuals hidden.
        switch (type)
        {
            case GemType.fire:
                _red.SetActive(true);
                break;
            case GemType.water:
                _blue.SetActive(true);
                break;
            case GemType.life:
                _green.SetActive(true);
                break;
            case GemType.thunder:
                _yellow.SetActive(true);
                break;
            case GemType.earth:
                _earth.SetActive(true);
                break;
            case GemType.dark:
                _dark.SetActive(true);
                break;
            case GemType.candy:
                _candy.SetActive(true);
                break;
            case GemType.sword:
                _atk.SetActive(true);
                break;
            case GemType.hp:
                _hp.SetActive(true);
                break;
            case GemType.defence:
                _def.SetActive(true);
                break;
            case GemType.skull:
                _skull.SetActive(true);
                break;
            case GemType.none:
                _dummy.SetActive(true);
                break;
            case GemType.destroy:
                _destroy.SetActive(true);
                break;
        }
    }
}
