namespace GarriVia;

/// <summary>Values the classic forms hand back to their callers.</summary>
internal static class Globals
{
	/// <summary>The password typed in Form_password; empty after Cancel.</summary>
	internal static string EnteredPassword = "";
}
