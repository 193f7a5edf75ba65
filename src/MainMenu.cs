/*
 * Main menu. At start it applies GameManager's mute flag to the AudioSource on the object named
 * Music and shows the matching sound button. The sound button toggles mute and keeps GameManager
 * in step. Escape toggles the exit panel unless the rate pop-up is open. Other buttons load the
 * scene at build index 1, open store pages or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class MainMenu : MonoBehaviour 
{
	
	public GameObject Loading;
	public GameObject SoundOffButton;
	public GameObject SoundOnButton;
	GameObject Music;
	public GameObject ExitMenu;
	public GameObject RatePopUp;
	// Use this for initialization
	void Start ()
	{
		// Needs an object named Music in the loaded scenes; the mute handling below uses it
		// directly.
		Music = GameObject.Find("Music");
		if(GameManager.Instance.isMute == true)
		{
			Music.GetComponent<AudioSource>().mute = true;
			SoundOnButton.gameObject.SetActive(false);
			SoundOffButton.gameObject.SetActive(true);
		}
		else
		{
			GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
			SoundOnButton.gameObject.SetActive(true);
			SoundOffButton.gameObject.SetActive(false);
		}
	}
	
	public void LevelSelection()
	{
		// Loads by build index, so whatever scene is at index 1 in the build list is what opens.
		SceneManager.LoadScene(1);
			
	}
	void Update ()
	{
		// While the rate pop-up is showing, Escape does nothing here.
		if(Input.GetKeyDown(KeyCode.Escape) && !RatePopUp.activeSelf)
		{
			if(ExitMenu.activeSelf)
			{
				ExitMenu.SetActive(false);
			}
			else
			{
				ExitMenu.SetActive(true);
			}
			
		}
	}
	public void OnSoundOffClick()
	{
		// The current state is read from the AudioSource itself, and then both it and
		// GameManager.isMute are set to the opposite value.
		if(Music.GetComponent<AudioSource>().mute==false)
		{
	        Music.GetComponent<AudioSource>().mute=true;
			GameManager.Instance.isMute=true;
			SoundOnButton.gameObject.SetActive(false);
			SoundOffButton.gameObject.SetActive(true);
		}
		else
	    {
			
			Music.GetComponent<AudioSource>().mute=false;
			GameManager.Instance.isMute=false;
			SoundOffButton.gameObject.SetActive(false);
			SoundOnButton.gameObject.SetActive(true);
	    }
	     
	}
	
	
	public void ExitPanel()
	{
		ExitMenu.SetActive(false);
	}
	public void Exit()
	{
		Application.Quit();
	}
	
	
	public void RateUs()
	{
		Debug.Log("RateUs");
					
			// Opens the store page for this app.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.surgery.simulator");
	}
	
	public void MoreFun()
	{
		Debug.Log("More Fun");
	   	// Opens the developer's store page.
	   	Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void OpenFB(){
	}
}
