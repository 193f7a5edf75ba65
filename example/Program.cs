// Does the engine's part, and no more: builds in code the objects of the main menu scene and of the
// back treatment scene, attaches the game's own scripts and plays the first steps through the
// engine stand-in, printing what the game does.
using System;
using UnityEngine;

static class Program
{
	static GameObject Make(string name, float x, float y, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	/// <summary>Presses at (x, y), drags to (toX, toY) in ten frames and holds there for some seconds.</summary>
	static void Drag(float x, float y, float toX, float toY, float hold)
	{
		// The press frame picks the object whose enabled box holds the pointer. The frames after
		// it send OnMouseDrag to that same object, wherever the pointer goes.
		Engine.MouseDown(x, y);
		Engine.Frame();
		for (int i = 1; i <= 10; i++)
		{
			// Even steps of a tenth: going from x 1.8 to 3, step 5 puts the pointer at 2.4.
			Engine.MouseMove(x + (toX - x) * i / 10, y + (toY - y) * i / 10);
			Engine.Frame();
		}
		// A hold of 0 steps no frames, and a hold of 3.5 steps 210.
		Engine.Step(hold);
		// The release is sent as OnMouseUp, on the next frame, to the object that was pressed.
		Engine.MouseUp();
		Engine.Frame();
	}

	static int Main()
	{
		Console.WriteLine("== main menu");
		AudioSource music = Make("Music", 0f, 0f, typeof(AudioSource)).GetComponent<AudioSource>();
		MainMenu menu = Make("MainMenu", 0f, 0f, typeof(MainMenu)).GetComponent<MainMenu>();
		menu.SoundOnButton = Make("SoundOn", 0f, 0f);
		menu.SoundOffButton = Make("SoundOff", 0f, 0f);
		menu.ExitMenu = Make("ExitMenu", 0f, 0f);
		menu.RatePopUp = Make("RatePopUp", 0f, 0f);
		RateUsScript rate = Make("RateUs", 0f, 0f, typeof(RateUsScript)).GetComponent<RateUsScript>();
		rate.rateUsDialog = menu.RatePopUp;
		// This first frame runs Start on every behaviour built above.
		Engine.Frame();
		Console.WriteLine("music muted: " + music.mute + ", rate popup shown: " + menu.RatePopUp.activeSelf + ", rate-us count: " + GameManager.Instance.RateUsCounter);
		menu.OnSoundOffClick();
		Console.WriteLine("sound off pressed: music muted " + music.mute + ", sound-off button shown " + menu.SoundOffButton.activeSelf);
		menu.LevelSelection();

		Console.WriteLine("== back treatment");
		// Reset drops the menu objects, timers and requests but keeps PlayerPrefs.
		// GameManager.Instance is static, so its values carry into this scene.
		Engine.Reset();
		BackTreatment scene = Make("BackTreatment", 0f, 0f, typeof(BackTreatment)).GetComponent<BackTreatment>();
		DragPicker tweezers = Make("Tweezers", 1.8f, -4.197214f, typeof(DragPicker), typeof(Animator), typeof(MeshRenderer)).GetComponent<DragPicker>();
		tweezers.Cotton = Make("Cotton", 3f, -2f, typeof(Animator), typeof(BoxCollider));
		tweezers.PickerWithCotton = Make("PickerWithCotton", 0f, 0f);
		tweezers.PickerWithMedic = Make("PickerWithMedic", 0f, 0f);
		tweezers.Bottle = Make("Bottle", -1f, -1f, typeof(Animator), typeof(BoxCollider));
		tweezers.Pointer = Make("Pointer", 0f, 0f);
		tweezers.cotonpoint = Make("CottonPoint", 0f, 0f);
		tweezers.bottlepoint = Make("BottlePoint", 0f, 0f);
		tweezers.Injection = Make("Injection", 5f, -8f, typeof(Animator), typeof(BoxCollider));
		tweezers.CottonEffect = Make("CottonEffect", 0f, 1f, typeof(BoxCollider), typeof(tk2dSprite));
		tweezers.CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		tweezers.Detol = Make("Detol", 5f, -8f);
		tweezers.pbar = Make("ProgressBar", 0f, 0f);
		Make("Fill", 0f, 0f).transform.parent = tweezers.pbar.transform;
		tweezers.ToolParticle = Make("ToolParticle", 0f, 0f);
		// Make gives active objects, so these are hidden by hand. The hidden progress bar also
		// leaves its Fill child inactive in the hierarchy.
		foreach (GameObject hidden in new[] { tweezers.PickerWithCotton, tweezers.PickerWithMedic, tweezers.Pointer, tweezers.cotonpoint, tweezers.bottlepoint, tweezers.pbar })
			hidden.SetActive(false);
		scene.Plucker = tweezers.gameObject;
		scene.Injection = tweezers.Injection;
		scene.BottleCap = Make("BottleCap", 0f, 0f);
		scene.BottolPoint = Make("BottlePoint", 0f, 0f);
		scene.InjectionBottleCap = Make("InjectionBottleCap", 0f, 0f);
		scene.injbottlepoint = Make("InjectionBottlePoint", 0f, 0f);
		// With Animator and box off, a press on either tool finds no box under the pointer until a
		// cap click turns them back on.
		foreach (GameObject tool in new[] { scene.Plucker, scene.Injection })
		{
			tool.GetComponent<Animator>().enabled = false;
			tool.GetComponent<BoxCollider>().enabled = false;
		}
		Engine.Frame();
		Console.WriteLine("isScene: " + GameManager.Instance.isScene);

		scene.OnBottleCapClick();
		scene.OnInjectionBottleCapClick();
		Console.WriteLine("caps off: tweezers answer " + tweezers.GetComponent<BoxCollider>().enabled + ", injection answers " + tweezers.Injection.GetComponent<BoxCollider>().enabled);
		// Pressed where the tweezers were made, so the press lands on them. A hold of 0 lets the
		// next line read the state right after the drag.
		Drag(1.8f, -4.197214f, 3f, -2f, 0f);
		Console.WriteLine("tweezers on the cotton: cotton taken " + tweezers.PickerWithCotton.activeSelf);
		Engine.Step(0.5f);
		Drag(1.8f, -4.197214f, -1f, -1f, 3.5f);
		Console.WriteLine("tweezers dipped in the bottle: holding medicine " + tweezers.PickerWithMedic.activeSelf + ", back at " + tweezers.transform.position);
		// The press is at x 0, where ToolTests expects the tweezers to rest after the dip.
		Drag(0f, -4.197214f, 0f, 1f, 2f);
		Console.WriteLine("held over the wound: cotton effect alpha " + tweezers.CottonEffect.GetComponent<tk2dSprite>().color.a);
		Engine.Step(1f);
		// Destroy takes a component off its object at once, so a finished DragPicker reads back as
		// null.
		bool done = tweezers.GetComponent<DragPicker>() == null;
		Console.WriteLine("wound cleaned: tweezers done " + done + ", Detol at " + tweezers.Detol.transform.position + ", injection at " + tweezers.Injection.transform.position);

		scene.onnextbuttonclick();
		Console.WriteLine("next pressed: GameLevel saved " + PlayerPrefs.GetInt("GameLevel") + ", LevelId " + GameManager.Instance.LevelId);
		// The exit code is 0 only when the tweezers finished, GameLevel was saved as 4 and a
		// LevelSelection load was asked for; otherwise it is 1.
		return done && PlayerPrefs.GetInt("GameLevel") == 4 && Engine.Requests.Contains("scene LevelSelection") ? 0 : 1;
	}
}
