// Plays the engine's part for the scene: builds it, runs its frames at a fixed step and turns typed
// commands into touches and button presses, then prints what the screen shows.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

GameObject manager = Scene.Build();
Camera cam = manager.GetComponent<ControlSystem>().cam;
Scene.Run(1);
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 1 && words[0] == "quit")
    {
        break;
    }
    if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
        && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
    {
        Scene.Tap(x, y);
    }
    else if (words.Length == 2 && words[0] == "button" && int.TryParse(words[1], out int index))
    {
        // As a UI button of the end-of-day view calls it.
        manager.GetComponent<MenuManager>().ChangeCamera(index);
        Scene.Run(1);
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        Scene.Run(seconds);
    }
    else
    {
        Console.WriteLine("commands: tap X Y (a touch at that screen point) | button N (menu state N) | wait S (seconds) | quit");
        continue;
    }
    Show();
}

void Show()
{
    string[] states = { "start menu", "shift", "upgrade table", "end of day" };
    int menuIndex = manager.GetComponent<MenuManager>().menuIndex;
    Console.WriteLine("== menu " + menuIndex + ": " + states[menuIndex >= 1 && menuIndex <= 3 ? menuIndex : 0]);
    foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
    {
        Console.WriteLine("  " + image.gameObject.name + ": " + (image.fillAmount * 100).ToString("0", CultureInfo.InvariantCulture) + "% full");
    }
    foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
    {
        // A card's text is shown with its card; a text in the world only where the camera sees it.
        if (!string.IsNullOrEmpty(text.text) && text.transform.parent?.GetComponent<Renderer>() == null && (text is TextMeshProUGUI || InView(cam.WorldToScreenPoint(text.transform.position))))
        {
            Console.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " | "));
        }
    }
    foreach (Renderer renderer in UnityEngine.Object.FindObjectsOfType<Renderer>())
    {
        Vector3 point = cam.WorldToScreenPoint(renderer.transform.position);
        if (InView(point))
        {
            string label = renderer.transform.Find("Text")?.GetComponent<TMP_Text>().text?.Replace("\n", " | ");
            Console.WriteLine((renderer.GetComponent<SphereCollider>() != null ? "  tap " : "      ") + point.x.ToString("0", CultureInfo.InvariantCulture) + " " + point.y.ToString("0", CultureInfo.InvariantCulture)
                + "  " + renderer.gameObject.name + " (" + renderer.material?.name + ") " + label);
        }
    }
}

bool InView(Vector3 point)
{
    return point.z > 0 && point.x >= 0 && point.y >= 0 && point.x <= cam.pixelWidth && point.y <= cam.pixelHeight;
}
