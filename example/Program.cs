using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using CyraRix;
using HHZ;

/// <summary>
/// Does the engine's part: builds the scene, runs its frames, and passes the player's typed
/// commands on, one a line, printing the state, the screen and its texts after each.
/// </summary>
public static class Program
{
	public const float FrameTime = 1.0f / 30.0f;

	public static void Main()
	{
		Engine.Clear(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Scene.Build();
		Wait(1.0f);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(Run(line));
		Engine.Quit();
	}

	public static void Wait(float seconds)
	{
		for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; --frames)
			Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Runs one command, lets half a second pass (or the time a wait asks for), and returns the
	/// status.
	/// </summary>
	public static string Run(string command)
	{
		string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float number = 0;
		if (words.Length == 0 || (words.Length > 1 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)))
			return "type a button's method, music V, sfx V, chomp N, wait S or quit";
		string problem = null;
		if (words[0] == "wait")
		{
			Wait(number);
			return Status();
		}
		else if (words[0] == "chomp" && number >= 1 && number <= HHZGameManager.NUM_PLAYERS)
			HHZGameManager.instance.players[(int)number - 1].zombie.Chomp();
		else if ((words[0] == "music" || words[0] == "sfx") && Globals.stateManager.currentState is OptionsState)
		{
			OptionsScreen options = ((OptionsState)Globals.stateManager.currentState).screen;
			tk2dUIScrollbar slider = words[0] == "music" ? options.musicSlider : options.sfxSlider;
			slider.Value = Math.Min(1, Math.Max(0, number));
			Press(words[0] == "music" ? "OnMusicSliderChange" : "OnSFXSliderChange", slider);
		}
		else if (!Array.Exists(Globals.screenManager.CurrentScreen.GetComponentsInChildren<tk2dTextMesh>(), t => t.name == string.Join(" ", words)))
			problem = "no button " + string.Join(" ", words) + " here";
		else
			problem = words.Length > 1 ? Press(words[0], (int)number) : Press(words[0]);
		Wait(0.5f);
		return (problem == null ? "" : problem + "\n") + Status();
	}

	/// <summary>
	/// A button, a text on the screen named for its command: calls that public method of the
	/// current state.
	/// </summary>
	static string Press(string method, params object[] args)
	{
		BaseGameState state = Globals.stateManager.currentState;
		MethodInfo m = state.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
		if (m == null || m.GetParameters().Length != args.Length)
			return "no button " + method + " here";
		m.Invoke(state, args);
		return null;
	}

	public static string Status()
	{
		StringBuilder s = new StringBuilder();
		s.AppendFormat("== {0} on {1}\n", Globals.stateManager.currentState.GetType().Name, Globals.screenManager.CurrentScreen.name);
		foreach (tk2dTextMesh text in Globals.screenManager.CurrentScreen.GetComponentsInChildren<tk2dTextMesh>())
			s.AppendFormat("   {0}: {1}\n", text.name, text.text);
		if (HHZGameManager.instance.gameBoard.activeSelf)
		{
			s.Append("   board:");
			foreach (Player p in HHZGameManager.instance.players)
				s.AppendFormat(" [{0}{1}{2}]", p.playerName, p.zombie.isChomping ? " chomping" : "", p.zombie.leadMarker.activeSelf ? " LEADS" : "");
			foreach (GameObject floating in GameObject.FindGameObjectsWithTag("FloatingText"))
				s.AppendFormat(" \"{0}\"", floating.GetComponent<tk2dTextMesh>().text);
			s.AppendLine();
		}
		return s.ToString();
	}
}
