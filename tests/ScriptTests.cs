/*
 * Tests for the scripts under src, run on the stub engine. Each test builds components with Add,
 * which sets fields as scene data would. It then drives frames with Engine.Frame, Run, Press,
 * Click and Pause, and checks fields, files and the captured log. The constructor resets the
 * engine's static state, so each test starts from an empty scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test begins at frame 0 with a fresh ad
	/// singleton.
	/// </summary>
	public ScriptTests() => Engine.Reset();

	static T Add<T>(params object[] fields) where T : Component
	{
		// Each call makes its own object named after the type, so parts that a script needs on its
		// own object are reached through GetComponent.
		var component = new GameObject(typeof(T).Name).AddComponent<T>();
		Engine.Set(component, fields);
		return component;
	}

	static string Log(Action run)
	{
		// Only Debug.Log output is captured, because Debug.LogError writes to Console.Error; the
		// finally restores Console.Out even when run throws.
		var (output, log) = (Console.Out, new StringWriter());
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(output); }
		return log.ToString();
	}

	static AdmobManager Ads(string interstitialId = "interstitial")
	{
		var ads = Add<AdmobManager>("_bannerID", "banner", "_interstitialID", interstitialId);
		// The single frame runs Start, which loads the banner and an interstitial; an empty id
		// makes the stub's load fail.
		Engine.Frame();
		return ads;
	}

	[Fact]
	public void AdmobManagerStartLoadsBothAds()
	{
		Assert.True(Ads().IsInterstitialReady);
		Assert.True(AdmobAd.Instance().bannerLoaded);
	}

	[Fact]
	public void AdmobManagerShowsAnInterstitialOnceWhenReady()
	{
		var ads = Ads();
		ads.ShowInterstitial();
		ads.ShowInterstitial();
		Assert.Equal(1, AdmobAd.Instance().interstitialsShown);
		Assert.False(ads.IsInterstitialReady);
	}

	[Fact]
	public void AdmobManagerShowsAndHidesTheBanner()
	{
		var ads = Ads();
		ads.ShowBanner();
		Assert.True(AdmobAd.Instance().bannerVisible);
		ads.HideBanner();
		Assert.False(AdmobAd.Instance().bannerVisible);
	}

	[Fact]
	public void AdmobManagerReloadsOnResumeOnlyWhenNoneIsReady()
	{
		var ads = Ads();
		// With an interstitial already ready, resuming must not start another load.
		Assert.DoesNotContain("loading interstitial", Log(() => Engine.Pause(false)));
		ads.ShowInterstitial();
		Engine.Pause(true);
		Assert.False(ads.IsInterstitialReady);
		Engine.Pause(false);
		Assert.True(ads.IsInterstitialReady);
	}

	[Fact]
	public void AdmobManagerFailedLoadLeavesNoneReady()
	{
		Assert.False(Ads("").IsInterstitialReady);
	}

	[Fact]
	public void GameOverViewShowsTheReason()
	{
		var text = Add<Text>();
		Add<GameOverView>("_reasonText", text).Initialise("Out of fuel");
		Assert.Equal("Out of fuel", text.text);
	}

	[Fact]
	public void LevelButtonLabelsClicksWithItsNumberAndLocks()
	{
		var (button, text, lockImage) = (Add<Button>(), Add<Text>(), Add<Image>());
		var level = Add<LevelButton>("_button", button, "_levelNumberText", text, "lockImage", lockImage, "levelNumber", 3);
		var chosen = 0;
		level.SetClickHandler(number => chosen = number);
		Engine.Frame();
		Assert.Equal("3", text.text);
		level.SetLocked(true);
		Engine.Click(button);
		// A click on a locked button reaches no handler, and the lock image is shown.
		Assert.Equal((0, true), (chosen, lockImage.enabled));
		level.SetLocked(false);
		Engine.Click(button);
		Assert.Equal((3, false), (chosen, lockImage.enabled));
	}

	[Fact]
	public void LoadingAnimationCyclesDotsUntilStopped()
	{
		var text = Add<Text>();
		var loading = Add<LoadingAnimation>("dotChangeDelay", 0.5f, "defaultText", "Loading", "text", text);
		loading.Play();
		var seen = new List<string>();
		// Each 0.5 s step matches dotChangeDelay, so every step adds a dot and wraps back to none
		// after three.
		for (var i = 0; i < 5; i++)
		{
			Engine.Run(0.5f);
			seen.Add(text.text);
		}
		Assert.Equal(new[] { "Loading.", "Loading..", "Loading...", "Loading", "Loading." }, seen);
		loading.Stop();
		Engine.Run(1);
		Assert.Equal("Loading.", text.text);
	}

	[Fact]
	public void MakeStoreScreenShotsTakesOneOnSpaceAndElevenWithoutUiOnRightCommand()
	{
		var name = Guid.NewGuid().ToString("N");
		var shots = Add<MakeStoreScreenShots>("screenShotName", name, "ui", new GameObject("UI"));
		Engine.Press(KeyCode.Space);
		Assert.True(File.Exists($"3{name}.png"));
		Assert.True(shots.ui.activeSelf);
		// RightCommand hides the UI while shots 4 to 14 are written, eleven in all; shot 15 must
		// not exist, and the UI is back within a second.
		Engine.Press(KeyCode.RightCommand);
		Assert.False(shots.ui.activeSelf);
		Engine.Run(1);
		Assert.True(shots.ui.activeSelf);
		for (var n = 4; n <= 15; n++) Assert.Equal(n < 15, File.Exists($"{n}{name}.png"));
	}

	[Fact]
	public void MessageBoxViewShowsAndHidesByItself()
	{
		var text = Add<Text>();
		var box = Add<MessageBoxView>("_messageText", text);
		Engine.Frame();
		var group = box.GetComponent<CanvasGroup>();
		// Show sets the text and makes the CanvasGroup opaque; by default the alpha is 0 a second
		// later, while false keeps it at 1 for at least two seconds.
		box.Show("Saved");
		Assert.Equal(("Saved", 1f), (text.text, group.alpha));
		Engine.Run(1);
		Assert.Equal(0, group.alpha);
		box.Show("Stays", false);
		Engine.Run(2);
		Assert.Equal(1, group.alpha);
	}

	static (PreClosePopup, Button[]) Popup(List<string> chosen)
	{
		var buttons = new[] { Add<Button>(), Add<Button>(), Add<Button>() };
		var popup = Add<PreClosePopup>("_showClip", new AnimationClip { length = 0.5f }, "_hideClip", new AnimationClip { length = 0.5f },
			"_btnYes", buttons[0], "_btnNo", buttons[1], "_btnRate", buttons[2]);
		popup.Initialise(() => chosen.Add("Yes"), () => chosen.Add("No"), () => chosen.Add("Rate"));
		return (popup, buttons);
	}

	[Fact]
	public void PreClosePopupPausesAfterShowing()
	{
		Popup(new());
		// At 60 frames per second, 0.4 s ends inside the 0.5 s show clip and 0.6 s ends after it;
		// the pause comes only once the clip is over.
		Engine.Run(0.4f);
		Assert.Equal(1, Time.timeScale);
		Engine.Run(0.2f);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PreClosePopupHidesThenCallsBackThenIsDestroyed()
	{
		// Rounds 0 to 2 click Yes, No and Rate after the show; round 3 dismisses after the show
		// and round 4 during it, and both of those report No.
		var expected = new[] { "Yes", "No", "Rate", "No", "No" };
		for (var i = 0; i < 5; i++)
		{
			var chosen = new List<string>();
			var (popup, buttons) = Popup(chosen);
			Engine.Run(i < 4 ? 1 : 0.2f);
			if (i < 3) Engine.Click(buttons[i]);
			else popup.Dismiss();
			// Choosing unpauses at once and fires Hide a single time; the callback waits for the
			// 0.5 s hide clip, and then the popup is destroyed.
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("Hide", popup.GetComponent<Animator>().triggers.Single());
			Engine.Run(0.4f);
			Assert.Empty(chosen);
			Engine.Run(0.2f);
			Assert.Equal(expected[i], chosen.Single());
			Assert.False(popup);
			// The reset counter is not cleared inside the loop, so it grows by one each round.
			Assert.Equal(i + 1, IAS_Manager.Instance.resets);
		}
	}

	[Fact]
	public void RefuelViewFillsThenShowsContinue()
	{
		var (fill, button) = (Add<Image>(), new GameObject("Continue"));
		button.SetActive(false);
		Add<RefuelView>("_fill", fill, "_refuelTime", 3f, "continueButton", button).StartRefuel();
		Engine.Run(1.5f);
		// Half of the 3 s refuel gives about half a fill; the tolerance allows for whole frames.
		Assert.Equal(0.5f, fill.fillAmount, 0.02f);
		Assert.False(button.activeSelf);
		Engine.Run(1.6f);
		Assert.Equal(1, fill.fillAmount);
		Assert.True(button.activeSelf);
	}

	[Fact]
	public void SceneLoaderLoadsTheFirstSceneAndStaysUpForTheMinimumTime()
	{
		var loader = Add<SceneLoader>("_minLoadingTime", 2f, "_firstSceneToLoad", "Garage");
		Assert.Same(loader, SceneLoader.Instance);
		Engine.Frame();
		Assert.Equal("Garage", Engine.Scenes.Single());
		Engine.Run(1.9f);
		// The loader stays up for the 2 s minimum: it is still active at 1.9 s and gone by 2.1 s.
		Assert.True(loader.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(loader.gameObject.activeSelf);
		var activeInAfterLoad = false;
		// A later load shows the loader again, runs the callback while it is still active, and
		// then hides it.
		loader.LoadSceneAsync("Race", () => activeInAfterLoad = loader.gameObject.activeSelf);
		Engine.Run(2.1f);
		Assert.True(activeInAfterLoad);
		Assert.False(loader.gameObject.activeSelf);
	}

	[Fact]
	public void SceneLoaderWithNoFirstSceneLoadsNothing()
	{
		Add<SceneLoader>("_minLoadingTime", 2f, "_firstSceneToLoad", "");
		Engine.Frame();
		Assert.Empty(Engine.Scenes);
	}

	[Fact]
	public void SelectionButtonSwapsSpritesOnItsOwnImage()
	{
		var (normal, selected) = (new Sprite(), new Sprite());
		var button = Add<SelectionButton>("_normalSprite", normal, "_selectedSprite", selected);
		var image = button.GetComponent<Image>();
		button.SetSelected();
		Assert.Same(selected, image.sprite);
		button.SetNormal();
		Assert.Same(normal, image.sprite);
	}

	[Fact]
	public void SetApplicationFrameRateSetsTheRateAndRemovesItself()
	{
		var setter = Add<SetApplicationFrameRate>("frameRate", 30);
		// Two frames run, so that a rate set during the first one governs the second frame's
		// deltaTime of 1/30 s.
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(1 / 30f, Time.deltaTime);
		Assert.Null(setter.gameObject.GetComponent<SetApplicationFrameRate>());
	}

	[Fact]
	public void TestLogsBothRoundingsOnClick()
	{
		Add<Test>("value", 2.5f);
		// A frame with no click logs nothing; a click logs 2.5 rounded two ways, 3 and 2, the
		// second being what rounding half to even gives.
		Assert.Equal("", Log(Engine.Frame));
		Assert.Equal("3  2", Log(() => Engine.Press(KeyCode.Mouse0)).Trim());
	}
}
