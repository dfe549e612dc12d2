/*
 * Serializable snapshot of PlayerProgress that SaveSystem writes with JsonUtility. The constructor
 * copies each value, maps oldRreputationTier to oldReputationTier, and takes the ingredient list
 * by reference, not as a copy.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public int reputationLevel;
    public int reputationPoints;
    public int playerGold;
    public int reputationRequired; //score required to unlock next level
    public int oldReputationTier;


    public List<SoupManager.Ingredient> ingredientData;
   

    public PlayerData(PlayerProgress playerprogress)
    {
        
        reputationRequired = playerprogress.reputationRequired;
        oldReputationTier = playerprogress.oldRreputationTier;

        reputationLevel = playerprogress.reputationLevel;
        reputationPoints = playerprogress.reputationPoints;
        playerGold = playerprogress.playerGold;

        ingredientData = playerprogress.ingredientData;

        

    }
}
