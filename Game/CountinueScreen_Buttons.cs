using UnityEngine;

public partial class CountinueScreen
{
	public void CloseBtn()
	{
		EnablePopup (false);
		LevelFailScreen.instance.EnableObj (true);
	}

	/// <summary>
	/// Continue: shows the rewarded video, whose answer arrives in AdShowSuccess.
	/// </summary>
	public void CountinueBtn()
	{
		VoodooSauce.ShowRewardedVideo (AdShowSuccess);
	}
}
