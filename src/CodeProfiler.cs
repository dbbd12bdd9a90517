using System.Diagnostics;

/// <summary>
/// Times one call at a time, from Start to Stop, and logs the time through CALogManager.
/// </summary>
public class CodeProfiler {

	private Stopwatch watch = new Stopwatch ();

	public void Start (string className, string methodName, string value = "") {
		watch.Restart ();
	}

	public void Stop (string className, string methodName, string value = "") {
		watch.Stop ();
		CALogManager.Instance.Log (CALogManager.LogType.INFO, className, methodName, "took " + watch.ElapsedMilliseconds + " ms", value);
	}

	public bool IsRunning () {
		return watch.IsRunning;
	}
}
