namespace ChartboostSDK
{

	using System;

	/// <summary>
	/// Determines the behavior of interstitials and more-apps in relation to a free-floating status bar.
	/// </summary>
	public enum CBStatusBarBehavior {
		/// <summary>
		/// Ignore the status bar and cover it.
		/// </summary>
		Ignore,
		/// <summary>
		/// Respect the status bar (cover it) so long as a button is visible so that the user always has some way of dismissing the interstitial.
		/// </summary>
		RespectButtons,
		/// <summary>
		/// Respect the status bar (cover it) included but not limited to interstitials without buttons.
		/// </summary>
		Respect
	}

	/// <summary>
	/// Enum of ways a user can click on a Chartboost View.
	/// </summary>
	public enum CBClickError {
		/// <summary>
		/// The last click resulted in an incomplete URI.
		/// </summary>
		UriInvalid,
		/// <summary>
		/// The URI provided a scheme that is not supported by the user's device.
		/// </summary>
		UriUnrecognized,
		/// <summary>
		/// The user declined age gated content (mobile only)
		/// </summary>
		AgeGateFailure,
		/// <summary>
		/// Generic error (app store, network failure, etc.)
		/// </summary>
		Internal
	};
	/// <summary>
	/// Level types for use with CBLevelTimer and associated methods.
	/// </summary>
	public enum CBLevelType {
		/// <summary>
		/// The explicit 1 numbers the rest 2 through 5; inserting or reordering members shifts
		/// every later value.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	};


}
