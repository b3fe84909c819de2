using Xunit;

public class SmokeTest : GameTest
{
	[Fact]
	public void MenuStartsOnMainPanel ()
	{
		Start (0);
		Assert.True (Shown ("main"));
	}
}
