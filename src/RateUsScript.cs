/*
 * Hides the rate dialog at start and adds one to GameManager.RateUsCounter each time this object
 * starts. Both buttons close the dialog, and one opens the store page first.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {
	public GameObject rateUsDialog;

	void Start () {
	
		rateUsDialog.SetActive (false);
		GameManager.Instance.RateUsCounter++;
	}

	public void rateUs()
	{
		rateUsDialog.SetActive (false);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.surgery.simulator");
	}

	public void ClosePopUp()
	{
		rateUsDialog.SetActive (false);
	}
}
