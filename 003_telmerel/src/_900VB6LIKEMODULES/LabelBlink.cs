/*
 * Makes a label alternate between its normal look and a blink state on a WinForms timer that runs
 * from construction until disposal. While Blink is on, each tick flips a phase flag. In BLINK mode
 * the blink phase saves the current colors and applies BlinkForeColor and BlinkBackColor, and the
 * next tick puts the saved colors back. In FLICKER mode the label is hidden and shown instead.
 * Turning Blink off during the blink phase restores the normal look at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    // Label のラッパークラス、フォント点滅を行うクラスです

    public class LabelBlink : Label
    {
        /// <summary>
        /// The only gate on blinking: the timer keeps ticking while this is false, but ticks change
        /// nothing.
        /// </summary>
        private bool _blinkEnabled;
        private Color _blinkForeColor;
        private Color _blinkBackColor;
        private BlinkMode _blinkmode;
        /// <summary>
        /// Colors captured at the start of each BLINK-mode blink phase, so color changes made
        /// during the normal phase survive the next restore.
        /// </summary>
        private Color _tmpForeColor;
        private Color _tmpBackColor;
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// True means the normal look is showing; starting true makes the first enabled tick enter
        /// the blink phase.
        /// </summary>
        private bool _blink = true;
        /// <summary>
        /// Milliseconds per phase, so with 500 a full hide-and-show cycle takes about 1000 ms.
        /// </summary>
        private int _blinkInterval = 500;

        public LabelBlink()
        {
            // The blink colors start equal to the current colors, so BLINK mode shows no visible
            // change until BlinkForeColor or BlinkBackColor is set.
            _blinkForeColor = ForeColor;
            _blinkBackColor = BackColor;
            _blinkmode = BlinkMode.FLICKER;
            _tmpForeColor = ForeColor;
            _tmpBackColor = BackColor;

            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = _blinkInterval;
            timer.Enabled = true;
        }

        public bool Blink
        {
            get
            {
                return _blinkEnabled;
            }
            set
            {
                // Switching off during the blink phase would otherwise leave the label hidden or
                // in blink colors; resetting _blink also makes the next enable start from the
                // normal look.
                if (!value && _blinkEnabled && !_blink)
                {
                    if (_blinkmode == BlinkMode.BLINK)
                    {
                        ForeColor = _tmpForeColor;
                        BackColor = _tmpBackColor;
                    }
                    else
                    {
                        Visible = true;
                    }
                    _blink = true;
                }
                _blinkEnabled = value;
            }
        }

        public int Interval
        {
            get
            {
                return _blinkInterval;
            }
            set
            {
                // The running timer is not touched here; the new value takes effect when the next
                // tick re-arms it.
                _blinkInterval = value;
            }
        }

        public Color BlinkForeColor
        {
            get
            {
                return _blinkForeColor;
            }
            set
            {
                _blinkForeColor = value;
            }
        }

        public Color BlinkBackColor
        {
            get
            {
                return _blinkBackColor;
            }
            set
            {
                _blinkBackColor = value;
            }
        }

        public BlinkMode Mode
        {
            get
            {
                return _blinkmode;
            }
            set
            {
                _blinkmode = value;
            }
        }

        public enum BlinkMode
        {
            BLINK = 0,
            FLICKER = 1
        }

        private void timer_Tick(Object sender, EventArgs e)
        {
            // The timer is paused for the handler and re-armed at the end so that a changed
            // Interval is picked up on every cycle.
            timer.Enabled = false;

            if (_blinkEnabled)
            {
                _blink = !_blink;
                if (_blink)
                {
                    if (_blinkmode == BlinkMode.BLINK)
                    {
                        ForeColor = _tmpForeColor;
                        BackColor = _tmpBackColor;
                    }
                    else
                    {
                        Visible = true;
                    }
                }
                else
                {
                    if (_blinkmode == BlinkMode.BLINK)
                    {
                        _tmpForeColor = ForeColor;
                        _tmpBackColor = BackColor;
                        ForeColor = _blinkForeColor;
                        BackColor = _blinkBackColor;
                    }
                    else
                    {
                        Visible = false;
                    }
                }
            }

            timer.Interval = _blinkInterval;
            timer.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Stop();
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
