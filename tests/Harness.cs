using System;
using System.IO;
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
