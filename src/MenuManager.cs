/*
 * Drives the menu flow from a view index that Update reads every frame: 1 is the shift, 2 the
 * upgrade table, 3 the end of day, and 0 or any other value the start menu. Each branch toggles UI
 * objects and picks a goal camera pose. In the menu and upgrade branches, the first touch is also
 * turned into a raycast, and the hit object's tag chooses the next index or a purchase. After the
 * switch, the camera eases toward the chosen pose. Saving, loading and shift set-up go through
 * PlayerProgress, UISystem, CardManager, SoupManager and UpgradesManager on this same GameObject.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Fixed camera poses, each a world position plus Euler angles: cam1 for the shift, menu for
    /// the start menu, upgrade for the upgrade table and endDay for the end-of-day view.
    /// </summary>
    Vector3 cam1Pos = new Vector3(-0.15f , 6.64f , 16.59f);
    Vector3 cam1Rot = new Vector3(35.30f, 180.13701f,0);

    Vector3 menuPos = new Vector3(-3.44f, 5.92f, 17.98f);
    Vector3 menuRot = new Vector3(5.3047748f, 270.1038f, 359.93643f);

    Vector3 upgradePos = new Vector3(-4.24f, 5.84f, 30.84f);
    Vector3 upgradeRot = new Vector3(89f, 270f, 0f);
    Vector3 endDayPos = new Vector3(3.44f, 5.92f, 17.98f);
    Vector3 endDayRot = new Vector3(5.3047748f, 90.103f, 359.93643f);


    /// <summary>
    /// Highlight objects for the Upgrade and Unlock buttons; leaving the upgrade table or finishing
    /// a purchase hides both.
    /// </summary>
    public GameObject unlockOutlineReference;
    public GameObject upgradeOutlineReference;
    
    public GameObject gameplayUI;
    public GameObject DayEndUI;

    public Camera cam;

    /// <summary>
    /// The pose the camera eases toward; every branch of the switch in Update overwrites it, so a
    /// value set from outside lasts at most one frame.
    /// </summary>
    public Vector3 goalPos = new Vector3();
    public Vector3 goalRot = new Vector3();

    /// <summary>
    /// Selects the view: 1 shift, 2 upgrade table, 3 end of day; every other value falls to the
    /// start-menu branch.
    /// </summary>
    public int menuIndex = 0;

    /// <summary>
    /// Set by the Play tap and cleared on the first frame of the shift branch, so the shift set-up
    /// runs once per Play; it starts true, so the first entry into index 1 also runs it.
    /// </summary>
    public bool startOfNewShift = true;

    // Start is called before the first frame update
    void Start()
    {
        // The camera is snapped to the shift pose, but menuIndex starts at 0, so from the first
        // Update it glides to the menu pose.
        goalPos = cam1Pos;
        goalRot = cam1Rot;
            cam.transform.position = goalPos;
            cam.transform.rotation = Quaternion.Euler(goalRot);
        try
        {
            // Loads the save onto PlayerProgress before the first frame; when there is no readable
            // save, LoadPlayer returns early and the Inspector values stay.
            GetComponent<PlayerProgress>().LoadPlayer();
        }
        catch (System.Exception)
        {

            throw;
        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the SetActive calls and the goal pose are reapplied each frame, not
        // only when the index changes.
        switch (menuIndex)
        {
            case 1: //game
                gameplayUI.SetActive(true);
                DayEndUI.SetActive(false);

                // Resets the served count, deals cards and picks a recipe, only on the first shift
                // frame after Play.
                if(startOfNewShift)
                {
                    startOfNewShift = false;
                    GetComponent<UISystem>().ResetCustomersServed();
                    GetComponent<CardManager>().SpawnCards();
                    GetComponent<SoupManager>().NewRecipe();
                }
                

                goalPos = cam1Pos;
                goalRot = cam1Rot;

                upgradeOutlineReference.SetActive(false);
                unlockOutlineReference.SetActive(false);
                break;
            case 2: //upgrade page
                gameplayUI.SetActive(false);
                DayEndUI.SetActive(false);

                goalPos = upgradePos;
                goalRot = upgradeRot;

                

                // Check if there is at least one touch
                if (Input.touchCount > 0)
                {
                    // Get the first touch (assuming single touch)
                    Touch touch = Input.GetTouch(0);

                    // Touches are read on every frame a finger is down, whatever the touch phase,
                    // and only the first touch is used.
                    Vector3 touchPos = new Vector3(touch.position.x, touch.position.y, 0);
                    // Cast a ray from the camera through the touch position
                    Ray ray = cam.ScreenPointToRay(touchPos);
                    Debug.DrawRay(ray.origin, ray.direction * 5, Color.red);

                    // Check if the ray hits any colliders
                    RaycastHit hit;
                    // No max distance is passed, so the hit test reaches any collider along the
                    // ray; the debug ray drawn above shows only its first 5 units.
                    if (Physics.Raycast(ray.origin, ray.direction * 5, out hit))
                    {

                        // Check the tag of the hit object
                        switch (hit.transform.tag) //Back
                        {
                            // Back returns to index 0, rebuilds SoupManager's unlocked per-type
                            // lists from the edited ingredient list, and then saves.
                            case "Back":
                                Debug.Log("CLICKED back");
                                menuIndex = 0;
                                
                                GetComponent<SoupManager>().UpdateCardStats();
                                GetComponent<PlayerProgress>().SavePlayer();
                                break;
                            // Upgrade and Unlock only switch UpgradesManager's mode and which
                            // outline shows; the purchase happens on a later tap on a card.
                            case "Upgrade":
                                upgradeOutlineReference.SetActive(true);
                                unlockOutlineReference.SetActive(false);
                                GetComponent<UpgradesManager>().UpgradeMode();
                                break;
                            case "Unlock":
                                upgradeOutlineReference.SetActive(false);
                                unlockOutlineReference.SetActive(true);
                                GetComponent<UpgradesManager>().UnlockMode();
                                break;
                            // Objects tagged UpgradeCard must carry a CardStatus, which is read
                            // without a null check. The unlock and upgrade checks are two separate
                            // ifs, not an else-if.
                            case "UpgradeCard":

                               

                                 if (GetComponent<UpgradesManager>().isUnlocking)
                                {
                                        if (hit.transform.gameObject.GetComponent<CardStatus>().locked)
                                        {
                                            int unlockCost = hit.transform.gameObject.GetComponent<CardStatus>().unlockCost;
                                        
                                            
                                            
                                            // Unlocks only when gold covers unlockCost; otherwise
                                            // the tap does nothing. On success, gold is deducted
                                            // and the gold text on the Canvas child
                                            // GoldAmountUpgradeTable is refreshed. The cards are
                                            // then respawned, and the mode and outlines are reset.
                                            if (GetComponent<PlayerProgress>().playerGold >= unlockCost)
                                            {


                                                GetComponent<PlayerProgress>().playerGold -= unlockCost;
                                                GameObject.Find("Canvas").gameObject.transform.Find("GoldAmountUpgradeTable").GetComponent<TMPro.TextMeshProUGUI>().text = "Gold: " + (GetComponent<PlayerProgress>().playerGold).ToString();
                                                hit.transform.gameObject.GetComponent<CardStatus>().locked = false;

                                                hit.transform.gameObject.GetComponent<CardStatus>().UpdateIngredientInList();
                                                GetComponent<UpgradesManager>().SpawnCards();
                                                GetComponent<UpgradesManager>().ResetMode();
                                                upgradeOutlineReference.SetActive(false);
                                                unlockOutlineReference.SetActive(false);
                        
  
                                            }

                                        }
                                }
                                if (GetComponent<UpgradesManager>().isUpgrading)
                                {

                                    // Only unlocked cards can be upgraded.
                                    if (!hit.transform.gameObject.GetComponent<CardStatus>().locked)
                                    {
                                        float currUpgradeCost = hit.transform.gameObject.GetComponent<CardStatus>().upgradeCost;
                                
                                        float multiplier = 2;
                                        // Next upgrade price is (c + 2*(c + 3)) / 4. From the
                                        // starting cost 2 that gives (2 + 10) / 4 = 3, then (3 +
                                        // 12) / 4 = 3.75, and it keeps rising toward a limit of 6
                                        // and never reaches it.
                                        float cost = (currUpgradeCost + multiplier * (currUpgradeCost + 3)) / 4;


                                        
                            
                                        // The float cost is truncated for both the gold check and
                                        // the charge but stored unrounded. From upgradeCost 3 the
                                        // next cost is 3.75, so 3 gold is checked and taken and
                                        // 3.75 is kept; the cost after that is (3.75 + 13.5) / 4 =
                                        // 4.3125, charged as 4.
                                        if (GetComponent<PlayerProgress>().playerGold >= (int)cost)
                                        {
                                            GetComponent<PlayerProgress>().playerGold -= (int)cost;
                                            hit.transform.gameObject.GetComponent<CardStatus>().upgradeCost = cost;
                                            GameObject.Find("Canvas").gameObject.transform.Find("GoldAmountUpgradeTable").GetComponent<TMPro.TextMeshProUGUI>().text = "Gold: " + (GetComponent<PlayerProgress>().playerGold).ToString();
                                            // Each upgrade raises the card's cost by 1 and its
                                            // score by 2.
                                            hit.transform.gameObject.GetComponent<CardStatus>().ingredient_cost += 1;
                                            hit.transform.gameObject.GetComponent<CardStatus>().ingredient_score += 2;

                                            hit.transform.gameObject.GetComponent<CardStatus>().UpdateIngredientInList();


                                            
                                            GetComponent<UpgradesManager>().SpawnCards();
                                            GetComponent<UpgradesManager>().ResetMode();
                                            upgradeOutlineReference.SetActive(false);
                                            unlockOutlineReference.SetActive(false);

                                        }
                                    }
                                }

                            
                                break;

                            default:
                            // Handle default case if needed
                            break;
                        }
                    }
                }
                break;
            // Everything here, including EndDayStats, runs again on each frame spent at index 3.
            case 3: //end day
                upgradeOutlineReference.SetActive(false);
                unlockOutlineReference.SetActive(false);
                gameplayUI.SetActive(false);
                DayEndUI.SetActive(true);
                FindObjectOfType<UISystem>().EndDayStats();
                goalPos = endDayPos;
                goalRot = endDayRot;
                break;
            default: //idle at start;
                gameplayUI.SetActive(false);
                DayEndUI.SetActive(false);
                upgradeOutlineReference.SetActive(false);
                unlockOutlineReference.SetActive(false);

                goalPos = menuPos;
                goalRot = menuRot;

  // Check if there is at least one touch
                if (Input.touchCount > 0)
                {
                    // Get the first touch (assuming single touch)
                    Touch touch = Input.GetTouch(0);

                    Vector3 touchPos = new Vector3(touch.position.x, touch.position.y, 0);
                    // Cast a ray from the camera through the touch position
                    Ray ray = cam.ScreenPointToRay(touchPos);
                    Debug.DrawRay(ray.origin, ray.direction * 5, Color.red);

                    // Check if the ray hits any colliders
                    RaycastHit hit;
                    if (Physics.Raycast(ray.origin, ray.direction * 5, out hit))
                    {

                        // Check the tag of the hit object
                        if (hit.transform.tag == "Play")
                        {
                            Debug.Log("CLICKED PLAY");
                            // startOfNewShift is set before NewDay. menuIndex becomes 1 only if
                            // NewDay returns without a SystemException; otherwise the view stays
                            // on the menu.
                            try
                            {
                                startOfNewShift = true;
                                GetComponent<DayManager>().NewDay();
                                menuIndex = 1;
                            }
                            catch (System.SystemException)
                            {
                            }
                            
                        }
                        else
                        {
                            // Handle other cases or leave empty if not needed
                            if (hit.transform.tag == "Upgrades")
                            {
                                Debug.Log("CLICKED Upgrades");
                                // Opening the upgrade table spawns its cards once here; purchases
                                // respawn them afterwards.
                                menuIndex = 2;
                                GetComponent<UpgradesManager>().SpawnCards();
                            }
                        }
                    }
                }
                break;
        }


                // Moves 10% of the remaining distance per frame, so the speed depends on frame
                // rate. Going from x 0 toward 10, the camera reaches 1, 1.9, 2.71 and so on, never
                // quite arriving.
                cam.transform.position = Vector3.Lerp(cam.transform.position, goalPos, 0.1f); 
                

                // Rotation lerps only the Euler x and y angles by the same 10%; roll is forced to
                // 0, and goalRot.z is never used.
                cam.transform.rotation = Quaternion.Euler(Vector3.Lerp(new Vector3(cam.transform.rotation.eulerAngles.x, cam.transform.rotation.eulerAngles.y, 0f), new Vector3(goalRot.x, goalRot.y, 0), 0.1f));
    }
    /// <summary>
    /// The new index takes effect on the next Update; indices other than 1 to 3 show the start
    /// menu.
    /// </summary>
    public void ChangeCamera(int index)
    {
        menuIndex = index;
    }
}
