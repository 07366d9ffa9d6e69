// Stand-in for the Unbiased Time plug-in (UnbiasedTime): the machine clock.
using System;

public class UnbiasedTime
{
	public static UnbiasedTime Instance { get; } = new UnbiasedTime();

	public DateTime Now() => DateTime.Now;
}
