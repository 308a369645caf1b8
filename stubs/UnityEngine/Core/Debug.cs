// Stand-in for UnityEngine.Debug: every line goes to UnityEngine.StandIn.Engine.Log.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.WriteLog(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Engine.WriteLog("Error: " + (message == null ? "Null" : message.ToString()));
        }

        // The exception's type and message, then the first lines of its stack.
        public static void LogException(Exception exception)
        {
            Exception e = exception;
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            string text = "Exception: " + e.GetType().Name + ": " + e.Message;
            int shown = 0;
            // At most four frames are kept, skipping reflection and StandIn frames; Unity logs the
            // whole stack.
            foreach (string frame in (e.StackTrace ?? "").Split('\n'))
            {
                if (shown < 4 && !frame.Contains(" System.Reflection.") && !frame.Contains(" UnityEngine.StandIn."))
                {
                    text += "\n  " + frame.Trim();
                    shown++;
                }
            }
            Engine.WriteLog(text);
        }
    }
}
