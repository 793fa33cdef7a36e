using System;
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
            Thread.Sleep(50);
            Click("btnDayStart");

            S_DayTime day = Assert.Single(new DataWrapper("LOCAL").GetTimeUsedReport(User));
            Assert.Equal(DateTime.Now.ToShortDateString(), day.Day);
            Assert.InRange(day.TimeTaken, 50, 5000);
            Assert.InRange(day.TimeTaken - (day.EndTime - day.StartTime).TotalMilliseconds, -1, 1);

            Form.Dispose();
            Open();
            Assert.Equal("End &Day", Get<Button>("btnDayStart").Text);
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
