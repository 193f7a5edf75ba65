/*
 * Runs a spine surgery scene as a chain of clicks and tween callbacks. Clicking the first
 * retractor slides it to x=6; when that tween ends, the second retractor's button is enabled and
 * the next pointer hint is shown. Clicking the second retractor slides it to x=-6 and reveals the
 * back view and wound animation. RemoveRods runs when that tween ends, and ShowWound2 runs two
 * seconds after the click.
 */
using UnityEngine;

public class BackBoneSurgery : MonoBehaviour
{
	public GameObject Retracter1;
	public GameObject Retracter2;
	public GameObject pointer;
	public GameObject Backview2;
	public GameObject woundanim;
	public GameObject Wound2;
	public GameObject Rods;
	public GameObject Pin;
	public GameObject LoadingScreen;
	public GameObject screwAfterTightening;
	void Start () 
	{
		// With isScene true, DragPicker and DragPin in this scene take their isScene branches for
		// pointer placement, snap height and injection entry.
		GameManager.Instance.isScene = true;
	}
	
	public void onbackbuttonclick()
	{
	    Application.LoadLevel("LevelSelection");
	}
	public void onnextbuttonclick()
	{
	    Application.LoadLevel("SmilyFace");
	}
	
	
	public void OnRetracter1Click()
	{
		// The oncomplete method is looked up by name on this object, so renaming
		// OpenRetracter2Button silently breaks the step that unlocks the second retractor.
		iTween.MoveTo(Retracter1,iTween.Hash("x",6f,"time",1.0f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenRetracter2Button"));
		pointer.transform.GetChild(0).gameObject.SetActive(false);
	}
	public void OpenRetracter2Button()
	{
		Retracter2.GetComponent<tk2dButton>().enabled = true;
		pointer.transform.GetChild(1).gameObject.SetActive(true);
	}
	public void OnRetracter2Click()
	{
		iTween.MoveTo(Retracter2,iTween.Hash("x",-6f,"time",1.0f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveRods"));
		// The 1 s tween makes RemoveRods fire at about 1 s, so ShowWound2 at 2 s always comes
		// after the rods are hidden.
		Invoke("ShowWound2",2.0f);
		Backview2.SetActive(true);
		woundanim.SetActive(true);
		pointer.transform.GetChild(1).gameObject.SetActive(false);
	}
	public void ShowWound2()
	{
		pointer.SetActive(false);
		// The child at index 4 is hidden, so the wound animation's child order must not change.
		woundanim.transform.GetChild(4).gameObject.SetActiveRecursively(false);
		iTween.MoveTo(Pin,iTween.Hash("x",0f,"time",0.3f,"easetype",iTween.EaseType.linear));
		Wound2.SetActive(true);
		Wound2.GetComponent<Animator>().enabled=false;
	}
	public void RemoveRods()
	{
		Rods.SetActive(false);
		screwAfterTightening.SetActive(false);
	}
	
	
	void Update () 
	{
	}
}
