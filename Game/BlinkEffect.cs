/*
 * Flashes a full-screen image from black to clear over one second, then switches its own object
 * off until the next call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BlinkEffect : MonoBehaviour 
{
	public static BlinkEffect instance;

	public Image BG;

	// Use this for initialization
	void Start () 
	{
		if(instance==null)
		{
			instance=this;
		}
		this.gameObject.SetActive (true);
	}
	
	public void ActivateBlinkEffect()
	{
		this.gameObject.SetActive (true);
		// Killing running tweens first lets a repeat call restart the fade from black.
		BG.DOKill ();
		BG.color = Color.black;
		BG.DOFade (0f, 1.0f).OnComplete(DisableObj);
	}

	void DisableObj()
	{
		print ("in");
		this.gameObject.SetActive (false);
	}
}
