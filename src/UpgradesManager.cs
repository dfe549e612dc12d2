/*
 * Builds the grid of ingredient cards on the upgrade table from SoupManager's full ingredient
 * list, and switches which card outlines are shown. SpawnCards first destroys any cards from a
 * previous run, then creates one card and one outline per ingredient. It copies the ingredient
 * data into each card's CardStatus and files the card into the locked or unlocked lists.
 * UnlockMode, UpgradeMode and ResetMode set the two mode flags so at most one is true, and show
 * outlines on the locked cards, on the unlocked cards or on neither.
 */
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class UpgradesManager : MonoBehaviour
{
    public GameObject cardReference;
    public GameObject cardOutlineReference;
    /// <summary>
    /// World-space corner of the grid; columns grow along X and rows along Z from here.
    /// </summary>
    private Vector3 cardPositionTable = new Vector3(-6.235f, 2.616024f, 26f);
    public List<GameObject> cardIngredientReferencesLocked;
    public List<GameObject> cardIngredientReferencesUnlocked;
    public List<GameObject> cardLockedOutlineReferences;
    public List<GameObject> cardUnlockedOutlineReferences;
    public List<Material> cardMaterials;
    public Material lockedMaterial;
    public bool isUpgrading = false;
    public bool isUnlocking = false;
    public Material greyMaterial;
    /// <summary>
    /// Can be run from the inspector as well as from code; each call rebuilds the whole grid from
    /// the current ingredient list.
    /// </summary>
    [Button]
    public void SpawnCards()
    {
        Debug.Log("Spawned Cards");
        int iHeight = 0;
        float heightOffset = 0.8f;
        int iWidth = 0;
        float widthOffset = 1f;
        //If cards have been spawned before, clear them.
        // Destroy is refused in edit mode, where the inspector's button also runs this.
        System.Action<Object> destroy = Application.isPlaying ? Destroy : DestroyImmediate;
        // Each index is tried on all four lists, and the loop runs past the end of the shorter
        // ones; the resulting out-of-range exceptions are swallowed, so every stored card and
        // outline gets destroyed.
        for (int c = 0; c < cardIngredientReferencesUnlocked.Count + cardIngredientReferencesLocked.Count; c++)
        {
            try { destroy(cardIngredientReferencesUnlocked[c]); } catch { } //This section of code prevents editor crashes, since we're trying to destroy objects that haven't been spawned yet at times.
            try { destroy(cardIngredientReferencesLocked[c]); } catch { }
            try { destroy(cardLockedOutlineReferences[c]); } catch { }
            try { destroy(cardUnlockedOutlineReferences[c]); } catch { }
        }
        cardIngredientReferencesUnlocked = new List<GameObject>();
        cardIngredientReferencesLocked = new List<GameObject>();
        cardLockedOutlineReferences = new List<GameObject>();
        cardUnlockedOutlineReferences = new List<GameObject>();


        int ingredientNumber = 0;
        foreach (SoupManager.Ingredient ingredientObj in this.GetComponent<SoupManager>().fullIngredientsList)
        {
            GameObject card = Instantiate(cardReference);
            GameObject cardOutline = Instantiate(cardOutlineReference);
            // Each column holds 13 cards, e.g. the 14th ingredient (iHeight 13) starts column 1,
            // landing at x -5.235, z 26, and the 15th at z 26.8.
            if (iHeight >= 13)
            {
                iHeight = 0;
                iWidth += 1;
            }
            card.transform.position = new Vector3(cardPositionTable.x + iWidth * widthOffset, cardPositionTable.y, cardPositionTable.z + heightOffset * iHeight);
            
            cardOutline.transform.position = new Vector3(cardPositionTable.x + iWidth * widthOffset, cardPositionTable.y, cardPositionTable.z + heightOffset * iHeight);
            card.GetComponent<CardStatus>().ingredientNameType = ingredientObj.name;
            card.GetComponent<CardStatus>().ingredient_cost = ingredientObj.cost;
            card.GetComponent<CardStatus>().ingredient_score = ingredientObj.score;
            card.GetComponent<CardStatus>().type = ingredientObj.type;
            card.GetComponent<CardStatus>().locked = ingredientObj.locked;
            // cardMaterials must have an entry for every ingredient type value, or this indexing
            // throws.
            card.GetComponent<Renderer>().material = cardMaterials[ingredientObj.type];
            card.GetComponent<CardStatus>().UpdateVisuals();
            // ingredientIndex follows the order of fullIngredientsList, so it stays valid only
            // while that list keeps the same order as when the cards were spawned.
            card.GetComponent<CardStatus>().ingredientIndex = ingredientNumber;
            card.GetComponent<CardStatus>().upgradeCost = ingredientObj.upgradeCost;
            card.GetComponent<CardStatus>().unlockCost = ingredientObj.unlockCost;
            if (ingredientObj.locked)
            {
                // Locked cards drop their type colour for the grey material.
                card.GetComponent<Renderer>().material = greyMaterial;
                
                // All outlines start hidden; the mode methods below decide which group is shown.
                cardOutline.SetActive(false);

                cardIngredientReferencesLocked.Add(card);
                cardLockedOutlineReferences.Add(cardOutline);
            }
            else
            {
                cardOutline.SetActive(false);

                cardIngredientReferencesUnlocked.Add(card);
                cardUnlockedOutlineReferences.Add(cardOutline);
            }
            iHeight += 1;
            ingredientNumber += 1;
        }
    }
    public void UnlockMode()
    {
        isUpgrading = false;
        isUnlocking = true;
        // In unlock mode only locked cards get a visible outline.
        foreach (GameObject cardOutline in cardLockedOutlineReferences){
            cardOutline.SetActive(true);
        }
        foreach (GameObject cardOutline in cardUnlockedOutlineReferences){
            cardOutline.SetActive(false);
        }
    }
    public void UpgradeMode()
    {
        isUpgrading = true;
        isUnlocking = false;
        foreach (GameObject cardOutline in cardLockedOutlineReferences){
            cardOutline.SetActive(false);
        }
        foreach (GameObject cardOutline in cardUnlockedOutlineReferences){
            // In upgrade mode only unlocked cards get a visible outline.
            cardOutline.SetActive(true);
        }
    }
    public void ResetMode()
    {
        isUpgrading = false;
        isUnlocking = false; 
        foreach (GameObject cardOutline in cardLockedOutlineReferences){
            cardOutline.SetActive(false);
        }
        foreach (GameObject cardOutline in cardUnlockedOutlineReferences){
            cardOutline.SetActive(false);
        }
    }
}
