namespace telmerel
{
    public partial class wndJyunro_Tpw : System.Windows.Forms.Form
    {
        private void InitializeComponentPart6()
        {
            // 
            // Button22
            // 
            this.Button22.Name = "Button22";
            this.Button22.Size = new System.Drawing.Size(23, 25);
            this.Button22.TabIndex = 561;
            this.Button22.Text = "▼";
            this.Button22.UseVisualStyleBackColor = true;
            // 
            // TextBox3
            // 
            this.TextBox3.BackColor = System.Drawing.Color.White;
            this.TextBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox3.Location = new System.Drawing.Point(99, 30);
            this.TextBox3.MaxLength = 20;
            this.TextBox3.Name = "TextBox3";
            this.TextBox3.Size = new System.Drawing.Size(57, 23);
            this.TextBox3.TabIndex = 560;
            this.TextBox3.Text = "9999/99/99";
            this.TextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label3.Location = new System.Drawing.Point(6, 32);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(97, 23);
            this.Label3.TabIndex = 559;
            this.Label3.Text = "得意先範囲";
            // 
            // Button25
            // 
            this.Button25.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button25.Location = new System.Drawing.Point(642, 29);
            this.Button25.Name = "Button25";
            this.Button25.Size = new System.Drawing.Size(96, 25);
            this.Button25.TabIndex = 558;
            this.Button25.Text = "F7:表示";
            this.Button25.UseVisualStyleBackColor = true;
            // 
            // RefTxt2
            // 
            this.RefTxt2.BackColor = System.Drawing.Color.White;
            this.RefTxt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RefTxt2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RefTxt2.Location = new System.Drawing.Point(466, 6);
            this.RefTxt2.MaxLength = 200;
            this.RefTxt2.Name = "RefTxt2";
            this.RefTxt2.Size = new System.Drawing.Size(176, 23);
            this.RefTxt2.TabIndex = 557;
            this.RefTxt2.Text = "材質名材質名あ";
            // 
            // RefTxt1
            // 
            this.RefTxt1.BackColor = System.Drawing.Color.White;
            this.RefTxt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RefTxt1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RefTxt1.Location = new System.Drawing.Point(179, 6);
            this.RefTxt1.MaxLength = 200;
            this.RefTxt1.Name = "RefTxt1";
            this.RefTxt1.Size = new System.Drawing.Size(176, 23);
            this.RefTxt1.TabIndex = 556;
            this.RefTxt1.Text = "材質名材質名あ";
            // 
            // Button23
            // 
            this.Button23.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button23.Location = new System.Drawing.Point(443, 5);
            this.Button23.Name = "Button23";
            this.Button23.Size = new System.Drawing.Size(23, 25);
            this.Button23.TabIndex = 555;
            this.Button23.Text = "▼";
            this.Button23.UseVisualStyleBackColor = true;
            // 
            // TextBox2
            // 
            this.TextBox2.BackColor = System.Drawing.Color.White;
            this.TextBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox2.Location = new System.Drawing.Point(386, 6);
            this.TextBox2.MaxLength = 20;
            this.TextBox2.Name = "TextBox2";
            this.TextBox2.Size = new System.Drawing.Size(57, 23);
            this.TextBox2.TabIndex = 554;
            this.TextBox2.Text = "9999/99/99";
            this.TextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Button21
            // 
            this.Button21.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button21.Location = new System.Drawing.Point(156, 5);
            this.Button21.Name = "Button21";
            this.Button21.Size = new System.Drawing.Size(23, 25);
            this.Button21.TabIndex = 552;
            this.Button21.Text = "▼";
            this.Button21.UseVisualStyleBackColor = true;
            // 
            // TextBox1
            // 
            this.TextBox1.BackColor = System.Drawing.Color.White;
            this.TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox1.Location = new System.Drawing.Point(99, 6);
            this.TextBox1.MaxLength = 20;
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.Size = new System.Drawing.Size(57, 23);
            this.TextBox1.TabIndex = 550;
            this.TextBox1.Text = "9999/99/99";
            this.TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Label8
            // 
            this.Label8.BackColor = System.Drawing.Color.Transparent;
            this.Label8.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label8.Location = new System.Drawing.Point(30, 9);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(78, 23);
            this.Label8.TabIndex = 551;
            this.Label8.Text = "ｺｰｽ範囲";
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label2.Location = new System.Drawing.Point(360, 10);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(32, 23);
            this.Label2.TabIndex = 553;
            this.Label2.Text = "～";
            // 
            // Label260
            // 
            this.Label260.BackColor = System.Drawing.Color.Transparent;
            this.Label260.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label260.Location = new System.Drawing.Point(597, -1);
            this.Label260.Name = "Label260";
            this.Label260.Size = new System.Drawing.Size(27, 23);
            this.Label260.TabIndex = 522;
            this.Label260.Text = "×";
            this.Label260.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label293
            // 
            this.Label293.BackColor = System.Drawing.Color.Transparent;
            this.Label293.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label293.Location = new System.Drawing.Point(786, 43);
            this.Label293.Name = "Label293";
            this.Label293.Size = new System.Drawing.Size(27, 23);
            this.Label293.TabIndex = 542;
            this.Label293.Text = "×";
            this.Label293.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label294
            // 
            this.Label294.BackColor = System.Drawing.Color.Transparent;
            this.Label294.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label294.Location = new System.Drawing.Point(786, 21);
            this.Label294.Name = "Label294";
            this.Label294.Size = new System.Drawing.Size(27, 23);
            this.Label294.TabIndex = 541;
            this.Label294.Text = "×";
            this.Label294.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label295
            // 
            this.Label295.BackColor = System.Drawing.Color.Transparent;
            this.Label295.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label295.Location = new System.Drawing.Point(786, -1);
            this.Label295.Name = "Label295";
            this.Label295.Size = new System.Drawing.Size(27, 23);
            this.Label295.TabIndex = 540;
            this.Label295.Text = "×";
            this.Label295.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label33
            // 
            this.Label33.BackColor = System.Drawing.Color.Transparent;
            this.Label33.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label33.Location = new System.Drawing.Point(703, 43);
            this.Label33.Name = "Label33";
            this.Label33.Size = new System.Drawing.Size(110, 23);
            this.Label33.TabIndex = 512;
            this.Label33.Text = "000";
            this.Label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label32
            // 
            this.Label32.BackColor = System.Drawing.Color.Transparent;
            this.Label32.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label32.Location = new System.Drawing.Point(703, 21);
            this.Label32.Name = "Label32";
            this.Label32.Size = new System.Drawing.Size(110, 23);
            this.Label32.TabIndex = 511;
            this.Label32.Text = "000";
            this.Label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label31
            // 
            this.Label31.BackColor = System.Drawing.Color.Transparent;
            this.Label31.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label31.Location = new System.Drawing.Point(703, -1);
            this.Label31.Name = "Label31";
            this.Label31.Size = new System.Drawing.Size(110, 23);
            this.Label31.TabIndex = 510;
            this.Label31.Text = "000";
            this.Label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label23
            // 
            this.Label23.BackColor = System.Drawing.Color.Transparent;
            this.Label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label23.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label23.Location = new System.Drawing.Point(409, 43);
            this.Label23.Name = "Label23";
            this.Label23.Size = new System.Drawing.Size(106, 23);
            this.Label23.TabIndex = 502;
            this.Label23.Text = "000";
            this.Label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label22
            // 
            this.Label22.BackColor = System.Drawing.Color.Transparent;
            this.Label22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label22.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label22.Location = new System.Drawing.Point(333, -1);
            this.Label22.Name = "Label22";
            this.Label22.Size = new System.Drawing.Size(182, 23);
            this.Label22.TabIndex = 501;
            this.Label22.Text = "000";
            this.Label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label24
            // 
            this.Label24.BackColor = System.Drawing.Color.Transparent;
            this.Label24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label24.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label24.Location = new System.Drawing.Point(333, 21);
            this.Label24.Name = "Label24";
            this.Label24.Size = new System.Drawing.Size(182, 23);
            this.Label24.TabIndex = 503;
            this.Label24.Text = "000";
            this.Label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label27
            // 
            this.Label27.BackColor = System.Drawing.Color.Transparent;
            this.Label27.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label27.Location = new System.Drawing.Point(514, 43);
            this.Label27.Name = "Label27";
            this.Label27.Size = new System.Drawing.Size(110, 23);
            this.Label27.TabIndex = 506;
            this.Label27.Text = "000";
            this.Label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label26
            // 
            this.Label26.BackColor = System.Drawing.Color.Transparent;
            this.Label26.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label26.Location = new System.Drawing.Point(514, 21);
            this.Label26.Name = "Label26";
            this.Label26.Size = new System.Drawing.Size(110, 23);
            this.Label26.TabIndex = 505;
            this.Label26.Text = "000";
            this.Label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label25
            // 
            this.Label25.BackColor = System.Drawing.Color.Transparent;
            this.Label25.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label25.Location = new System.Drawing.Point(514, -1);
            this.Label25.Name = "Label25";
            this.Label25.Size = new System.Drawing.Size(110, 23);
            this.Label25.TabIndex = 504;
            this.Label25.Text = "000";
            this.Label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label38
            // 
            this.Label38.BackColor = System.Drawing.Color.Transparent;
            this.Label38.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label38.Location = new System.Drawing.Point(892, 21);
            this.Label38.Name = "Label38";
            this.Label38.Size = new System.Drawing.Size(81, 23);
            this.Label38.TabIndex = 517;
            this.Label38.Text = "000";
            this.Label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Panel2
            // 
            this.Panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel2.Controls.Add(this.Button27);
            this.Panel2.Controls.Add(this.rTxt0);
            this.Panel2.Controls.Add(this.Button10);
            this.Panel2.Controls.Add(this.Label326);
            this.Panel2.Controls.Add(this.Label18);
            this.Panel2.Controls.Add(this.TextBox49);
            this.Panel2.Controls.Add(this.TextBox48);
            this.Panel2.Controls.Add(this.TextBox47);
            this.Panel2.Controls.Add(this.TextBox46);
            this.Panel2.Controls.Add(this.TextBox45);
            this.Panel2.Controls.Add(this.TextBox44);
            this.Panel2.Controls.Add(this.TextBox43);
            this.Panel2.Controls.Add(this.TextBox42);
            this.Panel2.Controls.Add(this.TextBox41);
            this.Panel2.Controls.Add(this.TextBox40);
            this.Panel2.Controls.Add(this.TextBox39);
            this.Panel2.Controls.Add(this.TextBox38);
            this.Panel2.Controls.Add(this.Label36);
            this.Panel2.Controls.Add(this.Label35);
            this.Panel2.Controls.Add(this.Label34);
            this.Panel2.Controls.Add(this.Label30);
            this.Panel2.Controls.Add(this.Label29);
            this.Panel2.Controls.Add(this.Label28);
            this.Panel2.Controls.Add(this.TextBox7);
            this.Panel2.Controls.Add(this.Label21);
            this.Panel2.Controls.Add(this.Label20);
            this.Panel2.Controls.Add(this.Label19);
            this.Panel2.Controls.Add(this.TextBox6);
            this.Panel2.Controls.Add(this.TextBox5);
            this.Panel2.Controls.Add(this.Label262);
            this.Panel2.Controls.Add(this.Label261);
            this.Panel2.Controls.Add(this.Label260);
            this.Panel2.Controls.Add(this.Label293);
            this.Panel2.Controls.Add(this.Label294);
            this.Panel2.Controls.Add(this.Label295);
            this.Panel2.Controls.Add(this.Label33);
            this.Panel2.Controls.Add(this.Label32);
            this.Panel2.Controls.Add(this.Label31);
            this.Panel2.Controls.Add(this.Label23);
            this.Panel2.Controls.Add(this.Label22);
            this.Panel2.Controls.Add(this.Label24);
            this.Panel2.Controls.Add(this.Label27);
            this.Panel2.Controls.Add(this.Label26);
            this.Panel2.Controls.Add(this.Label25);
            this.Panel2.Controls.Add(this.Label39);
            this.Panel2.Controls.Add(this.Label38);
            this.Panel2.Controls.Add(this.Label37);
            this.Panel2.Location = new System.Drawing.Point(17, 119);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new System.Drawing.Size(974, 67);
            this.Panel2.TabIndex = 581;
            // 
            // Label37
            // 
            this.Label37.BackColor = System.Drawing.Color.Transparent;
            this.Label37.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label37.Location = new System.Drawing.Point(892, -1);
            this.Label37.Name = "Label37";
            this.Label37.Size = new System.Drawing.Size(81, 23);
            this.Label37.TabIndex = 516;
            this.Label37.Text = "000";
            this.Label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label17
            // 
            this.Label17.BackColor = System.Drawing.Color.White;
            this.Label17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label17.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label17.Location = new System.Drawing.Point(910, 78);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(81, 42);
            this.Label17.TabIndex = 579;
            this.Label17.Text = "ﾎﾞﾄﾙ";
            this.Label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label15
            // 
            this.Label15.BackColor = System.Drawing.Color.White;
            this.Label15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label15.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label15.Location = new System.Drawing.Point(830, 78);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(81, 42);
            this.Label15.TabIndex = 578;
            this.Label15.Text = "ﾎﾞﾄﾙNo";
            // 
            // Label16
            // 
            this.Label16.BackColor = System.Drawing.Color.White;
            this.Label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label16.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label16.Location = new System.Drawing.Point(721, 78);
            this.Label16.Name = "Label16";
            this.Label16.Size = new System.Drawing.Size(110, 42);
            this.Label16.TabIndex = 577;
            this.Label16.Text = "回収";
            // 
            // Label14
            // 
            this.Label14.BackColor = System.Drawing.Color.White;
            this.Label14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label14.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label14.Location = new System.Drawing.Point(641, 78);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(81, 42);
            this.Label14.TabIndex = 576;
            this.Label14.Text = "ﾎﾞﾄﾙNo";
            // 
            // Label13
            // 
            this.Label13.BackColor = System.Drawing.Color.White;
            this.Label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label13.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label13.Location = new System.Drawing.Point(532, 78);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(110, 42);
            this.Label13.TabIndex = 575;
            this.Label13.Text = "配達";
            // 
            // Label12
            // 
            this.Label12.BackColor = System.Drawing.Color.White;
            this.Label12.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label12.Location = new System.Drawing.Point(352, 100);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(168, 19);
            this.Label12.TabIndex = 574;
            this.Label12.Text = "目安ｺｰｽ/当月配達済";
            // 
            // Label11
            // 
            this.Label11.BackColor = System.Drawing.Color.White;
            this.Label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label11.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label11.Location = new System.Drawing.Point(351, 78);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(182, 42);
            this.Label11.TabIndex = 573;
            this.Label11.Text = "得意先名";
            // 
            // Label10
            // 
            this.Label10.BackColor = System.Drawing.Color.White;
            this.Label10.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label10.Location = new System.Drawing.Point(273, 100);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(76, 19);
            this.Label10.TabIndex = 572;
            this.Label10.Text = "最終入金";
            // 
            // Label9
            // 
            this.Label9.BackColor = System.Drawing.Color.White;
            this.Label9.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label9.Location = new System.Drawing.Point(208, 100);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(64, 19);
            this.Label9.TabIndex = 571;
            this.Label9.Text = "未収金";
            // 
            // Label7
            // 
            this.Label7.BackColor = System.Drawing.Color.White;
            this.Label7.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label7.Location = new System.Drawing.Point(59, 100);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(78, 19);
            this.Label7.TabIndex = 570;
            this.Label7.Text = "請求金額";
            // 
            // Label6
            // 
            this.Label6.BackColor = System.Drawing.Color.White;
            this.Label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label6.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label6.Location = new System.Drawing.Point(58, 78);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(294, 42);
            this.Label6.TabIndex = 569;
            this.Label6.Text = "備考";
            // 
            // VScrollBar1
            // 
            this.VScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.VScrollBar1.Location = new System.Drawing.Point(1194, 79);
            this.VScrollBar1.Name = "VScrollBar1";
            this.VScrollBar1.Size = new System.Drawing.Size(21, 729);
            this.VScrollBar1.TabIndex = 580;
            // 
            // Label5
            // 
            this.Label5.BackColor = System.Drawing.Color.White;
            this.Label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label5.Location = new System.Drawing.Point(17, 78);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(42, 42);
            this.Label5.TabIndex = 568;
            this.Label5.Text = "順No";
            this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Button30
            // 
            this.Button30.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button30.Location = new System.Drawing.Point(492, -1);
            this.Button30.Name = "Button30";
            this.Button30.Size = new System.Drawing.Size(23, 25);
            this.Button30.TabIndex = 549;
            this.Button30.Text = "◎";
            this.Button30.UseVisualStyleBackColor = true;
            // 
            // Button14
            // 
            this.Button14.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button14.Location = new System.Drawing.Point(393, 20);
            this.Button14.Name = "Button14";
            this.Button14.Size = new System.Drawing.Size(23, 25);
            this.Button14.TabIndex = 547;
            this.Button14.Text = "▼";
            this.Button14.UseVisualStyleBackColor = true;
            // 
            // Label329
            // 
            this.Label329.BackColor = System.Drawing.Color.Transparent;
            this.Label329.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label329.Location = new System.Drawing.Point(335, 46);
            this.Label329.Name = "Label329";
            this.Label329.Size = new System.Drawing.Size(68, 18);
            this.Label329.TabIndex = 546;
            this.Label329.Text = "月or火";
            this.Label329.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TextBox86
            // 
            this.TextBox86.BackColor = System.Drawing.Color.White;
            this.TextBox86.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox86.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox86.Location = new System.Drawing.Point(812, 43);
            this.TextBox86.MaxLength = 100;
            this.TextBox86.Name = "TextBox86";
            this.TextBox86.Size = new System.Drawing.Size(81, 23);
            this.TextBox86.TabIndex = 532;
            this.TextBox86.Text = "備考";
            // 
            // TextBox87
            // 
            this.TextBox87.BackColor = System.Drawing.Color.White;
            this.TextBox87.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox87.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox87.Location = new System.Drawing.Point(812, 21);
            this.TextBox87.MaxLength = 100;
            this.TextBox87.Name = "TextBox87";
            this.TextBox87.Size = new System.Drawing.Size(81, 23);
            this.TextBox87.TabIndex = 533;
            this.TextBox87.Text = "備考";
            // 
            // TextBox88
            // 
            this.TextBox88.BackColor = System.Drawing.Color.White;
            this.TextBox88.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox88.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox88.Location = new System.Drawing.Point(812, -1);
            this.TextBox88.MaxLength = 100;
            this.TextBox88.Name = "TextBox88";
            this.TextBox88.Size = new System.Drawing.Size(81, 23);
            this.TextBox88.TabIndex = 528;
            this.TextBox88.Text = "備考";
            // 
            // TextBox89
            // 
            this.TextBox89.BackColor = System.Drawing.Color.White;
            this.TextBox89.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox89.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox89.Location = new System.Drawing.Point(703, 43);
            this.TextBox89.MaxLength = 100;
            this.TextBox89.Name = "TextBox89";
            this.TextBox89.Size = new System.Drawing.Size(52, 23);
            this.TextBox89.TabIndex = 529;
            this.TextBox89.Text = "備考";
            // 
            // TextBox90
            // 
            this.TextBox90.BackColor = System.Drawing.Color.White;
            this.TextBox90.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox90.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox90.Location = new System.Drawing.Point(703, 21);
            this.TextBox90.MaxLength = 100;
            this.TextBox90.Name = "TextBox90";
            this.TextBox90.Size = new System.Drawing.Size(52, 23);
            this.TextBox90.TabIndex = 536;
            this.TextBox90.Text = "備考";
            // 
            // TextBox91
            // 
            this.TextBox91.BackColor = System.Drawing.Color.White;
            this.TextBox91.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox91.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox91.Location = new System.Drawing.Point(703, -1);
            this.TextBox91.MaxLength = 100;
            this.TextBox91.Name = "TextBox91";
            this.TextBox91.Size = new System.Drawing.Size(52, 23);
            this.TextBox91.TabIndex = 525;
            this.TextBox91.Text = "備考";
            // 
            // TextBox92
            // 
            this.TextBox92.BackColor = System.Drawing.Color.White;
            this.TextBox92.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox92.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox92.Location = new System.Drawing.Point(623, 43);
            this.TextBox92.MaxLength = 100;
            this.TextBox92.Name = "TextBox92";
            this.TextBox92.Size = new System.Drawing.Size(81, 23);
            this.TextBox92.TabIndex = 530;
            this.TextBox92.Text = "備考";
            // 
            // TextBox93
            // 
            this.TextBox93.BackColor = System.Drawing.Color.White;
            this.TextBox93.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox93.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox93.Location = new System.Drawing.Point(623, 21);
            this.TextBox93.MaxLength = 100;
            this.TextBox93.Name = "TextBox93";
            this.TextBox93.Size = new System.Drawing.Size(81, 23);
            this.TextBox93.TabIndex = 531;
            this.TextBox93.Text = "備考";
            // 
            // TextBox94
            // 
            this.TextBox94.BackColor = System.Drawing.Color.White;
            this.TextBox94.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox94.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox94.Location = new System.Drawing.Point(623, -1);
            this.TextBox94.MaxLength = 100;
            this.TextBox94.Name = "TextBox94";
            this.TextBox94.Size = new System.Drawing.Size(81, 23);
            this.TextBox94.TabIndex = 526;
            this.TextBox94.Text = "備考";
            // 
            // rTxt3
            // 
            this.rTxt3.BackColor = System.Drawing.Color.White;
            this.rTxt3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rTxt3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rTxt3.Location = new System.Drawing.Point(416, 20);
            this.rTxt3.MaxLength = 200;
            this.rTxt3.Name = "rTxt3";
            this.rTxt3.Size = new System.Drawing.Size(176, 23);
            this.rTxt3.TabIndex = 548;
            this.rTxt3.Text = "材質名材質名あ";
            this.rTxt3.Visible = false;
            // 
            // TextBox95
            // 
            this.TextBox95.BackColor = System.Drawing.Color.White;
            this.TextBox95.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox95.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox95.Location = new System.Drawing.Point(514, 43);
            this.TextBox95.MaxLength = 100;
            this.TextBox95.Name = "TextBox95";
            this.TextBox95.Size = new System.Drawing.Size(52, 23);
            this.TextBox95.TabIndex = 535;
            this.TextBox95.Text = "備考";
            // 
            // TextBox103
            // 
            this.TextBox103.BackColor = System.Drawing.Color.White;
            this.TextBox103.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox103.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox103.Location = new System.Drawing.Point(812, -1);
            this.TextBox103.MaxLength = 100;
            this.TextBox103.Name = "TextBox103";
            this.TextBox103.Size = new System.Drawing.Size(81, 23);
            this.TextBox103.TabIndex = 528;
            this.TextBox103.Text = "備考";
            // 
            // TextBox104
            // 
            this.TextBox104.BackColor = System.Drawing.Color.White;
            this.TextBox104.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox104.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox104.Location = new System.Drawing.Point(703, 43);
            this.TextBox104.MaxLength = 100;
            this.TextBox104.Name = "TextBox104";
            this.TextBox104.Size = new System.Drawing.Size(52, 23);
            this.TextBox104.TabIndex = 529;
            this.TextBox104.Text = "備考";
            // 
            // TextBox105
            // 
            this.TextBox105.BackColor = System.Drawing.Color.White;
            this.TextBox105.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox105.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox105.Location = new System.Drawing.Point(703, 21);
            this.TextBox105.MaxLength = 100;
            this.TextBox105.Name = "TextBox105";
            this.TextBox105.Size = new System.Drawing.Size(52, 23);
            this.TextBox105.TabIndex = 536;
            this.TextBox105.Text = "備考";
            // 
            // TextBox106
            // 
            this.TextBox106.BackColor = System.Drawing.Color.White;
            this.TextBox106.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox106.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox106.Location = new System.Drawing.Point(703, -1);
            this.TextBox106.MaxLength = 100;
            this.TextBox106.Name = "TextBox106";
            this.TextBox106.Size = new System.Drawing.Size(52, 23);
            this.TextBox106.TabIndex = 525;
            this.TextBox106.Text = "備考";
            // 
            // TextBox107
            // 
            this.TextBox107.BackColor = System.Drawing.Color.White;
            this.TextBox107.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox107.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox107.Location = new System.Drawing.Point(623, 43);
            this.TextBox107.MaxLength = 100;
            this.TextBox107.Name = "TextBox107";
            this.TextBox107.Size = new System.Drawing.Size(81, 23);
            this.TextBox107.TabIndex = 530;
            this.TextBox107.Text = "備考";
            // 
            // TextBox108
            // 
            this.TextBox108.BackColor = System.Drawing.Color.White;
            this.TextBox108.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox108.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox108.Location = new System.Drawing.Point(623, 21);
            this.TextBox108.MaxLength = 100;
            this.TextBox108.Name = "TextBox108";
            this.TextBox108.Size = new System.Drawing.Size(81, 23);
            this.TextBox108.TabIndex = 531;
            this.TextBox108.Text = "備考";
            // 
            // TextBox96
            // 
            this.TextBox96.BackColor = System.Drawing.Color.White;
            this.TextBox96.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox96.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox96.Location = new System.Drawing.Point(514, 21);
            this.TextBox96.MaxLength = 100;
            this.TextBox96.Name = "TextBox96";
            this.TextBox96.Size = new System.Drawing.Size(52, 23);
            this.TextBox96.TabIndex = 534;
            this.TextBox96.Text = "備考";
            // 
            // TextBox97
            // 
            this.TextBox97.BackColor = System.Drawing.Color.White;
            this.TextBox97.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox97.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox97.Location = new System.Drawing.Point(514, -1);
            this.TextBox97.MaxLength = 100;
            this.TextBox97.Name = "TextBox97";
            this.TextBox97.Size = new System.Drawing.Size(52, 23);
            this.TextBox97.TabIndex = 524;
            this.TextBox97.Text = "備考";
            // 
            // Label87
            // 
            this.Label87.BackColor = System.Drawing.Color.Transparent;
            this.Label87.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label87.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label87.Location = new System.Drawing.Point(812, 43);
            this.Label87.Name = "Label87";
            this.Label87.Size = new System.Drawing.Size(81, 23);
            this.Label87.TabIndex = 515;
            this.Label87.Text = "000";
            this.Label87.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label88
            // 
            this.Label88.BackColor = System.Drawing.Color.Transparent;
            this.Label88.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label88.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label88.Location = new System.Drawing.Point(812, 21);
            this.Label88.Name = "Label88";
            this.Label88.Size = new System.Drawing.Size(81, 23);
            this.Label88.TabIndex = 514;
            this.Label88.Text = "000";
            this.Label88.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox109
            // 
            this.TextBox109.BackColor = System.Drawing.Color.White;
            this.TextBox109.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox109.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox109.Location = new System.Drawing.Point(623, -1);
            this.TextBox109.MaxLength = 100;
            this.TextBox109.Name = "TextBox109";
            this.TextBox109.Size = new System.Drawing.Size(81, 23);
            this.TextBox109.TabIndex = 526;
            this.TextBox109.Text = "備考";
            // 
            // TextBox110
            // 
            this.TextBox110.BackColor = System.Drawing.Color.White;
            this.TextBox110.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox110.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox110.Location = new System.Drawing.Point(514, 43);
            this.TextBox110.MaxLength = 100;
            this.TextBox110.Name = "TextBox110";
            this.TextBox110.Size = new System.Drawing.Size(52, 23);
            this.TextBox110.TabIndex = 535;
            this.TextBox110.Text = "備考";
            // 
            // Label89
            // 
            this.Label89.BackColor = System.Drawing.Color.Transparent;
            this.Label89.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label89.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label89.Location = new System.Drawing.Point(812, -1);
            this.Label89.Name = "Label89";
            this.Label89.Size = new System.Drawing.Size(81, 23);
            this.Label89.TabIndex = 513;
            this.Label89.Text = "000";
            this.Label89.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox111
            // 
            this.TextBox111.BackColor = System.Drawing.Color.White;
            this.TextBox111.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox111.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox111.Location = new System.Drawing.Point(514, 21);
            this.TextBox111.MaxLength = 100;
            this.TextBox111.Name = "TextBox111";
            this.TextBox111.Size = new System.Drawing.Size(52, 23);
            this.TextBox111.TabIndex = 534;
            this.TextBox111.Text = "備考";
            // 
            // Label117
            // 
            this.Label117.BackColor = System.Drawing.Color.Transparent;
            this.Label117.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label117.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label117.Location = new System.Drawing.Point(623, -1);
            this.Label117.Name = "Label117";
            this.Label117.Size = new System.Drawing.Size(81, 23);
            this.Label117.TabIndex = 507;
            this.Label117.Text = "000";
            this.Label117.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox17
            // 
            this.TextBox17.BackColor = System.Drawing.Color.White;
            this.TextBox17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox17.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox17.Location = new System.Drawing.Point(333, 21);
            this.TextBox17.MaxLength = 100;
            this.TextBox17.Name = "TextBox17";
            this.TextBox17.Size = new System.Drawing.Size(60, 23);
            this.TextBox17.TabIndex = 494;
            this.TextBox17.Text = "備考";
            // 
            // Label123
            // 
            this.Label123.BackColor = System.Drawing.Color.Transparent;
            this.Label123.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label123.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label123.Location = new System.Drawing.Point(272, 43);
            this.Label123.Name = "Label123";
            this.Label123.Size = new System.Drawing.Size(62, 23);
            this.Label123.TabIndex = 493;
            this.Label123.Text = "07/07";
            this.Label123.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label124
            // 
            this.Label124.BackColor = System.Drawing.Color.Transparent;
            this.Label124.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label124.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label124.Location = new System.Drawing.Point(179, 43);
            this.Label124.Name = "Label124";
            this.Label124.Size = new System.Drawing.Size(94, 23);
            this.Label124.TabIndex = 492;
            this.Label124.Text = "000";
            this.Label124.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label125
            // 
            this.Label125.BackColor = System.Drawing.Color.Transparent;
            this.Label125.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label125.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label125.Location = new System.Drawing.Point(40, 43);
            this.Label125.Name = "Label125";
            this.Label125.Size = new System.Drawing.Size(142, 23);
            this.Label125.TabIndex = 491;
            this.Label125.Text = "000";
            this.Label125.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label93
            // 
            this.Label93.BackColor = System.Drawing.Color.Transparent;
            this.Label93.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label93.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label93.Location = new System.Drawing.Point(623, 43);
            this.Label93.Name = "Label93";
            this.Label93.Size = new System.Drawing.Size(81, 23);
            this.Label93.TabIndex = 509;
            this.Label93.Text = "000";
            this.Label93.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label94
            // 
            this.Label94.BackColor = System.Drawing.Color.Transparent;
            this.Label94.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label94.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label94.Location = new System.Drawing.Point(623, 21);
            this.Label94.Name = "Label94";
            this.Label94.Size = new System.Drawing.Size(81, 23);
            this.Label94.TabIndex = 508;
            this.Label94.Text = "000";
            this.Label94.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label95
            // 
            this.Label95.BackColor = System.Drawing.Color.Transparent;
            this.Label95.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label95.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label95.Location = new System.Drawing.Point(623, -1);
            this.Label95.Name = "Label95";
            this.Label95.Size = new System.Drawing.Size(81, 23);
            this.Label95.TabIndex = 507;
            this.Label95.Text = "000";
            this.Label95.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox14
            // 
            this.TextBox14.BackColor = System.Drawing.Color.White;
            this.TextBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox14.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox14.Location = new System.Drawing.Point(333, 21);
            this.TextBox14.MaxLength = 100;
            this.TextBox14.Name = "TextBox14";
            this.TextBox14.Size = new System.Drawing.Size(60, 23);
            this.TextBox14.TabIndex = 494;
            this.TextBox14.Text = "備考";
            // 
            // Label101
            // 
            this.Label101.BackColor = System.Drawing.Color.Transparent;
            this.Label101.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label101.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label101.Location = new System.Drawing.Point(272, 43);
            this.Label101.Name = "Label101";
            this.Label101.Size = new System.Drawing.Size(62, 23);
            this.Label101.TabIndex = 493;
            this.Label101.Text = "07/07";
            this.Label101.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label102
            // 
            this.Label102.BackColor = System.Drawing.Color.Transparent;
            this.Label102.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label102.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label102.Location = new System.Drawing.Point(179, 43);
            this.Label102.Name = "Label102";
            this.Label102.Size = new System.Drawing.Size(94, 23);
            this.Label102.TabIndex = 492;
            this.Label102.Text = "000";
            this.Label102.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label103
            // 
            this.Label103.BackColor = System.Drawing.Color.Transparent;
            this.Label103.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label103.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label103.Location = new System.Drawing.Point(40, 43);
            this.Label103.Name = "Label103";
            this.Label103.Size = new System.Drawing.Size(142, 23);
            this.Label103.TabIndex = 491;
            this.Label103.Text = "000";
            this.Label103.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBox15
            // 
            this.TextBox15.BackColor = System.Drawing.Color.White;
            this.TextBox15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox15.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox15.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox15.Location = new System.Drawing.Point(40, 21);
            this.TextBox15.MaxLength = 100;
            this.TextBox15.Name = "TextBox15";
            this.TextBox15.Size = new System.Drawing.Size(294, 23);
            this.TextBox15.TabIndex = 490;
            this.TextBox15.Text = "備考";
            // 
            // TextBox16
            // 
            this.TextBox16.BackColor = System.Drawing.Color.White;
            this.TextBox16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox16.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox16.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox16.Location = new System.Drawing.Point(40, -1);
            this.TextBox16.MaxLength = 100;
            this.TextBox16.Name = "TextBox16";
            this.TextBox16.Size = new System.Drawing.Size(294, 23);
            this.TextBox16.TabIndex = 489;
            this.TextBox16.Text = "備考";
            // 
            // Label104
            // 
            this.Label104.BackColor = System.Drawing.Color.Transparent;
            this.Label104.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label104.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label104.Location = new System.Drawing.Point(-1, -1);
            this.Label104.Name = "Label104";
            this.Label104.Size = new System.Drawing.Size(42, 67);
            this.Label104.TabIndex = 488;
            this.Label104.Text = "000";
            this.Label104.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label269
            // 
            this.Label269.BackColor = System.Drawing.Color.Transparent;
            this.Label269.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label269.Location = new System.Drawing.Point(597, 43);
            this.Label269.Name = "Label269";
            this.Label269.Size = new System.Drawing.Size(27, 23);
            this.Label269.TabIndex = 542;
            this.Label269.Text = "×";
            this.Label269.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label270
            // 
            this.Label270.BackColor = System.Drawing.Color.Transparent;
            this.Label270.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label270.Location = new System.Drawing.Point(597, 21);
            this.Label270.Name = "Label270";
            this.Label270.Size = new System.Drawing.Size(27, 23);
            this.Label270.TabIndex = 541;
            this.Label270.Text = "×";
            this.Label270.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TextBox112
            // 
            this.TextBox112.BackColor = System.Drawing.Color.White;
            this.TextBox112.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox112.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox112.Location = new System.Drawing.Point(514, -1);
            this.TextBox112.MaxLength = 100;
            this.TextBox112.Name = "TextBox112";
            this.TextBox112.Size = new System.Drawing.Size(52, 23);
            this.TextBox112.TabIndex = 524;
            this.TextBox112.Text = "備考";
            // 
            // Label109
            // 
            this.Label109.BackColor = System.Drawing.Color.Transparent;
            this.Label109.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label109.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label109.Location = new System.Drawing.Point(812, 43);
            this.Label109.Name = "Label109";
            this.Label109.Size = new System.Drawing.Size(81, 23);
            this.Label109.TabIndex = 515;
            this.Label109.Text = "000";
            this.Label109.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label110
            // 
            this.Label110.BackColor = System.Drawing.Color.Transparent;
            this.Label110.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label110.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label110.Location = new System.Drawing.Point(812, 21);
            this.Label110.Name = "Label110";
            this.Label110.Size = new System.Drawing.Size(81, 23);
            this.Label110.TabIndex = 514;
            this.Label110.Text = "000";
            this.Label110.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label111
            // 
            this.Label111.BackColor = System.Drawing.Color.Transparent;
            this.Label111.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label111.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label111.Location = new System.Drawing.Point(812, -1);
            this.Label111.Name = "Label111";
            this.Label111.Size = new System.Drawing.Size(81, 23);
            this.Label111.TabIndex = 513;
            this.Label111.Text = "000";
            this.Label111.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label115
            // 
            this.Label115.BackColor = System.Drawing.Color.Transparent;
            this.Label115.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label115.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label115.Location = new System.Drawing.Point(623, 43);
            this.Label115.Name = "Label115";
            this.Label115.Size = new System.Drawing.Size(81, 23);
            this.Label115.TabIndex = 509;
            this.Label115.Text = "000";
            this.Label115.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label116
            // 
            this.Label116.BackColor = System.Drawing.Color.Transparent;
            this.Label116.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label116.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label116.Location = new System.Drawing.Point(623, 21);
            this.Label116.Name = "Label116";
            this.Label116.Size = new System.Drawing.Size(81, 23);
            this.Label116.TabIndex = 508;
            this.Label116.Text = "000";
            this.Label116.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label271
            // 
            this.Label271.BackColor = System.Drawing.Color.Transparent;
            this.Label271.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label271.Location = new System.Drawing.Point(597, -1);
            this.Label271.Name = "Label271";
            this.Label271.Size = new System.Drawing.Size(27, 23);
            this.Label271.TabIndex = 540;
            this.Label271.Text = "×";
            this.Label271.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label92
            // 
            this.Label92.BackColor = System.Drawing.Color.Transparent;
            this.Label92.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label92.Location = new System.Drawing.Point(703, -1);
            this.Label92.Name = "Label92";
            this.Label92.Size = new System.Drawing.Size(110, 23);
            this.Label92.TabIndex = 510;
            this.Label92.Text = "000";
            this.Label92.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox102
            // 
            this.TextBox102.BackColor = System.Drawing.Color.White;
            this.TextBox102.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox102.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox102.Location = new System.Drawing.Point(812, 21);
            this.TextBox102.MaxLength = 100;
            this.TextBox102.Name = "TextBox102";
            this.TextBox102.Size = new System.Drawing.Size(81, 23);
            this.TextBox102.TabIndex = 533;
            this.TextBox102.Text = "備考";
            // 
            // Label302
            // 
            this.Label302.BackColor = System.Drawing.Color.Transparent;
            this.Label302.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label302.Location = new System.Drawing.Point(786, 43);
            this.Label302.Name = "Label302";
            this.Label302.Size = new System.Drawing.Size(27, 23);
            this.Label302.TabIndex = 545;
            this.Label302.Text = "×";
            this.Label302.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label303
            // 
            this.Label303.BackColor = System.Drawing.Color.Transparent;
            this.Label303.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label303.Location = new System.Drawing.Point(786, 21);
            this.Label303.Name = "Label303";
            this.Label303.Size = new System.Drawing.Size(27, 23);
            this.Label303.TabIndex = 544;
            this.Label303.Text = "×";
            this.Label303.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label304
            // 
            this.Label304.BackColor = System.Drawing.Color.Transparent;
            this.Label304.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label304.Location = new System.Drawing.Point(786, -1);
            this.Label304.Name = "Label304";
            this.Label304.Size = new System.Drawing.Size(27, 23);
            this.Label304.TabIndex = 543;
            this.Label304.Text = "×";
            this.Label304.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label90
            // 
            this.Label90.BackColor = System.Drawing.Color.Transparent;
            this.Label90.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label90.Location = new System.Drawing.Point(703, 43);
            this.Label90.Name = "Label90";
            this.Label90.Size = new System.Drawing.Size(110, 23);
            this.Label90.TabIndex = 512;
            this.Label90.Text = "000";
            this.Label90.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label91
            // 
            this.Label91.BackColor = System.Drawing.Color.Transparent;
            this.Label91.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label91.Location = new System.Drawing.Point(703, 21);
            this.Label91.Name = "Label91";
            this.Label91.Size = new System.Drawing.Size(110, 23);
            this.Label91.TabIndex = 511;
            this.Label91.Text = "000";
            this.Label91.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label100
            // 
            this.Label100.BackColor = System.Drawing.Color.Transparent;
            this.Label100.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label100.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label100.Location = new System.Drawing.Point(333, -1);
            this.Label100.Name = "Label100";
            this.Label100.Size = new System.Drawing.Size(182, 23);
            this.Label100.TabIndex = 501;
            this.Label100.Text = "000";
            this.Label100.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label105
            // 
            this.Label105.BackColor = System.Drawing.Color.Transparent;
            this.Label105.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label105.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label105.Location = new System.Drawing.Point(333, 21);
            this.Label105.Name = "Label105";
            this.Label105.Size = new System.Drawing.Size(182, 23);
            this.Label105.TabIndex = 503;
            this.Label105.Text = "000";
            this.Label105.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label96
            // 
            this.Label96.BackColor = System.Drawing.Color.Transparent;
            this.Label96.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label96.Location = new System.Drawing.Point(514, 43);
            this.Label96.Name = "Label96";
            this.Label96.Size = new System.Drawing.Size(110, 23);
            this.Label96.TabIndex = 506;
            this.Label96.Text = "000";
            this.Label96.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox101
            // 
            this.TextBox101.BackColor = System.Drawing.Color.White;
            this.TextBox101.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox101.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox101.Location = new System.Drawing.Point(812, 43);
            this.TextBox101.MaxLength = 100;
            this.TextBox101.Name = "TextBox101";
            this.TextBox101.Size = new System.Drawing.Size(81, 23);
            this.TextBox101.TabIndex = 532;
            this.TextBox101.Text = "備考";
            // 
            // Label99
            // 
            this.Label99.BackColor = System.Drawing.Color.Transparent;
            this.Label99.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label99.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label99.Location = new System.Drawing.Point(425, 43);
            this.Label99.Name = "Label99";
            this.Label99.Size = new System.Drawing.Size(90, 23);
            this.Label99.TabIndex = 502;
            this.Label99.Text = "000";
            this.Label99.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label97
            // 
            this.Label97.BackColor = System.Drawing.Color.Transparent;
            this.Label97.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label97.Location = new System.Drawing.Point(514, 21);
            this.Label97.Name = "Label97";
            this.Label97.Size = new System.Drawing.Size(110, 23);
            this.Label97.TabIndex = 505;
            this.Label97.Text = "000";
            this.Label97.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Panel6
            // 
            this.Panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel6.Controls.Add(this.Button31);
            this.Panel6.Controls.Add(this.rTxt4);
            this.Panel6.Controls.Add(this.Button15);
            this.Panel6.Controls.Add(this.Label330);
            this.Panel6.Controls.Add(this.TextBox101);
            this.Panel6.Controls.Add(this.TextBox102);
            this.Panel6.Controls.Add(this.TextBox103);
            this.Panel6.Controls.Add(this.TextBox104);
            this.Panel6.Controls.Add(this.TextBox105);
            this.Panel6.Controls.Add(this.TextBox106);
            this.Panel6.Controls.Add(this.TextBox107);
            this.Panel6.Controls.Add(this.TextBox108);
            this.Panel6.Controls.Add(this.TextBox109);
            this.Panel6.Controls.Add(this.TextBox110);
            this.Panel6.Controls.Add(this.TextBox111);
            this.Panel6.Controls.Add(this.TextBox112);
            this.Panel6.Controls.Add(this.Label109);
            this.Panel6.Controls.Add(this.Label110);
            this.Panel6.Controls.Add(this.Label111);
            this.Panel6.Controls.Add(this.Label115);
            this.Panel6.Controls.Add(this.Label116);
            this.Panel6.Controls.Add(this.Label117);
            this.Panel6.Controls.Add(this.TextBox17);
            this.Panel6.Controls.Add(this.Label123);
            this.Panel6.Controls.Add(this.Label124);
            this.Panel6.Controls.Add(this.Label125);
            this.Panel6.Controls.Add(this.TextBox18);
        }
    }
}
