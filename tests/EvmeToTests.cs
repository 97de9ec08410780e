/*
 * Runs two engine helpers under the host: an actor's action sequence, which must run in order and
 * stop once cleared, and a label's glyphs after its text is rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EvmeTo;
using Xunit;

public class EvmeToTests {
	[Fact]
	public void SequenceRunsInOrderAndClearActionsStopsIt () {
		Play.Load("MainMenu");
		List<string> steps = new List<string>();
		Actor actor = new GameObject("Actor").AddComponent<Actor>();
		actor.addAction(new ActionSequence(new ActionRunnable(() => steps.Add("first")), new ActionMoveTo(3, 0, 0.1f, Interpolation.linear),
			new ActionRunnable(() => steps.Add("moved " + actor.transform.position.x)), new ActionDelay(1), new ActionRunnable(() => steps.Add("late"))));
		// Five frames must cover the 0.1 s move, so x reads 3, but not the one-second delay before
		// the last step.
		Play.Frames(5);
		Assert.Equal(new[] { "first", "moved 3" }, steps);
		actor.ClearActions();
		Play.Frames(40);
		Assert.Equal(2, steps.Count);
	}

	[Fact]
	public void FontLaysOutOneGlyphAKnownCharacter () {
		Play.Load("MainMenu");
		LabelGui label = Play.Find("Name").GetComponent<LabelGui>();
		label.setText("A1?#");
		label.Build();
		label.setText("Hi +");
		label.Build();
		// Any glyph that Build destroys leaves its parent only when a frame ends, so this frame
		// must pass before the children are counted.
		Play.Frames(1);
		Transform[] glyphs = Enumerable.Range(0, label.transform.childCount).Select(label.transform.GetChild).ToArray();
		Assert.Equal(4, glyphs.Length);
		Assert.True(glyphs[0].localPosition.x < glyphs[1].localPosition.x);
	}
}
