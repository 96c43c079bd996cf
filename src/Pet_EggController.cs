/*
 * Shows one of three egg stage objects chosen from the tap count, reevaluated every frame, and can
 * fire the egg's tap animation trigger.
 */
using UnityEngine;

public class Pet_EggController : MonoBehaviour
{
	public int 		tap;

	public GameObject	stage_1;
	public GameObject	stage_2;
	public GameObject	stage_3;

	public Animator		egg_anim_controller;

	public GameObject	_current;
	GameObject			_current_old;

	GlobalClass			gv;

	void Awake ()
	{
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass> ();
		if(gv != null)
		{

		}
	}

	// Use this for initialization
	void Start ()
	{
		CurrentStage ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		CurrentStage ();
		if (_current != _current_old)
		{
		}
		_current_old = _current;
	}

	/// <summary>
	/// Maps tap 0 to stage_1, 1 to stage_2 and 2 to stage_3; a negative tap or one of 3 or more
	/// matches no branch, so the previous stage stays shown.
	/// </summary>
	void CurrentStage ()
	{
		if (tap == 0)
		{
			stage_1.SetActive (true);
			stage_2.SetActive (false);
			stage_3.SetActive (false);
			_current = stage_1;
		}
		else if(tap > 0 && tap < 2)
		{
			stage_1.SetActive (false);
			stage_2.SetActive (true);
			stage_3.SetActive (false);
			_current = stage_2;
		}
		else if(tap >= 2 && tap < 3)
		{
			stage_1.SetActive (false);
			stage_2.SetActive (false);
			stage_3.SetActive (true);
			_current = stage_3;
		}
	}

	public void AnimToIdle ()
	{

	}

	public void AnimToTap ()
	{
		if(egg_anim_controller != null)
		{
			egg_anim_controller.SetTrigger("taptap");
		}
	}
}
