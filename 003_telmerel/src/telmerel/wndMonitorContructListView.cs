/*
 * Shows a list of contracts for a set of customer codes and lets the user print, preview or export
 * it, or open related windows. The constructor restores the saved layout and shows a busy panel.
 * The Shown event then runs dbOpen, which filters the contracts and applies their change records
 * into the data array. It then sorts the rows by course key, inserts a header row before each
 * course group and feeds the rows to a virtual list view. The data array, dataSize and kensu are
 * shared by display, paging printout and Excel/CSV export. panel1's visibility marks loading or
 * printing in progress, and stopFlag lets the user cancel loading between customers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Printing;
using MySql.Data.MySqlClient;
using _500PRNMODULES;
using _900VB6LIKEMODULES;
using System.Linq;

namespace telmerel
{
	public class wndMonitorContructListView : Form
	{
		/// <summary>
		/// Key passed to v6._getini and v6._putini for this form's position, size, font settings
		/// and column widths; the constructor reads it and setSizeAndPosition and
		/// listView1_ColumnWidthChanged write it.
		/// </summary>
		private const string H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\WNDMONITORCONTRUCTLIST\VIEW";

		private _020_db db;
		private _010_Module md = null;
		private _008_Calc calc = null;
		private _005_Functions func = null;
		private _501_PrnBill bill = null;
		private _900_VB6Modules v6 = null;
		private _020_db_Pattern pat = null;

		private string wndName = "コース別契約リスト";
		private string prnWndName = "コース別契約リスト";
		private Color prnWndColor = Color.RoyalBlue;

		private _500_Prn pb = new _500_Prn();

		private ListView.SelectedIndexCollection listViewItemSelection;
		private Color Lv1SelectedForeColor = Color.White;
		private Color Lv1SelectedBackColor = Color.RoyalBlue;
		private Color Lv1ForeColor = Color.Black;
		private Color Lv1BackColor = Color.White;

		private int fontSize = 0;
		private bool fontBold;

		/// <summary>
		/// Set when the user confirms the cancel prompt during loading; dbOpen checks it after each
		/// customer and stops scanning, keeping the rows gathered so far.
		/// </summary>
		private bool stopFlag;

		/// <summary>
		/// STANDARD marks a contract row and SUBTOTAL a course header row that dbOpen inserts; list
		/// colouring and print page breaks depend on it.
		/// </summary>
		private enum LineType : uint
		{
			NONE = 0,
			STANDARD = 1,
			SUBTOTAL = 2,
		}
		/// <summary>
		/// One display row, with every field held as a string so the list, printout and export use
		/// it without conversion; hCourseIndex is the sort key built from hCourse and hCourseCount.
		/// </summary>
		private struct DType
		{
			public LineType lineType;
			public string tksCode;
			public string tksName;
			public string itemCode;
			public string itemName;
			public string itemstartDate;
			public string itemtanka;
			public string memo;
			public string hCourse;
			public string hCourseCount;
			public string hCourseIndex;
		};
		/// <summary>
		/// Search conditions from the caller: the customer codes to scan (tksCode, tksCodeSize),
		/// the date range, maker, item class, item code bounds and the course range, which appears
		/// only in the title.
		/// </summary>
		private _008_Calc.MONITORCONTRUCTLISTCONDITIONS dSet = null;

		/// <summary>
		/// Row store with a fixed capacity of 100000 rows including the course header rows; dbOpen
		/// fills it and the virtual list, printout and export read it by index.
		/// </summary>
		private DType[] data = new DType[100000];
		/// <summary>
		/// Number of used rows in data; after dbOpen it includes the inserted header rows.
		/// </summary>
		private int dataSize;
		/// <summary>
		/// Number of contract rows before the header rows are inserted; it is shown as the count
		/// and handed to the print document.
		/// </summary>
		private int kensu;

		/// <summary>
		/// Index into db.Course used to look up course names; it is also passed on when the
		/// conditions window is reopened with F8.
		/// </summary>
		private int hCourseNo = -1;

		/// <summary>
		/// Print document whose PrnLine keeps the next row to print across the separate prnPage
		/// calls of one print job.
		/// </summary>
		private sxPrintDocument pd = new sxPrintDocument();

		/// <summary>
		/// Customer code last printed on the current page, so that the code and name print only on
		/// a customer's first row.
		/// </summary>
		private string nowTksCode = "";

		private System.ComponentModel.IContainer components = null;
		internal Label Label4;
		internal Label Label2;
		internal Button Button6;
		internal Button Button5;
		internal Button Button4;
		internal Button Button3;
		private LVSearch listView1;
		internal Button Button1;
		internal Button Button7;
		internal Button Button2;
		internal Panel panel1;
		internal Button button9;
		internal Label panelLbl;
		internal ProgressBar panelPB;
		internal Button button8;
		internal Button button10;
		internal Button button11;
		private TextBox textBox1;

		public wndMonitorContructListView(int _hCourseNo, _008_Calc.MONITORCONTRUCTLISTCONDITIONS _dSet, _020_db _db)
		{
			InitializeComponent();

			db = _db;

			md = _db.Md;
			calc = _db.Calc;
			func = _db.Fn;
			bill = _db.PrnBill;
			pat = _db.Pattern;
			v6 = _db.v6;

			hCourseNo = _hCourseNo;
			dSet = _dSet;

			try
			{
				Cursor = Cursors.WaitCursor;

				Text = wndName;

				Icon = telmerel.Properties.Resources.qdeliicon;

				this.Text = wndName;
				// Saved bounds come back as 0 when nothing is stored; if all four are 0 the window
				// takes 80% of the primary screen, centred. For example, a 1920x1080 screen gives
				// height 864, width 1536, top 108 and left 192.
				int a = v6.intValue(v6._getini(H_RegKey, "TOP"));

				int b = v6.intValue(v6._getini(H_RegKey, "LEFT"));
				
				int c = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
				
				int d = v6.intValue(v6._getini(H_RegKey, "WIDTH"));

				if (a == 0 && b == 0 && c == 0 && d == 0)
				{
					Rectangle rect = Screen.PrimaryScreen.Bounds;
					
					c = (int)Math.Floor((rect.Height * 0.8));
					
					d = (int)Math.Floor((rect.Width * 0.8));
					
					a = ((rect.Height - c) / 2);

					b = ((rect.Width - d) / 2);
				}

				this.Top = a;
				this.Left = b;
				this.Height = c;
				this.Width = d;

				v6.windowChkCenter((Form)this);

				v6.windowButtonInitialize(this);
				v6.windowSetTabs(this);

				// When another instance of this form is already open, this window is offset 20
				// pixels from it; with several instances, the last one found in OpenForms decides.
				foreach (Form f in Application.OpenForms)
				{
					if (f.Handle != this.Handle && f.Name.Equals(this.Name))
					{
						Location = new Point(f.Left + 20, f.Top + 20);
					}
				}

				// Loading is started from Shown rather than here, so the busy panel is already on
				// screen while dbOpen runs.
				this.Shown += FormShown;
				this.FormClosing += WndClosing;
				this.KeyDown += FormKeyDown;
				this.KeyPress += FormKeyPress;
				this.ResizeEnd += FormResizeEnd;

				MouseWheel += FormMouseWheel;

				// KeyPreview lets FormKeyDown see the function keys and arrows even while textBox1
				// has the focus.
				this.KeyPreview = true;

				panel1.Dock = DockStyle.Fill;
				panel1.Visible = false;

				DoubleBuffered = true;

				listView1.Columns.Clear();
				listView1.FullRowSelect = true;
				listView1.HideSelection = true;
				listView1.GridLines = true;
				listView1.Sorting = System.Windows.Forms.SortOrder.None;
				listView1.View = View.Details;
				listView1.MultiSelect = false;

				// A size below 8, including the 0 returned when nothing is saved, falls back to
				// 12.
				fontSize = v6.intValue(v6._getini(H_RegKey, "FONTSIZE"));
				if (fontSize < 8)
					fontSize = 12;

				// The stored flag is inverted: "1" means regular and anything else bold, the same
				// encoding that setSizeAndPosition writes.
				fontBold = true;
				if (v6.intValue(v6._getini(H_RegKey, "FONTBOLD")) == 1)
					fontBold = false;

				fontset();

				// Columns are added while the list is not virtual; dbOpen switches VirtualMode on
				// once data is ready. Column 0 has width 0 and is never shown, and lvWidth numbers
				// the visible columns 2 to 8.
				listView1.VirtualMode = false;
				listView1.Columns.Add("", 0, HorizontalAlignment.Left);
				listView1.Columns.Add("順路No", lvWidth(2), HorizontalAlignment.Right);
				listView1.Columns.Add("コード", lvWidth(3), HorizontalAlignment.Right);
				listView1.Columns.Add("得意先名", lvWidth(4), HorizontalAlignment.Left);
				listView1.Columns.Add("商品名", lvWidth(5), HorizontalAlignment.Left);
				listView1.Columns.Add("契約日", lvWidth(6), HorizontalAlignment.Left);
				listView1.Columns.Add("契約パターン", lvWidth(7), HorizontalAlignment.Left);
				listView1.Columns.Add("単価", lvWidth(8), HorizontalAlignment.Right);

				// Keeps the live SelectedIndices collection, so later reads always see the current
				// selection.
				this.listViewItemSelection = listView1.SelectedIndices;

				listView1.Visible = true;

				wndResize();

				Label2.Text = wndName;
				Text = wndName;
				Label4.Text = "0件";

				// The busy panel covers the form from here until dbOpen hides it after loading.
				panelPB.Visible = false;
				this.panel1.Dock = DockStyle.Fill;
				this.panelLbl.Text = "取得中・・・";
				this.panel1.Visible = true;
	
				Text = wndName;
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
			}
		}

		private void FormShown(object sender, EventArgs e)
		{
			dbOpen();
		}

		/// <summary>
		/// While the busy panel is up, closing is cancelled and sent to the cancel prompt instead;
		/// size and position are saved in both cases.
		/// </summary>
		private void WndClosing(object sender, FormClosingEventArgs e)
		{
			if (panel1.Visible)
			{
				e.Cancel = true;
				functionMenu(9);
			}
			setSizeAndPosition();
		}

		private void FormResizeEnd(object sender, EventArgs e)
		{
			wndResize();
			setSizeAndPosition();
		}

		/// <summary>
		/// Bounds are saved only in the Normal state, so a maximised or minimised size never
		/// replaces the last normal one; the font settings are always saved.
		/// </summary>
		private void setSizeAndPosition()
		{
			if (WindowState == FormWindowState.Normal)
			{
				v6._putini(H_RegKey, "TOP", Top.ToString());
				v6._putini(H_RegKey, "LEFT", Left.ToString());
				v6._putini(H_RegKey, "HEIGHT", Height.ToString());
				v6._putini(H_RegKey, "WIDTH", Width.ToString());
			}
			v6._putini(H_RegKey, "FONTSIZE", fontSize.ToString());
			if (fontBold)
				v6._putini(H_RegKey, "FONTBOLD", "0");
			else
				v6._putini(H_RegKey, "FONTBOLD", "1");
		}

		/// <summary>
		/// Enter acts like F7. The arrow and page keys move the selection by hand and then put the
		/// focus back on textBox1, so the list itself never holds the keyboard focus.
		/// </summary>
		private void FormKeyDown(object sender, KeyEventArgs e)
		{
			Keys kc = e.KeyCode;
			
			if (kc == Keys.Return)
			{
				functionMenu(7);
				return;
			}

			switch (kc)
			{
				// Moves up one row, staying at row 0 when already at the top.
				case Keys.Up:
					if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
					{
						int idx = listViewItemSelection[0] - 1;
						if (idx < 0) idx = 0;
						listView1.Items[idx].Selected = true;
						listView1.EnsureVisible(idx);
					}
					textBox1.Focus();
					break;

				case Keys.Down:
					if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
					{
						int idx = listViewItemSelection[0] + 1;
						if (idx >= listView1.Items.Count) idx = listView1.Items.Count - 1;
						listView1.Items[idx].Selected = true;
						listView1.EnsureVisible(idx);
					}
					textBox1.Focus();
					break;

				// If the selection is not on the top visible row it jumps to that row, otherwise
				// it goes back one page. For example, with the top row 40 and 20 rows per page,
				// selection 45 goes to 40 and selection 40 goes to 20.
				case Keys.PageUp:
					if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
					{
						int maxCount = listView1.countPerPage();
						int nowNo = listViewItemSelection[0] - listView1.TopItem.Index;
						int idx = listViewItemSelection[0] - maxCount;
						if (nowNo > 0) idx = listView1.TopItem.Index;
						if (idx < 0) idx = 0;
						listView1.Items[idx].Selected = true;
						listView1.EnsureVisible(idx);
					}
					textBox1.Focus();
					break;

				// If the selection is inside the visible page it jumps to the last row of the next
				// page; for example, with top row 40, 20 rows per page and selection 45, it goes
				// to 40+20+20-1 = 79. The result is clamped to the last row.
				case Keys.PageDown:
					if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
					{
						int maxCount = listView1.countPerPage();
						int nowNo = listViewItemSelection[0] - listView1.TopItem.Index;
						int idx = listViewItemSelection[0] + maxCount;
						if (nowNo < maxCount) idx = (listView1.TopItem.Index + maxCount + maxCount) - 1;
						if (idx >= listView1.Items.Count) idx = listView1.Items.Count - 1;
						listView1.Items[idx].Selected = true;
						listView1.EnsureVisible(idx);
					}
					textBox1.Focus();
					break;

				case Keys.F1:
					functionMenu(1);
					break;

				case Keys.F2:
					functionMenu(2);
					break;

				case Keys.F3:
					functionMenu(3);
					break;

				case Keys.F4:
					functionMenu(4);
					break;

				case Keys.F5:
					functionMenu(5);
					break;

				case Keys.F6:
					functionMenu(6);
					break;

				case Keys.F7:
					functionMenu(7);
					break;

				case Keys.F8:
					functionMenu(8);
					break;

				// Ctrl+F9 recentres the window; plain F9 cancels loading or closes, as the F9
				// button does.
				case Keys.F9:
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						v6.windowSetCenter(this);
					}
					else
					{
						functionMenu(9);
					}
					break;
			}
		}

		/// <summary>
		/// Enter, Esc and Tab are marked handled on the form, so the focused text box does not
		/// process them.
		/// </summary>
		private void FormKeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') // Enter
			{
				e.Handled = true;
			}

			if (e.KeyChar == 27) // Esc
			{
				e.Handled = true;
			}

			if (e.KeyChar == '\t') // Tab
			{
				e.Handled = true;
			}
		}

		private void FormMouseWheel(object sender, MouseEventArgs e)
		{
			try
			{
				if (listView1.Items.Count > 1)
				{
					int maxCount = listView1.countPerPage();
					// One row a wheel notch, truncated toward zero: a Delta of 240 moves up 2 rows,
					// and negative deltas move down. The result is clamped to the list.
					int idx = listViewItemSelection[0] - (e.Delta / SystemInformation.MouseWheelScrollDelta);
					if (idx < 0) idx = 0;
					else if (idx >= listView1.Items.Count) idx = listView1.Items.Count - 1;
					listView1.Items[idx].Selected = true;
					listView1.EnsureVisible(idx);
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Each size button sets a fixed point size and applies it at once; the value is stored the
		/// next time setSizeAndPosition runs.
		/// </summary>
		private void Button6_Click(object sender, EventArgs e)
		{
			this.fontSize = 9;
			this.fontset();
		}

		private void Button5_Click(object sender, EventArgs e)
		{
			this.fontSize = 10;
			this.fontset();
		}

		private void Button4_Click(object sender, EventArgs e)
		{
			this.fontSize = 11;
			this.fontset();
		}

		private void Button3_Click(object sender, EventArgs e)
		{
			this.fontSize = 12;
			this.fontset();
		}

		private void button10_Click(object sender, EventArgs e)
		{
			this.fontSize = 14;
			this.fontset();
		}

		private void button11_Click(object sender, EventArgs e)
		{
			if (fontBold)
				fontBold = false;
			else
				fontBold = true;
			this.fontset();
		}

		/// <summary>
		/// Replaces the list font with a new one of the current size and weight; the rows are
		/// redrawn in it.
		/// </summary>
		private void fontset()
		{
			if (fontBold)
				listView1.Font = new Font("MS UI Gothic", fontSize, FontStyle.Bold);
			else
				listView1.Font = new Font("MS UI Gothic", fontSize, FontStyle.Regular);
		}

		private void Button7_Click(object sender, EventArgs e)
		{
			this.functionMenu(1);
		}

		private void Button1_Click(object sender, EventArgs e)
		{
			functionMenu(7);
		}

		private void Button2_Click(object sender, EventArgs e)
		{
			functionMenu(9);
		}

		private void button9_Click(object sender, EventArgs e)
		{
			this.functionMenu(9);
		}

		private void button8_Click(object sender, EventArgs e)
		{
			functionMenu(8);
		}

		/// <summary>
		/// Shared handler for the buttons, the function keys and double-click. It handles 1 (output
		/// menu), 7 (customer screen), 8 (conditions window) and 9 (cancel or close); other numbers
		/// do nothing.
		/// </summary>
		private void functionMenu(int index)
		{
			switch (index)
			{
				case 1:
					// The output selector's result picks the action: 1 print, 2 preview, 3 and 4
					// export with excelMode false or true, 5 hand the distinct customer codes to
					// func.functionExec.
					wndOutputPrnSel2 w = new wndOutputPrnSel2(this.Left, this.Top, this.Width, this.Height, prnWndName, prnWndColor,
							new wndOutputPrnSel2.prnSetting(prnSetting), db);

					if (w.ShowDialog() == DialogResult.OK)
					{
						switch (w.result)
						{
							case 1:
								this.prnListPrn(false);
								break;

							case 2:
								this.prnListPrn(true);
								break;

							case 3:
								this.ExcelCsvOutPut(false);
								break;

							case 4:
								this.ExcelCsvOutPut(true);
								break;

							case 5:
								if (dataSize > 0)
								{
									// Collects each customer code once, in list order. Capacity
									// tksCodeSize is enough because every customer row's code came
									// from dSet.tksCode; route header rows have none.
									string[] cData = new string[dSet.tksCodeSize];
									int cSize = 0;
									for (int i = 0; i < dataSize; i++)
									{
										bool flg = true;
										for (int ii = 0; ii < cSize; ii++)
										{
											if (cData[ii].Equals(data[i].tksCode))
											{
												flg = false;
												break;
											}
										}
										if (flg && data[i].tksCode.Length > 0)
										{
											cData[cSize] = data[i].tksCode;
											cSize++;
										}
									}

									// Copies the distinct codes into an array of exactly cSize
									// entries for the call below.
									string[] tksCodes = new string[cSize];
									for (int i = 0; i < cSize; i++)
										tksCodes[i] = cData[i];

									func.functionExec(_000_qdeli.M_TAKUHAI2, -1, 1, tksCodes);
								}
								break;
						}
					}
					textBox1.Focus();
					break;

				case 7:
					if (listViewItemSelection.Count > 0)
					{
						// The row index is the data index because the list is virtual; header rows
						// have an empty code, so selecting one opens nothing.
						string code = data[listViewItemSelection[0]].tksCode;
						if (code.Length > 0)
						{
							wndTks w2 = new wndTks(1, db.Tks.GetIndex(code), "", "", "", db);
							w2.Show();
						}
					}
					break;

				case 8:
					// Opens the conditions window with the same conditions and course index; this
					// list stays open.
					wndMonitorContructList w3 = new wndMonitorContructList(hCourseNo, dSet, db);
					w3.Show();
					break;

				case 9:

					// During loading, a confirmed prompt only sets stopFlag, and dbOpen stops
					// after the current customer. Otherwise the form closes with a Cancel result.
					if (panel1.Visible)
					{
						if (v6.sxMsgBoxYesNo("中止しますか？", Text) == DialogResult.OK)
						{
							this.stopFlag = true;
						}
					}
					else
					{
						DialogResult = DialogResult.Cancel;
						Close();
					}
					break;
			}
		}

		/// <summary>
		/// Runs once from Shown on the UI thread and calls Application.DoEvents to keep the window
		/// responsive. Exceptions in the database part are caught, so a failure leaves the rows
		/// gathered so far and the list, title and count are still set up.
		/// </summary>
		private void dbOpen()
		{
			this.stopFlag = false;
			this.dataSize = 0;

			panelLbl.Text = "取得中・・・";
			panel1.Visible = true;
			panelPB.Visible = false;

			dataSize = 0;

			try
			{
				using (MySqlConnection con = db.MySql.Connect())
				{
					string startDate;
					startDate = dSet.startDate;
					// Dates are compared as strings, so an empty start becomes "0000/00/00" and an
					// empty end "9999/99/99", which sort before and after any date written in the
					// same form.
					if (startDate.Length == 0)
						startDate = "0000/00/00";
					string endDate;
					endDate = dSet.endDate;
					if (endDate.Length == 0)
						endDate = "9999/99/99";

					int pbValue = 0;
					try
					{
						// The progress bar moves one step per customer code, up to tksCodeSize.
						panelPB.Minimum = 0;
						panelPB.Maximum = dSet.tksCodeSize;
						panelPB.Value = pbValue;
						panelPB.Visible = true;
						this.Refresh();
						Application.DoEvents();
					}
					catch (Exception exx)
					{
					}

					// Bills and contracts are read once and then filtered in memory for every
					// customer.
					List<_008_Calc.DBBILLINDEX> billList = calc.BillDbList(con);
					List<_008_Calc.DBCONTRACT> contractList = calc.ContractDbList(con);

					for (int i = 0; i < dSet.tksCodeSize; i++)
					{
						int tksIndex;
						string code = dSet.tksCode[i];
						tksIndex = db.Tks.GetIndex(code);

						pbValue++;
						if (pbValue <= panelPB.Maximum)
						{
							panelPB.Value = pbValue;
						}

						try
						{
							// Base contracts are the customer's rows with a non-empty BaseIndexStr
							// whose Date1..Date2 period overlaps the requested range, meaning it
							// starts on or before endDate and ends on or after startDate.
							foreach (_008_Calc.DBCONTRACT w1 in contractList
									   .Where(x => x.TksIndex == tksIndex)		        /* 対象の得意先のみ                           */
									   .OrderBy(x => x.IndexStr).ToList())              /* 親となる契約パターンを探す                 */
							{
								string baseIndex;
								string wDate1;
								string wDate2;
								baseIndex = w1.BaseIndexStr;
								wDate1 = w1.Date1;
								if (wDate1.Length == 0)
									wDate1 = "0000/00/00";
								wDate2 = w1.Date2;
								if (wDate2.Length == 0)
									wDate2 = "9999/99/99";
								
								if (baseIndex.Length > 0
								       && wDate1.CompareTo(endDate) <= 0
								       && wDate2.CompareTo(startDate) >= 0)
								{
									string itemCode;
									itemCode = db.Item.GetCodeFromIndex(w1.ItemIndex);

									bool flg = true;
									
									// Maker and item class must match exactly when given. item1
									// and item2 are inclusive numeric bounds on the item code
									// through intValue; for example, item1 "100" and item2 "200"
									// keep codes 100 to 200.
									if (dSet.maker.Length > 0)
									{
										string f;
										f = db.Item.GetMaker(itemCode);
										if (! dSet.maker.Equals(f))
										{
											flg = false;
										}
									}

									if (dSet.itemClass.Length > 0)
									{
										string f;
										f = db.Item.GetItemClass(itemCode);
										if (! dSet.itemClass.Equals(f))
										{
											flg = false;
										}
									}

									if (dSet.item1.Length > 0 && v6.intValue(dSet.item1) > v6.intValue(itemCode)) flg = false;
									if (dSet.item2.Length > 0 && v6.intValue(dSet.item2) < v6.intValue(itemCode)) flg = false;

									if (flg)
									{
										int p;
										// Pattern number, day values and unit price start from the
										// base contract. D[1..35] is copied into d1[0..34], and
										// the 36th slot is left unset.
										string[] d1 = new string[36];
										decimal tankaB;

										p = v6.intValue(w1.P);
										for (int i1 = 0; i1 < 35; i1++)
										{
											d1[i1] = w1.D[i1 + 1];
										}
										tankaB = v6.decimalValue(w1.Tanka);

										try
										{
											// Change records that point at this base through
											// RefIndexStr are applied in IndexStr order, so a
											// later record overrides an earlier one. Types 3 and 4
											// whose period covers startDate drop the contract, and
											// type 2 is ignored. Any other type that overlaps the
											// range and has Date1 different from Date2 replaces
											// the pattern and, when TankaChange is 1, the unit
											// price.
											foreach (_008_Calc.DBCONTRACT w2 in contractList
											   .Where(x => x.TksIndex == tksIndex && x.RefIndexStr.Equals(baseIndex))     /* 対象の得意先、パターンのみ                 */
											   .OrderBy(x => x.IndexStr).ToList())              /* 変更日歩順に変える                         */
											{
												string w2Date1;
												string w2Date2;
												w2Date1 = w2.Date1;
												if (w2Date1.Length == 0)
													w2Date1 = "0000/00/00";
												w2Date2 = w2.Date2;
												if (w2Date2.Length == 0)
													w2Date2 = "9999/99/99";

												switch (v6.intValue(w2.TypeStr))
												{
													case 3:
														if (w2Date1.CompareTo(startDate) <= 0
															&& w2Date2.CompareTo(startDate) >= 0)
														{
															flg = false;
														}
														break;

													case 4:
														if (w2Date1.CompareTo(startDate) <= 0
															&& w2Date2.CompareTo(startDate) >= 0)
														{
															flg = false;
														}
														break;

													case 2:
														break;

													default:
														if (w2Date1.CompareTo(endDate) <= 0
															&& w2Date2.CompareTo(startDate) >= 0
															&& (! w2Date1.Equals(w2Date2))
															)
														{
															p = v6.intValue(w2.P);
															for (int i1 = 0; i1 < 35; i1++)
															{
																d1[i1] = w2.D[i1 + 1];
															}
															if (v6.intValue(w2.TankaChange) == 1)
															{
																tankaB = v6.decimalValue(w2.Tanka);
															}
														}
														break;
												}
											}
										}
										catch (Exception ex2)
										{
										}

										// The pattern text comes from pat.intoroduceString. The
										// course and its count are looked up at dSet.startDate as
										// given, which may be empty. hCourseIndex joins
										// v6.getINDEXKETA of both values and is the only sort key.
										if (flg)
										{
											data[dataSize].lineType = LineType.STANDARD;
											data[dataSize].tksCode = code;
											data[dataSize].tksName = db.Tks.GetName(code);
											data[dataSize].itemCode = itemCode;
											data[dataSize].itemName = db.Item.GetName(itemCode);
											data[dataSize].itemstartDate = wDate1;
											data[dataSize].itemtanka = tankaB.ToString();
											data[dataSize].memo = pat.intoroduceString(p, d1, true);
											data[dataSize].hCourse = db.Tks.GetHaitatsuCourse(code, dSet.startDate, telmerel._020_db_Tks.HMODE.UNCHECK, billList, con);
											data[dataSize].hCourseCount = db.Tks.GetHaitatsuCourseCount(code, dSet.startDate, telmerel._020_db_Tks.HMODE.UNCHECK, billList, con);
											data[dataSize].hCourseIndex = v6.getINDEXKETA(data[dataSize].hCourse) + v6.getINDEXKETA(data[dataSize].hCourseCount);
											dataSize++;
										}
									}
								}
							}
						}
						catch (Exception ex1)
						{
						}

						// DoEvents lets the F9 or cancel button run between customers, and
						// stopFlag is checked only at this point.
						Application.DoEvents();

						if (this.stopFlag)
						{
							break;
						}
					}
					con.Close();
				}
			}
			catch (Exception ex)
			{
			}
			// Sorts rows 0..dataSize-1 on hCourseIndex.
			if (dataSize > 1)
			{
				dbSort(0, dataSize - 1);
			}

			// The count shown and printed excludes the header rows added below.
			this.kensu = dataSize;

			// Works from a copy so that data can be rebuilt in place. A SUBTOTAL row carrying the
			// course code and name is inserted wherever hCourse differs from the row before; for
			// example, courses A, A, B become header A, row, row, header B, row, so 3 rows become
			// 5.
			if (dataSize > 0)
			{
				DType[] cData = new DType[dataSize * 2];
				int cSize = 0;
				for (int i = 0; i < dataSize; i++)
				{
					cData[cSize] = data[i];
					cSize++;
				}
				dataSize = 0;
				string oldhCourse = "";
				for (int i = 0; i < cSize; i++)
				{
					if (! oldhCourse.Equals(cData[i].hCourse))
					{
						data[dataSize].lineType = LineType.SUBTOTAL;
						data[dataSize].tksCode = "";
						data[dataSize].tksName = "<< [" + cData[i].hCourse + "]" + db.Course[hCourseNo].GetName(cData[i].hCourse) + " >>";
						data[dataSize].itemCode = "";
						data[dataSize].itemName = "";
						data[dataSize].itemstartDate = "";
						data[dataSize].itemtanka = "";
						data[dataSize].memo = "";
						data[dataSize].hCourse = "";
						data[dataSize].hCourseCount = "";
						data[dataSize].hCourseIndex = "";
						dataSize++;
						oldhCourse = cData[i].hCourse;
					}
					data[dataSize] = cData[i];
					dataSize++;
				}
			}

			panelPB.Visible = false;
			this.Refresh();
			Application.DoEvents();

			// From here the list has no items of its own; it asks listView1_RetrieveVirtualItem
			// for each row index it draws.
			listView1.Items.Clear();
			listView1.VirtualMode = true;
			listView1.VirtualListSize = dataSize;
			try
			{
				listViewItemSelection.Clear();
				if (listView1.Items.Count > 0)
				{
					listView1.Items[0].Selected = true;
				}
			}
			catch (Exception ex)
			{
			}

			// Builds the title from the conditions. Substring(2, 8) drops the first two characters
			// of a 10-character date, so a four-digit year is shown with two digits. Course, maker
			// and class are added as a bracketed code plus a short name.
			string titleStr;
			titleStr = wndName;
			if (dSet.startDate.Length > 0)
			{
				titleStr = titleStr + dSet.startDate.Substring(2, 8) + "～";
			}
			if (dSet.endDate.Length > 0)
			{
				if (dSet.startDate.Length == 0)
				{
					titleStr = titleStr + "～";
				}
				titleStr = titleStr + dSet.endDate.Substring(2, 8);
			}
			if (dSet.course1.Length > 0)
			{
				titleStr = titleStr + " [" + dSet.course1 + "]" + db.Course[hCourseNo].GetShortName(dSet.course1) + "～";
			}
			if (dSet.course2.Length > 0)
			{
				if (dSet.course1.Length == 0)
				{
					titleStr = titleStr + " ～";
				}
				titleStr = titleStr + " [" + dSet.course2 + "]" + db.Course[hCourseNo].GetShortName(dSet.course2);
			}
			if (dSet.maker.Length > 0)
			{
				titleStr = titleStr + " [" + dSet.maker + "]" + db.Maker.GetShortName(dSet.maker);
			}
			if (dSet.itemClass.Length > 0)
			{
				titleStr = titleStr + " [" + dSet.itemClass + "]" + db.ItemClass.GetShortName(dSet.itemClass);
			}

			Label2.Text = v6.vbStrNarrow(titleStr);
			// The count label is moved to sit 4 pixels to the right of the title label, whose
			// width depends on the text.
			Label4.Left = Label2.Left + Label2.Width + 4;
			Label4.Top = Label2.Top;
			Label4.Text = kensu.ToString() + " 件";

			this.panel1.Visible = false;

			textBox1.Focus();
		}

		/// <summary>
		/// In-place quicksort of data[L..R] on hCourseIndex using the middle element as pivot; the
		/// two scans swap out-of-place rows until they cross. It then recurses on the left and
		/// right parts. It is not stable, so rows with equal keys do not keep their load order.
		/// </summary>
		private void dbSort(int L, int R)
		{
			try
			{
				int Lp, Rp;
				string cData;
				Lp = L;
				Rp = R;
				cData = data[(L + R) / 2].hCourseIndex;
				try
				{
					while (true)
					{
						string cLp = data[Lp].hCourseIndex;
						while (cLp.CompareTo(cData) < 0)
						{
							Lp++;
							cLp = data[Lp].hCourseIndex;
						}
						string cRp = data[Rp].hCourseIndex;
						while (cRp.CompareTo(cData) > 0)
						{
							Rp--;
							cRp = data[Rp].hCourseIndex;
						}
						if (Lp >= Rp) break;
						DType swapTmp = data[Lp];
						data[Lp] = data[Rp];
						data[Rp] = swapTmp;
						Lp++;
						Rp--;
					}
				}
				catch (Exception ex)
				{
				}

				if (L < Lp - 1)
				{
					dbSort(L, Lp - 1);
				}
				if (Rp + 1 < R)
				{
					dbSort(Rp + 1, R);
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Builds the eight cells for one row on demand. Course count, code and name are left blank
		/// when the row has the same customer code as the row above, so a customer's contracts read
		/// as one block. The selected row is coloured here because the virtual list does not do it,
		/// and header rows are shown white on grey.
		/// </summary>
		private void listView1_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			try
			{
				string[] str = new string[((LVSearch)sender).Columns.Count];
				str[0] = "";
				bool sameTks = false;
				if (e.ItemIndex > 0 && data[e.ItemIndex].tksCode.Equals(data[e.ItemIndex - 1].tksCode)) sameTks = true;
				if (sameTks)
				{
					str[1] = "";
					str[2] = "";
					str[3] = "";
				}
				else
				{
					str[1] = data[e.ItemIndex].hCourseCount;
					str[2] = data[e.ItemIndex].tksCode;
					str[3] = data[e.ItemIndex].tksName;
				}
				str[4] = data[e.ItemIndex].itemName;
				str[5] = data[e.ItemIndex].itemstartDate;
				str[6] = data[e.ItemIndex].memo;
				str[7] = data[e.ItemIndex].itemtanka;
				e.Item = new ListViewItem(str);
				bool isSelect = false;
				if (listViewItemSelection.Count > 0
				 && e.ItemIndex == listViewItemSelection[0])
				{
					isSelect = true;
				}
				if (isSelect)
				{
					e.Item.ForeColor = Lv1SelectedForeColor;
					e.Item.BackColor = Lv1SelectedBackColor;
				}
				else if (data[e.ItemIndex].lineType == LineType.SUBTOTAL)
				{
					e.Item.ForeColor = Color.White;
					e.Item.BackColor = Color.DimGray;
				}
				else
				{
					e.Item.ForeColor = Color.Black;
					e.Item.BackColor = Color.White;
				}
			}
			catch (Exception ex)
			{
			}
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			functionMenu(7);
		}

		private void listView1_TopIndexChanged(object sender)
		{
			try
			{
				LVSearch lv = (LVSearch)sender;
				if (lv.Items.Count > 1)
				{
					int topNo = lv.TopItem.Index;
					int maxCount = lv.countPerPage();
					int selNo = listViewItemSelection[0];

					// Keeps the selection on a visible row after scrolling: a selection above the
					// top row moves to the top row.
					if (selNo < topNo)
					{
						lv.Items[topNo].Selected = true;
						lv.EnsureVisible(topNo);
					}
					else if (topNo + maxCount < selNo)
					{
						// A selection more than a page below the top row moves to row topNo +
						// maxCount; for example, with top row 100 and 20 rows per page, selection
						// 150 moves to 120.
						lv.Items[topNo + maxCount].Selected = true;
						lv.EnsureVisible(topNo + maxCount);
					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Reads the saved width for a column number, keyed "CL" plus two digits (column 2 is
		/// "CL02"). The defaults are 60 for column 2, 80 for column 3 and 150 for the rest.
		/// </summary>
		private int lvWidth(int n)
		{
			string wNo = v6._getini(H_RegKey, "CL" + n.ToString("00"));
			if (wNo.Length == 0)
			{
				switch (n)
				{
					case 2:
						wNo = "60";
						break;

					case 3:
						wNo = "80";
						break;

					default:
						wNo = "150";
						break;
				}
			}

			return v6.intValue(wNo);
		}

		/// <summary>
		/// Stretches the progress bar across the busy panel at half the form height and centres the
		/// label two label heights above it.
		/// </summary>
		private void wndResize()
		{
			panelPB.Location = new Point(13, (this.Height / 2) - 13);
			panelPB.Width = panel1.Width - 31;
			panelLbl.Location = new Point((panel1.Width / 2) - (panelLbl.Width / 2), panelPB.Top - (panelLbl.Height * 2));
		}

		private void panel1_Resize(object sender, EventArgs e)
		{
			wndResize();
		}

		/// <summary>
		/// Saves every column width under its index plus one, so list column 1 becomes CL02 and
		/// matches lvWidth(2); the hidden column 0 is saved as CL01, which lvWidth never reads.
		/// </summary>
		private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			LVSearch lv = (LVSearch)sender;
			for (int i = 0; i < lv.Columns.Count; i++)
			{
				v6._putini(H_RegKey, "CL" + (i + 1).ToString("00"), lv.Columns[i].Width.ToString());
			}
		}

		private void listView1_Click(object sender, EventArgs e)
		{
			try
			{
				textBox1.Focus();
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Printer setup callback handed to the output selector and the preview window.
		/// </summary>
		private void prnSetting()
		{
			md.prnSetting_public();
		}

		/// <summary>
		/// A real print asks for confirmation and shows the busy panel, while a preview does not.
		/// Both set up the shared print document, and prnPage then draws each page.
		/// </summary>
		private void prnListPrn(bool preview)
		{
			bool errFlag = true;

			if (! preview)
			{
				errFlag = false;
				if (v6.sxMsgBox(this.prnWndName + "を印刷します", 17, this.prnWndName) == DialogResult.OK)
				{
					errFlag = true;
				}
			}

			if (errFlag)
			{
				if (!preview)
				{
					panelLbl.Text = "印刷中";
					panelPB.Visible = false;
					button9.Visible = false;
					wndResize();
					this.panel1.Visible = true;
					this.Refresh();
					Application.DoEvents();
				}

				string regPrinter = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";

				this.pd.PrinterSettings.PrinterName = this.pb.prnGetEnabledPrinter(v6._getini(regPrinter, "PRINTER"));

				// The handler is removed before it is added again, so repeated prints do not
				// attach prnPage twice.
				pd.PrintPage -= prnPage;
				// A4 is chosen when the printer lists it, otherwise its default paper stays. The
				// page is portrait, and margins come from the printer settings with negative
				// values clamped to 0.
				foreach (PaperSize paperSize in this.pd.PrinterSettings.PaperSizes)
				{
					if (paperSize.Kind == PaperKind.A4)
					{
						this.pd.DefaultPageSettings.PaperSize = this.pd.DefaultPageSettings.PaperSize = paperSize;
					}
				}

				this.pd.DefaultPageSettings.Landscape = false;

				this.pd.PrintPage += prnPage;

				int top = v6.intValue(v6._getini(regPrinter, "TOPMARGIN"));
				if (top < 0) top = 0;
				int left = v6.intValue(v6._getini(regPrinter, "LEFTMARGIN"));
				if (left < 0) left = 0;

				this.pd.DefaultPageSettings.Margins.Top = top;
				this.pd.DefaultPageSettings.Margins.Left = left;

				this.pd.PrinterSettings.Copies = 1;

				// PrnMax is the row count including header rows, and it bounds the row loop in
				// prnPage.
				this.pd.PrnMax = dataSize;
				this.pd.PrnKensu = kensu;
				this.pd.PB1 = this.panelPB;
				this.pd.BUTTON1 = this.button9;
				this.pd.TOTALPAGELABEL = null;

				if (preview)
				{
					wndOutputPrnPreview.printerSetting w = new wndOutputPrnPreview.printerSetting(prnSetting);
					wndOutputPrnPreview f = new wndOutputPrnPreview(this.prnWndName, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", this.pd, w,
						telmerel.Properties.Resources.qdeliicon, telmerel.Properties.Resources.Ba, telmerel.Properties.Resources.Bb, telmerel.Properties.Resources.Bc,
						telmerel.Properties.Resources.info1, telmerel.Properties.Resources.info2, telmerel.Properties.Resources.info3, telmerel.Properties.Resources.info4);
					f.ShowDialog();
				}
				else
				{
					this.pd.Print();
					this.panel1.Visible = false;
					// pd.Stop reports whether the print was stopped before the end, which picks
					// the closing message.
					if (this.pd.Stop)
					{
						v6.sxMsgBox("印刷を中止しました", 4, this.prnWndName);
					}
					else
					{
						v6.sxMsgBox("印刷しました", 4, this.prnWndName);
					}
				}
			}
		}

		private void prnOutPutDataSet()
		{
		}

		/// <summary>
		/// Draws one page per call, printing rows from pd.PrnLine until maxLine lines are used, a
		/// new course begins or the data ends. n is the current line: 0 is the title, 2 the column
		/// headings and data starts at 3.
		/// </summary>
		private void prnPage(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			g.PageUnit = GraphicsUnit.Pixel;

			string regPrinter = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";

			// Font size and lines per page come from the printer settings, with defaults of 12 and
			// 56.
			float zFontSize = v6.floatValue(this.pb.PrnGetValueFontStr(v6.floatValue(v6._getini(regPrinter, "FONTSIZE")), 12));
			string zFontName = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
			if (zFontName.Length == 0) zFontName = _500_Prn.fontGothic;

			Font f = new Font(zFontName, zFontSize);
			_500_Prn.PRNBASICSETTING k = this.pb.prnBasicSettingInitialize(e, g, f);

			e.HasMorePages = false;

			bool titleFlag = true;

			int n = 0;
			int maxLine = this.pb.prnGetValueLineMax(v6.floatValue(v6._getini(regPrinter, "LINEMAX")), 56F);
			// Reset on every page, so the first row of each page repeats the customer code and
			// name.
			nowTksCode = "";
			string prnLastCourseNumber = "";
			bool breakFlag = false;
			while (n < maxLine)
			{
				if (this.pd.PB1 != null && this.pd.PrnLine <= this.pd.PB1.Maximum)
				{
					try
					{
						this.pd.PB1.Value = this.pd.PrnLine;
					}
					catch (Exception zEx)
					{
					}
				}
				if (this.pd.PrnLine < this.pd.PrnMax)
				{
					e.HasMorePages = true;
				}
				else
				{
					this.pb.prn2ge(2, 1, "【" + prnLastCourseNumber + ":" + db.Course[hCourseNo].GetShortName(prnLastCourseNumber) + "】", g, f, Brushes.Black, k);
					this.pb.prn2ge(2, n + 1, "【" + prnLastCourseNumber + ":" + db.Course[hCourseNo].GetShortName(prnLastCourseNumber) + "】", g, f, Brushes.Black, k);

					e.HasMorePages = false;
					break;
				}

				// A header row that is not at the top of the page ends the page, so each course
				// starts on a new page. Header rows are never printed as lines; at the top of a
				// page they only advance PrnLine.
				if (n > 0 && data[pd.PrnLine].lineType == LineType.SUBTOTAL)
				{
					this.pb.prn2ge(2, 1, "【" + prnLastCourseNumber + ":" + db.Course[hCourseNo].GetShortName(prnLastCourseNumber) + "】", g, f, Brushes.Black, k);
					this.pb.prn2ge(2, n + 1, "【" + prnLastCourseNumber + ":" + db.Course[hCourseNo].GetShortName(prnLastCourseNumber) + "】", g, f, Brushes.Black, k);
					breakFlag = true;
					e.HasMorePages = true;
					break;
				}

				// Keeps a customer's rows together. lineChk is 3 plus 2 per row of that customer,
				// and if it is under maxLine-6 but does not fit in the space left, the page breaks
				// early. For example, with maxLine 56, n at 50 and 2 rows, lineChk is 7 and 50+7
				// >= 56, so the page breaks.
				if (!nowTksCode.Equals(data[pd.PrnLine].tksCode) && n != 0)
				{
					int nn;
					int lineChk = 3;
					nn = 0;
					string cCode = data[pd.PrnLine].tksCode;
					while (pd.PrnLine + nn < pd.PrnMax && cCode.Equals(data[pd.PrnLine + nn].tksCode))
					{
						nn++;
						lineChk += 2;
					}
					if (lineChk < maxLine - 6 && n + lineChk >= maxLine)
					{
						e.HasMorePages = true;
						break;
					}
				}

				if (titleFlag)
				{
					pd.TotalPageCount++;
					try
					{
						if (pd.TOTALPAGELABEL != null)
						{
							pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
						}
					}
					catch (Exception ex)
					{
					}
					this.pb.prn2ge(2, 0, this.Label2.Text, g, f, Brushes.Black, k);
					this.pb.prn2ge(74, 0, v6.timeNow(), g, f, Brushes.Black, k);
					this.pb.prn2ge(82, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, k);

					n = 2;
					this.pb.prnL3geBox(1, n, 94, (n + 1), g, f, Brushes.Gainsboro, k);
					this.pb.prn2ge(2, n, "コード", g, f, Brushes.Black, k);
					this.pb.prn2ge(9, n, "得意先名", g, f, Brushes.Black, k);
					this.pb.prn2ge(26, n, "商品名", g, f, Brushes.Black, k);
					this.pb.prn2ge(53, n, "契約日", g, f, Brushes.Black, k);
					this.pb.prn2ge(62, n, "契約パターン", g, f, Brushes.Black, k);
					this.pb.prn2ge(86, n, "単価", g, f, Brushes.Black, k);
					this.pb.prnL3geMatrix(new float[7] { 1, 8, 25, 52, 61, 85, 94 }, n, g, f, Pens.Black, k);

					n++;

					titleFlag = false;
				}

				if (data[pd.PrnLine].lineType != LineType.SUBTOTAL)
				{
					DType wType = data[pd.PrnLine];

					if (!nowTksCode.Equals(data[pd.PrnLine].tksCode))
					{
						// The name has full-width spaces turned into normal spaces; if it is
						// longer than 16 by lenB it is narrowed and then cut to 16.
						this.pb.prn2ge(2, n, v6.prnRightStr(wType.tksCode, 6), g, f, Brushes.Black, k);

						string str1 = wType.tksName.Replace("　", " ");
						if (v6.lenB(str1) > 16)
						{
							str1 = v6.vbStrNarrow(str1);
						}
						this.pb.prn2ge(9, n, v6.prnLeftStr(str1, 16), g, f, Brushes.Black, k);

						this.pb.prnL3geMatrix(new float[7] { 1, 8, 25, 52, 61, 85, 94 }, n, g, f, Pens.Black, k);
						nowTksCode = wType.tksCode;
					}

					string wk1;
					wk1 = wType.itemName;
					if (v6.lenB(wk1) > 26)
					{
						wk1 = v6.vbStrNarrow(wk1);
					}
					this.pb.prn2ge(26, n, v6.prnLeftStr(wk1, 26), g, f, Brushes.Black, k);

					string wk2;
					wk2 = wType.itemstartDate;
					// A date of 10 or more characters loses its first two, leaving 8.
					if (wk2.Length >= 10) wk2 = wk2.Substring(2, 8);
					this.pb.prn2ge(53, n, v6.prnLeftStr(wk2, 8), g, f, Brushes.Black, k);

					// The pattern text loses one fixed word and is trimmed. If it is still longer
					// than 23 by lenB, commas and spaces are removed and it prints at 90% of the
					// font size with up to 29 allowed.
					wk2 = v6.srTrim(wType.memo.Replace("毎週", ""));
					if (v6.lenB(wk2) > 23)
					{
						wk2 = wk2.Replace(",", "").Replace(" ", "");
						using (Font f2 = new Font(zFontName, zFontSize * 0.9F))
						{
							this.pb.prn2ge(62, n + 0.1F, v6.prnLeftStr(wk2, 29), g, f2, Brushes.Black, k);
						}
					}
					else
					{
						this.pb.prn2ge(62, n, v6.prnLeftStr(wk2, 23), g, f, Brushes.Black, k);
					}

					this.pb.prn2ge(86, n, v6.prnRightStr(wType.itemtanka, 7), g, f, Brushes.Black, k);
					this.pb.prnL3geMatrix(new float[6] { 1, 25, 52, 61, 85, 94 }, n, g, f, Pens.Black, k);

					prnLastCourseNumber = data[pd.PrnLine].hCourse;

					n++;
				}

				pd.PrnLine++;
			}

			// A page that breaks inside a course gets the course label and a continuation note;
			// after a course break the labels are already printed.
			if (e.HasMorePages)
			{
				if (!breakFlag)
				{
					this.pb.prn2ge(2, 1, "【" + prnLastCourseNumber + ":" + db.Course[hCourseNo].GetShortName(prnLastCourseNumber) + "】", g, f, Brushes.Black, k);
					this.pb.prn2ge(2, n + 1, "▽次ページへ続く", g, f, Brushes.Black, k);
				}
			}

			// A stop request from the print document ends the job even when more rows remain.
			if (pd.Stop)
			{
				e.HasMorePages = false;
			}
			// The page font is created and disposed on each call.
			f.Dispose();
		}


		//=======================================================================
		//
		//		EXCEL・CSV出力
		//
		//=======================================================================
		private void ExcelCsvOutPut(bool excelMode)
		{
			wndEXCELCSVOut.getDataCount m1 = new wndEXCELCSVOut.getDataCount(ExcelCsvOutPut_getDataCount);
			wndEXCELCSVOut.getFieldCount m2 = new wndEXCELCSVOut.getFieldCount(ExcelCsvOutPut_getFieldCount);
			wndEXCELCSVOut.getData m3 = new wndEXCELCSVOut.getData(ExcelCsvOutPut_getData);
			wndEXCELCSVOut.getDataSet m4 = new wndEXCELCSVOut.getDataSet(prnOutPutDataSet);

			bool newExcel = true;
			if (v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "XLFORMAT")) == 2)
			{
				newExcel = false;
			}
			wndEXCELCSVOut f = new wndEXCELCSVOut(prnWndName, prnWndName, excelMode, m3, m1, m2, m4, newExcel, telmerel.Properties.Resources.qdeliicon, telmerel.Properties.Resources.Ba, telmerel.Properties.Resources.Bb, telmerel.Properties.Resources.Bc,
				telmerel.Properties.Resources.info1, telmerel.Properties.Resources.info2, telmerel.Properties.Resources.info3, telmerel.Properties.Resources.info4);
			f.ShowDialog();
		}

		/// <summary>
		/// Includes the header rows, so they are exported as lines with only the name column
		/// filled.
		/// </summary>
		private int ExcelCsvOutPut_getDataCount()
		{
			return dataSize;
		}

		private int ExcelCsvOutPut_getFieldCount()
		{
			return 8;
		}

		/// <summary>
		/// Fills row 0 with the column titles and row i+1 from data[i], stepping the export's
		/// progress bar up to its maximum. After each row it checks the window's STOP flag so the
		/// export can be stopped. It returns false in every case, and exceptions are caught.
		/// </summary>
		private bool ExcelCsvOutPut_getData(System.Windows.Forms.IWin32Window owner, ref string[,] dataStr, int dataCount, int dataFieldCount, object PB1)
		{
			bool errFlag = false;

			ProgressBar PB = (ProgressBar)PB1;

			wndEXCELCSVOut f = (wndEXCELCSVOut)owner;

			try
			{
				int n;
				n = 0;
				if (PB.Value < PB.Maximum) PB.Value++;
				dataStr[n, 0] = "順路No";
				dataStr[n, 1] = "得意先コード";
				dataStr[n, 2] = "得意先名";
				dataStr[n, 3] = "商品コード";
				dataStr[n, 4] = "商品名";
				dataStr[n, 5] = "契約日";
				dataStr[n, 6] = "契約パターン";
				dataStr[n, 7] = "単価";
				n++;

				for (int i = 0; i < dataCount; i++)
				{
					if (PB.Value < PB.Maximum) PB.Value++;
					dataStr[n, 0] = data[i].hCourseCount;
					dataStr[n, 1] = data[i].tksCode;
					dataStr[n, 2] = data[i].tksName;
					dataStr[n, 3] = data[i].itemCode;
					dataStr[n, 4] = data[i].itemName;
					dataStr[n, 5] = data[i].itemstartDate;
					dataStr[n, 6] = data[i].memo;
					dataStr[n, 7] = data[i].itemtanka;
					n++;

					Application.DoEvents();
					if (f.STOP) break;
				}
			}
			catch (Exception e)
			{

			}
			return errFlag;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and wires their click, resize and list events; the constructor then
		/// replaces the title, size, position, font and list columns set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.Label4 = new Label();
			this.Label2 = new Label();
			this.Button6 = new Button();
			this.Button5 = new Button();
			this.Button4 = new Button();
			this.Button3 = new Button();
			this.Button1 = new Button();
			this.Button7 = new Button();
			this.Button2 = new Button();
			this.panel1 = new Panel();
			this.button9 = new Button();
			this.panelLbl = new Label();
			this.panelPB = new ProgressBar();
			this.button8 = new Button();
			this.listView1 = new LVSearch();
			this.button10 = new Button();
			this.button11 = new Button();
			this.textBox1 = new TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Label4
			// 
			this.Label4.AutoSize = true;
			this.Label4.BackColor = Color.RoyalBlue;
			this.Label4.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Label4.ForeColor = Color.White;
			this.Label4.Location = new Point(132, 7);
			this.Label4.Name = "Label4";
			this.Label4.Size = new Size(61, 16);
			this.Label4.TabIndex = 89;
			this.Label4.Text = "0000件";
			this.Label4.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.BackColor = Color.Transparent;
			this.Label2.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Label2.ForeColor = Color.RoyalBlue;
			this.Label2.Location = new Point(7, 7);
			this.Label2.Name = "Label2";
			this.Label2.Size = new Size(127, 16);
			this.Label2.TabIndex = 88;
			this.Label2.Text = "解約商品リスト";
			// 
			// Button6
			// 
			this.Button6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.Button6.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Button6.Location = new Point(837, 3);
			this.Button6.Name = "Button6";
			this.Button6.Size = new Size(37, 20);
			this.Button6.TabIndex = 93;
			this.Button6.Text = "9";
			this.Button6.UseVisualStyleBackColor = true;
			this.Button6.Click += new EventHandler(this.Button6_Click);
			// 
			// Button5
			// 
			this.Button5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.Button5.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Button5.Location = new Point(796, 3);
			this.Button5.Name = "Button5";
			this.Button5.Size = new Size(37, 20);
			this.Button5.TabIndex = 92;
			this.Button5.Text = "10";
			this.Button5.UseVisualStyleBackColor = true;
			this.Button5.Click += new EventHandler(this.Button5_Click);
			// 
			// Button4
			// 
			this.Button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.Button4.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Button4.Location = new Point(755, 3);
			this.Button4.Name = "Button4";
			this.Button4.Size = new Size(37, 20);
			this.Button4.TabIndex = 91;
			this.Button4.Text = "11";
			this.Button4.UseVisualStyleBackColor = true;
			this.Button4.Click += new EventHandler(this.Button4_Click);
			// 
			// Button3
			// 
			this.Button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.Button3.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Button3.Location = new Point(715, 3);
			this.Button3.Name = "Button3";
			this.Button3.Size = new Size(37, 20);
			this.Button3.TabIndex = 90;
			this.Button3.Text = "12";
			this.Button3.UseVisualStyleBackColor = true;
			this.Button3.Click += new EventHandler(this.Button3_Click);
			// 
			// Button1
			// 
			this.Button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Button1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Button1.Location = new Point(567, 424);
			this.Button1.Name = "Button1";
			this.Button1.Size = new Size(133, 25);
			this.Button1.TabIndex = 97;
			this.Button1.Text = "F7:得意先台帳";
			this.Button1.UseVisualStyleBackColor = true;
			this.Button1.Click += new EventHandler(this.Button1_Click);
			// 
			// Button7
			// 
			this.Button7.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.Button7.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Button7.Location = new Point(10, 424);
			this.Button7.Name = "Button7";
			this.Button7.Size = new Size(81, 25);
			this.Button7.TabIndex = 96;
			this.Button7.Text = "F1:出力";
			this.Button7.UseVisualStyleBackColor = true;
			this.Button7.Click += new EventHandler(this.Button7_Click);
			// 
			// Button2
			// 
			this.Button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Button2.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.Button2.Location = new Point(781, 424);
			this.Button2.Name = "Button2";
			this.Button2.Size = new Size(92, 25);
			this.Button2.TabIndex = 95;
			this.Button2.Text = "F9:閉じる";
			this.Button2.UseVisualStyleBackColor = true;
			this.Button2.Click += new EventHandler(this.Button2_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.button9);
			this.panel1.Controls.Add(this.panelLbl);
			this.panel1.Controls.Add(this.panelPB);
			this.panel1.Location = new Point(310, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(219, 155);
			this.panel1.TabIndex = 324;
			this.panel1.Resize += new EventHandler(this.panel1_Resize);
			// 
			// button9
			// 
			this.button9.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button9.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.button9.Location = new Point(113, 116);
			this.button9.Name = "button9";
			this.button9.Size = new Size(92, 25);
			this.button9.TabIndex = 96;
			this.button9.Text = "F9:中止";
			this.button9.UseVisualStyleBackColor = true;
			this.button9.Click += new EventHandler(this.button9_Click);
			// 
			// panelLbl
			// 
			this.panelLbl.AutoSize = true;
			this.panelLbl.BackColor = Color.Transparent;
			this.panelLbl.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.panelLbl.ForeColor = Color.Gray;
			this.panelLbl.Location = new Point(20, 34);
			this.panelLbl.Name = "panelLbl";
			this.panelLbl.Size = new Size(110, 16);
			this.panelLbl.TabIndex = 17;
			this.panelLbl.Text = "取得中・・・";
			// 
			// panelPB
			// 
			this.panelPB.Location = new Point(23, 68);
			this.panelPB.Name = "panelPB";
			this.panelPB.Size = new Size(71, 14);
			this.panelPB.TabIndex = 0;
			// 
			// button8
			// 
			this.button8.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button8.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.button8.Location = new Point(700, 424);
			this.button8.Name = "button8";
			this.button8.Size = new Size(81, 25);
			this.button8.TabIndex = 325;
			this.button8.Text = "F8:戻る";
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += new EventHandler(this.button8_Click);
			// 
			// listView1
			// 
			this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listView1.Location = new Point(10, 26);
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(864, 393);
			this.listView1.TabIndex = 94;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.VirtualSelectedItems = null;
			this.listView1.TopIndexChanged += new LVSearch._TopIndexChanged(this.listView1_TopIndexChanged);
			this.listView1.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
			this.listView1.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.listView1_RetrieveVirtualItem);
			this.listView1.Click += new EventHandler(this.listView1_Click);
			this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
			// 
			// button10
			// 
			this.button10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.button10.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.button10.Location = new Point(675, 3);
			this.button10.Name = "button10";
			this.button10.Size = new Size(37, 20);
			this.button10.TabIndex = 326;
			this.button10.Text = "14";
			this.button10.UseVisualStyleBackColor = true;
			this.button10.Click += new EventHandler(this.button10_Click);
			// 
			// button11
			// 
			this.button11.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.button11.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.button11.Location = new Point(635, 3);
			this.button11.Name = "button11";
			this.button11.Size = new Size(37, 20);
			this.button11.TabIndex = 327;
			this.button11.Text = "B";
			this.button11.UseVisualStyleBackColor = true;
			this.button11.Click += new EventHandler(this.button11_Click);
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = BorderStyle.FixedSingle;
			this.textBox1.Location = new Point(34, 48);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(100, 19);
			this.textBox1.TabIndex = 328;
			// 
			// wndMonitorContructListView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(884, 454);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.Button1);
			this.Controls.Add(this.Button7);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.Button6);
			this.Controls.Add(this.Button5);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button11);
			this.Controls.Add(this.button10);
			this.Controls.Add(this.textBox1);
			this.MinimumSize = new Size(900, 492);
			this.Name = "wndMonitorContructListView";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "wndPaymentMonitorView";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
