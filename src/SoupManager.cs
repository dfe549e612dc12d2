/*
 * Holds the ingredient catalogue, the customer's current order and the pot, and scores each soup
 * served. Orders are five slots, each one of three types; Awake makes a pool of 20 random orders,
 * and NewRecipe picks one as current. AddIngredient fills the pot, and SoupIntoBowl matches the
 * pot against the order, applies reputation and gold through PlayerProgress and UISystem, then
 * moves to the next order. Update keeps the order text on screen. When PlayerProgress replaces
 * fullIngredientsList, UpdateCardStats must rebuild the per-type lists.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using NaughtyAttributes;
using UnityEngine.UI;

public class SoupManager : MonoBehaviour
{
    [System.Serializable]
    public class SoupContents
    {
        public List<Ingredient> ingredients; 
    }

    [System.Serializable]
    public class Recipe
    {
        public string name;
        /// <summary>
        /// Slot tags, each MEAT_TYPE, VEG_TYPE or OTHER_TYPE.
        /// </summary>
        public List<string> ingredients;
    }

    [System.Serializable]
    public class Ingredient
    {
        public string name;
        public bool locked;

        public int type; // 0 for meat, 1 for veg, 2 for other
        public int cost;
        public int score;
        /// <summary>
        /// A float, so the upgrade formula can keep fractions; only its truncated value is charged.
        /// </summary>
        public float upgradeCost;
        public int unlockCost;
    }
    

    public TextAsset jsonFile; // Assign your JSON file in the Inspector
    
    /// <summary>
    /// AddIngredient fills this pot; bowlContents points at the same list during SoupIntoBowl.
    /// </summary>
    public SoupContents potContents = new SoupContents();
    public Recipe currentRecipe = new Recipe();

    public int numberOfRecipes = 0;
    /// <summary>
    /// Number of order slots the last soup matched, from 0 to 5.
    /// </summary>
    public int soupScore = 0; //CID METRIC

    /// <summary>
    /// Reputation change for each order slot left unmatched.
    /// </summary>
    public int reputationPenalty = -10;


    public int numberOfRecipesCreated = 1;

    public int numberOfCustomersPerDay = 0;
    

    public GameObject soupPot;

   
    
    
    /// <summary>
    /// Lets SoupIntoBowl apply the reward once per order; NewRecipe sets it back to false.
    /// </summary>
    private bool UIUpdated = false;


    public TextMeshProUGUI recipeIngredients;

    public SoupContents bowlContents = new SoupContents();
    
    /// <summary>
    /// Pool of order templates; NewRecipe gives currentRecipe one of these lists itself, not a
    /// copy.
    /// </summary>
    public List<List<string>> recipeReferences = new List<List<string>>();


    /// <summary>
    /// The full catalogue; the three lists below hold only its unlocked entries, split by type and
    /// sharing the same Ingredient objects.
    /// </summary>
    public List<Ingredient> fullIngredientsList = new List<Ingredient>();
    public List<Ingredient> meatIngredients = new List<Ingredient>();
    public List<Ingredient> vegIngredients = new List<Ingredient>();
    public List<Ingredient> otherIngredients = new List<Ingredient>();


   


    void Awake()
    {
        
        // 34 ingredients: 11 meat, 15 veg and 8 other, of which 4, 4 and all 8 start unlocked.
        // Each starts at cost 2, score 3, upgrade cost 2 and unlock cost 2.
        fullIngredientsList = new List<Ingredient>
        {
        new Ingredient { name = "beef bits" , upgradeCost = 2, unlockCost = 2, type = 0, locked = false , cost = 2, score = 3},
        new Ingredient { name = "lamb" , upgradeCost = 2, unlockCost = 2, type = 0, locked = false, cost = 2, score = 3},
        new Ingredient { name = "pork rib" , upgradeCost = 2, unlockCost = 2, type = 0, locked = false, cost = 2, score = 3},
        new Ingredient { name = "shredded chicken" , upgradeCost = 2, unlockCost = 2, type = 0, locked = false, cost = 2, score = 3},
        new Ingredient { name = "bacon" , upgradeCost = 2, unlockCost = 2, type = 0, locked = true, cost = 2, score = 3},
        new Ingredient { name = "chorizo" , upgradeCost = 2, unlockCost = 2, type = 0, locked = true, cost = 2, score = 3},
        new Ingredient { name = "ham" , upgradeCost = 2, unlockCost = 2, type = 0, locked = true, cost = 2, score = 3},
        new Ingredient { name = "haddock" , upgradeCost = 2, unlockCost = 2, type = 0, locked = true, cost = 2, score = 3},
        new Ingredient { name = "prawn" , upgradeCost = 2, unlockCost = 2, type = 0, locked = true, cost = 2, score = 3},
        new Ingredient { name = "shellfish" , upgradeCost = 2, unlockCost = 2, type = 0, locked = true, cost = 2, score = 3},
        new Ingredient { name = "clam" , upgradeCost = 2, unlockCost = 2, type = 0, locked = true, cost = 2, score = 3},
        
        new Ingredient { name = "broccoli" , upgradeCost = 2, unlockCost = 2, type = 1, locked = false, cost = 2, score = 3},
        new Ingredient { name = "butternut" , upgradeCost = 2, unlockCost = 2, type = 1, locked = false, cost = 2, score = 3},
        new Ingredient { name = "carrots" , upgradeCost = 2, unlockCost = 2, type = 1, locked = false, cost = 2, score = 3},
        new Ingredient { name = "cauliflower" , upgradeCost = 2, unlockCost = 2, type = 1, locked = false, cost = 2, score = 3},
        new Ingredient { name = "celery" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "cucumber" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "fennel" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "pea" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "squash" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "potato" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "tomato" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "beetroot" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "pumpkin" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "mushroom" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        new Ingredient { name = "leaks" , upgradeCost = 2, unlockCost = 2, type = 1, locked = true, cost = 2, score = 3},
        
        new Ingredient { name = "basil" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3},
        new Ingredient { name = "chilli" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3},
        new Ingredient { name = "beans" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3},
        new Ingredient { name = "chickpea" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3},
        new Ingredient { name = "lentils" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3},
        new Ingredient { name = "goats cheese" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3},
        new Ingredient { name = "peanuts" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3},
        new Ingredient { name = "cider" , upgradeCost = 2, unlockCost = 2, type = 2, locked = false, cost = 2, score = 3}
        };

        // Runs before any save is applied; PlayerProgress.LoadPlayer can later replace the list
        // and rebuild these.
        UpdateCardStats();

        ResetPotContents();
        
        currentRecipe = new Recipe();
        currentRecipe.ingredients = new List<string>();
        bowlContents = new SoupContents();
        bowlContents.ingredients = new List<Ingredient>();
        currentRecipe.name = "Recipes :";


        // Each call also starts the UISystem timer, so a UISystem must already exist during Awake.
        for (int i = 0; i < 20; i++)
        {
            createRecipe();
        }

        // Needs the pool filled first; with no templates, the random index 0 would be out of
        // range.
        NewRecipe();
    
        
    }

    /// <summary>
    /// Starts from new lists on each call, so anything holding the old lists keeps stale ones; an
    /// ingredient whose type is outside 0 to 2 is left out.
    /// </summary>
    public void UpdateCardStats()
    {
         meatIngredients = new List<Ingredient>();
         vegIngredients = new List<Ingredient>();
         otherIngredients = new List<Ingredient>();
        
        foreach (var item in fullIngredientsList)
        {
            if (!item.locked)
            {
                switch (item.type)
                {
                    case 0:
                    meatIngredients.Add(item);
                    break;

                    case 1:
                    vegIngredients.Add(item);
                    break;

                    case 2:
                    otherIngredients.Add(item);
                    break;

                    default:
                    break;
                }
            }
        }
    }




    public void ResetPotContents()
    {
    potContents = new SoupContents();
    potContents.ingredients = new List<Ingredient>();

    }



    void createRecipe()
    {
        List<string> list = new List<string>();
       
        for (int i = 0; i < 5; i++)
        {
        
        // The int overload excludes the max, giving 0 to 2, and every value has a case, so each
        // order has exactly 5 slots.
        int randomIndex = Random.Range(0, 3);

        switch(randomIndex)
        {
            case 0:
              list.Add("MEAT_TYPE");
              break;
              
            case 1:
              list.Add("VEG_TYPE");
              break;  

            case 2:
              list.Add("OTHER_TYPE");
              break;    
        }
       
        

        
        }

        FindObjectOfType<UISystem>().StartTimer();
        
        recipeReferences.Add(list);
    } 

    

    public void AddIngredient(Ingredient ingredient, string ingredientName)
    {
        // The pot holds 5, one per slot of an order.
        if (potContents.ingredients.Count >= 5)
        {
            return;
        }
        potContents.ingredients.Add(ingredient);
        // The name goes to the UI separately from the Ingredient.
        FindObjectOfType<UISystem>().SoupContents(ingredientName);
        
        
    }

    
    public void SoupIntoBowl()
    {
        
        
        
        // The bowl takes the pot's list itself, so clearing the bowl below also empties that list.
        bowlContents.ingredients = potContents.ingredients;
        soupScore = 0; //reset soup score
        // Each ingredient uses up at most one open slot of its type. For an order of MEAT, MEAT,
        // VEG, OTHER, OTHER and a pot of beef, carrots, carrots, basil, soupScore is 3, because
        // the second carrots finds no VEG slot left.
        foreach (var item in bowlContents.ingredients)
        {

            switch (item.type)
            {
                //meat type
                case 0:
                if (currentRecipe.ingredients.Contains("MEAT_TYPE"))
                {
                    currentRecipe.ingredients.Remove("MEAT_TYPE");
                    soupScore++;
                }
                
              break;
              
              //veg type
                case 1:
                if (currentRecipe.ingredients.Contains("VEG_TYPE"))
                {
                    currentRecipe.ingredients.Remove("VEG_TYPE");
                soupScore++;
                }
                
              break;  

              //other type
                case 2:
                if (currentRecipe.ingredients.Contains("OTHER_TYPE"))
                {
                    currentRecipe.ingredients.Remove("OTHER_TYPE");
                soupScore++;
                }
                
              break;    

            }


        
        }

        if (currentRecipe.ingredients.Count != 0)
        {
            // In that example MEAT and OTHER are left, so the change is 2 × -10 = -20 reputation;
            // an empty pot leaves all 5 slots, giving -50.
            int reputationLoss = currentRecipe.ingredients.Count * reputationPenalty;

           
            GetComponent<PlayerProgress>().UpdateScore(reputationLoss); //fails if there are any missing ingrediants left in the recipe.
        }
        
        // Clearing and refilling with 5 new random slots edits the pool list that currentRecipe
        // shares; NewRecipe then points currentRecipe at a randomly chosen pool entry.
        currentRecipe.ingredients.Clear();
        for (int i = 0; i < 5; i++)
        {
        
        int randomIndex = Random.Range(0, 3);

        switch(randomIndex)
        {
            case 0:
              currentRecipe.ingredients.Add("MEAT_TYPE");
              break;
              
            case 1:
              currentRecipe.ingredients.Add("VEG_TYPE");
              break;  

            case 2:
              currentRecipe.ingredients.Add("OTHER_TYPE");
              break;    
        }
       
       
        
        }

        
       



        // SCORE & GOLD UPDATE ------------------------------
        int totalScore = 0;
        int goldTOBEPAID = 0;
        foreach (var item in bowlContents.ingredients)
        {
            totalScore = totalScore + item.score;
            goldTOBEPAID =  goldTOBEPAID + item.cost;
        }

        // Matches multiply the summed scores. In the example, 4 ingredients sum to score 12 and
        // cost 8, so CIDScore is 3 × 12 = 36 and the player nets 12 - 8 = 4 gold.
        int CIDScore = soupScore * totalScore;

        Debug.Log("Soup Score: "+ soupScore.ToString()); 

       
        GetComponent<UISystem>().RewardText(CIDScore ,goldTOBEPAID);
       // A fresh pot list is made before the clear, so only the old shared list is emptied.
       potContents.ingredients = new List<Ingredient>(); 
        bowlContents.ingredients.Clear();

        if (UIUpdated == false)
        {
            
            UIUpdated = true;
            FindObjectOfType<UISystem>().UpdateCustomersServed();
            FindObjectOfType<PlayerProgress>().UpdateScore(CIDScore);
            // Gold is the summed ingredient score minus the summed ingredient cost, which is
            // negative when costs exceed scores.
            FindObjectOfType<PlayerProgress>().UpdateGold(totalScore - goldTOBEPAID, false);
            FindObjectOfType<UISystem>().goldSpent += goldTOBEPAID;
            FindObjectOfType<UISystem>().goldEarned += totalScore;
        }

        // NewRecipe resets UIUpdated and counts toward the end of the day.
        NewRecipe();
        FindObjectOfType<UISystem>().StartTimer();
    }

    void Update()
    {

        int MEAT = 0;
        int VEG = 0;
        int OTHER = 0;
        string tempText = "I would like a";

        for (int i = 0; i < currentRecipe.ingredients.Count; i++)
        {
            if(currentRecipe.ingredients[i] == "MEAT_TYPE")
            {
                MEAT += 1;
                
            }
            else if(currentRecipe.ingredients[i] == "VEG_TYPE")
            {
                VEG += 1;
                
            }
            else if(currentRecipe.ingredients[i] == "OTHER_TYPE")
            {
                OTHER += 1;
                
            }
        }
        if(MEAT != 0)
        {
            tempText = tempText + " MEAT X" + MEAT.ToString();
        }
        if(VEG != 0)
        {
            tempText = tempText + " VEG X" + VEG.ToString();
        }
        if(OTHER != 0)
        {
            tempText = tempText + " OTHER X" + OTHER.ToString();
        }

        tempText += " Soup please";

        recipeIngredients.text = tempText;

    }

    /// <summary>
    /// NaughtyAttributes shows this method as a button in the Inspector.
    /// </summary>
    [Button]
    public void NewRecipe()
    {
    int max = recipeReferences.Count;
    // The int overload excludes max, so any pool index can come up, including the order just
    // served.
    int randomIndex = Random.Range(0, max);
    List<string> list = recipeReferences[randomIndex];

    
    currentRecipe.ingredients = list;
    
    string tempName = "";


      // The name is the first two slot tags plus Soup, such as "MEAT_TYPE VEG_TYPE Soup", so the
      // list needs at least two entries.
      for (int i = 0; i < 2; i++)
      {
        tempName = tempName + list[i] + " ";
      }
      tempName += "Soup";
      currentRecipe.name = tempName;

      UIUpdated = false;

      CheckForEndDay();
    }

    private void CheckForEndDay()
    {
        numberOfRecipes++;

        // numberOfRecipes counts every NewRecipe call, including the one in Awake, and is not
        // reset here. With 3 customers per day, the 4th call triggers ControlSystem.EndShift.
        if (numberOfRecipes > numberOfCustomersPerDay)
        {
            GetComponent<ControlSystem>().EndShift();
        }
    }
    
    

}
