using UnityEngine;

/// <summary>
/// Holds six tween references for other components to read; it has no behaviour of its own.
/// </summary>
public class UITweenCollections : MonoBehaviour
{
	public TweenTransform pos_0;
	public TweenTransform pos_1;
	public TweenTransform pos_2;
	public TweenTransform pos_3;
	public TweenTransform pos_4;
	public TweenTransform pos_5;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
