// The host's part, which the engine would do: starts in the menu, runs the frames and turns typed
// commands into taps, drags, keys and button presses, then prints what changed on screen.
// Usage: dotnet run --project example [-- --seed N]; the commands are listed in the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// Only exactly "--seed N" sets the seed; any other arguments use the tick count, so runs
		// differ.
		Host.Start(args.Length == 2 && args[0] == "--seed" ? int.Parse(args[1]) : Environment.TickCount);
		// Start empties the last screen and "wait 0" runs no frame, so this prints every entry of
		// the menu.
		Console.Write(Host.Do("wait 0"));
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
		{
			try
			{
				Console.Write(Host.Do(line));
			}
			catch (Exception error)
			{
				// Scripts run through MethodInfo.Invoke, which wraps their exceptions, so the
				// inner message is printed and the loop goes on with the next command.
				Console.WriteLine("error: " + (error.InnerException ?? error).Message);
			}
		}
	}
}

public static class Host
{
	static readonly string[] Panels = { "Main1", "Variant1", "VariantSlovo", "Variant4", "PanelPrizVariant", "AlfavitPanel", "SelectionPrizePanel" };
	static Dictionary<string, string> shown = new Dictionary<string, string>();

	/// <summary>Starts the program: a seed makes the spins repeat.</summary>
	public static void Start(int seed)
	{
		UnityEngine.Random.seed = seed;
		Engine.SceneBuilder = Scenes.Build;
		Engine.Start("menu");
		Engine.Frame();
		shown = new Dictionary<string, string>();
	}

	public static void Wait(float seconds)
	{
		// The number of frames is seconds / 0.02, rounded: "wait 1" runs 50 frames and "wait 0"
		// runs none. The loop also stops as soon as a script quits.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.Quitting; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>Runs one command and tells what changed on screen, or why the command can't be done.</summary>
	public static string Do(string line)
	{
		// Splits at the first space only, so typed text keeps its spaces; an empty line is refused
		// as an unknown command.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string refused = Run(words[0].ToLowerInvariant(), words.Length > 1 ? words[1] : "");
		// A refusal leaves shown as it was, so the next diff still compares with the last screen
		// reported.
		if (refused != null)
		{
			return refused + "\n";
		}
		Dictionary<string, string> before = shown;
		shown = Screen();
		string changed;
		// Lists the keys that are new or whose value changed, then the keys that are gone as "key:
		// -"; unchanged entries are left out.
		return string.Concat(shown.Where(pair => !before.TryGetValue(pair.Key, out changed) || changed != pair.Value).Select(pair => pair.Key + ": " + pair.Value + "\n"))
			+ string.Concat(before.Keys.Except(shown.Keys).Select(key => key + ": -\n"));
	}

	static string Run(string command, string arg)
	{
		// Looked up anew for each command, since a scene change destroys the old objects. Each of
		// the two exists in one scene only, and Press checks for a panel of that scene before an
		// action uses them.
		Control1 control = UnityEngine.Object.FindObjectOfType<Control1>();
		MainControl menu = UnityEngine.Object.FindObjectOfType<MainControl>();
		int number;
		// An argument that is not a number leaves number at 0, which the ranges of tick, profile
		// and level all refuse.
		int.TryParse(arg, out number);
		switch (command)
		{
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				return null;
			case "tap":
			case "touch":
				GameObject target = GameObject.Find(arg);
				if (!target)
				{
					return arg + " is not on screen";
				}
				// Projects the object's world position through the main camera; the depth is
				// dropped when the point is passed as a Vector2.
				Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
				if (command == "tap")
				{
					Input.Click(point);
				}
				else
				{
					Input.SetTouch(new Touch { phase = TouchPhase.Stationary, position = point });
				}
				break;
			case "drag":
				string[] delta = arg.Split(' ');
				// Expects "drag dx dy"; only the delta is set, and the touch's position stays at
				// zero.
				Input.SetTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(delta[0], CultureInfo.InvariantCulture), float.Parse(delta[1], CultureInfo.InvariantCulture)) });
				break;
			case "key":
				Input.PressKey(arg.ToLowerInvariant() == "f3" ? KeyCode.F3 : KeyCode.Escape);
				break;
			case "ok": return Press("ListenKubovich", () => control.SetStateModeGame(true));
			case "spin": return Press("Variant1", () => control.SetStateModeGame3());
			case "word": return Press("Variant1", () => control.SetStateModeGame4());
			case "cancel": return Press("VariantSlovo", () => control.SetStateModeGame2());
			case "type": return Press("VariantSlovo", () => GameObject.Find("Word").GetComponent<InputField>().text = arg);
			case "send": return Press("VariantSlovo", () => control.NazvSlovo());
			case "prize": return Press("PanelPrizVariant", () => control.SetOtvetPriz(1));
			case "money": return Press("PanelPrizVariant", () => control.SetOtvetPriz(2));
			case "video": return Press("Variant4", () => control.ShowVideo());
			case "novideo": return Press("Variant4", () => control.NoShowVideo());
			case "take": return Press("SelectionPrizePanel", () => control.SetCheckPrizeNext());
			case "letter":
				// Only an active child of AlfavitPanel named by the upper-cased argument counts,
				// so a letter the game has hidden is refused.
				Transform button = GameObject.Find("AlfavitPanel") ? control.AlfavitPanel.Cast<Transform>().FirstOrDefault(child => child.name == arg.ToUpper() && child.gameObject.activeSelf) : null;
				return button == null ? "letter " + arg + " is not on screen" : Press("AlfavitPanel", () => control.NazvBukvs(button.name));
			case "tick":
				// Checked in this order so that PrizeCheck is indexed only within 1-27, the rows
				// Check1 to Check27. After isOn is flipped, RefreshCheckButton is given the same
				// toggle.
				return number < 1 || number > 27 || !control || !control.PrizeCheck[number].gameObject.active ? "toggle " + arg + " is not on screen"
					: Press("SelectionPrizePanel", () =>
					{
						control.PrizeCheck[number].GetComponent<Toggle>().isOn = !control.PrizeCheck[number].GetComponent<Toggle>().isOn;
						control.RefreshCheckButton(control.PrizeCheck[number]);
					});
			case "name": return Press("Main1", () => GameObject.Find("Name").GetComponent<InputField>().text = arg);
			case "profile": return number < 1 || number > 6 ? "profiles are 1-6" : Press("Main1", () => menu.SelectSaveUser(number));
			case "level": return number < 1 || number > 4 ? "levels are 1-4" : Press("Main1", () => menu.StartGame(number));
			default:
				return "unknown command: " + command;
		}
		// Scripts read the input set above during this frame, and Engine.Frame clears it at the
		// end, so a tap lasts exactly one frame.
		Engine.Frame();
		return null;
	}

	/// <summary>A button works only while its panel is on screen.</summary>
	static string Press(string panel, Action press)
	{
		// Returns the refusal text unless GameObject.Find locates the panel, so the action never
		// runs while its panel is gone.
		if (!GameObject.Find(panel))
		{
			return panel + " is not on screen";
		}
		press();
		Engine.Frame();
		return null;
	}

	/// <summary>What the screen shows: texts, the board, the panels, the prize and the sounds playing.</summary>
	public static Dictionary<string, string> Screen()
	{
		Dictionary<string, string> screen = new Dictionary<string, string>();
		screen["scene"] = Application.loadedLevelName;
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			string parent = text.transform.parent == null ? "" : text.transform.parent.name;
			if (parent != "AlfavitPanel" && parent != "PrizeTablo")
			{
				// Texts under AlfavitPanel and PrizeTablo are skipped. A child named "Text" is
				// keyed by its parent's name, as with "ListenKubovich", and line breaks become " |
				// ".
				screen[text.name == "Text" ? parent : text.name] = text.text.Trim().Replace("\n", " | ");
			}
		}
		GameObject letters = GameObject.Find("letters");
		if (letters)
		{
			// For each slot under "letters" that has children, this gives the name of its last
			// child; empty slots are skipped.
			screen["board"] = string.Join(" ", letters.transform.Cast<Transform>().Where(slot => slot.childCount > 0).Select(slot => slot.GetChild(slot.childCount - 1).name));
		}
		screen["panels"] = string.Join(" ", Panels.Where(panel => GameObject.Find(panel)));
		GameObject alfavit = GameObject.Find("AlfavitPanel");
		if (alfavit)
		{
			screen["letters"] = string.Concat(alfavit.transform.Cast<Transform>().Where(child => child.gameObject.activeSelf).Select(child => child.name));
		}
		GameObject prize = GameObject.Find("ImagePriz");
		if (prize)
		{
			screen["prize"] = prize.GetComponent<Image>().sprite.name;
		}
		if (GameObject.Find("SelectionPrizePanel"))
		{
			Control1 control = UnityEngine.Object.FindObjectOfType<Control1>();
			int[] rows = Enumerable.Range(1, 27).Where(i => control.PrizeCheck[i].gameObject.activeSelf).ToArray();
			// "toggles" gives the first and last active row, such as "1-12", or "" when no row is
			// active; "ticked" lists the rows whose toggle is on.
			screen["toggles"] = rows.Length == 0 ? "" : rows.First() + "-" + rows.Last();
			screen["ticked"] = string.Join(" ", Enumerable.Range(1, 27).Where(i => control.PrizeCheck[i].GetComponent<Toggle>().isOn));
		}
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(source => source.isPlaying))
		{
			// Adds one entry for each playing source, keyed by its object's name. A volume below 1
			// is appended with one decimal, so 0.5 gives "start at 0.5".
			screen["sound " + source.name] = source.clip.name + (source.volume < 1 ? " at " + source.volume.ToString("0.0", CultureInfo.InvariantCulture) : "");
		}
		return screen;
	}
}
