/*
 * Checks that TextHandler puts a line chosen by level into its GUIText, shows messages set on the
 * static TextHandler.text, and later clears the field.
 */
using UnityEngine;
using Xunit;

/// <summary>The level text.</summary>
public class TextHandlerTests {
	static GUIText Text(int level) {
		GameObject go = new GameObject("Level Text");
		GUIText text = go.With<GUIText>();
		go.With<TextHandler>().level = level;
		return text;
	}

	[Fact]
	public void LevelTwoLineShowsThenClearsAfterSevenSecondsWithAnyLaterMessage() {
		Level.Reset();
		GUIText text = Text(2);
		Host.Frame();
		Assert.Equal("Use the Lily pad to get up the platform.", text.text);
		Host.Run(5);
		TextHandler.text = "WASD to move";
		Host.Frame();
		Assert.Equal("WASD to move", text.text);
		// A message posted at 5 s is already gone 2.1 s later, about 7.1 s after start.
		Host.Run(2.1f);
		Assert.Equal("", text.text);
	}

	[Fact]
	public void LevelWithoutLineStaysEmpty() {
		Level.Reset();
		GUIText text = Text(4);
		Host.Frame();
		Assert.Equal("", text.text);
	}
}
