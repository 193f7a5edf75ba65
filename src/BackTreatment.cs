/*
 * Controls a treatment scene. Clicking the bottle cap or the injection cap hides that cap and its
 * hint, then enables the animator and box collider of the matching tool so it can be clicked and
 * dragged. The next button records progress and returns to level selection.
 */
using UnityEngine;

public class BackTreatment : MonoBehaviour
{
	public GameObject BottleCap;
	public GameObject InjectionBottleCap;
	public GameObject BottolPoint;
	public GameObject injbottlepoint;
	public GameObject Plucker;
	public GameObject Injection;
	public GameObject LoadingScreen;
	
	void Start () 
	{
		GameManager.Instance.isScene = true;
	}
	
	public void onbackbuttonclick()
	{
	    Application.LoadLevel("LevelSelection");
	}
	public void onnextbuttonclick()
	{
		int Level = PlayerPrefs.GetInt("GameLevel");
	    // LevelId is overwritten with 3 on every press, while the saved GameLevel only rises. For
	    // example, a stored 6 stays 6, and a stored 2 becomes 4.
	    GameManager.Instance.LevelId=3;
		if(Level <4)
		{
			PlayerPrefs.SetInt("GameLevel",4);
		}
		
	    Application.LoadLevel("LevelSelection");
	}
	public void OnBottleCapClick()
	{
		BottolPoint.SetActive(false);
		BottleCap.SetActive(false);
		Plucker.GetComponent<Animator>().enabled=true;
		// Without this collider the plucker gets no mouse events, so its drag script cannot start.
		Plucker.GetComponent<BoxCollider>().enabled=true;
	}
    public void OnInjectionBottleCapClick()
	{
		injbottlepoint.SetActive(false);
		InjectionBottleCap.SetActive(false);
		Injection.GetComponent<Animator>().enabled=true;
		Injection.GetComponent<BoxCollider>().enabled=true;
	}
	
	void Update () 
	{
	}
}
