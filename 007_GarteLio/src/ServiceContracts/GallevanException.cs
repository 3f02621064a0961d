using System;

namespace ServiceContracts
{
	/// <summary>
	/// An error of the program's own making; the message is logged with its level when it is raised.
	/// </summary>
	public class GallevanException : Exception
	{
		public GallevanException(string message, Logger.Level level) : base(message)
		{
			Logger.Log(message, level.ToString(), LogEntryType.Error, false, null);
		}
	}
}
