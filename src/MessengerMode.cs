/// <summary>
/// REQUIRE_LISTENER makes a broadcast with nobody listening throw; DONT_REQUIRE_LISTENER lets it
/// pass silently.
/// </summary>
public enum MessengerMode {
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}
