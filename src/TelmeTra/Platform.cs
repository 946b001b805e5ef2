/*
 * An enum of platform choices, with NONE listed first so that it is the default zero value.
 */
namespace TelmeTra {
	public enum Platform
	{
		NONE,
		GOOGLE,
		AMAZON,
		IOS
	}
}
