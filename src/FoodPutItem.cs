/*
 * Creates a tappable food item for one placement. An amount of zero or less shows no sprite.
 * Otherwise the sprite is chosen from the item ID and a fill step that Util.getFoodStep computes
 * from the current and maximum amounts. Tapping opens the refill dialog for that place and item.
 */
using UnityEngine;

public class FoodPutItem : SimpleButton
{
    private PutFoodData foodData;

    public GameObject foodRefillDialog;
    public GameObject foodShouldBuyDialog;

    public static FoodPutItem CreateFoodScrollItem(GameObject prefab, PutFoodData foodData)
    {
        GameObject itemObject = Instantiate(prefab) as GameObject;

        FoodPutItem itemScript = itemObject.GetComponent<FoodPutItem>();
        itemScript.foodData = foodData;

        SpriteRenderer renderer = itemScript.GetComponent<SpriteRenderer>();

        if (foodData.foodAmount <= 0)
        {
            // 食料カウントが 0 だったら、スプライトを表示しない
            renderer.sprite = null;
        }
        else
        {
            Util.getFoodSprite((loadSprite) =>
            {
                renderer.sprite = loadSprite;
            }, foodData.itemId, Util.getFoodStep(foodData.foodAmount, foodData.foodMaxAmount));
       }

        // The listener is added whatever the amount, so an empty placement still opens the refill
        // dialog.
        itemScript.onClickEvent.AddListener(itemScript.PopupDialog);

        return itemScript;
    }

    private void PopupDialog()
    {
        RefillFoodDialog.PopupRefillDialog(foodRefillDialog, foodData.placeId, foodData.itemId);
    }

}
