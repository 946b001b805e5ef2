using System;

public static class UtilScript
{
	private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Whole seconds since 1 January 1970, UTC.
	/// </summary>
	public static long CurrentUnixTime()
	{
		return (long)(DateTime.UtcNow - epoch).TotalSeconds;
	}
}
