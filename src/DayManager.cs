using UnityEngine;

/// <summary>
/// Starts a day when Play is tapped.
/// </summary>
public class DayManager : MonoBehaviour
{
    public void NewDay()
    {
        // The day's customers, gold and pot start from nothing; without the count going back to 0,
        // CheckForEndDay would end the second day at its first order.
        GetComponent<SoupManager>().numberOfRecipes = 0;
        GetComponent<SoupManager>().ResetPotContents();
        GetComponent<UISystem>().ResetSoupContents();
        GetComponent<UISystem>().goldEarned = 0;
        GetComponent<UISystem>().goldSpent = 0;

        // The HUD shows the player's progress, as loaded or as the last day left it.
        GetComponent<UISystem>().UpdateGold(GetComponent<PlayerProgress>().playerGold);
        GetComponent<UISystem>().UpdateScore(GetComponent<PlayerProgress>().reputationPoints);
        GetComponent<UISystem>().UpdateReputationLevel(GetComponent<PlayerProgress>().reputationLevel);

        Time.timeScale = 1;
        GetComponent<UISystem>().StartTimer();
    }
}
