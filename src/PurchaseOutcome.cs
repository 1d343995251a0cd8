using UnityEngine;
using UnityEngine.UI;

public class PurchaseOutcome : MonoBehaviour
{
    //basically the display panel for the purchase confirmation.

    [SerializeField] GameObject purchaseOutcomePanel; //the panel that opens upon any button press
    [SerializeField] Text PurchaseText; //the text to display after panel opens

    [SerializeField] DialogueUI dialogueUI;

    public void OpenPanel(bool success, string reason)
    {
        // Only success decides the message. The reason argument does not change the text shown.
        if (success) { PurchaseText.text = dialogueUI.GetPurchaseSuccessText(); }
        else { PurchaseText.text = dialogueUI.GetPurchaseFailText(); }
        
        purchaseOutcomePanel.SetActive(true);
    }

    /// <summary>
    /// Shows caller-supplied text as-is, such as the message returned by a purchase restore.
    /// </summary>
    public void OpenPanel(string displayText) { PurchaseText.text = displayText; purchaseOutcomePanel.SetActive(true); }
}
