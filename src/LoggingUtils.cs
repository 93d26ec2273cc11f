/*
 * Thin wrappers over Unity's Debug logging that emit only in development builds, so release builds
 * print nothing through them. LogTime appends the real time since startup, as in "[TIME] - load -
 * 3.52".
 */
using UnityEngine;

public static class LoggingUtils {


    public static void Log(object message) {
        if(Debug.isDebugBuild) {
            Debug.Log(message);
        }
    }

    public static void LogTime(object message) {
        if(Debug.isDebugBuild) {
            Debug.Log("[TIME] - " + message + " - " + Time.realtimeSinceStartup);
        }
    }

    public static void LogError(object message) {
        if(Debug.isDebugBuild) {
            Debug.LogError(message);
        }
    }

    public static void LogException(System.Exception e){
        if(Debug.isDebugBuild) {
            Debug.LogException(e);
        }
    }
}
