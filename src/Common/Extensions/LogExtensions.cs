using System;

namespace Tobii.EyeX.Common.Extensions
{
    /// <summary>
    /// Writes one line on standard error: level, the source's type name, the message and the
    /// exception when given. A source that is a Type is named itself.
    /// </summary>
    public static class LogExtensions
    {
        public static void LogInfo(this object source, string message)
        {
            Log(source, "INFO", message, null);
        }

        public static void LogError(this object source, string message)
        {
            Log(source, "ERROR", message, null);
        }

        public static void LogError(this object source, string message, Exception exception)
        {
            Log(source, "ERROR", message, exception);
        }

        private static void Log(object source, string level, string message, Exception exception)
        {
            Type type = source as Type ?? source.GetType();
            string error = exception == null ? "" : " (" + exception.GetType().Name + ": " + exception.Message + ")";
            Console.Error.WriteLine(level + " " + type.Name + ": " + message + error);
        }
    }
}
