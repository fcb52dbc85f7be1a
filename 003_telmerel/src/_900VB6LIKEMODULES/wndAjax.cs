/*
 * Shows a borderless-looking busy window with a message and an image while one supplied callback
 * runs on a BackgroundWorker thread, then closes itself when the callback returns. Every public
 * constructor forwards to the full constructor, which takes the callback and its arguments, places
 * and sizes the window, and wires the events. When the form is first shown, FormShown starts the
 * worker, dowork calls each non-null callback in a fixed order, and complete closes the form.
 * Result and ResultObject keep the outcome on the form after it has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static System.Windows.Forms.AxHost;
using System.Threading.Tasks;

namespace _900VB6LIKEMODULES
{
    public partial class wndAjax : Form
    {
        /// <summary>
        /// Callback shapes the window can run. Each returns bool; ProcWithObj's bool is boxed into
        /// ResultObject rather than Result.
        /// </summary>
        public delegate bool Proc();
        public delegate Task<bool> ProcAsync();
        public delegate bool ProcWithStr(string str);
        public delegate bool ProcWithStr2(string str1, string str2);
        public delegate bool ProcWithInt(int value);
        public delegate bool ProcWithObj(object obj);
        /// <summary>
        /// Each public constructor fills one slot and leaves the rest null, but the full
        /// constructor accepts any combination, and dowork runs every non-null one.
        /// </summary>
        private Proc p;
        private ProcWithStr pstr;
        private ProcWithStr2 pstr2;
        private ProcWithInt pint;
        private ProcWithObj pobj;
        private ProcAsync pasync;

        /// <summary>
        /// Arguments handed unchanged to the matching callback in dowork.
        /// </summary>
        private string strdata;
        private string strdata1;
        private string strdata2;
        private int intdata;
        private object objdata;
        /// <summary>
        /// Starts false in the constructor. If several callbacks are set, the last one run in
        /// dowork's order decides it. ResultObject is set only on the ProcWithObj path and
        /// otherwise stays null.
        /// </summary>
        public bool Result { get; set; }
        public object ResultObject { get; set; }

        /// <summary>
        /// With no location given, placeAtLocation is false, so the Point(0,0) is ignored and the
        /// window is centred on its parent at 387x151.
        /// </summary>
        public wndAjax(string message, Image ajaxloader,
            ProcWithInt _pint, int _value)
            : this(message, ajaxloader, new Point(0, 0), new Size(387, 151), false, null, null, "", 
                  null, "", "", _pint, _value, null, null, null)
        {
        }

        /// <summary>
        /// Supplying a location and size without the flag implies placeAtLocation true.
        /// </summary>
        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size,
            ProcWithInt _pint, int _value)
            : this(message, ajaxloader, _location, _size, true, null, null, "", 
                  null, "", "", _pint, _value, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size, bool placeAtLocation,
            ProcWithInt _pint, int _value)
            : this(message, ajaxloader, _location, _size, placeAtLocation, null, null, "", 
                  null, "", "", _pint, _value, null, null, null)
        {
        }

        /// <summary>
        /// Overloads that do not use the int pass -1 as a filler, and the object overloads pass 0.
        /// Either way it has no effect because pint is null.
        /// </summary>
        public wndAjax(string message, Image ajaxloader,
            ProcWithStr _pstr, string _strdata)
            : this(message, ajaxloader, new Point(0, 0), new Size(387, 151), false, 
                  null, _pstr, _strdata, null, "", "", null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size,
            ProcWithStr _pstr, string _strdata)
            : this(message, ajaxloader, _location, _size, true, 
                  null, _pstr, _strdata, null, "", "", null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size, bool placeAtLocation,
            ProcWithStr _pstr, string _strdata)
            : this(message, ajaxloader, _location, _size, placeAtLocation, 
                  null, _pstr, _strdata, null, "", "", null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            ProcWithStr2 _pstr2, string _strdata1, string _strdata2)
            : this(message, ajaxloader, new Point(0, 0), new Size(387, 151), false, 
                  null, null, "", _pstr2, _strdata1, _strdata2, null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size,
            ProcWithStr2 _pstr2, string _strdata1, string _strdata2)
            : this(message, ajaxloader, _location, _size, true, 
                  null, null, "", _pstr2, _strdata1, _strdata2, null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size, bool placeAtLocation,
            ProcWithStr2 _pstr2, string _strdata1, string _strdata2)
            : this(message, ajaxloader, _location, _size, placeAtLocation, 
                  null, null, "", _pstr2, _strdata1, _strdata2, null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Proc _p)
            : this(message, ajaxloader, new Point(0, 0), new Size(387, 151), false, 
                  _p, null, "", null, "", "", null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size,
            Proc _p)
            : this(message, ajaxloader, _location, _size, true, 
                  _p, null, "", null, "", "", null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size, bool placeAtLocation,
            Proc _p)
            : this(message, ajaxloader, _location, _size, placeAtLocation, 
                  _p, null, "", null, "", "", null, -1, null, null, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            ProcAsync _pasync)
            : this(message, ajaxloader, new Point(0, 0), new Size(387, 151), false, 
                  null, null, "", null, "", "", null, -1, null, null, _pasync)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size,
            ProcAsync _pasync)
            : this(message, ajaxloader, _location, _size, true, 
                  null, null, "", null, "", "", null, -1, null, null, _pasync)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size, bool placeAtLocation, 
            ProcAsync _pasync)
            : this(message, ajaxloader, _location, _size, placeAtLocation, 
                  null, null, "", null, "", "", null, -1, null, null, _pasync)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            ProcWithObj _pobj, object _value)
            : this(message, ajaxloader, new Point(0, 0), new Size(387, 151), false, 
                  null, null, "", null, "", "", null, 0, _pobj, _value, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size,
            ProcWithObj _pobj, object _value)
            : this(message, ajaxloader, _location, _size, true, 
                  null, null, "", null, "", "", null, 0, _pobj, _value, null)
        {
        }

        public wndAjax(string message, Image ajaxloader,
            Point _location, Size _size, bool placeAtLocation,
            ProcWithObj _pobj, object _value)
            : this(message, ajaxloader, _location, _size, placeAtLocation, 
                  null, null, "", null, "", "", null, 0, _pobj, _value, null)
        {
        }

        /// <summary>
        /// Created with the form, so it exists before the full constructor wires its events.
        /// </summary>
        BackgroundWorker bkw = new BackgroundWorker();

        /// <summary>
        /// Target of every other constructor; callers may also use it directly to set any mix of
        /// callbacks.
        /// </summary>
        public wndAjax(string message, Image ajaxloader, Point _location, Size _size, bool placeAtLocation,
            Proc _p, ProcWithStr _pstr, string _strdata, ProcWithStr2 _pstr2, string _strdata1, string _strdata2,
            ProcWithInt _pint, int _value, ProcWithObj _pobj, object _objdata, ProcAsync _pasync)
        {
            InitializeComponent();

            // The wait cursor applies while the pointer is over this window.
            Cursor = Cursors.WaitCursor;

            ShowInTaskbar = false;
            // Manual placement uses the caller's screen coordinates; otherwise the window centres
            // on its parent when shown.
            if (placeAtLocation)
            {
                StartPosition = FormStartPosition.Manual;
                Location = _location;
            }
            else
            {
                StartPosition = FormStartPosition.CenterParent;
            }
            // Overrides the designer's client size, so the layout below must be recomputed for it.
            Size = _size;

            p = _p;
            pstr = _pstr;
            strdata = _strdata;
            pstr2 = _pstr2;
            strdata1 = _strdata1;
            strdata2 = _strdata2;
            pint = _pint;
            intdata = _value;
            pobj = _pobj;
            objdata = _objdata;
            pasync = _pasync;

            // Stays false if only the ProcWithObj callback is given, or none at all.
            Result = false;

            label7.Text = message;
            pictureBox1.Image = ajaxloader;
            // Work is started from Shown rather than here, so the message and image are on screen
            // before the callback begins.
            Shown += FormShown;
            ResizeEnd += FormResized;


            bkw.WorkerReportsProgress = true;
            bkw.DoWork += dowork;
            bkw.RunWorkerCompleted += complete;
            bkw.ProgressChanged += progresschange;

            // Positions the label and image for the size just set, since ResizeEnd fires only
            // after a user resize.
            FormResizedSub();
        }

        private void FormShown(object sender, EventArgs e)
        {
            // Forces the window to paint before the worker starts, so it is not left blank while
            // busy.
            this.Refresh();
            Application.DoEvents();

            bkw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a pool thread, not the UI thread. If a callback throws, the remaining callbacks
        /// are skipped, complete still runs and closes the window, and Result keeps its earlier
        /// value.
        /// </summary>
        private void dowork(object sender, DoWorkEventArgs e)
        {
            if (p != null)
            {
                Result = p();
            }

            if (pstr != null)
            {
                Result = pstr(strdata);
            }

            if (pstr2 != null)
            {
                Result = pstr2(strdata1, strdata2);
            }

            if (pint != null)
            {
                Result = pint(intdata);
            }

            if (pobj != null)
            {
                ResultObject = pobj(objdata);
            }

            if (pasync != null)
            {
                // Blocks the worker thread until the task finishes. GetResult rethrows the task's
                // own exception rather than wrapping it.
                Result = pasync().GetAwaiter().GetResult();
            }
        }

        private void progresschange(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Raised after dowork ends, on the thread that started the worker (the UI thread, from
        /// FormShown). Closing the form here ends the busy display.
        /// </summary>
        private void complete(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        private void FormResized(object sender, EventArgs e)
        {
            FormResizedSub();
        }

        /// <summary>
        /// Centres the label at 90% of the width and the image horizontally by its current width.
        /// For a 387x151 window: the label is (int)348.3 = 348 wide, left (387-348)/2 = 19, top
        /// (int)30.2 = 30; the image top is 151/2 = 75.
        /// </summary>
        private void FormResizedSub()
        {
            label7.Width = (int)(Width * 0.9);
            label7.Left = (Width - label7.Width) / 2;
            label7.Top = (int)(Height * 0.2);

            pictureBox1.Left = (Width - pictureBox1.Width) / 2;
            pictureBox1.Top = Height / 2;
        }
    }
}
