using System.Linq;
using Xunit;

public class UtilTests
{
	// The egg and machine-reset timers show their time left through Util.FormatTime.
	[Theory]
	[InlineData(75, "01:15")]
	[InlineData(3600 + 5 * 60 + 2, "1h:05m")]
	[InlineData(3600 + 5 * 60 + 3, "1h 05m")]
	[InlineData(26 * 3600 + 4, "26h:00m")]
	[InlineData(3 * 86400 + 7 * 3600 + 6, "3d:7h")]
	public void FormatTime_ShowsTheLargestUnitsWithABlinkingSeparator(int seconds, string expected)
	{
		Assert.Equal(expected, Util.FormatTime(seconds));
	}

	// A chance in percent: 0 never succeeds, 100 always does.
	[Fact]
	public void ChanceCheck_ZeroNeverSucceeds_AHundredAlwaysDoes()
	{
		Assert.DoesNotContain(true, Enumerable.Range(0, 2000).Select(_ => Jalvinix.Common.Utils.IsChanceSuccess(0)));
		Assert.DoesNotContain(false, Enumerable.Range(0, 2000).Select(_ => Jalvinix.Common.Utils.IsChanceSuccess(100)));
	}
}
