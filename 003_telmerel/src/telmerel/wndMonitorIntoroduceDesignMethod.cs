/*
 * Declares the window's state and controls. This includes the helpers and db handed in by the
 * constructor, the DType group record and the data array filled by dbOpen, and the counters shared
 * with printing and export. It also lays out the buttons, busy panel and list view, whose events
 * route into the handlers of the other partial file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace telmerel
{
    public partial class wndMonitorIntoroduce : System.Windows.Forms.Form
    {
        //使用モジュール
        _900VB6LIKEMODULES._900_VB6Modules v6;

        _020_db db;
        _010_Module md;
        _005_Functions func;

        /// <summary>
        /// Holds every stored window value: geometry, font, and column widths from CL01 onward.
        /// </summary>
        const string H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\WNDINTORODUCE\VIEW";

        string wndName = "紹介情報集計表";

        System.Windows.Forms.ListView.SelectedIndexCollection listViewItemSelection;

        //プリント
        string prnWndName = "紹介情報集計表";
        Color prnWndColor = Color.Green;
        _500PRNMODULES._500_Prn pb = new _500PRNMODULES._500_Prn();

        //ＥＸＣＥＬ出力
        Color Lv1ForeColor = Color.Black;
        Color Lv1BackColor = Color.White;

        private int fontSize;
        private bool fontBold;

        /// <summary>
        /// One group per pair of introduce codes. tksCodeList holds the Code of each counted row,
        /// filled up to tksCodeListSize.
        /// </summary>
        private struct DType
        {
            public string code1;
            public string name1;
            public string code2;
            public string name2;
            public string tel;
            public string sortIndex;
            public int keiyaku;
            public int kaiyaku;
            public string[] tksCodeList;
            public int tksCodeListSize;
            /// <summary>
            /// For the total row this sums the grand counters.
            /// </summary>
            public int total()
            {
                return keiyaku + kaiyaku;
            }
        }

        /// <summary>
        /// Fixed capacity. dbOpen fills groups from index 0 and places the total row right after
        /// them.
        /// </summary>
        DType[] data = new DType[100000];

        private bool stopFlag;
        /// <summary>
        /// After loading, dataSize counts the groups plus the total row, while kensu counts only
        /// the groups.
        /// </summary>
        private int dataSize;
        private int kensu;
        private int hCourseNo = -1;
        private int sCourseNo = -1;

        _900VB6LIKEMODULES.sxPrintDocument pd = new _900VB6LIKEMODULES.sxPrintDocument();

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Button Button6;
        internal System.Windows.Forms.Button Button5;
        internal System.Windows.Forms.Button Button4;
        internal System.Windows.Forms.Button Button3;
        private _900VB6LIKEMODULES.LVSearch listView1;
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.Button Button7;
        internal System.Windows.Forms.Button Button2;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button button9;
        internal System.Windows.Forms.Label panelLbl;
        internal System.Windows.Forms.ProgressBar panelPB;
        internal System.Windows.Forms.Button button8;
        internal System.Windows.Forms.Button button11;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Label4 = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            Button6 = new System.Windows.Forms.Button();
            Button5 = new System.Windows.Forms.Button();
            Button4 = new System.Windows.Forms.Button();
            Button3 = new System.Windows.Forms.Button();
            Button1 = new System.Windows.Forms.Button();
            Button7 = new System.Windows.Forms.Button();
            Button2 = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            button9 = new System.Windows.Forms.Button();
            panelLbl = new System.Windows.Forms.Label();
            panelPB = new System.Windows.Forms.ProgressBar();
            button8 = new System.Windows.Forms.Button();
            button11 = new System.Windows.Forms.Button();
            listView1 = new _900VB6LIKEMODULES.LVSearch();
            panel1.SuspendLayout();
            SuspendLayout();
            //
            //Label4
            //
            Label4.AutoSize = true;
            Label4.BackColor = System.Drawing.Color.ForestGreen;
            Label4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Label4.ForeColor = System.Drawing.Color.White;
            Label4.Location = new System.Drawing.Point(135, 7);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(61, 16);
            Label4.TabIndex = 89;
            Label4.Text = "0000件";
            Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            //Label2
            //
            Label2.AutoSize = true;
            Label2.BackColor = System.Drawing.Color.Transparent;
            Label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Label2.ForeColor = System.Drawing.Color.ForestGreen;
            Label2.Location = new System.Drawing.Point(7, 7);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(127, 16);
            Label2.TabIndex = 88;
            Label2.Text = "紹介情報集計表";
            //
            //Button6
            //
            Button6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            Button6.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Button6.Location = new System.Drawing.Point(837, 3);
            Button6.Name = "Button6";
            Button6.Size = new System.Drawing.Size(37, 20);
            Button6.TabIndex = 93;
            Button6.Text = "9";
            Button6.UseVisualStyleBackColor = true;
            Button6.Click += new System.EventHandler(Button6_Click);
            //
            //Button5
            //
            Button5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            Button5.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Button5.Location = new System.Drawing.Point(796, 3);
            Button5.Name = "Button5";
            Button5.Size = new System.Drawing.Size(37, 20);
            Button5.TabIndex = 92;
            Button5.Text = "10";
            Button5.UseVisualStyleBackColor = true;
            Button5.Click += new System.EventHandler(Button5_Click);
            //
            //Button4
            //
            Button4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            Button4.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Button4.Location = new System.Drawing.Point(755, 3);
            Button4.Name = "Button4";
            Button4.Size = new System.Drawing.Size(37, 20);
            Button4.TabIndex = 91;
            Button4.Text = "11";
            Button4.UseVisualStyleBackColor = true;
            Button4.Click += new System.EventHandler(Button4_Click);
            //
            //Button3
            //
            Button3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            Button3.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Button3.Location = new System.Drawing.Point(715, 3);
            Button3.Name = "Button3";
            Button3.Size = new System.Drawing.Size(37, 20);
            Button3.TabIndex = 90;
            Button3.Text = "12";
            Button3.UseVisualStyleBackColor = true;
            Button3.Click += new System.EventHandler(Button3_Click);
            //
            //Button1
            //
            Button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            Button1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Button1.Location = new System.Drawing.Point(700, 424);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(81, 25);
            Button1.TabIndex = 97;
            Button1.Text = "F7:詳細";
            Button1.UseVisualStyleBackColor = true;
            Button1.Click += new System.EventHandler(Button1_Click);
            //
            //Button7
            //
            Button7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            Button7.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Button7.Location = new System.Drawing.Point(10, 424);
            Button7.Name = "Button7";
            Button7.Size = new System.Drawing.Size(81, 25);
            Button7.TabIndex = 96;
            Button7.Text = "F1:出力";
            Button7.UseVisualStyleBackColor = true;
            Button7.Click += new System.EventHandler(Button7_Click);
            //
            //Button2
            //
            Button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            Button2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            Button2.Location = new System.Drawing.Point(781, 424);
            Button2.Name = "Button2";
            Button2.Size = new System.Drawing.Size(92, 25);
            Button2.TabIndex = 95;
            Button2.Text = "F9:閉じる";
            Button2.UseVisualStyleBackColor = true;
            Button2.Click += new System.EventHandler(Button2_Click);
            //
            //panel1
            //
            panel1.Controls.Add(button9);
            panel1.Controls.Add(panelLbl);
            panel1.Controls.Add(panelPB);
            panel1.Location = new System.Drawing.Point(375, 7);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(219, 155);
            panel1.TabIndex = 324;
            panel1.Resize += new System.EventHandler(panel1_Resize);
            //
            //button9
            //
            button9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button9.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            button9.Location = new System.Drawing.Point(113, 116);
            button9.Name = "button9";
            button9.Size = new System.Drawing.Size(92, 25);
            button9.TabIndex = 96;
            button9.Text = "F9:中止";
            button9.UseVisualStyleBackColor = true;
            button9.Click += new System.EventHandler(button9_Click);
            //
            //panelLbl
            //
            panelLbl.AutoSize = true;
            panelLbl.BackColor = System.Drawing.Color.Transparent;
            panelLbl.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            panelLbl.ForeColor = System.Drawing.Color.Gray;
            panelLbl.Location = new System.Drawing.Point(20, 34);
            panelLbl.Name = "panelLbl";
            panelLbl.Size = new System.Drawing.Size(110, 16);
            panelLbl.TabIndex = 17;
            panelLbl.Text = "取得中・・・";
            //
            //panelPB
            //
            panelPB.Location = new System.Drawing.Point(23, 68);
            panelPB.Name = "panelPB";
            panelPB.Size = new System.Drawing.Size(71, 14);
            panelPB.TabIndex = 0;
            //
            //button8
            //
            button8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            button8.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            button8.Location = new System.Drawing.Point(674, 3);
            button8.Name = "button8";
            button8.Size = new System.Drawing.Size(37, 20);
            button8.TabIndex = 325;
            button8.Text = "14";
            button8.UseVisualStyleBackColor = true;
            button8.Click += new System.EventHandler(button8_Click);
            //
            //button11
            //
            button11.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            button11.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)128);
            button11.Location = new System.Drawing.Point(633, 3);
            button11.Name = "button11";
            button11.Size = new System.Drawing.Size(37, 20);
            button11.TabIndex = 326;
            button11.Text = "B";
            button11.UseVisualStyleBackColor = true;
            button11.Click += new System.EventHandler(button11_Click);
            //
            //listView1
            //
            listView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            listView1.Location = new System.Drawing.Point(10, 26);
            listView1.Name = "listView1";
            listView1.Size = new System.Drawing.Size(864, 393);
            listView1.TabIndex = 94;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.VirtualSelectedItems = null;
            listView1.TopIndexChanged += new _900VB6LIKEMODULES.LVSearch._TopIndexChanged(listView1_TopIndexChanged);
            listView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(listView1_ColumnWidthChanged);
            listView1.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(listView1_RetrieveVirtualItem);
            listView1.DoubleClick += new System.EventHandler(listView1_DoubleClick);
            //
            //wndMonitorIntoroduce
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(884, 454);
            Controls.Add(panel1);
            Controls.Add(Button7);
            Controls.Add(listView1);
            Controls.Add(Button6);
            Controls.Add(Button5);
            Controls.Add(Button4);
            Controls.Add(Button3);
            Controls.Add(Label4);
            Controls.Add(Label2);
            Controls.Add(button11);
            Controls.Add(button8);
            Controls.Add(Button1);
            Controls.Add(Button2);
            MinimumSize = new System.Drawing.Size(900, 492);
            Name = "wndMonitorIntoroduce";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "wndPaymentMonitorView";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
