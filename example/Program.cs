// The start: plays the Unity host's part. It builds the scene as scene data would, runs the
// stand-in's player loop, and turns each line of standard input into a host event (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Add<SceneLoader>("Loader", "_minLoadingTime", 2f, "_firstSceneToLoad", "Garage");
// The inner Add runs first and finds the Loader object made just above, so the Text, the
// LoadingAnimation and the SceneLoader all share one object.
Add<LoadingAnimation>("Loader", "dotChangeDelay", 0.5f, "defaultText", "Loading", "text", Add<Text>("Loader"));
Add<AdmobManager>("Ads", "_bannerID", "banner-id", "_interstitialID", "interstitial-id");
Add<MessageBoxView>("MessageBox", "_messageText", Add<Text>("MessageBox"));
Add<GameOverView>("GameOver", "_reasonText", Add<Text>("GameOver"));
// Each level gets its own object holding a Button, a Text and a lock Image; a click only logs the
// chosen level.
for (var n = 1; n <= 3; n++)
	Add<LevelButton>($"Level{n}", "_button", Add<Button>($"Level{n}"), "_levelNumberText", Add<Text>($"Level{n}"),
		"lockImage", Add<Image>($"Level{n}"), "levelNumber", n).SetClickHandler(level => Debug.Log($"Level {level} chosen"));
// Continue is made inactive, with its Button, before the RefuelView takes it, so it stays hidden
// until a refuel finishes.
var continueButton = new GameObject("Continue", typeof(Button));
continueButton.SetActive(false);
Add<RefuelView>("Refuel", "_fill", Add<Image>("Refuel"), "_refuelTime", 3f, "continueButton", continueButton);
Add<SelectionButton>("SelectionButton", "_normalSprite", new Sprite { name = "normal" }, "_selectedSprite", new Sprite { name = "selected" });
Add<SetApplicationFrameRate>("FrameRate", "frameRate", 30);
Add<MakeStoreScreenShots>("ScreenShots", "screenShotName", "shot", "ui", new GameObject("UI"));
Add<Test>("Test", "value", 2.5f);

for (string line; (line = Console.ReadLine()) != null;)
{
	// An empty or blank line gives no words, so FirstOrDefault yields null and the null case skips
	// the line.
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch (words.FirstOrDefault())
		{
			// For example, wait 1 at the default 60 frames per second runs 60 frames.
			case "wait": Engine.Run(float.Parse(words[1])); break;
			case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
			case "mouse": Engine.Press(KeyCode.Mouse0); break;
			case "click": Engine.Click(Find(words[1]).GetComponent<Button>()); break;
			case "call": Call(Find(words[1]), words[2], words[3..]); break;
			case "pause": case "resume": Engine.Pause(words[0] == "pause"); break;
			case "popup": Popup(); break;
			case "show": Show(); break;
			case null: break;
			default: Debug.LogError($"Unknown command: {line}"); break;
		}
	}
	catch (Exception e)
	{
		// Bad input, such as a missing argument, an unknown object (Find gives null) or a failed
		// parse, is logged and the loop goes on. Methods run through reflection throw a
		// TargetInvocationException, so its inner message is shown.
		Debug.LogError($"{line}: {(e.InnerException ?? e).Message}");
	}
}

// FindLast makes the newest object of a name win, as when Popup has run twice.
GameObject Find(string name) => Engine.Objects.FindLast(o => o.name == name);

T Add<T>(string name, params object[] fields) where T : Component
{
	var component = (Find(name) ?? new GameObject(name)).AddComponent<T>();
	Engine.Set(component, fields);
	return component;
}

// Calls a public method as a wired event or another script would; optional parameters left out take their defaults.
void Call(GameObject target, string method, string[] args)
{
	// Only public methods are found; the first component with a method of that name is used, and
	// if none has one, First throws.
	var (component, info) = target.components.Select(c => (c, c.GetType().GetMethod(method))).First(p => p.Item2 != null);
	// Each argument is a single word converted to its parameter's type: "call MessageBox Show
	// Saved" passes "Saved" and leaves the rest at their defaults.
	var result = info.Invoke(component, info.GetParameters()
		.Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType) : p.DefaultValue).ToArray());
	if (info.ReturnType != typeof(void)) Debug.Log($"{target.name}.{method}: {result}");
}

void Popup()
{
	// Each run makes new Yes, No and Rate buttons and a new popup whose show and hide clips both
	// last 0.5 s.
	var buttons = new[] { "Yes", "No", "Rate" }.Select(name => new GameObject(name).AddComponent<Button>()).ToArray();
	var clip = new AnimationClip { length = 0.5f };
	var popup = new GameObject("PreClosePopup").AddComponent<PreClosePopup>();
	Engine.Set(popup, "_showClip", clip, "_hideClip", clip, "_btnYes", buttons[0], "_btnNo", buttons[1], "_btnRate", buttons[2]);
	popup.Initialise(() => Debug.Log("Yes chosen"), () => Debug.Log("No chosen"), () => Debug.Log("Rate chosen"));
}

void Show()
{
	// Text, Image, CanvasGroup and Button parts are printed; other components add nothing to the
	// line.
	foreach (var o in Engine.Objects)
		Console.WriteLine($"{o.name}: active={o.activeSelf}" + string.Concat(o.components.Select(c => c switch
		{
			Text t => $" text='{t.text}'",
			Image i => $" sprite={i.sprite?.name ?? "none"} fill={i.fillAmount:0.##} image={(i.enabled ? "shown" : "hidden")}",
			CanvasGroup g => $" alpha={g.alpha}",
			Button b => $" interactable={b.interactable}",
			_ => "",
		})));
	Console.WriteLine($"timeScale={Time.timeScale} targetFrameRate={Application.targetFrameRate}");
}
