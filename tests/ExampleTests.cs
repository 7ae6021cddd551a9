/*
 * Runs the program's entry point with console output captured and checks the lines it prints as
 * the example walks, switches to the Heat arm and fills the boiler until the door opens.
 */
using System;
using System.IO;
using Xunit;

/// <summary>The start: the example plays its small level to the open door.</summary>
public class ExampleTests {
	[Fact]
	public void ExampleWalksSwitchesToHeatAndOpensTheDoor() {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			typeof(Player).Assembly.EntryPoint.Invoke(null, new object[0]);
		} finally {
			// Restored in finally, so a throwing entry point still leaves the real console in
			// place for later tests.
			Console.SetOut(console);
		}
		string text = output.ToString();
		Assert.Contains("walked forward  player (0.00, 1.00, 6.00)  arm Broken", text);
		Assert.Contains("switched arms   player (0.00, 1.00, 6.00)  arm Heat", text);
		Assert.Contains("boiler 100.0%  door 3.00", text);
		Assert.EndsWith("The door is open." + Environment.NewLine, text);
	}
}
