namespace _900VB6LIKEMODULES
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class wndDBWait : Form
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Methods
        private void InitializeComponent()
        {
            this.Label3 = new System.Windows.Forms.Label();
            this.CMD = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.VScroll1 = new System.Windows.Forms.VScrollBar();
            this.TLbl5 = new System.Windows.Forms.Label();
            this.TLbl4 = new System.Windows.Forms.Label();
            this.TLbl3 = new System.Windows.Forms.Label();
            this.TLbl2 = new System.Windows.Forms.Label();
            this.TLbl1 = new System.Windows.Forms.Label();
            this.ILbl5 = new System.Windows.Forms.Label();
            this.ILbl4 = new System.Windows.Forms.Label();
            this.ILbl3 = new System.Windows.Forms.Label();
            this.ILbl2 = new System.Windows.Forms.Label();
            this.ILbl1 = new System.Windows.Forms.Label();
            this.CLbl5 = new System.Windows.Forms.Label();
            this.CLbl4 = new System.Windows.Forms.Label();
            this.CLbl3 = new System.Windows.Forms.Label();
            this.CLbl2 = new System.Windows.Forms.Label();
            this.CLbl1 = new System.Windows.Forms.Label();
            this.NLbl5 = new System.Windows.Forms.Label();
            this.NLbl4 = new System.Windows.Forms.Label();
            this.NLbl3 = new System.Windows.Forms.Label();
            this.NLbl2 = new System.Windows.Forms.Label();
            this.NLbl1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // Label3
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.Label3.ForeColor = System.Drawing.Color.SeaGreen;
            this.Label3.Location = new System.Drawing.Point(6, 32);
            this.Label3.Margin = new Padding(0, 0, 0, 0);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(296, 18);
            this.Label3.TabIndex = 27;
            this.Label3.Text = "処理中。しばらくお待ちください。";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CMD
            // 
            this.CMD.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.CMD.Location = new System.Drawing.Point(366, 172);
            this.CMD.Margin = new Padding(0, 0, 0, 0);
            this.CMD.Name = "CMD";
            this.CMD.Size = new System.Drawing.Size(206, 30);
            this.CMD.TabIndex = 26;
            this.CMD.Text = "  強制的に処理を続ける";
            this.CMD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CMD.UseVisualStyleBackColor = true;
            this.CMD.Click += new System.EventHandler(this.CMD_Click);
            // 
            // Label1
            this.Label1.BackColor = System.Drawing.Color.Honeydew;
            this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.Label1.ForeColor = System.Drawing.Color.SeaGreen;
            this.Label1.Location = new System.Drawing.Point(9, 9);
            this.Label1.Margin = new Padding(0, 0, 0, 0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(184, 23);
            this.Label1.TabIndex = 25;
            this.Label1.Text = "ＤＢ排他Wait・・・";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label2
            this.Label2.BackColor = System.Drawing.Color.Honeydew;
            this.Label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.Label2.ForeColor = System.Drawing.Color.SeaGreen;
            this.Label2.Location = new System.Drawing.Point(6, 50);
            this.Label2.Margin = new Padding(0, 0, 0, 0);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(566, 121);
            this.Label2.TabIndex = 28;
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VScroll1
            this.VScroll1.Location = new System.Drawing.Point(541, 66);
            this.VScroll1.Name = "VScroll1";
            this.VScroll1.Size = new System.Drawing.Size(20, 95);
            this.VScroll1.TabIndex = 29;
            // 
            // TLbl5
            this.TLbl5.BackColor = System.Drawing.Color.Honeydew;
            this.TLbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.TLbl5.ForeColor = System.Drawing.Color.SeaGreen;
            this.TLbl5.Location = new System.Drawing.Point(374, 141);
            this.TLbl5.Margin = new Padding(0, 0, 0, 0);
            this.TLbl5.Name = "TLbl5";
            this.TLbl5.Size = new System.Drawing.Size(160, 19);
            this.TLbl5.TabIndex = 49;
            this.TLbl5.Text = "99/99/99 99:99";
            // 
            // TLbl4
            this.TLbl4.BackColor = System.Drawing.Color.Honeydew;
            this.TLbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.TLbl4.ForeColor = System.Drawing.Color.SeaGreen;
            this.TLbl4.Location = new System.Drawing.Point(374, 122);
            this.TLbl4.Margin = new Padding(0, 0, 0, 0);
            this.TLbl4.Name = "TLbl4";
            this.TLbl4.Size = new System.Drawing.Size(160, 19);
            this.TLbl4.TabIndex = 48;
            this.TLbl4.Text = "99/99/99 99:99";
            // 
            // TLbl3
            this.TLbl3.BackColor = System.Drawing.Color.Honeydew;
            this.TLbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.TLbl3.ForeColor = System.Drawing.Color.SeaGreen;
            this.TLbl3.Location = new System.Drawing.Point(374, 103);
            this.TLbl3.Margin = new Padding(0, 0, 0, 0);
            this.TLbl3.Name = "TLbl3";
            this.TLbl3.Size = new System.Drawing.Size(160, 19);
            this.TLbl3.TabIndex = 47;
            this.TLbl3.Text = "99/99/99 99:99";
            // 
            // TLbl2
            this.TLbl2.BackColor = System.Drawing.Color.Honeydew;
            this.TLbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.TLbl2.ForeColor = System.Drawing.Color.SeaGreen;
            this.TLbl2.Location = new System.Drawing.Point(374, 85);
            this.TLbl2.Margin = new Padding(0, 0, 0, 0);
            this.TLbl2.Name = "TLbl2";
            this.TLbl2.Size = new System.Drawing.Size(160, 19);
            this.TLbl2.TabIndex = 46;
            this.TLbl2.Text = "99/99/99 99:99";
            // 
            // TLbl1
            this.TLbl1.BackColor = System.Drawing.Color.Honeydew;
            this.TLbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.TLbl1.ForeColor = System.Drawing.Color.SeaGreen;
            this.TLbl1.Location = new System.Drawing.Point(374, 66);
            this.TLbl1.Margin = new Padding(0, 0, 0, 0);
            this.TLbl1.Name = "TLbl1";
            this.TLbl1.Size = new System.Drawing.Size(160, 19);
            this.TLbl1.TabIndex = 45;
            this.TLbl1.Text = "99/99/99 99:99";
            // 
            // ILbl5
            this.ILbl5.BackColor = System.Drawing.Color.Honeydew;
            this.ILbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.ILbl5.ForeColor = System.Drawing.Color.SeaGreen;
            this.ILbl5.Location = new System.Drawing.Point(174, 142);
            this.ILbl5.Margin = new Padding(0, 0, 0, 0);
            this.ILbl5.Name = "ILbl5";
            this.ILbl5.Size = new System.Drawing.Size(200, 19);
            this.ILbl5.TabIndex = 44;
            this.ILbl5.Text = "12345678912345678900";
            // 
            // ILbl4
            this.ILbl4.BackColor = System.Drawing.Color.Honeydew;
            this.ILbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.ILbl4.ForeColor = System.Drawing.Color.SeaGreen;
            this.ILbl4.Location = new System.Drawing.Point(174, 123);
            this.ILbl4.Margin = new Padding(0, 0, 0, 0);
            this.ILbl4.Name = "ILbl4";
            this.ILbl4.Size = new System.Drawing.Size(200, 19);
            this.ILbl4.TabIndex = 43;
            this.ILbl4.Text = "12345678912345678900";
            // 
            // ILbl3
            this.ILbl3.BackColor = System.Drawing.Color.Honeydew;
            this.ILbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.ILbl3.ForeColor = System.Drawing.Color.SeaGreen;
            this.ILbl3.Location = new System.Drawing.Point(174, 104);
            this.ILbl3.Margin = new Padding(0, 0, 0, 0);
            this.ILbl3.Name = "ILbl3";
            this.ILbl3.Size = new System.Drawing.Size(200, 19);
            this.ILbl3.TabIndex = 42;
            this.ILbl3.Text = "12345678912345678900";
            // 
            // ILbl2
            this.ILbl2.BackColor = System.Drawing.Color.Honeydew;
            this.ILbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.ILbl2.ForeColor = System.Drawing.Color.SeaGreen;
            this.ILbl2.Location = new System.Drawing.Point(174, 85);
            this.ILbl2.Margin = new Padding(0, 0, 0, 0);
            this.ILbl2.Name = "ILbl2";
            this.ILbl2.Size = new System.Drawing.Size(200, 19);
            this.ILbl2.TabIndex = 41;
            this.ILbl2.Text = "12345678912345678900";
            // 
            // ILbl1
            this.ILbl1.BackColor = System.Drawing.Color.Honeydew;
            this.ILbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.ILbl1.ForeColor = System.Drawing.Color.SeaGreen;
            this.ILbl1.Location = new System.Drawing.Point(174, 66);
            this.ILbl1.Margin = new Padding(0, 0, 0, 0);
            this.ILbl1.Name = "ILbl1";
            this.ILbl1.Size = new System.Drawing.Size(200, 19);
            this.ILbl1.TabIndex = 40;
            this.ILbl1.Text = "12345678912345678900";
            // 
            // CLbl5
            this.CLbl5.BackColor = System.Drawing.Color.Honeydew;
            this.CLbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.CLbl5.ForeColor = System.Drawing.Color.SeaGreen;
            this.CLbl5.Location = new System.Drawing.Point(54, 142);
            this.CLbl5.Margin = new Padding(0, 0, 0, 0);
            this.CLbl5.Name = "CLbl5";
            this.CLbl5.Size = new System.Drawing.Size(120, 19);
            this.CLbl5.TabIndex = 39;
            this.CLbl5.Text = "CLIENT XXXX";
            // 
            // CLbl4
            this.CLbl4.BackColor = System.Drawing.Color.Honeydew;
            this.CLbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.CLbl4.ForeColor = System.Drawing.Color.SeaGreen;
            this.CLbl4.Location = new System.Drawing.Point(54, 123);
            this.CLbl4.Margin = new Padding(0, 0, 0, 0);
            this.CLbl4.Name = "CLbl4";
            this.CLbl4.Size = new System.Drawing.Size(120, 19);
            this.CLbl4.TabIndex = 38;
            this.CLbl4.Text = "CLIENT XXXX";
            // 
            // CLbl3
            this.CLbl3.BackColor = System.Drawing.Color.Honeydew;
            this.CLbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.CLbl3.ForeColor = System.Drawing.Color.SeaGreen;
            this.CLbl3.Location = new System.Drawing.Point(54, 104);
            this.CLbl3.Margin = new Padding(0, 0, 0, 0);
            this.CLbl3.Name = "CLbl3";
            this.CLbl3.Size = new System.Drawing.Size(120, 19);
            this.CLbl3.TabIndex = 37;
            this.CLbl3.Text = "CLIENT XXXX";
            // 
            // CLbl2
            this.CLbl2.BackColor = System.Drawing.Color.Honeydew;
            this.CLbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.CLbl2.ForeColor = System.Drawing.Color.SeaGreen;
            this.CLbl2.Location = new System.Drawing.Point(54, 85);
            this.CLbl2.Margin = new Padding(0, 0, 0, 0);
            this.CLbl2.Name = "CLbl2";
            this.CLbl2.Size = new System.Drawing.Size(120, 19);
            this.CLbl2.TabIndex = 36;
            this.CLbl2.Text = "CLIENT XXXX";
            // 
            // CLbl1
            this.CLbl1.BackColor = System.Drawing.Color.Honeydew;
            this.CLbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.CLbl1.ForeColor = System.Drawing.Color.SeaGreen;
            this.CLbl1.Location = new System.Drawing.Point(54, 66);
            this.CLbl1.Margin = new Padding(0, 0, 0, 0);
            this.CLbl1.Name = "CLbl1";
            this.CLbl1.Size = new System.Drawing.Size(120, 19);
            this.CLbl1.TabIndex = 35;
            this.CLbl1.Text = "CLIENT XXXX";
            // 
            // NLbl5
            this.NLbl5.BackColor = System.Drawing.Color.Honeydew;
            this.NLbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.NLbl5.ForeColor = System.Drawing.Color.SeaGreen;
            this.NLbl5.Location = new System.Drawing.Point(19, 141);
            this.NLbl5.Margin = new Padding(0, 0, 0, 0);
            this.NLbl5.Name = "NLbl5";
            this.NLbl5.Size = new System.Drawing.Size(35, 19);
            this.NLbl5.TabIndex = 34;
            this.NLbl5.Text = "000";
            // 
            // NLbl4
            this.NLbl4.BackColor = System.Drawing.Color.Honeydew;
            this.NLbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.NLbl4.ForeColor = System.Drawing.Color.SeaGreen;
            this.NLbl4.Location = new System.Drawing.Point(19, 122);
            this.NLbl4.Margin = new Padding(0, 0, 0, 0);
            this.NLbl4.Name = "NLbl4";
            this.NLbl4.Size = new System.Drawing.Size(35, 19);
            this.NLbl4.TabIndex = 33;
            this.NLbl4.Text = "000";
            // 
            // NLbl3
            this.NLbl3.BackColor = System.Drawing.Color.Honeydew;
            this.NLbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.NLbl3.ForeColor = System.Drawing.Color.SeaGreen;
            this.NLbl3.Location = new System.Drawing.Point(19, 103);
            this.NLbl3.Margin = new Padding(0, 0, 0, 0);
            this.NLbl3.Name = "NLbl3";
            this.NLbl3.Size = new System.Drawing.Size(35, 19);
            this.NLbl3.TabIndex = 32;
            this.NLbl3.Text = "000";
            // 
            // NLbl2
            this.NLbl2.BackColor = System.Drawing.Color.Honeydew;
            this.NLbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.NLbl2.ForeColor = System.Drawing.Color.SeaGreen;
            this.NLbl2.Location = new System.Drawing.Point(19, 85);
            this.NLbl2.Margin = new Padding(0, 0, 0, 0);
            this.NLbl2.Name = "NLbl2";
            this.NLbl2.Size = new System.Drawing.Size(35, 19);
            this.NLbl2.TabIndex = 31;
            this.NLbl2.Text = "000";
            // 
            // NLbl1
            this.NLbl1.BackColor = System.Drawing.Color.Honeydew;
            this.NLbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.NLbl1.ForeColor = System.Drawing.Color.SeaGreen;
            this.NLbl1.Location = new System.Drawing.Point(19, 66);
            this.NLbl1.Margin = new Padding(0, 0, 0, 0);
            this.NLbl1.Name = "NLbl1";
            this.NLbl1.Size = new System.Drawing.Size(35, 19);
            this.NLbl1.TabIndex = 30;
            this.NLbl1.Text = "000";
            // 
            // wndDBWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LimeGreen;
            this.ClientSize = new System.Drawing.Size(594, 208);
            this.ControlBox = false;
            this.Controls.Add(this.VScroll1);
            this.Controls.Add(this.TLbl5);
            this.Controls.Add(this.TLbl4);
            this.Controls.Add(this.TLbl3);
            this.Controls.Add(this.TLbl2);
            this.Controls.Add(this.TLbl1);
            this.Controls.Add(this.ILbl5);
            this.Controls.Add(this.ILbl4);
            this.Controls.Add(this.ILbl3);
            this.Controls.Add(this.ILbl2);
            this.Controls.Add(this.ILbl1);
            this.Controls.Add(this.CLbl5);
            this.Controls.Add(this.CLbl4);
            this.Controls.Add(this.CLbl3);
            this.Controls.Add(this.CLbl2);
            this.Controls.Add(this.CLbl1);
            this.Controls.Add(this.NLbl5);
            this.Controls.Add(this.NLbl4);
            this.Controls.Add(this.NLbl3);
            this.Controls.Add(this.NLbl2);
            this.Controls.Add(this.NLbl1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.CMD);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new Padding(0, 0, 0, 0);
            this.Name = "wndDBWait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
