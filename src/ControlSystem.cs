using UnityEngine;

/// <summary>
/// Takes the shift's taps: a card adds its ingredient to the pot and the bowl serves the soup. It
/// also ends the shift. The countdown runs only during a shift, so time stands still outside it.
/// </summary>
public class ControlSystem : MonoBehaviour
{
    public GameObject bowlReference;
    public Camera cam;

    void Start()
    {
        // SoupManager.Awake already started the countdown; no shift runs before the first Play.
        Time.timeScale = 0;
    }

    void Update()
    {
        if (GetComponent<MenuManager>().menuIndex != 1 || Input.touchCount == 0)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase != TouchPhase.Began)
        {
            return;
        }

        Ray ray = cam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
        RaycastHit hit;
        if (Physics.Raycast(ray.origin, ray.direction, out hit))
        {
            CardStatus card = hit.transform.gameObject.GetComponent<CardStatus>();
            if (card != null)
            {
                GetComponent<SoupManager>().AddIngredient(GetComponent<SoupManager>().fullIngredientsList[card.ingredientIndex], card.ingredientNameType);
            }
            else if (hit.transform.gameObject == bowlReference)
            {
                GetComponent<SoupManager>().SoupIntoBowl();
                GetComponent<UISystem>().ResetSoupContents();
            }
        }
    }

    /// <summary>
    /// Stops the countdown, shows the end-of-day view and saves progress.
    /// </summary>
    public void EndShift()
    {
        Time.timeScale = 0;
        GetComponent<MenuManager>().menuIndex = 3;
        GetComponent<PlayerProgress>().SavePlayer();
    }
}
