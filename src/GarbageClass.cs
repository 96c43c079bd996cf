/*
 * Shows garbage objects according to the pet's petClean_popo value, tints the collected child
 * sprites each frame to the current time-of-day colour, and lets the player clear a garbage piece
 * by tapping it. Awake registers this component on the shared GlobalClass, Start gathers sprites
 * and sets visibility once through GarbageIni, and Update repaints and sends held mouse presses to
 * TapScreen. A successful tap calls gv.pet.GarbageClear, hides the hit object, plays a sound and
 * reports achievement progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarbageClass : MonoBehaviour
{
	public Camera tk2d_camera;

	public GameObject garbage_01;
	public GameObject garbage_02;
	public GameObject garbage_03;
	public GameObject garbage_04;
	public GameObject garbage_05;
	public GameObject garbage_06;
	public GameObject garbage_07;
	public GameObject garbage_08;
	public GameObject garbage_09;
	public GameObject garbage_10;

	public Color _color;
	public List<tk2dSprite> sprites = new List<tk2dSprite> ();
	/// <summary>
	/// Compared against the bottom menu animator's layer 0 state, so taps only count while that
	/// menu sits in its Idle state.
	/// </summary>
	private static int idleState = Animator.StringToHash ("Base.Idle");

	GlobalClass gv;

	void Awake () {		
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) {
			gv.garbage = this;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Sprites are gathered once here, so children added later are not tinted by Update.
		sprites.AddRange (this.transform.GetComponentsInChildren<tk2dSprite> ());

		GarbageIni ();
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (gv.currentToD == TimesofDay.morning) {
			_color = gv.color_morning;
		}
		if (gv.currentToD == TimesofDay.day) {
			_color = gv.color_day;
		}
		if (gv.currentToD == TimesofDay.evening) {
			_color = gv.color_evening;
		}
		if (gv.currentToD == TimesofDay.night) {
			_color = gv.color_night;
		}
		if (gv.currentToD == TimesofDay.rain) {
			_color = gv.color_rain;
		}

		foreach (tk2dSprite obj in sprites) {
			if ((obj.color) != _color) {
				obj.color = _color;
			}
		}

		// GetMouseButton stays true on every frame the button is held, so TapScreen can run many
		// times per press; the tachible flag keeps one object from being cleared twice.
		if (Input.GetMouseButton (0)) {
			if (tk2d_camera != null) {
				TapScreen ();
			}
		}
	}


	public void GarbageIni ()
	{

		// Thresholds step by 0.1. For example, petClean_popo 0.45 shows garbage_01 to garbage_05
		// and hides the rest; garbage_10 shows only at exactly 0.
		if (gv.pet.petClean_popo <= 0.9f) {
			garbage_01.SetActive (true);
		} else {
			garbage_01.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.8f) {
			garbage_02.SetActive (true);
		} else {
			garbage_02.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.7f) {
			garbage_03.SetActive (true);
		} else {
			garbage_03.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.6f) {
			garbage_04.SetActive (true);
		} else {
			garbage_04.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.5f) {
			garbage_05.SetActive (true);
		} else {
			garbage_05.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.4f) {
			garbage_06.SetActive (true);
		} else {
			garbage_06.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.3f) {
			garbage_07.SetActive (true);
		} else {
			garbage_07.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.2f) {
			garbage_08.SetActive (true);
		} else {
			garbage_08.SetActive (false);
		}

		if (gv.pet.petClean_popo <= 0.1f) {
			garbage_09.SetActive (true);
		} else {
			garbage_09.SetActive (false);
		}

		if (gv.pet.petClean_popo == 0f) {
			garbage_10.SetActive (true);
		} else {
			garbage_10.SetActive (false);
		}
	}

	#region TAP screen

	public void TapScreen ()
	{

		bool _canPlay = true;
		// While the tutorial is incomplete, taps are ignored except at stages 1200 and 1300; with
		// no Tutorial_Manager instance, taps are allowed.
		if (Tutorial_Manager.Instance != null) {
			if (!Tutorial_Manager.Instance.complete &&
				Tutorial_Manager.Instance.stage != 1200 &&
				Tutorial_Manager.Instance.stage != 1300) {
				_canPlay = false;
			}
		}

		if (gv.gui.cr_BottomMenu_controller.GetCurrentAnimatorStateInfo (0).nameHash == idleState
			&& _canPlay) {

			RaycastHit Hit;
			Ray ray = tk2d_camera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out Hit, Mathf.Infinity) &&
				Hit.collider.tag == "scene_element") {

				if (Hit.collider.gameObject.GetComponent<SceneElementClass> () != null) {
					if (Hit.collider.gameObject.GetComponent<SceneElementClass> ().tachible) {
						Hit.collider.gameObject.GetComponent<SceneElementClass> ().tachible = false;

						gv.pet.GarbageClear ();

						Hit.collider.gameObject.SetActive (false);
						gv.sound_manager.PlayPet (PetSound.scene_get_garbage);

						if (AchievementLibrary.Instance != null) {
							AchievementLibrary.Instance.SetProgress (AchievementType.pet_garbage, 1);
						}
					}
				}
			}
		}

	}

	#endregion
}
