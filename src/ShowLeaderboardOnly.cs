/*
 * Lets a UI control open the leaderboard through the shared GameStats instance.
 */
using UnityEngine;

public class ShowLeaderboardOnly : MonoBehaviour {

    //ShowLeaderboard only.
    public void DisplayLeaderboardOnlyUI() {
        GameStats.instance.ShowLeaderboard();
    }
}
