using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene as the engine would load it, built in code: only the objects that the scripts look up
/// or reference, with the values that the scripts leave to the scene. Art is a blank named material.
/// Things to tap sit where the camera sees them in the state that uses them.
/// </summary>
public static class Scene
{
    public const float Step = 1f / 60;

    public static GameObject Build()
    {
        Engine.Clear();
        Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.fieldOfView = 90;
        Material button = new Material { name = "button" }, grey = new Material { name = "grey" }, outline = new Material { name = "outline" };

        GameObject canvas = new GameObject("Canvas");
        GameObject gameplayUI = Thing("GameplayUI", canvas);
        Thing("CountDownBar", gameplayUI).AddComponent<Image>();
        foreach (string name in new[] { "Gold", "CustomersServed", "Score", "ReputationLevel" })
        {
            Thing(name, gameplayUI).AddComponent<TextMeshProUGUI>();
        }
        GameObject dayEndUI = Thing("DayEndUI", canvas);
        foreach (string name in new[] { "Score Text", "GoldEarned", "GoldSpent", "Profit" })
        {
            Thing(name, dayEndUI).AddComponent<TextMeshProUGUI>();
        }
        Thing("GoldAmountUpgradeTable", canvas).AddComponent<TextMeshProUGUI>();
        Thing("SoupContents", null, -2.5f, 3f, 13.5f).AddComponent<TextMeshPro>();

        // The start menu's buttons face its camera, the table's lie below its camera beside the cards.
        Thing("Play", null, -8.44f, 5.46f, 16.98f, button, 0.5f, "Play");
        Thing("Upgrades", null, -8.44f, 5.46f, 18.98f, button, 0.5f, "Upgrades");
        Thing("Unlock", null, -2.8f, 2.6f, 28f, button, 0.4f, "Unlock");
        Thing("Upgrade", null, -2.8f, 2.6f, 30.8f, button, 0.4f, "Upgrade");
        Thing("Back", null, -2.8f, 2.6f, 33.6f, button, 0.4f, "Back");

        GameObject manager = new GameObject("GameManager");
        MenuManager menuManager = manager.AddComponent<MenuManager>();
        SoupManager soupManager = manager.AddComponent<SoupManager>();
        UISystem uiSystem = manager.AddComponent<UISystem>();
        UpgradesManager upgradesManager = manager.AddComponent<UpgradesManager>();
        manager.AddComponent<PlayerProgress>();
        CardManager cardManager = manager.AddComponent<CardManager>();
        manager.AddComponent<DayManager>();
        ControlSystem controlSystem = manager.AddComponent<ControlSystem>();

        menuManager.cam = cam;
        menuManager.gameplayUI = gameplayUI;
        menuManager.DayEndUI = dayEndUI;
        menuManager.unlockOutlineReference = Thing("UnlockOutline", null, -2.8f, 2.6f, 28f, outline);
        menuManager.upgradeOutlineReference = Thing("UpgradeOutline", null, -2.8f, 2.6f, 30.8f, outline);

        soupManager.numberOfCustomersPerDay = 5;
        soupManager.recipeIngredients = Thing("Order", gameplayUI).AddComponent<TextMeshProUGUI>();
        soupManager.soupPot = Thing("Pot", null, -1f, 2.6f, 13.5f, new Material { name = "pot" });

        uiSystem.totalTime = 20;
        uiSystem.soupText = Thing("RewardText", gameplayUI).AddComponent<TextMeshProUGUI>();

        // The managers copy these, so they wait out of every camera's sight.
        upgradesManager.cardReference = Card("UpgradeCard");
        upgradesManager.cardOutlineReference = Thing("CardOutline", null, 0, 100, 0, outline);
        upgradesManager.cardMaterials = new List<Material> { new Material { name = "meat" }, new Material { name = "veg" }, new Material { name = "other" } };
        upgradesManager.greyMaterial = grey;
        upgradesManager.lockedMaterial = grey;
        upgradesManager.cardIngredientReferencesLocked = new List<GameObject>();
        upgradesManager.cardIngredientReferencesUnlocked = new List<GameObject>();
        upgradesManager.cardLockedOutlineReferences = new List<GameObject>();
        upgradesManager.cardUnlockedOutlineReferences = new List<GameObject>();
        cardManager.cardReference = Card("Card");

        controlSystem.cam = cam;
        controlSystem.bowlReference = Thing("Bowl", null, 1f, 2.6f, 13.5f, new Material { name = "bowl" }, 0.5f);
        return manager;
    }

    /// <summary>Runs that many seconds of frames at the fixed step.</summary>
    public static void Run(float seconds)
    {
        for (int frame = 0; frame < seconds / Step; frame++)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>One touch at that screen point, then a second of frames so the camera settles.</summary>
    public static void Tap(float x, float y)
    {
        Engine.Tap(x, y);
        Run(1);
    }

    static GameObject Card(string tag)
    {
        GameObject card = Thing("Card", null, 0, 100, 0, null, 0.35f, tag);
        card.AddComponent<Renderer>();
        card.AddComponent<CardStatus>();
        Thing("Text", card).AddComponent<TextMeshPro>();
        return card;
    }

    static GameObject Thing(string name, GameObject parent, float x = 0, float y = 0, float z = 0, Material material = null, float radius = 0, string tag = "Untagged")
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.parent = parent?.transform;
        thing.transform.position = new Vector3(x, y, z);
        if (material != null)
        {
            thing.AddComponent<Renderer>().material = material;
        }
        if (radius > 0)
        {
            thing.AddComponent<SphereCollider>().radius = radius;
        }
        return thing;
    }
}
