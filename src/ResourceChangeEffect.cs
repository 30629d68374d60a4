/*
 * Fills an effect with a resource icon and a signed amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceChangeEffect : MonoBehaviour
{
    public void SetData(Resource resource, int amount)
    {
        Image icon = gameObject.FindComponentInChildren<Image>(true, "Icon");
        icon.sprite = resource.icon;

        Text amountText = gameObject.FindComponentInChildren<Text>(true, "AmountText");
        // An amount of 5 shows as "+5"; zero and negatives use plain ToString, so -3 shows as
        // "-3".
        amountText.text = amount > 0 ? "+" + amount : amount.ToString();
    }
}
