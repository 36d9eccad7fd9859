// Starts the menu and plays the host: reads one command a line from stdin (see README).
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each line is one command, and a command with too few arguments throws.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Builds the menu as it is at app start, then runs one 0.1-second frame, so every
		// behaviour's Start and first Update run before the first command.
		MenuScene.Load(null);
		Engine.Frame(0.1f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Words are split on spaces with empty entries dropped, so a blank line is skipped
			// before it is echoed.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			switch (w[0])
			{
				case "click":
					// Find matches active objects only, so a button whose parent is hidden is
					// reported as not active.
					GameObject target = GameObject.Find(w[1]);
					Button button = target ? target.GetComponent<Button>() : null;
					if (button)
						button.onClick.Invoke();
					else
						Console.WriteLine("no active button " + w[1]);
					break;
				case "key":
					// The key counts only during the next Frame, which then clears it, so a key
					// command needs a following wait.
					Engine.PressKey(Enum.Parse<KeyCode>(w[1]));
					break;
				case "wait":
					// Runs one 0.1-second frame per step, so "wait 0" runs none.
					for (float t = 0; t < float.Parse(w[1]); t += 0.1f)
						Engine.Frame(0.1f);
					break;
				case "show":
					Show(MenuScene.root.transform, "");
					break;
				case "me":
					PlayFabManager.instance.OnSelfProfileReply(w[1], int.Parse(w[2]), w[3]);
					break;
				case "player":
					PlayFabManager.instance.OnLeaderboardEntryReply(new PlayFabPlayerInfo { playFabId = w[1], displayName = w[2], _maxRankItemCount = int.Parse(w[3]), displayHeadIndex = int.Parse(w[4]), countryCode = w[5] });
					break;
				case "head":
					PlayFabManager.instance.OnHeadDownloadReply(w[1], int.Parse(w[2]));
					break;
				case "return":
					MenuScene.Load(w[1]);
					break;
				default:
					Console.WriteLine("unknown command " + w[0]);
					break;
			}
		}
	}

	// Active objects with their texts, sprites and hidden images.
	private static void Show(Transform node, string indent)
	{
		if (!node.gameObject.activeSelf)
			return;
		// TrimEnd drops the trailing space left when Describe returns an empty string.
		Console.WriteLine((indent + node.gameObject.name + " " + MenuScene.Describe(node.gameObject)).TrimEnd());
		for (int i = 0; i < node.childCount; i++)
			Show(node.GetChild(i), indent + "  ");
	}
}
