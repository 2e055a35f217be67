/*
 * Level-cleared panel: enabling it shows the level number, the run's score and the best score,
 * saves a new best and turns off the fire button. Both buttons close it, clear the tower, restart
 * the game, show the menu and call ShowInterstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LevelClearScreen : MonoBehaviour 
{
	public static LevelClearScreen instance;

	public Text LevelClearText, scoreText, BestScoreText;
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
			LevelClearText.text="Level "+PlayerPrefs.GetInt("CurrentLevel", 1).ToString()+"\nCleared";
			scoreText.text=GameManager.instance.score.ToString();

			//for best score
			long tempBestScore=System.Convert.ToInt64(PlayerPrefs.GetString("BestScore", "0"));
			if(tempBestScore<=GameManager.instance.score)
			{
				tempBestScore=GameManager.instance.score;
				PlayerPrefs.SetString("BestScore", GameManager.instance.score.ToString());
			}
			BestScoreText.text="Best : "+tempBestScore.ToString();
			BallsManager.instance.ActivateFireBtn (false);
		}
	}

	void MyInterstitialCompleteCallback()
	{
		print ("Interstitial Displayed");
	}
	public void NextLevelBtn()
	{
		EnableObj (false);
		StackManager.instance.ClearStack();
		GameManager.instance.InitiateGame ();
		Menu.instance.EnableObj (true);

		ShowInterstitial ();
	}
	public void MainMenuBtn()
	{
		EnableObj (false);
		StackManager.instance.ClearStack();
		GameManager.instance.InitiateGame ();
		Menu.instance.EnableObj (true);

		ShowInterstitial ();
	}
}
