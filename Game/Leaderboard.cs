using UnityEngine;

/// <summary>
/// Reports the cleared level to the platform's leaderboard and shows it.
/// </summary>
public class Leaderboard : MonoBehaviour
{
    public static Leaderboard instance;

    public string LeaderboardID;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SendScoreLeaderboard(int _score)
    {
        Social.ReportScore(_score, LeaderboardID, (bool _success) =>
        {
            print("Score sent " + _success);
        });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
