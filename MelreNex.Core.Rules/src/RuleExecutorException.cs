/*
 * Declares an Exception subclass that adds no state and passes its arguments to the base
 * constructors.
 */
using System;

namespace MelreNex.Core.Rules
{
	public class RuleExecutorException : Exception
	{
		public RuleExecutorException()
		{
		}

		public RuleExecutorException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Passing innerException to the base keeps the underlying cause reachable through
		/// InnerException.
		/// </summary>
		public RuleExecutorException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
