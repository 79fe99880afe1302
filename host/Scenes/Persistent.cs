using UnityEngine;

namespace Host
{
	/// <summary>
	/// The objects the first scene leaves alive for every later one (DontDestroyOnLoad in Unity):
	/// DataManager with the career, and PlayListManager with its music and sound sources.
	/// </summary>
	public static class Persistent
	{
		public static void Build (Scene s)
		{
			GameObject data = s.Obj ("DataManager");
			s.Add<DataManager> (data);
			data.persistent = true;

			GameObject music = s.Obj ("PlayListManager");
			PlayListManager list = s.Add<PlayListManager> (music);
			list.matchSimBGMusic = s.Audio (s.Obj ("PlayListManager/MatchSimBG"), 90, true);
			list.commonBGMusic = s.Audio (s.Obj ("PlayListManager/CommonBG"), 90, true);
			string[] fx = System.Enum.GetNames (typeof(PlayListManager.SoundFXType));
			AudioSource[] fxSources = new AudioSource[fx.Length];
			for (int i = 0; i < fx.Length; i++)
				fxSources [i] = s.Audio (s.Obj ("PlayListManager/" + fx [i]), 1);
			list.fxSources = fxSources;
			list.buttonFXSources = new AudioSource[] { s.Audio (s.Obj ("PlayListManager/ButtonClick"), 0.2f) };
			music.persistent = true;
		}
	}
}
