using System;

namespace Host
{
	/// <summary>
	/// dotnet run --project host [-- SceneName]: starts at Splash, or at the named scene, runs a second
	/// of frames, then reads the player's commands from standard input, one per line.
	/// </summary>
	public static class Program
	{
		public static int Main (string[] args)
		{
			Game game = new Game (Console.WriteLine);
			game.Start (args.Length > 0 ? args [0] : "Splash");
			game.Wait (1);
			string line;
			while (!game.quit && (line = Console.ReadLine ()) != null) {
				if (!game.Run (line))
					break;
			}
			return 0;
		}
	}
}
