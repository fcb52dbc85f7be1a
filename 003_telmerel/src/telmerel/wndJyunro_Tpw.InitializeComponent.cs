/*
 * Creates and configures the window's controls, then continues setup through six chained
 * initializer calls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace telmerel
{
    public partial class wndJyunro_Tpw : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Button33 = new System.Windows.Forms.Button();
            this.rTxt6 = new System.Windows.Forms.TextBox();
            this.Button17 = new System.Windows.Forms.Button();
            this.Label332 = new System.Windows.Forms.Label();
            this.TextBox131 = new System.Windows.Forms.TextBox();
            this.TextBox132 = new System.Windows.Forms.TextBox();
            this.TextBox133 = new System.Windows.Forms.TextBox();
            this.TextBox134 = new System.Windows.Forms.TextBox();
            this.TextBox135 = new System.Windows.Forms.TextBox();
            this.TextBox136 = new System.Windows.Forms.TextBox();
            this.TextBox137 = new System.Windows.Forms.TextBox();
            this.TextBox138 = new System.Windows.Forms.TextBox();
            this.TextBox139 = new System.Windows.Forms.TextBox();
            this.TextBox140 = new System.Windows.Forms.TextBox();
            this.TextBox141 = new System.Windows.Forms.TextBox();
            this.TextBox142 = new System.Windows.Forms.TextBox();
            this.Label153 = new System.Windows.Forms.Label();
            this.Label154 = new System.Windows.Forms.Label();
            this.Label155 = new System.Windows.Forms.Label();
            this.Label175 = new System.Windows.Forms.Label();
            this.Label176 = new System.Windows.Forms.Label();
            this.Label177 = new System.Windows.Forms.Label();
            this.Label181 = new System.Windows.Forms.Label();
            this.Label182 = new System.Windows.Forms.Label();
            this.Label183 = new System.Windows.Forms.Label();
            this.TextBox26 = new System.Windows.Forms.TextBox();
            this.Label189 = new System.Windows.Forms.Label();
            this.Label190 = new System.Windows.Forms.Label();
            this.Label191 = new System.Windows.Forms.Label();
            this.TextBox27 = new System.Windows.Forms.TextBox();
            this.TextBox28 = new System.Windows.Forms.TextBox();
            this.Label192 = new System.Windows.Forms.Label();
            this.Label314 = new System.Windows.Forms.Label();
            this.Label315 = new System.Windows.Forms.Label();
            this.Label316 = new System.Windows.Forms.Label();
            this.Label281 = new System.Windows.Forms.Label();
            this.Label282 = new System.Windows.Forms.Label();
            this.Label283 = new System.Windows.Forms.Label();
            this.Label178 = new System.Windows.Forms.Label();
            this.Label179 = new System.Windows.Forms.Label();
            this.Label159 = new System.Windows.Forms.Label();
            this.TextBox164 = new System.Windows.Forms.TextBox();
            this.TextBox166 = new System.Windows.Forms.TextBox();
            this.Label160 = new System.Windows.Forms.Label();
            this.Label161 = new System.Windows.Forms.Label();
            this.TextBox23 = new System.Windows.Forms.TextBox();
            this.Label167 = new System.Windows.Forms.Label();
            this.Label168 = new System.Windows.Forms.Label();
            this.Label169 = new System.Windows.Forms.Label();
            this.TextBox24 = new System.Windows.Forms.TextBox();
            this.TextBox25 = new System.Windows.Forms.TextBox();
            this.Label334 = new System.Windows.Forms.Label();
            this.TextBox161 = new System.Windows.Forms.TextBox();
            this.TextBox162 = new System.Windows.Forms.TextBox();
            this.TextBox163 = new System.Windows.Forms.TextBox();
            this.Label170 = new System.Windows.Forms.Label();
            this.Label311 = new System.Windows.Forms.Label();
            this.Label312 = new System.Windows.Forms.Label();
            this.Label313 = new System.Windows.Forms.Label();
            this.Button19 = new System.Windows.Forms.Button();
            this.TextBox165 = new System.Windows.Forms.TextBox();
            this.Label278 = new System.Windows.Forms.Label();
            this.Button35 = new System.Windows.Forms.Button();
            this.Label279 = new System.Windows.Forms.Label();
            this.Label280 = new System.Windows.Forms.Label();
            this.Label156 = new System.Windows.Forms.Label();
            this.Label157 = new System.Windows.Forms.Label();
            this.Label158 = new System.Windows.Forms.Label();
            this.Label165 = new System.Windows.Forms.Label();
            this.rTxt8 = new System.Windows.Forms.TextBox();
            this.TextBox167 = new System.Windows.Forms.TextBox();
            this.Label166 = new System.Windows.Forms.Label();
            this.Label126 = new System.Windows.Forms.Label();
            this.Label171 = new System.Windows.Forms.Label();
            this.Label193 = new System.Windows.Forms.Label();
            this.Label184 = new System.Windows.Forms.Label();
            this.Label185 = new System.Windows.Forms.Label();
            this.Label186 = new System.Windows.Forms.Label();
            this.Label172 = new System.Windows.Forms.Label();
            this.Label173 = new System.Windows.Forms.Label();
            this.Label174 = new System.Windows.Forms.Label();
            this.Label162 = new System.Windows.Forms.Label();
            this.Label180 = new System.Windows.Forms.Label();
            this.Label188 = new System.Windows.Forms.Label();
            this.Panel10 = new System.Windows.Forms.Panel();
            this.TextBox168 = new System.Windows.Forms.TextBox();
            this.TextBox169 = new System.Windows.Forms.TextBox();
            this.TextBox170 = new System.Windows.Forms.TextBox();
            this.TextBox171 = new System.Windows.Forms.TextBox();
            this.TextBox172 = new System.Windows.Forms.TextBox();
            this.Label197 = new System.Windows.Forms.Label();
            this.Label198 = new System.Windows.Forms.Label();
            this.Label199 = new System.Windows.Forms.Label();
            this.Label203 = new System.Windows.Forms.Label();
            this.Label204 = new System.Windows.Forms.Label();
            this.Label205 = new System.Windows.Forms.Label();
            this.TextBox29 = new System.Windows.Forms.TextBox();
            this.Label211 = new System.Windows.Forms.Label();
            this.Label212 = new System.Windows.Forms.Label();
            this.Label213 = new System.Windows.Forms.Label();
            this.TextBox30 = new System.Windows.Forms.TextBox();
            this.TextBox31 = new System.Windows.Forms.TextBox();
            this.Label214 = new System.Windows.Forms.Label();
            this.Label317 = new System.Windows.Forms.Label();
            this.Label318 = new System.Windows.Forms.Label();
            this.Label319 = new System.Windows.Forms.Label();
            this.Label284 = new System.Windows.Forms.Label();
            this.Label285 = new System.Windows.Forms.Label();
            this.Label286 = new System.Windows.Forms.Label();
            this.Label200 = new System.Windows.Forms.Label();
            this.Label201 = new System.Windows.Forms.Label();
            this.Label202 = new System.Windows.Forms.Label();
            this.Label209 = new System.Windows.Forms.Label();
            this.Label210 = new System.Windows.Forms.Label();
            this.Label215 = new System.Windows.Forms.Label();
            this.Label206 = new System.Windows.Forms.Label();
            this.Label207 = new System.Windows.Forms.Label();
            this.Label208 = new System.Windows.Forms.Label();
            this.Label194 = new System.Windows.Forms.Label();
            this.Label195 = new System.Windows.Forms.Label();
            this.Label196 = new System.Windows.Forms.Label();
            this.Label187 = new System.Windows.Forms.Label();
            this.Label163 = new System.Windows.Forms.Label();
            this.Button32 = new System.Windows.Forms.Button();
            this.TextBox157 = new System.Windows.Forms.TextBox();
            this.TextBox19 = new System.Windows.Forms.TextBox();
            this.Label305 = new System.Windows.Forms.Label();
            this.Label306 = new System.Windows.Forms.Label();
            this.Label307 = new System.Windows.Forms.Label();
            this.Label272 = new System.Windows.Forms.Label();
            this.Label273 = new System.Windows.Forms.Label();
            this.Label274 = new System.Windows.Forms.Label();
            this.Label112 = new System.Windows.Forms.Label();
            this.Label113 = new System.Windows.Forms.Label();
            this.Label114 = new System.Windows.Forms.Label();
            this.Label121 = new System.Windows.Forms.Label();
            this.Label122 = new System.Windows.Forms.Label();
            this.Label127 = new System.Windows.Forms.Label();
            this.Label118 = new System.Windows.Forms.Label();
            this.Label119 = new System.Windows.Forms.Label();
            this.Label120 = new System.Windows.Forms.Label();
            this.Label106 = new System.Windows.Forms.Label();
            this.Label107 = new System.Windows.Forms.Label();
            this.Label108 = new System.Windows.Forms.Label();
            this.Button38 = new System.Windows.Forms.Button();
            this.Button34 = new System.Windows.Forms.Button();
            this.rTxt7 = new System.Windows.Forms.TextBox();
            this.Button18 = new System.Windows.Forms.Button();
            this.Label333 = new System.Windows.Forms.Label();
            this.TextBox146 = new System.Windows.Forms.TextBox();
            this.TextBox147 = new System.Windows.Forms.TextBox();
            this.TextBox148 = new System.Windows.Forms.TextBox();
            this.TextBox149 = new System.Windows.Forms.TextBox();
            this.TextBox150 = new System.Windows.Forms.TextBox();
            this.TextBox151 = new System.Windows.Forms.TextBox();
            this.TextBox152 = new System.Windows.Forms.TextBox();
            this.TextBox153 = new System.Windows.Forms.TextBox();
            this.TextBox154 = new System.Windows.Forms.TextBox();
            this.TextBox155 = new System.Windows.Forms.TextBox();
            this.TextBox156 = new System.Windows.Forms.TextBox();
            this.Panel9 = new System.Windows.Forms.Panel();
            this.Label150 = new System.Windows.Forms.Label();
            this.Label151 = new System.Windows.Forms.Label();
            this.Label152 = new System.Windows.Forms.Label();
            this.Panel7 = new System.Windows.Forms.Panel();
            this.rTxt5 = new System.Windows.Forms.TextBox();
            this.Button16 = new System.Windows.Forms.Button();
            this.Label331 = new System.Windows.Forms.Label();
            this.TextBox116 = new System.Windows.Forms.TextBox();
            this.TextBox117 = new System.Windows.Forms.TextBox();
            this.TextBox118 = new System.Windows.Forms.TextBox();
            this.TextBox119 = new System.Windows.Forms.TextBox();
            this.TextBox120 = new System.Windows.Forms.TextBox();
            this.TextBox121 = new System.Windows.Forms.TextBox();
            this.TextBox122 = new System.Windows.Forms.TextBox();
            this.TextBox123 = new System.Windows.Forms.TextBox();
            this.TextBox124 = new System.Windows.Forms.TextBox();
            this.TextBox125 = new System.Windows.Forms.TextBox();
            this.TextBox126 = new System.Windows.Forms.TextBox();
            this.TextBox127 = new System.Windows.Forms.TextBox();
            this.Label131 = new System.Windows.Forms.Label();
            this.Label132 = new System.Windows.Forms.Label();
            this.Label133 = new System.Windows.Forms.Label();
            this.Label137 = new System.Windows.Forms.Label();
            this.Label138 = new System.Windows.Forms.Label();
            this.Label139 = new System.Windows.Forms.Label();
            this.TextBox20 = new System.Windows.Forms.TextBox();
            this.Label145 = new System.Windows.Forms.Label();
            this.Label146 = new System.Windows.Forms.Label();
            this.Label147 = new System.Windows.Forms.Label();
            this.TextBox21 = new System.Windows.Forms.TextBox();
            this.TextBox22 = new System.Windows.Forms.TextBox();
            this.Label148 = new System.Windows.Forms.Label();
            this.Label308 = new System.Windows.Forms.Label();
            this.Label309 = new System.Windows.Forms.Label();
            this.Label310 = new System.Windows.Forms.Label();
            this.Label275 = new System.Windows.Forms.Label();
            this.Label276 = new System.Windows.Forms.Label();
            this.Label277 = new System.Windows.Forms.Label();
            this.Label134 = new System.Windows.Forms.Label();
            this.Label135 = new System.Windows.Forms.Label();
            this.Label136 = new System.Windows.Forms.Label();
            this.Label143 = new System.Windows.Forms.Label();
            this.Label144 = new System.Windows.Forms.Label();
            this.Label149 = new System.Windows.Forms.Label();
            this.Label140 = new System.Windows.Forms.Label();
            this.Label141 = new System.Windows.Forms.Label();
            this.Label142 = new System.Windows.Forms.Label();
            this.Label128 = new System.Windows.Forms.Label();
            this.Label129 = new System.Windows.Forms.Label();
            this.Label130 = new System.Windows.Forms.Label();
            this.Label164 = new System.Windows.Forms.Label();
            this.Panel8 = new System.Windows.Forms.Panel();
            this.Button36 = new System.Windows.Forms.Button();
            this.Button37 = new System.Windows.Forms.Button();
            this.rTxt10 = new System.Windows.Forms.TextBox();
            this.Button26 = new System.Windows.Forms.Button();
            this.Label336 = new System.Windows.Forms.Label();
            this.TextBox191 = new System.Windows.Forms.TextBox();
            this.TextBox192 = new System.Windows.Forms.TextBox();
            this.TextBox193 = new System.Windows.Forms.TextBox();
            this.TextBox194 = new System.Windows.Forms.TextBox();
            this.TextBox195 = new System.Windows.Forms.TextBox();
            this.TextBox196 = new System.Windows.Forms.TextBox();
            this.TextBox197 = new System.Windows.Forms.TextBox();
            this.TextBox198 = new System.Windows.Forms.TextBox();
            this.TextBox199 = new System.Windows.Forms.TextBox();
            this.TextBox200 = new System.Windows.Forms.TextBox();
            this.TextBox201 = new System.Windows.Forms.TextBox();
            this.TextBox202 = new System.Windows.Forms.TextBox();
            this.Label241 = new System.Windows.Forms.Label();
            this.Label242 = new System.Windows.Forms.Label();
            this.Label243 = new System.Windows.Forms.Label();
            this.Label247 = new System.Windows.Forms.Label();
            this.Label248 = new System.Windows.Forms.Label();
            this.rTxt9 = new System.Windows.Forms.TextBox();
            this.Button20 = new System.Windows.Forms.Button();
            this.Label335 = new System.Windows.Forms.Label();
            this.TextBox176 = new System.Windows.Forms.TextBox();
            this.TextBox177 = new System.Windows.Forms.TextBox();
            this.Panel12 = new System.Windows.Forms.Panel();
            this.Label249 = new System.Windows.Forms.Label();
            this.TextBox35 = new System.Windows.Forms.TextBox();
            this.Label255 = new System.Windows.Forms.Label();
            this.Label256 = new System.Windows.Forms.Label();
            this.Label257 = new System.Windows.Forms.Label();
            this.TextBox36 = new System.Windows.Forms.TextBox();
            this.TextBox37 = new System.Windows.Forms.TextBox();
            this.Label258 = new System.Windows.Forms.Label();
            this.Label323 = new System.Windows.Forms.Label();
            this.Label324 = new System.Windows.Forms.Label();
            this.Label325 = new System.Windows.Forms.Label();
            this.Label290 = new System.Windows.Forms.Label();
            this.Label291 = new System.Windows.Forms.Label();
            this.Label292 = new System.Windows.Forms.Label();
            this.Label244 = new System.Windows.Forms.Label();
            this.Label245 = new System.Windows.Forms.Label();
            this.Label246 = new System.Windows.Forms.Label();
            this.Label253 = new System.Windows.Forms.Label();
            this.Label254 = new System.Windows.Forms.Label();
            this.Label259 = new System.Windows.Forms.Label();
            this.Label250 = new System.Windows.Forms.Label();
            this.Label251 = new System.Windows.Forms.Label();
            this.Label252 = new System.Windows.Forms.Label();
            this.Label238 = new System.Windows.Forms.Label();
            this.Label239 = new System.Windows.Forms.Label();
            this.Label240 = new System.Windows.Forms.Label();
            this.TextBox178 = new System.Windows.Forms.TextBox();
            this.TextBox179 = new System.Windows.Forms.TextBox();
            this.TextBox180 = new System.Windows.Forms.TextBox();
            this.Button39 = new System.Windows.Forms.Button();
            this.CheckBox1 = new System.Windows.Forms.CheckBox();
            this.TextBox181 = new System.Windows.Forms.TextBox();
            this.TextBox182 = new System.Windows.Forms.TextBox();
            this.TextBox183 = new System.Windows.Forms.TextBox();
            this.TextBox184 = new System.Windows.Forms.TextBox();
            this.TextBox185 = new System.Windows.Forms.TextBox();
            this.TextBox186 = new System.Windows.Forms.TextBox();
            this.TextBox187 = new System.Windows.Forms.TextBox();
            this.Label219 = new System.Windows.Forms.Label();
            this.Label220 = new System.Windows.Forms.Label();
            this.Label221 = new System.Windows.Forms.Label();
            this.Label225 = new System.Windows.Forms.Label();
            this.Label226 = new System.Windows.Forms.Label();
            this.Label227 = new System.Windows.Forms.Label();
            this.TextBox32 = new System.Windows.Forms.TextBox();
            this.Label233 = new System.Windows.Forms.Label();
            this.Label234 = new System.Windows.Forms.Label();
            this.Label235 = new System.Windows.Forms.Label();
            this.TextBox33 = new System.Windows.Forms.TextBox();
            this.TextBox34 = new System.Windows.Forms.TextBox();
            this.Label236 = new System.Windows.Forms.Label();
            this.Label320 = new System.Windows.Forms.Label();
            this.Label321 = new System.Windows.Forms.Label();
            this.Label322 = new System.Windows.Forms.Label();
            this.Label287 = new System.Windows.Forms.Label();
            this.Label288 = new System.Windows.Forms.Label();
            this.Label289 = new System.Windows.Forms.Label();
            this.Label222 = new System.Windows.Forms.Label();
            this.Label223 = new System.Windows.Forms.Label();
            this.Label224 = new System.Windows.Forms.Label();
            this.Label231 = new System.Windows.Forms.Label();
            this.Label232 = new System.Windows.Forms.Label();
            this.Label237 = new System.Windows.Forms.Label();
            this.Label228 = new System.Windows.Forms.Label();
            this.Label229 = new System.Windows.Forms.Label();
            this.Label230 = new System.Windows.Forms.Label();
            this.Label216 = new System.Windows.Forms.Label();
            this.Label217 = new System.Windows.Forms.Label();
            this.Panel11 = new System.Windows.Forms.Panel();
            this.Label218 = new System.Windows.Forms.Label();
            this.TextBox65 = new System.Windows.Forms.TextBox();
            this.Button27 = new System.Windows.Forms.Button();
            this.rTxt0 = new System.Windows.Forms.TextBox();
            this.Button10 = new System.Windows.Forms.Button();
            this.Label326 = new System.Windows.Forms.Label();
            this.Label18 = new System.Windows.Forms.Label();
            this.TextBox49 = new System.Windows.Forms.TextBox();
            this.TextBox48 = new System.Windows.Forms.TextBox();
            this.TextBox47 = new System.Windows.Forms.TextBox();
            this.TextBox46 = new System.Windows.Forms.TextBox();
            this.TextBox45 = new System.Windows.Forms.TextBox();
            this.TextBox44 = new System.Windows.Forms.TextBox();
            this.TextBox43 = new System.Windows.Forms.TextBox();
            this.TextBox42 = new System.Windows.Forms.TextBox();
            this.TextBox41 = new System.Windows.Forms.TextBox();
            this.TextBox40 = new System.Windows.Forms.TextBox();
            this.TextBox39 = new System.Windows.Forms.TextBox();
            this.TextBox38 = new System.Windows.Forms.TextBox();
            this.Label36 = new System.Windows.Forms.Label();
            this.Label35 = new System.Windows.Forms.Label();
            this.Label34 = new System.Windows.Forms.Label();
            this.Button28 = new System.Windows.Forms.Button();
            this.Label30 = new System.Windows.Forms.Label();
            this.Panel3 = new System.Windows.Forms.Panel();
            this.rTxt1 = new System.Windows.Forms.TextBox();
            this.Button12 = new System.Windows.Forms.Button();
            this.Label327 = new System.Windows.Forms.Label();
            this.TextBox56 = new System.Windows.Forms.TextBox();
            this.TextBox57 = new System.Windows.Forms.TextBox();
            this.TextBox58 = new System.Windows.Forms.TextBox();
            this.TextBox59 = new System.Windows.Forms.TextBox();
            this.TextBox60 = new System.Windows.Forms.TextBox();
            this.TextBox61 = new System.Windows.Forms.TextBox();
            this.TextBox62 = new System.Windows.Forms.TextBox();
            this.TextBox63 = new System.Windows.Forms.TextBox();
            this.TextBox64 = new System.Windows.Forms.TextBox();
            this.TextBox66 = new System.Windows.Forms.TextBox();
            this.TextBox67 = new System.Windows.Forms.TextBox();
            this.Label43 = new System.Windows.Forms.Label();
            this.Label44 = new System.Windows.Forms.Label();
            this.Label45 = new System.Windows.Forms.Label();
            this.Label49 = new System.Windows.Forms.Label();
            this.Label50 = new System.Windows.Forms.Label();
            this.Label51 = new System.Windows.Forms.Label();
            this.TextBox8 = new System.Windows.Forms.TextBox();
            this.Label57 = new System.Windows.Forms.Label();
            this.Label58 = new System.Windows.Forms.Label();
            this.Label59 = new System.Windows.Forms.Label();
            this.TextBox9 = new System.Windows.Forms.TextBox();
            this.TextBox10 = new System.Windows.Forms.TextBox();
            this.Label60 = new System.Windows.Forms.Label();
            this.Label263 = new System.Windows.Forms.Label();
            this.Label264 = new System.Windows.Forms.Label();
            this.Label265 = new System.Windows.Forms.Label();
            this.Label296 = new System.Windows.Forms.Label();
            this.Label297 = new System.Windows.Forms.Label();
            this.Label298 = new System.Windows.Forms.Label();
            this.Label46 = new System.Windows.Forms.Label();
            this.Label47 = new System.Windows.Forms.Label();
            this.Label48 = new System.Windows.Forms.Label();
            this.Label55 = new System.Windows.Forms.Label();
            this.Label56 = new System.Windows.Forms.Label();
            this.Label61 = new System.Windows.Forms.Label();
            this.Label52 = new System.Windows.Forms.Label();
            this.Label53 = new System.Windows.Forms.Label();
            this.Label54 = new System.Windows.Forms.Label();
            this.Label40 = new System.Windows.Forms.Label();
            this.Label41 = new System.Windows.Forms.Label();
            this.Label42 = new System.Windows.Forms.Label();
            this.Label29 = new System.Windows.Forms.Label();
            this.Label28 = new System.Windows.Forms.Label();
            this.TextBox7 = new System.Windows.Forms.TextBox();
            this.Label21 = new System.Windows.Forms.Label();
            this.Label20 = new System.Windows.Forms.Label();
            this.Label19 = new System.Windows.Forms.Label();
            this.TextBox6 = new System.Windows.Forms.TextBox();
            this.TextBox5 = new System.Windows.Forms.TextBox();
            this.Label262 = new System.Windows.Forms.Label();
            this.Button29 = new System.Windows.Forms.Button();
            this.rTxt2 = new System.Windows.Forms.TextBox();
            this.Button13 = new System.Windows.Forms.Button();
            this.Label328 = new System.Windows.Forms.Label();
            this.TextBox71 = new System.Windows.Forms.TextBox();
            this.TextBox72 = new System.Windows.Forms.TextBox();
            this.TextBox73 = new System.Windows.Forms.TextBox();
            this.TextBox74 = new System.Windows.Forms.TextBox();
            this.TextBox75 = new System.Windows.Forms.TextBox();
            this.TextBox76 = new System.Windows.Forms.TextBox();
            this.TextBox78 = new System.Windows.Forms.TextBox();
            this.Panel4 = new System.Windows.Forms.Panel();
            this.TextBox77 = new System.Windows.Forms.TextBox();
            this.TextBox79 = new System.Windows.Forms.TextBox();
            this.TextBox80 = new System.Windows.Forms.TextBox();
            this.TextBox81 = new System.Windows.Forms.TextBox();
            this.TextBox82 = new System.Windows.Forms.TextBox();
            this.Label65 = new System.Windows.Forms.Label();
            this.Label66 = new System.Windows.Forms.Label();
            this.Label67 = new System.Windows.Forms.Label();
            this.Label71 = new System.Windows.Forms.Label();
            this.Label72 = new System.Windows.Forms.Label();
            this.Label73 = new System.Windows.Forms.Label();
            this.TextBox11 = new System.Windows.Forms.TextBox();
            this.Label79 = new System.Windows.Forms.Label();
            this.Label80 = new System.Windows.Forms.Label();
            this.Label81 = new System.Windows.Forms.Label();
            this.TextBox12 = new System.Windows.Forms.TextBox();
            this.TextBox13 = new System.Windows.Forms.TextBox();
            this.Label82 = new System.Windows.Forms.Label();
            this.Label266 = new System.Windows.Forms.Label();
            this.Label267 = new System.Windows.Forms.Label();
            this.Label268 = new System.Windows.Forms.Label();
            this.Label299 = new System.Windows.Forms.Label();
            this.Label300 = new System.Windows.Forms.Label();
            this.Label301 = new System.Windows.Forms.Label();
            this.Label68 = new System.Windows.Forms.Label();
            this.Label69 = new System.Windows.Forms.Label();
            this.Label70 = new System.Windows.Forms.Label();
            this.Label77 = new System.Windows.Forms.Label();
            this.Label78 = new System.Windows.Forms.Label();
            this.Label83 = new System.Windows.Forms.Label();
            this.Label74 = new System.Windows.Forms.Label();
            this.Label75 = new System.Windows.Forms.Label();
            this.Label76 = new System.Windows.Forms.Label();
            this.Label62 = new System.Windows.Forms.Label();
            this.Label63 = new System.Windows.Forms.Label();
            this.Label64 = new System.Windows.Forms.Label();
            this.Label261 = new System.Windows.Forms.Label();
            this.Label39 = new System.Windows.Forms.Label();
            this.Button9 = new System.Windows.Forms.Button();
            this.Button8 = new System.Windows.Forms.Button();
            this.Button7 = new System.Windows.Forms.Button();
            this.Button6 = new System.Windows.Forms.Button();
            this.Button5 = new System.Windows.Forms.Button();
            this.Button4 = new System.Windows.Forms.Button();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Button3 = new System.Windows.Forms.Button();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Button11 = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.PB1 = new System.Windows.Forms.ProgressBar();
            this.RefTxt4 = new System.Windows.Forms.TextBox();
            this.cmdPanel = new System.Windows.Forms.Panel();
            this.Button2 = new System.Windows.Forms.Button();
            this.Button1 = new System.Windows.Forms.Button();
            this.Button24 = new System.Windows.Forms.Button();
            this.TextBox4 = new System.Windows.Forms.TextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.RefTxt3 = new System.Windows.Forms.TextBox();
            this.Button22 = new System.Windows.Forms.Button();
            this.TextBox3 = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Button25 = new System.Windows.Forms.Button();
            this.RefTxt2 = new System.Windows.Forms.TextBox();
            this.RefTxt1 = new System.Windows.Forms.TextBox();
            this.Button23 = new System.Windows.Forms.Button();
            this.TextBox2 = new System.Windows.Forms.TextBox();
            this.Button21 = new System.Windows.Forms.Button();
            this.TextBox1 = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label260 = new System.Windows.Forms.Label();
            this.Label293 = new System.Windows.Forms.Label();
            this.Label294 = new System.Windows.Forms.Label();
            this.Label295 = new System.Windows.Forms.Label();
            this.Label33 = new System.Windows.Forms.Label();
            this.Label32 = new System.Windows.Forms.Label();
            this.Label31 = new System.Windows.Forms.Label();
            this.Label23 = new System.Windows.Forms.Label();
            this.Label22 = new System.Windows.Forms.Label();
            this.Label24 = new System.Windows.Forms.Label();
            this.Label27 = new System.Windows.Forms.Label();
            this.Label26 = new System.Windows.Forms.Label();
            this.Label25 = new System.Windows.Forms.Label();
            this.Label38 = new System.Windows.Forms.Label();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.Label37 = new System.Windows.Forms.Label();
            this.Label17 = new System.Windows.Forms.Label();
            this.Label15 = new System.Windows.Forms.Label();
            this.Label16 = new System.Windows.Forms.Label();
            this.Label14 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label10 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.VScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.Label5 = new System.Windows.Forms.Label();
            this.Button30 = new System.Windows.Forms.Button();
            this.Button14 = new System.Windows.Forms.Button();
            this.Label329 = new System.Windows.Forms.Label();
            this.TextBox86 = new System.Windows.Forms.TextBox();
            this.TextBox87 = new System.Windows.Forms.TextBox();
            this.TextBox88 = new System.Windows.Forms.TextBox();
            this.TextBox89 = new System.Windows.Forms.TextBox();
            this.TextBox90 = new System.Windows.Forms.TextBox();
            this.TextBox91 = new System.Windows.Forms.TextBox();
            this.TextBox92 = new System.Windows.Forms.TextBox();
            this.TextBox93 = new System.Windows.Forms.TextBox();
            this.TextBox94 = new System.Windows.Forms.TextBox();
            this.rTxt3 = new System.Windows.Forms.TextBox();
            this.TextBox95 = new System.Windows.Forms.TextBox();
            this.TextBox103 = new System.Windows.Forms.TextBox();
            this.TextBox104 = new System.Windows.Forms.TextBox();
            this.TextBox105 = new System.Windows.Forms.TextBox();
            this.TextBox106 = new System.Windows.Forms.TextBox();
            this.TextBox107 = new System.Windows.Forms.TextBox();
            this.TextBox108 = new System.Windows.Forms.TextBox();
            this.TextBox96 = new System.Windows.Forms.TextBox();
            this.TextBox97 = new System.Windows.Forms.TextBox();
            this.Label87 = new System.Windows.Forms.Label();
            this.Label88 = new System.Windows.Forms.Label();
            this.TextBox109 = new System.Windows.Forms.TextBox();
            this.TextBox110 = new System.Windows.Forms.TextBox();
            this.Label89 = new System.Windows.Forms.Label();
            this.TextBox111 = new System.Windows.Forms.TextBox();
            this.Label117 = new System.Windows.Forms.Label();
            this.TextBox17 = new System.Windows.Forms.TextBox();
            this.Label123 = new System.Windows.Forms.Label();
            this.Label124 = new System.Windows.Forms.Label();
            this.Label125 = new System.Windows.Forms.Label();
            this.Label93 = new System.Windows.Forms.Label();
            this.Label94 = new System.Windows.Forms.Label();
            this.Label95 = new System.Windows.Forms.Label();
            this.TextBox14 = new System.Windows.Forms.TextBox();
            this.Label101 = new System.Windows.Forms.Label();
            this.Label102 = new System.Windows.Forms.Label();
            this.Label103 = new System.Windows.Forms.Label();
            this.TextBox15 = new System.Windows.Forms.TextBox();
            this.TextBox16 = new System.Windows.Forms.TextBox();
            this.Label104 = new System.Windows.Forms.Label();
            this.Label269 = new System.Windows.Forms.Label();
            this.Label270 = new System.Windows.Forms.Label();
            this.TextBox112 = new System.Windows.Forms.TextBox();
            this.Label109 = new System.Windows.Forms.Label();
            this.Label110 = new System.Windows.Forms.Label();
            this.Label111 = new System.Windows.Forms.Label();
            this.Label115 = new System.Windows.Forms.Label();
            this.Label116 = new System.Windows.Forms.Label();
            this.Label271 = new System.Windows.Forms.Label();
            this.Label92 = new System.Windows.Forms.Label();
            this.TextBox102 = new System.Windows.Forms.TextBox();
            this.Label302 = new System.Windows.Forms.Label();
            this.Label303 = new System.Windows.Forms.Label();
            this.Label304 = new System.Windows.Forms.Label();
            this.Label90 = new System.Windows.Forms.Label();
            this.Label91 = new System.Windows.Forms.Label();
            this.Label100 = new System.Windows.Forms.Label();
            this.Label105 = new System.Windows.Forms.Label();
            this.Label96 = new System.Windows.Forms.Label();
            this.TextBox101 = new System.Windows.Forms.TextBox();
            this.Label99 = new System.Windows.Forms.Label();
            this.Label97 = new System.Windows.Forms.Label();
            this.Panel6 = new System.Windows.Forms.Panel();
            this.Button31 = new System.Windows.Forms.Button();
            this.rTxt4 = new System.Windows.Forms.TextBox();
            this.Button15 = new System.Windows.Forms.Button();
            this.Label330 = new System.Windows.Forms.Label();
            this.TextBox18 = new System.Windows.Forms.TextBox();
            this.Label85 = new System.Windows.Forms.Label();
            this.Label98 = new System.Windows.Forms.Label();
            this.Label84 = new System.Windows.Forms.Label();
            this.Panel5 = new System.Windows.Forms.Panel();
            this.Label86 = new System.Windows.Forms.Label();
            this.label337 = new System.Windows.Forms.Label();
            this.label338 = new System.Windows.Forms.Label();
            this.Panel10.SuspendLayout();
            this.Panel9.SuspendLayout();
            this.Panel7.SuspendLayout();
            this.Panel8.SuspendLayout();
            this.Panel12.SuspendLayout();
            this.Panel11.SuspendLayout();
            this.Panel3.SuspendLayout();
            this.Panel4.SuspendLayout();
            this.Panel1.SuspendLayout();
            this.cmdPanel.SuspendLayout();
            this.Panel2.SuspendLayout();
            this.Panel6.SuspendLayout();
            this.Panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button33
            // 
            this.Button33.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button33.Location = new System.Drawing.Point(492, -2);
            this.Button33.Name = "Button33";
            this.Button33.Size = new System.Drawing.Size(23, 25);
            this.Button33.TabIndex = 549;
            this.Button33.Text = "◎";
            this.Button33.UseVisualStyleBackColor = true;
            // 
            // rTxt6
            // 
            this.rTxt6.BackColor = System.Drawing.Color.White;
            this.rTxt6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rTxt6.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rTxt6.Location = new System.Drawing.Point(416, 22);
            this.rTxt6.MaxLength = 200;
            this.rTxt6.Name = "rTxt6";
            this.rTxt6.Size = new System.Drawing.Size(176, 23);
            this.rTxt6.TabIndex = 548;
            this.rTxt6.Text = "材質名材質名あ";
            this.rTxt6.Visible = false;
            // 
            // Button17
            // 
            this.Button17.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button17.Location = new System.Drawing.Point(393, 20);
            this.Button17.Name = "Button17";
            this.Button17.Size = new System.Drawing.Size(23, 25);
            this.Button17.TabIndex = 547;
            this.Button17.Text = "▼";
            this.Button17.UseVisualStyleBackColor = true;
            // 
            // Label332
            // 
            this.Label332.BackColor = System.Drawing.Color.Transparent;
            this.Label332.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label332.Location = new System.Drawing.Point(335, 47);
            this.Label332.Name = "Label332";
            this.Label332.Size = new System.Drawing.Size(68, 18);
            this.Label332.TabIndex = 546;
            this.Label332.Text = "月or火";
            this.Label332.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TextBox131
            // 
            this.TextBox131.BackColor = System.Drawing.Color.White;
            this.TextBox131.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox131.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox131.Location = new System.Drawing.Point(812, 43);
            this.TextBox131.MaxLength = 100;
            this.TextBox131.Name = "TextBox131";
            this.TextBox131.Size = new System.Drawing.Size(81, 23);
            this.TextBox131.TabIndex = 532;
            this.TextBox131.Text = "備考";
            // 
            // TextBox132
            // 
            this.TextBox132.BackColor = System.Drawing.Color.White;
            this.TextBox132.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox132.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox132.Location = new System.Drawing.Point(812, 21);
            this.TextBox132.MaxLength = 100;
            this.TextBox132.Name = "TextBox132";
            this.TextBox132.Size = new System.Drawing.Size(81, 23);
            this.TextBox132.TabIndex = 533;
            this.TextBox132.Text = "備考";
            // 
            // TextBox133
            // 
            this.TextBox133.BackColor = System.Drawing.Color.White;
            this.TextBox133.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox133.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox133.Location = new System.Drawing.Point(812, -1);
            this.TextBox133.MaxLength = 100;
            this.TextBox133.Name = "TextBox133";
            this.TextBox133.Size = new System.Drawing.Size(81, 23);
            this.TextBox133.TabIndex = 528;
            this.TextBox133.Text = "備考";
            // 
            // TextBox134
            // 
            this.TextBox134.BackColor = System.Drawing.Color.White;
            this.TextBox134.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox134.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox134.Location = new System.Drawing.Point(703, 43);
            this.TextBox134.MaxLength = 100;
            this.TextBox134.Name = "TextBox134";
            this.TextBox134.Size = new System.Drawing.Size(52, 23);
            this.TextBox134.TabIndex = 529;
            this.TextBox134.Text = "備考";
            // 
            // TextBox135
            // 
            this.TextBox135.BackColor = System.Drawing.Color.White;
            this.TextBox135.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox135.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox135.Location = new System.Drawing.Point(703, 21);
            this.TextBox135.MaxLength = 100;
            this.TextBox135.Name = "TextBox135";
            this.TextBox135.Size = new System.Drawing.Size(52, 23);
            this.TextBox135.TabIndex = 536;
            this.TextBox135.Text = "備考";
            // 
            // TextBox136
            // 
            this.TextBox136.BackColor = System.Drawing.Color.White;
            this.TextBox136.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox136.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox136.Location = new System.Drawing.Point(703, -1);
            this.TextBox136.MaxLength = 100;
            this.TextBox136.Name = "TextBox136";
            this.TextBox136.Size = new System.Drawing.Size(52, 23);
            this.TextBox136.TabIndex = 525;
            this.TextBox136.Text = "備考";
            // 
            // TextBox137
            // 
            this.TextBox137.BackColor = System.Drawing.Color.White;
            this.TextBox137.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox137.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox137.Location = new System.Drawing.Point(623, 43);
            this.TextBox137.MaxLength = 100;
            this.TextBox137.Name = "TextBox137";
            this.TextBox137.Size = new System.Drawing.Size(81, 23);
            this.TextBox137.TabIndex = 530;
            this.TextBox137.Text = "備考";
            // 
            // TextBox138
            // 
            this.TextBox138.BackColor = System.Drawing.Color.White;
            this.TextBox138.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox138.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox138.Location = new System.Drawing.Point(623, 21);
            this.TextBox138.MaxLength = 100;
            this.TextBox138.Name = "TextBox138";
            this.TextBox138.Size = new System.Drawing.Size(81, 23);
            this.TextBox138.TabIndex = 531;
            this.TextBox138.Text = "備考";
            // 
            // TextBox139
            // 
            this.TextBox139.BackColor = System.Drawing.Color.White;
            this.TextBox139.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox139.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox139.Location = new System.Drawing.Point(623, -1);
            this.TextBox139.MaxLength = 100;
            this.TextBox139.Name = "TextBox139";
            this.TextBox139.Size = new System.Drawing.Size(81, 23);
            this.TextBox139.TabIndex = 526;
            this.TextBox139.Text = "備考";
            // 
            // TextBox140
            // 
            this.TextBox140.BackColor = System.Drawing.Color.White;
            this.TextBox140.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox140.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox140.Location = new System.Drawing.Point(514, 43);
            this.TextBox140.MaxLength = 100;
            this.TextBox140.Name = "TextBox140";
            this.TextBox140.Size = new System.Drawing.Size(52, 23);
            this.TextBox140.TabIndex = 535;
            this.TextBox140.Text = "備考";
            // 
            // TextBox141
            // 
            this.TextBox141.BackColor = System.Drawing.Color.White;
            this.TextBox141.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox141.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox141.Location = new System.Drawing.Point(514, 21);
            this.TextBox141.MaxLength = 100;
            this.TextBox141.Name = "TextBox141";
            this.TextBox141.Size = new System.Drawing.Size(52, 23);
            this.TextBox141.TabIndex = 534;
            this.TextBox141.Text = "備考";
            // 
            // TextBox142
            // 
            this.TextBox142.BackColor = System.Drawing.Color.White;
            this.TextBox142.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox142.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox142.Location = new System.Drawing.Point(514, -1);
            this.TextBox142.MaxLength = 100;
            this.TextBox142.Name = "TextBox142";
            this.TextBox142.Size = new System.Drawing.Size(52, 23);
            this.TextBox142.TabIndex = 524;
            this.TextBox142.Text = "備考";
            // 
            // Label153
            // 
            this.Label153.BackColor = System.Drawing.Color.Transparent;
            this.Label153.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label153.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label153.Location = new System.Drawing.Point(812, 43);
            this.Label153.Name = "Label153";
            this.Label153.Size = new System.Drawing.Size(81, 23);
            this.Label153.TabIndex = 515;
            this.Label153.Text = "000";
            this.Label153.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label154
            // 
            this.Label154.BackColor = System.Drawing.Color.Transparent;
            this.Label154.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label154.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label154.Location = new System.Drawing.Point(812, 21);
            this.Label154.Name = "Label154";
            this.Label154.Size = new System.Drawing.Size(81, 23);
            this.Label154.TabIndex = 514;
            this.Label154.Text = "000";
            this.Label154.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label155
            // 
            this.Label155.BackColor = System.Drawing.Color.Transparent;
            this.Label155.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label155.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label155.Location = new System.Drawing.Point(812, -1);
            this.Label155.Name = "Label155";
            this.Label155.Size = new System.Drawing.Size(81, 23);
            this.Label155.TabIndex = 513;
            this.Label155.Text = "000";
            this.Label155.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label175
            // 
            this.Label175.BackColor = System.Drawing.Color.Transparent;
            this.Label175.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label175.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label175.Location = new System.Drawing.Point(812, 43);
            this.Label175.Name = "Label175";
            this.Label175.Size = new System.Drawing.Size(81, 23);
            this.Label175.TabIndex = 515;
            this.Label175.Text = "000";
            this.Label175.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label176
            // 
            this.Label176.BackColor = System.Drawing.Color.Transparent;
            this.Label176.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label176.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label176.Location = new System.Drawing.Point(812, 21);
            this.Label176.Name = "Label176";
            this.Label176.Size = new System.Drawing.Size(81, 23);
            this.Label176.TabIndex = 514;
            this.Label176.Text = "000";
            this.Label176.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label177
            // 
            this.Label177.BackColor = System.Drawing.Color.Transparent;
            this.Label177.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label177.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label177.Location = new System.Drawing.Point(812, -1);
            this.Label177.Name = "Label177";
            this.Label177.Size = new System.Drawing.Size(81, 23);
            this.Label177.TabIndex = 513;
            this.Label177.Text = "000";
            this.Label177.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label181
            // 
            this.Label181.BackColor = System.Drawing.Color.Transparent;
            this.Label181.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label181.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label181.Location = new System.Drawing.Point(623, 43);
            this.Label181.Name = "Label181";
            this.Label181.Size = new System.Drawing.Size(81, 23);
            this.Label181.TabIndex = 509;
            this.Label181.Text = "000";
            this.Label181.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label182
            // 
            this.Label182.BackColor = System.Drawing.Color.Transparent;
            this.Label182.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label182.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label182.Location = new System.Drawing.Point(623, 21);
            this.Label182.Name = "Label182";
            this.Label182.Size = new System.Drawing.Size(81, 23);
            this.Label182.TabIndex = 508;
            this.Label182.Text = "000";
            this.Label182.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label183
            // 
            this.Label183.BackColor = System.Drawing.Color.Transparent;
            this.Label183.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label183.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label183.Location = new System.Drawing.Point(623, -1);
            this.Label183.Name = "Label183";
            this.Label183.Size = new System.Drawing.Size(81, 23);
            this.Label183.TabIndex = 507;
            this.Label183.Text = "000";
            this.Label183.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox26
            // 
            this.TextBox26.BackColor = System.Drawing.Color.White;
            this.TextBox26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox26.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox26.Location = new System.Drawing.Point(333, 21);
            this.TextBox26.MaxLength = 100;
            this.TextBox26.Name = "TextBox26";
            this.TextBox26.Size = new System.Drawing.Size(60, 23);
            this.TextBox26.TabIndex = 494;
            this.TextBox26.Text = "備考";
            // 
            // Label189
            // 
            this.Label189.BackColor = System.Drawing.Color.Transparent;
            this.Label189.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label189.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label189.Location = new System.Drawing.Point(272, 43);
            this.Label189.Name = "Label189";
            this.Label189.Size = new System.Drawing.Size(62, 23);
            this.Label189.TabIndex = 493;
            this.Label189.Text = "07/07";
            this.Label189.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label190
            // 
            this.Label190.BackColor = System.Drawing.Color.Transparent;
            this.Label190.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label190.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label190.Location = new System.Drawing.Point(179, 43);
            this.Label190.Name = "Label190";
            this.Label190.Size = new System.Drawing.Size(94, 23);
            this.Label190.TabIndex = 492;
            this.Label190.Text = "000";
            this.Label190.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label191
            // 
            this.Label191.BackColor = System.Drawing.Color.Transparent;
            this.Label191.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label191.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label191.Location = new System.Drawing.Point(40, 43);
            this.Label191.Name = "Label191";
            this.Label191.Size = new System.Drawing.Size(142, 23);
            this.Label191.TabIndex = 491;
            this.Label191.Text = "000";
            this.Label191.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBox27
            // 
            this.TextBox27.BackColor = System.Drawing.Color.White;
            this.TextBox27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox27.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox27.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox27.Location = new System.Drawing.Point(40, 21);
            this.TextBox27.MaxLength = 100;
            this.TextBox27.Name = "TextBox27";
            this.TextBox27.Size = new System.Drawing.Size(294, 23);
            this.TextBox27.TabIndex = 490;
            this.TextBox27.Text = "備考";
            // 
            // TextBox28
            // 
            this.TextBox28.BackColor = System.Drawing.Color.White;
            this.TextBox28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox28.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox28.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox28.Location = new System.Drawing.Point(40, -1);
            this.TextBox28.MaxLength = 100;
            this.TextBox28.Name = "TextBox28";
            this.TextBox28.Size = new System.Drawing.Size(294, 23);
            this.TextBox28.TabIndex = 489;
            this.TextBox28.Text = "備考";
            // 
            // Label192
            // 
            this.Label192.BackColor = System.Drawing.Color.Transparent;
            this.Label192.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label192.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label192.Location = new System.Drawing.Point(-1, -1);
            this.Label192.Name = "Label192";
            this.Label192.Size = new System.Drawing.Size(42, 67);
            this.Label192.TabIndex = 488;
            this.Label192.Text = "000";
            this.Label192.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label314
            // 
            this.Label314.BackColor = System.Drawing.Color.Transparent;
            this.Label314.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label314.Location = new System.Drawing.Point(786, 44);
            this.Label314.Name = "Label314";
            this.Label314.Size = new System.Drawing.Size(27, 23);
            this.Label314.TabIndex = 545;
            this.Label314.Text = "×";
            this.Label314.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label315
            // 
            this.Label315.BackColor = System.Drawing.Color.Transparent;
            this.Label315.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label315.Location = new System.Drawing.Point(786, 22);
            this.Label315.Name = "Label315";
            this.Label315.Size = new System.Drawing.Size(27, 23);
            this.Label315.TabIndex = 544;
            this.Label315.Text = "×";
            this.Label315.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label316
            // 
            this.Label316.BackColor = System.Drawing.Color.Transparent;
            this.Label316.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label316.Location = new System.Drawing.Point(786, 0);
            this.Label316.Name = "Label316";
            this.Label316.Size = new System.Drawing.Size(27, 23);
            this.Label316.TabIndex = 543;
            this.Label316.Text = "×";
            this.Label316.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label281
            // 
            this.Label281.BackColor = System.Drawing.Color.Transparent;
            this.Label281.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label281.Location = new System.Drawing.Point(597, 44);
            this.Label281.Name = "Label281";
            this.Label281.Size = new System.Drawing.Size(27, 23);
            this.Label281.TabIndex = 542;
            this.Label281.Text = "×";
            this.Label281.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label282
            // 
            this.Label282.BackColor = System.Drawing.Color.Transparent;
            this.Label282.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label282.Location = new System.Drawing.Point(597, 22);
            this.Label282.Name = "Label282";
            this.Label282.Size = new System.Drawing.Size(27, 23);
            this.Label282.TabIndex = 541;
            this.Label282.Text = "×";
            this.Label282.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label283
            // 
            this.Label283.BackColor = System.Drawing.Color.Transparent;
            this.Label283.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label283.Location = new System.Drawing.Point(597, 0);
            this.Label283.Name = "Label283";
            this.Label283.Size = new System.Drawing.Size(27, 23);
            this.Label283.TabIndex = 540;
            this.Label283.Text = "×";
            this.Label283.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label178
            // 
            this.Label178.BackColor = System.Drawing.Color.Transparent;
            this.Label178.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label178.Location = new System.Drawing.Point(703, 43);
            this.Label178.Name = "Label178";
            this.Label178.Size = new System.Drawing.Size(110, 23);
            this.Label178.TabIndex = 512;
            this.Label178.Text = "000";
            this.Label178.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label179
            // 
            this.Label179.BackColor = System.Drawing.Color.Transparent;
            this.Label179.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label179.Location = new System.Drawing.Point(703, 21);
            this.Label179.Name = "Label179";
            this.Label179.Size = new System.Drawing.Size(110, 23);
            this.Label179.TabIndex = 511;
            this.Label179.Text = "000";
            this.Label179.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label159
            // 
            this.Label159.BackColor = System.Drawing.Color.Transparent;
            this.Label159.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label159.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label159.Location = new System.Drawing.Point(623, 43);
            this.Label159.Name = "Label159";
            this.Label159.Size = new System.Drawing.Size(81, 23);
            this.Label159.TabIndex = 509;
            this.Label159.Text = "000";
            this.Label159.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox164
            // 
            this.TextBox164.BackColor = System.Drawing.Color.White;
            this.TextBox164.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox164.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox164.Location = new System.Drawing.Point(703, 43);
            this.TextBox164.MaxLength = 100;
            this.TextBox164.Name = "TextBox164";
            this.TextBox164.Size = new System.Drawing.Size(52, 23);
            this.TextBox164.TabIndex = 529;
            this.TextBox164.Text = "備考";
            // 
            // TextBox166
            // 
            this.TextBox166.BackColor = System.Drawing.Color.White;
            this.TextBox166.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox166.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox166.Location = new System.Drawing.Point(703, -1);
            this.TextBox166.MaxLength = 100;
            this.TextBox166.Name = "TextBox166";
            this.TextBox166.Size = new System.Drawing.Size(52, 23);
            this.TextBox166.TabIndex = 525;
            this.TextBox166.Text = "備考";
            // 
            // Label160
            // 
            this.Label160.BackColor = System.Drawing.Color.Transparent;
            this.Label160.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label160.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label160.Location = new System.Drawing.Point(623, 21);
            this.Label160.Name = "Label160";
            this.Label160.Size = new System.Drawing.Size(81, 23);
            this.Label160.TabIndex = 508;
            this.Label160.Text = "000";
            this.Label160.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label161
            // 
            this.Label161.BackColor = System.Drawing.Color.Transparent;
            this.Label161.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label161.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label161.Location = new System.Drawing.Point(623, -1);
            this.Label161.Name = "Label161";
            this.Label161.Size = new System.Drawing.Size(81, 23);
            this.Label161.TabIndex = 507;
            this.Label161.Text = "000";
            this.Label161.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox23
            // 
            this.TextBox23.BackColor = System.Drawing.Color.White;
            this.TextBox23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox23.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox23.Location = new System.Drawing.Point(333, 21);
            this.TextBox23.MaxLength = 100;
            this.TextBox23.Name = "TextBox23";
            this.TextBox23.Size = new System.Drawing.Size(60, 23);
            this.TextBox23.TabIndex = 494;
            this.TextBox23.Text = "備考";
            // 
            // Label167
            // 
            this.Label167.BackColor = System.Drawing.Color.Transparent;
            this.Label167.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label167.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label167.Location = new System.Drawing.Point(272, 43);
            this.Label167.Name = "Label167";
            this.Label167.Size = new System.Drawing.Size(62, 23);
            this.Label167.TabIndex = 493;
            this.Label167.Text = "07/07";
            this.Label167.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label168
            // 
            this.Label168.BackColor = System.Drawing.Color.Transparent;
            this.Label168.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label168.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label168.Location = new System.Drawing.Point(179, 43);
            this.Label168.Name = "Label168";
            this.Label168.Size = new System.Drawing.Size(94, 23);
            this.Label168.TabIndex = 492;
            this.Label168.Text = "000";
            this.Label168.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label169
            // 
            this.Label169.BackColor = System.Drawing.Color.Transparent;
            this.Label169.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label169.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label169.Location = new System.Drawing.Point(40, 43);
            this.Label169.Name = "Label169";
            this.Label169.Size = new System.Drawing.Size(142, 23);
            this.Label169.TabIndex = 491;
            this.Label169.Text = "000";
            this.Label169.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBox24
            // 
            this.TextBox24.BackColor = System.Drawing.Color.White;
            this.TextBox24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox24.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox24.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox24.Location = new System.Drawing.Point(40, 21);
            this.TextBox24.MaxLength = 100;
            this.TextBox24.Name = "TextBox24";
            this.TextBox24.Size = new System.Drawing.Size(294, 23);
            this.TextBox24.TabIndex = 490;
            this.TextBox24.Text = "備考";
            // 
            // TextBox25
            // 
            this.TextBox25.BackColor = System.Drawing.Color.White;
            this.TextBox25.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox25.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TextBox25.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TextBox25.Location = new System.Drawing.Point(40, -1);
            this.TextBox25.MaxLength = 100;
            this.TextBox25.Name = "TextBox25";
            this.TextBox25.Size = new System.Drawing.Size(294, 23);
            this.TextBox25.TabIndex = 489;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
            this.InitializeComponentPart7();
        }
    }
}
