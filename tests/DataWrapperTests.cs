/*
 * Checks DataWrapper's stored data through fresh instances. Tasks added by one instance are read
 * back by another, a date-filtered report keeps only tasks lying wholly inside the range, and the
 * assignee list holds each name once. Every task is timed from a fixed nine o'clock start plus
 * offsets in hours.
 */
using System;
using System.Linq;
using Xunit;

namespace BeltaRa.MyTracker.Tests
{
    public class DataWrapperTests : Store
    {
        private static readonly DateTime Nine = new DateTime(2026, 3, 2, 9, 0, 0);

        [Fact]
        public void ProjectsAndCategoriesAreFoundByNameBeforeOneIsCreated()
        {
            DataWrapper data = new DataWrapper("LOCAL");
            data.AddTask(User, "Alpha", "Design", "Write the spec", "Lee", Nine, Nine.AddHours(2));
            data.AddTask(User, "Alpha", "Design", "Review the spec", "Kim", Nine.AddHours(2), Nine.AddHours(3));

            // A second instance reads the data back, so the checks cover what was stored. Both
            // tasks name one project and one category, so Single passes only if the second AddTask
            // reused them by name.
            DataWrapper reread = new DataWrapper("LOCAL");
            M_Category design = reread.GetCategories(User).Single();
            Assert.Equal("Alpha", reread.GetProjects(User).Single().ProjectName);
            Assert.Equal(design.CategoryID, reread.CheckEnterCategory("Design", User));
            Assert.All(reread.GetMyReport(User), work => Assert.Equal("Alpha", work.M_Project.ProjectName));
            Assert.All(reread.GetMyReport(User), work => Assert.Equal("Design", work.M_Category.CategoryName));
        }

        [Fact]
        public void TheDateRangeLeavesOutATaskCrossingEitherBound()
        {
            DataWrapper data = new DataWrapper("LOCAL");
            data.AddTask(User, "Alpha", "Design", "inside", "Lee", Nine.AddHours(1), Nine.AddHours(2));
            data.AddTask(User, "Alpha", "Design", "on the bounds", "Lee", Nine, Nine.AddHours(8));
            data.AddTask(User, "Alpha", "Design", "crosses the start", "Lee", Nine.AddHours(-1), Nine.AddHours(1));
            data.AddTask(User, "Alpha", "Design", "crosses the end", "Lee", Nine.AddHours(7), Nine.AddHours(9));

            // The range runs from 9:00 to 17:00. The task touching both ends is kept, so the
            // bounds are inclusive, while the tasks starting at 8:00 or ending at 18:00 drop out.
            var found = data.GetMyReport(User, Nine, Nine.AddHours(8)).Select(work => work.Description).OrderBy(d => d);
            Assert.Equal(new[] { "inside", "on the bounds" }, found);
        }

        [Fact]
        public void GetAssigneesListsEachNameOnce()
        {
            DataWrapper data = new DataWrapper("LOCAL");
            data.AddTask(User, "Alpha", "Design", "one", "Lee", Nine, Nine.AddHours(1));
            data.AddTask(User, "Alpha", "Design", "two", "Lee", Nine, Nine.AddHours(1));
            data.AddTask(User, "Alpha", "Design", "three", "Kim", Nine, Nine.AddHours(1));

            // Lee is on two tasks but is listed once, and sorting keeps the check free of the
            // order GetAssignees returns.
            Assert.Equal(new[] { "Kim", "Lee" }, data.GetAssignees(User).OrderBy(name => name));
        }
    }
}
