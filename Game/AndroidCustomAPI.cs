/*
 * Unity singleton that receives string callbacks and forwards them to game code: a reward call
 * advances to the next level and a raffle call adds coins.
 */
using UnityEngine;

public class AndroidCustomAPI : MonoBehaviour
{
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        gameObject.name = this.GetType().ToString();
        DontDestroyOnLoad(this);
    }

    public static AndroidCustomAPI instance;

	public void OnRewardCall(string adtype)
	{
		Debug.Log("xxz, AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
		CountinueScreen.instance.GotoNextLevel();

    }

	public void OnTestCall(string str)
	{
	}

    public void OnRaffleCall(string adtype)
    {
        
        Debug.Log("xxz, AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
        // Convert.ToInt32 throws on non-numeric text, and a null string gives 0 coins.
        TestCenter.mTestInstance.AddCoin(System.Convert.ToInt32(adtype));

    }

}
