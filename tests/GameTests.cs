/*
 * Drives the scene from Scene.Build with screen taps, as a player would, and then checks the state
 * of the manager's components and the text of the Canvas labels. The temp folder comes from a
 * field initializer and Dispose deletes it. xUnit builds a new instance for each test, so every
 * test gets its own folder, set as Application.persistentDataPath, and never sees another test's
 * save file. Launch has to run before Tap, Progress or Soup, because all three read from manager.
 * The card helpers tell cards apart by tag and by ingredient name.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the scene that the example builds, through taps as a player would. Save files go to a
/// folder of each test's own.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// A new instance, and so a new empty directory, is made for each test.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    GameObject manager;

    public GameTests()
    {
        // This is set before any Launch, so a save or load that happens while the scene is built
        // already uses this folder.
        Application.persistentDataPath = folder;
    }

    public void Dispose()
    {
        // The true flag deletes the folder recursively, so the player.food written by a test goes
        // with it.
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The customer count is written after Build but before the first Run step, so the first frame
    /// already sees the new value.
    /// </summary>
    void Launch(int customersPerDay = 5)
    {
        manager = Scene.Build();
        manager.GetComponent<SoupManager>().numberOfCustomersPerDay = customersPerDay;
        Scene.Run(1);
    }

    void Tap(GameObject target)
    {
        // The tap is aimed by turning the target's world position into screen coordinates with the
        // ControlSystem camera, so it reaches the game through the same input path a real touch
        // would.
        Vector3 point = manager.GetComponent<ControlSystem>().cam.WorldToScreenPoint(target.transform.position);
        Scene.Tap(point.x, point.y);
    }

    static string Label(string panel, string name)
    {
        Transform canvas = GameObject.Find("Canvas").transform;
        // A null panel searches directly under Canvas, as the upgrade table's gold label needs.
        return (panel == null ? canvas : canvas.Find(panel)).Find(name).GetComponent<TMP_Text>().text;
    }

    static CardStatus[] Cards(string tag)
    {
        // Unity adds "(Clone)" to the names of instantiated copies, so only the spawned cards are
        // kept.
        return UnityEngine.Object.FindObjectsOfType<CardStatus>().Where(c => c.tag == tag && c.gameObject.name == "Card(Clone)").ToArray();
    }

    static GameObject Card(string tag, string ingredient)
    {
        // Single throws if no card or more than one card matches, so a missing or duplicated
        // ingredient fails the test here.
        return Cards(tag).Single(c => c.ingredientNameType == ingredient).gameObject;
    }

    static int ActiveOutlines()
    {
        // By default FindObjectsOfType returns only active objects, so this counts the outlines
        // that are showing.
        return UnityEngine.Object.FindObjectsOfType<Renderer>().Count(r => r.gameObject.name == "CardOutline(Clone)");
    }

    PlayerProgress Progress => manager.GetComponent<PlayerProgress>();
    SoupManager Soup => manager.GetComponent<SoupManager>();

    [Fact]
    public void StartMenuRunsNoCountdown()
    {
        Launch();
        Scene.Run(30);

        // Thirty steps on the start menu leave the recipe count at 1 and reputation at 0, so no
        // order timed out there.
        Assert.Equal(0, manager.GetComponent<MenuManager>().menuIndex);
        Assert.Equal(0, Progress.reputationPoints);
        Assert.Equal(1, Soup.numberOfRecipes);
    }

    [Fact]
    public void ShiftFillsThePotAndServesTheOrder()
    {
        Launch();
        Progress.playerGold = 7;
        Tap(GameObject.Find("Play"));

        Assert.Equal(1, manager.GetComponent<MenuManager>().menuIndex);
        Assert.Equal("Customers Served: 0", Label("GameplayUI", "CustomersServed"));
        Assert.Equal("Gold: 7", Label("GameplayUI", "Gold"));
        // Sixteen cards matches the sixteen ingredients that start unlocked.
        Assert.Equal(16, Cards("Card").Length);
        Assert.StartsWith("I would like a", Label("GameplayUI", "Order"));
        Assert.True(GameObject.Find("CountDownBar").GetComponent<UnityEngine.UI.Image>().fillAmount < 1);

        Tap(Card("Card", "beef bits"));
        Tap(Card("Card", "broccoli"));
        Assert.Equal("Soup Contents:  beef bits\nbroccoli\n", GameObject.Find("SoupContents").GetComponent<TMP_Text>().text);

        var order = Soup.currentRecipe.ingredients.ToList();
        // For example, an order holding both MEAT_TYPE and VEG_TYPE gives matches 2, so reputation
        // becomes 2*6 + 3*-10 = -18.
        int matches = (order.Contains("MEAT_TYPE") ? 1 : 0) + (order.Contains("VEG_TYPE") ? 1 : 0);
        Tap(manager.GetComponent<ControlSystem>().bowlReference);

        Assert.Equal(matches * 6 + (5 - matches) * -10, Progress.reputationPoints);
        // Gold goes from 7 to 9 while the reward text reads Earned: 4.
        Assert.Equal(9, Progress.playerGold);
        Assert.Equal("Customers Served: 1", Label("GameplayUI", "CustomersServed"));
        Assert.Equal("Rated: " + matches * 6 + "/10\nEarned: 4", Label("GameplayUI", "RewardText"));
        Assert.Equal("Soup Contents: ", GameObject.Find("SoupContents").GetComponent<TMP_Text>().text);
        // Serving moves the game on to the next recipe.
        Assert.Equal(2, Soup.numberOfRecipes);
    }

    [Fact]
    public void PotHoldsFiveIngredients()
    {
        Launch();
        Tap(GameObject.Find("Play"));
        // These are six different cards, and the sixth, cider, must be refused because the pot is
        // full.
        foreach (string ingredient in new[] { "basil", "chilli", "beans", "chickpea", "lentils", "cider" })
        {
            Tap(Card("Card", ingredient));
        }

        Assert.Equal(5, Soup.potContents.ingredients.Count);
        Assert.DoesNotContain("cider", GameObject.Find("SoupContents").GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void TimeoutGivesANewOrderAndPenaltyAndLevelsStepBy100()
    {
        Launch();
        Tap(GameObject.Find("Play"));
        // Twenty steps let the countdown run out, which brings a new order and a 50-point penalty.
        // The label's spelling matches the game's text as it stands.
        Scene.Run(20);

        Assert.Equal(2, Soup.numberOfRecipes);
        Assert.Equal(-50, Progress.reputationPoints);
        Assert.Equal("Reputaion Level: -1", Label("GameplayUI", "ReputationLevel"));
        // At -50 points the level is -1, and its band runs from -100 up to 0.
        Assert.Equal((0, -100), (Progress.reputationRequired, Progress.oldRreputationTier));

        // One level a call, however far the points move.
        Progress.UpdateScore(250);
        Assert.Equal((0, 100, 0), (Progress.reputationLevel, Progress.reputationRequired, Progress.oldRreputationTier));
    }

    [Fact]
    public void SecondDayRunsItsFullCustomersAndShowsItsOwnProfit()
    {
        // Two customers per day keeps each day short, and every day starts again from Play.
        Launch(2);
        for (int day = 1; day <= 2; day++)
        {
            Tap(GameObject.Find("Play"));
            for (int customer = 1; customer <= 2; customer++)
            {
                Assert.Equal(1, manager.GetComponent<MenuManager>().menuIndex);
                Tap(Card("Card", "basil"));
                Tap(Card("Card", "chilli"));
                Tap(manager.GetComponent<ControlSystem>().bowlReference);
            }

            // Menu index 3 is the day-end screen, shown after the day's last customer.
            Assert.Equal(3, manager.GetComponent<MenuManager>().menuIndex);
            Assert.Equal("Gold Earned: 12", Label("DayEndUI", "GoldEarned"));
            Assert.Equal("Gold Spent: -8", Label("DayEndUI", "GoldSpent"));
            // Each day shows 12 earned, 8 spent and a profit of 4. Two days take gold from 0 to 8,
            // so day two's totals do not include day one's.
            Assert.Equal("Profit: 4", Label("DayEndUI", "Profit"));
            Assert.Equal("Reputaion Points: " + Progress.reputationPoints, Label("DayEndUI", "Score Text"));
            int points = Progress.reputationPoints;
            // Waiting on the day-end screen leaves reputation unchanged, and the save file already
            // exists.
            Scene.Run(30);
            Assert.Equal(points, Progress.reputationPoints);
            Assert.True(File.Exists(Path.Combine(folder, "player.food")));

            // Going back to menu 0 lets the next day start with a Play tap.
            manager.GetComponent<MenuManager>().ChangeCamera(0);
            Scene.Run(1);
        }
        Assert.Equal(8, Progress.playerGold);
    }

    [Fact]
    public void UnlockNeedsGoldAndRebuildsTheTable()
    {
        Launch();
        // One gold is too little to unlock bacon.
        Progress.playerGold = 1;
        Tap(GameObject.Find("Upgrades"));
        Assert.Equal(34, Cards("UpgradeCard").Length);
        Assert.Equal("grey", Card("UpgradeCard", "bacon").GetComponent<Renderer>().material.name);

        Tap(GameObject.Find("Unlock"));
        // Eighteen outlines is 34 cards minus the 16 unlocked ones, so every locked card gets an
        // outline.
        Assert.Equal(18, ActiveOutlines());
        Tap(Card("UpgradeCard", "bacon"));
        Assert.Equal(1, Progress.playerGold);
        Assert.True(Soup.fullIngredientsList[4].locked);
        Assert.True(manager.GetComponent<UpgradesManager>().isUnlocking);

        Progress.playerGold = 5;
        // With 5 gold the unlock goes through and leaves 3, so it costs 2.
        Tap(Card("UpgradeCard", "bacon"));
        Assert.Equal("Gold: 3", Label(null, "GoldAmountUpgradeTable"));
        Assert.False(Soup.fullIngredientsList[4].locked);
        Assert.Equal("meat", Card("UpgradeCard", "bacon").GetComponent<Renderer>().material.name);
        Assert.False(manager.GetComponent<UpgradesManager>().isUnlocking);
        // A single unlock ends unlocking mode and clears every outline.
        Assert.Equal(0, ActiveOutlines());

        // The inspector's button, in edit mode, lays the table out again without a second set.
        Application.isPlaying = false;
        manager.GetComponent<UpgradesManager>().SpawnCards();
        Assert.Equal(34, Cards("UpgradeCard").Length);
    }

    [Fact]
    public void UpgradeChargesAndRaisesCostAndScore()
    {
        Launch();
        Progress.playerGold = 10;
        Tap(GameObject.Find("Upgrades"));
        Tap(GameObject.Find("Upgrade"));
        // Upgrade mode outlines only the 16 unlocked cards.
        Assert.Equal(16, ActiveOutlines());
        Tap(Card("UpgradeCard", "beef bits"));

        // The upgrade took 3 gold, and the card text and upgradeCost now both show 3.
        Assert.Equal(7, Progress.playerGold);
        Assert.Equal("beef bits\nCost: 3\nScore: 5", Card("UpgradeCard", "beef bits").transform.Find("Text").GetComponent<TMP_Text>().text);
        Assert.Equal(3f, Soup.fullIngredientsList[0].upgradeCost);
    }

    [Fact]
    public void BackSavesProgressThatTheNextStartLoads()
    {
        Launch();
        Progress.playerGold = 10;
        Tap(GameObject.Find("Upgrades"));
        Tap(GameObject.Find("Unlock"));
        Tap(Card("UpgradeCard", "bacon"));
        Tap(GameObject.Find("Upgrade"));
        Tap(Card("UpgradeCard", "beef bits"));
        Progress.UpdateScore(150);
        Tap(GameObject.Find("Back"));
        Assert.Equal(0, manager.GetComponent<MenuManager>().menuIndex);
        // Unlocking bacon also adds its entry to meatIngredients.
        Assert.Contains(Soup.fullIngredientsList[4], Soup.meatIngredients);

        // A fresh Launch loads this file, and saving again writes the same text, so loading
        // followed by saving keeps the file exactly as it was.
        string saved = File.ReadAllText(Path.Combine(folder, "player.food"));
        Launch();
        Progress.SavePlayer();
        Assert.Equal(saved, File.ReadAllText(Path.Combine(folder, "player.food")));
        // Gold is 10 - 2 - 3 = 5, and 150 points gives level 1 with a band from 100 to 200.
        Assert.Equal((5, 150, 1, 200, 100), (Progress.playerGold, Progress.reputationPoints, Progress.reputationLevel, Progress.reputationRequired, Progress.oldRreputationTier));

        Tap(GameObject.Find("Play"));
        Tap(Card("Card", "bacon"));
        Tap(Card("Card", "beef bits"));
        Tap(manager.GetComponent<ControlSystem>().bowlReference);
        // This evaluates to 8.
        Assert.Equal(5 + (3 + 5) - (2 + 3), Progress.playerGold);
    }

    [Fact]
    public void MissingOrMalformedSaveStartsOnDefaults()
    {
        TextWriter console = Console.Error;
        StringWriter errors = new StringWriter();
        // Standard error is captured so the messages logged while loading can be checked
        // afterwards.
        Console.SetError(errors);
        try
        {
            Launch();
            // The first Launch finds no save file, and this truncated JSON makes the second one
            // unreadable.
            File.WriteAllText(Path.Combine(folder, "player.food"), "{\"playerGold\": 40, ");
            Launch();
        }
        finally
        {
            Console.SetError(console);
        }

        Assert.Contains("Save file not found", errors.ToString());
        Assert.Contains("Save file could not be read", errors.ToString());
        // Both cases fall back to the defaults: 0 gold and 34 ingredients, 16 of them unlocked.
        Assert.Equal(0, Progress.playerGold);
        Assert.Equal(34, Soup.fullIngredientsList.Count);
        Assert.Equal(16, Soup.fullIngredientsList.Count(i => !i.locked));
    }
}
