using UnityEngine;

/// <summary>
/// Holds per-platform store IDs for one product. IAPmanager reads only itemID_Android.
/// </summary>
public class IAPbutton : MonoBehaviour
{
    /// <summary>
    /// The identifier for Android.
    /// </summary>
    public string itemID_Android;
    /// <summary>
    /// The identifier for IOS.
    /// </summary>
    public string itemID_IOS;

    /// <summary>
    /// Buys an in-app product.
    /// </summary>
    public void Purchase()
    {
        IAPmanager.Instance.Purchase(this);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
