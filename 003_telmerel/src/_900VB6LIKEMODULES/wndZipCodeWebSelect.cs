/*
 * Shows a list of postal code records and lets the user pick one, keeping the highlighted record
 * in SelectedData. The constructor takes the records, a registry path under HKEY_CURRENT_USER and
 * a helper object. It restores the window's position, size, font size and second column width from
 * that path, then lays out a three-column ListView. On Shown the list switches to virtual mode,
 * and listView1_RetrieveVirtualItem builds each row on demand from the record at the same index.
 * Enter, F7, double-click or the confirm button close with OK only while a row is selected;
 * Escape, F9 or the close button clear SelectedData and close with Cancel.
 */
using System;
using System.Web;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using static _900VB6LIKEMODULES._802_ZipCodeWeb;

namespace _900VB6LIKEMODULES {
    public class wndZipCodeWebSelect : Form {
        /// <summary>
        /// Live reference to listView1.SelectedIndices, set near the end of the constructor; it
        /// stays null if setup fails earlier.
        /// </summary>
        ListView.SelectedIndexCollection listViewItemSelection;
        ListViewItem BeforeSelectedItem;
        _900_VB6Modules v6;

        private IContainer components = null;
        private ListView listView1;
        internal Button Button2;
        internal Button Button1;

        /// <summary>
        /// The row's record while a row is selected, null otherwise; it is public so the choice can
        /// be read after the form closes.
        /// </summary>
        public ZIP SelectedData { get; set; }
        /// <summary>
        /// Source records; list row N shows data[N], so SelectedIndices map straight into this
        /// list.
        /// </summary>
        List<ZIP> data { get; set; }

        /// <summary>
        /// Colours for the selected row: LemonChiffon text on black, against green on white for
        /// other rows.
        /// </summary>
        Color Lv1SelectedForeColor = Color.LemonChiffon;
        Color Lv1SelectedBackColor = Color.Black;

        /// <summary>
        /// Registry path under HKEY_CURRENT_USER that holds TOP, LEFT, HEIGHT, WIDTH, FONTSIZE and
        /// the CL1..CL3 column widths.
        /// </summary>
        string H_RegKey = "";
        Color Lv1ForeColor = Color.Green;
        Color Lv1BackColor = Color.White;
        public wndZipCodeWebSelect(String _H_RegKey, List<ZIP> _data, _900_VB6Modules _v6) {
            InitializeComponent();

            // Every setup step sits in one try block, so an exception skips the remaining steps
            // without any message.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            try {
                Cursor = Cursors.WaitCursor;

                SelectedData = null;

                v6 = _v6;
                H_RegKey = _H_RegKey;

                data = _data;

                // Missing values parse as 0, and windowChkCenter then turns the form into a
                // centred window at 80% of the screen.
                this.Top = intValue(_getini(H_RegKey, "TOP"));
                this.Left = intValue(_getini(H_RegKey, "LEFT"));
                this.Height = intValue(_getini(H_RegKey, "HEIGHT"));
                this.Width = intValue(_getini(H_RegKey, "WIDTH"));

                windowChkCenter(this);

                v6.windowButtonInitialize(this);
                windowSetTabs(this);

                this.Shown += FormShown;
                this.FormClosing += WndClosing;
                this.KeyDown += FormKeyDown;
                this.KeyPress += FormKeyPress;
                this.ResizeEnd += FormResizeEnd;

                this.MouseWheel += FormMouseWheel;
                this.KeyPreview = true;
                this.DoubleBuffered = true;

                listView1.Columns.Clear();
                listView1.FullRowSelect = true;
                listView1.HideSelection = true;
                listView1.GridLines = true;

                listView1.Sorting = SortOrder.None;
                listView1.View = View.Details;
                listView1.MultiSelect = false;

                int fontsize = intValue(_getini(H_RegKey, "FONTSIZE"));
                // A missing or unreadable FONTSIZE reads as 0, so it falls below 8, becomes 12 and
                // is written back.
                if(fontsize < 8) {
                    fontsize = 12;
                    _putini(H_RegKey, "FONTSIZE", "12");
                }
                listView1.Font = new Font("MS UI Gothic", (float)fontsize, FontStyle.Bold);

                listView1.VirtualMode = false;

                // Zero-width first column with empty text, so the visible data starts in the
                // second column.
                listView1.Columns.Add("", 0, HorizontalAlignment.Left);
                listView1.Columns.Add("郵便番号", dbOpengetWidth("CL2"), HorizontalAlignment.Right);
                // The address column takes the rest of the list width, e.g. 524 - 112 = 412 at
                // design size with no saved CL2.
                listView1.Columns.Add("住所地", listView1.Width - dbOpengetWidth("CL2"), HorizontalAlignment.Left);

                // Assigned only after the columns exist; the key, wheel and item handlers read the
                // selection through this reference.
                listViewItemSelection = listView1.SelectedIndices;

                listView1.Visible = true;
                wndResize();
                Cursor = Cursors.Default;
            } catch(Exception) { }
        }
        private void FormShown(System.Object sender, EventArgs e) {
            ActiveControl = listView1;

            // Rows are loaded only once the form is visible, by switching the list into virtual
            // mode.
            dbOpen();
        }
        private void WndClosing(object sender, FormClosingEventArgs e) {
        }

        private void FormResizeEnd(System.Object sender, EventArgs e) {
            wndResize();
            // ResizeEnd also fires after the user finishes moving the form, so both position and
            // size get saved.
            setSizeAndPosition();
        }
        private void setSizeAndPosition() {
            _putini(H_RegKey, "TOP", this.Top.ToString());
            _putini(H_RegKey, "LEFT", this.Left.ToString());
            _putini(H_RegKey, "HEIGHT", this.Height.ToString());
            _putini(H_RegKey, "WIDTH", this.Width.ToString());
        }
        private void FormKeyDown(System.Object sender, KeyEventArgs e) {

            switch(e.KeyCode) {
                case Keys.Return:
                    functionMenu(7);
                    break;
                case Keys.Escape:
                    functionMenu(9);
                    break;
                case Keys.F7:
                    functionMenu(7);
                    break;
                case Keys.F9:
                    // Ctrl+F9 re-centres the window; F9 alone cancels.
                    if((ModifierKeys & Keys.Control) == Keys.Control) {
                        windowSetCenter(this);
                    } else {
                        functionMenu(9);
                    }
                    break;
                case Keys.Up:
                    if(listViewItemSelection != null) {
                        if(0 < listViewItemSelection.Count) {
                            // Moving needs at least two rows and an existing selection, and the
                            // target row is clamped to the list bounds.
                            if(1 < listView1.Items.Count) {
                                int row = listViewItemSelection[0] - 1;
                                if(row < 0) row = 0;
                                listView1.Items[row].Selected = true;
                                listView1.EnsureVisible(row);
                            }
                        }
                    }
                    break;
                case Keys.Down:
                    if(listViewItemSelection != null) {
                        if(0 < listViewItemSelection.Count) {
                            if(1 < listView1.Items.Count) {
                                int row = listViewItemSelection[0] + 1;
                                if(listView1.Items.Count <= row) row = listView1.Items.Count - 1;
                                listView1.Items[row].Selected = true;
                                listView1.EnsureVisible(row);
                            }
                        }
                    }
                    break;
            }
        }
        private void FormKeyPress(object sender, KeyPressEventArgs e) {
            // These keys were already acted on in FormKeyDown through KeyPreview; marking them
            // handled keeps the focused control from also processing the characters.
            if(e.KeyChar == '\r') e.Handled = true;
            if(e.KeyChar == ((char)27)) e.Handled = true;
            if(e.KeyChar == '\t') e.Handled = true;
        }
        private void FormMouseWheel(object sender, MouseEventArgs e) {
            try {
                if(listView1.Items.Count > 1) {
                    if(listViewItemSelection != null) {
                        // One wheel notch (Delta 120) moves the selection up one row, e.g. row 5
                        // with Delta 240 goes to row 3, and negative Delta moves down. With
                        // nothing selected the index access throws and the catch ignores the
                        // wheel.
                        int i = listViewItemSelection[0] - e.Delta / SystemInformation.MouseWheelScrollDelta;
                        if(i < 0) {
                            i = 0;
                        } else if(i >= listView1.Items.Count) {
                            i = listView1.Items.Count - 1;
                        }
                        listView1.Items[i].Selected = true;
                        listView1.EnsureVisible(i);
                    }
                }
            } catch(Exception) { }
        }

        private void Button1_Click(System.Object sender, EventArgs e) {
            functionMenu(7);
        }

        private void Button2_Click(System.Object sender, EventArgs e) {
            functionMenu(9);
        }
        private void functionMenu(int index) {
            switch(index) {
                case 7:
                    // Confirming with no row selected does nothing, so the form stays open.
                    if(SelectedData != null) {
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                    break;
                case 9:
                    SelectedData = null;
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    Close();
                    break;
            }
        }
        private void dbOpen() {
            try {
                // An empty list gives VirtualListSize 0 with no selection, so only cancelling can
                // close the form.
                listView1.VirtualMode = true;
                listView1.VirtualListSize = data.Count;

                try {
                    BeforeSelectedItem = null;
                    listViewItemSelection.Clear();
                    if(0 < listView1.Items.Count) {
                        // Selecting row 0 lets listView1_SelectedIndexChanged fill SelectedData,
                        // so Enter can confirm without a click first.
                        listView1.Items[0].Selected = true;
                    }
                } catch(Exception) { }

            } catch(Exception) { }
        }
        private void listView1_DoubleClick(Object sender, EventArgs e) {
            functionMenu(7);
        }
        private void listView1_SelectedIndexChanged(System.Object sender, EventArgs e) {
            ListView lv1 = (ListView)sender;
            try {
                ListViewItem lvi = lv1.Items[0];
            } catch(Exception) { }
            // Cleared first so SelectedData is null whenever nothing is selected, then set from
            // the first selected index.
            SelectedData = null;
            if(listViewItemSelection.Count > 0) {
                int index = listViewItemSelection[0];
                SelectedData = data[index];
            }
        }
        private int dbOpengetWidth(string keyname) {
            int w = intValue(_getini(H_RegKey, keyname));
            // A missing width reads as 0 and falls back to 112 pixels.
            if(w == 0) w = 112;
            return w;
        }
        private void wndResize() {
            int cols = listView1.Columns.Count;
            if(cols == 1) {
                listView1.Columns[0].Width = listView1.Width;
            } else if(1 < cols) {
                int w = 0;
                // Sums every column but the last; the last column then fills what is left, e.g.
                // 524 - (0 + 112) = 412.
                for(int i = 0; i < (cols - 1); i++) {
                    w += listView1.Columns[i].Width;
                }
                listView1.Columns[cols - 1].Width = listView1.Width - w;
            }
        }
        public String srTrim(Object s) {
            String r = "";
            // Only string values give text; any other type fails the cast, the catch leaves "" and
            // callers see an empty result.
            if(s != null && s.GetType() != typeof(DBNull)) {
                try {
                    String txt = (String)s;
                    if(txt.Length > 0) {
                        r = txt.Trim();
                    }
                } catch(Exception) { }
            }
            return r;
        }

        public String getNumStr(Object s) {
            bool first = true;
            String getNumStr = "";
            String txt = srTrim(s);
            for(int i = 0; i < txt.Length; i++) {
                char ch = txt[i];
                // Keeps digits and dots, drops everything else, e.g. " 1a2.5 " gives "12.5".
                if(ch.CompareTo('0') >= 0 && ch.CompareTo('9') <= 0) {
                    getNumStr += ch.ToString();
                } else if(ch.CompareTo('.') == 0) {
                    getNumStr += ch.ToString();
                } else if(ch.CompareTo('-') == 0 && first == true) {
                    getNumStr += ch.ToString();
                }
                first = false;
            }
            return getNumStr;
        }
        public int intValue(Object s) {
            int intValue = 0;
            String txt = getNumStr(s);
            if(txt.Length > 0) {
                int i;
                if(Int32.TryParse(txt, out i)) {
                    intValue = i;
                } else {
                    // Text that is not a plain integer but has a dot is parsed as a double and
                    // floored: "1.5" becomes "1.50" and gives 1, and "-2.5" gives -3. Something
                    // like "1.2.3" makes Parse throw, and the result stays 0.
                    if(txt.Contains(".") == true) {
                        try {
                            intValue = (int)Math.Floor(double.Parse(txt + "0"));
                        } catch { }
                    }
                }
            }
            return intValue;

        }


        public String _getini(String regKey, String valueName) {
            String l = "";
            try {
                // Opens the key, creating it if it does not exist, so reads of a new path give ""
                // rather than an error.
                RegistryKey rs = Registry.CurrentUser.CreateSubKey(regKey);
                // A value stored as a non-string type makes the cast throw, and the catch returns
                // "".
                l = (String)rs.GetValue(valueName, "");
                rs.Close();
            } catch(Exception) { }
            return l;
        }
        public void _putini(String regKey, String valueName, String value) {
            try {
                RegistryKey rs = Registry.CurrentUser.CreateSubKey(regKey);
                rs.SetValue(valueName, value);
                rs.Close();
            } catch(Exception) { }
        }

        /// <summary>
        /// Only sizable forms get resized. A zero, below-minimum (Mono leaves a 0 size at 110x22) or
        /// oversized side becomes 80% of the primary screen, so 1080 high becomes 864. A form
        /// touching or crossing a screen edge is centered, so 864 high on 1080 gives a top of 108.
        /// </summary>
        public void windowChkCenter(Form f) {
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            if(f.FormBorderStyle == System.Windows.Forms.FormBorderStyle.Sizable || f.FormBorderStyle == System.Windows.Forms.FormBorderStyle.SizableToolWindow) {
                if(f.Height <= 0 || f.Height < f.MinimumSize.Height || f.Height >= rect.Height) {
                    f.Height = (int)Math.Floor(rect.Height * 0.8);
                }
                if(f.Width <= 0 || f.Width < f.MinimumSize.Width || f.Width >= rect.Width) {
                    f.Width = (int)Math.Floor(rect.Width * 0.8);
                }
            }

            if(f.Top <= 0 || (f.Top + f.Height) >= rect.Height) {
                f.Top = (rect.Height - f.Height) / 2;
            }
            if(f.Left <= 0 || (f.Left + f.Width) >= rect.Width) {
                f.Left = (rect.Width - f.Width) / 2;
            }
        }

        public void windowSetCenter(Form f) {
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            if(f.FormBorderStyle == System.Windows.Forms.FormBorderStyle.Sizable || f.FormBorderStyle == System.Windows.Forms.FormBorderStyle.SizableToolWindow) {
                // Unlike windowChkCenter there is no minimum-size check. The form is always
                // centred, e.g. 546x470 on 1920x1080 gives top 305 and left 687.
                if(f.Height <= 0 || f.Height >= rect.Height) {
                    f.Height = (int)Math.Floor(rect.Height * 0.8);
                }
                if(f.Width <= 0 || f.Width >= rect.Width) {
                    f.Width = (int)Math.Floor(rect.Width * 0.8);
                }
            }
            f.Top = (rect.Height - f.Height) / 2;
            f.Left = (rect.Width - f.Width) / 2;
        }

        public void windowSetTabs(Control f) {
            foreach(Control c in f.Controls) {
                // Compares exact types, so only plain Panels are searched recursively; every other
                // control loses its tab stop, and the form's key handlers drive keyboard use.
                if(c.GetType() != typeof(System.Windows.Forms.Panel)) {
                    c.TabStop = false;
                } else {
                    windowSetTabs(c);
                }
            }
        }

        private void listView1_RetrieveVirtualItem(System.Object sender, RetrieveVirtualItemEventArgs e) {
            try {
                // One cell per column: the blank hidden column, the seven-digit code, and
                // prefecture plus two address parts joined with no separator.
                string[] arr = new string[((ListView)sender).Columns.Count];
                arr[0] = "";
                arr[1] = data[e.ItemIndex].zipcode7;
                arr[2] = data[e.ItemIndex].pref + data[e.ItemIndex].addr1 + data[e.ItemIndex].addr2;

                e.Item = new ListViewItem(arr);
                if(listViewItemSelection.Count > 0) {
                    if(BeforeSelectedItem != null) {
                        BeforeSelectedItem.ForeColor = Lv1ForeColor;
                        BeforeSelectedItem.BackColor = Lv1BackColor;
                    }

                    BeforeSelectedItem = null;
                    // Colours are set when a row is built: the first selected index gets the
                    // highlight colours and every other row gets the normal ones.
                    if(e.ItemIndex == listViewItemSelection[0]) {
                        e.Item.ForeColor = Lv1SelectedForeColor;
                        e.Item.BackColor = Lv1SelectedBackColor;
                    } else {
                        e.Item.ForeColor = Lv1ForeColor;
                        e.Item.BackColor = Lv1BackColor;
                    }
                } else {
                    e.Item.ForeColor = Lv1ForeColor;
                    e.Item.BackColor = Lv1BackColor;
                }
            } catch(Exception) { }
        }
        private void listView1_ColumnWidthChanged(Object sender, ColumnWidthChangedEventArgs e) {
            ListView lv1 = (ListView)sender;

            for(int i = 0; i < lv1.Columns.Count; i++) {
                // Saves every column as CL1, CL2, CL3 in order; only CL2 is read back, by
                // dbOpengetWidth.
                _putini(H_RegKey, "CL" + (i + 1).ToString(), lv1.Columns[i].Width.ToString());
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Design-time layout. The list is anchored on all four sides, so it grows with the form
        /// and wndResize refits its last column. The Manual start position lets the constructor's
        /// saved Top and Left apply, and MinimumSize 546x470 is the size windowChkCenter checks.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(wndZipCodeWebSelect));
            this.listView1 = new ListView();
            this.Button2 = new Button();
            this.Button1 = new Button();
            this.SuspendLayout();

            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.Location = new Point(2, 2);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(524, 392);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
            this.listView1.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.listView1_RetrieveVirtualItem);
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);

            this.Button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Button2.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.Button2.Location = new Point(411, 400);
            this.Button2.Name = "Button2";
            this.Button2.Size = new Size(115, 25);
            this.Button2.TabIndex = 310;
            this.Button2.Text = "F9:閉じる";
            this.Button2.UseVisualStyleBackColor = true;
            this.Button2.Click += new EventHandler(this.Button2_Click);

            this.Button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Button1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.Button1.Location = new Point(292, 400);
            this.Button1.Name = "Button1";
            this.Button1.Size = new Size(115, 25);
            this.Button1.TabIndex = 309;
            this.Button1.Text = "F7:決定";
            this.Button1.UseVisualStyleBackColor = true;
            this.Button1.Click += new EventHandler(this.Button1_Click);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(530, 432);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.listView1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(546, 470);
            this.Name = "wndZipCodeWebSelect";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "郵便番号の検索";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
