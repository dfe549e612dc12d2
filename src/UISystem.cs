/*
 * Drives the gameplay HUD: it keeps the running gold, score and customer labels and the list of
 * soup ingredients, and counts down a per-recipe timer. Each frame, Update drifts the rating popup
 * upward, mirrors rewardText into it and advances the countdown bar. When the timer runs out, it
 * asks SoupManager for a new recipe, sends timeOutPenalty to PlayerProgress and restarts the
 * timer. Every label is found by name under "Canvas" or at scene root on each call, so renaming
 * any of those objects breaks the matching method.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NaughtyAttributes;

public class UISystem : MonoBehaviour
{
    private GameObject bowlReference;
    private Camera cam;
    public TextMeshProUGUI soupText;
    public float totalTime; // The total time
    /// <summary>
    /// Only counts down after StartTimer has set it to totalTime.
    /// </summary>
    private float currentTime; // The current time left
    /// <summary>
    /// Screen-space Y of the popup, captured before RewardText first moves it, so the upward drift
    /// always targets this height plus 100.
    /// </summary>
    private float popupStartHeight;
    private int customersServed = 0;
    private int currentGold = 0;
    private int currentScore = 0;
    public int goldSpent = 0;
    public int goldEarned = 0;
    public int timeOutPenalty = -50;
    private string rewardText = "placeholder";
    private bool isTimerRunning = false;
    private List<string> potContents = new List<string>();

    private void Start()
    {
        // Both references must be set before RewardText runs below, since it projects the bowl
        // position through this camera.
        bowlReference = this.GetComponent<ControlSystem>().bowlReference;
        cam = this.GetComponent<ControlSystem>().cam;
        popupStartHeight = soupText.transform.position.y;
        RewardText(10, 10);
        UpdateGold(0);
        UpdateScore(0);
        ResetCustomersServed();
    }
    void Update()
    {
        // Moves 0.5% of the remaining distance each frame, so the popup eases up and slows as it
        // nears the target.
        this.soupText.transform.position = Vector3.Lerp(soupText.transform.position, new Vector3(soupText.transform.position.x, popupStartHeight + 100, soupText.transform.position.z), 0.005f);
        this.soupText.text = this.rewardText;
        if (isTimerRunning)
        {
            currentTime -= Time.deltaTime; //Count down the time.

            // With totalTime 60 and 15 seconds left, the bar fills to 0.25.
            GameObject.Find("Canvas").gameObject.transform.Find("GameplayUI").gameObject.transform.Find("CountDownBar").gameObject.GetComponent<Image>().fillAmount = currentTime / totalTime;

            if (currentTime <= 0) //When countdown reaches 0.
            {
                // A timeout abandons the current recipe, passes the negative penalty on and gives
                // the next recipe a full timer.
                GameObject.FindObjectOfType<SoupManager>().NewRecipe();
                this.GetComponent<PlayerProgress>().UpdateScore(timeOutPenalty);
                StartTimer(); //Restart the countdown.
            }
        }
    }
    public void RewardText(float rating, int gold)
    {
        rewardText = "Rated: " + rating.ToString() + "/10\n" + "Earned: " + gold.ToString();
        // Anchors the popup 1.5 world units to the left of the bowl, then converts that point to
        // screen position.
        Vector3 goldTextPosition = cam.WorldToScreenPoint(new Vector3(bowlReference.transform.position.x - 1.5f, bowlReference.transform.position.y, bowlReference.transform.position.z));
        this.soupText.transform.position = goldTextPosition;
        // The zero-length fade snaps the text to fully visible so the following 2-second fade-out
        // always starts from opaque, even if a previous fade was still running.
        this.soupText.CrossFadeAlpha(1.0f, 0.0f, false);
        this.soupText.CrossFadeAlpha(0.0f, 2.0f, false);
    }
    public void StartTimer()
    {
        currentTime = totalTime;
        isTimerRunning = true;
    }
    public void UpdateGold(int gold)
    {
        GameObject.Find("Canvas").gameObject.transform.Find("GameplayUI").gameObject.transform.Find("Gold").GetComponent<TextMeshProUGUI>().text = "Gold: " + gold.ToString();
        // This second label reads PlayerProgress.playerGold rather than the argument, so the two
        // labels can differ if the caller passes another value.
        GameObject.Find("Canvas").gameObject.transform.Find("GoldAmountUpgradeTable").GetComponent<TextMeshProUGUI>().text = "Gold: " + this.GetComponent<PlayerProgress>().playerGold.ToString();
        currentGold = gold;
    }

    public void UpdateCustomersServed()
    {
        customersServed += 1;
        GameObject.Find("Canvas").gameObject.transform.Find("GameplayUI").gameObject.transform.Find("CustomersServed").GetComponent<TextMeshProUGUI>().text = "Customers Served: " + customersServed.ToString();
    }
    public void UpdateScore(int reputationScore)
    {
        GameObject.Find("Canvas").gameObject.transform.Find("GameplayUI").gameObject.transform.Find("Score").GetComponent<TextMeshProUGUI>().text = "Reputaion Points: " + reputationScore.ToString();
        currentScore = reputationScore;
    }
    public void UpdateReputationLevel(int reputationLevel)
    {
        GameObject.Find("Canvas").gameObject.transform.Find("GameplayUI").gameObject.transform.Find("ReputationLevel").GetComponent<TextMeshProUGUI>().text = "Reputaion Level: " + reputationLevel.ToString();
    }

    public void EndDayStats()
    {
        GameObject.Find("Canvas").gameObject.transform.Find("DayEndUI").gameObject.transform.Find("Score Text").GetComponent<TextMeshProUGUI>().text = "Reputaion Points: " + currentScore.ToString();
        GameObject.Find("Canvas").gameObject.transform.Find("DayEndUI").gameObject.transform.Find("GoldEarned").GetComponent<TextMeshProUGUI>().text = "Gold Earned: " + goldEarned.ToString();
        GameObject.Find("Canvas").gameObject.transform.Find("DayEndUI").gameObject.transform.Find("GoldSpent").GetComponent<TextMeshProUGUI>().text = "Gold Spent: -" + goldSpent.ToString();
        // With 120 earned and 30 spent this shows "Profit: 90"; the spent line above adds its own
        // minus sign.
        GameObject.Find("Canvas").gameObject.transform.Find("DayEndUI").gameObject.transform.Find("Profit").GetComponent<TextMeshProUGUI>().text = "Profit: " + (goldEarned - goldSpent).ToString();
    }

    public void SoupContents(string ingredient)
    {
        // Ingredients accumulate, duplicates included, until ResetSoupContents clears them.
        potContents.Add(ingredient);
        GameObject.Find("SoupContents").GetComponent<TextMeshPro>().text = "Soup Contents: " + ListToText(potContents);
    }

    string ListToText(List<string> list)
    {
        // Output begins with a space and ends every item with a newline, e.g. ["Carrot","Onion"]
        // gives " Carrot\nOnion\n".
        string text = " ";
        foreach (string ingredient in list)
        {
            text = text + ingredient + "\n";
        }
        return text;
    }

    public void ResetSoupContents()
    {
        potContents.Clear();
        GameObject.Find("SoupContents").GetComponent<TextMeshPro>().text = "Soup Contents: ";
    }

    public void ResetCustomersServed()
    {
        Debug.Log("reset customers called");
        this.customersServed = 0;
        GameObject.Find("Canvas").gameObject.transform.Find("GameplayUI").gameObject.transform.Find("CustomersServed").GetComponent<TextMeshProUGUI>().text = "Customers Served: " + customersServed.ToString();
    }
}
