using System;
using UnityEngine;

/// <summary>
/// Starts the game outside the engine: registers the levels, then runs the commands read from
/// standard input, one per line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Levels.Register();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Commands.Run(line, Console.Out);
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot run '" + line + "': " + e.Message);
			}
		}
	}
}
