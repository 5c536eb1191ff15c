using UnityEngine;

public class GameCenter : MonoBehaviour {
    static GameCenter own;
    public static GameCenter instance
    {
        get
        {
            return own;
        }
    }

    /// <summary>
    /// instance stays null until Start runs, and the last GameCenter to start replaces it.
    /// </summary>
    void Start () {
        own = this;
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
