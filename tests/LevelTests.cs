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
		controller.SendMessage("onnextbuttonclick");
		Assert.Equal(levelId, GameManager.Instance.LevelId);
		Assert.Equal(gameLevel, PlayerPrefs.GetInt("GameLevel"));
		PlayerPrefs.SetInt("GameLevel", 20);
		controller.SendMessage("onnextbuttonclick");
		Assert.Equal(20, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(new[] { "scene LevelSelection", "scene LevelSelection" }, Engine.Requests);
	}

	[Fact]
	public void XrayNextOnlyRaisesLevelIdAndSurgeryNextGoesToSmilyFace()
	{
		BackBoneXray xray = Make("Controller").AddComponent<BackBoneXray>();
		GameManager.Instance.LevelId = 2;
		xray.onnextbuttonclick();
		Assert.Equal(4, GameManager.Instance.LevelId);
		GameManager.Instance.LevelId = 6;
		xray.onnextbuttonclick();
		Assert.Equal(6, GameManager.Instance.LevelId);

		Make("Controller").AddComponent<BackBoneSurgery>().onnextbuttonclick();
		Assert.Equal(new[] { "scene LevelSelection", "scene LevelSelection", "scene SmilyFace" }, Engine.Requests);
	}

	[Theory]
	[InlineData(typeof(BackTreatment), true)]
	[InlineData(typeof(BackBoneXray), true)]
	[InlineData(typeof(BackBoneSurgery), true)]
	[InlineData(typeof(ChestSurgery), false)]
	public void StartSetsTheSceneKindAndBackGoesToLevelSelection(Type scene, bool isScene)
	{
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
}
