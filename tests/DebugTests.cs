using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class DebugTests : RoundTest
{
	readonly ITestOutputHelper o;
	public DebugTests(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Dbg()
	{
		StartRound(true, false, 1);
		Input.SetAxis("Joy1_LX", 1);
		Run(0.5f);
		o.WriteLine("v " + Player(1).rigidbody.velocity + " p " + Player(1).transform.position + " errors " + Engine.errors.Count + " axis " + OuyaInput.GetAxis(OuyaAxis.LX, OuyaPlayer.P01));
		foreach (var e in Engine.errors) o.WriteLine(e.ToString());
		o.WriteLine(Output.Substring(0, System.Math.Min(3000, Output.Length)));
	}
}
