/*
 * Checks the Excel export by raising the form's Export handler with data from DataWrapper and
 * reading the saved file back as lines of tab-separated text. The tests look for the task row, the
 * footer line, the day rows with their utilisation rating, and the pivot-table descriptions. They
 * also check that extracting with no tasks only shows a message.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace BeltaRa.MyTracker.Tests
{
    public class ExtractTests : FormTests
    {
        private static readonly DateTime Nine = new DateTime(2026, 3, 2, 9, 0, 0);

        private string[] Export()
        {
            DataWrapper data = new DataWrapper("LOCAL");
            string file = Path.Combine(Folder, "report.xls");
            Raise(Open(), "Export", data.GetTimeUsedReport(User), data.GetMyReport(User), Excel.XlFileFormat.xlWorkbookNormal, file);
            return File.ReadAllLines(file);
        }

        [Fact]
        public void ExportWritesTheTaskRowsTheFooterTheDayRowsAndAPivotOverEach()
        {
            DataWrapper data = new DataWrapper("LOCAL");
            data.AddTask(User, "Alpha", "Design", "Write the spec", "Lee", Nine, Nine.AddHours(2));
            data.AddDayTime(User, Nine.ToShortDateString(), Nine, Nine.AddHours(8), TimeSpan.FromHours(2).TotalMilliseconds);

            string[] lines = Export();

            Assert.Contains(lines, line => line.StartsWith("1\tAlpha\tDesign\t") && line.EndsWith("\tWrite the spec\tLee\t02:00:00\t7200000"));
            Assert.Contains("This report is generated using myTracker. For more information, visit www.tracker-home.example", lines);
            // The day row holds the date, start and end times, 8 hours, 2 hours used, two columns
            // of 25 (2 of 8 hours is 25 percent), and the rating LOW.
            Assert.Contains(string.Join("\t", Nine.ToShortDateString(), Nine.ToShortTimeString(), Nine.AddHours(8).ToShortTimeString(), "8", "2", "25", "25", "LOW"), lines);

            int taskPivot = Array.IndexOf(lines, "Pivot table myTracker1 at A1 from 'myTracker-Task Details'!R1C1:R2C9");
            // Two lines past the task pivot's header, the Data field is placed as a column field.
            Assert.Equal("  xlColumnField: Data", lines[taskPivot + 2]);
            Assert.Contains("Pivot table DayWisePivot at A1 from 'myTracker-Day Wise Report'!R1C1:R2C8", lines);
        }

        [Fact]
        public void TheUtilisationIsLowUpTo50MediumUpTo75AndHighAbove()
        {
            DataWrapper data = new DataWrapper("LOCAL");
            data.AddTask(User, "Alpha", "Design", "Write the spec", "Lee", Nine, Nine.AddHours(2));
            // Against an 8-hour day, 4, 6 and 6.5 hours give 50, 75 and 81.25 percent, so the
            // expected ratings show that 50 is still LOW and 75 still MEDIUM.
            foreach (double hours in new[] { 4, 6, 6.5 })
            {
                data.AddDayTime(User, Nine.ToShortDateString(), Nine, Nine.AddHours(8), TimeSpan.FromHours(hours).TotalMilliseconds);
            }

            var ratings = Export().Where(line => line.StartsWith(Nine.ToShortDateString())).Select(line => line.Split('\t').Last());
            Assert.Equal(new[] { "LOW", "MEDIUM", "HIGH" }, ratings);
        }

        [Fact]
        public void WithNoTasksExtractSaysSoAndAsksForNoFile()
        {
            Open();
            using (Dialogs dialogs = new Dialogs("OK"))
            {
                Click("extractReportToolStripMenuItem");
                Assert.Equal(new[] { "No records to extract report!" }, dialogs.Texts);
            }
        }
    }
}
