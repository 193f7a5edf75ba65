/*
 * Scene controller that sets isScene false at start, which sends DragPicker and DragPin down their
 * other layout branches. Its next button sets LevelId to 6 and raises GameLevel to at least 7.
 */
using UnityEngine;

public class ChestSurgery : MonoBehaviour
{
		public GameObject LoadingScreen;

		void Start ()
		{
			GameManager.Instance.isScene = false;
		}
	
		public void onbackbuttonclick ()
		{
				Application.LoadLevel ("LevelSelection");
		}

		public void onnextbuttonclick ()
		{
				int Level = PlayerPrefs.GetInt ("GameLevel");
				GameManager.Instance.LevelId = 6;
				if (Level < 7) {
						PlayerPrefs.SetInt ("GameLevel", 7);		
				}
				Application.LoadLevel ("LevelSelection");
		}

		void Update ()
		{
		}
}
