using System;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	[Theory]
	[InlineData(typeof(BackTreatment), 3, 4)]
	[InlineData(typeof(ChestSurgery), 6, 7)]
	[InlineData(typeof(ChestBoneScene), 7, 8)]
	public void NextSavesProgressButNeverLowersIt(Type scene, int levelId, int gameLevel)
	{
		GameObject controller = Make("Controller", 0f, 0f, scene);
		// SendMessage calls the handler at once, with no frame run, so the controller's Start has
		// not run yet.
		controller.SendMessage("onnextbuttonclick");
		Assert.Equal(levelId, GameManager.Instance.LevelId);
		Assert.Equal(gameLevel, PlayerPrefs.GetInt("GameLevel"));
		// A saved level above the scene's own must survive the second click, so 20 stays 20.
		PlayerPrefs.SetInt("GameLevel", 20);
		controller.SendMessage("onnextbuttonclick");
		Assert.Equal(20, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(new[] { "scene LevelSelection", "scene LevelSelection" }, Engine.Requests);
	}

	[Fact]
	public void XrayNextOnlyRaisesLevelIdAndSurgeryNextGoesToSmilyFace()
	{
		BackBoneXray xray = Make("Controller").AddComponent<BackBoneXray>();
		// From LevelId 2 the next click gives 4, but from 6 it leaves 6.
		GameManager.Instance.LevelId = 2;
		xray.onnextbuttonclick();
		Assert.Equal(4, GameManager.Instance.LevelId);
		GameManager.Instance.LevelId = 6;
		xray.onnextbuttonclick();
		Assert.Equal(6, GameManager.Instance.LevelId);

		Make("Controller").AddComponent<BackBoneSurgery>().onnextbuttonclick();
		// Requests holds the loads from both controllers, oldest first, because nothing resets the
		// engine between them.
		Assert.Equal(new[] { "scene LevelSelection", "scene LevelSelection", "scene SmilyFace" }, Engine.Requests);
	}

	[Theory]
	[InlineData(typeof(BackTreatment), true)]
	[InlineData(typeof(BackBoneXray), true)]
	[InlineData(typeof(BackBoneSurgery), true)]
	[InlineData(typeof(ChestSurgery), false)]
	public void StartSetsTheSceneKindAndBackGoesToLevelSelection(Type scene, bool isScene)
	{
		// Set to the opposite value first, so the assertion shows that Start wrote it.
		GameManager.Instance.isScene = !isScene;
		GameObject controller = Make("Controller", 0f, 0f, scene);
		Engine.Frame();
		Assert.Equal(isScene, GameManager.Instance.isScene);
		controller.SendMessage("onbackbuttonclick");
		Assert.Equal(new[] { "scene LevelSelection" }, Engine.Requests);
	}

	[Fact]
	public void ChestBoneBackGoesToLevelSelection()
	{
		Make("Controller").AddComponent<ChestBoneScene>().onbackbuttonclick();
		Assert.Equal(new[] { "scene LevelSelection" }, Engine.Requests);
	}

	[Fact]
	public void SurgeryRetractorsOpenInTurnAndShowTheSecondWound()
	{
		// Builds an active object. Its position is set while it has no parent, so the given (x, y)
		// is also its local position. Each listed type is then added in order, and AddComponent
		// first adds any RequireComponent type the object still lacks.
		BackBoneSurgery scene = Make("Controller").AddComponent<BackBoneSurgery>();
		scene.Retracter1 = Make("Retracter1");
		scene.Retracter2 = Make("Retracter2", 0f, 0f, typeof(tk2dButton));
		scene.Retracter2.GetComponent<tk2dButton>().enabled = false;
		scene.pointer = Make("Pointer");
		Make("Hint1").transform.parent = scene.pointer.transform;
		// Hint2 starts hidden. The first click hides Hint1, and the end of the first opening shows
		// Hint2.
		Hidden("Hint2").transform.parent = scene.pointer.transform;
		scene.Backview2 = Hidden("Backview2");
		scene.woundanim = Hidden("WoundAnim");
		for (int i = 0; i < 5; i++)
			Make("Part" + i).transform.parent = scene.woundanim.transform;
		Make("Stitch").transform.parent = scene.woundanim.transform.GetChild(4);
		scene.Wound2 = Hidden("Wound2", 0f, 0f, typeof(Animator));
		scene.Rods = Make("Rods");
		scene.screwAfterTightening = Make("Screw");
		scene.Pin = Make("Pin", 5f, -4f);
		Engine.Frame();

		scene.OnRetracter1Click();
		Assert.False(scene.pointer.transform.GetChild(0).gameObject.activeSelf);
		// 0.9 s in, the second retractor's button is still off. 0.2 s later Retracter1 has reached
		// x 6 and the button is on.
		Engine.Step(0.9f);
		Assert.False(scene.Retracter2.GetComponent<tk2dButton>().enabled);
		Engine.Step(0.2f);
		Assert.Equal(6f, scene.Retracter1.transform.position.x);
		Assert.True(scene.Retracter2.GetComponent<tk2dButton>().enabled);
		Assert.True(scene.pointer.transform.GetChild(1).gameObject.activeSelf);

		scene.OnRetracter2Click();
		Assert.True(scene.Backview2.activeSelf);
		Assert.True(scene.woundanim.activeSelf);
		Assert.False(scene.pointer.transform.GetChild(1).gameObject.activeSelf);
		// Rods, screw and Wound2 are hidden 1.1 s after the second click. 1.3 s later Wound2 shows
		// with its Animator off, and the pin has moved from x 5 to x 0.
		Engine.Step(1.1f);
		Assert.Equal(-6f, scene.Retracter2.transform.position.x);
		Assert.False(scene.Rods.activeSelf);
		Assert.False(scene.screwAfterTightening.activeSelf);
		Assert.False(scene.Wound2.activeSelf);
		Engine.Step(1.3f);
		Assert.True(scene.Wound2.activeSelf);
		Assert.False(scene.Wound2.GetComponent<Animator>().enabled);
		Assert.False(scene.pointer.activeSelf);
		Assert.True(scene.woundanim.transform.GetChild(3).gameObject.activeSelf);
		Assert.False(scene.woundanim.transform.GetChild(4).gameObject.activeSelf);
		Assert.False(scene.woundanim.transform.GetChild(4).GetChild(0).gameObject.activeSelf);
		AssertAt(scene.Pin, 0f, -4f);
	}
}
