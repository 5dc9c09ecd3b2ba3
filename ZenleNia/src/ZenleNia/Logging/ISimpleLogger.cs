/*
 * Logging contract that writes one message tagged with a SimpleLogLevel.
 */
namespace ZenleNia.Logging
{
    public interface ISimpleLogger
    {
        void WriteLine(SimpleLogLevel logLevel, string message);
    }
}
