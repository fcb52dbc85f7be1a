/*
 * Shows a small, topmost, semi-transparent wait window with a message and loader image while work
 * runs on a BackgroundWorker, then hands the outcome to the caller's Proc and closes itself. When
 * the window is shown, FormShown checks for a network and starts the worker. dowork either runs a
 * chain of caller-supplied steps (func1, then func2 or func4, then optionally func3) or copies the
 * queued parameters and files into a _940_WebPostAsyncCore, posts them and polls a flag set by
 * webpostComplete or the cancel button. complete shows an error window when needed, calls the
 * Proc, disposes the core and closes.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    /// <summary> 
    /// POST送信中ウィンドウ(画像表示あり=ウィンドウ付き/非同期)
    /// </summary>
    public partial class _940_WebPostAsyncWnd : Form
    {
        /// <summary>
        /// Callback that receives the final Result, Message and ErrMessage; it is invoked from
        /// complete, or from FormShown when no network is found, and may be null.
        /// </summary>
        public delegate void Proc(bool result, string message, string ErrMessage);
        private Proc p;
        private _940_WebPostAsyncCore webpostasync;
        private BackgroundWorker bkw;
        private NameValueCollection _param = new NameValueCollection();
        private List<_940_WebPostAsyncCore._File> _files = new List<_940_WebPostAsyncCore._File>();
        /// <summary>
        /// Timeout the function-chain constructors pass through to TimeOut; those constructors
        /// never post, so the value only matters to callers that read TimeOut.
        /// </summary>
        private const int TIMEOUT = 10000;
        /// <summary>
        /// Polled by the wait loop in dowork; set by webpostComplete, by a cancel click, or when
        /// the post throws.
        /// </summary>
        private bool postcomplete;
        private bool cancel;
        /// <summary>
        /// When true, complete pops up the error window on a failed, uncancelled result; it starts
        /// true so plain POSTs show errors, and func1 mode turns it off until a later step fails.
        /// </summary>
        private bool completeerrmode = true;
        /// <summary>
        /// Set only in func1 mode; makes complete replace Result, Message and ErrMessage with the
        /// Function* values before calling the Proc.
        /// </summary>
        private bool completeerrfuncmode = false;
        public bool Result { get; set; }
        public string Message { get; set; }
        public string ErrMessage { get; set; }
        public string RequestUrl { get; set; }
        public int TimeOut { get; set; }
        /// <summary>
        /// Outcome of the function chain, copied into Result, Message and ErrMessage by complete
        /// when completeerrfuncmode is set.
        /// </summary>
        public bool FunctionResult { get; set; }
        public string FunctionMessage { get; set; }
        public string FunctionErrMessage { get; set; }
        /// <summary>
        /// Function-chain form using func4 instead of func2, with no cancel button. The window is
        /// centred horizontally on _w with its top at _w's vertical middle: for _w.Left 100, Width
        /// 800, Top 50, Height 600 the location is (100 + (800-304)/2, 50 + 300) = (348, 350).
        /// </summary>
        public _940_WebPostAsyncWnd(string message, Image ajaxloader, Proc _p, Form _w, Func1Proc _func1proc, Func4Proc _func4proc, string _func4value, string _func4errormessage, string _func3Message, Func3Proc _func3proc, string _func3errormessage)
            : this(message, ajaxloader, new Point(_w.Left + (_w.Width - WIDTH) / 2, _w.Top + _w.Height / 2), new Size(WIDTH, HEIGHT), "", TIMEOUT, _p, false, _func1proc, null, 0, "", _func3Message, _func3proc, _func3errormessage, _func4proc, _func4value, _func4errormessage)
        {
        }
        /// <summary>
        /// Function-chain form using func2 with an integer argument; func4 is passed as null, so
        /// only func2 can follow func1.
        /// </summary>
        public _940_WebPostAsyncWnd(string message, Image ajaxloader, Proc _p, Form _w, Func1Proc _func1proc, Func2Proc _func2proc, Int32 _func2value, string _func2errormessage, string _func3Message, Func3Proc _func3proc, string _func3errormessage)
            : this(message, ajaxloader, new Point(_w.Left + (_w.Width - WIDTH) / 2, _w.Top + _w.Height / 2), new Size(WIDTH, HEIGHT), "", TIMEOUT, _p, false, _func1proc, _func2proc, _func2value, _func2errormessage, _func3Message, _func3proc, _func3errormessage, null, "", "")
        {
        }
        /// <summary>
        /// Plain POST form with no step functions; the request goes to _RequestUrl with the given
        /// timeout, and cancelbutton decides whether the abort button is shown.
        /// </summary>
        public _940_WebPostAsyncWnd(string message, Image ajaxloader, string _RequestUrl, Proc _p, Form _w, int _timeout, bool cancelbutton)
            : this(message, ajaxloader, new Point(_w.Left + (_w.Width - WIDTH) / 2, _w.Top + _w.Height / 2), new Size(WIDTH, HEIGHT), _RequestUrl, _timeout, _p, cancelbutton, null, null, 0, "", "", null, "", null, "", "")
        {
        }
        /// <summary>
        /// Same as the previous constructor with the timeout and callback parameters in a different
        /// order.
        /// </summary>
        public _940_WebPostAsyncWnd(string message, Image ajaxloader, string _RequestUrl, int _timeout, Proc _p, Form _w, bool cancelbutton)
            : this(message, ajaxloader, new Point(_w.Left + (_w.Width - WIDTH) / 2, _w.Top + _w.Height / 2), new Size(WIDTH, HEIGHT), _RequestUrl, _timeout, _p, cancelbutton, null, null, 0, "", "", null, "", null, "", "")
        {
        }
        /// <summary>
        /// Each step returns an empty string on success and error text otherwise; for func3 the
        /// text "*" marks a failure that shows no error window.
        /// </summary>
        public delegate string Func1Proc();
        public delegate string Func2Proc(Int32 id);
        public delegate string Func3Proc();
        public delegate string Func4Proc(string id);
        private Func1Proc func1proc;
        private Func2Proc func2proc;
        /// <summary>
        /// Argument handed to func2proc, as func4value is to func4proc.
        /// </summary>
        private Int32 func2value;
        private string func2errormessage = "";
        /// <summary>
        /// Label text shown just before func3proc runs, replacing the initial message.
        /// </summary>
        private string func3Message = "";
        private Func3Proc func3proc;
        private string func3errormessage = "";
        private Func4Proc func4proc;
        private string func4value = "";
        private string func4errormessage = "";
        /// <summary>
        /// Shared constructor behind the others; a non-null func1proc selects function-chain mode
        /// in dowork, otherwise the window posts to _RequestUrl.
        /// </summary>
        public _940_WebPostAsyncWnd(string message, Image ajaxloader, Point _location, Size _size, string _RequestUrl, int _timeout, Proc _p, bool cancelbutton, Func1Proc _func1proc, Func2Proc _func2proc, Int32 _func2value, string _func2errormessage, string _func3Message, Func3Proc _func3proc, string _func3errormessage, Func4Proc _func4proc, string _func4value, string _func4errormessage)
        {
            InitializeComponent();

            Cursor = Cursors.WaitCursor;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = _location;
            Size = _size;
            p = _p;
            func1proc = _func1proc;
            func2proc = _func2proc;
            func2value = _func2value;
            func2errormessage = _func2errormessage;
            func3Message = _func3Message;
            func3proc = _func3proc;
            func3errormessage = _func3errormessage;
            func4proc = _func4proc;
            func4value = _func4value;
            func4errormessage = _func4errormessage;
            label7.Text = message;
            pictureBox1.Image = ajaxloader;
            // The work starts only from the Shown handler, so it cannot begin before the window is
            // visible.
            this.Shown += FormShown;
            this.ResizeEnd += FormResized;
            // webpostComplete is handed to the core as its completion callback; it is what ends
            // the wait loop in dowork.
            webpostasync = new _940_WebPostAsyncCore(this.webpostComplete);
            bkw = new BackgroundWorker();
            bkw.WorkerReportsProgress = true;
            bkw.DoWork += dowork;
            bkw.RunWorkerCompleted += complete;
            bkw.ProgressChanged += progresschange;
            // Runs after the image is assigned, so the auto-sized picture width is used when
            // centring it.
            FormResizedSub();
            Result = false;
            Message = "";
            ErrMessage = "";
            FunctionResult = false;
            FunctionMessage = "";
            FunctionErrMessage = "";
            RequestUrl = _RequestUrl;
            TimeOut = _timeout;
            // Empties any parameters, so Param must be called after construction and before the
            // window is shown.
            ParamClear();
            buttoninit(button1);
            button1.Click += Button1_Click;
            Cursor = Cursors.Default;
            // Function mode has no cancel path, so the button is hidden whenever func1proc is set;
            // the layout above was computed for the taller size and is not recomputed here.
            if (func1proc != null || !cancelbutton)
            {
                button1.Visible = false;
                Height = HEIGHTNONBUTTON;
            }
        }
        /// <summary>
        /// Default window size; HEIGHTNONBUTTON is used when the abort button is hidden.
        /// </summary>
        private const int WIDTH = 304;
        private const int HEIGHT = 120;
        private const int HEIGHTNONBUTTON = 80;

        private void FormShown(object sender, EventArgs e)
        {
            // Refresh and DoEvents paint the message and image before any work starts; clearing
            // ActiveControl keeps focus off the abort button.
            this.Refresh();
            Application.DoEvents();
            ActiveControl = null;
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                bkw.RunWorkerAsync();
            }
            else
            {
                // Without a network the worker is never started, so complete does not run; the
                // Proc is called here with a fixed failure and the window closes.
                _940_WebPostAsyncErrorWnd wnd = new _940_WebPostAsyncErrorWnd("インターネットに接続できません。", "(ネットワークを確認してください)", new Point(this.Left + 20, this.Top + 40));
                wnd.ShowDialog(this);
                if (p != null)
                    p(false, "NG", "インターネット接続エラー");
                this.Close();
            }
        }
        /// <summary>
        /// Runs on the worker thread. Each failing step returns at once, so later steps run only
        /// after earlier ones succeed.
        /// </summary>
        private void dowork(object sender, DoWorkEventArgs e)
        {
            string func1procerrmsg = "";
            string func2procerrmsg = "";
            string func3procerrmsg = "";
            string func4procerrmsg = "";
            // Assumes success; each failing branch below overwrites these three values.
            FunctionResult = true;
            FunctionMessage = "";
            FunctionErrMessage = "";
            if (this.func1proc != null)
            {
                this.completeerrmode = false;
                this.completeerrfuncmode = true;
                func1procerrmsg = func1proc();
                // A func1 failure reports func1's own text as FunctionErrMessage and leaves
                // completeerrmode false, so no error window appears.
                if (func1procerrmsg.Length > 0)
                {
                    FunctionResult = false;
                    FunctionMessage = "NG";
                    FunctionErrMessage = func1procerrmsg;
                    return;
                }
                // func2proc takes precedence; func4proc is used only when func2proc is null.
                if (this.func2proc != null)
                {
                    func2procerrmsg = func2proc(func2value);
                    if (func2procerrmsg.Length > 0)
                    {
                        // Re-enables the error window, which complete shows with func2's returned
                        // text, while the Proc receives the fixed func2errormessage.
                        this.completeerrmode = true;
                        this.Result = false;
                        this.Message = "NG";
                        this.ErrMessage = func2procerrmsg;
                        FunctionResult = false;
                        FunctionMessage = "NG";
                        FunctionErrMessage = func2errormessage;
                        return;
                    }
                    if (this.func3proc != null)
                    {
                        // Invoke runs the label update on the UI thread and waits for it, because
                        // this code runs on the worker thread.
                        this.Invoke((MethodInvoker)(() =>
                        {
                            label7.Text = func3Message;
                            label7.Refresh();
                        }));
                        func3procerrmsg = func3proc();
                        if (func3procerrmsg.Length > 0)
                        {
                            // Returning "*" fails the chain without re-enabling the error window,
                            // so the caller gets the failure silently.
                            if (!(func3procerrmsg.Equals("*")))
                                this.completeerrmode = true;
                            this.Result = false;
                            this.Message = "NG";
                            this.ErrMessage = func3procerrmsg;
                            FunctionResult = false;
                            FunctionMessage = "NG";
                            FunctionErrMessage = func3errormessage;
                            return;
                        }
                    }
                }
                else if (func4proc != null)
                {
                    func4procerrmsg = func4proc(func4value);
                    if (func4procerrmsg.Length > 0)
                    {
                        this.completeerrmode = true;
                        this.Result = false;
                        this.Message = "NG";
                        this.ErrMessage = func4procerrmsg;
                        FunctionResult = false;
                        FunctionMessage = "NG";
                        FunctionErrMessage = func4errormessage;
                        return;
                    }
                    if (this.func3proc != null)
                    {
                        this.Invoke((MethodInvoker)(() =>
                        {
                            label7.Text = func3Message;
                            label7.Refresh();
                        }));
                        func3procerrmsg = func3proc();
                        if (func3procerrmsg.Length > 0)
                        {
                            if (!(func3procerrmsg.Equals("*")))
                                this.completeerrmode = true;
                            this.Result = false;
                            this.Message = "NG";
                            this.ErrMessage = func3procerrmsg;
                            FunctionResult = false;
                            FunctionMessage = "NG";
                            FunctionErrMessage = func3errormessage;
                            return;
                        }
                    }
                }
            }
            else
            {
                try
                {
                    webpostasync.RequestUrl = RequestUrl;
                    webpostasync.ParamClear();
                    // Every value of every key is posted separately: after Param("a","1") and
                    // Param("a","2"), key "a" holds two values and Param is called twice with name
                    // "a".
                    for (Int32 i = 0, loopTo = _param.AllKeys.Length - 1; i <= loopTo; i++)
                    {
                        for (Int32 j = 0, loopTo1 = _param.GetValues(i).Length - 1; j <= loopTo1; j++)
                        {
                            webpostasync.Param(_param.GetKey(i), _param.GetValues(i)[j]);
                        }
                    }
                    webpostasync.FileClear();
                    foreach (_940_WebPostAsyncCore._File _file in _files)
                        webpostasync.File(_file.name, _file.path, _file.contenttype);
                    webpostasync.TimeOut = TimeOut;
                    // Both flags are reset before Post so that a cancel or completion from an
                    // earlier run cannot end this wait immediately.
                    postcomplete = false;
                    cancel = false;
                    webpostasync.Post();
                    // 投げっぱなしなのでCallback処理で戻るのを待つ
                    while (postcomplete == false)
                    {
                        Application.DoEvents();
                        try
                        {
                            System.Threading.Thread.Sleep(1);
                        }
                        catch (Exception)
                        {
                        }
                        // Cancel stops waiting but does not stop the core; because cancel stays
                        // true, complete shows no error window for it.
                        if (cancel)
                        {
                            postcomplete = true;
                            this.Result = false;
                            this.Message = "NG";
                            this.ErrMessage = "ユーザーによるキャンセル";
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.Result = false;
                    this.Message = "NG";
                    this.ErrMessage = ex.Message;
                    postcomplete = true;
                }
            }
        }
        /// <summary>
        /// Completion callback from the core; storing the results before setting postcomplete means
        /// the wait loop sees them once it exits.
        /// </summary>
        public void webpostComplete(bool result, string message, string ErrMessage)
        {
            this.Result = result;
            this.Message = message;
            this.ErrMessage = ErrMessage;
            postcomplete = true;
        }
        private void progresschange(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Raised after dowork returns. The Proc is called before the core is disposed and the
        /// window closed.
        /// </summary>
        private void complete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (completeerrmode)
            {
                // A cancelled request or a successful one shows no window; in POST mode this
                // depends only on Result and cancel.
                if (!Result && !cancel)
                {
                    _940_WebPostAsyncErrorWnd wnd = new _940_WebPostAsyncErrorWnd(ErrMessage, "", new Point(this.Left + 20, this.Top + 40));
                    wnd.ShowDialog(this);
                }
            }
            // In function mode the caller receives FunctionResult and the fixed error text passed
            // to the constructor, not the step's return; a step that throws gives (false, "NG",
            // the exception's message). A fully successful chain reports (true, "", "").
            if (completeerrfuncmode)
            {
                if (e.Error != null)
                {
                    FunctionResult = false;
                    FunctionMessage = "NG";
                    FunctionErrMessage = e.Error.Message;
                }
                Result = FunctionResult;
                Message = FunctionMessage;
                ErrMessage = FunctionErrMessage;
            }

            if (p != null)
                p(Result, Message, ErrMessage);
            this.webpostasync.Dispose();
            Close();
        }
        private void FormResized(object sender, EventArgs e)
        {
            FormResizedSub();
        }
        /// <summary>
        /// Keeps the label at 90% of the form width and both controls centred: for width 304 the
        /// label is 273 wide at left 15, and a 31-pixel picture sits at left 136, top 120/3 = 40.
        /// </summary>
        private void FormResizedSub()
        {
            label7.Width = (int)(Width * 0.9);
            label7.Left = (Width - label7.Width) / 2;
            label7.Top = (int)(Height * 0.1);
            pictureBox1.Left = (Width - pictureBox1.Width) / 2;
            pictureBox1.Top = Height / 3;
        }

        /// <summary>
        /// NameValueCollection keeps repeated names as multiple values under one key.
        /// </summary>
        public void Param(string name, string value)
        {
            _param.Add(name, value);
        }
        public void ParamClear()
        {
            _param = new NameValueCollection();
        }
        /// <summary>
        /// Defaults the content type to application/zip.
        /// </summary>
        public void File(string name, string path)
        {
            File(name, path, "application/zip");
        }
        public void File(string name, string path, string contenttype)
        {
            _940_WebPostAsyncCore._File _file = new _940_WebPostAsyncCore._File();
            _file.name = name;
            _file.path = path;
            _file.contenttype = contenttype;
            _files.Add(_file);
        }
        /// <summary>
        /// Queued files are read only when dowork starts, so changes after the window is shown have
        /// no effect.
        /// </summary>
        public void FileClear()
        {
            _files = new List<_940_WebPostAsyncCore._File>();
        }
        private void Button1_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the wait loop in dowork notices it on its next pass.
            cancel = true;
        }
        /// <summary>
        /// Makes the button owner-drawn with custom paint and colour changes for press, hover and
        /// leave.
        /// </summary>
        public void buttoninit(Button btn)
        {
            btn.ForeColor = Color.White;
            btn.BackColor = Color.Black;
            btn.Paint += buttonpaint;
            btn.MouseDown += buttonmousedown;
            btn.MouseLeave += buttonmouseleave;
            btn.MouseMove += buttonmousemove;
            btn.MouseUp += buttonmouseup;
            btn.MouseClick += buttonmouseclick;
            btn.SizeChanged += buttonsizechanged;
            buttonregion(btn);
        }
        private void buttonsizechanged(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            buttonregion(btn);
        }
        private void buttonregion(Button btn)
        {
        }
        /// <summary>
        /// Pressed and clicked show black on white, hover shows white on dim gray, and leave or
        /// release restores white on black.
        /// </summary>
        private void buttonmousedown(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.ForeColor = Color.Black;
            btn.BackColor = Color.White;
        }
        private void buttonmouseleave(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            btn.ForeColor = Color.White;
            btn.BackColor = Color.Black;
        }
        private void buttonmousemove(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.ForeColor = Color.White;
            btn.BackColor = Color.DimGray;
        }
        private void buttonmouseup(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.ForeColor = Color.White;
            btn.BackColor = Color.Black;
        }
        private void buttonmouseclick(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            btn.ForeColor = Color.Black;
            btn.BackColor = Color.White;
        }
        /// <summary>
        /// Paints a black background, then a rounded rectangle inset by 1 pixel, filled with the
        /// current BackColor and outlined in white, then the text. The 12-pixel square passed to
        /// AddArc gives each corner a 6-pixel radius. Any exception while painting is swallowed.
        /// </summary>
        private void buttonpaint(object sender, PaintEventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                var g = e.Graphics;
                using (SolidBrush areacolor = new SolidBrush(Color.Black))
                {
                    g.FillRectangle(areacolor, new Rectangle(0, 0, btn.Width, btn.Height));
                    Int32 left = 1;
                    Int32 top = 1;
                    Int32 radius = 12;
                    using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
                    {
                        path.StartFigure();
                        path.AddArc(new Rectangle(left, left, radius, radius), 180, 90);
                        path.AddLine(left + radius, left, btn.Width - left - radius, left);
                        path.AddArc(new Rectangle(btn.Width - left - radius, left, radius, radius), -90, 90);
                        path.AddLine(btn.Width - left, top + radius, btn.Width - left, btn.Height - radius - top - 1);
                        path.AddArc(new Rectangle(btn.Width - radius - left, btn.Height - radius - top, radius, radius), 0, 90);
                        path.AddLine(btn.Width - radius - top, btn.Height - top, radius + left, btn.Height - top);
                        path.AddArc(new Rectangle(left, btn.Height - radius - top, radius, radius), 90, 90);
                        path.CloseFigure();
                        using (SolidBrush buttoncolor = new SolidBrush(btn.BackColor))
                        {
                            g.FillPath(buttoncolor, path);
                            buttoncolor.Dispose();
                        }
                        g.DrawPath(Pens.White, path);
                    }
                    using (StringFormat sf = new StringFormat())
                    {
                        // Only the horizontal part of TextAlign is honoured; text is always
                        // centred vertically.
                        if (btn.TextAlign == ContentAlignment.BottomCenter || btn.TextAlign == ContentAlignment.MiddleCenter || btn.TextAlign == ContentAlignment.TopCenter)
                        {
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                        }
                        else if (btn.TextAlign == ContentAlignment.BottomRight || btn.TextAlign == ContentAlignment.MiddleRight || btn.TextAlign == ContentAlignment.TopRight)
                        {
                            sf.Alignment = StringAlignment.Far;
                            sf.LineAlignment = StringAlignment.Center;
                        }
                        else
                        {
                            sf.Alignment = StringAlignment.Near;
                            sf.LineAlignment = StringAlignment.Center;
                        }
                        // Shows the hotkey prefix, so "&" in the text underlines the next
                        // character instead of being drawn.
                        sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                        using (SolidBrush fgcolor = new SolidBrush(btn.ForeColor))
                        {
                            g.DrawString(btn.Text, btn.Font, fgcolor, btn.ClientRectangle, sf);
                            fgcolor.Dispose();
                        }
                    }
                    areacolor.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
