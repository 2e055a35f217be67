/*
 * Shows a screen for one second, then hides it and asks VoodooSauce to show cross promotion.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComingSoonScreen : MonoBehaviour 
{
	public static ComingSoonScreen instance;
	// Use this for initialization
	void Start () 
	{
		if(instance==null)
		{
			instance=this;
		}

		this.gameObject.SetActive (false);	
	}
	
	public void EnableScreen(bool _isEnable)
	{
		this.gameObject.SetActive (_isEnable);

		if(_isEnable)
		{
			// Invoke finds DeactivateObj by its name string, so renaming that method silently
			// stops the timer.
			Invoke ("DeactivateObj", 1f);
		}
	}

	void DeactivateObj()
	{
		EnableScreen (false);

		//cross promotion
		VoodooSauce.ShowCrossPromo (null, null);
	}
}
