/*
 * Checks that a first launch on empty data shows the new pet Tatsu at 50 cm, with 10 points, day 1
 * and both gauges at 70%.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void firstBootShowsTheNewPet()
	{
		new Game().boot();
		Assert.Equal("Tatsu (50.0cm)", Game.text("Canvas/CommonView/NameText"));
		Assert.Equal("10 pt", Game.text("Canvas/CommonView/PointText"));
		Assert.Equal("1 days", Game.text("Canvas/StatusView/DaysText"));
		Assert.Equal("70%", Game.text("Canvas/StatusView/Fullness/FullnessText"));
		Assert.Equal("70%", Game.text("Canvas/StatusView/Cleaness/CleanessText"));
	}
}
