using System.Collections.Generic;
using DorvaTix.LogService;
using Xunit;

// Log.Service and Processor.CurrentProcessor are static: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvaTix.Tests
{
    /// <summary>
    /// A log back end that keeps what it is handed, as the designer's WPFLog would.
    /// </summary>
    class RecordingLog : ILogService
    {
        public List<LogItem> Items = new List<LogItem>();

        public void WriteToLogAsync(LogItem aItem)
        {
            Items.Add(aItem);
        }
    }
}
