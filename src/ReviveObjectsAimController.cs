/*
 * Each time the object is enabled, turns on the diamond Animator if REVIVE_PICKUP_NUMBERS is above
 * zero, and otherwise the buy-button Animator. A missing key counts as zero.
 */
using UnityEngine;

public class ReviveObjectsAimController : MonoBehaviour {

    public Animator DiamondAnimation;
    public Animator BuyButtonAnimation;

	void OnEnable () {

        if (PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", 0) > 0)
        {
            DiamondAnimation.enabled = true;
            BuyButtonAnimation.enabled = false;
        }
        else if (PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", 0) <= 0)
        {
            DiamondAnimation.enabled = false;
            BuyButtonAnimation.enabled = true;
        }
	
	}
}
