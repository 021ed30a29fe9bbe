using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirms a garage purchase. VehicleSelection sets isPurchase (the player can pay) and
/// PurchasingType (true vehicle, false colour) when it opens the popup.
/// </summary>
public class PurchasingPopUp : MonoBehaviour
{
    public bool isPurchase;
    public bool PurchasingType;
    public Text msgTxt;
    public VehicleSelection vehicleSelection;

    void OnEnable()
    {
        if (isPurchase)
        {
            msgTxt.text = "Do you want to buy this?";
        }
        else
        {
            msgTxt.text = "You don't have enough cash!";
        }
    }

    public void YesBtnClicked()
    {
        if (isPurchase)
        {
            if (PurchasingType)
            {
                vehicleSelection.PurchaseActiveVehicle();
            }
            else
            {
                vehicleSelection.PurchaseActiveColor();
            }
        }
        gameObject.SetActive(false);
    }

    public void NoBtnClicked()
    {
        gameObject.SetActive(false);
    }
}
