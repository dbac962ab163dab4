namespace Pelrovio.Lib.XmlRpc
{
    public enum LogLevel
    {
        Information,
        Warning,
        Error
    }

    public delegate void LogDelegate(string message, LogLevel level);

    /// <summary>
    /// The library writes its warnings and errors through Delegate; nothing is written while it is null.
    /// </summary>
    public static class Logger
    {
        public static LogDelegate Delegate;

        internal static void Log(string message, LogLevel level)
        {
            Delegate?.Invoke(message, level);
        }
    }
}
