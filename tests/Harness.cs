using System;
using System.IO;
using System.Reflection;
using Host;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A game on the host, with its own empty save folder.</summary>
	public class Harness : IDisposable
	{
		public readonly string folder;
		public readonly Game game;

		public Harness ()
		{
			folder = Path.Combine (Path.GetTempPath (), "cc-test-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (folder);
			Environment.SetEnvironmentVariable ("CC_DATA_PATH", folder);
			game = new Game ();
		}

		// A private field of the game's, which a test sets as its case needs.
		public static void Set (object target, string field, object value)
		{
			target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
		}

		public bool Logged (string text)
		{
			return game.log.Exists (line => line.Contains (text));
		}

		public void Dispose ()
		{
			Directory.Delete (folder, true);
		}
	}
}
