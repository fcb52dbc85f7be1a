/*
 * A modal-style wait window that watches a list of client entries, each possibly tied to a file
 * under dataPath, and closes itself once none of those files remain. The constructor copies the
 * entries, fills five display rows and leaves the timer off. FormShown records the start time and
 * starts the timer. Each tick deletes files whose allowed wait has run out and resets their
 * entries. After ten seconds the hidden button appears, letting the user delete every remaining
 * file and close at once.
 */
namespace _900VB6LIKEMODULES
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class wndDBWait : Form
    {
        internal Label Label3;
        internal Button CMD;
        internal Label Label1;
        internal Label Label2;
        internal VScrollBar VScroll1;
        internal Label TLbl5;
        internal Label TLbl4;
        internal Label TLbl3;
        internal Label TLbl2;
        internal Label TLbl1;
        internal Label ILbl5;
        internal Label ILbl4;
        internal Label ILbl3;
        internal Label ILbl2;
        internal Label ILbl1;
        internal Label CLbl5;
        internal Label CLbl4;
        internal Label CLbl3;
        internal Label CLbl2;
        internal Label CLbl1;
        internal Label NLbl5;
        internal Label NLbl4;
        internal Label NLbl3;
        internal Label NLbl2;
        internal Label NLbl1;
        /// <summary>
        /// Folder prefix joined directly to each entry's filename, so it must already end with any
        /// needed separator.
        /// </summary>
        private string dataPath = "";
        /// <summary>
        /// Number of this client, compared by intValue with each entry's no to choose the short or
        /// long wait.
        /// </summary>
        private string cl = "";
        private readonly Random cRandom = new Random();
        private DateTime startTime;
        /// <summary>
        /// Index of the entry shown in the first of the five rows; dataView shows entries pt to
        /// pt+4.
        /// </summary>
        private int pt;
        private const int PTMAX = 5;
        private _900_VB6Modules v6;
        /// <summary>
        /// Working copy of the caller's entries; ticks and the button reset slots here through
        /// clwInit, never in the caller's array.
        /// </summary>
        private _900_VB6Modules.ClientEntry[] clw;
        /// <summary>
        /// Count of slots the loops visit; it comes from the caller, not from clw.Length, so it
        /// must not exceed the array length.
        /// </summary>
        private int clwSize;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and can touch controls directly.
        /// </summary>
        private Timer timer = new Timer();

        public wndDBWait(string _dataPath, string _cl, _900_VB6Modules.ClientEntry[] _clw, int _clwSize, _900_VB6Modules _v6, Color formBackColor, Color lblBackColor, Color lblForeColor, Color guideForeColor)
        {
            this.InitializeComponent();
            this.v6 = _v6;
            this.dataPath = _dataPath;
            this.cl = _cl;
            // Same length as the input array; every input record is copied through clwSet.
            this.clw = new _900_VB6Modules.ClientEntry[_clw.Length - 1 + 1];

            this.clwSize = 0;
            int i = 0;
            foreach (_900_VB6Modules.ClientEntry record in _clw)
            {
                this.clw[this.clwSize] = this.v6.clwSet(record);
                this.clwSize++;
            }
            // The copy count is replaced by the caller's count, so only the first _clwSize slots
            // are treated as live.
            this.clwSize = _clwSize;

            this.Cursor = Cursors.WaitCursor;
            this.Icon = null;
            this.v6.windowSetTabs(this);
            // Button setup runs only when all three of Ba, Bb and Bc are set on v6.
            if ((this.v6.Ba != null) && (this.v6.Bb != null) && (this.v6.Bc != null))
            {
                this.v6.windowButtonInitialize(this, this.v6.Ba, this.v6.Bb, this.v6.Bc);
            }
            this.Shown += new EventHandler(this.FormShown);
            this.KeyDown += new KeyEventHandler(this.FormKeyDown);
            this.KeyPress += new KeyPressEventHandler(this.FormKeyPress);
            this.Cursor = Cursors.Default;
            this.KeyPreview = true;
            this.BackColor = formBackColor;
            this.Label1.BackColor = lblBackColor;
            this.Label1.ForeColor = lblForeColor;
            this.Label2.BackColor = lblBackColor;
            this.Label2.ForeColor = lblForeColor;
            this.Label3.ForeColor = guideForeColor;
            // Gives the twenty row labels, NLbl1 to TLbl5, the same colors as Label2, which frames
            // them.
            for (i = 0; i < 5; i++)
            {
                this.NLbl(i + 1).BackColor = this.Label2.BackColor;
                this.CLbl(i + 1).BackColor = this.Label2.BackColor;
                this.ILbl(i + 1).BackColor = this.Label2.BackColor;
                this.TLbl(i + 1).BackColor = this.Label2.BackColor;
                this.NLbl(i + 1).ForeColor = this.Label2.ForeColor;
                this.CLbl(i + 1).ForeColor = this.Label2.ForeColor;
                this.ILbl(i + 1).ForeColor = this.Label2.ForeColor;
                this.TLbl(i + 1).ForeColor = this.Label2.ForeColor;
            }

            this.dataViewScr();
            this.pt = 0;
            this.dataView();

            // Hidden until a tick finds entries still waiting more than ten seconds after the form
            // was shown.
            this.CMD.Visible = false;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.timer.Interval = 500;
            // Left off here and turned on in FormShown, so startTime is set before the first tick
            // measures elapsed time.
            this.timer.Enabled = false;
        }

        private void FormShown(object sender, EventArgs e)
        {
            this.startTime = DateTime.Now;
            this.Refresh();
            this.timer.Enabled = true;
        }

        private void dataViewScr()
        {
            // With eight entries, for example, the bar runs 0 to 7 and moves five rows per page.
            if (this.clwSize > 5)
            {
                this.VScroll1.Minimum = 0;
                this.VScroll1.Maximum = this.clwSize - 1;
                this.VScroll1.SmallChange = 1;
                this.VScroll1.LargeChange = 5;
                this.VScroll1.Visible = true;
            }
            else
            {
                this.VScroll1.Visible = false;
            }
        }

        /// <summary>
        /// Fills row i+1 from entry pt+i and blanks rows past clwSize; an exception stops filling
        /// and leaves later rows as they were.
        /// </summary>
        private void dataView()
        {
            try
            {
                for (int i = 0; i < 5; i++)
                {
                    int j = this.pt + i;
                    if (j < this.clwSize)
                    {
                        this.NLbl(i + 1).Text = this.clw[j].no;
                        this.CLbl(i + 1).Text = this.v6.prnLeftStr(this.v6.vbStrNarrow(this.clw[j].name), 11);
                        this.ILbl(i + 1).Text = this.v6.prnLeftStr(this.v6.vbStrNarrow(this.clw[j].ip), 19);
                        // The time text goes through rightStr with 17, then leftStr with 14.
                        this.TLbl(i + 1).Text = this.v6.leftStr(this.v6.rightStr(this.clw[j].time, 17), 14);
                    }
                    else
                    {
                        this.NLbl(i + 1).Text = "";
                        this.CLbl(i + 1).Text = "";
                        this.ILbl(i + 1).Text = "";
                        this.TLbl(i + 1).Text = "";
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the label by its designer Name, NLbl1 to NLbl5; any other index gives null and the
        /// caller's property access throws.
        /// </summary>
        private Label NLbl(int index)
        {
            return (Label)this.Controls["NLbl" + index.ToString()];
        }

        private Label CLbl(int index)
        {
            return (Label)this.Controls["CLbl" + index.ToString()];
        }

        private Label ILbl(int index)
        {
            return (Label)this.Controls["ILbl" + index.ToString()];
        }

        private Label TLbl(int index)
        {
            return (Label)this.Controls["TLbl" + index.ToString()];
        }

        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    break;

                case Keys.Escape:
                    break;

                default:
                    switch (e.KeyCode)
                    {
                        case Keys.Prior:
                            break;

                        case Keys.Next:
                            break;

                        case Keys.Down:
                            break;

                        case Keys.F1:
                            break;

                        case Keys.F2:
                            break;

                        case Keys.F3:
                            break;

                        case Keys.F4:
                            break;

                        case Keys.F5:
                            break;

                        case Keys.F6:
                            break;

                        case Keys.F7:
                            break;

                        case Keys.F8:
                            break;

                        case Keys.F9:
                            break;

                        case Keys.F10:
                            break;

                        case Keys.F11:
                            break;

                        case Keys.F12:
                            break;
                    }
                    break;
            }
        }

        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            // With KeyPreview on, the form sees Enter, Escape and Tab first and marks them handled
            // so they do not reach the button.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '\x001b')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '\t')
            {
                e.Handled = true;
            }
        }

        private void cmdVisible()
        {
            try
            {
                // Invoke runs cmdVisibleProc on the thread that owns the form; any failure is
                // swallowed.
                this.Invoke(new cmdVisibleDelegate(this.cmdVisibleProc));
            }
            catch (Exception)
            {
            }
        }

        private delegate void cmdVisibleDelegate();

        private void cmdVisibleProc()
        {
            try
            {
                this.CMD.Visible = true;
                this.CMD.Focus();
            }
            catch (Exception)
            {
            }
        }

        private void CMD_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // Acts only while the button is shown, which the timer allows after ten seconds.
            if (button.Visible)
            {
                // The timer is stopped first so a tick cannot work on entries while this loop
                // deletes their files and resets them.
                this.timer.Enabled = false;
                for (int i = 0; i < this.clwSize; i++)
                {
                    if ((this.clw[i].filename.Length > 0) && this.v6.lenDir(this.dataPath + this.clw[i].filename))
                    {
                        this.v6.kill(this.dataPath + this.clw[i].filename);
                    }
                    this.clw[i] = this.v6.clwInit();
                }
                this.Close();
                base.Dispose();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Timer timer = (Timer)sender;
            // Turned off while the entries are checked and turned on again only if something is
            // still waiting, so ticks do not overlap.
            timer.Enabled = false;
            int waitingCount = 0;
            DateTime now = DateTime.Now;
            try
            {
                int ownWait = 1;
                int otherWait = 30;
                int waitSeconds = 1;
                for (int i = 0; i < this.clwSize; i++)
                {
                    if ((this.clw[i].filename.Length > 0) && this.v6.lenDir(this.dataPath + this.clw[i].filename))
                    {
                        int clientNo = this.v6.intValue(this.clw[i].no);
                        int ownNo = this.v6.intValue(this.cl);
                        if (clientNo == ownNo)
                        {
                            waitSeconds = ownWait;
                        }
                        else
                        {
                            // Next(30) gives 0 to 29, so another client's entry waits 30 to 59
                            // seconds; the value is drawn anew on every tick and for every entry.
                            waitSeconds = otherWait + this.cRandom.Next(30);
                        }
                        // Abs turns start minus now into elapsed seconds; at 12 seconds an own
                        // entry (1 s) is removed, while another client's entry keeps waiting.
                        if (Math.Abs(this.startTime.Subtract(now).TotalSeconds) < waitSeconds)
                        {
                            waitingCount++;
                        }
                        else
                        {
                            this.v6.kill(this.dataPath + this.clw[i].filename);
                            this.clw[i] = this.v6.clwInit();
                        }
                    }
                    else
                    {
                        // An entry with no name or no file on disk is reset, so it is not checked
                        // again.
                        this.clw[i] = this.v6.clwInit();
                    }
                }
            }
            catch (Exception)
            {
                // An error counts as waiting, so the timer restarts and the check runs again.
                waitingCount++;
            }
            if (waitingCount > 0)
            {
                try
                {
                    // The forced-continue button appears only after more than ten seconds have
                    // passed since FormShown.
                    if (Math.Abs(this.startTime.Subtract(now).TotalSeconds) > 10)
                    {
                        this.cmdVisible();
                    }
                }
                catch (Exception)
                {
                }
                timer.Enabled = true;
            }
            else
            {
                // Pending messages are handled before the form closes, once no entry remains
                // waiting.
                Application.DoEvents();
                this.Close();
            }
        }
    }
}
