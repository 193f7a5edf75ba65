/*
 * Scene controller whose next button sets LevelId to 7 and raises the saved GameLevel to at least
 * 8. Start leaves isScene unchanged, so it keeps whatever the previous scene set.
 */
using UnityEngine;

public class ChestBoneScene : MonoBehaviour {

	public GameObject LoadingScreen;
	void Start () 
	{
	}
	
	public void onbackbuttonclick()
	{
	    Application.LoadLevel("LevelSelection");
	}
	public void onnextbuttonclick()
	{
		int Level = PlayerPrefs.GetInt("GameLevel");
	    GameManager.Instance.LevelId = 7;
		if(Level<8)
		{
			PlayerPrefs.SetInt("GameLevel", 8);		
		}
	    Application.LoadLevel("LevelSelection");
	}
	
	void Update () 
	{

	}
}
