/*
 * Checks the settings panel: saving writes the popup keys to the config file and sets the two
 * timers, zero values leave the timers as they were, single-digit values read back with a leading
 * zero, switching the server mode back keeps the local store, and cleaning removes only the
 * current user's rows.
 */
using System.Windows.Forms;
using Xunit;

namespace BeltaRa.MyTracker.Tests
{
    public class SettingsTests : FormTests
    {
        [Fact]
        public void SaveWritesTheIntervalAndDurationAndSetsTheTimers()
        {
            Open();
            // "20" is written as it stands while "7" is written padded, as "07".
            Get<MaskedTextBox>("txtSnoozeTime").Text = "20";
            Get<MaskedTextBox>("txtPopUpDisplay").Text = "7";
            Click("btnSaveConfig");

            Assert.Equal("20", Setting("PopupAfterMins"));
            Assert.Equal("07", Setting("PopupDuration"));
            // Minutes to milliseconds: 20 × 60 × 1000 = 1,200,000.
            Assert.Equal(20 * 60 * 1000, Get<Timer>("tmrPopUp").Interval);
            // Seconds to milliseconds: 7 × 1000 = 7000.
            Assert.Equal(7 * 1000, Get<Timer>("tmrAutoSnooze").Interval);
        }

        [Fact]
        public void AZeroIntervalKeepsTheLastAndTheNextStartGoesOn()
        {
            Open();
            Get<MaskedTextBox>("txtSnoozeTime").Text = "00";
            Get<MaskedTextBox>("txtPopUpDisplay").Text = "0";
            Click("btnSaveConfig");
            // After saving zeros, the test expects the timers to keep the intervals they already
            // had.
            Assert.Equal(15 * 60 * 1000, Get<Timer>("tmrPopUp").Interval);
            Assert.Equal(10 * 1000, Get<Timer>("tmrAutoSnooze").Interval);

            // Reopens over the same store and the config holding the zeros; the user label showing
            // the current user shows that loading got through.
            Form.Dispose();
            Open();
            Assert.Equal(User, Get<Label>("lblUser").Text);
        }

        [Fact]
        public void ReadConfigPadsASingleDigit()
        {
            // Written before Open because the form reads these values when it opens.
            SetSetting("PopupAfterMins", "5");
            SetSetting("PopupDuration", "8");
            Open();
            Assert.Equal("05", Get<MaskedTextBox>("txtSnoozeTime").Text);
            Assert.Equal("08", Get<MaskedTextBox>("txtPopUpDisplay").Text);
        }

        [Fact]
        public void BackToStandAloneKeepsTheLocalStore()
        {
            Open();
            using (Dialogs dialogs = new Dialogs("OK"))
            {
                // Choosing the server mode shows exactly one message, answered with OK, before the
                // stand-alone mode is chosen again.
                Get<RadioButton>("rdbServer").Checked = true;
                Get<RadioButton>("rdbStandAlone").Checked = true;
                Assert.Equal(new[] { "This feature is under construction" }, dialogs.Texts);
            }
            Assert.Equal(".", Setting("ServerName"));
            // The local store still serves the current user the 21 categories it holds after the
            // form opens.
            Assert.Equal(21, Get<DataWrapper>("dataWrapper").GetCategories(User).Count);
        }

        [Fact]
        public void CleanRemovesThisUsersRowsAndNoOneElses()
        {
            // Rows are written straight to the store before the form opens: one task for another
            // user and one for the current user.
            DataWrapper data = new DataWrapper("LOCAL");
            data.AddTask("someone", "Beta", "Ops", "Deploy", "Kim", new System.DateTime(2026, 3, 2, 9, 0, 0), new System.DateTime(2026, 3, 2, 10, 0, 0));
            data.AddTask(User, "Alpha", "Design", "Write the spec", "Lee", new System.DateTime(2026, 3, 2, 9, 0, 0), new System.DateTime(2026, 3, 2, 10, 0, 0));
            Open();
            // The first dialog, the confirmation, is answered Yes and the next one OK.
            using (new Dialogs("Yes", "OK"))
            {
                Click("btnClean");
            }

            // A new wrapper reads back what the clean left in the store.
            DataWrapper after = new DataWrapper("LOCAL");
            Assert.Empty(after.GetMyReport(User));
            Assert.Empty(after.GetCategories(User));
            Assert.Empty(after.GetProjects(User));
            Assert.Single(after.GetMyReport("someone"));
            Assert.Single(after.GetCategories("someone"));
            Assert.Single(after.GetProjects("someone"));
        }
    }
}
