/*
 * Holds the player's gold and reputation and reports each change to UISystem on the same
 * GameObject. It saves and loads itself through SaveSystem. The ingredient list it saves is
 * SoupManager's, taken by reference at save time and handed back to SoupManager on load.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerProgress : MonoBehaviour
{
    public int playerGold;

    
    
    public int reputationPoints;
    public int reputationLevel;
    public int reputationRequired = 100; //score required to unlock next level

   
    /// <summary>
    /// Reputation at which the current level began; falling below it drops a level.
    /// </summary>
    public int oldRreputationTier;
    public List<SoupManager.Ingredient> ingredientData = new List<SoupManager.Ingredient>();
   



    
    public void SavePlayer()
    {
        ingredientData = GetComponent<SoupManager>().fullIngredientsList;
        SaveSystem.SavePlayer(this);
    }

    public void LoadPlayer()
    {

        PlayerData data = SaveSystem.LoadPlayer();

        // With no save or an unreadable one, every field keeps its current value.
        if (data == null)
        {
            return;
        }

        reputationPoints = data.reputationPoints;
        reputationLevel = data.reputationLevel;
        reputationRequired = data.reputationRequired;
        oldRreputationTier = data.oldReputationTier;

        playerGold = data.playerGold;

        // The loaded list replaces SoupManager's catalogue, and then its unlocked per-type lists
        // are rebuilt from it.
        GetComponent<SoupManager>().fullIngredientsList = data.ingredientData;

        GetComponent<SoupManager>().UpdateCardStats();
        
    }


    /// <summary>
    /// Adds gold when spendGold is false and subtracts it when true; there is no floor, so gold can
    /// go below zero.
    /// </summary>
    public void UpdateGold(int gold, bool spendGold)
    {
        if(!spendGold)
        {
            playerGold = playerGold + gold;
        }

        else if (spendGold)
        {
            playerGold = playerGold - gold;
   
        }

        GetComponent<UISystem>().UpdateGold(playerGold);
    }
    public void UpdateScore(int score)
    {
        reputationPoints = reputationPoints + score;
         GetComponent<UISystem>().UpdateScore(reputationPoints);
          UpdateReputationLevel();
    }

    public int CheckCurrentGold()
    {
        return playerGold;
    }

    /// <summary>
    /// Moves at most one level per call, in 100-point steps. With required 100 and old tier 0,
    /// reaching 120 gives one more level, old tier 100 and required 200; dropping to 90 undoes
    /// that. A jump from 0 to 250 climbs only once, to required 200, until the next call.
    /// </summary>
    public void UpdateReputationLevel()
    {
       
        if (reputationPoints >= reputationRequired)
        {

            reputationLevel++;
            oldRreputationTier = reputationRequired;
            reputationRequired += 100;
            
        }

        else if (reputationPoints < oldRreputationTier)
        {

            reputationLevel--;
            reputationRequired = oldRreputationTier;
            oldRreputationTier -= 100;

        }
        GetComponent<UISystem>().UpdateReputationLevel(reputationLevel);
    }
    

}
