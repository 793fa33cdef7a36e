/*
 * A borderless top-most form that grows upward from the bottom edge of the primary screen's
 * working area, stays for a time, then shrinks away. One timer drives a state machine: Hidden to
 * Appearing to Visible to Disappearing and back to Hidden. The timer ticks every StepInterval
 * while the form is moving and once after stayInterval while it is Visible. Mouse handlers keep
 * hover flags that OnPaint, the cursor and OnMouseUp all read. Set the skin, close image and text
 * rectangles before calling Show, because Show takes its step sizes from the height of the skin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaRa.Controls
{
    /// <summary>
    /// A skinned, borderless pop-up that rises at the bottom right of the screen's working area,
    /// stays a while and sinks away again. Its title and content are drawn in the rectangles
    /// given, and clicks on the content or on the close button raise events.
    /// </summary>
    public class TaskbarNotifier : Form
    {
        /// <summary>
        /// Show and OnTimer move the form forward through these states, and the mouse handlers can
        /// move it back. Hide always returns it to Hidden.
        /// </summary>
        private enum TaskbarStates { Hidden, Appearing, Visible, Disappearing }

        // Milliseconds between two steps of rising or sinking.
        private const int StepInterval = 10;

        private readonly Timer timer = new Timer();
        private TaskbarStates taskbarState = TaskbarStates.Hidden;
        private Bitmap backgroundBitmap;
        private Bitmap closeBitmap;
        private Point closeBitmapLocation;
        private string titleText = string.Empty;
        private string contentText = string.Empty;
        /// <summary>
        /// Milliseconds the timer waits in Visible before the form starts to sink.
        /// </summary>
        private int stayInterval;
        /// <summary>
        /// The height the form grows to. It is the form's default Height until SetBackgroundBitmap
        /// replaces it with the height of the skin.
        /// </summary>
        private int fullHeight;
        /// <summary>
        /// Pixels added or removed per tick, worked out by Show from fullHeight and the requested
        /// durations.
        /// </summary>
        private int heightIncrement;
        private int heightDecrement;
        /// <summary>
        /// Set by OnMouseEnter and OnMouseMove and cleared by OnMouseLeave. The Visible state
        /// checks it before the form starts to disappear.
        /// </summary>
        private bool mouseOverPopup;
        private bool mouseOverClose;
        private bool mouseOverTitle;
        private bool mouseOverContent;

        public event EventHandler CloseClick;
        public event EventHandler ContentClick;

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            DoubleBuffered = true;
            fullHeight = Height;
            timer.Tick += new EventHandler(OnTimer);
        }

        public Rectangle TitleRectangle { get; set; }

        public Rectangle ContentRectangle { get; set; }

        public bool TitleClickable { get; set; }

        public bool ContentClickable { get; set; }

        public bool CloseClickable { get; set; }

        /// <summary>
        /// Draws a rectangle round clickable text while the mouse is over it.
        /// </summary>
        public bool EnableSelectionRectangle { get; set; }

        /// <summary>
        /// The pop-up does not start to disappear while the mouse is over it.
        /// </summary>
        public bool KeepVisibleOnMousOver { get; set; }

        /// <summary>
        /// The pop-up rises again when the mouse enters it while it disappears.
        /// </summary>
        public bool ReShowOnMouseOver { get; set; }

        /// <summary>
        /// Returning true lets the pop-up appear without taking focus from the window the user is
        /// working in.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// The skin: its size becomes the pop-up's, and the transparency colour is cut away.
        /// </summary>
        public void SetBackgroundBitmap(Image image, Color transparencyColor)
        {
            backgroundBitmap = new Bitmap(image);
            Size = backgroundBitmap.Size;
            fullHeight = backgroundBitmap.Height;
            // The region starts empty and gains one rectangle, one pixel high, for each run of
            // non-transparent pixels. For example, a row of pixels T T X X X T (T is transparent)
            // adds a rectangle at x=2, width 3, for that row.
            Region region = new Region(Rectangle.Empty);
            for (int y = 0; y < backgroundBitmap.Height; y++)
            {
                int x = 0;
                while (x < backgroundBitmap.Width)
                {
                    // Skips a run of transparent pixels. The next loop then takes the opaque run
                    // that follows.
                    while (x < backgroundBitmap.Width && backgroundBitmap.GetPixel(x, y).ToArgb() == transparencyColor.ToArgb())
                    {
                        x++;
                    }
                    int start = x;
                    while (x < backgroundBitmap.Width && backgroundBitmap.GetPixel(x, y).ToArgb() != transparencyColor.ToArgb())
                    {
                        x++;
                    }
                    // When a row ends in a transparent run, start equals the width and no
                    // zero-width rectangle is added.
                    if (x > start)
                    {
                        region.Union(new Rectangle(start, y, x - start, 1));
                    }
                }
            }
            // Outside the region the form is neither drawn nor clickable, so transparent parts of
            // the skin let clicks reach the windows beneath.
            Region = region;
        }

        /// <summary>
        /// The close button's image, with the transparency colour cut away, at its place on the
        /// skin.
        /// </summary>
        public void SetCloseBitmap(Image image, Color transparencyColor, Point position)
        {
            closeBitmap = new Bitmap(image);
            // Unlike the skin, the close image only gets transparent pixels when drawn. It does
            // not change the region.
            closeBitmap.MakeTransparent(transparencyColor);
            closeBitmapLocation = position;
        }

        /// <summary>
        /// Shows the pop-up: it rises over msToShow, stays msToStay and disappears over msToHide.
        /// Shown again while it is on screen, it takes the new text and stays anew.
        /// </summary>
        public void Show(string title, string content, int msToShow, int msToStay, int msToHide)
        {
            titleText = title;
            contentText = content;
            stayInterval = msToStay;
            // Works out the number of 10 ms steps, then pixels per step. For example, fullHeight
            // 100 and msToShow 500 give 50 steps of 2 px. Both Math.Max calls keep the step at
            // least 1 px, so a very short duration still moves the form instead of dividing by
            // zero.
            heightIncrement = Math.Max(1, fullHeight / Math.Max(1, msToShow / StepInterval));
            heightDecrement = Math.Max(1, fullHeight / Math.Max(1, msToHide / StepInterval));

            switch (taskbarState)
            {
                case TaskbarStates.Hidden:
                    // Places the form at the right edge with its top on the bottom edge and height
                    // 0. Each Appearing tick then grows it upward.
                    Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                    SetBounds(workingArea.Right - Width, workingArea.Bottom, Width, 0);
                    taskbarState = TaskbarStates.Appearing;
                    timer.Interval = StepInterval;
                    timer.Start();
                    base.Show();
                    break;
                // Restarts the timer so the full stay counts from this call.
                case TaskbarStates.Visible:
                    timer.Stop();
                    timer.Interval = stayInterval;
                    timer.Start();
                    break;
                // Turns it back while it sinks. The timer keeps running at StepInterval and the
                // form grows from its current height. In the Appearing state only the text and the
                // timings change.
                case TaskbarStates.Disappearing:
                    taskbarState = TaskbarStates.Appearing;
                    break;
            }
            Invalidate();
        }

        /// <summary>
        /// Takes the pop-up away at once.
        /// </summary>
        public new void Hide()
        {
            timer.Stop();
            taskbarState = TaskbarStates.Hidden;
            base.Hide();
        }

        /// <summary>
        /// Each tick makes one move that depends on the state. The last move of a phase also sets
        /// the interval for the next phase.
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            switch (taskbarState)
            {
                case TaskbarStates.Appearing:
                    // Math.Min makes the last step land exactly on fullHeight; for example, height
                    // 98 plus 3 gives 100. The top is set to the working area's bottom minus the
                    // new height, so the bottom edge stays fixed.
                    int grown = Math.Min(fullHeight, Height + heightIncrement);
                    SetBounds(Left, workingArea.Bottom - grown, Width, grown);
                    if (grown == fullHeight)
                    {
                        taskbarState = TaskbarStates.Visible;
                        timer.Interval = stayInterval;
                    }
                    break;
                case TaskbarStates.Visible:
                    // With KeepVisibleOnMousOver set and the mouse over the form, it stays Visible
                    // and checks again after another stayInterval.
                    if (!(KeepVisibleOnMousOver && mouseOverPopup))
                    {
                        taskbarState = TaskbarStates.Disappearing;
                        timer.Interval = StepInterval;
                    }
                    break;
                case TaskbarStates.Disappearing:
                    int shrunk = Height - heightDecrement;
                    // Hide resets the state to Hidden, so the next Show starts again from height
                    // 0.
                    if (shrunk <= 0)
                    {
                        Hide();
                    }
                    else
                    {
                        SetBounds(Left, workingArea.Bottom - shrunk, Width, shrunk);
                    }
                    break;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseOverPopup = true;
            // The form then grows back to full height and stays another full stayInterval before
            // sinking again.
            if (ReShowOnMouseOver && taskbarState == TaskbarStates.Disappearing)
            {
                taskbarState = TaskbarStates.Appearing;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseOverPopup = false;
            // All hover flags are cleared so that no text stays underlined or boxed after the
            // mouse leaves.
            mouseOverClose = mouseOverTitle = mouseOverContent = false;
            Cursor = Cursors.Default;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            mouseOverPopup = true;
            // The close image takes precedence. Over it, title and content count as not hovered.
            // If the title and content rectangles overlap, both can be hovered at once.
            mouseOverClose = closeBitmap != null && new Rectangle(closeBitmapLocation, closeBitmap.Size).Contains(e.Location);
            mouseOverTitle = !mouseOverClose && TitleRectangle.Contains(e.Location);
            mouseOverContent = !mouseOverClose && ContentRectangle.Contains(e.Location);
            bool clickable = (mouseOverClose && CloseClickable) || (mouseOverTitle && TitleClickable) || (mouseOverContent && ContentClickable);
            Cursor = clickable ? Cursors.Hand : Cursors.Default;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only the left button raises events. Close is checked first, and the title raises no
            // event: TitleClickable only affects the cursor and the underline.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (mouseOverClose && CloseClickable && CloseClick != null)
            {
                CloseClick(this, EventArgs.Empty);
            }
            else if (mouseOverContent && ContentClickable && ContentClick != null)
            {
                ContentClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The text is drawn last so it sits on top of the skin and the close image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (backgroundBitmap != null)
            {
                g.DrawImage(backgroundBitmap, 0, 0, backgroundBitmap.Width, backgroundBitmap.Height);
            }
            if (closeBitmap != null)
            {
                g.DrawImage(closeBitmap, closeBitmapLocation.X, closeBitmapLocation.Y, closeBitmap.Width, closeBitmap.Height);
            }
            DrawText(g, titleText, TitleRectangle, FontStyle.Bold, mouseOverTitle && TitleClickable);
            DrawText(g, contentText, ContentRectangle, FontStyle.Regular, mouseOverContent && ContentClickable);
        }

        private void DrawText(Graphics g, string text, Rectangle rectangle, FontStyle style, bool selected)
        {
            // Derives the font from the form's Font, adding underline when the text is hovered and
            // clickable. It is disposed after each draw.
            using (Font font = new Font(Font, selected ? style | FontStyle.Underline : style))
            {
                // WordBreak wraps the text inside the rectangle, and EndEllipsis ends text that
                // does not fit with an ellipsis.
                TextRenderer.DrawText(g, text, font, rectangle, selected ? Color.Blue : Color.Black, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
            if (selected && EnableSelectionRectangle)
            {
                ControlPaint.DrawBorder(g, rectangle, Color.Blue, ButtonBorderStyle.Dotted);
            }
        }
    }
}
