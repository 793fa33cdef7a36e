/*
 * Drives the main form through the FormTests helpers to check the day timer. One button both
 * starts and ends a day, ending a day stores a day record, and exit closes a running day first.
 * Results are read back through a new DataWrapper.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BeltaRa.MyTracker.Tests
{
    public class DayTests : FormTests
    {
        [Fact]
        public void EndDayStoresTheDayAndAStartOnThatDayResumesIt()
        {
            Open();
            Click("btnDayStart");
            // The pause gives the stored day a measurable length: TimeTaken must lie between 50
            // and 5000 ms and match the start-to-end span within a millisecond.
            Thread.Sleep(50);
            Click("btnDayStart");

            S_DayTime day = Assert.Single(new DataWrapper("LOCAL").GetTimeUsedReport(User));
            Assert.Equal(DateTime.Now.ToShortDateString(), day.Day);
            Assert.InRange(day.TimeTaken, 50, 5000);
            Assert.InRange(day.TimeTaken - (day.EndTime - day.StartTime).TotalMilliseconds, -1, 1);

            Form.Dispose();
            Open();
            // After reopening, the button offers to end the day, so a day already stored for today
            // is taken up again rather than begun anew.
            Assert.Equal("End &Day", Get<Button>("btnDayStart").Text);
        }

        [Fact]
        public void EndDayCountsTheTaskItSavesFromTheEndOfTheOneBefore()
        {
            Open();
            Click("btnDayStart");
            Type("Alpha", "Design", "Write the spec", "Lee");
            Click("btnSnooze");
            Raise(Get<NotifyIcon>("notifyIcon1"), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Type("Alpha", "Design", "Review it", "Lee");
            Click("btnDayStart");

            DataWrapper data = new DataWrapper("LOCAL");
            S_Work[] tasks = data.GetMyReport(User).ToArray();
            Assert.Equal(new[] { "Write the spec", "Review it" }, tasks.Select(task => task.Description));
            // The second task starts where the first ended, and the day's TimeUtilized equals both
            // task spans summed, within a millisecond.
            Assert.Equal(tasks[0].EndTime, tasks[1].StartTime);
            double utilized = tasks.Sum(task => (task.EndTime.Value - task.StartTime.Value).TotalMilliseconds);
            Assert.InRange(Assert.Single(data.GetTimeUsedReport(User)).TimeUtilized - utilized, -1, 1);
        }

        [Fact]
        public void ExitEndsARunningDayFirst()
        {
            Open();
            Click("exitToolStripMenuItem");
            Assert.Empty(new DataWrapper("LOCAL").GetTimeUsedReport(User));

            Open();
            Click("btnDayStart");
            Click("exitToolStripMenuItem");
            Assert.Single(new DataWrapper("LOCAL").GetTimeUsedReport(User));
            Assert.True(Form.IsDisposed);
        }
    }
}
