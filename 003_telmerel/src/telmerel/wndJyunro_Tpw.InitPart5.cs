/*
 * Sets position, size, font and placeholder text for the form's controls, and adds child controls
 * to Panel4, Panel1 and cmdPanel.
 */
using System.Drawing;
using System.Windows.Forms;
using static telmerel.wndMain;

namespace telmerel
{
    public partial class wndJyunro_Tpw : Form
    {
        private void InitializeComponentPart5()
        {
            Label44.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label44.Location = new System.Drawing.Point(812, 21);
            Label44.Name = "Label44";
            Label44.Size = new System.Drawing.Size(81, 23);
            Label44.TabIndex = 514;
            Label44.Text = "000";
            Label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label45
            // 
            Label45.BackColor = System.Drawing.Color.Transparent;
            Label45.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label45.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label45.Location = new System.Drawing.Point(812, -1);
            Label45.Name = "Label45";
            Label45.Size = new System.Drawing.Size(81, 23);
            Label45.TabIndex = 513;
            Label45.Text = "000";
            Label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label49
            // 
            Label49.BackColor = System.Drawing.Color.Transparent;
            Label49.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label49.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label49.Location = new System.Drawing.Point(623, 43);
            Label49.Name = "Label49";
            Label49.Size = new System.Drawing.Size(81, 23);
            Label49.TabIndex = 509;
            Label49.Text = "000";
            Label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label50
            // 
            Label50.BackColor = System.Drawing.Color.Transparent;
            Label50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label50.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label50.Location = new System.Drawing.Point(623, 21);
            Label50.Name = "Label50";
            Label50.Size = new System.Drawing.Size(81, 23);
            Label50.TabIndex = 508;
            Label50.Text = "000";
            Label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label51
            // 
            Label51.BackColor = System.Drawing.Color.Transparent;
            Label51.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label51.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label51.Location = new System.Drawing.Point(623, -1);
            Label51.Name = "Label51";
            Label51.Size = new System.Drawing.Size(81, 23);
            Label51.TabIndex = 507;
            Label51.Text = "000";
            Label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox8
            // 
            TextBox8.BackColor = System.Drawing.Color.White;
            TextBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox8.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox8.Location = new System.Drawing.Point(333, 21);
            TextBox8.MaxLength = 100;
            TextBox8.Name = "TextBox8";
            TextBox8.Size = new System.Drawing.Size(60, 23);
            TextBox8.TabIndex = 494;
            TextBox8.Text = "備考";
            // 
            // Label57
            // 
            Label57.BackColor = System.Drawing.Color.Transparent;
            Label57.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label57.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label57.Location = new System.Drawing.Point(272, 43);
            Label57.Name = "Label57";
            Label57.Size = new System.Drawing.Size(62, 23);
            Label57.TabIndex = 493;
            Label57.Text = "07/07";
            Label57.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label58
            // 
            Label58.BackColor = System.Drawing.Color.Transparent;
            Label58.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label58.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label58.Location = new System.Drawing.Point(179, 43);
            Label58.Name = "Label58";
            Label58.Size = new System.Drawing.Size(94, 23);
            Label58.TabIndex = 492;
            Label58.Text = "000";
            Label58.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label59
            // 
            Label59.BackColor = System.Drawing.Color.Transparent;
            Label59.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label59.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label59.Location = new System.Drawing.Point(40, 43);
            Label59.Name = "Label59";
            Label59.Size = new System.Drawing.Size(142, 23);
            Label59.TabIndex = 491;
            Label59.Text = "000";
            Label59.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBox9
            // 
            TextBox9.BackColor = System.Drawing.Color.White;
            TextBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox9.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox9.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            TextBox9.Location = new System.Drawing.Point(40, 21);
            TextBox9.MaxLength = 100;
            TextBox9.Name = "TextBox9";
            TextBox9.Size = new System.Drawing.Size(294, 23);
            TextBox9.TabIndex = 490;
            TextBox9.Text = "備考";
            // 
            // TextBox10
            // 
            TextBox10.BackColor = System.Drawing.Color.White;
            TextBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox10.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox10.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            TextBox10.Location = new System.Drawing.Point(40, -1);
            TextBox10.MaxLength = 100;
            TextBox10.Name = "TextBox10";
            TextBox10.Size = new System.Drawing.Size(294, 23);
            TextBox10.TabIndex = 489;
            TextBox10.Text = "備考";
            // 
            // Label60
            // 
            Label60.BackColor = System.Drawing.Color.Transparent;
            Label60.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label60.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label60.Location = new System.Drawing.Point(-1, -1);
            Label60.Name = "Label60";
            Label60.Size = new System.Drawing.Size(42, 67);
            Label60.TabIndex = 488;
            Label60.Text = "000";
            Label60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label263
            // 
            Label263.BackColor = System.Drawing.Color.Transparent;
            Label263.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label263.Location = new System.Drawing.Point(597, 43);
            Label263.Name = "Label263";
            Label263.Size = new System.Drawing.Size(27, 23);
            Label263.TabIndex = 539;
            Label263.Text = "×";
            Label263.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label264
            // 
            Label264.BackColor = System.Drawing.Color.Transparent;
            Label264.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label264.Location = new System.Drawing.Point(597, 21);
            Label264.Name = "Label264";
            Label264.Size = new System.Drawing.Size(27, 23);
            Label264.TabIndex = 538;
            Label264.Text = "×";
            Label264.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label265
            // 
            Label265.BackColor = System.Drawing.Color.Transparent;
            Label265.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label265.Location = new System.Drawing.Point(597, -1);
            Label265.Name = "Label265";
            Label265.Size = new System.Drawing.Size(27, 23);
            Label265.TabIndex = 537;
            Label265.Text = "×";
            Label265.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label296
            // 
            Label296.BackColor = System.Drawing.Color.Transparent;
            Label296.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label296.Location = new System.Drawing.Point(786, 43);
            Label296.Name = "Label296";
            Label296.Size = new System.Drawing.Size(27, 23);
            Label296.TabIndex = 542;
            Label296.Text = "×";
            Label296.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label297
            // 
            Label297.BackColor = System.Drawing.Color.Transparent;
            Label297.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label297.Location = new System.Drawing.Point(786, 21);
            Label297.Name = "Label297";
            Label297.Size = new System.Drawing.Size(27, 23);
            Label297.TabIndex = 541;
            Label297.Text = "×";
            Label297.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label298
            // 
            Label298.BackColor = System.Drawing.Color.Transparent;
            Label298.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label298.Location = new System.Drawing.Point(786, -1);
            Label298.Name = "Label298";
            Label298.Size = new System.Drawing.Size(27, 23);
            Label298.TabIndex = 540;
            Label298.Text = "×";
            Label298.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label46
            // 
            Label46.BackColor = System.Drawing.Color.Transparent;
            Label46.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label46.Location = new System.Drawing.Point(703, 43);
            Label46.Name = "Label46";
            Label46.Size = new System.Drawing.Size(110, 23);
            Label46.TabIndex = 512;
            Label46.Text = "000";
            Label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label47
            // 
            Label47.BackColor = System.Drawing.Color.Transparent;
            Label47.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label47.Location = new System.Drawing.Point(703, 21);
            Label47.Name = "Label47";
            Label47.Size = new System.Drawing.Size(110, 23);
            Label47.TabIndex = 511;
            Label47.Text = "000";
            Label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label48
            // 
            Label48.BackColor = System.Drawing.Color.Transparent;
            Label48.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label48.Location = new System.Drawing.Point(703, -1);
            Label48.Name = "Label48";
            Label48.Size = new System.Drawing.Size(110, 23);
            Label48.TabIndex = 510;
            Label48.Text = "000";
            Label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label55
            // 
            Label55.BackColor = System.Drawing.Color.Transparent;
            Label55.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label55.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label55.Location = new System.Drawing.Point(412, 43);
            Label55.Name = "Label55";
            Label55.Size = new System.Drawing.Size(103, 23);
            Label55.TabIndex = 502;
            Label55.Text = "000";
            Label55.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label56
            // 
            Label56.BackColor = System.Drawing.Color.Transparent;
            Label56.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label56.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label56.Location = new System.Drawing.Point(333, -1);
            Label56.Name = "Label56";
            Label56.Size = new System.Drawing.Size(182, 23);
            Label56.TabIndex = 501;
            Label56.Text = "000";
            Label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label61
            // 
            Label61.BackColor = System.Drawing.Color.Transparent;
            Label61.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label61.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label61.Location = new System.Drawing.Point(333, 21);
            Label61.Name = "Label61";
            Label61.Size = new System.Drawing.Size(182, 23);
            Label61.TabIndex = 503;
            Label61.Text = "000";
            Label61.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label52
            // 
            Label52.BackColor = System.Drawing.Color.Transparent;
            Label52.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label52.Location = new System.Drawing.Point(514, 43);
            Label52.Name = "Label52";
            Label52.Size = new System.Drawing.Size(110, 23);
            Label52.TabIndex = 506;
            Label52.Text = "000";
            Label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label53
            // 
            Label53.BackColor = System.Drawing.Color.Transparent;
            Label53.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label53.Location = new System.Drawing.Point(514, 21);
            Label53.Name = "Label53";
            Label53.Size = new System.Drawing.Size(110, 23);
            Label53.TabIndex = 505;
            Label53.Text = "000";
            Label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label54
            // 
            Label54.BackColor = System.Drawing.Color.Transparent;
            Label54.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label54.Location = new System.Drawing.Point(514, -1);
            Label54.Name = "Label54";
            Label54.Size = new System.Drawing.Size(110, 23);
            Label54.TabIndex = 504;
            Label54.Text = "000";
            Label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label40
            // 
            Label40.BackColor = System.Drawing.Color.Transparent;
            Label40.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label40.Location = new System.Drawing.Point(892, 43);
            Label40.Name = "Label40";
            Label40.Size = new System.Drawing.Size(81, 23);
            Label40.TabIndex = 518;
            Label40.Text = "000";
            Label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label41
            // 
            Label41.BackColor = System.Drawing.Color.Transparent;
            Label41.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label41.Location = new System.Drawing.Point(892, 21);
            Label41.Name = "Label41";
            Label41.Size = new System.Drawing.Size(81, 23);
            Label41.TabIndex = 517;
            Label41.Text = "000";
            Label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label42
            // 
            Label42.BackColor = System.Drawing.Color.Transparent;
            Label42.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label42.Location = new System.Drawing.Point(892, -1);
            Label42.Name = "Label42";
            Label42.Size = new System.Drawing.Size(81, 23);
            Label42.TabIndex = 516;
            Label42.Text = "000";
            Label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label29
            // 
            Label29.BackColor = System.Drawing.Color.Transparent;
            Label29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label29.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label29.Location = new System.Drawing.Point(623, 21);
            Label29.Name = "Label29";
            Label29.Size = new System.Drawing.Size(81, 23);
            Label29.TabIndex = 508;
            Label29.Text = "000";
            Label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label28
            // 
            Label28.BackColor = System.Drawing.Color.Transparent;
            Label28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label28.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label28.Location = new System.Drawing.Point(623, -1);
            Label28.Name = "Label28";
            Label28.Size = new System.Drawing.Size(81, 23);
            Label28.TabIndex = 507;
            Label28.Text = "000";
            Label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox7
            // 
            TextBox7.BackColor = System.Drawing.Color.White;
            TextBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox7.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox7.Location = new System.Drawing.Point(333, 21);
            TextBox7.MaxLength = 100;
            TextBox7.Name = "TextBox7";
            TextBox7.Size = new System.Drawing.Size(60, 23);
            TextBox7.TabIndex = 494;
            TextBox7.Text = "備考";
            // 
            // Label21
            // 
            Label21.BackColor = System.Drawing.Color.Transparent;
            Label21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label21.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label21.Location = new System.Drawing.Point(272, 43);
            Label21.Name = "Label21";
            Label21.Size = new System.Drawing.Size(62, 23);
            Label21.TabIndex = 493;
            Label21.Text = "07/07";
            Label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label20
            // 
            Label20.BackColor = System.Drawing.Color.Transparent;
            Label20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label20.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label20.Location = new System.Drawing.Point(179, 43);
            Label20.Name = "Label20";
            Label20.Size = new System.Drawing.Size(94, 23);
            Label20.TabIndex = 492;
            Label20.Text = "000";
            Label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label19
            // 
            Label19.BackColor = System.Drawing.Color.Transparent;
            Label19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label19.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label19.Location = new System.Drawing.Point(40, 43);
            Label19.Name = "Label19";
            Label19.Size = new System.Drawing.Size(142, 23);
            Label19.TabIndex = 491;
            Label19.Text = "000";
            Label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBox6
            // 
            TextBox6.BackColor = System.Drawing.Color.White;
            TextBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox6.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox6.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            TextBox6.Location = new System.Drawing.Point(40, 21);
            TextBox6.MaxLength = 100;
            TextBox6.Name = "TextBox6";
            TextBox6.Size = new System.Drawing.Size(294, 23);
            TextBox6.TabIndex = 490;
            TextBox6.Text = "備考";
            // 
            // TextBox5
            // 
            TextBox5.BackColor = System.Drawing.Color.White;
            TextBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox5.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            TextBox5.Location = new System.Drawing.Point(40, -1);
            TextBox5.MaxLength = 100;
            TextBox5.Name = "TextBox5";
            TextBox5.Size = new System.Drawing.Size(294, 23);
            TextBox5.TabIndex = 489;
            TextBox5.Text = "備考";
            // 
            // Label262
            // 
            Label262.BackColor = System.Drawing.Color.Transparent;
            Label262.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label262.Location = new System.Drawing.Point(597, 43);
            Label262.Name = "Label262";
            Label262.Size = new System.Drawing.Size(27, 23);
            Label262.TabIndex = 524;
            Label262.Text = "×";
            Label262.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Button29
            // 
            Button29.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button29.Location = new System.Drawing.Point(492, -2);
            Button29.Name = "Button29";
            Button29.Size = new System.Drawing.Size(23, 25);
            Button29.TabIndex = 549;
            Button29.Text = "◎";
            Button29.UseVisualStyleBackColor = true;
            // 
            // rTxt2
            // 
            rTxt2.BackColor = System.Drawing.Color.White;
            rTxt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            rTxt2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            rTxt2.Location = new System.Drawing.Point(416, 21);
            rTxt2.MaxLength = 200;
            rTxt2.Name = "rTxt2";
            rTxt2.Size = new System.Drawing.Size(175, 23);
            rTxt2.TabIndex = 548;
            rTxt2.Text = "材質名材質名あ";
            rTxt2.Visible = false;
            // 
            // Button13
            // 
            Button13.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button13.Location = new System.Drawing.Point(393, 20);
            Button13.Name = "Button13";
            Button13.Size = new System.Drawing.Size(23, 25);
            Button13.TabIndex = 547;
            Button13.Text = "▼";
            Button13.UseVisualStyleBackColor = true;
            // 
            // Label328
            // 
            Label328.BackColor = System.Drawing.Color.Transparent;
            Label328.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label328.Location = new System.Drawing.Point(335, 47);
            Label328.Name = "Label328";
            Label328.Size = new System.Drawing.Size(68, 18);
            Label328.TabIndex = 546;
            Label328.Text = "月or火";
            Label328.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TextBox71
            // 
            TextBox71.BackColor = System.Drawing.Color.White;
            TextBox71.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox71.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox71.Location = new System.Drawing.Point(812, 43);
            TextBox71.MaxLength = 100;
            TextBox71.Name = "TextBox71";
            TextBox71.Size = new System.Drawing.Size(81, 23);
            TextBox71.TabIndex = 532;
            TextBox71.Text = "備考";
            // 
            // TextBox72
            // 
            TextBox72.BackColor = System.Drawing.Color.White;
            TextBox72.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox72.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox72.Location = new System.Drawing.Point(812, 21);
            TextBox72.MaxLength = 100;
            TextBox72.Name = "TextBox72";
            TextBox72.Size = new System.Drawing.Size(81, 23);
            TextBox72.TabIndex = 533;
            TextBox72.Text = "備考";
            // 
            // TextBox73
            // 
            TextBox73.BackColor = System.Drawing.Color.White;
            TextBox73.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox73.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox73.Location = new System.Drawing.Point(812, -1);
            TextBox73.MaxLength = 100;
            TextBox73.Name = "TextBox73";
            TextBox73.Size = new System.Drawing.Size(81, 23);
            TextBox73.TabIndex = 528;
            TextBox73.Text = "備考";
            // 
            // TextBox74
            // 
            TextBox74.BackColor = System.Drawing.Color.White;
            TextBox74.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox74.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox74.Location = new System.Drawing.Point(703, 43);
            TextBox74.MaxLength = 100;
            TextBox74.Name = "TextBox74";
            TextBox74.Size = new System.Drawing.Size(52, 23);
            TextBox74.TabIndex = 529;
            TextBox74.Text = "備考";
            // 
            // TextBox75
            // 
            TextBox75.BackColor = System.Drawing.Color.White;
            TextBox75.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox75.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox75.Location = new System.Drawing.Point(703, 21);
            TextBox75.MaxLength = 100;
            TextBox75.Name = "TextBox75";
            TextBox75.Size = new System.Drawing.Size(52, 23);
            TextBox75.TabIndex = 536;
            TextBox75.Text = "備考";
            // 
            // TextBox76
            // 
            TextBox76.BackColor = System.Drawing.Color.White;
            TextBox76.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox76.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox76.Location = new System.Drawing.Point(703, -1);
            TextBox76.MaxLength = 100;
            TextBox76.Name = "TextBox76";
            TextBox76.Size = new System.Drawing.Size(52, 23);
            TextBox76.TabIndex = 525;
            TextBox76.Text = "備考";
            // 
            // TextBox78
            // 
            TextBox78.BackColor = System.Drawing.Color.White;
            TextBox78.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox78.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox78.Location = new System.Drawing.Point(623, 21);
            TextBox78.MaxLength = 100;
            TextBox78.Name = "TextBox78";
            TextBox78.Size = new System.Drawing.Size(81, 23);
            TextBox78.TabIndex = 531;
            TextBox78.Text = "備考";
            // 
            // Panel4
            // 
            Panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Panel4.Controls.Add(Button29);
            Panel4.Controls.Add(rTxt2);
            Panel4.Controls.Add(Button13);
            Panel4.Controls.Add(Label328);
            Panel4.Controls.Add(TextBox71);
            Panel4.Controls.Add(TextBox72);
            Panel4.Controls.Add(TextBox73);
            Panel4.Controls.Add(TextBox74);
            Panel4.Controls.Add(TextBox75);
            Panel4.Controls.Add(TextBox76);
            Panel4.Controls.Add(TextBox77);
            Panel4.Controls.Add(TextBox78);
            Panel4.Controls.Add(TextBox79);
            Panel4.Controls.Add(TextBox80);
            Panel4.Controls.Add(TextBox81);
            Panel4.Controls.Add(TextBox82);
            Panel4.Controls.Add(Label65);
            Panel4.Controls.Add(Label66);
            Panel4.Controls.Add(Label67);
            Panel4.Controls.Add(Label71);
            Panel4.Controls.Add(Label72);
            Panel4.Controls.Add(Label73);
            Panel4.Controls.Add(TextBox11);
            Panel4.Controls.Add(Label79);
            Panel4.Controls.Add(Label80);
            Panel4.Controls.Add(Label81);
            Panel4.Controls.Add(TextBox12);
            Panel4.Controls.Add(TextBox13);
            Panel4.Controls.Add(Label82);
            Panel4.Controls.Add(Label266);
            Panel4.Controls.Add(Label267);
            Panel4.Controls.Add(Label268);
            Panel4.Controls.Add(Label299);
            Panel4.Controls.Add(Label300);
            Panel4.Controls.Add(Label301);
            Panel4.Controls.Add(Label68);
            Panel4.Controls.Add(Label69);
            Panel4.Controls.Add(Label70);
            Panel4.Controls.Add(Label77);
            Panel4.Controls.Add(Label78);
            Panel4.Controls.Add(Label83);
            Panel4.Controls.Add(Label74);
            Panel4.Controls.Add(Label75);
            Panel4.Controls.Add(Label76);
            Panel4.Controls.Add(Label62);
            Panel4.Controls.Add(Label63);
            Panel4.Controls.Add(Label64);
            Panel4.Location = new System.Drawing.Point(17, 251);
            Panel4.Name = "Panel4";
            Panel4.Size = new System.Drawing.Size(974, 67);
            Panel4.TabIndex = 583;
            // 
            // TextBox77
            // 
            TextBox77.BackColor = System.Drawing.Color.White;
            TextBox77.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox77.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox77.Location = new System.Drawing.Point(623, 43);
            TextBox77.MaxLength = 100;
            TextBox77.Name = "TextBox77";
            TextBox77.Size = new System.Drawing.Size(81, 23);
            TextBox77.TabIndex = 530;
            TextBox77.Text = "備考";
            // 
            // TextBox79
            // 
            TextBox79.BackColor = System.Drawing.Color.White;
            TextBox79.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox79.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox79.Location = new System.Drawing.Point(623, -1);
            TextBox79.MaxLength = 100;
            TextBox79.Name = "TextBox79";
            TextBox79.Size = new System.Drawing.Size(81, 23);
            TextBox79.TabIndex = 526;
            TextBox79.Text = "備考";
            // 
            // TextBox80
            // 
            TextBox80.BackColor = System.Drawing.Color.White;
            TextBox80.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox80.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox80.Location = new System.Drawing.Point(514, 43);
            TextBox80.MaxLength = 100;
            TextBox80.Name = "TextBox80";
            TextBox80.Size = new System.Drawing.Size(52, 23);
            TextBox80.TabIndex = 535;
            TextBox80.Text = "備考";
            // 
            // TextBox81
            // 
            TextBox81.BackColor = System.Drawing.Color.White;
            TextBox81.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox81.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox81.Location = new System.Drawing.Point(514, 21);
            TextBox81.MaxLength = 100;
            TextBox81.Name = "TextBox81";
            TextBox81.Size = new System.Drawing.Size(52, 23);
            TextBox81.TabIndex = 534;
            TextBox81.Text = "備考";
            // 
            // TextBox82
            // 
            TextBox82.BackColor = System.Drawing.Color.White;
            TextBox82.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox82.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox82.Location = new System.Drawing.Point(514, -1);
            TextBox82.MaxLength = 100;
            TextBox82.Name = "TextBox82";
            TextBox82.Size = new System.Drawing.Size(52, 23);
            TextBox82.TabIndex = 524;
            TextBox82.Text = "備考";
            // 
            // Label65
            // 
            Label65.BackColor = System.Drawing.Color.Transparent;
            Label65.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label65.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label65.Location = new System.Drawing.Point(812, 43);
            Label65.Name = "Label65";
            Label65.Size = new System.Drawing.Size(81, 23);
            Label65.TabIndex = 515;
            Label65.Text = "000";
            Label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label66
            // 
            Label66.BackColor = System.Drawing.Color.Transparent;
            Label66.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label66.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label66.Location = new System.Drawing.Point(812, 21);
            Label66.Name = "Label66";
            Label66.Size = new System.Drawing.Size(81, 23);
            Label66.TabIndex = 514;
            Label66.Text = "000";
            Label66.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label67
            // 
            Label67.BackColor = System.Drawing.Color.Transparent;
            Label67.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label67.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label67.Location = new System.Drawing.Point(812, -1);
            Label67.Name = "Label67";
            Label67.Size = new System.Drawing.Size(81, 23);
            Label67.TabIndex = 513;
            Label67.Text = "000";
            Label67.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label71
            // 
            Label71.BackColor = System.Drawing.Color.Transparent;
            Label71.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label71.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label71.Location = new System.Drawing.Point(623, 43);
            Label71.Name = "Label71";
            Label71.Size = new System.Drawing.Size(81, 23);
            Label71.TabIndex = 509;
            Label71.Text = "000";
            Label71.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label72
            // 
            Label72.BackColor = System.Drawing.Color.Transparent;
            Label72.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label72.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label72.Location = new System.Drawing.Point(623, 21);
            Label72.Name = "Label72";
            Label72.Size = new System.Drawing.Size(81, 23);
            Label72.TabIndex = 508;
            Label72.Text = "000";
            Label72.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label73
            // 
            Label73.BackColor = System.Drawing.Color.Transparent;
            Label73.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label73.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label73.Location = new System.Drawing.Point(623, -1);
            Label73.Name = "Label73";
            Label73.Size = new System.Drawing.Size(81, 23);
            Label73.TabIndex = 507;
            Label73.Text = "000";
            Label73.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox11
            // 
            TextBox11.BackColor = System.Drawing.Color.White;
            TextBox11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox11.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox11.Location = new System.Drawing.Point(333, 21);
            TextBox11.MaxLength = 100;
            TextBox11.Name = "TextBox11";
            TextBox11.Size = new System.Drawing.Size(60, 23);
            TextBox11.TabIndex = 494;
            TextBox11.Text = "備考";
            // 
            // Label79
            // 
            Label79.BackColor = System.Drawing.Color.Transparent;
            Label79.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label79.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label79.Location = new System.Drawing.Point(272, 43);
            Label79.Name = "Label79";
            Label79.Size = new System.Drawing.Size(62, 23);
            Label79.TabIndex = 493;
            Label79.Text = "07/07";
            Label79.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label80
            // 
            Label80.BackColor = System.Drawing.Color.Transparent;
            Label80.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label80.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label80.Location = new System.Drawing.Point(179, 43);
            Label80.Name = "Label80";
            Label80.Size = new System.Drawing.Size(94, 23);
            Label80.TabIndex = 492;
            Label80.Text = "000";
            Label80.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label81
            // 
            Label81.BackColor = System.Drawing.Color.Transparent;
            Label81.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label81.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label81.Location = new System.Drawing.Point(40, 43);
            Label81.Name = "Label81";
            Label81.Size = new System.Drawing.Size(142, 23);
            Label81.TabIndex = 491;
            Label81.Text = "000";
            Label81.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBox12
            // 
            TextBox12.BackColor = System.Drawing.Color.White;
            TextBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox12.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox12.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            TextBox12.Location = new System.Drawing.Point(40, 21);
            TextBox12.MaxLength = 100;
            TextBox12.Name = "TextBox12";
            TextBox12.Size = new System.Drawing.Size(294, 23);
            TextBox12.TabIndex = 490;
            TextBox12.Text = "備考";
            // 
            // TextBox13
            // 
            TextBox13.BackColor = System.Drawing.Color.White;
            TextBox13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox13.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox13.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            TextBox13.Location = new System.Drawing.Point(40, -1);
            TextBox13.MaxLength = 100;
            TextBox13.Name = "TextBox13";
            TextBox13.Size = new System.Drawing.Size(294, 23);
            TextBox13.TabIndex = 489;
            TextBox13.Text = "備考";
            // 
            // Label82
            // 
            Label82.BackColor = System.Drawing.Color.Transparent;
            Label82.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label82.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label82.Location = new System.Drawing.Point(-1, -1);
            Label82.Name = "Label82";
            Label82.Size = new System.Drawing.Size(42, 67);
            Label82.TabIndex = 488;
            Label82.Text = "000";
            Label82.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label266
            // 
            Label266.BackColor = System.Drawing.Color.Transparent;
            Label266.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label266.Location = new System.Drawing.Point(597, 43);
            Label266.Name = "Label266";
            Label266.Size = new System.Drawing.Size(27, 23);
            Label266.TabIndex = 542;
            Label266.Text = "×";
            Label266.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label267
            // 
            Label267.BackColor = System.Drawing.Color.Transparent;
            Label267.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label267.Location = new System.Drawing.Point(597, 21);
            Label267.Name = "Label267";
            Label267.Size = new System.Drawing.Size(27, 23);
            Label267.TabIndex = 541;
            Label267.Text = "×";
            Label267.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label268
            // 
            Label268.BackColor = System.Drawing.Color.Transparent;
            Label268.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label268.Location = new System.Drawing.Point(597, -1);
            Label268.Name = "Label268";
            Label268.Size = new System.Drawing.Size(27, 23);
            Label268.TabIndex = 540;
            Label268.Text = "×";
            Label268.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label299
            // 
            Label299.BackColor = System.Drawing.Color.Transparent;
            Label299.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label299.Location = new System.Drawing.Point(786, 43);
            Label299.Name = "Label299";
            Label299.Size = new System.Drawing.Size(27, 23);
            Label299.TabIndex = 545;
            Label299.Text = "×";
            Label299.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label300
            // 
            Label300.BackColor = System.Drawing.Color.Transparent;
            Label300.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label300.Location = new System.Drawing.Point(786, 21);
            Label300.Name = "Label300";
            Label300.Size = new System.Drawing.Size(27, 23);
            Label300.TabIndex = 544;
            Label300.Text = "×";
            Label300.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label301
            // 
            Label301.BackColor = System.Drawing.Color.Transparent;
            Label301.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label301.Location = new System.Drawing.Point(786, -1);
            Label301.Name = "Label301";
            Label301.Size = new System.Drawing.Size(27, 23);
            Label301.TabIndex = 543;
            Label301.Text = "×";
            Label301.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label68
            // 
            Label68.BackColor = System.Drawing.Color.Transparent;
            Label68.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label68.Location = new System.Drawing.Point(703, 43);
            Label68.Name = "Label68";
            Label68.Size = new System.Drawing.Size(110, 23);
            Label68.TabIndex = 512;
            Label68.Text = "000";
            Label68.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label69
            // 
            Label69.BackColor = System.Drawing.Color.Transparent;
            Label69.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label69.Location = new System.Drawing.Point(703, 21);
            Label69.Name = "Label69";
            Label69.Size = new System.Drawing.Size(110, 23);
            Label69.TabIndex = 511;
            Label69.Text = "000";
            Label69.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label70
            // 
            Label70.BackColor = System.Drawing.Color.Transparent;
            Label70.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label70.Location = new System.Drawing.Point(703, -1);
            Label70.Name = "Label70";
            Label70.Size = new System.Drawing.Size(110, 23);
            Label70.TabIndex = 510;
            Label70.Text = "000";
            Label70.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label77
            // 
            Label77.BackColor = System.Drawing.Color.Transparent;
            Label77.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label77.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label77.Location = new System.Drawing.Point(425, 43);
            Label77.Name = "Label77";
            Label77.Size = new System.Drawing.Size(90, 23);
            Label77.TabIndex = 502;
            Label77.Text = "000";
            Label77.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label78
            // 
            Label78.BackColor = System.Drawing.Color.Transparent;
            Label78.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label78.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label78.Location = new System.Drawing.Point(333, -1);
            Label78.Name = "Label78";
            Label78.Size = new System.Drawing.Size(182, 23);
            Label78.TabIndex = 501;
            Label78.Text = "000";
            Label78.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label83
            // 
            Label83.BackColor = System.Drawing.Color.Transparent;
            Label83.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label83.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label83.Location = new System.Drawing.Point(333, 21);
            Label83.Name = "Label83";
            Label83.Size = new System.Drawing.Size(182, 23);
            Label83.TabIndex = 503;
            Label83.Text = "000";
            Label83.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label74
            // 
            Label74.BackColor = System.Drawing.Color.Transparent;
            Label74.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label74.Location = new System.Drawing.Point(514, 43);
            Label74.Name = "Label74";
            Label74.Size = new System.Drawing.Size(110, 23);
            Label74.TabIndex = 506;
            Label74.Text = "000";
            Label74.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label75
            // 
            Label75.BackColor = System.Drawing.Color.Transparent;
            Label75.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label75.Location = new System.Drawing.Point(514, 21);
            Label75.Name = "Label75";
            Label75.Size = new System.Drawing.Size(110, 23);
            Label75.TabIndex = 505;
            Label75.Text = "000";
            Label75.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label76
            // 
            Label76.BackColor = System.Drawing.Color.Transparent;
            Label76.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label76.Location = new System.Drawing.Point(514, -1);
            Label76.Name = "Label76";
            Label76.Size = new System.Drawing.Size(110, 23);
            Label76.TabIndex = 504;
            Label76.Text = "000";
            Label76.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label62
            // 
            Label62.BackColor = System.Drawing.Color.Transparent;
            Label62.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label62.Location = new System.Drawing.Point(892, 43);
            Label62.Name = "Label62";
            Label62.Size = new System.Drawing.Size(81, 23);
            Label62.TabIndex = 518;
            Label62.Text = "000";
            Label62.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label63
            // 
            Label63.BackColor = System.Drawing.Color.Transparent;
            Label63.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label63.Location = new System.Drawing.Point(892, 21);
            Label63.Name = "Label63";
            Label63.Size = new System.Drawing.Size(81, 23);
            Label63.TabIndex = 517;
            Label63.Text = "000";
            Label63.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label64
            // 
            Label64.BackColor = System.Drawing.Color.Transparent;
            Label64.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label64.Location = new System.Drawing.Point(892, -1);
            Label64.Name = "Label64";
            Label64.Size = new System.Drawing.Size(81, 23);
            Label64.TabIndex = 516;
            Label64.Text = "000";
            Label64.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label261
            // 
            Label261.BackColor = System.Drawing.Color.Transparent;
            Label261.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label261.Location = new System.Drawing.Point(597, 21);
            Label261.Name = "Label261";
            Label261.Size = new System.Drawing.Size(27, 23);
            Label261.TabIndex = 523;
            Label261.Text = "×";
            Label261.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label39
            // 
            Label39.BackColor = System.Drawing.Color.Transparent;
            Label39.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label39.Location = new System.Drawing.Point(892, 43);
            Label39.Name = "Label39";
            Label39.Size = new System.Drawing.Size(81, 23);
            Label39.TabIndex = 518;
            Label39.Text = "000";
            Label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Button9
            // 
            Button9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button9.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button9.Location = new System.Drawing.Point(1123, 5);
            Button9.Name = "Button9";
            Button9.Size = new System.Drawing.Size(88, 25);
            Button9.TabIndex = 490;
            Button9.Text = "F9:終了";
            Button9.UseVisualStyleBackColor = true;
            // 
            // Button8
            // 
            Button8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button8.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button8.Location = new System.Drawing.Point(1028, 5);
            Button8.Name = "Button8";
            Button8.Size = new System.Drawing.Size(88, 25);
            Button8.TabIndex = 490;
            Button8.Text = "F8:送信";
            Button8.UseVisualStyleBackColor = true;
            // 
            // Button7
            // 
            Button7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button7.Location = new System.Drawing.Point(941, 5);
            Button7.Name = "Button7";
            Button7.Size = new System.Drawing.Size(88, 25);
            Button7.TabIndex = 490;
            Button7.Text = "F7:表示";
            Button7.UseVisualStyleBackColor = true;
            // 
            // Button6
            // 
            Button6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button6.Location = new System.Drawing.Point(854, 5);
            Button6.Name = "Button6";
            Button6.Size = new System.Drawing.Size(88, 25);
            Button6.TabIndex = 490;
            Button6.Text = "F6:順路";
            Button6.UseVisualStyleBackColor = true;
            // 
            // Button5
            // 
            Button5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button5.Location = new System.Drawing.Point(767, 5);
            Button5.Name = "Button5";
            Button5.Size = new System.Drawing.Size(88, 25);
            Button5.TabIndex = 489;
            Button5.Text = "F5:登録";
            Button5.UseVisualStyleBackColor = true;
            // 
            // Button4
            // 
            Button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            Button4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button4.Location = new System.Drawing.Point(270, 5);
            Button4.Name = "Button4";
            Button4.Size = new System.Drawing.Size(88, 25);
            Button4.TabIndex = 488;
            Button4.UseVisualStyleBackColor = true;
            // 
            // Button3
            // 
            Button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            Button3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button3.Location = new System.Drawing.Point(183, 5);
            Button3.Name = "Button3";
            Button3.Size = new System.Drawing.Size(88, 25);
            Button3.TabIndex = 488;
            Button3.UseVisualStyleBackColor = true;
            // 
            // Panel1
            // 
            Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            Panel1.Controls.Add(Button11);
            Panel1.Controls.Add(Label1);
            Panel1.Controls.Add(PB1);
            Panel1.Location = new System.Drawing.Point(1030, 354);
            Panel1.Name = "Panel1";
            Panel1.Size = new System.Drawing.Size(269, 160);
            Panel1.TabIndex = 549;
            // 
            // Button11
            // 
            Button11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button11.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button11.Location = new System.Drawing.Point(152, 123);
            Button11.Name = "Button11";
            Button11.Size = new System.Drawing.Size(104, 25);
            Button11.TabIndex = 19;
            Button11.Text = "F9:中止";
            Button11.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.BackColor = System.Drawing.Color.Transparent;
            Label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label1.ForeColor = System.Drawing.Color.DarkGoldenrod;
            Label1.Location = new System.Drawing.Point(65, 24);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(110, 16);
            Label1.TabIndex = 17;
            Label1.Text = "取得中・・・";
            // 
            // PB1
            // 
            PB1.Location = new System.Drawing.Point(11, 50);
            PB1.Name = "PB1";
            PB1.Size = new System.Drawing.Size(206, 14);
            PB1.TabIndex = 0;
            // 
            // RefTxt4
            // 
            RefTxt4.BackColor = System.Drawing.Color.White;
            RefTxt4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            RefTxt4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            RefTxt4.Location = new System.Drawing.Point(466, 30);
            RefTxt4.MaxLength = 200;
            RefTxt4.Name = "RefTxt4";
            RefTxt4.Size = new System.Drawing.Size(176, 23);
            RefTxt4.TabIndex = 566;
            RefTxt4.Text = "材質名材質名あ";
            // 
            // cmdPanel
            // 
            cmdPanel.Controls.Add(Button9);
            cmdPanel.Controls.Add(Button8);
            cmdPanel.Controls.Add(Button7);
            cmdPanel.Controls.Add(Button6);
            cmdPanel.Controls.Add(Button5);
            cmdPanel.Controls.Add(Button4);
            cmdPanel.Controls.Add(Button3);
            cmdPanel.Controls.Add(Button2);
            cmdPanel.Controls.Add(Button1);
            cmdPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            cmdPanel.Location = new System.Drawing.Point(0, 853);
            cmdPanel.Name = "cmdPanel";
            cmdPanel.Size = new System.Drawing.Size(1221, 34);
            cmdPanel.TabIndex = 567;
            // 
            // Button2
            // 
            Button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            Button2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button2.Location = new System.Drawing.Point(96, 5);
            Button2.Name = "Button2";
            Button2.Size = new System.Drawing.Size(88, 25);
            Button2.TabIndex = 487;
            Button2.UseVisualStyleBackColor = true;
            // 
            // Button1
            // 
            Button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            Button1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button1.Location = new System.Drawing.Point(9, 5);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(88, 25);
            Button1.TabIndex = 81;
            Button1.Text = "F1:出力";
            Button1.UseVisualStyleBackColor = true;
            // 
            // Button24
            // 
            Button24.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button24.Location = new System.Drawing.Point(443, 29);
            Button24.Name = "Button24";
            Button24.Size = new System.Drawing.Size(23, 25);
            Button24.TabIndex = 565;
            Button24.Text = "▼";
            Button24.UseVisualStyleBackColor = true;
            // 
            // TextBox4
            // 
            TextBox4.BackColor = System.Drawing.Color.White;
            TextBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TextBox4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TextBox4.Location = new System.Drawing.Point(386, 30);
            TextBox4.MaxLength = 20;
            TextBox4.Name = "TextBox4";
            TextBox4.Size = new System.Drawing.Size(57, 23);
            TextBox4.TabIndex = 564;
            TextBox4.Text = "9999/99/99";
            TextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Label4
            // 
            Label4.BackColor = System.Drawing.Color.Transparent;
            Label4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label4.Location = new System.Drawing.Point(360, 32);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(32, 23);
            Label4.TabIndex = 563;
            Label4.Text = "～";
            // 
            // RefTxt3
            // 
            RefTxt3.BackColor = System.Drawing.Color.White;
            RefTxt3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            RefTxt3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            RefTxt3.Location = new System.Drawing.Point(179, 30);
            RefTxt3.MaxLength = 200;
            RefTxt3.Name = "RefTxt3";
            RefTxt3.Size = new System.Drawing.Size(176, 23);
            RefTxt3.TabIndex = 562;
            RefTxt3.Text = "材質名材質名あ";
            // 
            // Button22
            // 
            Button22.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Button22.Location = new System.Drawing.Point(156, 29);
        }
    }
}
