using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the shift's cards on the counter: one per unlocked ingredient, a row per category.
/// </summary>
public class CardManager : MonoBehaviour
{
    public GameObject cardReference;
    private Vector3 cardPositionCounter = new Vector3(-5.6f, 2.6f, 9.5f);
    private List<GameObject> cardReferences = new List<GameObject>();

    /// <summary>
    /// Called once at the start of each shift; the previous shift's cards are removed first.
    /// </summary>
    public void SpawnCards()
    {
        foreach (GameObject card in cardReferences)
        {
            Destroy(card);
        }
        cardReferences = new List<GameObject>();

        SoupManager soupManager = GetComponent<SoupManager>();
        List<List<SoupManager.Ingredient>> rows = new List<List<SoupManager.Ingredient>> { soupManager.meatIngredients, soupManager.vegIngredients, soupManager.otherIngredients };
        for (int row = 0; row < rows.Count; row++)
        {
            for (int i = 0; i < rows[row].Count; i++)
            {
                SoupManager.Ingredient ingredientObj = rows[row][i];
                GameObject card = Instantiate(cardReference);
                // Cards 0.8 apart along x, each category's row 1 unit further along z.
                card.transform.position = new Vector3(cardPositionCounter.x + 0.8f * i, cardPositionCounter.y, cardPositionCounter.z + row);
                card.GetComponent<Renderer>().material = GetComponent<UpgradesManager>().cardMaterials[ingredientObj.type];

                CardStatus cardStatus = card.GetComponent<CardStatus>();
                cardStatus.ingredientNameType = ingredientObj.name;
                cardStatus.ingredient_cost = ingredientObj.cost;
                cardStatus.ingredient_score = ingredientObj.score;
                cardStatus.type = ingredientObj.type;
                cardStatus.locked = ingredientObj.locked;
                cardStatus.upgradeCost = ingredientObj.upgradeCost;
                cardStatus.unlockCost = ingredientObj.unlockCost;
                cardStatus.ingredientIndex = soupManager.fullIngredientsList.IndexOf(ingredientObj);
                cardStatus.UpdateVisuals();
                cardReferences.Add(card);
            }
        }
    }
}
