/*
 * Takes a task through the main form as a user would: starting the day, typing a task, starting
 * it, which hides the form, and bringing the form back from the tray icon or the reminder popup,
 * which must save the task. The last test checks which fields Start needs filled in before it is
 * enabled.
 */
using System.Drawing;
using System.Windows.Forms;
using BeltaRa.Controls;
using Xunit;

namespace BeltaRa.MyTracker.Tests
{
    public class TaskTests : FormTests
    {
        [Fact]
        public void ATaskStartedThenChangedIsSavedWithItsProjectAndCategory()
        {
            Open();
            // Opening the form leaves 21 categories for the user in the new store.
            Assert.Equal(21, new DataWrapper("LOCAL").GetCategories(User).Count);
            Click("btnDayStart");
            Type("Alpha", "Design", "Write the spec", "Lee");
            // This is the button the Type helper's comment calls Start; clicking it hides the
            // form.
            Click("btnSnooze");
            Assert.False(Form.Visible);

            // Stands in for a double-click on the tray icon, which brings the form back and saves
            // the running task.
            Raise(Get<NotifyIcon>("notifyIcon1"), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));

            // Single asserts that exactly one row was saved.
            S_Work work = Assert.Single(new DataWrapper("LOCAL").GetMyReport(User));
            Assert.Equal("Alpha", work.M_Project.ProjectName);
            Assert.Equal("Design", work.M_Category.CategoryName);
            Assert.Equal("Write the spec", work.Description);
            Assert.Equal("Lee", work.AssignedBy);
            Assert.True(Form.Visible);
        }

        [Fact]
        public void ClickingTheReminderSavesTheRunningTask()
        {
            // 0.005 minutes is 0.005 × 60 × 1000 = 300 ms, so the reminder shows well inside
            // Pump's 5000 ms limit.
            SetSetting("PopupAfterMins", "0.005");
            Open();
            Click("btnDayStart");
            Type("Alpha", "Design", "Write the spec", "Lee");
            Click("btnSnooze");

            TaskbarNotifier popUp = Get<TaskbarNotifier>("taskNotifier");
            Pump(() => popUp.Visible);
            // A point 10 pixels inside the popup's content area.
            Point content = popUp.ContentRectangle.Location + new Size(10, 10);
            // A move and then a left-button release at the same point, the way a real click
            // arrives.
            Raise(popUp, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, content.X, content.Y, 0));
            Raise(popUp, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, content.X, content.Y, 0));

            Assert.Equal("Write the spec", Assert.Single(new DataWrapper("LOCAL").GetMyReport(User)).Description);
            Assert.False(popUp.Visible);
            Assert.True(Form.Visible);
        }

        /// <summary>
        /// Assigned-by may be empty; an empty project or a blank category or description leaves
        /// Start disabled.
        /// </summary>
        [Theory]
        [InlineData("Alpha", "Design", "Write the spec", "", true)]
        [InlineData("", "Design", "Write the spec", "Lee", false)]
        [InlineData("Alpha", " ", "Write the spec", "Lee", false)]
        [InlineData("Alpha", "Design", " ", "Lee", false)]
        public void StartNeedsDescriptionCategoryAndProject(string project, string category, string description, string assignedBy, bool enabled)
        {
            Open();
            Click("btnDayStart");
            Type(project, category, description, assignedBy);
            Assert.Equal(enabled, Get<Button>("btnSnooze").Enabled);
        }
    }
}
