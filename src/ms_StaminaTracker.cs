/*
 * Tracks stamina in a static counter that starts at 10 and that DeductStamina lowers. ShowPopup
 * reaches the popup through the instance Awake sets, so that Awake must run first.
 */
using UnityEngine;

public class ms_StaminaTracker : MonoBehaviour
{
    public static ms_StaminaTracker Instance;
    public static int CurrentStamina = 10;

    public GameObject staminaPopup;

    void Awake()
    {
        Instance = this;
    }

    public void DeductStamina(int amount)
    {
        CurrentStamina -= amount;
    }

    public static void ShowPopup()
    {
        Instance.staminaPopup.SetActive(true);
    }
}
