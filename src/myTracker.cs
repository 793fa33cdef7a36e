/*
 * Runs a desktop time tracker that records each task's start and end and each working day's totals
 * through DataWrapper, and exports them to an Excel workbook. After Start Day, the user fills in
 * project, category and description and presses Start. That hides the form and arms tmrPopUp; its
 * tick shows a taskbar popup, and tmrAutoSnooze re-arms the cycle if the popup is ignored.
 * Clicking the popup or double-clicking the tray icon runs ChangeTask, which stores the finished
 * task and adds its length to timeUtilized; End Day stores that total as a day row. ReadConfig
 * must run first because it creates dataWrapper and sets both timer intervals from the exe
 * configuration.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using Timer = System.Windows.Forms.Timer;

using BeltaRa.Controls;
using BeltaRa.BusinessLibrary;

#endregion

namespace BeltaRa.MyTracker
{
    /// <summary>
    /// Main window. Its handlers share the instance fields below and run on the UI thread; the one
    /// exception is ShowPopUp, which starts on a worker thread and marshals itself back.
    /// </summary>
    public class myTracker : Form
    {
        #region Variables
        /// <summary>
        /// Owns the three timers and the tray icon, so Dispose releases them with the form.
        /// </summary>
        private IContainer components;
        private Label label1;
        private Label lblUser;
        private Label label2;
        private GroupBox groupBox1;
        private ComboBox cmbCategory;
        private ComboBox cmbProject;
        private TextBox txtDescription;
        private Label label4;
        private Label label3;
        private Button btnSnooze;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Label lblTimeSince;
        private Label label5;
        /// <summary>
        /// Its interval is not set in InitializeComponent, so it ticks at the WinForms default of
        /// 100 ms. Each tick refreshes the Start button state and the elapsed-time label.
        /// </summary>
        private Timer tmrUpdate;
        private Label label6;
        /// <summary>
        /// Reminder timer. ReadConfig sets its interval to PopupAfterMins converted to
        /// milliseconds, and each tick raises one popup.
        /// </summary>
        private Timer tmrPopUp;
        private ComboBox txtAssignedBy;
        private GroupBox grpFullScreen;
        /// <summary>
        /// Sets how long the popup stays up, PopupDuration seconds times 1000. Its interval is also
        /// passed to the notifier, and its tick hides the form and re-arms tmrPopUp.
        /// </summary>
        private Timer tmrAutoSnooze;
        /// <summary>
        /// Windows user name, set in SetUserInformation. Every DataWrapper call passes it as the
        /// owner of the records.
        /// </summary>
        private string _loggedInUser = string.Empty;
        private NotifyIcon notifyIcon1;
        private ToolStripMenuItem extractReportToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Label label10;
        private Label label11;
        private ToolStripMenuItem filterExtractToolStripMenuItem;
        private MaskedTextBox txtSnoozeTime;
        /// <summary>
        /// Replaced by a newly configured instance in SetTaskNotifier, so this first instance is
        /// only used before LoadUI runs.
        /// </summary>
        private TaskbarNotifier taskNotifier = new TaskbarNotifier();
        private GroupBox groupBox4;
        private Button btnSaveConfig;
        private MaskedTextBox txtPopUpDisplay;
        private Label label8;
        private Label label7;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private Button btnClean;
        private Button btnDayStart;

        /// <summary>
        /// Created in ReadConfig from the ServerName setting. If reading that setting throws, this
        /// is left unassigned, and later calls on it fail inside their own try blocks.
        /// </summary>
        private DataWrapper dataWrapper;
        /// <summary>
        /// Set when the day toggles on. AddDayTime receives it together with dayEnd.
        /// </summary>
        private DateTime dayStart = new DateTime();
        private DateTime dayEnd = new DateTime();

        #endregion

        /// <summary>
        /// InitializeComponent must come first, because LoadUI writes to the controls and timers it
        /// creates.
        /// </summary>
        public myTracker()
        {
            InitializeComponent();

            LoadUI();
        }

        /// <summary>
        /// The order matters. ReadConfig creates dataWrapper, and SetUserInformation and
        /// CheckDayStarted both use it. ChangeConfig also calls this method, and each call
        /// subscribes one more ApplicationExit handler and rebuilds the notifier and tooltips.
        /// </summary>
        public void LoadUI()
        {
            try
            {
                ReadConfig();
                SetUserInformation();
                CheckDayStarted();

                // Elapsed time starts counting from load, before any task is started.
                startTime = DateTime.Now;
                tmrUpdate.Start();

                SetTaskNotifier();
                SetToolTips();

                Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so any steps after the failing one in
                // this block are skipped.
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
            }
        }

        /// <summary>
        /// If the store already has a day row for today, the day is resumed by simulating a Start
        /// Day click. The sender is a plain object, so the Exit menu check in btnDayStart_Click
        /// does not apply.
        /// </summary>
        private void CheckDayStarted()
        {
            // The key is today's culture-formatted short date, the same format btnDayStart_Click
            // passes to AddDayTime.
            if (dataWrapper.HasDayStarted(DateTime.Now.ToShortDateString()))
            {
                btnDayStart_Click(new object(), new EventArgs());
            }
        }

        /// <summary>
        /// Each control gets its own ToolTip instance through SetToolTip.
        /// </summary>
        private void SetToolTips()
        {
            try
            {
                SetToolTip(cmbCategory, "Development, Design, Meeting, etc" + Environment.NewLine + "Please type if there are no records to select!");
                SetToolTip(cmbProject, "Account, Project, etc" + Environment.NewLine + "Please type if there are no records to select!");
                SetToolTip(txtAssignedBy, "Task Assignee." + Environment.NewLine + "Please type if there are no records to select!");
                SetToolTip(txtDescription, "Describe the task!");
                SetToolTip(txtSnoozeTime, "Time after which the system should ask you for task change." + Environment.NewLine + "Anything less than 30 mins.");
                SetToolTip(txtPopUpDisplay, "Time for which the system should show pop-up window" + Environment.NewLine + "Anything less than 10 sec.");
            }
            catch (Exception ex)
            {
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
            }
        }

        /// <summary>
        /// A new ToolTip object is created for each call, all with the same Help title and info
        /// icon.
        /// </summary>
        private void SetToolTip(Control ctrl, string text)
        {
            ToolTip t = new ToolTip();
            t.ToolTipTitle = "Help";
            t.ToolTipIcon = ToolTipIcon.Info;
            t.ShowAlways = true;
            t.UseAnimation = true;
            t.UseFading = true;

            t.SetToolTip(ctrl, text);
        }

        /// <summary>
        /// Builds the popup used by ShowPopUp. The same magenta color is passed with both skin
        /// bitmaps. The rectangles and the point are pixel positions on the skin for the title, the
        /// content and the close button.
        /// </summary>
        private void SetTaskNotifier()
        {
            try
            {
                #region Setting up Task Notifier
                taskNotifier = new TaskbarNotifier();
                taskNotifier.SetBackgroundBitmap(Properties.Resources.skin2, Color.FromArgb(255, 0, 255));
                taskNotifier.SetCloseBitmap(Properties.Resources.close2, Color.FromArgb(255, 0, 255), new Point(280, 57));
                taskNotifier.TitleRectangle = new Rectangle(150, 57, 125, 28);
                taskNotifier.ContentRectangle = new Rectangle(75, 92, 215, 55);
                // A content click opens task change, while a close click only hides the popup.
                taskNotifier.ContentClick += new EventHandler(taskNotifier_ContentClick);
                taskNotifier.CloseClick += new EventHandler(taskNotifier_CloseClick);
                taskNotifier.CloseClickable = true;
                taskNotifier.TitleClickable = false;
                taskNotifier.ContentClickable = true;
                taskNotifier.EnableSelectionRectangle = false;
                taskNotifier.KeepVisibleOnMousOver = true;
                taskNotifier.ReShowOnMouseOver = true;
                #endregion
            }
            catch (Exception ex)
            {
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
            }
        }

        /// <summary>
        /// Hiding does not restart tmrPopUp. A new popup cycle depends on tmrAutoSnooze firing or
        /// on Start being pressed again.
        /// </summary>
        private void taskNotifier_CloseClick(object sender, EventArgs e)
        {
            taskNotifier.Hide();
        }

        /// <summary>
        /// Hides the popup, then runs the same path as a tray double-click.
        /// </summary>
        private void taskNotifier_ContentClick(object sender, EventArgs e)
        {
            taskNotifier.Hide();
            ChangeTask(sender, e);
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            GC.Collect();
        }

        /// <summary>
        /// Fills the autocomplete lists for category, project and assignee from the store for the
        /// current user. It runs again after every saved task, so newly typed names become
        /// suggestions. A blank working-hours box defaults to "08", which Export uses as the
        /// utilization divisor.
        /// </summary>
        private void SetUserInformation()
        {
            try
            {
                if (txtHours.Text == string.Empty)
                {
                    txtHours.Text = "08";
                }

                #region Adding Data to Auto Complete
                _loggedInUser = Environment.UserName;
                lblUser.Text = _loggedInUser;

                // Kept in the cats field. The local lists for projects and assignees are used only
                // inside this call.
                cats = dataWrapper.GetCategories(_loggedInUser);
                List<M_Project> projs = dataWrapper.GetProjects(_loggedInUser);
                List<string> assignees = dataWrapper.GetAssignees(_loggedInUser);

                AutoCompleteStringCollection cat = new AutoCompleteStringCollection();
                for (int i = 0; i < cats.Count; i++)
                {
                    cat.Add(cats[i].CategoryName);
                }

                cmbCategory.AutoCompleteCustomSource = cat;
                cmbCategory.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                cmbCategory.AutoCompleteSource = AutoCompleteSource.CustomSource;
                // A user with no categories gets the default set. AddCategories ends by calling
                // this method again, which rebuilds the lists with the seeded names.
                if (cats.Count == 0)
                {
                    AddCategories();
                }

                AutoCompleteStringCollection proj = new AutoCompleteStringCollection();
                for (int i = 0; i < projs.Count; i++)
                {
                    proj.Add(projs[i].ProjectName);
                }

                cmbProject.AutoCompleteCustomSource = proj;
                cmbProject.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                cmbProject.AutoCompleteSource = AutoCompleteSource.CustomSource;

                AutoCompleteStringCollection assigne = new AutoCompleteStringCollection();
                for (int i = 0; i < assignees.Count; i++)
                {
                    assigne.Add(assignees[i]);
                }

                txtAssignedBy.AutoCompleteCustomSource = assigne;
                txtAssignedBy.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                txtAssignedBy.AutoCompleteSource = AutoCompleteSource.CustomSource;
                #endregion
            }
            catch (Exception ex)
            {
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
            }
        }

        /// <summary>
        /// Handler for the Start button. It marks the start of a task, locks the input fields so
        /// the running task's details can't change, arms the reminder and hides the window.
        /// </summary>
        private void StartTask(object sender, EventArgs e)
        {
            // Together with taskChanged, this lets tmrUpdate show elapsed time.
            taskSnoozed = true;
            tmrPopUp.Start();

            #region Setting up the controls for new task
            startTime = DateTime.Now;
            // Both times are set to the same instant here; ChangeTask later overwrites stopTime
            // with the real end.
            stopTime = DateTime.Now;
            txtDescription.Enabled = false;
            cmbProject.Enabled = false;
            cmbCategory.Enabled = false;
            txtAssignedBy.Enabled = false;
            btnSnooze.Enabled = false;
            // Clearing this resumes the elapsed-time display, which ChangeTask froze.
            taskChanged = false;
            this.ShowInTaskbar = true;
            // The form stays hidden until ChangeTask or a direct Show brings it back.
            this.Hide();
            #endregion
        }

        /// <summary>
        /// Keeps the Start button and the elapsed-time label in sync on every tick.
        /// </summary>
        private void tmrUpdate_Tick(object sender, EventArgs e)
        {
            #region Setting & Updating Info for user
            // Description, category and project must all be non-blank; "Assigned by" is optional.
            // cmbProject.Enabled is false while a task runs, which keeps Start disabled until
            // ChangeTask unlocks the fields.
            if (txtDescription.Text.Trim() != string.Empty && cmbCategory.Text.Trim() != string.Empty && cmbProject.Text.Trim() != string.Empty && txtDescription.Text.Trim().Length != 0 && cmbProject.Enabled)
            {
                btnSnooze.Enabled = true;
            }
            else
            {
                btnSnooze.Enabled = false;
            }

            // Shows the TimeSpan text of the time since startTime; 12 min 30 s shows as "00:12:30"
            // followed by fractional seconds.
            if (taskSnoozed && !taskChanged)
            {
                lblTimeSince.Text = DateTime.Now.Subtract(startTime).ToString();
            } 
            #endregion
        }

        /// <summary>
        /// Closes the running task if all three required fields are filled: stores it from
        /// startTime to now, clears the description, refreshes suggestions, adds the duration to
        /// timeUtilized, unlocks the fields and shows the form. For a task from 9:00 to 9:45,
        /// 2,700,000 ms are added. If any field is blank, the form is only shown.
        /// </summary>
        private void ChangeTask(object sender, EventArgs e)
        {
            try
            {
                if (cmbCategory.Text.Trim().Length != 0 && txtDescription.Text.Trim().Length != 0 && cmbProject.Text.Trim().Length != 0)
                {
                    stopTime = DateTime.Now;

                    // Project and category are trimmed, but description and assignee are stored as
                    // typed.
                    dataWrapper.AddTask(_loggedInUser, cmbProject.Text.Trim(), cmbCategory.Text.Trim(), txtDescription.Text, txtAssignedBy.Text, startTime, stopTime);

                    txtDescription.Text = string.Empty;
                    SetUserInformation();

                    // Each closed task adds its milliseconds to the day's utilised time. A task
                    // saved without Start pressed runs from the end of this one.
                    timeUtilized += stopTime.Subtract(startTime).TotalMilliseconds;
                    startTime = stopTime;

                    txtDescription.Enabled = true;
                    cmbProject.Enabled = true;
                    cmbCategory.Enabled = true;
                    txtAssignedBy.Enabled = true;
                    cmbProject.Focus();
                    taskChanged = true;

                    // Brings the task panel and window back so the next task can be entered.
                    grpFullScreen.Visible = true;
                    this.ShowInTaskbar = true;
                    this.FormBorderStyle = FormBorderStyle.FixedSingle;
                    this.Visible = true;

                    // Both reminder timers stop, so no popup appears until Start is pressed again.
                    tmrPopUp.Stop();
                    tmrAutoSnooze.Stop();
                }
                else
                {
                    Show();
                }
            }
            catch (Exception ex)
            {
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
            }
        }

        /// <summary>
        /// The timer stops itself first so popups don't stack while one is showing. The display
        /// work goes through a new thread that marshals straight back to the UI thread.
        /// </summary>
        private void tmrPopUp_Tick(object sender, EventArgs e)
        {
            tmrPopUp.Stop();
            thr = new Thread(new ThreadStart(ShowPopUp));
            thr.Start();
        }

        /// <summary>
        /// When called on the worker thread, Invoke re-runs this method on the UI thread and the
        /// worker returns. On the UI thread, the popup shows the current description, with the
        /// auto-snooze interval passed as its visible time.
        /// </summary>
        private void ShowPopUp()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ShowPopUp));
                return;
            }

            taskNotifier.Show(Application.ProductName, "Current Task: " + txtDescription.Text.Trim() + Environment.NewLine + "Click to change..", 500, tmrAutoSnooze.Interval, 500);
            // Starting this timer here ties the popup's lifetime to the auto-snooze tick.
            tmrAutoSnooze.Start();
            thr.Abort();
        }

        /// <summary>
        /// Hides the form and re-arms the reminder without closing the running task.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            Visible = false;
            tmrPopUp.Start();
        }

        /// <summary>
        /// Runs when the popup was not clicked within PopupDuration seconds. The current task keeps
        /// running, and the next reminder comes PopupAfterMins later.
        /// </summary>
        private void tmrAutoSnooze_Tick(object sender, EventArgs e)
        {
            this.Visible = false;
            tmrAutoSnooze.Stop();
            tmrPopUp.Start();
        }

        /// <summary>
        /// The tray icon gives the same way into ChangeTask as a popup click.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            taskNotifier.Hide();
            ChangeTask(sender, new EventArgs());
        }

        /// <summary>
        /// Routes through btnDayStart_Click with the menu item as sender. If no day is running,
        /// that call returns at once; otherwise it ends the day, storing the open task and the day
        /// row, before the form closes.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                btnDayStart_Click(sender, e);
                this.Close();
            }
            catch (Exception ex)
            {
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
            }
        }

        /// <summary>
        /// Reads every task and day row for the user. With no tasks, only an error is shown; with
        /// tasks but no day rows, Export writes only the task sheets.
        /// </summary>
        private void extractReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<S_Work> selectedItems = dataWrapper.GetMyReport(_loggedInUser);
            List<S_DayTime> timeUsedInDay = dataWrapper.GetTimeUsedReport(_loggedInUser);

            if (selectedItems.Count > 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.AddExtension = false;
                sfd.Filter = "Excel File (.xls)|*.xls";
                sfd.DefaultExt = "xlsx";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Any file already at the chosen path is deleted before the workbook is
                        // written there.
                        if (File.Exists(sfd.FileName))
                        {
                            File.Delete(sfd.FileName);
                        }

                        Export(timeUsedInDay, selectedItems, Excel.XlFileFormat.xlWorkbookNormal, sfd.FileName);
                        MessageBox.Show(null, "Data Successfully successfully exported!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        // An export failure is shown to the user as well as logged.
                        MessageBox.Show(null, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
                    }
                }
            }
            else
            {
                MessageBox.Show(null, "No records to extract report!", "myTracker", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Builds the report through Excel interop. The new workbook's sheet 1 gets task details
        /// and sheet 2 the task pivot and charts. When day rows exist, sheet 3 gets the day report
        /// and a new sheet inserted after it gets the day pivot. Sheets 2 and 3 come from the new
        /// workbook's own sheets rather than being added.
        /// </summary>
        private void Export(List<S_DayTime> timeUsedInDay, List<S_Work> selectedItems, Excel.XlFileFormat format, string fileName)
        {
            object oMissing = Missing.Value;

            // Row cursor shared by the header, the data rows and the footer of the details block.
            int i = 0;

            #region Declarations
            Excel.Application excelApp = null;
            Excel.Workbooks workbooks = null;
            Excel._Workbook workbook = null;

            Excel.Sheets sheets = null;
            Excel._Worksheet worksheet = null;

            int j = 0;

            Excel.Range range = null;
            #endregion

            #region Initializing All Values & Intializing Excel Instance
            try
            {
                // If Excel can't be started, the error is logged and rethrown, so the caller's
                // message box reports it.
                excelApp = new Excel.ApplicationClass();
            }
            catch (Exception ex)
            {
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
                throw;
            }

            workbooks = excelApp.Workbooks;
            workbook = workbooks.Add(Missing.Value);

            sheets = workbook.Worksheets;
            #endregion

            try
            {
                #region Main Data For Export
                worksheet = (Excel._Worksheet)sheets.get_Item(1);
                worksheet.Name = "myTracker-Task Details";

                //Global Setting
                range = worksheet.get_Range("A1", Missing.Value);
                //default size for resizing
                range = range.get_Resize((selectedItems.Count + 2), 11);

                worksheet.get_Range("A1", "Z1").Font.Bold = true;

                // The array has the same shape as the range, so set_Value writes the whole block
                // in one interop call.
                object[,] values = new object[selectedItems.Count + 2, 11];
                j = 0;

                values[i, j++] = "WorkID";
                values[i, j++] = "Project";
                values[i, j++] = "Category";
                values[i, j++] = "Start Time";
                values[i, j++] = "End Time";
                values[i, j++] = "Description";
                values[i, j++] = "Assigned By";
                values[i, j++] = "Time Taken";
                values[i, j++] = "Time Taken(mSec)";

                i++;

                //Inserting Data
                foreach (S_Work item in selectedItems)
                {
                    j = 0;

                    values[i, j++] = item.WorkID.ToString();
                    values[i, j++] = item.M_Project.ProjectName;
                    values[i, j++] = item.M_Category.CategoryName;
                    // Both times are read through Value, so each stored task must have a start and
                    // an end time.
                    values[i, j++] = item.StartTime.Value.ToString();
                    values[i, j++] = item.EndTime.Value.ToString();
                    values[i, j++] = item.Description;
                    values[i, j++] = item.AssignedBy;

                    // The same duration is written twice: as TimeSpan text for reading, and as
                    // total milliseconds for the pivot to sum. A 45-minute task gives "00:45:00"
                    // and 2,700,000.
                    values[i, j++] = item.EndTime.Value.Subtract(item.StartTime.Value).ToString();
                    values[i, j++] = item.EndTime.Value.Subtract(item.StartTime.Value).TotalMilliseconds;

                    i++;
                }

                //Adding footer
                values[i, 0] = "This report is generated using myTracker. For more information, visit www.tracker-home.example";

                // Writes the header, all rows and the footer in one step.
                range.set_Value(Missing.Value, values);

                #endregion

                #region Pivot for Task
                Excel._Worksheet srcWorksheet = worksheet;
                worksheet = (Excel._Worksheet)sheets.get_Item(2);
                range = worksheet.get_Range("A1", Missing.Value);
                worksheet.Name = "myTracker-Task Summary";

                #region Pivot Table
                // The source R1C1:R(count+1)C9 covers the header and the task rows but leaves out
                // the footer row. For 5 tasks it is R1C1:R6C9. The quoted sheet name must match
                // the name set on the details sheet.
                Excel.PivotTable taskPivot = srcWorksheet.PivotTableWizard(Excel.XlPivotTableSourceType.xlDatabase, "'myTracker-Task Details'!R1C1:R" + Convert.ToString(selectedItems.Count + 1) + "C9", range, "myTracker1", false, false, true, false, oMissing, oMissing, false, false, Excel.XlOrder.xlDownThenOver, oMissing, oMissing, oMissing);

                Excel.PivotField categoryField = (Excel.PivotField)taskPivot.PivotFields("Category");
                categoryField.Orientation = Excel.XlPivotFieldOrientation.xlRowField;
                categoryField.Position = 1;

                Excel.PivotField projectField = (Excel.PivotField)taskPivot.PivotFields("Project");
                projectField.Orientation = Excel.XlPivotFieldOrientation.xlRowField;
                projectField.Position = 2;

                Excel.PivotField assignedByField = (Excel.PivotField)taskPivot.PivotFields("Assigned By");
                assignedByField.Orientation = Excel.XlPivotFieldOrientation.xlRowField;
                assignedByField.Position = 1;

                // Sums task milliseconds per row group; the field is then shown as a percentage of
                // the grand total.
                taskPivot.AddDataField(taskPivot.PivotFields("Time Taken(mSec)"), "TIME TOTALS", Excel.XlConsolidationFunction.xlSum);

                Excel.PivotField timeTotalsField = (Excel.PivotField)taskPivot.PivotFields("TIME TOTALS");
                timeTotalsField.Caption = "Time (%)";
                timeTotalsField.Calculation = Excel.XlPivotFieldCalculation.xlPercentOfTotal;
                timeTotalsField.NumberFormat = "0.00%";

                // A count over the same column gives the number of tasks in each group.
                taskPivot.AddDataField(taskPivot.PivotFields("Time Taken(mSec)"), "Occurences", Excel.XlConsolidationFunction.xlCount);

                //Adding chart
                Excel.Shape newShape = worksheet.Shapes.AddChart(Excel.XlChartType.xl3DPie, "300", "1", "400", "200");
                // The pie is placed at left 300, top 1, 400 by 200 points. The bar chart below
                // starts at top 210, so the two don't overlap (1 + 200 < 210).
                newShape.Chart.ApplyDataLabels(Excel.XlDataLabelsType.xlDataLabelsShowValue, false, false, false, false, false, true, false, false, false);
                newShape.Chart.ChartTitle.Text = "Task Distribution(%)";

                newShape = worksheet.Shapes.AddChart(Excel.XlChartType.xlBarClustered, "300", "210", "400", "200");
                newShape.Chart.ApplyDataLabels(Excel.XlDataLabelsType.xlDataLabelsShowValue, false, false, false, false, false, true, false, false, false);
                newShape.Chart.ChartTitle.Text = "Task Distribution(pattern)";

                // Data fields are laid out as columns, side by side.
                taskPivot.DataPivotField.Orientation = Excel.XlPivotFieldOrientation.xlColumnField;
                taskPivot.DataPivotField.Position = 1;

                #endregion

                //Remove sub-totals

                for (int w = 1; w < 13; w++)
                {
                    // Turns off each of the 12 subtotal kinds on the category and assignee fields.
                    categoryField.set_Subtotals(w, false);
                    assignedByField.set_Subtotals(w, false);
                }

                taskPivot.ColumnGrand = true;
                taskPivot.RowGrand = true;

                worksheet.Cells.EntireColumn.AutoFit();

                #endregion

                #region Day Wise Data
                // Both day sheets are skipped when there are no day rows.
                if (timeUsedInDay.Count != 0)
                {
                    worksheet = (Excel._Worksheet)sheets.get_Item(3);
                    range = worksheet.get_Range("A1", Missing.Value);
                    worksheet.Name = "myTracker-Day Wise Report";

                    //Global Setting
                    range = range.get_Resize((timeUsedInDay.Count + 2), 8);

                    // Bolds the header row of the day report.
                    worksheet.get_Range("A1", "Z1").Font.Bold = true;

                    // The array is reused with the day shape, count+2 rows by 8 columns, matching
                    // the resized range.
                    values = new object[timeUsedInDay.Count + 2, 8];

                    i = 0;
                    j = 0;

                    values[i, j++] = "Date";
                    values[i, j++] = "Start Time";
                    values[i, j++] = "End Time";
                    values[i, j++] = "Day Time(hours)";
                    values[i, j++] = "Time Utilized(hours)";
                    values[i, j++] = "Task vs Day(%)";
                    values[i, j++] = "Utilization(%/8 hours)";
                    values[i, j++] = "Utilization";

                    i++;

                    // 3,600,000 milliseconds make an hour. A stored 27,000,000 ms shows as
                    // 7.5 hours.
                    double millisecondsPerHour = 3600 * 1000;

                    // Working hours from the settings box are the utilization divisor;
                    // SetUserInformation fills "08" when the box is blank.
                    int hrs = int.Parse(txtHours.Text); 

                    foreach (S_DayTime item in timeUsedInDay)
                    {
                        j = 0;

                        values[i, j++] = item.Day;
                        values[i, j++] = item.StartTime.ToShortTimeString();
                        values[i, j++] = item.EndTime.ToShortTimeString();

                        // Stored day length and time spent on tasks, converted from milliseconds
                        // to hours.
                        values[i, j++] = item.TimeTaken / millisecondsPerHour;
                        values[i, j++] = item.TimeUtilized / millisecondsPerHour;

                        // Share of time in office spent on tasks: 7.5 h of tasks in a 9 h day
                        // gives 83.3.
                        values[i, j++] = item.TimeUtilized * 100.0 / item.TimeTaken;

                        // Task time as a percentage of the working hours. 27,000,000 ms with 8
                        // hours gives 2,700,000,000 / 28,800,000 = 93.75.
                        double utilization = (item.TimeUtilized * 100.0 / (millisecondsPerHour * hrs));
                        values[i, j++] = utilization;

                        //search for utilization
                        if (utilization <= 50)
                        {
                            // The bands are 50 or below LOW, above 50 up to 75 MEDIUM, and above
                            // 75 HIGH; 93.75 is HIGH and 60 is MEDIUM.
                            values[i, j++] = "LOW";
                        }
                        else if (utilization > 50 && utilization <= 75)
                        {
                            values[i, j++] = "MEDIUM";
                        }
                        else
                        {
                            values[i, j++] = "HIGH";
                        }

                        i++;
                    }

                    range.set_Value(Missing.Value, values);

                    #region Pivot for Day Wise Report

                    #region Pivot Table
                    srcWorksheet = worksheet;
                    // Adds one worksheet placed after the day report sheet to hold the day pivot.
                    worksheet = (Excel._Worksheet)sheets.Add(oMissing, srcWorksheet, 1, Excel.XlSheetType.xlWorksheet);
                    worksheet.Name = "myTracker-Day Wise Summary";

                    range = worksheet.get_Range("A1", Missing.Value);

                    // A failure in the day pivot or its chart is logged only, so the workbook is
                    // still saved.
                    try
                    {
                        // This source covers the header and one row per day, rows 1 through
                        // count+1, and all eight columns of the block written above. The sheet
                        // name in the string must match the name set on the report sheet.
                        Excel.PivotTable dayPivot = srcWorksheet.PivotTableWizard(Excel.XlPivotTableSourceType.xlDatabase, "'myTracker-Day Wise Report'!R1C1:R" + Convert.ToString(timeUsedInDay.Count + 1) + "C8", range, "DayWisePivot", false, false, true, false, oMissing, oMissing, false, false, Excel.XlOrder.xlDownThenOver, oMissing, oMissing, oMissing);

                        Excel.PivotField dateField = (Excel.PivotField)dayPivot.PivotFields("Date");
                        dateField.Orientation = Excel.XlPivotFieldOrientation.xlRowField;
                        dateField.Position = 1;

                        // For each date, three sums: hours in office, hours on tasks and the
                        // utilization percentage.
                        dayPivot.AddDataField(dayPivot.PivotFields("Day Time(hours)"), "Time in office", Excel.XlConsolidationFunction.xlSum);

                        dayPivot.AddDataField(dayPivot.PivotFields("Time Utilized(hours)"), "Time on Tasks", Excel.XlConsolidationFunction.xlSum);

                        dayPivot.AddDataField(dayPivot.PivotFields("Utilization(%/8 hours)"), "Utilization (%)", Excel.XlConsolidationFunction.xlSum);

                        dayPivot.DataPivotField.Orientation = Excel.XlPivotFieldOrientation.xlColumnField;
                        dayPivot.DataPivotField.Position = 1;

                        //Adding chart
                        newShape = worksheet.Shapes.AddChart(Excel.XlChartType.xlBarClustered, "300", "1", "400", "200");
                        // A single bar chart at top 1 beside the day pivot.
                        newShape.Chart.ChartTitle.Text = "Utilization Pattern";

                        dayPivot.ColumnGrand = true;
                        dayPivot.RowGrand = true;
                    }
                    catch (Exception ex)
                    {
                        CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
                    }
                    #endregion

                    worksheet.Cells.EntireColumn.AutoFit();
                    #endregion

                } 
                #endregion

                // Saves the workbook in OpenXML format to the chosen path.
                worksheet.SaveAs(fileName, Excel.XlFileFormat.xlOpenXMLWorkbook, null, null, null, null, null, null, null, null);
            }
            catch (Exception)
            {
                // Rethrows unchanged. The finally block still closes the workbook and quits Excel
                // first.
                throw;

            }
            finally
            {
                // Closes without saving again, drops the interop references and quits Excel so no
                // Excel process is left running from this export.
                workbook.Close(false, null, null);
                workbooks = null;
                workbook = null;
                sheets = null;
                worksheet = null;
                range = null;
                if (excelApp != null)
                {
                    ((Excel._Application)excelApp).Quit();
                    excelApp = null;
                }
            }
        }

        /// <summary>
        /// Handles a menu item that InitializeComponent sets invisible. On OK it keeps the dialog's
        /// two dates and runs the normal extract.
        /// </summary>
        private void filterExtractToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmFilter f = new frmFilter();
            if (f.ShowDialog() == DialogResult.OK)
            {
                filterFROM = f.dtpFROM.Value;
                filterTO = f.dtpTO.Value;
                extractReportToolStripMenuItem_Click(sender, e);
            }

        }

        /// <summary>
        /// Each setting is read inside its own try with an empty catch. A missing key gives a null
        /// element, which throws inside the try, as does an unparsable value; either way Settings
        /// keeps its current value. The chosen values are then shown in the boxes and turned into
        /// timer intervals.
        /// </summary>
        private void ReadConfig()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            try
            {
                KeyValueConfigurationElement element = config.AppSettings.Settings["PopupAfterMins"];
                double popupAfterMins = double.Parse(element.Value);
                // A zero would leave the timer below 1 ms, so the last value stays.
                if (popupAfterMins > 0)
                {
                    Settings.PopupAfterMins = popupAfterMins;
                }
            }
            catch { }

            try
            {
                KeyValueConfigurationElement element = config.AppSettings.Settings["PopupDuration"];
                int popupDuration = int.Parse(element.Value);
                if (popupDuration > 0)
                {
                    Settings.PopupDuration = popupDuration;
                }
            }
            catch { }

            try
            {
                KeyValueConfigurationElement element = config.AppSettings.Settings["ServerName"];
                // The value "." in the config selects the local store.
                if (element.Value == ".")
                {
                    dataWrapper = new DataWrapper("LOCAL");
                }
                else
                {
                    dataWrapper = new DataWrapper(element.Value);
                }
            }
            catch { }

            txtSnoozeTime.Text = Settings.PopupAfterMins.ToString();
            txtPopUpDisplay.Text = Settings.PopupDuration.ToString();

            // Minutes to milliseconds, truncated to an int: 15 gives 900,000 and 0.5 gives 30,000.
            tmrPopUp.Interval = (int)(Settings.PopupAfterMins * 60 * 1000);
            // Seconds to milliseconds: 10 gives 10,000.
            tmrAutoSnooze.Interval = Settings.PopupDuration * 1000;

            // Pads a single digit for the two-digit "00" mask, so 5 shows as "05".
            if (txtPopUpDisplay.Text.Length == 1)
            {
                txtPopUpDisplay.Text = "0" + txtPopUpDisplay.Text;
            }

            if (txtSnoozeTime.Text.Length == 1)
            {
                txtSnoozeTime.Text = "0" + txtSnoozeTime.Text;
            }
        }

        /// <summary>
        /// Pads both boxes, writes them into the exe configuration, saves it and refreshes
        /// appSettings so that ReadConfig's fresh open sees the new values. ReadConfig then applies
        /// them to the timers.
        /// </summary>
        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            if (txtPopUpDisplay.Text.Length == 1)
            {
                txtPopUpDisplay.Text = "0" + txtPopUpDisplay.Text;
            }

            if (txtSnoozeTime.Text.Length == 1)
            {
                txtSnoozeTime.Text = "0" + txtSnoozeTime.Text;
            }

            Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);

            try
            {
                KeyValueConfigurationElement element = config.AppSettings.Settings["PopupAfterMins"];
                element.Value = txtSnoozeTime.Text;

            }
            catch { }

            try
            {
                KeyValueConfigurationElement element = config.AppSettings.Settings["PopupDuration"];
                element.Value = txtPopUpDisplay.Text;
            }
            catch { }

            // Only changed settings are written back to the config file.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");

            ReadConfig();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAboutBox f = new frmAboutBox();
            f.ShowDialog();
        }

        /// <summary>
        /// Asks for confirmation first; only Yes deletes all of the current user's records.
        /// </summary>
        private void btnClean_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(null, "Are you sure you want to delete all records?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                dataWrapper.CleanAllReports(_loggedInUser);
                MessageBox.Show(null, "All records deleted successfully!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Seeds a fixed list of default categories for the current user, then reloads the
        /// autocomplete lists so they appear at once.
        /// </summary>
        private void AddCategories()
        {
            dataWrapper.CheckEnterCategory("Development", _loggedInUser);
            dataWrapper.CheckEnterCategory("Demo", _loggedInUser);
            dataWrapper.CheckEnterCategory("Design", _loggedInUser);
            dataWrapper.CheckEnterCategory("Review", _loggedInUser);
            dataWrapper.CheckEnterCategory("Research", _loggedInUser);
            dataWrapper.CheckEnterCategory("Bug Fixing", _loggedInUser);
            dataWrapper.CheckEnterCategory("Estimations", _loggedInUser);
            dataWrapper.CheckEnterCategory("Documentation", _loggedInUser);
            dataWrapper.CheckEnterCategory("Recruitment", _loggedInUser);
            dataWrapper.CheckEnterCategory("Exit Interview", _loggedInUser);
            dataWrapper.CheckEnterCategory("Event Management", _loggedInUser);
            dataWrapper.CheckEnterCategory("Reporting", _loggedInUser);
            dataWrapper.CheckEnterCategory("Leisure", _loggedInUser);
            dataWrapper.CheckEnterCategory("Org. Initiative", _loggedInUser);
            dataWrapper.CheckEnterCategory("Meeting", _loggedInUser);
            dataWrapper.CheckEnterCategory("Training", _loggedInUser);
            dataWrapper.CheckEnterCategory("Misc", _loggedInUser);
            dataWrapper.CheckEnterCategory("Smoke", _loggedInUser);
            dataWrapper.CheckEnterCategory("Testing", _loggedInUser);
            dataWrapper.CheckEnterCategory("Project Management", _loggedInUser);
            dataWrapper.CheckEnterCategory("Conference", _loggedInUser);

            SetUserInformation();
        }

        private void cmbCategory_Enter(object sender, EventArgs e)
        {

        }

        #region Methods, List Handles
        /// <summary>
        /// Start of the running task. LoadUI and StartTask reset it, and ChangeTask moves it to the
        /// previous task's end.
        /// </summary>
        private DateTime startTime;
        private DateTime stopTime;

        /// <summary>
        /// Date range chosen in the filter dialog.
        /// </summary>
        private DateTime filterFROM;
        private DateTime filterTO;

        /// <summary>
        /// Categories last loaded for the user; its Count decides whether defaults are seeded.
        /// </summary>
        private List<M_Category> cats;
        #endregion

        /// <summary>
        /// Set by ChangeTask and cleared by StartTask; while set, the elapsed-time label stays
        /// frozen.
        /// </summary>
        private bool taskChanged;
        /// <summary>
        /// Set by StartTask; the elapsed-time label updates only once this is true.
        /// </summary>
        private bool taskSnoozed;
        /// <summary>
        /// Flipped at the end of every btnDayStart_Click that doesn't return early; the Exit path
        /// checks it.
        /// </summary>
        private bool DayStarted;
        private Label label9;
        private LinkLabel lnkWeb;
        private MaskedTextBox txtHours;
        private Button btnValidateServer;
        private TextBox txtServerName;
        private RadioButton rdbServer;
        private RadioButton rdbStandAlone;
        private MenuStrip menuStrip1;
        private Label label13;
        /// <summary>
        /// Worker thread that only hands ShowPopUp to the UI thread.
        /// </summary>
        private Thread thr;
        /// <summary>
        /// Task milliseconds added up since the day started; it is stored with the day row and then
        /// zeroed.
        /// </summary>
        private double timeUtilized;

        /// <summary>
        /// Toggles the working day. Starting records dayStart and shrinks the button to the right
        /// edge, revealing the task panel it covers at full size. Ending restores the full-size
        /// button, closes the open task, stores the day row and clears the total. The Exit menu
        /// item also calls this handler.
        /// </summary>
        private void btnDayStart_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem t = (ToolStripMenuItem)sender;
                // The match includes the mnemonic ampersand, so the menu text and this literal
                // must change together.
                if (t.Text == "E&xit" && DayStarted == false)
                {
                    return;
                }
            }

            if (DayStarted == false)
            {
                dayStart = DateTime.Now;
                btnDayStart.Text = "End &Day";
                // At full size (947 wide at x 12) the button hides grpFullScreen; at 221 wide from
                // x 738 it sits to the right of that 720-wide panel.
                btnDayStart.Location = new Point(738, 39);
                btnDayStart.Size = new Size(221, 230);
            }
            else
            {
                btnDayStart.Text = "Start &Day";
                btnDayStart.Location = new Point(12, 39);
                btnDayStart.Size = new Size(947, 230);
                dayEnd = DateTime.Now;

                // ChangeTask first closes the open task, so the day row's timeUtilized includes
                // it. The total is then zeroed for the next day.
                ChangeTask(sender, e);
                // The row is keyed by dayStart's short date, so a day that crosses midnight is
                // stored under its start date.
                dataWrapper.AddDayTime(_loggedInUser, dayStart.ToShortDateString(), dayStart, dayEnd, timeUtilized);
                timeUtilized = 0;
            }

            DayStarted = !DayStarted;
        }

        /// <summary>
        /// Selecting Server only shows a notice; it does not change the store.
        /// </summary>
        private void rdbServer_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbServer.Checked)
            {
                MessageBox.Show("This feature is under construction", Application.ProductName);
            }
        }

        private void btnValidateServer_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// An empty name means stand-alone mode, stored as "."; any other name must pass
        /// CheckIfServerExists. On success the name is saved and LoadUI rebuilds everything from
        /// the config. On failure the server box is cleared and disabled, and Stand Alone is
        /// checked; when that changes the selection, it calls back into this method with an empty
        /// name.
        /// </summary>
        private void ChangeConfig(string serverName)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            // dataWrapper is replaced before the server check, so the new wrapper stays even when
            // the check fails.
            // An empty server name is the local store, which needs no server check.
            dataWrapper = new DataWrapper(serverName == string.Empty ? "LOCAL" : serverName);

            // Short-circuit evaluation means stand-alone mode never runs the server check.
            if (serverName == string.Empty || dataWrapper.CheckIfServerExists())
            {
                if (serverName != string.Empty)
                {
                    try
                    {
                        KeyValueConfigurationElement element = config.AppSettings.Settings["ServerName"];
                        element.Value = serverName;
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        KeyValueConfigurationElement element = config.AppSettings.Settings["ServerName"];
                        element.Value = ".";
                    }
                    catch { }
                }

                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                // LoadUI rereads the saved server name, so it runs only after the save.
                LoadUI();
            }
            else
            {
                MessageBox.Show("Incorrect Server Name. Please check whether this is within the network or not!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                txtServerName.Text = string.Empty;
                txtServerName.Enabled = false;

                rdbStandAlone.Checked = true;
            }
        }

        /// <summary>
        /// InitializeComponent sets Checked before attaching this handler, so it doesn't fire at
        /// startup; it runs only when the user switches back to Stand Alone or ChangeConfig resets
        /// it.
        /// </summary>
        private void rdbStandAlone_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbStandAlone.Checked)
            {
                ChangeConfig(string.Empty);
            }
        }

        /// <summary>
        /// Passes a web address string to Process.Start, which hands it to the shell to open.
        /// </summary>
        private void lnkWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("www.tracker-home.example/mytracker");
        }

        #region Dispose

        /// <summary>
        /// Disposes resources used by this form.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases components, which holds the timers and the tray icon, before the base Form
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Designer layout. btnDayStart is added to Controls before grpFullScreen, so it sits in
        /// front and covers the task panel until a day starts. The 5000 and 10000 timer intervals
        /// set here are overwritten by ReadConfig. rdbStandAlone gets Checked before its handler is
        /// attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(myTracker));
            this.label1 = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbCategory = new System.Windows.Forms.ComboBox();
            this.txtAssignedBy = new System.Windows.Forms.ComboBox();
            this.cmbProject = new System.Windows.Forms.ComboBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnSnooze = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblTimeSince = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tmrUpdate = new System.Windows.Forms.Timer(this.components);
            this.tmrPopUp = new System.Windows.Forms.Timer(this.components);
            this.grpFullScreen = new System.Windows.Forms.GroupBox();
            this.tmrAutoSnooze = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.extractReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterExtractToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtSnoozeTime = new System.Windows.Forms.MaskedTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lnkWeb = new System.Windows.Forms.LinkLabel();
            this.btnValidateServer = new System.Windows.Forms.Button();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.rdbServer = new System.Windows.Forms.RadioButton();
            this.rdbStandAlone = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.btnClean = new System.Windows.Forms.Button();
            this.btnSaveConfig = new System.Windows.Forms.Button();
            this.txtHours = new System.Windows.Forms.MaskedTextBox();
            this.txtPopUpDisplay = new System.Windows.Forms.MaskedTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnDayStart = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpFullScreen.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Logged In:";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(112, 36);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(38, 13);
            this.lblUser.TabIndex = 1;
            this.lblUser.Text = "NONE";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Description:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbCategory);
            this.groupBox1.Controls.Add(this.txtAssignedBy);
            this.groupBox1.Controls.Add(this.cmbProject);
            this.groupBox1.Controls.Add(this.txtDescription);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(13, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(581, 121);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // cmbCategory
            // 
            this.cmbCategory.FormattingEnabled = true;
            this.cmbCategory.Location = new System.Drawing.Point(450, 21);
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.Size = new System.Drawing.Size(121, 21);
            this.cmbCategory.TabIndex = 2;
            this.cmbCategory.Enter += new System.EventHandler(this.cmbCategory_Enter);
            // 
            // txtAssignedBy
            // 
            this.txtAssignedBy.FormattingEnabled = true;
            this.txtAssignedBy.Location = new System.Drawing.Point(115, 58);
            this.txtAssignedBy.Name = "txtAssignedBy";
            this.txtAssignedBy.Size = new System.Drawing.Size(222, 21);
            this.txtAssignedBy.TabIndex = 3;
            // 
            // cmbProject
            // 
            this.cmbProject.FormattingEnabled = true;
            this.cmbProject.Location = new System.Drawing.Point(115, 22);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(134, 21);
            this.cmbProject.TabIndex = 1;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(115, 94);
            this.txtDescription.MaxLength = 100;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(339, 20);
            this.txtDescription.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Assigned by:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Project";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(355, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Category:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(180, 29);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(28, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "mins";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(26, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(94, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Popup after every:";
            // 
            // btnSnooze
            // 
            this.btnSnooze.Enabled = false;
            this.btnSnooze.Location = new System.Drawing.Point(6, 13);
            this.btnSnooze.Name = "btnSnooze";
            this.btnSnooze.Size = new System.Drawing.Size(95, 101);
            this.btnSnooze.TabIndex = 5;
            this.btnSnooze.Text = "&Start";
            this.btnSnooze.UseVisualStyleBackColor = true;
            this.btnSnooze.Click += new System.EventHandler(this.StartTask);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSnooze);
            this.groupBox2.Location = new System.Drawing.Point(600, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(107, 121);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblTimeSince);
            this.groupBox3.Controls.Add(this.lblUser);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(8, 28);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(701, 61);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            // 
            // lblTimeSince
            // 
            this.lblTimeSince.AutoSize = true;
            this.lblTimeSince.Location = new System.Drawing.Point(498, 36);
            this.lblTimeSince.Name = "lblTimeSince";
            this.lblTimeSince.Size = new System.Drawing.Size(38, 13);
            this.lblTimeSince.TabIndex = 2;
            this.lblTimeSince.Text = "NONE";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(330, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(103, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Time since this task:";
            // 
            // tmrUpdate
            // 
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
            // 
            // tmrPopUp
            // 
            this.tmrPopUp.Interval = 5000;
            this.tmrPopUp.Tick += new System.EventHandler(this.tmrPopUp_Tick);
            // 
            // grpFullScreen
            // 
            this.grpFullScreen.Controls.Add(this.groupBox3);
            this.grpFullScreen.Controls.Add(this.groupBox2);
            this.grpFullScreen.Controls.Add(this.groupBox1);
            this.grpFullScreen.Location = new System.Drawing.Point(12, 39);
            this.grpFullScreen.Name = "grpFullScreen";
            this.grpFullScreen.Size = new System.Drawing.Size(720, 229);
            this.grpFullScreen.TabIndex = 7;
            this.grpFullScreen.TabStop = false;
            this.grpFullScreen.Text = "Task Details:";
            // 
            // tmrAutoSnooze
            // 
            this.tmrAutoSnooze.Interval = 10000;
            this.tmrAutoSnooze.Tick += new System.EventHandler(this.tmrAutoSnooze_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "myTracker is running... Click on this to change the task information.";
            this.notifyIcon1.BalloonTipTitle = "myTracker";
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "myTracker";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // extractReportToolStripMenuItem
            // 
            this.extractReportToolStripMenuItem.Name = "extractReportToolStripMenuItem";
            this.extractReportToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.extractReportToolStripMenuItem.Text = "&Extract";
            this.extractReportToolStripMenuItem.Click += new System.EventHandler(this.extractReportToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // filterExtractToolStripMenuItem
            // 
            this.filterExtractToolStripMenuItem.Name = "filterExtractToolStripMenuItem";
            this.filterExtractToolStripMenuItem.Size = new System.Drawing.Size(110, 20);
            this.filterExtractToolStripMenuItem.Text = "Extract SELEC&TED";
            this.filterExtractToolStripMenuItem.Visible = false;
            this.filterExtractToolStripMenuItem.Click += new System.EventHandler(this.filterExtractToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // txtSnoozeTime
            // 
            this.txtSnoozeTime.Location = new System.Drawing.Point(121, 26);
            this.txtSnoozeTime.Mask = "00";
            this.txtSnoozeTime.Name = "txtSnoozeTime";
            this.txtSnoozeTime.Size = new System.Drawing.Size(53, 20);
            this.txtSnoozeTime.TabIndex = 6;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lnkWeb);
            this.groupBox4.Controls.Add(this.btnValidateServer);
            this.groupBox4.Controls.Add(this.txtServerName);
            this.groupBox4.Controls.Add(this.rdbServer);
            this.groupBox4.Controls.Add(this.rdbStandAlone);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.btnClean);
            this.groupBox4.Controls.Add(this.btnSaveConfig);
            this.groupBox4.Controls.Add(this.txtHours);
            this.groupBox4.Controls.Add(this.txtPopUpDisplay);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.txtSnoozeTime);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Location = new System.Drawing.Point(12, 275);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(947, 101);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Settings:";
            // 
            // lnkWeb
            // 
            this.lnkWeb.AutoSize = true;
            this.lnkWeb.Location = new System.Drawing.Point(571, 81);
            this.lnkWeb.Name = "lnkWeb";
            this.lnkWeb.Size = new System.Drawing.Size(123, 13);
            this.lnkWeb.TabIndex = 20;
            this.lnkWeb.TabStop = true;
            this.lnkWeb.Text = "Made by Alex Sample";
            this.lnkWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWeb_LinkClicked);
            // 
            // btnValidateServer
            // 
            this.btnValidateServer.BackgroundImage = global::BeltaRa.MyTracker.Properties.Resources.refresh;
            this.btnValidateServer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnValidateServer.Enabled = false;
            this.btnValidateServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidateServer.Location = new System.Drawing.Point(669, 41);
            this.btnValidateServer.Name = "btnValidateServer";
            this.btnValidateServer.Size = new System.Drawing.Size(25, 27);
            this.btnValidateServer.TabIndex = 19;
            this.btnValidateServer.UseVisualStyleBackColor = true;
            this.btnValidateServer.Click += new System.EventHandler(this.btnValidateServer_Click);
            // 
            // txtServerName
            // 
            this.txtServerName.Enabled = false;
            this.txtServerName.Location = new System.Drawing.Point(529, 48);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.Size = new System.Drawing.Size(137, 20);
            this.txtServerName.TabIndex = 18;
            // 
            // rdbServer
            // 
            this.rdbServer.AutoSize = true;
            this.rdbServer.Location = new System.Drawing.Point(464, 51);
            this.rdbServer.Name = "rdbServer";
            this.rdbServer.Size = new System.Drawing.Size(59, 17);
            this.rdbServer.TabIndex = 17;
            this.rdbServer.TabStop = true;
            this.rdbServer.Text = "Ser&ver:";
            this.rdbServer.UseVisualStyleBackColor = true;
            this.rdbServer.CheckedChanged += new System.EventHandler(this.rdbServer_CheckedChanged);
            // 
            // rdbStandAlone
            // 
            this.rdbStandAlone.AutoSize = true;
            this.rdbStandAlone.Checked = true;
            this.rdbStandAlone.Location = new System.Drawing.Point(464, 27);
            this.rdbStandAlone.Name = "rdbStandAlone";
            this.rdbStandAlone.Size = new System.Drawing.Size(83, 17);
            this.rdbStandAlone.TabIndex = 16;
            this.rdbStandAlone.TabStop = true;
            this.rdbStandAlone.Text = "Stand Al&one";
            this.rdbStandAlone.UseVisualStyleBackColor = true;
            this.rdbStandAlone.CheckedChanged += new System.EventHandler(this.rdbStandAlone_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(386, 30);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "Operate As:";
            // 
            // btnClean
            // 
            this.btnClean.Location = new System.Drawing.Point(833, 20);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(108, 74);
            this.btnClean.TabIndex = 14;
            this.btnClean.Text = "&Clean my records.";
            this.btnClean.UseVisualStyleBackColor = true;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // btnSaveConfig
            // 
            this.btnSaveConfig.Location = new System.Drawing.Point(728, 20);
            this.btnSaveConfig.Name = "btnSaveConfig";
            this.btnSaveConfig.Size = new System.Drawing.Size(99, 74);
            this.btnSaveConfig.TabIndex = 8;
            this.btnSaveConfig.Text = "S&ave";
            this.btnSaveConfig.UseVisualStyleBackColor = true;
            this.btnSaveConfig.Click += new System.EventHandler(this.btnSaveConfig_Click);
            // 
            // txtHours
            // 
            this.txtHours.Location = new System.Drawing.Point(315, 61);
            this.txtHours.Mask = "00";
            this.txtHours.Name = "txtHours";
            this.txtHours.Size = new System.Drawing.Size(41, 20);
            this.txtHours.TabIndex = 7;
            // 
            // txtPopUpDisplay
            // 
            this.txtPopUpDisplay.Location = new System.Drawing.Point(121, 61);
            this.txtPopUpDisplay.Mask = "00";
            this.txtPopUpDisplay.Name = "txtPopUpDisplay";
            this.txtPopUpDisplay.Size = new System.Drawing.Size(53, 20);
            this.txtPopUpDisplay.TabIndex = 7;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(228, 64);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(81, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Working Hours:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(26, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "Popup display:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(180, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "secs";
            // 
            // btnDayStart
            // 
            this.btnDayStart.Location = new System.Drawing.Point(12, 39);
            this.btnDayStart.Name = "btnDayStart";
            this.btnDayStart.Size = new System.Drawing.Size(947, 230);
            this.btnDayStart.TabIndex = 13;
            this.btnDayStart.Text = "Start &Day";
            this.btnDayStart.UseVisualStyleBackColor = true;
            this.btnDayStart.Click += new System.EventHandler(this.btnDayStart_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(971, 24);
            this.menuStrip1.TabIndex = 14;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extractReportToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem});
            // 
            // myTracker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(971, 390);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.btnDayStart);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.grpFullScreen);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "myTracker";
            this.Text = "myTracker";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpFullScreen.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
