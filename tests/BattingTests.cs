using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattingTests
	{
		static IEnumerator TriggerAtOnce (RoutineEvent e)
		{
			e.trigger ();
			yield return new WaitForSeconds (100);
		}

		static IEnumerator TriggerAfter (RoutineEvent e, float seconds)
		{
			yield return new WaitForSeconds (seconds);
			e.trigger ();
		}

		static IEnumerator TwoWaits (Routine r, RoutineEvent e, List<string> steps)
		{
			yield return r.runTask (TriggerAtOnce (e), e);
			steps.Add ("first");
			yield return r.runTask (TriggerAfter (e, 1), e);
			steps.Add ("second");
		}

		[Fact]
		public void RoutineWaitsForItsEventEvenWhenTheTaskTriggersBeforeItsFirstYield ()
		{
			using (Harness h = new Harness ()) {
				h.game.Start ("Match");
				h.game.Frames (1);
				Routine r = new Routine (h.game.Find<MatchSim> ("Matchsim"));
				RoutineEvent e = new RoutineEvent ();
				List<string> steps = new List<string> ();
				r.Flow = TwoWaits (r, e, steps);
				r.startRoutine ();
				// The first task fired its event before yielding, so the flow went on at once; the second
				// wait is not ended by that earlier trigger.
				h.game.Wait (0.5f);
				Assert.Equal (new[] { "first" }, steps);
				h.game.Wait (0.6f);
				Assert.Equal (new[] { "first", "second" }, steps);
			}
		}
	}
}
