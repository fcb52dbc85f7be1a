#pragma warning disable CA1416 // Validate platform compatibility
namespace telmerel
{
    public partial class wndJyunro_Tpw : System.Windows.Forms.Form
    {
        private void InitializeComponentPart3()
        {
            this.TextBox156.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox156.Location = new System.Drawing.Point(514, 21);
            this.TextBox156.MaxLength = 100;
            this.TextBox156.Name = "TextBox156";
            this.TextBox156.Size = new System.Drawing.Size(52, 23);
            this.TextBox156.TabIndex = 534;
            this.TextBox156.Text = "備考";
            //
            // Panel9
            //
            this.Panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel9.Controls.Add(this.Button34);
            this.Panel9.Controls.Add(this.rTxt7);
            this.Panel9.Controls.Add(this.Button18);
            this.Panel9.Controls.Add(this.Label333);
            this.Panel9.Controls.Add(this.TextBox146);
            this.Panel9.Controls.Add(this.TextBox147);
            this.Panel9.Controls.Add(this.TextBox148);
            this.Panel9.Controls.Add(this.TextBox149);
            this.Panel9.Controls.Add(this.TextBox150);
            this.Panel9.Controls.Add(this.TextBox151);
            this.Panel9.Controls.Add(this.TextBox152);
            this.Panel9.Controls.Add(this.TextBox153);
            this.Panel9.Controls.Add(this.TextBox154);
            this.Panel9.Controls.Add(this.TextBox155);
            this.Panel9.Controls.Add(this.TextBox156);
            this.Panel9.Controls.Add(this.TextBox157);
            this.Panel9.Controls.Add(this.Label175);
            this.Panel9.Controls.Add(this.Label176);
            this.Panel9.Controls.Add(this.Label177);
            this.Panel9.Controls.Add(this.Label181);
            this.Panel9.Controls.Add(this.Label182);
            this.Panel9.Controls.Add(this.Label183);
            this.Panel9.Controls.Add(this.TextBox26);
            this.Panel9.Controls.Add(this.Label189);
            this.Panel9.Controls.Add(this.Label190);
            this.Panel9.Controls.Add(this.Label191);
            this.Panel9.Controls.Add(this.TextBox27);
            this.Panel9.Controls.Add(this.TextBox28);
            this.Panel9.Controls.Add(this.Label192);
            this.Panel9.Controls.Add(this.Label314);
            this.Panel9.Controls.Add(this.Label315);
            this.Panel9.Controls.Add(this.Label316);
            this.Panel9.Controls.Add(this.Label281);
            this.Panel9.Controls.Add(this.Label282);
            this.Panel9.Controls.Add(this.Label283);
            this.Panel9.Controls.Add(this.Label178);
            this.Panel9.Controls.Add(this.Label179);
            this.Panel9.Controls.Add(this.Label180);
            this.Panel9.Controls.Add(this.Label187);
            this.Panel9.Controls.Add(this.Label188);
            this.Panel9.Controls.Add(this.Label193);
            this.Panel9.Controls.Add(this.Label184);
            this.Panel9.Controls.Add(this.Label185);
            this.Panel9.Controls.Add(this.Label186);
            this.Panel9.Controls.Add(this.Label172);
            this.Panel9.Controls.Add(this.Label173);
            this.Panel9.Controls.Add(this.Label174);
            this.Panel9.Location = new System.Drawing.Point(17, 580);
            this.Panel9.Name = "Panel9";
            this.Panel9.Size = new System.Drawing.Size(974, 67);
            this.Panel9.TabIndex = 588;
            //
            // Label150
            //
            this.Label150.BackColor = System.Drawing.Color.Transparent;
            this.Label150.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label150.Location = new System.Drawing.Point(892, 43);
            this.Label150.Name = "Label150";
            this.Label150.Size = new System.Drawing.Size(81, 23);
            this.Label150.TabIndex = 518;
            this.Label150.Text = "000";
            this.Label150.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label151
            //
            this.Label151.BackColor = System.Drawing.Color.Transparent;
            this.Label151.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label151.Location = new System.Drawing.Point(892, 21);
            this.Label151.Name = "Label151";
            this.Label151.Size = new System.Drawing.Size(81, 23);
            this.Label151.TabIndex = 517;
            this.Label151.Text = "000";
            this.Label151.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label152
            //
            this.Label152.BackColor = System.Drawing.Color.Transparent;
            this.Label152.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label152.Location = new System.Drawing.Point(892, -1);
            this.Label152.Name = "Label152";
            this.Label152.Size = new System.Drawing.Size(81, 23);
            this.Label152.TabIndex = 516;
            this.Label152.Text = "000";
            this.Label152.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Panel7
            //
            this.Panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel7.Controls.Add(this.Button32);
            this.Panel7.Controls.Add(this.rTxt5);
            this.Panel7.Controls.Add(this.Button16);
            this.Panel7.Controls.Add(this.Label331);
            this.Panel7.Controls.Add(this.TextBox116);
            this.Panel7.Controls.Add(this.TextBox117);
            this.Panel7.Controls.Add(this.TextBox118);
            this.Panel7.Controls.Add(this.TextBox119);
            this.Panel7.Controls.Add(this.TextBox120);
            this.Panel7.Controls.Add(this.TextBox121);
            this.Panel7.Controls.Add(this.TextBox122);
            this.Panel7.Controls.Add(this.TextBox123);
            this.Panel7.Controls.Add(this.TextBox124);
            this.Panel7.Controls.Add(this.TextBox125);
            this.Panel7.Controls.Add(this.TextBox126);
            this.Panel7.Controls.Add(this.TextBox127);
            this.Panel7.Controls.Add(this.Label131);
            this.Panel7.Controls.Add(this.Label132);
            this.Panel7.Controls.Add(this.Label133);
            this.Panel7.Controls.Add(this.Label137);
            this.Panel7.Controls.Add(this.Label138);
            this.Panel7.Controls.Add(this.Label139);
            this.Panel7.Controls.Add(this.TextBox20);
            this.Panel7.Controls.Add(this.Label145);
            this.Panel7.Controls.Add(this.Label146);
            this.Panel7.Controls.Add(this.Label147);
            this.Panel7.Controls.Add(this.TextBox21);
            this.Panel7.Controls.Add(this.TextBox22);
            this.Panel7.Controls.Add(this.Label148);
            this.Panel7.Controls.Add(this.Label308);
            this.Panel7.Controls.Add(this.Label309);
            this.Panel7.Controls.Add(this.Label310);
            this.Panel7.Controls.Add(this.Label275);
            this.Panel7.Controls.Add(this.Label276);
            this.Panel7.Controls.Add(this.Label277);
            this.Panel7.Controls.Add(this.Label134);
            this.Panel7.Controls.Add(this.Label135);
            this.Panel7.Controls.Add(this.Label136);
            this.Panel7.Controls.Add(this.Label143);
            this.Panel7.Controls.Add(this.Label144);
            this.Panel7.Controls.Add(this.Label149);
            this.Panel7.Controls.Add(this.Label140);
            this.Panel7.Controls.Add(this.Label141);
            this.Panel7.Controls.Add(this.Label142);
            this.Panel7.Controls.Add(this.Label128);
            this.Panel7.Controls.Add(this.Label129);
            this.Panel7.Controls.Add(this.Label130);
            this.Panel7.Location = new System.Drawing.Point(17, 448);
            this.Panel7.Name = "Panel7";
            this.Panel7.Size = new System.Drawing.Size(974, 67);
            this.Panel7.TabIndex = 586;
            //
            // rTxt5
            //
            this.rTxt5.BackColor = System.Drawing.Color.White;
            this.rTxt5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rTxt5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rTxt5.Location = new System.Drawing.Point(416, 21);
            this.rTxt5.MaxLength = 200;
            this.rTxt5.Name = "rTxt5";
            this.rTxt5.Size = new System.Drawing.Size(176, 23);
            this.rTxt5.TabIndex = 548;
            this.rTxt5.Text = "材質名材質名あ";
            this.rTxt5.Visible = false;

            this.Button16.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button16.Location = new System.Drawing.Point(393, 20);
            this.Button16.Name = "Button16";
            this.Button16.Size = new System.Drawing.Size(23, 25);
            this.Button16.TabIndex = 547;
            this.Button16.Text = "▼";
            this.Button16.UseVisualStyleBackColor = true;
            // 
            // Label331
            // 
            this.Label331.BackColor = System.Drawing.Color.Transparent;
            this.Label331.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label331.Location = new System.Drawing.Point(335, 47);
            this.Label331.Name = "Label331";
            this.Label331.Size = new System.Drawing.Size(68, 18);
            this.Label331.TabIndex = 546;
            this.Label331.Text = "月or火";
            this.Label331.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // TextBox116
            //
            this.TextBox116.BackColor = System.Drawing.Color.White;
            this.TextBox116.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox116.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox116.Location = new System.Drawing.Point(812, 43);
            this.TextBox116.MaxLength = 100;
            this.TextBox116.Name = "TextBox116";
            this.TextBox116.Size = new System.Drawing.Size(81, 23);
            this.TextBox116.TabIndex = 532;
            this.TextBox116.Text = "備考";
            //
            // TextBox117
            //
            this.TextBox117.BackColor = System.Drawing.Color.White;
            this.TextBox117.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox117.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox117.Location = new System.Drawing.Point(812, 21);
            this.TextBox117.MaxLength = 100;
            this.TextBox117.Name = "TextBox117";
            this.TextBox117.Size = new System.Drawing.Size(81, 23);
            this.TextBox117.TabIndex = 533;
            this.TextBox117.Text = "備考";
            //
            // TextBox118
            //
            this.TextBox118.BackColor = System.Drawing.Color.White;
            this.TextBox118.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox118.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox118.Location = new System.Drawing.Point(812, -1);
            this.TextBox118.MaxLength = 100;
            this.TextBox118.Name = "TextBox118";
            this.TextBox118.Size = new System.Drawing.Size(81, 23);
            this.TextBox118.TabIndex = 528;
            this.TextBox118.Text = "備考";
            //
            // TextBox119
            //
            this.TextBox119.BackColor = System.Drawing.Color.White;
            this.TextBox119.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox119.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox119.Location = new System.Drawing.Point(703, 43);
            this.TextBox119.MaxLength = 100;
            this.TextBox119.Name = "TextBox119";
            this.TextBox119.Size = new System.Drawing.Size(52, 23);
            this.TextBox119.TabIndex = 529;
            this.TextBox119.Text = "備考";
            //
            // TextBox120
            //
            this.TextBox120.BackColor = System.Drawing.Color.White;
            this.TextBox120.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox120.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox120.Location = new System.Drawing.Point(703, 21);
            this.TextBox120.MaxLength = 100;
            this.TextBox120.Name = "TextBox120";
            this.TextBox120.Size = new System.Drawing.Size(52, 23);
            this.TextBox120.TabIndex = 536;
            this.TextBox120.Text = "備考";
            //
            // TextBox121
            //
            this.TextBox121.BackColor = System.Drawing.Color.White;
            this.TextBox121.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox121.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox121.Location = new System.Drawing.Point(703, -1);
            this.TextBox121.MaxLength = 100;
            this.TextBox121.Name = "TextBox121";
            this.TextBox121.Size = new System.Drawing.Size(52, 23);
            this.TextBox121.TabIndex = 525;
            this.TextBox121.Text = "備考";
            //
            // TextBox122
            //
            this.TextBox122.BackColor = System.Drawing.Color.White;
            this.TextBox122.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox122.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox122.Location = new System.Drawing.Point(623, 43);
            this.TextBox122.MaxLength = 100;
            this.TextBox122.Name = "TextBox122";
            this.TextBox122.Size = new System.Drawing.Size(81, 23);
            this.TextBox122.TabIndex = 530;
            this.TextBox122.Text = "備考";
            //
            // TextBox123
            //
            this.TextBox123.BackColor = System.Drawing.Color.White;
            this.TextBox123.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox123.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox123.Location = new System.Drawing.Point(623, 21);
            this.TextBox123.MaxLength = 100;
            this.TextBox123.Name = "TextBox123";
            this.TextBox123.Size = new System.Drawing.Size(81, 23);
            this.TextBox123.TabIndex = 531;
            this.TextBox123.Text = "備考";
            //
            // TextBox124
            //
            this.TextBox124.BackColor = System.Drawing.Color.White;
            this.TextBox124.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox124.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox124.Location = new System.Drawing.Point(623, -1);
            this.TextBox124.MaxLength = 100;
            this.TextBox124.Name = "TextBox124";
            this.TextBox124.Size = new System.Drawing.Size(81, 23);
            this.TextBox124.TabIndex = 526;
            this.TextBox124.Text = "備考";
            //
            // TextBox125
            //
            this.TextBox125.BackColor = System.Drawing.Color.White;
            this.TextBox125.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox125.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox125.Location = new System.Drawing.Point(514, 43);
            this.TextBox125.MaxLength = 100;
            this.TextBox125.Name = "TextBox125";
            this.TextBox125.Size = new System.Drawing.Size(52, 23);
            this.TextBox125.TabIndex = 535;
            this.TextBox125.Text = "備考";
            //
            // TextBox126
            //
            this.TextBox126.BackColor = System.Drawing.Color.White;
            this.TextBox126.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox126.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox126.Location = new System.Drawing.Point(514, 21);
            this.TextBox126.MaxLength = 100;
            this.TextBox126.Name = "TextBox126";
            this.TextBox126.Size = new System.Drawing.Size(52, 23);
            this.TextBox126.TabIndex = 534;
            this.TextBox126.Text = "備考";
            //
            // TextBox127
            //
            this.TextBox127.BackColor = System.Drawing.Color.White;
            this.TextBox127.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox127.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox127.Location = new System.Drawing.Point(514, -1);
            this.TextBox127.MaxLength = 100;
            this.TextBox127.Name = "TextBox127";
            this.TextBox127.Size = new System.Drawing.Size(52, 23);
            this.TextBox127.TabIndex = 524;
            this.TextBox127.Text = "備考";
            //
            // Label131
            //
            this.Label131.BackColor = System.Drawing.Color.Transparent;
            this.Label131.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label131.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label131.Location = new System.Drawing.Point(812, 43);
            this.Label131.Name = "Label131";
            this.Label131.Size = new System.Drawing.Size(81, 23);
            this.Label131.TabIndex = 515;
            this.Label131.Text = "000";
            this.Label131.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label132
            //
            this.Label132.BackColor = System.Drawing.Color.Transparent;
            this.Label132.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label132.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label132.Location = new System.Drawing.Point(812, 21);
            this.Label132.Name = "Label132";
            this.Label132.Size = new System.Drawing.Size(81, 23);
            this.Label132.TabIndex = 514;
            this.Label132.Text = "000";
            this.Label132.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label133
            //
            this.Label133.BackColor = System.Drawing.Color.Transparent;
            this.Label133.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label133.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label133.Location = new System.Drawing.Point(812, -1);
            this.Label133.Name = "Label133";
            this.Label133.Size = new System.Drawing.Size(81, 23);
            this.Label133.TabIndex = 513;
            this.Label133.Text = "000";
            this.Label133.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label137
            //
            this.Label137.BackColor = System.Drawing.Color.Transparent;
            this.Label137.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label137.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label137.Location = new System.Drawing.Point(623, 43);
            this.Label137.Name = "Label137";
            this.Label137.Size = new System.Drawing.Size(81, 23);
            this.Label137.TabIndex = 509;
            this.Label137.Text = "000";
            this.Label137.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label138
            //
            this.Label138.BackColor = System.Drawing.Color.Transparent;
            this.Label138.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label138.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label138.Location = new System.Drawing.Point(623, 21);
            this.Label138.Name = "Label138";
            this.Label138.Size = new System.Drawing.Size(81, 23);
            this.Label138.TabIndex = 508;
            this.Label138.Text = "000";
            this.Label138.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label139
            //
            this.Label139.BackColor = System.Drawing.Color.Transparent;
            this.Label139.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label139.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label139.Location = new System.Drawing.Point(623, -1);
            this.Label139.Name = "Label139";
            this.Label139.Size = new System.Drawing.Size(81, 23);
            this.Label139.TabIndex = 507;
            this.Label139.Text = "000";
            this.Label139.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // TextBox20
            //
            this.TextBox20.BackColor = System.Drawing.Color.White;
            this.TextBox20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox20.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox20.Location = new System.Drawing.Point(333, 21);
            this.TextBox20.MaxLength = 100;
            this.TextBox20.Name = "TextBox20";
            this.TextBox20.Size = new System.Drawing.Size(60, 23);
            this.TextBox20.TabIndex = 494;
            this.TextBox20.Text = "備考";
            //
            // Label145
            //
            this.Label145.BackColor = System.Drawing.Color.Transparent;
            this.Label145.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label145.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label145.Location = new System.Drawing.Point(272, 43);
            this.Label145.Name = "Label145";
            this.Label145.Size = new System.Drawing.Size(62, 23);
            this.Label145.TabIndex = 493;
            this.Label145.Text = "07/07";
            this.Label145.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // Label146
            //
            this.Label146.BackColor = System.Drawing.Color.Transparent;
            this.Label146.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label146.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label146.Location = new System.Drawing.Point(179, 43);
            this.Label146.Name = "Label146";
            this.Label146.Size = new System.Drawing.Size(94, 23);
            this.Label146.TabIndex = 492;
            this.Label146.Text = "000";
            this.Label146.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // Label147
            //
            this.Label147.BackColor = System.Drawing.Color.Transparent;
            this.Label147.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label147.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label147.Location = new System.Drawing.Point(40, 43);
            this.Label147.Name = "Label147";
            this.Label147.Size = new System.Drawing.Size(142, 23);
            this.Label147.TabIndex = 491;
            this.Label147.Text = "000";
            this.Label147.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // TextBox21
            //
            this.TextBox21.BackColor = System.Drawing.Color.White;
            this.TextBox21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox21.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox21.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox21.Location = new System.Drawing.Point(40, 21);
            this.TextBox21.MaxLength = 100;
            this.TextBox21.Name = "TextBox21";
            this.TextBox21.Size = new System.Drawing.Size(294, 23);
            this.TextBox21.TabIndex = 490;
            this.TextBox21.Text = "備考";
            //
            // TextBox22
            //
            this.TextBox22.BackColor = System.Drawing.Color.White;
            this.TextBox22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox22.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox22.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox22.Location = new System.Drawing.Point(40, -1);
            this.TextBox22.MaxLength = 100;
            this.TextBox22.Name = "TextBox22";
            this.TextBox22.Size = new System.Drawing.Size(294, 23);
            this.TextBox22.TabIndex = 489;
            this.TextBox22.Text = "備考";
            //
            // Label148
            //
            this.Label148.BackColor = System.Drawing.Color.Transparent;
            this.Label148.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label148.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label148.Location = new System.Drawing.Point(-1, -1);
            this.Label148.Name = "Label148";
            this.Label148.Size = new System.Drawing.Size(42, 67);
            this.Label148.TabIndex = 488;
            this.Label148.Text = "000";
            this.Label148.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label308
            //
            this.Label308.BackColor = System.Drawing.Color.Transparent;
            this.Label308.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label308.Location = new System.Drawing.Point(786, 44);
            this.Label308.Name = "Label308";
            this.Label308.Size = new System.Drawing.Size(27, 23);
            this.Label308.TabIndex = 545;
            this.Label308.Text = "×";
            this.Label308.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label309
            //
            this.Label309.BackColor = System.Drawing.Color.Transparent;
            this.Label309.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label309.Location = new System.Drawing.Point(786, 22);
            this.Label309.Name = "Label309";
            this.Label309.Size = new System.Drawing.Size(27, 23);
            this.Label309.TabIndex = 544;
            this.Label309.Text = "×";
            this.Label309.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label310
            //
            this.Label310.BackColor = System.Drawing.Color.Transparent;
            this.Label310.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label310.Location = new System.Drawing.Point(786, 0);
            this.Label310.Name = "Label310";
            this.Label310.Size = new System.Drawing.Size(27, 23);
            this.Label310.TabIndex = 543;
            this.Label310.Text = "×";
            this.Label310.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label275
            //
            this.Label275.BackColor = System.Drawing.Color.Transparent;
            this.Label275.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label275.Location = new System.Drawing.Point(597, 43);
            this.Label275.Name = "Label275";
            this.Label275.Size = new System.Drawing.Size(27, 23);
            this.Label275.TabIndex = 542;
            this.Label275.Text = "×";
            this.Label275.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label276
            //
            this.Label276.BackColor = System.Drawing.Color.Transparent;
            this.Label276.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label276.Location = new System.Drawing.Point(597, 21);
            this.Label276.Name = "Label276";
            this.Label276.Size = new System.Drawing.Size(27, 23);
            this.Label276.TabIndex = 541;
            this.Label276.Text = "×";
            this.Label276.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label277
            //
            this.Label277.BackColor = System.Drawing.Color.Transparent;
            this.Label277.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label277.Location = new System.Drawing.Point(597, -1);
            this.Label277.Name = "Label277";
            this.Label277.Size = new System.Drawing.Size(27, 23);
            this.Label277.TabIndex = 540;
            this.Label277.Text = "×";
            this.Label277.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // Label134
            //
            this.Label134.BackColor = System.Drawing.Color.Transparent;
            this.Label134.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label134.Location = new System.Drawing.Point(703, 43);
            this.Label134.Name = "Label134";
            this.Label134.Size = new System.Drawing.Size(110, 23);
            this.Label134.TabIndex = 512;
            this.Label134.Text = "000";
            this.Label134.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label135
            //
            this.Label135.BackColor = System.Drawing.Color.Transparent;
            this.Label135.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label135.Location = new System.Drawing.Point(703, 21);
            this.Label135.Name = "Label135";
            this.Label135.Size = new System.Drawing.Size(110, 23);
            this.Label135.TabIndex = 511;
            this.Label135.Text = "000";
            this.Label135.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label136
            //
            this.Label136.BackColor = System.Drawing.Color.Transparent;
            this.Label136.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label136.Location = new System.Drawing.Point(703, -1);
            this.Label136.Name = "Label136";
            this.Label136.Size = new System.Drawing.Size(110, 23);
            this.Label136.TabIndex = 510;
            this.Label136.Text = "000";
            this.Label136.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label143
            //
            this.Label143.BackColor = System.Drawing.Color.Transparent;
            this.Label143.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label143.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label143.Location = new System.Drawing.Point(425, 43);
            this.Label143.Name = "Label143";
            this.Label143.Size = new System.Drawing.Size(90, 23);
            this.Label143.TabIndex = 502;
            this.Label143.Text = "000";
            this.Label143.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // Label144
            //
            this.Label144.BackColor = System.Drawing.Color.Transparent;
            this.Label144.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label144.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label144.Location = new System.Drawing.Point(333, -1);
            this.Label144.Name = "Label144";
            this.Label144.Size = new System.Drawing.Size(182, 23);
            this.Label144.TabIndex = 501;
            this.Label144.Text = "000";
            this.Label144.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label149
            //
            this.Label149.BackColor = System.Drawing.Color.Transparent;
            this.Label149.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label149.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label149.Location = new System.Drawing.Point(333, 21);
            this.Label149.Name = "Label149";
            this.Label149.Size = new System.Drawing.Size(182, 23);
            this.Label149.TabIndex = 503;
            this.Label149.Text = "000";
            this.Label149.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label140
            //
            this.Label140.BackColor = System.Drawing.Color.Transparent;
            this.Label140.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label140.Location = new System.Drawing.Point(514, 43);
            this.Label140.Name = "Label140";
            this.Label140.Size = new System.Drawing.Size(110, 23);
            this.Label140.TabIndex = 506;
            this.Label140.Text = "000";
            this.Label140.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label141
            //
            this.Label141.BackColor = System.Drawing.Color.Transparent;
            this.Label141.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label141.Location = new System.Drawing.Point(514, 21);
            this.Label141.Name = "Label141";
            this.Label141.Size = new System.Drawing.Size(110, 23);
            this.Label141.TabIndex = 505;
            this.Label141.Text = "000";
            this.Label141.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label142
            //
            this.Label142.BackColor = System.Drawing.Color.Transparent;
            this.Label142.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label142.Location = new System.Drawing.Point(514, -1);
            this.Label142.Name = "Label142";
            this.Label142.Size = new System.Drawing.Size(110, 23);
            this.Label142.TabIndex = 504;
            this.Label142.Text = "000";
            this.Label142.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label128
            //
            this.Label128.BackColor = System.Drawing.Color.Transparent;
            this.Label128.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label128.Location = new System.Drawing.Point(892, 43);
            this.Label128.Name = "Label128";
            this.Label128.Size = new System.Drawing.Size(81, 23);
            this.Label128.TabIndex = 518;
            this.Label128.Text = "000";
            this.Label128.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label129
            //
            this.Label129.BackColor = System.Drawing.Color.Transparent;
            this.Label129.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label129.Location = new System.Drawing.Point(892, 21);
            this.Label129.Name = "Label129";
            this.Label129.Size = new System.Drawing.Size(81, 23);
            this.Label129.TabIndex = 517;
            this.Label129.Text = "000";
            this.Label129.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label130
            //
            this.Label130.BackColor = System.Drawing.Color.Transparent;
            this.Label130.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label130.Location = new System.Drawing.Point(892, -1);
            this.Label130.Name = "Label130";
            this.Label130.Size = new System.Drawing.Size(81, 23);
            this.Label130.TabIndex = 516;
            this.Label130.Text = "000";
            this.Label130.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label164
            //
            this.Label164.BackColor = System.Drawing.Color.Transparent;
            this.Label164.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label164.Location = new System.Drawing.Point(514, -1);
            this.Label164.Name = "Label164";
            this.Label164.Size = new System.Drawing.Size(110, 23);
            this.Label164.TabIndex = 504;
            this.Label164.Text = "000";
            this.Label164.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Panel8
            //
            this.Panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel8.Controls.Add(this.Button33);
            this.Panel8.Controls.Add(this.rTxt6);
            this.Panel8.Controls.Add(this.Button17);
            this.Panel8.Controls.Add(this.Label332);
            this.Panel8.Controls.Add(this.TextBox131);
            this.Panel8.Controls.Add(this.TextBox132);
            this.Panel8.Controls.Add(this.TextBox133);
            this.Panel8.Controls.Add(this.TextBox134);
            this.Panel8.Controls.Add(this.TextBox135);
            this.Panel8.Controls.Add(this.TextBox136);
            this.Panel8.Controls.Add(this.TextBox137);
            this.Panel8.Controls.Add(this.TextBox138);
            this.Panel8.Controls.Add(this.TextBox139);
            this.Panel8.Controls.Add(this.TextBox140);
            this.Panel8.Controls.Add(this.TextBox141);
            this.Panel8.Controls.Add(this.TextBox142);
            this.Panel8.Controls.Add(this.Label153);
            this.Panel8.Controls.Add(this.Label154);
            this.Panel8.Controls.Add(this.Label155);
            this.Panel8.Controls.Add(this.Label159);
            this.Panel8.Controls.Add(this.Label160);
            this.Panel8.Controls.Add(this.Label161);
            this.Panel8.Controls.Add(this.TextBox23);
            this.Panel8.Controls.Add(this.Label167);
            this.Panel8.Controls.Add(this.Label168);
            this.Panel8.Controls.Add(this.Label169);
            this.Panel8.Controls.Add(this.TextBox24);
            this.Panel8.Controls.Add(this.TextBox25);
            this.Panel8.Controls.Add(this.Label170);
            this.Panel8.Controls.Add(this.Label311);
            this.Panel8.Controls.Add(this.Label312);
            this.Panel8.Controls.Add(this.Label313);
            this.Panel8.Controls.Add(this.Label278);
            this.Panel8.Controls.Add(this.Label279);
            this.Panel8.Controls.Add(this.Label280);
            this.Panel8.Controls.Add(this.Label156);
            this.Panel8.Controls.Add(this.Label157);
            this.Panel8.Controls.Add(this.Label158);
            this.Panel8.Controls.Add(this.Label165);
            this.Panel8.Controls.Add(this.Label166);
            this.Panel8.Controls.Add(this.Label171);
            this.Panel8.Controls.Add(this.Label162);
            this.Panel8.Controls.Add(this.Label163);
            this.Panel8.Controls.Add(this.Label164);
            this.Panel8.Controls.Add(this.Label150);
            this.Panel8.Controls.Add(this.Label151);
            this.Panel8.Controls.Add(this.Label152);
            this.Panel8.Location = new System.Drawing.Point(17, 514);
            this.Panel8.Name = "Panel8";
            this.Panel8.Size = new System.Drawing.Size(974, 67);
            this.Panel8.TabIndex = 587;
            //
            // Button36
            //
            this.Button36.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button36.Location = new System.Drawing.Point(492, -1);
            this.Button36.Name = "Button36";
            this.Button36.Size = new System.Drawing.Size(23, 25);
            this.Button36.TabIndex = 549;
            this.Button36.Text = "◎";
            this.Button36.UseVisualStyleBackColor = true;
            //
            // Button37
            //
            this.Button37.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button37.Location = new System.Drawing.Point(492, -2);
            this.Button37.Name = "Button37";
            this.Button37.Size = new System.Drawing.Size(23, 25);
            this.Button37.TabIndex = 549;
            this.Button37.Text = "◎";
            this.Button37.UseVisualStyleBackColor = true;
            //
            // rTxt10
            //
            this.rTxt10.BackColor = System.Drawing.Color.White;
            this.rTxt10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rTxt10.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rTxt10.Location = new System.Drawing.Point(416, 20);
            this.rTxt10.MaxLength = 200;
            this.rTxt10.Name = "rTxt10";
            this.rTxt10.Size = new System.Drawing.Size(176, 23);
            this.rTxt10.TabIndex = 548;
            this.rTxt10.Text = "材質名材質名あ";
            this.rTxt10.Visible = false;
            //
            // Button26
            //
            this.Button26.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button26.Location = new System.Drawing.Point(393, 20);
            this.Button26.Name = "Button26";
            this.Button26.Size = new System.Drawing.Size(23, 25);
            this.Button26.TabIndex = 547;
            this.Button26.Text = "▼";
            this.Button26.UseVisualStyleBackColor = true;
            //
            // Label336
            //
            this.Label336.BackColor = System.Drawing.Color.Transparent;
            this.Label336.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label336.Location = new System.Drawing.Point(335, 47);
            this.Label336.Name = "Label336";
            this.Label336.Size = new System.Drawing.Size(68, 18);
            this.Label336.TabIndex = 546;
            this.Label336.Text = "月or火";
            this.Label336.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // TextBox191
            //
            this.TextBox191.BackColor = System.Drawing.Color.White;
            this.TextBox191.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox191.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox191.Location = new System.Drawing.Point(812, 43);
            this.TextBox191.MaxLength = 100;
            this.TextBox191.Name = "TextBox191";
            this.TextBox191.Size = new System.Drawing.Size(81, 23);
            this.TextBox191.TabIndex = 532;
            this.TextBox191.Text = "備考";
            //
            // TextBox192
            //
            this.TextBox192.BackColor = System.Drawing.Color.White;
            this.TextBox192.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox192.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox192.Location = new System.Drawing.Point(812, 21);
            this.TextBox192.MaxLength = 100;
            this.TextBox192.Name = "TextBox192";
            this.TextBox192.Size = new System.Drawing.Size(81, 23);
            this.TextBox192.TabIndex = 533;
            this.TextBox192.Text = "備考";
            //
            // TextBox193
            //
            this.TextBox193.BackColor = System.Drawing.Color.White;
            this.TextBox193.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox193.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox193.Location = new System.Drawing.Point(812, -1);
            this.TextBox193.MaxLength = 100;
            this.TextBox193.Name = "TextBox193";
            this.TextBox193.Size = new System.Drawing.Size(81, 23);
            this.TextBox193.TabIndex = 528;
            this.TextBox193.Text = "備考";
            //
            // TextBox194
            //
            this.TextBox194.BackColor = System.Drawing.Color.White;
            this.TextBox194.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox194.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox194.Location = new System.Drawing.Point(703, 43);
            this.TextBox194.MaxLength = 100;
            this.TextBox194.Name = "TextBox194";
            this.TextBox194.Size = new System.Drawing.Size(52, 23);
            this.TextBox194.TabIndex = 529;
            this.TextBox194.Text = "備考";
            //
            // TextBox195
            //
            this.TextBox195.BackColor = System.Drawing.Color.White;
            this.TextBox195.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox195.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox195.Location = new System.Drawing.Point(703, 21);
            this.TextBox195.MaxLength = 100;
            this.TextBox195.Name = "TextBox195";
            this.TextBox195.Size = new System.Drawing.Size(52, 23);
            this.TextBox195.TabIndex = 536;
            this.TextBox195.Text = "備考";
            //
            // TextBox196
            //
            this.TextBox196.BackColor = System.Drawing.Color.White;
            this.TextBox196.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox196.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox196.Location = new System.Drawing.Point(703, -1);
            this.TextBox196.MaxLength = 100;
            this.TextBox196.Name = "TextBox196";
            this.TextBox196.Size = new System.Drawing.Size(52, 23);
            this.TextBox196.TabIndex = 525;
            this.TextBox196.Text = "備考";
            //
            // TextBox197
            //
            this.TextBox197.BackColor = System.Drawing.Color.White;
            this.TextBox197.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox197.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox197.Location = new System.Drawing.Point(623, 43);
            this.TextBox197.MaxLength = 100;
            this.TextBox197.Name = "TextBox197";
            this.TextBox197.Size = new System.Drawing.Size(81, 23);
            this.TextBox197.TabIndex = 530;
            this.TextBox197.Text = "備考";
            //
            // TextBox198
            //
            this.TextBox198.BackColor = System.Drawing.Color.White;
            this.TextBox198.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox198.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox198.Location = new System.Drawing.Point(623, 21);
            this.TextBox198.MaxLength = 100;
            this.TextBox198.Name = "TextBox198";
            this.TextBox198.Size = new System.Drawing.Size(81, 23);
            this.TextBox198.TabIndex = 531;
            this.TextBox198.Text = "備考";
            //
            // TextBox199
            //
            this.TextBox199.BackColor = System.Drawing.Color.White;
            this.TextBox199.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox199.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox199.Location = new System.Drawing.Point(623, -1);
            this.TextBox199.MaxLength = 100;
            this.TextBox199.Name = "TextBox199";
            this.TextBox199.Size = new System.Drawing.Size(81, 23);
            this.TextBox199.TabIndex = 526;
            this.TextBox199.Text = "備考";
            //
            // TextBox200
            //
            this.TextBox200.BackColor = System.Drawing.Color.White;
            this.TextBox200.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox200.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox200.Location = new System.Drawing.Point(514, 43);
            this.TextBox200.MaxLength = 100;
            this.TextBox200.Name = "TextBox200";
            this.TextBox200.Size = new System.Drawing.Size(52, 23);
            this.TextBox200.TabIndex = 535;
            this.TextBox200.Text = "備考";
            //
            // TextBox201
            //
            this.TextBox201.BackColor = System.Drawing.Color.White;
            this.TextBox201.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox201.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox201.Location = new System.Drawing.Point(514, 21);
            this.TextBox201.MaxLength = 100;
            this.TextBox201.Name = "TextBox201";
            this.TextBox201.Size = new System.Drawing.Size(52, 23);
            this.TextBox201.TabIndex = 534;
            this.TextBox201.Text = "備考";
            //
            // TextBox202
            //
            this.TextBox202.BackColor = System.Drawing.Color.White;
            this.TextBox202.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox202.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox202.Location = new System.Drawing.Point(514, -1);
            this.TextBox202.MaxLength = 100;
            this.TextBox202.Name = "TextBox202";
            this.TextBox202.Size = new System.Drawing.Size(52, 23);
            this.TextBox202.TabIndex = 524;
            this.TextBox202.Text = "備考";
            //
            // Label241
            //
            this.Label241.BackColor = System.Drawing.Color.Transparent;
            this.Label241.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label241.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label241.Location = new System.Drawing.Point(812, 43);
            this.Label241.Name = "Label241";
            this.Label241.Size = new System.Drawing.Size(81, 23);
            this.Label241.TabIndex = 515;
            this.Label241.Text = "000";
            this.Label241.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label242
            //
            this.Label242.BackColor = System.Drawing.Color.Transparent;
            this.Label242.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label242.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label242.Location = new System.Drawing.Point(812, 21);
            this.Label242.Name = "Label242";
            this.Label242.Size = new System.Drawing.Size(81, 23);
            this.Label242.TabIndex = 514;
            this.Label242.Text = "000";
            this.Label242.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label243
            //
            this.Label243.BackColor = System.Drawing.Color.Transparent;
            this.Label243.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label243.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label243.Location = new System.Drawing.Point(812, -1);
            this.Label243.Name = "Label243";
            this.Label243.Size = new System.Drawing.Size(81, 23);
            this.Label243.TabIndex = 513;
            this.Label243.Text = "000";
            this.Label243.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label247
            //
            this.Label247.BackColor = System.Drawing.Color.Transparent;
            this.Label247.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label247.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label247.Location = new System.Drawing.Point(623, 43);
            this.Label247.Name = "Label247";
            this.Label247.Size = new System.Drawing.Size(81, 23);
            this.Label247.TabIndex = 509;
            this.Label247.Text = "000";
            this.Label247.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label248
            //
            this.Label248.BackColor = System.Drawing.Color.Transparent;
            this.Label248.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label248.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label248.Location = new System.Drawing.Point(623, 21);
            this.Label248.Name = "Label248";
            this.Label248.Size = new System.Drawing.Size(81, 23);
            this.Label248.TabIndex = 508;
            this.Label248.Text = "000";
            this.Label248.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // rTxt9
            //
            this.rTxt9.BackColor = System.Drawing.Color.White;
            this.rTxt9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rTxt9.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rTxt9.Location = new System.Drawing.Point(416, 23);
            this.rTxt9.MaxLength = 200;
            this.rTxt9.Name = "rTxt9";
            this.rTxt9.Size = new System.Drawing.Size(176, 23);
            this.rTxt9.TabIndex = 548;
            this.rTxt9.Text = "材質名材質名あ";
            this.rTxt9.Visible = false;
            //
            // Button20
            //
            this.Button20.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button20.Location = new System.Drawing.Point(393, 20);
            this.Button20.Name = "Button20";
            this.Button20.Size = new System.Drawing.Size(23, 25);
            this.Button20.TabIndex = 547;
            this.Button20.Text = "▼";
            this.Button20.UseVisualStyleBackColor = true;
            //
            // Label335
            //
            this.Label335.BackColor = System.Drawing.Color.Transparent;
            this.Label335.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label335.Location = new System.Drawing.Point(335, 48);
            this.Label335.Name = "Label335";
            this.Label335.Size = new System.Drawing.Size(68, 18);
            this.Label335.TabIndex = 546;
            this.Label335.Text = "月or火";
            this.Label335.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // TextBox176
            //
            this.TextBox176.BackColor = System.Drawing.Color.White;
            this.TextBox176.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox176.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox176.Location = new System.Drawing.Point(812, 43);
            this.TextBox176.MaxLength = 100;
            this.TextBox176.Name = "TextBox176";
            this.TextBox176.Size = new System.Drawing.Size(81, 23);
            this.TextBox176.TabIndex = 532;
            this.TextBox176.Text = "備考";
            //
            // TextBox177
            //
            this.TextBox177.BackColor = System.Drawing.Color.White;
            this.TextBox177.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox177.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox177.Location = new System.Drawing.Point(812, 21);
            this.TextBox177.MaxLength = 100;
            this.TextBox177.Name = "TextBox177";
            this.TextBox177.Size = new System.Drawing.Size(81, 23);
            this.TextBox177.TabIndex = 533;
            this.TextBox177.Text = "備考";
            //
            // Panel12
            //
            this.Panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel12.Controls.Add(this.Button37);
            this.Panel12.Controls.Add(this.rTxt10);
            this.Panel12.Controls.Add(this.Button26);
            this.Panel12.Controls.Add(this.Label336);
            this.Panel12.Controls.Add(this.TextBox191);
            this.Panel12.Controls.Add(this.TextBox192);
            this.Panel12.Controls.Add(this.TextBox193);
            this.Panel12.Controls.Add(this.TextBox194);
            this.Panel12.Controls.Add(this.TextBox195);
            this.Panel12.Controls.Add(this.TextBox196);
            this.Panel12.Controls.Add(this.TextBox197);
            this.Panel12.Controls.Add(this.TextBox198);
            this.Panel12.Controls.Add(this.TextBox199);
            this.Panel12.Controls.Add(this.TextBox200);
            this.Panel12.Controls.Add(this.TextBox201);
            this.Panel12.Controls.Add(this.TextBox202);
            this.Panel12.Controls.Add(this.Label241);
            this.Panel12.Controls.Add(this.Label242);
            this.Panel12.Controls.Add(this.Label243);
            this.Panel12.Controls.Add(this.Label247);
            this.Panel12.Controls.Add(this.Label248);
            this.Panel12.Controls.Add(this.Label249);
            this.Panel12.Controls.Add(this.TextBox35);
            this.Panel12.Controls.Add(this.Label255);
            this.Panel12.Controls.Add(this.Label256);
            this.Panel12.Controls.Add(this.Label257);
            this.Panel12.Controls.Add(this.TextBox36);
            this.Panel12.Controls.Add(this.TextBox37);
            this.Panel12.Controls.Add(this.Label258);
            this.Panel12.Controls.Add(this.Label323);
            this.Panel12.Controls.Add(this.Label324);
            this.Panel12.Controls.Add(this.Label325);
            this.Panel12.Controls.Add(this.Label290);
            this.Panel12.Controls.Add(this.Label291);
            this.Panel12.Controls.Add(this.Label292);
            this.Panel12.Controls.Add(this.Label244);
            this.Panel12.Controls.Add(this.Label245);
            this.Panel12.Controls.Add(this.Label246);
            this.Panel12.Controls.Add(this.Label253);
            this.Panel12.Controls.Add(this.Label254);
            this.Panel12.Controls.Add(this.Label259);
            this.Panel12.Controls.Add(this.Label250);
            this.Panel12.Controls.Add(this.Label251);
            this.Panel12.Controls.Add(this.Label252);
            this.Panel12.Controls.Add(this.Label238);
            this.Panel12.Controls.Add(this.Label239);
            this.Panel12.Controls.Add(this.Label240);
            this.Panel12.Location = new System.Drawing.Point(17, 778);
            this.Panel12.Name = "Panel12";
            this.Panel12.Size = new System.Drawing.Size(974, 67);
            this.Panel12.TabIndex = 591;
            //
            // Label249
            //
            this.Label249.BackColor = System.Drawing.Color.Transparent;
            this.Label249.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label249.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label249.Location = new System.Drawing.Point(623, -1);
            this.Label249.Name = "Label249";
            this.Label249.Size = new System.Drawing.Size(81, 23);
            this.Label249.TabIndex = 507;
            this.Label249.Text = "000";
            this.Label249.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // TextBox35
            //
            this.TextBox35.BackColor = System.Drawing.Color.White;
            this.TextBox35.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox35.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox35.Location = new System.Drawing.Point(333, 21);
            this.TextBox35.MaxLength = 100;
            this.TextBox35.Name = "TextBox35";
            this.TextBox35.Size = new System.Drawing.Size(60, 23);
            this.TextBox35.TabIndex = 494;
            this.TextBox35.Text = "備考";
            //
            // Label255
            //
            this.Label255.BackColor = System.Drawing.Color.Transparent;
            this.Label255.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label255.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label255.Location = new System.Drawing.Point(272, 43);
            this.Label255.Name = "Label255";
            this.Label255.Size = new System.Drawing.Size(62, 23);
            this.Label255.TabIndex = 493;
            this.Label255.Text = "07/07";
            this.Label255.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // Label256
            //
            this.Label256.BackColor = System.Drawing.Color.Transparent;
            this.Label256.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label256.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label256.Location = new System.Drawing.Point(179, 43);
            this.Label256.Name = "Label256";
            this.Label256.Size = new System.Drawing.Size(94, 23);
            this.Label256.TabIndex = 492;
            this.Label256.Text = "000";
            this.Label256.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // Label257
            //
            this.Label257.BackColor = System.Drawing.Color.Transparent;
            this.Label257.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label257.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label257.Location = new System.Drawing.Point(40, 43);
            this.Label257.Name = "Label257";
            this.Label257.Size = new System.Drawing.Size(142, 23);
            this.Label257.TabIndex = 491;
            this.Label257.Text = "000";
            this.Label257.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // TextBox36
            //
            this.TextBox36.BackColor = System.Drawing.Color.White;
            this.TextBox36.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox36.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox36.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox36.Location = new System.Drawing.Point(40, 21);
            this.TextBox36.MaxLength = 100;
            this.TextBox36.Name = "TextBox36";
            this.TextBox36.Size = new System.Drawing.Size(294, 23);
            this.TextBox36.TabIndex = 490;
            this.TextBox36.Text = "備考";
            //
            // TextBox37
            //
            this.TextBox37.BackColor = System.Drawing.Color.White;
            this.TextBox37.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox37.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox37.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox37.Location = new System.Drawing.Point(40, -1);
            this.TextBox37.MaxLength = 100;
            this.TextBox37.Name = "TextBox37";
            this.TextBox37.Size = new System.Drawing.Size(294, 23);
            this.TextBox37.TabIndex = 489;
            this.TextBox37.Text = "備考";
            //
            // Label258
            //
            this.Label258.BackColor = System.Drawing.Color.Transparent;
            this.Label258.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label258.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        }
    }
}
#pragma warning restore CA1416
