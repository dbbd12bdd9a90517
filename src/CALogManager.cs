/*
 * Lazily created singleton that formats log lines and routes them to the Unity console at the
 * level matching the LogType.
 */
using UnityEngine;

public class CALogManager
{
    public enum LogType { INFO = 1, WARNING = 2, ERROR = 3, DEV = 4 };

    //Fields
    private static CALogManager _instance;
    private bool logEnabled;
    private bool isDebug;

    //Contructors
    private CALogManager() { }

    //Properties
    public static CALogManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CALogManager();
            }
            return _instance;
        }
    }

    //Methods
    public void EnableLog(bool value)
    {
        logEnabled = value;
    }

    public bool IsLogEnabled()
    {
        return logEnabled;
    }

    public void Log(LogType type, string className, string methodName, string message, string value = ""){
        // logEnabled starts false, so nothing is written until EnableLog(true) is called.
        if(IsLogEnabled()){
            switch(type){
                case LogType.INFO:
                    // For Log(INFO, "Ads", "Init", "ready") the line reads "CALogManager -
                    // Ads(Init): ready , " and the separator still appears when value is left
                    // empty.
                    UnityEngine.Debug.Log(this.GetType().Name + " - " + className + "(" + methodName + "): " + message + " , " + value);
                    break;

                case LogType.WARNING:
                    UnityEngine.Debug.LogWarning(this.GetType().Name + " - " + className + "(" + methodName + "): " + message + " , " + value);
                    break;

                case LogType.ERROR:
                    UnityEngine.Debug.LogError(this.GetType().Name + " - " + className + "(" + methodName + "): " + message + " , " + value);
                    break;

                case LogType.DEV:
                    // DEV lines need both logEnabled and isDebug; they go to the normal Log
                    // channel, not a separate one.
                    if (isDebug){
                        UnityEngine.Debug.Log(this.GetType().Name + " - " + className + "(" + methodName + "): " + message + " , " + value );
                    }
                    break;

            }
        }
    }
}
