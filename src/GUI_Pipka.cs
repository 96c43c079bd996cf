/*
 * Fades this sprite in or out with its TweenAlpha on every frame, according to its GUIButtonType.
 * Food and care follow the pet's need values on GlobalClass, while the two home types poll
 * FarmCraftManager or OrderManager about once a second.
 */
using UnityEngine;

public class GUI_Pipka : MonoBehaviour {
	
	private TweenAlpha alfa;
	public GUIButtonType type;
	/// <summary>
	/// Starting at 0.5 makes the first home poll happen about half a second after start, and later
	/// polls about a second after each reset.
	/// </summary>
	private float _timer = 0.5f;
	
	GlobalClass gv;
	
	void Awake()
	{
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) 
		{
		}
	}
	
	void Start () {
		alfa = gameObject.transform.GetComponent<TweenAlpha>();
	}

	void Update () {
		_timer += Time.deltaTime;
		if (type == GUIButtonType.none)
		{
			alfa.PlayReverse();
		}
		if (type == GUIButtonType.food)
		{
			if (gv.pet.petHunger <= 0.5f)
			{
				alfa.PlayForward();
			}
			else
			{			
				alfa.PlayReverse();
			}
		}
		if (type == GUIButtonType.care)
		{
			// The sprite shows when popo is at most 0.3, when the two wash values added together
			// are at most 0.3 (0.1 + 0.15 = 0.25 shows it), or when ache is set.
			if ((gv.pet.petClean_popo <= 0.3f) || ((gv.pet.petClean_wash + gv.pet.petBeaty_wash) <= 0.3f) || (gv.pet.ache))
			{
				alfa.PlayForward();
			}
			else
			{			
				alfa.PlayReverse();
			}
		}
		if (type == GUIButtonType.home_workers)
		{
			if (_timer >= 1.0f)
			{
				bool show = false;
				_timer = 0.0f;
				if (FarmCraftManager.Instance != null)
				{
					for (int i = 0; i < FarmCraftManager.Instance.items.Count; i++)
					{
						if (FarmCraftManager.Instance.items[i].state == WorkerState.finish)
						{
							show = true;
						}
					}
				}
				if (show)
				{
					alfa.PlayForward();
				}
				else
				{			
					alfa.PlayReverse();
				}
			}
		}
		if (type == GUIButtonType.home_orders)
		{
			if (_timer >= 1.0f)
			{
				bool show = false;
				_timer = 0.0f;
				if ((OrderManager.Instance != null) && (OrderManager.Instance.items.Count > 0))
				{
					show = true;
				}
				if (show)
				{
					alfa.PlayForward();
				}
				else
				{			
					alfa.PlayReverse();
				}
			}
		}
	}
}
