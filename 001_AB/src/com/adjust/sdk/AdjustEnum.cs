namespace com.adjust.sdk
{
	/**
	 * Enumeration of log levels available in Adjust SDK.
	 */
	public enum AdjustLogLevel
	{
		/// <summary>
		/// Values start at 1, so a zero value is not a valid level. Assert is 6.
		/// </summary>
		Verbose = 1,
		Debug,
		Info,
		Warn,
		Error,
		Assert
	}

	/**
	 * Enumeration of environment modes available in Adjust SDK.
	 */
	public enum AdjustEnvironment
	{
		/// <summary>
		/// Sandbox is 0, so an unset value selects Sandbox, not Production.
		/// </summary>
		Sandbox,
		Production
	}
}
