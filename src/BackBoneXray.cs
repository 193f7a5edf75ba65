/*
 * Scene controller for an X-ray step: it marks isScene, and its next button raises LevelId to at
 * least 4 before returning to level selection.
 */
using UnityEngine;

public class BackBoneXray : MonoBehaviour {
		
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
		// LevelId only rises here, so a player already past level 4 keeps the higher value.
		if(GameManager.Instance.LevelId <4)
		{
		GameManager.Instance.LevelId = 4;
		}

	    Application.LoadLevel("LevelSelection");
	}

	
	
	void Update () 
	{
	}
}
