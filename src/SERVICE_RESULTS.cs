/// <summary>
/// Outcome handed on by the social services (login, share, post).
/// </summary>
public enum SERVICE_RESULTS {
	SUCCESSFUL,
	CANCELLED,
	FAILED,
}
