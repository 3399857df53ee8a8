using System;


namespace DorvaTix.LogService
{
	/// <summary>
	/// Item used for adding items to the log service <seealso cref="LogService"/>
	/// </summary>
	public class LogItem
	{
		private string fText;
		private DateTime fTime;
		private LogLevel fLevel; 
		private string fSource; 

		// Minimal LogItem contains the source and error text.
		public LogItem(string aSource, string aText) {
			// Level and Time keep their defaults here, which makes this entry an Error stamped
			// DateTime.MinValue.
			fSource = aSource;
			fText = aText;
		}

		public LogItem(string aSource, string aText, LogLevel aLevel)
		{
			fSource = aSource;
			fText = aText;
			fLevel = aLevel;
		}

		public LogItem(string aSource, string aText, LogLevel aLevel, DateTime aTime)
		{
			fSource = aSource;
			fText = aText;
			fLevel = aLevel;
			fTime = aTime;
		}

		public string Source {
			get { return fSource; }
			set { fSource = value; }
		}


		public string Text
		{
			get { return fText; }
			set { fText = value; }
		}

		public DateTime Time
		{
			get { return fTime; }
			set { fTime = value; }
		}

		public LogLevel Level
		{
			get { return fLevel; }
			set { fLevel = value; }
		}

		public object Tag { get; set; }

	}

	/// <summary>
	/// Static helper method for sending log LogItems to the assigned LogService
	/// </summary>
    public class Log
    {
    	static private ILogService fService;

		static public ILogService Service {
			get { return fService; }
			set { fService = value; } 
		}

		static public void LogError(string aSource, string aText) {
			// Service is read on every call, so nothing is recorded until a back end is assigned;
			// while it is null these helpers throw instead of logging.
			Service.WriteToLogAsync( new LogItem(aSource, aText, LogLevel.Error, DateTime.Now));
		}
		static public void LogError(string aSource, string aText, object tag) {
			LogItem item = new LogItem(aSource, aText, LogLevel.Error, DateTime.Now);
			item.Tag = tag;
			Service.WriteToLogAsync(item);
		}

		static public void LogWarning(string aSource, string aText) {
			Service.WriteToLogAsync(new LogItem(aSource, aText, LogLevel.Warning, DateTime.Now));
		}

		static public void LogInfo(string aSource, string aText) {
			Service.WriteToLogAsync(new LogItem(aSource, aText, LogLevel.Info, DateTime.Now));
		}
    
    }

	/// <summary>
	/// Interface specifying the methods a service must implement for handling
	/// logging of LogItem objects via the Log methods.
	/// </summary>
    public interface ILogService
    {
    	/// <summary>
    	/// Every Log helper hands over a freshly built item and never waits on this call, so an
    	/// implementation may queue or write it later.
    	/// </summary>
    	void WriteToLogAsync(LogItem aItem);
    }

    public enum LogLevel {
		/// <summary>
		/// Lower values are more severe: Error is 0 and Info is 2, so a filter such as level &lt;=
		/// Warning keeps errors and warnings.
		/// </summary>
		Error = 0,
		Warning = 1,
		Info = 2,
    }
}
