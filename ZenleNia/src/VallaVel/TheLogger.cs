using ZenleNia.Logging;

namespace VallaVel
{
    /// <summary>
    /// Sends ZenleNia log output to the console as "Level: message".
    /// </summary>
    public class TheLogger : ISimpleLogger
    {
        public static void Initialize()
        {
            // Call once at startup, before any Logger call, so that log output goes to this
            // writer.
            Logger.SimpleLogger = new TheLogger();
        }

        public void WriteLine(SimpleLogLevel logLevel, string message)
        {
            System.Console.WriteLine(logLevel.ToString() + ": " + message);
        }
    }
}
