/// <summary>
/// The load state of an adapter's ad; an adapter that reports its loads shows only once this is
/// Completed.
/// </summary>
public enum RequestState
{
		Idle = 0,
		Requested = 1,
		Completed = 2,
		Failed = 3,
}
