/*
 * Level-failed panel: enabling it shows the score, updates the saved best, resets score and
 * multiplier and turns off the fire button. Main menu and replay both close it, clear the tower,
 * restart the game and request an interstitial; only main menu brings the menu back.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailScreen : MonoBehaviour 
{
	public static LevelFailScreen instance;

	public Text scoreText, BestScoreText;
	// Use this for initialization
	void Start () 
	{
		if(instance==null)
		{
			instance=this;
		}

		this.gameObject.SetActive (false);	
	}
	
	public void EnableObj(bool isEnable)
	{
		this.gameObject.SetActive (isEnable);

		if(isEnable)
		{
			scoreText.text=GameManager.instance.score.ToString();

			//for best score
			long tempBestScore=System.Convert.ToInt64(PlayerPrefs.GetString("BestScore","0"));
			if(tempBestScore<=GameManager.instance.score)
			{
				tempBestScore=GameManager.instance.score;
				PlayerPrefs.SetString("BestScore", GameManager.instance.score.ToString());
			}
			BestScoreText.text="Best : "+tempBestScore.ToString();

			// The reset must follow the best-score check, or a score of 0 would be compared and
			// shown.
			GameManager.instance.score=0;
			GameManager.instance.multiplier=1;
			BallsManager.instance.ActivateFireBtn (false);
		}
	}

	public void ShowInterstitial()
    {
        // The callback passed here only prints a log line.
        VoodooSauce.ShowInterstitial(MyInterstitialCompleteCallback);
        Debug.Log("xxz LevelFailScreent::ShowInterstitial(Action) : Void");
    }
   
	void MyInterstitialCompleteCallback()
	{
		print ("Interstitial Displayed");
	}
	public void MainMenuBtn()
	{
		EnableObj (false);
		StackManager.instance.ClearStack();
		GameManager.instance.InitiateGame ();
		Menu.instance.EnableObj (true);

		ShowInterstitial ();
	}

	/// <summary>
	/// Plays the stored level again; the menu stays hidden, so play starts once the tower is out.
	/// </summary>
	public void ReplayBtn()
	{
		EnableObj (false);
		StackManager.instance.ClearStack();
		GameManager.instance.InitiateGame ();

		ShowInterstitial ();
	}
}
