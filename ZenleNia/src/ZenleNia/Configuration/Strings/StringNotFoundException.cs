/*
 * Exception type that only passes its message to ApplicationException.
 */
using System;
namespace ZenleNia.Configuration.Strings
{
    public class StringNotFoundException : ApplicationException
    {
        public StringNotFoundException(string message) : base(message)
        {
        }
    }
}
