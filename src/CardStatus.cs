using UnityEngine;
using TMPro;

/// <summary>
/// Sits on every card, the upgrade table's and the shift's, and holds the values of the ingredient
/// at ingredientIndex in SoupManager.fullIngredientsList.
/// </summary>
public class CardStatus : MonoBehaviour
{
    public string ingredientNameType;
    public int ingredient_cost;
    public int ingredient_score;
    public int type;
    public int ingredientIndex;
    public int unlockCost;
    public float upgradeCost;
    public bool locked;

    /// <summary>
    /// Writes the name, cost and score onto the card's own text.
    /// </summary>
    public void UpdateVisuals()
    {
        transform.Find("Text").GetComponent<TextMeshPro>().text = ingredientNameType + "\nCost: " + ingredient_cost.ToString() + "\nScore: " + ingredient_score.ToString();
    }

    /// <summary>
    /// Writes the card's values back into the shared ingredient list, so the rebuilt table, the next
    /// shift and the save carry them.
    /// </summary>
    public void UpdateIngredientInList()
    {
        SoupManager.Ingredient ingredient = FindObjectOfType<SoupManager>().fullIngredientsList[ingredientIndex];
        ingredient.locked = locked;
        ingredient.cost = ingredient_cost;
        ingredient.score = ingredient_score;
        ingredient.upgradeCost = upgradeCost;
    }
}
