using UnityEngine;
using System.Collections.Generic;

public class InappPurchases : MonoBehaviour
{
    public string publicKey = "//DEVELOPER_PUBLIC_KEY//";
    List<INABPurchase> purchaseList;//product list
    /// <summary>
    /// The listener is static, so it keeps a reference to this component until it is removed.
    /// </summary>
    void OnEnable()//in OnEnable we have to write the following events .....
    {
        INABSListener.veryficationEvent += verification;
    }
    /// <summary>
    /// Unsubscribing here stops verification reaching a disabled or destroyed component.
    /// </summary>
    void OnDisable()//in the OnDisable we have to remove this listener
    {
        INABSListener.veryficationEvent -= verification;
    }

    void Start()
    {
        INABManager.initialize(publicKey);
    }
    public void Buy( string sku)
    {
        INABManager.buyProduct(sku);
    }


    void verify()
    {
        //the result is the obj with verification status
        INABResult result = new INABResult();
        // Accepts any result code whose name contains OK, and also an item already owned.
        if (result.code.ToString().Contains("OK") || result.code.ToString().Contains("ITEM_ALREADY_OWNED"))
        {
            // MediationADS schedules ads only while this flag is 0, so this stops ads on later
            // launches too.
            PlayerPrefs.SetInt("CAN_SHOW_ADS", 1);
            AdsManager.SharedObject().HideBanner();
            AdsManager.SharedObject().HideAdmobInterstitial();
        }
    }
    void verification(string data, string signature)
    {
        verify();
    }
}
