/*
 * Checks the static Log helpers: each call passes exactly one item to Log.Service with the given
 * level, source, text and tag, stamped with the current time, and with no service set every helper
 * throws.
 */
using System;
using DorvaTix.LogService;
using Xunit;

namespace DorvaTix.Tests
{
    public class LogTests
    {
        [Fact]
        public void EachHelperHandsTheServiceOneStampedItem()
        {
            var log = new RecordingLog();
            Log.Service = log;
            DateTime before = DateTime.Now;
            Log.LogError("a", "error");
            Log.LogError("b", "tagged", 7);
            Log.LogWarning("c", "warning");
            Log.LogInfo("d", "info");

            Assert.Equal(4, log.Items.Count);
            Assert.Equal(new[] { LogLevel.Error, LogLevel.Error, LogLevel.Warning, LogLevel.Info }, log.Items.ConvertAll(i => i.Level));
            Assert.Equal(new[] { "a", "b", "c", "d" }, log.Items.ConvertAll(i => i.Source));
            Assert.Equal(new[] { "error", "tagged", "warning", "info" }, log.Items.ConvertAll(i => i.Text));
            // Only the LogError overload with a third argument sets Tag; the others leave it null.
            Assert.Equal(new object[] { null, 7, null, null }, log.Items.ConvertAll(i => i.Tag));
            // Each Time falls between the moment before the calls and this check.
            Assert.All(log.Items, i => Assert.InRange(i.Time, before, DateTime.Now));
        }

        [Fact]
        public void HelpersThrowWithNoService()
        {
            Log.Service = null;
            // With Service null, each helper throws NullReferenceException rather than skipping
            // the item.
            Assert.Throws<NullReferenceException>(() => Log.LogError("a", "b"));
            Assert.Throws<NullReferenceException>(() => Log.LogError("a", "b", 1));
            Assert.Throws<NullReferenceException>(() => Log.LogWarning("a", "b"));
            Assert.Throws<NullReferenceException>(() => Log.LogInfo("a", "b"));
        }
    }
}
