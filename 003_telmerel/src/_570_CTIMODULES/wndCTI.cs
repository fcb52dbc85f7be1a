/*
 * Shows a list of incoming call records in a virtual ListView and hands the selected record to a
 * callback. The caller supplies a delegate that reloads the DataTable and per-row delegates that
 * read each field, so this form never reads columns by name except when reselecting a row after a
 * reload. dbOpen runs when the form is shown and through dbOpenExp. RetrieveVirtualItem then draws
 * rows on demand from the shared dataTable, colouring them by their popup flags and code. Window
 * bounds, font size and which of the four data columns are visible are read via v6._getini in the
 * constructor and written back via v6._putini when the form closes, all under H_RegKey.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using _570_CTIMODULES;

namespace _570_CTIMODULES {
	public class wndCTI:Form {
		public delegate string getID(int index,DataTable dt);
		public delegate string getTIME(int index,DataTable dt);
		public delegate string getTEL(int index,DataTable dt);
		public delegate string getCODE(int index,DataTable dt);
		public delegate string getNAME(int index,DataTable dt);
		public delegate bool getPOPUPED(int index,DataTable dt);
		public delegate bool getFLAG(int index,DataTable dt);
		public delegate DataTable getData(DataTable dt);
		/// <summary>
		/// The callback gets the selected row's fields plus v6 and this form, so it can act back on
		/// the window, for example by calling dbOpenExp.
		/// </summary>
		public delegate void ctiFunc(string idx,string tel,string code,bool popuped,bool flag,_900VB6LIKEMODULES._900_VB6Modules v6,wndCTI f);

		readonly string wndName="CTI";
		string H_RegKey;
		readonly _900VB6LIKEMODULES._900_VB6Modules v6;
		/// <summary>
		/// One flag per data column (time, ID, code, name); true means the column is visible. The
		/// stored LBLSTATUS values are inverted: 0 means visible, nonzero means hidden.
		/// </summary>
		bool[] lblStatus=new bool[4];
		/// <summary>
		/// Taken once from listView1.SelectedIndices; that collection reads the list's current
		/// selection each time it is used.
		/// </summary>
		System.Windows.Forms.ListView.SelectedIndexCollection listViewItemSelection;
		float fontSize=12;
		string tksString="得意先";
		DataTable dataTable=new DataTable();
		wndCTI.getData gd;
		wndCTI.getID gID;
		wndCTI.getTIME gTIME;
		wndCTI.getTEL gTEL;
		wndCTI.getCODE gCODE;
		wndCTI.getNAME gNAME;
		wndCTI.getPOPUPED gPOPUPED;
		wndCTI.getFLAG gFLAG;
		wndCTI.ctiFunc ctifunction;
		/// <summary>
		/// Holds the ID of the row last drawn as selected, so dbOpen can select the same record
		/// again after the table is reloaded.
		/// </summary>
		string selectlineindex="";

		private IContainer components=null;
		internal Button fontButton9;
		internal Button fontButton10;
		internal Button fontButton11;
		internal Button fontButton12;
		internal Label vLblDate;
		internal Label vLblID;
		internal Label vLblCode;
		internal Label vLblName;
		internal Button fontButton14;
		private _900VB6LIKEMODULES.LVSearch listView1;
		private Button button1;

		public wndCTI(string _tksString,string _H_RegKey,string _wndName,getData _gd,getID _gID,getTIME _gTIME,getTEL _gTEL,getCODE _gCODE,getNAME _gNAME,getPOPUPED _gPOPUPED,getFLAG _gFLAG,ctiFunc _ctifunction,_900VB6LIKEMODULES._900_VB6Modules _v6) {
			InitializeComponent();
			v6=_v6;
			H_RegKey=_H_RegKey;
			gd=_gd;
			gID=_gID;
			gTIME=_gTIME;
			gTEL=_gTEL;
			gCODE=_gCODE;
			gNAME=_gNAME;
			gPOPUPED=_gPOPUPED;
			gFLAG=_gFLAG;
			tksString=_tksString;
			ctifunction=_ctifunction;
			try {
				Cursor=Cursors.WaitCursor;
				Text=wndName;
				int top=v6.intValue(v6._getini(H_RegKey,"VIEWERTOP"));
				int left=v6.intValue(v6._getini(H_RegKey,"VIEWERLEFT"));
				int height=v6.intValue(v6._getini(H_RegKey,"VIEWERHEIGHT"));
				int width=v6.intValue(v6._getini(H_RegKey,"VIEWERWIDTH"));
				// Zero saved height and width means no bounds are stored. On a 1920x1080 screen
				// this gives top 216, left 216 (also derived from the screen height), height 540
				// and width 384.
				if(height==0&&width==0) {
					System.Drawing.Rectangle screen=Screen.PrimaryScreen.Bounds;
					top=screen.Height/5;
					left=screen.Height/5;
					height=screen.Height/2;
					width=screen.Width/5;
				}
				Top=top;
				Left=left;
				Width=width;
				Height=height;
				v6.windowChkCenter(this);
				v6.windowButtonInitialize(this);
				v6.windowSetTabs(this);
				this.Shown += new System.EventHandler(FormShown);
				FormClosing+=new FormClosingEventHandler(WndClosing);
				MouseWheel+=new MouseEventHandler(FormMouseWheel);

				KeyPreview=true;
				DoubleBuffered=true;
				this.listView1.Columns.Clear();
				this.listView1.FullRowSelect=true;
				this.listView1.HideSelection=true;
				this.listView1.GridLines=true;
				this.listView1.Sorting=SortOrder.None;
				this.listView1.View=View.Details;
				this.listView1.MultiSelect=false;
				fontSize=v6.intValue(v6._getini(H_RegKey,"FONTSIZE"));
				// Any size under 8, including an unset 0, becomes 12 and is written back.
				if(fontSize<8) {
					fontSize=12;
					v6._putini(H_RegKey,"FONTSIZE","12");
				}
				this.listView1.Font=new Font("MS UI Gothic",fontSize,FontStyle.Bold);
				this.listView1.VirtualMode=false;
				for(int i=0;i<4;i++) {
					this.lblStatus[i]=true;
					if(v6.intValue(v6._getini(H_RegKey,"LBLSTATUS"+i.ToString()))!=0) {
						this.lblStatus[i]=false;
					}
				}
				// Column 0 is a zero-width placeholder, so field n shows in column n+1.
				// RetrieveVirtualItem fills cells[0..4] to match these five columns.
				listView1.Columns.Add("",00,HorizontalAlignment.Left);
				// When each column is added, getWidth sums only columns 0..n, which already exist;
				// getWidthAll then recomputes once all columns are present.
				listView1.Columns.Add("着信日時",getWidth(0),HorizontalAlignment.Left);
				listView1.Columns.Add("着信ID",getWidth(1),HorizontalAlignment.Left);
				listView1.Columns.Add("コード",getWidth(2),HorizontalAlignment.Right);
				listView1.Columns.Add("名前",getWidth(3),HorizontalAlignment.Left);
				getWidthAll();

				vLblView();
				listViewItemSelection=listView1.SelectedIndices;
				listView1.Visible=true;
				// The button is moved off screen but keeps focus, so pressing Enter activates it
				// and runs function.
				this.button1.Top=-100;
				this.button1.Left=-100;
				Cursor=Cursors.Default;
			} catch(Exception) {
			}
		}

		private void FormShown(object sender,EventArgs e) {
			dbOpen();
			button1.Focus();
		}

		/// <summary>
		/// Bounds are saved only in the Normal state, so a minimized or maximized size is not
		/// stored. Label flags are saved inverted: visible becomes 0.
		/// </summary>
		private void WndClosing(object sender,FormClosingEventArgs e) {
			if(this.WindowState==FormWindowState.Normal) {
				v6._putini(H_RegKey,"VIEWERTOP",Top.ToString());
				v6._putini(H_RegKey,"VIEWERLEFT",Left.ToString());
				v6._putini(H_RegKey,"VIEWERHEIGHT",Height.ToString());
				v6._putini(H_RegKey,"VIEWERWIDTH",Width.ToString());
			}
			for(int i=0;i<4;i++) {
				int a=1;
				if(this.lblStatus[i]) {
					a=0;
				}
				v6._putini(H_RegKey,"LBLSTATUS"+i.ToString(),a.ToString());
			}
			v6._putini(H_RegKey,"FONTSIZE",this.fontSize.ToString());
		}

		private void button1_Click(object sender,EventArgs e) {
			function();
		}

		/// <summary>
		/// MultiSelect is false, so only the first selected index matters. Its fields are read with
		/// the same delegates that draw the row.
		/// </summary>
		private void function() {
			if(listViewItemSelection.Count>0) {
				int idx=listViewItemSelection[0];
				string id=gID(idx,dataTable);
				string code=gCODE(idx,dataTable);
				string tel=gTEL(idx,dataTable);
				bool popuped=gPOPUPED(idx,dataTable);
				bool flag=gFLAG(idx,dataTable);
				this.ctifunction(id,tel,code,popuped,flag,v6,this);
				button1.Focus();
			}
		}

		private void FormMouseWheel(object sender,MouseEventArgs e) {
			try {
				if(listView1.Items.Count>1) {
					listView1.countPerPage();
					// Integer division by the system wheel delta, so each notch up moves the selection one row up.
					// With no selection the indexer throws and the catch ignores the wheel.
					int index=listViewItemSelection[0]-(e.Delta/SystemInformation.MouseWheelScrollDelta);
					// Example: selected row 1 and one notch up (Delta 120, step 120) gives 1-1=0;
					// two notches give -1, which is clamped to 0.
					if(index<0)
						index=0;
					else if(index>=listView1.Items.Count)
						index=listView1.Items.Count-1;
					listView1.Items[index].Selected=true;
					listView1.EnsureVisible(index);
				}
			} catch(Exception) {
			}
		}

		/// <summary>
		/// gd receives the current table and returns the one to show. Switching to virtual mode
		/// with VirtualListSize set to the row count makes the list request rows through
		/// RetrieveVirtualItem after Invalidate.
		/// </summary>
		private void dbOpen() {
			try {
				dataTable=gd(dataTable);
				this.listView1.VirtualMode=true;
				this.listView1.VirtualListSize=dataTable.Rows.Count;
				this.listView1.Invalidate();
				try {
					// Matches the stored ID against the "IndexStr" column of each row. The inner
					// catch keeps a failed match from affecting the reload.
					if(selectlineindex.Length>0) {
						for(int i=0;i<dataTable.Rows.Count;i++) {
							if(((string)dataTable.Rows[i]["IndexStr"]).Equals(selectlineindex)) {
								this.listViewItemSelection.Clear();
								listView1.Items[i].Selected=true;
							}
						}
					}
				} catch(Exception) { }
			} catch(Exception) {
			}
		}
		/// <summary>
		/// Public refresh that reloads the data, restores a minimized window and scrolls to the
		/// first row. On an empty list Items[0] throws and the catch ignores it.
		/// </summary>
		public void dbOpenExp() {
			dbOpen();
			try {
				if(this.WindowState==FormWindowState.Minimized)
					this.WindowState=FormWindowState.Normal;
				listView1.TopItem=listView1.Items[0];
			} catch(Exception) { }
		}
		private void listView1_RetrieveVirtualItem(object sender,RetrieveVirtualItemEventArgs e) {
			try {
				// The array is sized by the column count; indexes 0..4 need the five columns added
				// in the constructor.
				string[] cells=new string[((_900VB6LIKEMODULES.LVSearch)sender).Columns.Count];
				if(e.ItemIndex<dataTable.Rows.Count) {
					string code=this.gCODE(e.ItemIndex,dataTable);
					cells[0]="";
					cells[1]=gTIME(e.ItemIndex,dataTable);
					cells[2]=gTEL(e.ItemIndex,dataTable);
					cells[3]=code;
					cells[4]=gNAME(e.ItemIndex,dataTable);
					e.Item=new ListViewItem(cells);
					bool popuped=gPOPUPED(e.ItemIndex,dataTable);
					bool flag=gFLAG(e.ItemIndex,dataTable);
					Color fc=Color.WhiteSmoke;
					Color bc=Color.DarkGray;
					// Popped-up rows without the flag are cyan. Rows that have not popped up are
					// gold unless their code is P, C or O; everything else stays gray.
					if(popuped) {
						if(flag==false) {
							fc=Color.LightCyan;
							bc=Color.DarkCyan;
						}
					} else {
						if(code.Equals("P")||code.Equals("C")||code.Equals("O")) {
							fc=Color.WhiteSmoke;
							bc=Color.DarkGray;
						} else {
							fc=Color.LemonChiffon;
							bc=Color.DarkGoldenrod;
						}
					}
					// The selected row swaps foreground and background, and drawing it records its
					// ID in selectlineindex for the next reload.
					if(listViewItemSelection.Count>0) {
						if(e.ItemIndex==listViewItemSelection[0]) {
							e.Item.ForeColor=fc;
							e.Item.BackColor=bc;
							this.selectlineindex=gID(e.ItemIndex,dataTable);
						} else {
							e.Item.ForeColor=bc;
							e.Item.BackColor=fc;
						}
					} else {
						e.Item.ForeColor=bc;
						e.Item.BackColor=fc;
					}
				} else {
					cells[0]="";
					cells[1]="";
					cells[2]="";
					cells[3]="";
					cells[4]="";
					e.Item=new ListViewItem(cells);
					e.Item.ForeColor=Color.DarkGray;
					e.Item.BackColor=Color.DarkGray;
				}
			} catch(Exception) {
			}
		}
		private void listView1_DoubleClick(object sender,EventArgs e) {
			function();
		}
		/// <summary>
		/// DoEvents lets the click's selection finish before focus moves to the hidden button, so
		/// Enter then acts on the new selection.
		/// </summary>
		private void listView1_Click(object sender,EventArgs e) {
			try {
				System.Windows.Forms.Application.DoEvents();
				this.ActiveControl=this.button1;
			} catch(Exception) {
			}
		}
		/// <summary>
		/// Keeps the selection on the visible page. Example: top 10, 20 rows per page, selected 35
		/// gives 10+20&lt;35, so row 30 is selected. With no selection the indexer throws and the
		/// catch ignores it.
		/// </summary>
		void listView1_TopIndexChanged(object sender) {
			try {
				_900VB6LIKEMODULES.LVSearch lv=(_900VB6LIKEMODULES.LVSearch)sender;
				if(lv.Items.Count>1) {
					int ti=lv.TopItem.Index;
					int iPage=lv.countPerPage();
					int si=listViewItemSelection[0];
					if(si<ti) {
						lv.Items[ti].Selected=true;
						lv.EnsureVisible(ti);
					} else if((ti+iPage)<si) {
						lv.Items[ti+iPage].Selected=true;
						lv.EnsureVisible((ti+iPage));
					}
				}
			} catch(Exception) {
			}
		}
		/// <summary>
		/// Columns are sized left to right so the last visible column fills the space left by the
		/// widths just set.
		/// </summary>
		private void getWidthAll() {
			listView1.Columns[0].Width=0;
			for(int x=0;x<4;x++) {
				listView1.Columns[x+1].Width=getWidth(x);
			}
		}
		/// <summary>
		/// Hidden columns get 0. A visible column followed by another visible column gets a fixed
		/// width scaled by fontSize. The last visible column gets the list width minus columns 0..n
		/// minus 5, or 22.22×fontSize if that is not positive. At size 12 with all columns shown:
		/// 173, 153, 93, then 434-419-5=10 for the name.
		/// </summary>
		private int getWidth(int n) {
			int result=0;
			if(this.lblStatus[n]) {
				int r=0;
				for(int i=n+1;i<4;i++) {
					if(lblStatus[i]) r++;
				}
				if(r==0) {
					r=0;
					for(int i=0;i<n+1;i++) {
						r+=listView1.Columns[i].Width;
					}
					r=listView1.Width-r-5;
					if(r<=0) {
						r=(int)(22.222221f*fontSize);
					}
					result=r;
				} else {
					switch(n) {
						case 0:
							result=(int)(14.444445f*fontSize);
							break;
						case 1:
							result=(int)(12.777778f*fontSize);
							break;
						case 2:
							result=(int)(7.7777777f*fontSize);
							break;
						default:
							break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each font button sets the size that is saved on close, replaces the list font and
		/// resizes the columns to that size.
		/// </summary>
		private void fontButton9_Click(object sender,EventArgs e) {
			this.fontSize=9;
			this.listView1.Font=new Font("MS UI Gothic",this.fontSize,FontStyle.Bold);
			getWidthAll();
		}

		private void fontButton10_Click(object sender,EventArgs e) {
			fontSize=10;
			listView1.Font=new Font("MS UI Gothic",fontSize,FontStyle.Bold);
			getWidthAll();
		}

		private void fontButton11_Click(object sender,EventArgs e) {
			fontSize=11;
			listView1.Font=new Font("MS UI Gothic",fontSize,FontStyle.Bold);
			getWidthAll();
		}

		private void fontButton12_Click(object sender,EventArgs e) {
			fontSize=12;
			listView1.Font=new Font("MS UI Gothic",fontSize,FontStyle.Bold);
			getWidthAll();
		}

		private void fontButton14_Click(object sender,EventArgs e) {
			fontSize=14;
			listView1.Font=new Font("MS UI Gothic",fontSize,FontStyle.Bold);
			getWidthAll();
		}

		/// <summary>
		/// Each label click toggles its column's visibility, then updates the label colours and the
		/// column widths.
		/// </summary>
		private void vLblDate_Click(object sender,EventArgs e) {
			int n=0;
			if(lblStatus[n]) {
				lblStatus[n]=false;
			} else {
				lblStatus[n]=true;
			}
			vLblView();
			getWidthAll();
		}

		private void vLblID_Click(object sender,EventArgs e) {
			int n=1;
			if(lblStatus[n]) {
				lblStatus[n]=false;
			} else {
				lblStatus[n]=true;
			}
			vLblView();
			getWidthAll();
		}

		private void vLblCode_Click(object sender,EventArgs e) {
			int n=2;
			if(lblStatus[n]) {
				lblStatus[n]=false;
			} else {
				lblStatus[n]=true;
			}
			vLblView();
			getWidthAll();
		}

		private void vLblName_Click(object sender,EventArgs e) {
			int n=3;
			if(lblStatus[n]) {
				lblStatus[n]=false;
			} else {
				lblStatus[n]=true;
			}
			vLblView();
			getWidthAll();
		}

		/// <summary>
		/// Refits the last visible column to the new list width.
		/// </summary>
		private void wndCTI_ResizeEnd(object sender,EventArgs e) {
			getWidthAll();

		}

		/// <summary>
		/// Visible columns show lemon text on goldenrod; hidden ones show goldenrod text on the
		/// form's background.
		/// </summary>
		private void vLblView() {
			if(lblStatus[0]) {
				vLblDate.ForeColor=Color.LemonChiffon;
				vLblDate.BackColor=Color.Goldenrod;
			} else {
				vLblDate.ForeColor=Color.Goldenrod;
				vLblDate.BackColor=this.BackColor;
			}
			if(this.lblStatus[1]) {
				vLblID.ForeColor=Color.LemonChiffon;
				vLblID.BackColor=Color.Goldenrod;
			} else {
				vLblID.ForeColor=Color.Goldenrod;
				vLblID.BackColor=this.BackColor;
			}
			if(lblStatus[2]) {
				vLblCode.ForeColor=Color.LemonChiffon;
				vLblCode.BackColor=Color.Goldenrod;
			} else {
				vLblCode.ForeColor=Color.Goldenrod;
				vLblCode.BackColor=this.BackColor;
			}
			if(lblStatus[3]) {
				vLblName.ForeColor=Color.LemonChiffon;
				vLblName.BackColor=Color.Goldenrod;
			} else {
				vLblName.ForeColor=Color.Goldenrod;
				vLblName.BackColor=this.BackColor;
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing&&(components!=null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires all events. The constructor later overrides HideSelection
		/// and moves button1 off screen.
		/// </summary>
		private void InitializeComponent() {
			this.fontButton9=new Button();
			this.fontButton10=new Button();
			this.fontButton11=new Button();
			this.fontButton12=new Button();
			this.vLblDate=new Label();
			this.vLblID=new Label();
			this.vLblCode=new Label();
			this.vLblName=new Label();
			this.fontButton14=new Button();
			this.listView1=new _900VB6LIKEMODULES.LVSearch();
			this.button1=new Button();
			this.SuspendLayout();
			// fontButton9
			this.fontButton9.Anchor=AnchorStyles.Top|AnchorStyles.Right;
			this.fontButton9.Font=new Font("MS UI Gothic",9.75F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.fontButton9.Location=new Point(401,3);
			this.fontButton9.Name="fontButton9";
			this.fontButton9.Size=new Size(37,20);
			this.fontButton9.TabIndex=97;
			this.fontButton9.Text="9";
			this.fontButton9.UseVisualStyleBackColor=true;
			this.fontButton9.Click+=new EventHandler(this.fontButton9_Click);
			// fontButton10
			this.fontButton10.Anchor=AnchorStyles.Top|AnchorStyles.Right;
			this.fontButton10.Font=new Font("MS UI Gothic",9.75F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.fontButton10.Location=new Point(364,3);
			this.fontButton10.Name="fontButton10";
			this.fontButton10.Size=new Size(37,20);
			this.fontButton10.TabIndex=96;
			this.fontButton10.Text="10";
			this.fontButton10.UseVisualStyleBackColor=true;
			this.fontButton10.Click+=new EventHandler(this.fontButton10_Click);
			// fontButton11
			this.fontButton11.Anchor=AnchorStyles.Top|AnchorStyles.Right;
			this.fontButton11.Font=new Font("MS UI Gothic",9.75F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.fontButton11.Location=new Point(327,3);
			this.fontButton11.Name="fontButton11";
			this.fontButton11.Size=new Size(37,20);
			this.fontButton11.TabIndex=95;
			this.fontButton11.Text="11";
			this.fontButton11.UseVisualStyleBackColor=true;
			this.fontButton11.Click+=new EventHandler(this.fontButton11_Click);
			// fontButton12
			this.fontButton12.Anchor=AnchorStyles.Top|AnchorStyles.Right;
			this.fontButton12.Font=new Font("MS UI Gothic",9.75F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.fontButton12.Location=new Point(290,3);
			this.fontButton12.Name="fontButton12";
			this.fontButton12.Size=new Size(37,20);
			this.fontButton12.TabIndex=94;
			this.fontButton12.Text="12";
			this.fontButton12.UseVisualStyleBackColor=true;
			this.fontButton12.Click+=new EventHandler(this.fontButton12_Click);
			// vLblDate
			this.vLblDate.BackColor=Color.Olive;
			this.vLblDate.Font=new Font("ＭＳ ゴシック",11.25F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.vLblDate.ForeColor=Color.LemonChiffon;
			this.vLblDate.Location=new Point(4,4);
			this.vLblDate.Name="vLblDate";
			this.vLblDate.Size=new Size(61,18);
			this.vLblDate.TabIndex=98;
			this.vLblDate.Text="日時";
			this.vLblDate.TextAlign=ContentAlignment.MiddleCenter;
			this.vLblDate.Click+=new EventHandler(this.vLblDate_Click);
			// vLblID
			this.vLblID.BackColor=Color.Beige;
			this.vLblID.BorderStyle=BorderStyle.FixedSingle;
			this.vLblID.Font=new Font("ＭＳ ゴシック",11.25F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.vLblID.ForeColor=Color.DarkGoldenrod;
			this.vLblID.Location=new Point(66,4);
			this.vLblID.Name="vLblID";
			this.vLblID.Size=new Size(61,18);
			this.vLblID.TabIndex=99;
			this.vLblID.Text="着信ID";
			this.vLblID.TextAlign=ContentAlignment.MiddleCenter;
			this.vLblID.Click+=new EventHandler(this.vLblID_Click);
			// vLblCode
			this.vLblCode.BackColor=Color.Beige;
			this.vLblCode.BorderStyle=BorderStyle.FixedSingle;
			this.vLblCode.Font=new Font("ＭＳ ゴシック",11.25F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.vLblCode.ForeColor=Color.DarkGoldenrod;
			this.vLblCode.Location=new Point(128,4);
			this.vLblCode.Name="vLblCode";
			this.vLblCode.Size=new Size(61,18);
			this.vLblCode.TabIndex=100;
			this.vLblCode.Text="コード";
			this.vLblCode.TextAlign=ContentAlignment.MiddleCenter;
			this.vLblCode.Click+=new EventHandler(this.vLblCode_Click);
			// vLblName
			this.vLblName.BackColor=Color.Beige;
			this.vLblName.BorderStyle=BorderStyle.FixedSingle;
			this.vLblName.Font=new Font("ＭＳ ゴシック",11.25F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.vLblName.ForeColor=Color.DarkGoldenrod;
			this.vLblName.Location=new Point(190,4);
			this.vLblName.Name="vLblName";
			this.vLblName.Size=new Size(61,18);
			this.vLblName.TabIndex=101;
			this.vLblName.Text="名前";
			this.vLblName.TextAlign=ContentAlignment.MiddleCenter;
			this.vLblName.Click+=new EventHandler(this.vLblName_Click);
			// fontButton14
			this.fontButton14.Anchor=AnchorStyles.Top|AnchorStyles.Right;
			this.fontButton14.Font=new Font("MS UI Gothic",9.75F,FontStyle.Bold,GraphicsUnit.Point,128);
			this.fontButton14.Location=new Point(253,3);
			this.fontButton14.Name="fontButton14";
			this.fontButton14.Size=new Size(37,20);
			this.fontButton14.TabIndex=102;
			this.fontButton14.Text="14";
			this.fontButton14.UseVisualStyleBackColor=true;
			this.fontButton14.Click+=new EventHandler(this.fontButton14_Click);
			// listView1
			this.listView1.Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			this.listView1.ForeColor=Color.Black;
			this.listView1.HideSelection=false;
			this.listView1.Location=new Point(4,24);
			this.listView1.Name="listView1";
			this.listView1.Size=new Size(434,221);
			this.listView1.TabIndex=103;
			this.listView1.UseCompatibleStateImageBehavior=false;
			this.listView1.VirtualSelectedItems=null;
			this.listView1.TopIndexChanged+=new _900VB6LIKEMODULES.LVSearch._TopIndexChanged(this.listView1_TopIndexChanged);
			this.listView1.RetrieveVirtualItem+=new RetrieveVirtualItemEventHandler(this.listView1_RetrieveVirtualItem);
			this.listView1.Click+=new EventHandler(this.listView1_Click);
			this.listView1.DoubleClick+=new EventHandler(this.listView1_DoubleClick);
			// button1
			this.button1.Location=new Point(153,-5);
			this.button1.Name="button1";
			this.button1.Size=new Size(75,23);
			this.button1.TabIndex=104;
			this.button1.Text="button1";
			this.button1.UseVisualStyleBackColor=true;
			this.button1.Click+=new EventHandler(this.button1_Click);
			// wndCTI
			this.AutoScaleDimensions=new SizeF(6F,12F);
			this.AutoScaleMode=AutoScaleMode.Font;
			this.ClientSize=new Size(441,248);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.fontButton14);
			this.Controls.Add(this.vLblName);
			this.Controls.Add(this.vLblCode);
			this.Controls.Add(this.vLblID);
			this.Controls.Add(this.vLblDate);
			this.Controls.Add(this.fontButton9);
			this.Controls.Add(this.fontButton10);
			this.Controls.Add(this.fontButton11);
			this.Controls.Add(this.fontButton12);
			this.Controls.Add(this.button1);
			this.MaximizeBox=false;
			this.MinimumSize=new Size(457,285);
			this.Name="wndCTI";
			this.Text="wndCTI";
			this.ResizeEnd+=new EventHandler(this.wndCTI_ResizeEnd);
			this.ResumeLayout(false);
		}
	}
}
