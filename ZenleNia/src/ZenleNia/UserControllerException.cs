/*
 * An exception carrying a message and an ExceptionType code, None or InvalidEventForState, fixed
 * at construction.
 */
using System;

namespace ZenleNia
{
	public class UserControllerException : Exception
	{
		public UserControllerException (string msg, ExceptionType et) : base(msg) {
			this.exceptionType = et;
		}

		public enum ExceptionType
		{
			None
			,InvalidEventForState
		}

		public ExceptionType exceptionType { get; set; }
	}
}
