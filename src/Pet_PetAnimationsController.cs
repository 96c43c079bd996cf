/*
 * Plays occasional random idle animations on the head and tail animators using two frame timers,
 * and fires tap triggers on demand.
 */
using UnityEngine;

public class Pet_PetAnimationsController : MonoBehaviour
{
	public Animator		head;
	public Animator		body;
	public Animator		tail;
	public Animator		paws;
 
	public bool _head;
	public bool _body;
	public bool _tail;
	public bool _paws;

	public float		rnd_timer = 5.0f;
	float				_rnd_timer;
	float				_rnd_timer_tail;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		_rnd_timer += Time.deltaTime;
		_rnd_timer_tail += Time.deltaTime;

		// Every rnd_timer seconds there is an 80% chance, a draw of 20 or more out of 100, to fire
		// one of three head triggers; on a miss the timer is set back by 30%, e.g. from 5 to 3.5,
		// so another try comes 1.5 seconds later.
		if(_rnd_timer >= rnd_timer)
		{
			float _rndchange = Random.Range (0f, 100f);
			if(_rndchange >= 20f)
			{
				if(_head && head != null)
				{
					int _rndhead = Random.Range (0, 3);
					if(_rndhead == 0)
					{
						head.SetTrigger ("Idle_RND_head");
					}
					if(_rndhead == 1)
					{
						head.SetTrigger ("Idle_RND_left_ear");
					}
					if(_rndhead == 2)
					{
						head.SetTrigger ("Idle_RND_right_ear");
					}
				}
				// Resets even when the head is disabled, so the tail timer runs independently.
				_rnd_timer = 0;
			}
			else
			{
				_rnd_timer -= 0.3f * rnd_timer;
			}
		}

		// The tail waits 1.5 times as long, 7.5 seconds at the default, and succeeds half the
		// time.
		if(_rnd_timer_tail >= ( 1.5f * rnd_timer ) )
		{
			float _rndchange = Random.Range (0f, 100f);
			if(_rndchange >= 50f)
			{
				if(_tail && tail != null)
				{
					tail.SetTrigger ("Idle_RND_tail");
				}
				_rnd_timer_tail = 0;
			}
			else
			{
				_rnd_timer_tail -= 0.3f * rnd_timer;
			}
		}

	}

	public void PAC_Tap ()
	{
		if(_head && head != null)
		{
			head.SetTrigger ("Tap_head");
		}

		if(_tail && tail != null)
		{
			tail.SetTrigger ("Tap_tail");
		}
	}
}
