// Stand-in for Firebase Analytics: LogEvent writes the event to the log instead of sending it.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, int parameterValue) => Write(name, parameterName, parameterValue);
		public static void LogEvent(string name, string parameterName, double parameterValue) => Write(name, parameterName, parameterValue);
		static void Write(string name, string parameterName, object value) => UnityEngine.Debug.Log("Analytics: " + name + " " + parameterName + "=" + value);
	}
}
