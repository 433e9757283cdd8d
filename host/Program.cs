using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Boots the game and reads commands from standard input until quit or the end of input:
/// press NAME, tap X Y, drag X1 Y1 X2 Y2 SECONDS, move DX SECONDS, type TEXT, wait SECONDS, screen;
/// a # starts a comment.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.Open(args.Length > 0 ? args[0] : "playerprefs.txt");
		Host host = Host.Build();

		// The boot: the loading text, then three seconds later the title and the menu music.
		host.Wait(1f / 60);
		Console.WriteLine(host.Screen());
		host.Wait(3);
		Console.WriteLine(host.Screen());

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A # starts a comment, as in the README's walk-through.
			int comment = line.IndexOf('#');
			line = (comment < 0 ? line : line.Substring(0, comment)).Trim();
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (command == "quit")
			{
				break;
			}
			try
			{
				Run(host, command, rest);
			}
			catch (Exception error)
			{
				Console.WriteLine("Error: " + error.Message);
			}
		}
	}

	static void Run(Host host, string command, string rest)
	{
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (command)
		{
			case "":
				break;
			case "press":
				host.Press(rest);
				break;
			case "tap":
				host.Tap(Number(words[0]), Number(words[1]));
				break;
			case "drag":
				host.Drag(Number(words[0]), Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "move":
				host.Move(Number(words[0]), Number(words[1]));
				break;
			case "type":
				host.Type(rest);
				break;
			case "wait":
				host.Wait(Number(words[0]));
				break;
			case "screen":
				Console.WriteLine(host.Screen());
				break;
			default:
				throw new ArgumentException("Unknown command \"" + command + "\"");
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
