/*
 * Runs the revive prompt, with MyImage's fillAmount acting as its countdown; reaching 0 shows the
 * level-failed screen. A revive spends one REVIVE_PICKUP_NUMBERS, revives through
 * CollisionDetectorCS, returns to the play screen and raises REVIVED_NOW for 0.25 s. With no
 * pickups left, the in-app dialog opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveCancelManagerCS : MonoBehaviour 
{
	public Game_Manager_CS		GMCS;

	public CollisionDetectorCS	CDCS;

	public Image				MyImage;

	public Animator				MyAnimator;

	public GameObject			RevInappdialog;

	private string				Status = "No Value";

	void Start () 
	{
		PlayerPrefs.SetInt("REVIVED_NOW", 0);
	}

	void Update () 
	{
		if(MyImage.fillAmount <= 0)
		{
			CancelRevive();
			print ("cancel revive");
		}

		if(!RevInappdialog.activeInHierarchy)
		{
			// Unscaled time keeps the countdown animation running while Time.timeScale is 0. With
			// the dialog open, the animator uses scaled time.
			MyAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
		}
		else if(RevInappdialog.activeInHierarchy)
		{
			MyAnimator.updateMode = AnimatorUpdateMode.Normal;
		}
	}

	public void CancelRevive()
	{
		GMCS.ShowLevelFailedObjects();
	}

	void OnGUIs()
	{
		GUI.Label( new Rect (Screen.width * 0.25f,Screen.height * 0.3f , 200, 40) ,"Status :" + Status); 
	}

	public void OnReviveButtonClicked()
	{
		if(PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", 0) > 0)
		{
			Status = "On REvive Button Clicked";
			CDCS.OnRevive();

			PlayerPrefs.SetInt("REVIVED_NOW", 1);

			Invoke("DisableRevivePref", 0.25f);
			PlayerPrefs.SetInt("REVIVE_PICKUP_NUMBERS", PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", 0) - 1);
			GMCS.ShowPlayScreenObjects();
		}
		else
		{
			EnableRevInappdialog();
		}
	}

	void DisableRevivePref()
	{
		PlayerPrefs.SetInt("REVIVED_NOW", 0);
	}

	public void EnableRevInappdialog()
	{
		RevInappdialog.SetActive(true);
	}

	public void DisableRevInappdialog()
	{
		RevInappdialog.SetActive(false);
	}

}
