using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	const string StorePage = "url https://play.google.com/store/apps/details?id=com.examplestudio.surgery.simulator";

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MainMenuSoundExitAndLinks(bool muted)
	{
		// Both starting sound states are run, and Start must copy GameManager.isMute onto the
		// music and the two buttons.
		GameManager.Instance.isMute = muted;
		AudioSource music = Make("Music").AddComponent<AudioSource>();
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.SoundOnButton = Make("SoundOn");
		menu.SoundOffButton = Make("SoundOff");
		menu.ExitMenu = Hidden("ExitMenu");
		menu.RatePopUp = Hidden("RatePopUp");
		Engine.Frame();
		Assert.Equal(muted, music.mute);
		Assert.Equal(muted, menu.SoundOffButton.activeSelf);
		Assert.Equal(!muted, menu.SoundOnButton.activeSelf);

		menu.OnSoundOffClick();
		Assert.Equal(!muted, music.mute);
		Assert.Equal(!muted, GameManager.Instance.isMute);
		Assert.Equal(!muted, menu.SoundOffButton.activeSelf);
		Assert.Equal(muted, menu.SoundOnButton.activeSelf);

		// A key counts as down only during the next frame, because Frame clears the keys at its
		// end.
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Engine.Frame();
		Assert.True(menu.ExitMenu.activeSelf);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.False(menu.ExitMenu.activeSelf);
		// With the rate popup open, Escape leaves the exit menu shut.
		menu.RatePopUp.SetActive(true);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.False(menu.ExitMenu.activeSelf);
		menu.RatePopUp.SetActive(false);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		menu.ExitPanel();
		Assert.False(menu.ExitMenu.activeSelf);

		menu.LevelSelection();
		menu.RateUs();
		menu.MoreFun();
		menu.Exit();
		// The level selection is asked for by build index, which is recorded as scene 1.
		Assert.Equal(new[] { "scene 1", StorePage, "url https://play.google.com/store/apps/developer?id=Example+Studio", "quit" }, Engine.Requests);
	}

	[Fact]
	public void RateUsPopupCountsEachStartAndCloses()
	{
		// GameManager is not reset between tests, so the count is checked against its value at the
		// start.
		int counted = GameManager.Instance.RateUsCounter;
		RateUsScript rate = Make("RateUs").AddComponent<RateUsScript>();
		rate.rateUsDialog = Make("Dialog");
		Engine.Step(0.1f);
		Assert.False(rate.rateUsDialog.activeSelf);
		Assert.Equal(counted + 1, GameManager.Instance.RateUsCounter);

		rate.rateUsDialog.SetActive(true);
		rate.rateUs();
		Assert.False(rate.rateUsDialog.activeSelf);
		Assert.Equal(new[] { StorePage }, Engine.Requests);
		rate.rateUsDialog.SetActive(true);
		rate.ClosePopUp();
		Assert.False(rate.rateUsDialog.activeSelf);
	}
}
