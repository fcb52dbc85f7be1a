/*
 * Extends PrintDocument with counters, a stop flag and references to a progress bar, a button and
 * a label that the printing code around it can share. Callers set PrnMax and attach the controls
 * before printing. OnBeginPrint then resets the counters, sizes and shows the progress bar, shows
 * the button and sets PRINTSTART. OnEndPrint hides both controls and swaps PRINTSTART for
 * PRINTEND. Page drawing is left to PrintPage handlers, since OnPrintPage only passes through to
 * the base class, and TOTALPAGELABEL and PrnKensu are only stored here.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    public class sxPrintDocument : PrintDocument
    {
        /// <summary>
        /// Reset to 0 when a job begins and used as the bar's starting value; advancing it is left
        /// to callers.
        /// </summary>
        private int _prnLine;
        /// <summary>
        /// Read once in OnBeginPrint as the bar's Maximum, so it must be set before printing
        /// starts; later changes do not resize the bar.
        /// </summary>
        private int _prnMax;
        private int _prnKensu;
        private int _totalPageCount;
        /// <summary>
        /// Cleared at every job start so that a stop requested during an earlier job does not carry
        /// over.
        /// </summary>
        private bool _stopFlag;
        private ProgressBar _PB1;
        private Button _BUTTON1;
        /// <summary>
        /// True from the end of OnBeginPrint until OnEndPrint; _prnEnd covers the span from the end
        /// of OnEndPrint until the next job begins.
        /// </summary>
        private bool _prnStart;
        private bool _prnEnd;
        private Label _TOTALPAGELABEL;

        public int PrnLine
        {
            get
            {
                return _prnLine;
            }
            set
            {
                _prnLine = value;
            }
        }

        public int PrnMax
        {
            get
            {
                return _prnMax;
            }
            set
            {
                _prnMax = value;
            }
        }

        public int PrnKensu
        {
            get
            {
                return _prnKensu;
            }
            set
            {
                _prnKensu = value;
            }
        }

        public int TotalPageCount
        {
            get
            {
                return _totalPageCount;
            }
            set
            {
                _totalPageCount = value;
            }
        }

        public bool Stop
        {
            get
            {
                return _stopFlag;
            }
            set
            {
                _stopFlag = value;
            }
        }

        public ProgressBar PB1
        {
            get
            {
                return _PB1;
            }
            set
            {
                _PB1 = value;
            }
        }

        public Button BUTTON1
        {
            get
            {
                return _BUTTON1;
            }
            set
            {
                _BUTTON1 = value;
            }
        }

        public bool PRINTSTART
        {
            get
            {
                return _prnStart;
            }
            set
            {
                _prnStart = value;
            }
        }

        public bool PRINTEND
        {
            get
            {
                return _prnEnd;
            }
            set
            {
                _prnEnd = value;
            }
        }

        public Label TOTALPAGELABEL
        {
            get
            {
                return _TOTALPAGELABEL;
            }
            set
            {
                _TOTALPAGELABEL = value;
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // The base call raises BeginPrint first, so its handlers run before the reset below,
            // and any values they assign to PrnLine, TotalPageCount, Stop or PRINTEND are
            // overwritten.
            base.OnBeginPrint(e);
            _prnLine = 0;
            _totalPageCount = 0;
            _stopFlag = false;
            _prnEnd = false;

            if (_PB1 != null)
            {
                // If one assignment throws, for example because ProgressBar rejects a negative
                // Maximum, the remaining steps are skipped and the bar is not shown. The error is
                // swallowed so that printing still proceeds.
                try
                {
                    _PB1.Minimum = 0;
                    _PB1.Maximum = _prnMax;
                    _PB1.Value = _prnLine;
                    _PB1.Visible = true;
                }
                catch (System.Exception)
                {
                    // Ignore.
                }
            }
            if (_BUTTON1 != null)
            {
                try
                {
                    _BUTTON1.Visible = true;
                }
                catch (System.Exception)
                {
                    // Ignore.
                }
            }
            // This is set last, after the controls are prepared.
            _prnStart = true;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            // EndPrint handlers run before the controls are hidden and the flags swapped, so they
            // still see PRINTSTART true and PRINTEND false.
            base.OnEndPrint(e);
            if (_PB1 != null)
            {
                try
                {
                    _PB1.Visible = false;
                }
                catch (System.Exception)
                {
                    // Ignore.
                }
            }
            if (_BUTTON1 != null)
            {
                try
                {
                    _BUTTON1.Visible = false;
                }
                catch (System.Exception)
                {
                    // Ignore.
                }
            }
            _prnEnd = true;
            _prnStart = false;
        }

        public sxPrintDocument() : base()
        {
            // StandardPrintController prints without the status dialog that Print otherwise shows,
            // leaving progress display to PB1.
            PrintController = new StandardPrintController();
        }
    }
}
