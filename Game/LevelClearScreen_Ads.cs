/*
 * Asks the ad service for an interstitial; MyInterstitialCompleteCallback receives its completion.
 */
using UnityEngine;

public partial class LevelClearScreen
{
	public void ShowInterstitial()
	{
		VoodooSauce.ShowInterstitial (MyInterstitialCompleteCallback);
	}
}
