using System;
using System.Linq;
using Xunit;

namespace BeltaRa.MyTracker.Tests
{
    public class DataWrapperTests : Store
    {
        [Fact]
        public void AddTaskStoresTheTaskWithItsProjectAndCategory()
        {
            DataWrapper data = new DataWrapper("LOCAL");
            DateTime start = new DateTime(2026, 3, 2, 9, 0, 0);
            data.AddTask(User, "Alpha", "Design", "Write the spec", "Lee", start, start.AddHours(2));

            S_Work work = new DataWrapper("LOCAL").GetMyReport(User).Single();
            Assert.Equal("Alpha", work.M_Project.ProjectName);
            Assert.Equal("Design", work.M_Category.CategoryName);
            Assert.Equal(start.AddHours(2), work.EndTime);
        }
    }
}
