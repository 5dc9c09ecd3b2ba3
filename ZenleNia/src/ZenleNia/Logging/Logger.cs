/*
 * Static logging facade that formats a message with string.Format and hands it, tagged with a
 * level, to the single ISimpleLogger in SimpleLogger. That logger must be set before any call.
 */
namespace ZenleNia.Logging
{
    public static class Logger
    {
        private static ISimpleLogger _logger;
        public static ISimpleLogger SimpleLogger
        {
            get { return _logger; }
            set
            {
                _logger = value;
            }
        }

        public static void Debug(string format, params object[] args)
        {
            // With no logger set this throws NullReferenceException. A placeholder beyond the
            // given arguments, such as "{1}" with one argument, throws FormatException.
            _logger.WriteLine(SimpleLogLevel.Debug, string.Format(format, args));
        }

        public static void Warn(string format, params object[] args)
        {
            _logger.WriteLine(SimpleLogLevel.Warning, string.Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            _logger.WriteLine(SimpleLogLevel.Error, string.Format(format, args));
        }
    }
}
