/*
 * Runs scenes in fixed 0.1 s frames against shared static input, preference and application state.
 * The constructor resets that state for each test, and tests run one at a time because the state
 * is shared.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes: frames of 0.1 s, with the host's input reset for each test.</summary>
public abstract class SceneTest {
	protected SceneTest() {
		PlayerPrefs.DeleteAll();
		Input.keys.Clear();
		Input.axes.Clear();
		Application.platform = default;
		Application.loadedLevelName = null;
	}
	protected static void Play(float seconds) {
		// The frame count is seconds times ten, rounded, so 0.2 s plays two frames.
		for (int frame = 0; frame < Math.Round(seconds * 10); frame++) PlayerLoop.Step(0.1f);
	}
	protected static void Press(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButtonDown = true;
		Play(0.2f);
	}
	protected static void Release() {
		Input.mouseButtonUp = true;
		Play(0.2f);
	}
	protected static void Tap(float x, float y) {
		Press(x, y);
		Release();
	}
	protected static string Text(GameObject text) => text.GetComponent<TextMesh>().text;
}
