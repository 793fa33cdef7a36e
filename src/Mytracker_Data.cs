/*
 * A LINQ to SQL context and its mapped entities for the tracker's tables: categories, projects,
 * work entries and day times. Each Table property returns GetTable for its entity class, and the
 * Table and Column attributes on those classes map each class to a table and each property to a
 * column of the same name. S_Work refers to a project and a category by their IDs and reaches the
 * matching rows through two associations. Every class keeps the owner in its own column, named
 * UserID, User or UserId as each class spells it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BeltaRa.MyTracker
{
    /// <summary>
    /// The LINQ to SQL context over the myTracker tables.
    /// </summary>
    public class Mytracker_Data : DataContext
    {
        /// <summary>
        /// The string goes straight to DataContext, which takes either a connection string or a
        /// database file path.
        /// </summary>
        public Mytracker_Data(string connection)
            : base(connection)
        {
        }

        public Table<M_Category> M_Categories
        {
            get { return GetTable<M_Category>(); }
        }

        public Table<M_Project> M_Projects
        {
            get { return GetTable<M_Project>(); }
        }

        public Table<S_Work> S_Works
        {
            get { return GetTable<S_Work>(); }
        }

        public Table<S_DayTime> S_DayTimes
        {
            get { return GetTable<S_DayTime>(); }
        }
    }

    [Table(Name = "M_Category")]
    public class M_Category
    {
        /// <summary>
        /// The database assigns this identity value on insert, and LINQ to SQL writes it back into
        /// the object after SubmitChanges. Before that a new object holds 0.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "Int NOT NULL IDENTITY")]
        public int CategoryID { get; set; }

        [Column(CanBeNull = false)]
        public string CategoryName { get; set; }

        [Column(CanBeNull = false)]
        public string UserID { get; set; }
    }

    [Table(Name = "M_Project")]
    public class M_Project
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "Int NOT NULL IDENTITY")]
        public int ProjectID { get; set; }

        [Column(CanBeNull = false)]
        public string ProjectName { get; set; }

        [Column(CanBeNull = false)]
        public string User { get; set; }
    }

    [Table(Name = "S_Work")]
    public class S_Work
    {
        /// <summary>
        /// The EntityRef fields hold the related project and category for the two associations
        /// below. They are named in the Storage setting of each Association, so LINQ to SQL fills
        /// them itself.
        /// </summary>
        private EntityRef<M_Project> _M_Project;
        private EntityRef<M_Category> _M_Category;

        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "Int NOT NULL IDENTITY")]
        public int WorkID { get; set; }

        [Column]
        public int ProjectID { get; set; }

        [Column]
        public int CategoryID { get; set; }

        [Column]
        public string Description { get; set; }

        [Column]
        public string AssignedBy { get; set; }

        /// <summary>
        /// Nullable, so a work entry can be stored before it has a start or an end. TimeStamp below
        /// is not nullable and must always be set.
        /// </summary>
        [Column]
        public DateTime? StartTime { get; set; }

        [Column]
        public DateTime? EndTime { get; set; }

        [Column]
        public DateTime TimeStamp { get; set; }

        [Column(CanBeNull = false)]
        public string UserID { get; set; }

        /// <summary>
        /// Joins ProjectID here to ProjectID on M_Project. The getter reads through the EntityRef
        /// field, so the project row is fetched on first access unless it was loaded with the
        /// entry.
        /// </summary>
        [Association(Storage = "_M_Project", ThisKey = "ProjectID", OtherKey = "ProjectID", IsForeignKey = true)]
        public M_Project M_Project
        {
            get { return _M_Project.Entity; }
            set { _M_Project.Entity = value; }
        }

        [Association(Storage = "_M_Category", ThisKey = "CategoryID", OtherKey = "CategoryID", IsForeignKey = true)]
        public M_Category M_Category
        {
            get { return _M_Category.Entity; }
            set { _M_Category.Entity = value; }
        }
    }

    /// <summary>
    /// Day is a string column, while StartTime and EndTime carry full date and time values.
    /// TimeTaken and TimeUtilized are stored as given, and nothing in this class derives them.
    /// </summary>
    [Table(Name = "S_DayTime")]
    public class S_DayTime
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, DbType = "Int NOT NULL IDENTITY")]
        public int DayTimeID { get; set; }

        [Column(CanBeNull = false)]
        public string Day { get; set; }

        [Column]
        public DateTime StartTime { get; set; }

        [Column]
        public DateTime EndTime { get; set; }

        [Column]
        public double TimeTaken { get; set; }

        [Column]
        public double TimeUtilized { get; set; }

        [Column(CanBeNull = false)]
        public string UserId { get; set; }
    }
}
