// Stand-in for UnityEngine.Debug: messages are kept; an exception is kept and reported, and the frame goes on.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.messages.Add(message == null ? "Null" : message.ToString());
        }

        public static void LogException(Exception exception)
        {
            Engine.exceptions.Add(exception);
            Engine.Report("exception: " + exception.GetType().Name + ": " + exception.Message);
        }
    }
}
