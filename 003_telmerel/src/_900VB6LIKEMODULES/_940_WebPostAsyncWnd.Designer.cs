using System.Drawing;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    /// <summary> 
    /// POST送信中ウィンドウ(画像表示あり=ウィンドウ付き/非同期)
    /// </summary>
    public partial class _940_WebPostAsyncWnd
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button1;
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドで、コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            label7 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // label7
            // 
            label7.BackColor = System.Drawing.Color.Black;
            label7.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            label7.ForeColor = System.Drawing.Color.White;
            label7.Location = new System.Drawing.Point(12, 9);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(296, 21);
            label7.TabIndex = 722;
            label7.Text = "新しいアカウントの取得(確認中)";
            label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new System.Drawing.Point(136, 33);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(31, 31);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 723;
            pictureBox1.TabStop = false;
            // 
            // button1
            // 
            button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button1.BackColor = System.Drawing.Color.Black;
            button1.ForeColor = System.Drawing.Color.White;
            button1.Location = new System.Drawing.Point(114, 76);
            button1.Margin = new System.Windows.Forms.Padding(1);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 724;
            button1.Text = "中止";
            button1.UseVisualStyleBackColor = false;
            // 
            // _940_WebPostAsyncWnd
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.Black;
            ClientSize = new System.Drawing.Size(302, 109);
            ControlBox = false;
            Controls.Add(button1);
            Controls.Add(pictureBox1);
            Controls.Add(label7);
            this.ForeColor = System.Drawing.Color.Black;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "_940_WebPostAsyncWnd";
            Opacity = 0.7;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
