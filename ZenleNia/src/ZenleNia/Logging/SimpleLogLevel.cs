/*
 * Log levels, numbered 0 to 2 in the order declared.
 */
namespace ZenleNia.Logging
{
    public enum SimpleLogLevel
    {
        Debug,
        Warning,
        Error
    }
}
