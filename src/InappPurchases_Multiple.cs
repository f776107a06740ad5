/*
 * Starts purchases through INABManager and, when the verification event fires, grants rewards for
 * the product last passed to Buy. Start initializes with publicKey, while OnEnable and OnDisable
 * attach and detach verification on INABSListener.veryficationEvent. Buy records the sku in
 * currentID, so each later verification applies to whichever sku was bought most recently. Rewards
 * are written to PlayerPrefs, either as the CAN_SHOW_ADS flag together with hiding AdsManager ads,
 * or as additions to stored pickup counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class InappPurchases_Multiple : MonoBehaviour
{
    public string publicKey = "//DEVELOPER_PUBLIC_KEY//";
    List<INABPurchase> purchaseList;//product list
    string currentID;
    void OnEnable()//in OnEnable we have to write the following events .....
    {
        INABSListener.veryficationEvent += verification;
    }
    void OnDisable()//in the OnDisable we have to remove this listener
    {
        INABSListener.veryficationEvent -= verification;
    }

    void Start()
    {
        INABManager.initialize(publicKey);
    }
    public void Buy(string sku)
    {
        INABManager.buyProduct(sku);
        // Only the latest sku is kept, so a second Buy before verification replaces the first.
        currentID = sku;
    }


    void verify()
    {
        //the result is the obj with verification status
        INABResult result = new INABResult();
        // Rewards are granted only when the code's text contains OK or ITEM_ALREADY_OWNED; a
        // currentID matching no branch, including null, grants nothing.
        if (result.code.ToString().Contains("OK") || result.code.ToString().Contains("ITEM_ALREADY_OWNED"))
        {
            if (currentID == "adfree")
            {
                PlayerPrefs.SetInt("CAN_SHOW_ADS", 1);
                AdsManager.SharedObject().HideBanner();
                AdsManager.SharedObject().HideAdmobInterstitial();
            }
            else if (currentID == "boostpack10")
            {
                // Missing keys read as 0, so a first boostpack10 purchase stores 10 and a second
                // one stores 20.
                PlayerPrefs.SetInt("BOOST_PICKUP_NUMBERS", PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0) + 10);
            }
            else if (currentID == "boostpack25")
            {
                PlayerPrefs.SetInt("BOOST_PICKUP_NUMBERS", PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0) + 25);
            }
            else if (currentID == "slowmotionspack10")
            {
                PlayerPrefs.SetInt("SLOW_PICKUP_NUMBERS", PlayerPrefs.GetInt("SLOW_PICKUP_NUMBERS", 0) + 10);
            }
            else if (currentID == "slowmotionspack25")
            {
                PlayerPrefs.SetInt("SLOW_PICKUP_NUMBERS", PlayerPrefs.GetInt("SLOW_PICKUP_NUMBERS", 0) + 25);
            }
            else if (currentID == "boostandslowmotionspack")
            {
                PlayerPrefs.SetInt("CAN_SHOW_ADS", 1);
                AdsManager.SharedObject().HideBanner();
                AdsManager.SharedObject().HideAdmobInterstitial();

                PlayerPrefs.SetInt("BOOST_PICKUP_NUMBERS", PlayerPrefs.GetInt("BOOST_PICKUP_NUMBERS", 0) + 30);
                PlayerPrefs.SetInt("SLOW_PICKUP_NUMBERS", PlayerPrefs.GetInt("SLOW_PICKUP_NUMBERS", 0) + 30);
            }
            else if (currentID == "revives")
            {
                PlayerPrefs.SetInt("REVIVE_PICKUP_NUMBERS", PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", 0) + 10);
            }

        }
    }
    void verification(string data, string signature)
    {
        verify();
    }
}
