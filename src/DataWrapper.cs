/*
 * Stores and reads time-tracking data through one LINQ to SQL style context, chosen in the
 * constructor as either a named SQL Server or a local database file. Adding a work entry first
 * turns its project and category names into IDs, creating either row when it is absent, and only
 * then inserts the entry. Read methods filter works, categories, projects and day records by user
 * and return them as lists. Each write method submits its own changes at once, and clean-up
 * removes one user's works, categories and projects in a single submit.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;

namespace BeltaRa.MyTracker
{
    public class DataWrapper
    {
        /// <summary>
        /// Every method of the instance shares this context, and queued inserts or deletes are
        /// written only when a method calls SubmitChanges.
        /// </summary>
        Mytracker_Data DataContext;
        string _source = string.Empty;
        public DataWrapper(string source)
        {
            _source = source;

            // Only the exact, case-sensitive string LOCAL selects the database file under the
            // |DataDirectory| folder. Any other value is used as a SQL Server name, connecting to
            // the myTracker catalog with Windows authentication.
            if (_source != "LOCAL")
                DataContext = new Mytracker_Data(@"Data Source=" + source + ";Initial Catalog=myTracker;Integrated Security=true");
            else
                DataContext = new Mytracker_Data(@"Data Source=|DataDirectory|\myTracker.data.sdf;Password=YOUR_DATABASE_PASSWORD");
            
        }

        #region "ALL METHORDS FOR CONNECTION"
        /// <summary>
        /// To check if the local database is running or not.
        /// </summary>
        public bool CheckIfServerExists()
        {
            // Any exception, such as an unreachable server or an unreadable file, is reported as
            // false rather than thrown.
            try
            {
                return DataContext.DatabaseExists();
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region "ALL METHODS FOR ADDING TASK"
        internal void AddTask(string _loggedInUser, string project, string category, string description, string assignedBy, DateTime startTime, DateTime endTime)
        {
            // Both lookups may insert and submit a new row before the work entry exists. If saving
            // the entry then fails, a newly created project or category is left behind.
            int projectId = CheckEnterProject(project, _loggedInUser);
            int catID = CheckEnterCategory(category, _loggedInUser);
            S_Work rec = new S_Work();
            rec.AssignedBy = assignedBy;
            rec.Description = description;
            rec.EndTime = endTime;
            rec.CategoryID = catID;
            rec.ProjectID = projectId;
            rec.StartTime = startTime;
            // TimeStamp records when the entry was saved, in local time, and is separate from the
            // worked start and end times.
            rec.TimeStamp = DateTime.Now;
            rec.UserID = _loggedInUser;
            DataContext.S_Works.InsertOnSubmit(rec);
            DataContext.SubmitChanges();
        }

        public int CheckEnterCategory(string category, string loggedInUser)
        {
            // The match is on name alone, not on user. A category with that name created by any
            // user is reused and keeps its original owner.
            var result = from c in DataContext.M_Categories
                         where c.CategoryName == category
                         select c;
            var matches = result.ToList<M_Category>();
            if (matches.Count == 0)
            {//Add Category
                M_Category cat = new M_Category { CategoryName = category, UserID = loggedInUser };
                DataContext.M_Categories.InsertOnSubmit(cat);
                // Submitting at once lets the database assign CategoryID, which the next line
                // reads back from the inserted object.
                DataContext.SubmitChanges();
                return cat.CategoryID;
            }
            // If several rows share the name, the first one returned is used.
            return matches[0].CategoryID;
        }
        private int CheckEnterProject(string project, string loggedInUser)
        {
            // As with categories, projects are matched by name only, and a new project is owned by
            // the given user.
            var result = from c in DataContext.M_Projects
                         where c.ProjectName == project
                         select c;
            var matches = result.ToList<M_Project>();
            if (matches.Count == 0)
            {//Add Project
                M_Project proj = new M_Project { ProjectName = project, User = loggedInUser };
                DataContext.M_Projects.InsertOnSubmit(proj);
                DataContext.SubmitChanges();
                return proj.ProjectID;
            }
            return matches[0].ProjectID;
        }

        /// <summary>
        /// Gets Categories for logged in user
        /// </summary>
        public List<M_Category> GetCategories(string loggedInUser)
        {
            var result = from c in DataContext.M_Categories
                         where c.UserID == loggedInUser
                         select c;
            return result.ToList<M_Category>();
        }

        /// <summary>
        /// Gets Projects for logged in user
        /// </summary>
        public List<M_Project> GetProjects(string loggedInUser)
        {
            var result = from c in DataContext.M_Projects
                         where c.User == loggedInUser
                         select c;
            return result.ToList<M_Project>();

        }
        
        /// <summary>
        /// Gets List of "Assigned By"'s for logged in user
        /// </summary>
        public List<string> GetAssignees(string loggedInUser)
        {
            var result = from c in DataContext.S_Works
                         where c.UserID == loggedInUser
                         select c;

            // Only the AssignedBy column is projected and de-duplicated, so each name appears once
            // however many entries use it.
            var assignee = result.Select(c => c.AssignedBy);
            assignee = assignee.Distinct();
            return assignee.ToList();
        }

        /// <summary>
        /// Returns every work entry of the user with no date filter. The overload below narrows the
        /// same query by time.
        /// </summary>
        internal List<S_Work> GetMyReport(string _loggedInUser)
        {
            var result = from c in DataContext.S_Works
                         where c.UserID == _loggedInUser
                         select c;
            return result.ToList<S_Work>();
        }
        #endregion

        #region "ALL METHODS TO PICK UP TASKS"
        internal List<S_Work> GetMyReport(string _loggedInUser, DateTime filterFROM, DateTime filterTO)
        {
            var result = from c in DataContext.S_Works
                         where c.UserID == _loggedInUser
                         select c;
            // Only entries lying wholly inside the range are kept. With a range of 1 May 00:00 to
            // 31 May 00:00, an entry from 30 May 23:00 to 31 May 01:00 passes the start check but
            // fails the end check.
            result = result.Where(c => c.StartTime >= filterFROM);
            result = result.Where(c => c.EndTime <= filterTO);
            return result.ToList<S_Work>();
        }


        #endregion

        #region "ALL METHODS FOR CLEAN UP"
        /// <summary>
        /// Deletes the user's works, categories and projects.
        /// </summary>
        internal void CleanAllReports(string loggedInUser)
        {
            //To purge Only This person's Data
            var deleteWorks = from c in DataContext.S_Works
                              where c.UserID == loggedInUser
                              select c;
            // Categories and projects are selected by owner. A row created by another user but
            // reused by this user's entries is therefore not deleted.
            var deleteCategories = from cat in DataContext.M_Categories
                                   where cat.UserID == loggedInUser
                                   select cat;
            var deleteProjects = from proj in DataContext.M_Projects
                                 where proj.User == loggedInUser
                                 select proj;
            DataContext.S_Works.DeleteAllOnSubmit(deleteWorks);
            DataContext.M_Categories.DeleteAllOnSubmit(deleteCategories);
            DataContext.M_Projects.DeleteAllOnSubmit(deleteProjects);
            // The three queued deletions are sent together in one SubmitChanges call.
            DataContext.SubmitChanges();
        }
        #endregion

        #region "ALL METHORS FOR STORING WORKED ON TIME"
        /// <summary>
        /// The day is stored as the caller's date string, and HasDayStarted later matches that
        /// string exactly, so both must use the same format.
        /// </summary>
        internal void AddDayTime(string _loggedInUser, string date, DateTime dayStart, DateTime dayEnd, double timeUtilized)
        {
            S_DayTime rec = new S_DayTime();
            rec.Day = date;
            rec.EndTime = dayEnd;
            rec.StartTime = dayStart;
            rec.UserId = _loggedInUser;
            // TimeTaken is the span from start to end in milliseconds. For example, 09:00 to 17:30
            // is 8.5 hours, giving 30,600,000. An end before the start gives a negative value.
            rec.TimeTaken = dayEnd.Subtract(dayStart).TotalMilliseconds;
            rec.TimeUtilized = timeUtilized;
            DataContext.S_DayTimes.InsertOnSubmit(rec);
            DataContext.SubmitChanges();
        }
        #endregion

        #region "METHODS FOR TIME UTILIZED"

        internal List<S_DayTime> GetTimeUsedReport(string _loggedInUser)
        {
            var result = from report in DataContext.S_DayTimes
                         where report.UserId == _loggedInUser
                         select report;
            return result.ToList<S_DayTime>();
        }
        #endregion

        internal bool HasDayStarted(string date)
        {
            try
            {
                // The lookup matches the date for any user, not just one, so a day recorded by
                // anyone counts as started.
                var result = from rec in DataContext.S_DayTimes
                             where rec.Day == date
                             select rec;
                var value = result.ToList<S_DayTime>();
                return (value.Count > 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
