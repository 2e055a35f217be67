/*
 * Continue popup: while it is open a ring drains over ten seconds and a heart icon pulses. Running
 * out of time or a failed ad calls CloseBtn, and a successful ad hides the popup and resumes play
 * through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class CountinueScreen : MonoBehaviour 
{
	public static CountinueScreen instance;

	public Image CircleFill;
	float counter;

	public Image HeartIcon;

	// Use this for initialization
	void Start () 
	{
		if(instance==null)
		{
			instance=this;
		}

		this.gameObject.SetActive (false);	
	}
	


	public void EnablePopup(bool isEnable)
	{
		this.gameObject.SetActive (isEnable);
		HeartIcon.transform.DOKill ();
		if(isEnable)
		{
			counter=1f;
			HeartIcon.transform.localScale = Vector3.one;
			HeartIcon.transform.DOScale (new Vector3 (1.15f, 1.15f, 1), 0.45f).SetEase(Ease.InExpo).SetLoops(-1, LoopType.Yoyo);
		}
	}

	void Update()
	{
		// Update runs only while the popup is active; at 0.1 per second the counter falls from 1
		// to 0 in ten seconds.
		counter-=Time.deltaTime*0.1f;
		if(counter<=0)
		{
			counter=0;
			CloseBtn ();
		}
		CircleFill.fillAmount = counter;
	}

	public void AdShowSuccess(bool _isSuccess)
	{
		if(_isSuccess)
		{
			EnablePopup (false);
			GameManager.instance.ContinueGame();
		}
		else
		{
			CloseBtn ();
		}
	}

	public void GotoNextLevel()
	{
        // Raises CurrentLevel before closing and replaying; with no saved value it reads 1 and
        // stores 2.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 1) + 1);
		CloseBtn ();

		LevelFailScreen.instance.ReplayBtn ();
	}
}
