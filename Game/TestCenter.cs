using UnityEngine;

/// <summary>
/// Receives the coins that the Android layer's raffle hands out; the game's one currency is its
/// gems.
/// </summary>
public class TestCenter
{
    public static TestCenter mTestInstance = new TestCenter();

    public void AddCoin(int _count)
    {
        PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem", 0) + _count);
        HUD_Manager.instance.UpdateGemText();
    }
}
