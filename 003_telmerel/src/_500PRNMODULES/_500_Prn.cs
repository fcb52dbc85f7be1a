/*
 * Renders postcard and label templates and general grid-based print output through System.Drawing,
 * and stores template fields as quoted CSV rows. Template editors keep arrays of field structs,
 * load and save them with the preference get and set methods, and draw them with hagaki_draw_sheet
 * or label_draw_sheet. Those two methods scale field boxes from sheet units to device units and
 * shrink a font until the text fits each box. To print, a caller sizes the shared two-dimensional
 * queue with the DataInitialize method, fills one record at a time with DataSet, sets the sheet
 * size, orientation, margins and starting record, then attaches hagaki_prnpage or label_prnpage to
 * a PrintPage event, each call advancing the shared record counter. The PRN2 and 3BL_SZ helpers
 * place text and rules on a character grid whose origin and cell size come from a PRNBASICSETTING
 * measured from a font, and the StringLib region supplies the CSV splitter, lenient number parsing
 * and width conversion.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace _500PRNMODULES
{
    /// <summary>
    /// Template queues, sizes, margins and the next-record counters are instance fields, so one
    /// instance holds the state of one print job at a time; only fontGothic and fontMincyo are
    /// static and shared across instances.
    /// </summary>
    public class _500_Prn
    {
        /// <summary>
        /// Point size that hagaki_preference_init and label_preference_init give to a new field.
        /// </summary>
        public const float DEFAULTPRNFONTSIZE = 12;

        public const int DEFAULTPRNLINEMAX_TATE = 56;
        public const int DEFAULTPRNLINEMAX_YOKO = 38;

        /// <summary>
        /// Default face names, static so that fontGothicSet and fontMincyoSet change them for every
        /// instance; label_preference_init and the vertical postcode drawing read fontGothic
        /// directly.
        /// </summary>
        public static string fontGothic = "ＭＳ ゴシック";
        public static string fontMincyo = "ＭＳ 明朝";

        /// <summary>
        /// Formats a font size for display, falling back to the default de when v is exactly zero:
        /// (0, 12) gives "12" and (10.5, 12) gives "10.5" in a culture that uses a dot.
        /// </summary>
        public string PrnGetValueFontStr(float v, float de)
        {
            string buffRet = v.ToString();
            if (v == 0) buffRet = de.ToString();
            return (buffRet);
        }
        /// <summary>
        /// Zero becomes an empty string so an unset numeric setting shows blank; any other value
        /// uses float.ToString in the current culture.
        /// </summary>
        public string prnGetValueStr(float v)
        {
            string buffRet = v.ToString();
            if (v == 0) buffRet = "";
            return (buffRet);
        }
        /// <summary>
        /// The cast truncates toward zero, so 55.9 gives 55; only an exact zero takes the default,
        /// so 0.4 truncates to 0 without falling back to de.
        /// </summary>
        public int prnGetValueLineMax(float v, float de)
        {
            int buffRet = (int)v;
            if (v == 0) buffRet = (int)de;
            return (buffRet);
        }

        //============================================================
        //テンプレートエディタ用情報
        //============================================================
        //はがき
        public enum HAGAKIEditFlags : uint
        {
            ADD = 0,
            EDIT = 1
        }

        /// <summary>
        /// One field of a postcard template. x1, y1, x2, y2 are the box corners in the same units
        /// as the sheet width and height handed to hagaki_draw_sheet, and tx1 to ty2 receive that
        /// box in device pixels each time it is drawn. A nonzero del hides the field from drawing
        /// and saving, a nonzero sel draws it with the selection pens in editor mode, and k picks
        /// the content kind. The fields are stored in this order as the 15 CSV columns.
        /// </summary>
        public struct HAGAKITMPLATETYPE
        {
            public int sel;//選択
            public int del;//削除
            public int k;//種類
            public int x1;//座標
            public int y1;//座標
            public int x2;//座標
            public int y2;//座標
            public int tx1;//テキスト表示用X座標
            public int ty1;//テキスト表示用Y座標
            public int tx2;//テキスト表示用X座標
            public int ty2;//テキスト表示用Y座標
            public string fontname;//フォント名
            public float fontsize;//フォントサイズ
            public string str1;//文字列
            public string str2;//文字列
        }

        /// <summary>
        /// Grid used by the PRN2 and 3BL_SZ helpers: x0 and y0 are the origin, xx the width of one
        /// half-width column and yy the height of one line, so grid cell (X, Y) starts near x0 + xx
        /// * X, y0 + yy * Y before each helper's own offsets.
        /// </summary>
        public struct PRNBASICSETTING
        {
            public float x0;
            public float y0;
            public float xx;
            public float yy;
        }

        /// <summary>
        /// Action code passed as uAction to SHInvokePrinterCommand by prnPropertyDialog.
        /// </summary>
        private const int PRINTACTION_DOCUMENTDEFAULTS = 6;
        //シール
        public enum SEALEditFlags : uint
        {
            ADD = 0,
            EDIT = 1
        }

        /// <summary>
        /// One field of a label template, laid out like the postcard field without str2, so its CSV
        /// rows have 14 columns; label_draw_sheet reads k as one of the label kinds, with 7 and
        /// unknown values drawing str1 as typed.
        /// </summary>
        public struct SEALTMPLATETYPE
        {
            public int sel;//選択
            public int del;//削除
            public int k;//種類
            public int x1;//座標
            public int y1;//座標
            public int x2;//座標
            public int y2;//座標
            public int tx1;//テキスト表示用X座標
            public int ty1;//テキスト表示用Y座標
            public int tx2;//テキスト表示用X座標
            public int ty2;//テキスト表示用Y座標
            public string fontname;//フォント名
            public float fontsize;//フォントサイズ
            public string str1;//文字列
        }

        //はがき
        public const double HAGAKITATE = 14800;
        public const double HAGAKIYOKO = 10000;
        /// <summary>
        /// Return-address values that hagaki_draw_sheet shows for kinds 4 to 8 in editor mode only;
        /// setting one to an empty string makes the preview fall back to a fixed sample.
        /// </summary>
        string commonPostCode = "999-9999";
        string commonAddr = "○○県○○町\n○○○ー○○";
        string commonName = "自店名";
        string commonTel = "999-999-9999";
        string commonFax = "888-888-8888";
        /// <summary>
        /// Orientation flag handed to hagaki_draw_sheet by hagaki_prnpage; 1 selects vertical text
        /// and any other value horizontal.
        /// </summary>
        int _hagaki_MojiPortLate;
        /// <summary>
        /// Sheet size in template units; hagaki_prnpage truncates it to int and passes it as the
        /// scale reference, so it must match the units of the stored field coordinates.
        /// </summary>
        double _hagakiSheetWidth;
        double _hagakiSheetHeight;
        public const int HAGAKIDATAMAX = 1000;
        /// <summary>
        /// Print queue: the first index is the record (one printed page each), the second the
        /// template field; HagakiDataInitialize sets both dimensions and records them in
        /// _hagaki_size and _hagaki_dataSize.
        /// </summary>
        HAGAKITMPLATETYPE[,] _hagaki_data;
        int _hagaki_size;
        int _hagaki_dataSize;
        /// <summary>
        /// Index of the next record to print; hagaki_prnpage reads and increments it, so a new
        /// print run starts from whatever value it holds and must be set through HagakiPrnLine
        /// first.
        /// </summary>
        int _hagaki_prnLine;
        /// <summary>
        /// Margins kept in hundredths of template units: hagaki_prnpage multiplies them by 100 and
        /// hagaki_draw_sheet adds the result to field coordinates before scaling, so a value of 1
        /// shifts every field by 100 template units.
        /// </summary>
        int _hagakiLeftMarigin;
        int _hagakiTopMargin;
        //ラベル
        public const double A4TATE = 29700;
        public const double A4YOKO = 21000;
        /// <summary>
        /// Label sheet margins; label_prnpage divides the X value by 210 and the Y value by 297 and
        /// multiplies by the page width or height, so they are read in the units those two
        /// constants use.
        /// </summary>
        float _label_yohakuX;
        float _label_yohakuY;
        /// <summary>
        /// Labels across and down one page; label_prnpage divides the usable area by them, so both
        /// must be set to a positive count before printing.
        /// </summary>
        int _labelX;
        int _labelY;
        int _label_MojiPortLate;
        double _labelSheetWidth;
        double _labelSheetHeight;
        public const int LABELDATAMAX = 1000;
        /// <summary>
        /// Label print queue, one record per label rather than per page; sized by
        /// LabelDataInitialize.
        /// </summary>
        SEALTMPLATETYPE[,] _label_data;
        int _label_size;
        int _label_dataSize;
        /// <summary>
        /// Index of the next label record; label_prnpage advances it once for each label drawn, not
        /// once per page.
        /// </summary>
        int _label_prnLine;
        int _labelLeftMarigin;
        int _labelTopMargin;

        #region "はがき印刷"

        /// <summary>
        /// Returns data reset to a blank free-text field (k = 9) in the given font at the default
        /// size. The struct is passed and returned by value, so the caller has to store the
        /// returned value for the reset to take effect.
        /// </summary>
        public HAGAKITMPLATETYPE hagaki_preference_init(HAGAKITMPLATETYPE data, string font)
        {
            data.sel = 0;
            data.del = 0;
            data.k = 9;
            data.x1 = 0;
            data.y1 = 0;
            data.x2 = 0;
            data.y2 = 0;
            data.tx1 = 0;
            data.ty1 = 0;
            data.tx2 = 0;
            data.ty2 = 0;
            data.fontname = font;
            data.fontsize = DEFAULTPRNFONTSIZE;
            data.str1 = "";
            data.str2 = "";
            return data;
        }

        /// <summary>
        /// Fills data from path, one element for each line that splits into exactly 15 columns, and
        /// returns how many elements were filled; lines with another column count are skipped
        /// without using a slot. The file is read in the system default code page. Any exception,
        /// such as a missing file, an empty line that splits to nothing, or more matching lines
        /// than data holds, ends the read quietly and the count reached so far is returned.
        /// </summary>
        public int hagaki_preference_get(string path, ref HAGAKITMPLATETYPE[] data, int max)
        {
            int buffRet = 0;
            try
            {
                using (StreamReader rd = new StreamReader(path, System.Text.Encoding.Default))
                {
                    while (!rd.EndOfStream)
                    {
                        string buff = rd.ReadLine();
                        // strSplitCSV splits on commas, tabs and '=' only outside double quotes
                        // and drops the quote marks, so a row written by hagaki_preference_set
                        // comes back as 15 plain strings.
                        string[] bf = strSplitCSV(buff, 1000);
                        if (bf.Length == 15)
                        {
                            // intValue and floatValue keep only digits, dots and a leading minus
                            // sign, so a non-numeric column reads as 0 instead of throwing.
                            data[buffRet].sel = intValue(bf[0]);
                            data[buffRet].del = intValue(bf[1]);
                            data[buffRet].k = intValue(bf[2]);
                            data[buffRet].x1 = intValue(bf[3]);
                            data[buffRet].y1 = intValue(bf[4]);
                            data[buffRet].x2 = intValue(bf[5]);
                            data[buffRet].y2 = intValue(bf[6]);
                            data[buffRet].tx1 = intValue(bf[7]);
                            data[buffRet].ty1 = intValue(bf[8]);
                            data[buffRet].tx2 = intValue(bf[9]);
                            data[buffRet].ty2 = intValue(bf[10]);
                            data[buffRet].fontname = bf[11];
                            data[buffRet].fontsize = floatValue(bf[12]);
                            data[buffRet].str1 = bf[13];
                            data[buffRet].str2 = bf[14];

                            // buffRet is both the next free slot and the count returned to the
                            // caller.
                            buffRet++;
                        }
                    }
                    rd.Close();
                }
            }
            catch (Exception)
            {
            }

            return buffRet;
        }

        /// <summary>
        /// Writes each element whose del is 0 as one line of 15 quoted values in field order,
        /// building all the text first and writing it once. The file is opened in append mode with
        /// the default code page, so saving over an existing file adds rows after its content
        /// unless the caller removes or empties it first. Any exception is swallowed, leaving
        /// nothing or a partial file written.
        /// </summary>
        public void hagaki_preference_set(string path, HAGAKITMPLATETYPE[] data, int size)
        {
            try
            {
                using (StreamWriter wr = new StreamWriter(path, true, System.Text.Encoding.Default))
                {
                    string buff = "";
                    for (int i = 0; i < size; i++)
                    {
                        // Deleted fields are left out, so saving and reloading compacts the array
                        // and renumbers the remaining fields from 0.
                        if (data[i].del == 0)
                        {
                            buff = buff + "\"" + data[i].sel;
                            buff = buff + "\"," + "\"" + data[i].del;
                            buff = buff + "\"," + "\"" + data[i].k;
                            buff = buff + "\"," + "\"" + data[i].x1;
                            buff = buff + "\"," + "\"" + data[i].y1;
                            buff = buff + "\"," + "\"" + data[i].x2;
                            buff = buff + "\"," + "\"" + data[i].y2;
                            buff = buff + "\"," + "\"" + data[i].tx1;
                            buff = buff + "\"," + "\"" + data[i].ty1;
                            buff = buff + "\"," + "\"" + data[i].tx2;
                            buff = buff + "\"," + "\"" + data[i].ty2;
                            // Double quotes are stripped from the font name and strings, and line
                            // breaks from str1 and str2, so each record stays on one line and
                            // strSplitCSV can split it back into the same 15 columns.
                            buff = buff + "\"," + "\"" + data[i].fontname.Replace("\"", "");
                            buff = buff + "\"," + "\"" + data[i].fontsize;
                            buff = buff + "\"," + "\"" + data[i].str1.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            buff = buff + "\"," + "\"" + data[i].str2.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            buff = buff + "\"\r\n";
                        }
                    }
                    wr.Write(buff);
                    wr.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The five return-address properties only feed the editor preview in hagaki_draw_sheet;
        /// when printing, kinds 4 to 8 draw each field's own str1.
        /// </summary>
        public string HagakiCommonPostCode
        {
            get { return commonPostCode; }
            set { commonPostCode = value; }
        }
        public string HagakiCommonAddr
        {
            get { return commonAddr; }
            set { commonAddr = value; }
        }
        public string HagakiCommonName
        {
            get { return commonName; }
            set { commonName = value; }
        }
        public string HagakiCommonTel
        {
            get { return commonTel; }
            set { commonTel = value; }
        }
        public string HagakiCommonFax
        {
            get { return commonFax; }
            set { commonFax = value; }
        }

        /// <summary>
        /// Draws every non-deleted field of one postcard into g. The sheet rectangle arrives in
        /// hundredths of a device unit and is divided by 100; field corners plus margins are
        /// divided by the template-units-per-pixel scale and offset by the sheet origin.
        /// tmplateMode 0 is the editor, which also draws outlines and sample text; any other value
        /// draws field text only. mojiPortLate 1 lays text out in columns, anything else in rows.
        /// </summary>
        public void hagaki_draw_sheet(Graphics g, int sheetLeft100, int sheetTop100, int sheetWidth100, int sheetHeight100,
                                 int sheetWidthmm, int sheetHeightmm, int tmplateMode, int mojiPortLate, int mMode, int mmx, int mmy,
                                 int leftMargin100, int topMargin100, HAGAKITMPLATETYPE[] data, int dataSize)
        {
            // Pe1 outlines an unselected field, Pe2 a selected one, Pe4 the original box and Pe3
            // the box adjusted by mmx and mmy; all four are disposed after the loop.
            Pen Pe1 = new Pen(Color.Blue, 1); Pe1.DashStyle = DashStyle.Dash;
            Pen Pe2 = new Pen(Color.Red, 2); Pe2.DashStyle = DashStyle.Solid;
            Pen Pe3 = new Pen(Color.Red, 2); Pe3.DashStyle = DashStyle.Dash;
            Pen Pe4 = new Pen(Color.Red, 1); Pe4.DashStyle = DashStyle.Dash;
            // Brushes.Black is a shared system brush and is not disposed with the pens.
            Brush Br = Brushes.Black;

            // Integer division truncates toward zero, so sheetLeft100 = -1250 gives x = -12.
            int x = (sheetLeft100 / 100);
            int y = (sheetTop100 / 100);
            int w = (sheetWidth100 / 100);
            int h = (sheetHeight100 / 100);

            for (int i = 0; i < dataSize; i++)
            {
                // Fields with a nonzero del are skipped entirely: no outline, no text and no
                // update of their pixel box.
                if (data[i].del == 0)
                {
                    // sx and sy are template units per pixel. For example, a sheet 10000 units
                    // wide drawn 400 pixels wide gives sx = 25, so x1 = 500 with no margin lands
                    // 20 pixels right of the sheet origin.
                    double sx = (sheetWidthmm / (double)(sheetWidth100 / 100));
                    double sy = (sheetHeightmm / (double)(sheetHeight100 / 100));
                    int prnx1 = x + (int)((data[i].x1 + leftMargin100) / sx);
                    int prnx2 = x + (int)((data[i].x2 + leftMargin100) / sx);
                    int prny1 = y + (int)((data[i].y1 + topMargin100) / sy);
                    int prny2 = y + (int)((data[i].y2 + topMargin100) / sy);
                    // data is an array of structs, so these assignments update the caller's
                    // elements and the pixel boxes are visible after the call.
                    data[i].tx1 = prnx1;
                    data[i].tx2 = prnx2;
                    data[i].ty1 = prny1;
                    data[i].ty2 = prny2;

                    // Outlines appear only in editor mode; hagaki_prnpage passes -1, so printed
                    // output carries text only.
                    if (tmplateMode == 0)
                    {
                        if (data[i].sel == 0)
                        {
                            g.DrawRectangle(Pe1, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                        }
                        else
                        {
                            // 0 draws a solid outline; every other case draws the original box
                            // thin and the adjusted box thick. 1 shifts the whole box by mmx and
                            // mmy; 2 to 5 move the top-left, bottom-left, top-right and
                            // bottom-right corner while the opposite corner stays put; 6 to 9 move
                            // the left, right, top and bottom edge. Any other value draws no
                            // outline for a selected field.
                            switch (mMode)
                            {
                                case 0:
                                    g.DrawRectangle(Pe2, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    break;
                                case 1:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1 + mmy, prnx2 - prnx1, prny2 - prny1);
                                    break;
                                case 2:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1 + mmy, prnx2 - prnx1 - mmx, prny2 - prny1 - mmy);
                                    break;
                                case 3:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1, prnx2 - prnx1 - mmx, prny2 - prny1 + mmy);
                                    break;
                                case 4:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1 + mmy, prnx2 - prnx1 + mmx, prny2 - prny1 - mmy);
                                    break;
                                case 5:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1, prnx2 - prnx1 + mmx, prny2 - prny1 + mmy);
                                    break;
                                case 6:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1, prnx2 - prnx1 - mmx, prny2 - prny1);
                                    break;
                                case 7:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1, prnx2 - prnx1 + mmx, prny2 - prny1);
                                    break;
                                case 8:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1 + mmy, prnx2 - prnx1, prny2 - prny1 - mmy);
                                    break;
                                case 9:
                                    //消去
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1, prnx2 - prnx1, prny2 - prny1 + mmy);
                                    break;
                                default:
                                    break;
                            }

                        }

                    }
                    // In print mode every kind starts from str1; in editor mode kinds 1 to 3 show
                    // fixed samples and kinds 4 to 8 show the shared return-address text, or a
                    // sample when that text is empty.
                    string buff = data[i].str1;
                    // s is the font size the fit loops start from and shrink one step at a time.
                    // _CountNL is the number of lines across the fit test assumes, counted once
                    // the text is set.
                    float s = 128;
                    int _CountNL = 1;
                    switch (data[i].k)
                    {
                        case 1:
                            if (tmplateMode == 0) buff = "999-9999";
                            break;
                        case 2:
                            if (tmplateMode == 0) buff = "○○県○○町\n○○○ー○○";
                            break;
                        case 3:
                            if (tmplateMode == 0) buff = "○○○○(氏名) 様";
                            break;
                        case 4:
                            if (tmplateMode == 0)
                            {
                                buff = commonPostCode;
                                if (buff.Length == 0) buff = "999-9999";
                            }
                            break;
                        case 5:
                            if (tmplateMode == 0)
                            {
                                buff = commonAddr;
                                if (buff.Length == 0) buff = "○○県○○町\n○○○ー○○";
                            }
                            break;
                        case 6:
                            if (tmplateMode == 0)
                            {
                                buff = commonName;
                                if (buff.Length == 0) buff = "自店名";
                            }
                            break;
                        case 7:
                            if (tmplateMode == 0)
                            {
                                buff = commonTel;
                                if (buff.Length == 0) buff = "999-999-9999";
                            }
                            break;
                        case 8:
                            if (tmplateMode == 0)
                            {
                                buff = commonFax;
                                if (buff.Length == 0) buff = "888-888-8888";
                            }
                            break;
                        case 9:
                            buff = data[i].str1;
                            break;
                    }
                    // Box size in pixels; both fit loops compare the measured text block against
                    // these two values.
                    int HH = prny2 - prny1;
                    int WW = prnx2 - prnx1;
                    // Converting to full width makes every character roughly the width of the 'あ'
                    // sample that the fit loops measure; if the conversion throws, buff becomes an
                    // empty string and nothing visible is drawn.
                    buff = vbStrWide(buff);
                    // lens is the length of the longest line, not of the whole text: "AB\nCDE"
                    // gives lens 3 and _CountNL 2.
                    long lens = StringGetLength(buff);
                    _CountNL = buff.Split('\n').Length;

                    // Vertical layout: each line becomes a column, columns run right to left, and
                    // characters stack downward.
                    if (mojiPortLate == 1)
                    {//縦書きの場合
                        double xcnt1 = 0;
                        double ycnt1 = 0;
                        switch (data[i].k)
                        {
                            case 1:
                                // Postcode kinds draw only the digits, narrowed back from full
                                // width and stripped of hyphens, so "999-9999" becomes seven
                                // digits placed one by one across the box at fixed offsets.
                                StringBuilder sb = new StringBuilder(getNumStr2(vbStrNarrow(buff)));
                                // Size and spacing are given in template units and divided by sx,
                                // so the digits keep their place on the sheet at any preview
                                // scale.
                                using (Font fnt = new Font(fontGothic, (float)(525 / sx)))
                                {
                                    xcnt1 = 700 / sx; ycnt1 = 100 / sx;
                                    for (int j = 0; j < sb.Length; j++)
                                    {
                                        //一応縮小した方がよくみえるか・・・微調整
                                        if (j >= 3) { xcnt1 = 670 / sx; ycnt1 = 200 / sx; }
                                        // Before division by sx the seven digits start at 100,
                                        // 800, 1500, 2210, 2880, 3550 and 4220 template units
                                        // right of prnx1.
                                        int xp = prnx1 + (int)(xcnt1 * j + ycnt1);
                                        string buff2 = sb.ToString(j, 1);
                                        g.DrawString(buff2, fnt, Br, xp, prny1);
                                    }
                                }
                                break;
                            case 4:
                                // Same handling for the return-address postcode, with a smaller
                                // font and a narrower step.
                                StringBuilder sb2 = new StringBuilder(getNumStr2(vbStrNarrow(buff)));
                                using (Font fnt2 = new Font(fontGothic, (float)(320 / sx)))
                                {
                                    xcnt1 = 400 / sx; ycnt1 = 100 / sx;
                                    for (int j = 0; j < sb2.Length; j++)
                                    {
                                        // Only the offset changes at j == 3 and stays changed, so
                                        // the starts are 100, 500, 900, then 1400, 1800, 2200,
                                        // 2600 template units.
                                        if (j == 3) { xcnt1 = 400 / sx; ycnt1 = 200 / sx; }
                                        int xp = prnx1 + (int)(xcnt1 * j + ycnt1);
                                        string buff2 = sb2.ToString(j, 1);
                                        g.DrawString(buff2, fnt2, Br, xp, prny1);
                                    }
                                }
                                break;
                            default:
                                // Other kinds: full-width digits become kanji numerals, long-vowel
                                // marks and full-width minus signs become a bar that the drawing
                                // loop replaces with a short vertical stroke, and full-width
                                // parentheses become spaces.
                                buff = buff.Replace("０", "〇");
                                buff = buff.Replace("１", "一");
                                buff = buff.Replace("２", "二");
                                buff = buff.Replace("３", "三");
                                buff = buff.Replace("４", "四");
                                buff = buff.Replace("５", "五");
                                buff = buff.Replace("６", "六");
                                buff = buff.Replace("７", "七");
                                buff = buff.Replace("８", "八");
                                buff = buff.Replace("９", "九");
                                buff = buff.Replace(@"ー", "｜");
                                buff = buff.Replace(@"－", "｜");
                                buff = buff.Replace("（", "　");
                                buff = buff.Replace("）", "　");

                                //文字数チェック
                                bool fixFlg = false;
                                // Tries sizes from 128 downward one point at a time until the 'あ'
                                // cell times lens fits the box height and times the line count
                                // fits its width. Example: a box 100 wide and 300 tall holding 2
                                // lines of at most 5 characters fits once a cell measures 30 by
                                // 40, as 5 * 40 = 200 <= 300 and 2 * 30 = 60 <= 100.
                                for (; s > 1; s--)
                                {
                                    using (Font fnt = new Font(data[i].fontname, s))
                                    {
                                        using (StringFormat format = new StringFormat())
                                        {
                                            SizeF sz = g.MeasureString("あ", fnt, 1000, format);
                                            int HH2 = (int)(sz.Height * lens);
                                            int WW2 = (int)(sz.Width * _CountNL);
                                            if (HH >= HH2 && WW >= WW2)
                                            {
                                                fixFlg = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // When no size above 1 fits, the field is left undrawn; inside a
                                // switch, continue applies to the enclosing for loop and moves on
                                // to the next field.
                                if (fixFlg == false) continue;

                                string[] line = buff.Split('\n');

                                int ccnt = 0;
                                foreach (string aline in line)
                                {
                                    using (Font fnt = new Font(data[i].fontname, s))
                                    {
                                        using (Font fnt2 = new Font(data[i].fontname, s / 2))
                                        {
                                            using (StringFormat format = new StringFormat())
                                            {
                                                SizeF sz = g.MeasureString("あ", fnt, 1000, format);

                                                // The first column starts at the top of the box;
                                                // every later column is bottom-aligned by starting
                                                // sz.Height times its length above prny2.
                                                int yi = prny1;
                                                if (ccnt > 0) yi = (int)(prny2 - sz.Height * aline.Length);
                                                // Columns are centred in equal slots counted from
                                                // the right edge: the slot centre lies WW / (2n) *
                                                // (2c + 1) left of prnx2, with integer division, and
                                                // half a cell is subtracted to get the left edge.
                                                // With WW = 120 and two lines, column 0 centres 30
                                                // pixels in from the right and column 1 90 pixels
                                                // in.
                                                int xii = prnx2 - (int)((WW / (line.Length * 2)) * ((ccnt * 2) + 1) + sz.Width / 2);
                                                for (int k = 0; k < aline.Length; k++)
                                                {
                                                    string buff2 = aline.Substring(k, 1);

                                                    // The bar is drawn as a line at the cell's
                                                    // horizontal centre over the middle 40% of its
                                                    // height, from 0.3 to 0.7, instead of as a glyph.
                                                    if (buff2.Equals("｜"))
                                                    {
                                                        g.DrawLine(Pens.Black, (float)xii + sz.Width / 2, (int)(yi + sz.Height * 0.3),
                                                            (float)xii + sz.Width / 2, (int)(yi + sz.Height * 0.7));

                                                    }
                                                    else
                                                    {

                                                        g.DrawString(buff2, fnt, Br, xii, yi);
                                                    }


                                                    // Every character advances by the height of the 'あ'
                                                    // cell regardless of its own glyph height.
                                                    yi = (int)(yi + sz.Height);
                                                }
                                                ccnt++;
                                            }
                                        }
                                    }
                                }
                                break;
                        }

                    }
                    else
                    {
                        // Horizontal layout: postcode kinds get a postal mark in front, and lens
                        // is recounted so the fit test includes it.
                        switch (data[i].k)
                        {
                            case 1:
                                buff = "〒" + buff;
                                break;
                            case 4:
                                buff = "〒" + buff;
                                break;
                        }
                        lens = StringGetLength(buff);
                        bool fixFlg = false;
                        // The horizontal fit pairs the line count with the height and the longest
                        // line with the width, and stops above size 3; when nothing fits, fixFlg
                        // stays false and the field is left blank.
                        for (; s > 3; s--)
                        {
                            using (Font fnt = new Font(data[i].fontname, s))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF sz = g.MeasureString("あ", fnt, 1000, format);
                                    int HH2 = (int)(sz.Height * _CountNL);
                                    int WW2 = (int)(sz.Width * lens);
                                    if (HH >= HH2 && WW >= WW2)
                                    {
                                        fixFlg = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (fixFlg)
                        {
                            //改行あり可能性
                            string[] line = buff.Split('\n');
                            int ccnt = 0;
                            foreach (string aline in line)
                            {
                                using (Font fnt = new Font(data[i].fontname, s))
                                {
                                    using (Font fnt2 = new Font(data[i].fontname, s / 2))
                                    {
                                        using (StringFormat format = new StringFormat())
                                        {
                                            SizeF sz = g.MeasureString("あ", fnt, 1000, format);
                                            // Rows are centred in equal vertical slots: the slot
                                            // centre is HH / (2n) * (2c + 1) below prny1, with
                                            // integer division of HH, and half a cell is
                                            // subtracted to get the top.
                                            int yi = prny1 + (int)(HH / (line.Length * 2) * ((ccnt * 2) + 1) - sz.Height / 2);

                                            // The first row is left-aligned at prnx1 and every
                                            // later row is right-aligned to end at prnx2, so a
                                            // two-line address puts its second line flush right.
                                            int xi = prnx1;
                                            if (ccnt > 0) xi = (int)(prnx2 - sz.Width * aline.Length);
                                            // Characters are drawn one at a time with the fixed
                                            // 'あ' advance, so spacing does not follow each glyph's
                                            // own width.
                                            for (int j = 0; j < aline.Length; j++)
                                            {
                                                string buff2 = aline.Substring(j, 1);
                                                g.DrawString(buff2, fnt, Br, xi, yi);
                                                xi = (int)(xi + sz.Width);
                                            }
                                            ccnt++;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            Pe1.Dispose();
            Pe2.Dispose();
            Pe3.Dispose();
            Pe4.Dispose();
        }

        /// <summary>
        /// Write-only settings that hagaki_prnpage reads; they have to be set before printing
        /// starts.
        /// </summary>
        public int HagakiMojiPortLate
        {
            set { _hagaki_MojiPortLate = value; }
        }

        public double HagakiSheetWidth
        {
            set { _hagakiSheetWidth = value; }
        }
        public double HagakiSheetHeight
        {
            set { _hagakiSheetHeight = value; }
        }

        /// <summary>
        /// Allocates the print queue for i records of j fields each, replacing any earlier queue;
        /// HagakiDataSet and hagaki_prnpage rely on the two sizes stored here.
        /// </summary>
        public void HagakiDataInitialize(int i, int j)
        {
            _hagaki_data = new HAGAKITMPLATETYPE[i, j];
            _hagaki_size = i;
            _hagaki_dataSize = j;
        }
        /// <summary>
        /// Copies the first _hagaki_dataSize fields of d into record i; d must hold at least that
        /// many and i must be below the record count, or an IndexOutOfRangeException reaches the
        /// caller. Struct elements are copied, so later changes to d leave the queue unchanged.
        /// </summary>
        public void HagakiDataSet(HAGAKITMPLATETYPE[] d, int i)
        {
            for (int j = 0; j < _hagaki_dataSize; j++)
            {
                _hagaki_data[i, j] = d[j];
            }
        }
        /// <summary>
        /// Record index the next hagaki_prnpage call prints; set it to 0 before each run to start
        /// from the first record.
        /// </summary>
        public int HagakiPrnLine
        {
            set { _hagaki_prnLine = value; }
        }

        /// <summary>
        /// Stores the margins as given; hagaki_prnpage multiplies them by 100 before they are added
        /// to field coordinates.
        /// </summary>
        public void HagakiPrintMarigin(int left, int top)
        {
            _hagakiLeftMarigin = left;
            _hagakiTopMargin = top;
        }

        /// <summary>
        /// PrintPage handler that prints one queued record per page. sender has to be an
        /// sxPrintDocument: its PB1 progress bar, when present, follows the record index, and its
        /// Stop flag ends the job after the current page. The whole page bounds serve as the sheet,
        /// so template positions are measured across the full paper rather than the margins.
        /// </summary>
        public void hagaki_prnpage(object sender, PrintPageEventArgs e)
        {
            sxPrintDocument pd = (sxPrintDocument)sender;

            // On a printer, Display units are hundredths of an inch, the same unit as PageBounds,
            // so page sizes and drawing coordinates can be mixed below.
            e.Graphics.PageUnit = GraphicsUnit.Display;
            int e_width = e.PageBounds.Width;
            int e_height = e.PageBounds.Height;
            // The page origin is the corner of the printable area. Half the difference between the
            // paper and printable size is taken as the unprintable border on each side. Passing it
            // negated moves the template origin back to the paper edge. p_top holds the vertical
            // offset.
            int p_left = (int)((e_width - e.Graphics.VisibleClipBounds.Width) / 2);
            int p_top = (int)((e_height - e.Graphics.VisibleClipBounds.Height) / 2);
            // Once every record is printed nothing is drawn, and the check after this block ends
            // the job.
            if (_hagaki_prnLine < _hagaki_size)
            {
                if (pd.PB1 != null)
                {
                    // Progress is reported only while the record index is below the bar's Maximum;
                    // a value the bar rejects is caught and ignored.
                    if (_hagaki_prnLine < pd.PB1.Maximum)
                    {
                        try
                        {
                            pd.PB1.Value = _hagaki_prnLine;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Copies one record's fields into a flat array because the draw method takes a
                // one-dimensional array; its pixel boxes are written into this copy, not into the
                // queue.
                HAGAKITMPLATETYPE[] data = new HAGAKITMPLATETYPE[_hagaki_dataSize];
                for (int i = 0; i < _hagaki_dataSize; i++)
                {
                    data[i] = _hagaki_data[_hagaki_prnLine, i];
                }
                // Sheet origin and size are multiplied by 100 because the draw method divides them
                // by 100; mode -1 suppresses outlines and samples, and mMode, mmx and mmy are zero
                // as nothing is being edited.
                hagaki_draw_sheet(e.Graphics, p_left * -1 * 100, p_top * -1 * 100, e_width * 100, e_height * 100, (int)_hagakiSheetWidth, (int)_hagakiSheetHeight, -1, _hagaki_MojiPortLate, 0, 0, 0, _hagakiLeftMarigin * 100, _hagakiTopMargin * 100, data, _hagaki_dataSize);

                _hagaki_prnLine++;

                // Lets the UI process pending messages, such as repainting the progress bar,
                // between pages.
                Application.DoEvents();
            }
            // The non-short-circuit | evaluates both sides, and either an empty queue or Stop ends
            // the job. With 3 records starting at 0, the calls print rows 0, 1 and 2, and the
            // third call sets HasMorePages to false.
            if (!(_hagaki_prnLine < _hagaki_size) | pd.Stop)
            {
                e.HasMorePages = false;
            }
            else
            {
                e.HasMorePages = true;
            }
        }

        /// <summary>
        /// Returns data reset to a blank free-text label field (k = 7) in the shared Gothic face at
        /// the default size; as with the postcard version, the caller must keep the returned value.
        /// </summary>
        public SEALTMPLATETYPE label_preference_init(SEALTMPLATETYPE data)
        {
            data.sel = 0;
            data.del = 0;
            data.k = 7;
            data.x1 = 0;
            data.y1 = 0;
            data.x2 = 0;
            data.y2 = 0;
            data.tx1 = 0;
            data.ty1 = 0;
            data.tx2 = 0;
            data.ty2 = 0;
            data.fontname = fontGothic;
            data.fontsize = DEFAULTPRNFONTSIZE;
            data.str1 = "";
            return data;
        }

        /// <summary>
        /// Reads label fields the same way hagaki_preference_get reads postcard fields but accepts
        /// only 14-column lines, so 15-column postcard lines in the file are skipped.
        /// </summary>
        public int label_preference_get(string path, ref SEALTMPLATETYPE[] data, int max)
        {
            int buffRet = 0;
            try
            {
                using (StreamReader rd = new StreamReader(path, System.Text.Encoding.Default))
                {
                    while (!rd.EndOfStream)
                    {
                        string buff = rd.ReadLine();
                        string[] bf = strSplitCSV(buff, 1000);
                        if (bf.Length == 14)
                        {
                            data[buffRet].sel = intValue(bf[0]);
                            data[buffRet].del = intValue(bf[1]);
                            data[buffRet].k = intValue(bf[2]);
                            data[buffRet].x1 = intValue(bf[3]);
                            data[buffRet].y1 = intValue(bf[4]);
                            data[buffRet].x2 = intValue(bf[5]);
                            data[buffRet].y2 = intValue(bf[6]);
                            data[buffRet].tx1 = intValue(bf[7]);
                            data[buffRet].ty1 = intValue(bf[8]);
                            data[buffRet].tx2 = intValue(bf[9]);
                            data[buffRet].ty2 = intValue(bf[10]);
                            data[buffRet].fontname = bf[11];
                            data[buffRet].fontsize = floatValue(bf[12]);
                            data[buffRet].str1 = bf[13];

                            buffRet++;
                        }
                    }
                    rd.Close();
                }
            }
            catch (Exception)
            {
            }

            return buffRet;
        }

        /// <summary>
        /// Appends each non-deleted label field as one line of 14 quoted values, the postcard
        /// format without str2, with the same character stripping and silent failure.
        /// </summary>
        public void label_preference_set(string path, SEALTMPLATETYPE[] data, int size)
        {
            try
            {
                using (StreamWriter wr = new StreamWriter(path, true, System.Text.Encoding.Default))
                {
                    string buff = "";
                    for (int i = 0; i < size; i++)
                    {
                        if (data[i].del == 0)
                        {
                            buff = buff + "\"" + data[i].sel;
                            buff = buff + "\"," + "\"" + data[i].del;
                            buff = buff + "\"," + "\"" + data[i].k;
                            buff = buff + "\"," + "\"" + data[i].x1;
                            buff = buff + "\"," + "\"" + data[i].y1;
                            buff = buff + "\"," + "\"" + data[i].x2;
                            buff = buff + "\"," + "\"" + data[i].y2;
                            buff = buff + "\"," + "\"" + data[i].tx1;
                            buff = buff + "\"," + "\"" + data[i].ty1;
                            buff = buff + "\"," + "\"" + data[i].tx2;
                            buff = buff + "\"," + "\"" + data[i].ty2;
                            buff = buff + "\"," + "\"" + data[i].fontname.Replace("\"", "");
                            buff = buff + "\"," + "\"" + data[i].fontsize;
                            buff = buff + "\"," + "\"" + data[i].str1.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            buff = buff + "\"\r\n";
                        }
                    }
                    wr.Write(buff);
                    wr.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws one label's fields into a rectangle given in hundredths of a device unit, using
        /// the same scaling, outline modes and shrink-to-fit layout as hagaki_draw_sheet. In editor
        /// mode the label area is first painted white with a silver border. Label kinds have their
        /// own samples, kind 4 adds the postal mark itself, vertical text has no postcode special
        /// case, and only kind 5 counts its lines for the fit test.
        /// </summary>
        public void label_draw_sheet(Graphics g, int sheetLeft100, int sheetTop100, int sheetWidth100, int sheetHeight100,
                                 int sheetWidthmm, int sheetHeightmm, int tmplateMode, int mojiPortLate, int mMode, int mmx, int mmy,
                                 int leftMargin100, int topMargin100, SEALTMPLATETYPE[] data, int dataSize)
        {
            Pen Pe1 = new Pen(Color.Blue, 1); Pe1.DashStyle = DashStyle.Dash;
            Pen Pe2 = new Pen(Color.Red, 2); Pe2.DashStyle = DashStyle.Solid;
            Pen Pe3 = new Pen(Color.Red, 2); Pe3.DashStyle = DashStyle.Dash;
            Pen Pe4 = new Pen(Color.Red, 1); Pe4.DashStyle = DashStyle.Dash;
            Brush Br = Brushes.Black;

            int x = (sheetLeft100 / 100);
            int y = (sheetTop100 / 100);
            int w = (sheetWidth100 / 100);
            int h = (sheetHeight100 / 100);

            // Editor mode clears and frames the label area so each preview starts from a blank
            // sheet.
            if (tmplateMode == 0)
            {
                g.FillRectangle(Brushes.White, x, y, w, h);
                g.DrawRectangle(Pens.Silver, x, y, w, h);
            }


            for (int i = 0; i < dataSize; i++)
            {
                if (data[i].del == 0)
                {
                    double sx = (sheetWidthmm / (double)(sheetWidth100 / 100));
                    double sy = (sheetHeightmm / (double)(sheetHeight100 / 100));
                    // Same conversion as the postcard: template coordinate plus margin, divided by
                    // template units per pixel, offset by the cell origin passed in.
                    int prnx1 = x + (int)((data[i].x1 + leftMargin100) / sx);
                    int prnx2 = x + (int)((data[i].x2 + leftMargin100) / sx);
                    int prny1 = y + (int)((data[i].y1 + topMargin100) / sy);
                    int prny2 = y + (int)((data[i].y2 + topMargin100) / sy);
                    data[i].tx1 = prnx1;
                    data[i].tx2 = prnx2;
                    data[i].ty1 = prny1;
                    data[i].ty2 = prny2;

                    if (tmplateMode == 0)
                    {
                        if (data[i].sel == 0)
                        {
                            g.DrawRectangle(Pe1, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                        }
                        else
                        {
                            switch (mMode)
                            {
                                case 0:
                                    g.DrawRectangle(Pe2, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    break;
                                case 1:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1 + mmy, prnx2 - prnx1, prny2 - prny1);
                                    break;
                                case 2:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1 + mmy, prnx2 - prnx1 - mmx, prny2 - prny1 - mmy);
                                    break;
                                case 3:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1, prnx2 - prnx1 - mmx, prny2 - prny1 + mmy);
                                    break;
                                case 4:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1 + mmy, prnx2 - prnx1 + mmx, prny2 - prny1 - mmy);
                                    break;
                                case 5:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1, prnx2 - prnx1 + mmx, prny2 - prny1 + mmy);
                                    break;
                                case 6:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1 + mmx, prny1, prnx2 - prnx1 - mmx, prny2 - prny1);
                                    break;
                                case 7:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1, prnx2 - prnx1 + mmx, prny2 - prny1);
                                    break;
                                case 8:
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1 + mmy, prnx2 - prnx1, prny2 - prny1 - mmy);
                                    break;
                                case 9:
                                    //消去
                                    g.DrawRectangle(Pe4, prnx1, prny1, prnx2 - prnx1, prny2 - prny1);
                                    g.DrawRectangle(Pe3, prnx1, prny1, prnx2 - prnx1, prny2 - prny1 + mmy);
                                    break;
                                default:
                                    break;
                            }

                        }

                    }
                    // Kinds 1 to 3, 5 and 6 show samples only in editor mode; kind 4 builds its
                    // text in both modes and yields an empty string when str1 is empty; kind 7 and
                    // any unknown kind use str1.
                    string buff = data[i].str1;
                    float s = 128;
                    int _CountNL = 1;
                    switch (data[i].k)
                    {
                        case 1:
                            if (tmplateMode == 0) buff = "CODE NO.";
                            break;
                        case 2:
                            if (tmplateMode == 0) buff = "○○○○(氏名)";
                            break;
                        case 3:
                            if (tmplateMode == 0) buff = "マルマルマルマル(フリガナ)";
                            break;
                        case 4:
                            if (tmplateMode == 0)
                            {
                                buff = "〒999-9999";
                            }
                            else
                            {
                                buff = "";
                                if (data[i].str1.Length > 0) buff = "〒" + data[i].str1;
                            }
                            break;
                        case 5:
                            if (tmplateMode == 0) buff = "○○県○○町\n○○○ー○○";
                            try
                            {
                                // Only kind 5 sets the line count, so every other kind is fitted
                                // as a single line even when its text holds line breaks.
                                _CountNL = buff.Split(new char[] { '\n' }).Length;
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        case 6:
                            if (tmplateMode == 0) buff = "様";
                            break;
                        case 7:
                            buff = data[i].str1;
                            break;
                    }
                    int HH = prny2 - prny1;
                    int WW = prnx2 - prnx1;
                    buff = vbStrWide(buff);
                    long lens = StringGetLength(buff);

                    // Vertical labels treat every kind alike: numerals, dashes and parentheses are
                    // converted as in the postcard default case, then the same fit and
                    // right-to-left column layout follow.
                    if (mojiPortLate == 1)
                    {//縦書きの場合
                        switch (data[i].k)
                        {
                            default:
                                buff = buff.Replace("０", "〇");
                                buff = buff.Replace("１", "一");
                                buff = buff.Replace("２", "二");
                                buff = buff.Replace("３", "三");
                                buff = buff.Replace("４", "四");
                                buff = buff.Replace("５", "五");
                                buff = buff.Replace("６", "六");
                                buff = buff.Replace("７", "七");
                                buff = buff.Replace("８", "八");
                                buff = buff.Replace("９", "九");
                                buff = buff.Replace(@"ー", "｜");
                                buff = buff.Replace(@"－", "｜");
                                buff = buff.Replace("（", "　");
                                buff = buff.Replace("）", "　");

                                //文字数チェック
                                bool fixFlg = false;
                                for (; s > 1; s--)
                                {
                                    using (Font fnt = new Font(data[i].fontname, s))
                                    {
                                        using (StringFormat format = new StringFormat())
                                        {
                                            SizeF sz = g.MeasureString("あ", fnt, 1000, format);
                                            int HH2 = (int)(sz.Height * lens);
                                            int WW2 = (int)(sz.Width * _CountNL);
                                            if (HH >= HH2 && WW >= WW2)
                                            {
                                                fixFlg = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // continue leaves the switch and skips to the next field when no
                                // size above 1 fits.
                                if (fixFlg == false) continue;

                                //改行あり可能性
                                string[] line = buff.Split('\n');
                                int ccnt = 0;
                                foreach (string aline in line)
                                {
                                    using (Font fnt = new Font(data[i].fontname, s))
                                    {
                                        using (Font fnt2 = new Font(data[i].fontname, s / 2))
                                        {
                                            using (StringFormat format = new StringFormat())
                                            {
                                                SizeF sz = g.MeasureString("あ", fnt, 1000, format);

                                                int yi = prny1;
                                                if (ccnt > 0) yi = (int)(prny2 - sz.Height * aline.Length);
                                                int xii = prnx2 - (int)((WW / (line.Length * 2)) * ((ccnt * 2) + 1) + sz.Width / 2);
                                                for (int j = 0; j < aline.Length; j++)
                                                {
                                                    string buff2 = aline.Substring(j, 1);
                                                    if (buff2.Equals("｜"))
                                                    {
                                                        g.DrawLine(Pens.Black, (float)xii + sz.Width / 2, (int)(yi + sz.Height * 0.3),
                                                            (float)xii + sz.Width / 2, (int)(yi + sz.Height * 0.7));

                                                    }
                                                    else
                                                    {
                                                        g.DrawString(buff2, fnt, Br, xii, yi);
                                                    }
                                                    yi = (int)(yi + sz.Height);
                                                }
                                                ccnt++;
                                            }
                                        }
                                    }
                                }
                                break;
                        }

                    }
                    else
                    {
                        // Horizontal fit and row layout as for postcards; kind 4 already carries
                        // its postal mark, and lens was measured after it was added.
                        bool fixFlg = false;
                        for (; s > 3; s--)
                        {
                            using (Font fnt = new Font(data[i].fontname, s))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF sz = g.MeasureString("あ", fnt, 1000, format);
                                    int HH2 = (int)(sz.Height * _CountNL);
                                    int WW2 = (int)(sz.Width * lens);
                                    if (HH >= HH2 && WW >= WW2)
                                    {
                                        fixFlg = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (fixFlg)
                        {
                            //改行あり可能性
                            string[] line = buff.Split('\n');
                            int ccnt = 0;
                            foreach (string aline in line)
                            {
                                using (Font fnt = new Font(data[i].fontname, s))
                                {
                                    using (Font fnt2 = new Font(data[i].fontname, s / 2))
                                    {
                                        using (StringFormat format = new StringFormat())
                                        {
                                            SizeF sz = g.MeasureString("あ", fnt, 1000, format);
                                            int yi = prny1 + (int)(HH / (line.Length * 2) * ((ccnt * 2) + 1) - sz.Height / 2);

                                            int xi = prnx1;
                                            if (ccnt > 0) xi = (int)(prnx2 - sz.Width * aline.Length);
                                            for (int j = 0; j < aline.Length; j++)
                                            {
                                                string buff2 = aline.Substring(j, 1);
                                                g.DrawString(buff2, fnt, Br, xi, yi);
                                                xi = (int)(xi + sz.Width);

                                            }
                                            ccnt++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Pe1.Dispose();
            Pe2.Dispose();
            Pe3.Dispose();
            Pe4.Dispose();
        }

        /// <summary>
        /// Write-only layout settings that label_prnpage reads; LabelX and LabelY give the number
        /// of labels across and down each page.
        /// </summary>
        public float LabelYohakuX
        {
            set { _label_yohakuX = value; }
        }

        public float LabelYohakuY
        {
            set { _label_yohakuY = value; }
        }

        public int LabelX
        {
            set { _labelX = value; }
        }

        public int LabelY
        {
            set { _labelY = value; }
        }
        public int LabelMojiPortLate
        {
            set { _label_MojiPortLate = value; }
        }

        public double LabelSheetWidth
        {
            set { _labelSheetWidth = value; }
        }
        public double LabelSheetHeight
        {
            set { _labelSheetHeight = value; }
        }
        /// <summary>
        /// Allocates the label queue for i records of j fields each, replacing any earlier queue
        /// and recording both sizes.
        /// </summary>
        public void LabelDataInitialize(int i, int j)
        {
            _label_data = new SEALTMPLATETYPE[i, j];
            _label_size = i;
            _label_dataSize = j;
        }
        /// <summary>
        /// Copies the first _label_dataSize fields of d into record i, with the same bounds rules
        /// and struct copying as HagakiDataSet.
        /// </summary>
        public void LabelDataSet(SEALTMPLATETYPE[] d, int i)
        {
            for (int j = 0; j < _label_dataSize; j++)
            {
                _label_data[i, j] = d[j];
            }
        }
        /// <summary>
        /// Label record the next page starts with; set it to 0 before each run.
        /// </summary>
        public int LabelPrnLine
        {
            set { _label_prnLine = value; }
        }


        /// <summary>
        /// Stores the label margins; label_prnpage multiplies them by 100 before they reach the
        /// draw method.
        /// </summary>
        public void LabelPrintMarigin(int left, int top)
        {
            _labelLeftMarigin = left;
            _labelTopMargin = top;
        }



        /// <summary>
        /// PrintPage handler that fills one page with a grid of labels, taking records row by row
        /// from _label_prnLine. The usable area is the page bounds minus a margin on each side,
        /// split into equal cells, and each cell is drawn by label_draw_sheet in print mode. When
        /// the records run out partway through a page, the remaining cells stay blank.
        /// </summary>
        public void label_prnpage(object sender, PrintPageEventArgs e)
        {
            sxPrintDocument pd = (sxPrintDocument)sender;

            e.Graphics.PageUnit = GraphicsUnit.Display;
            float e_width = e.PageBounds.Width;
            float e_height = e.PageBounds.Height;
            float p_left = (e_width - e.Graphics.VisibleClipBounds.Width) / 2;
            float p_top = (e_height - e.Graphics.VisibleClipBounds.Height) / 2;
            // Margins scale with the page: _label_yohakuY = 10 on a page 1169 units tall gives 10
            // / 297 * 1169, about 39.4 units at top and bottom.
            float yohakuY = (_label_yohakuY / 297) * e_height;
            float yohakuX = (_label_yohakuX / 210) * e_width;
            float wH = e_height - yohakuY * 2;
            float wW = e_width - yohakuX * 2;
            // Cell size: a usable width of 750 across 3 labels gives 250 per label.
            float hH = wH / _labelY;
            float wW_ = wW / _labelX;
            for (int i = 0; i < _labelY; i++)
            {
                for (int j = 0; j < _labelX; j++)
                {
                    // break leaves only the inner loop; each later row breaks at once, so no label
                    // is drawn after the last record.
                    if (_label_prnLine >= _label_size) break;
                    if (pd.PB1 != null)
                    {
                        // This tests the bar's current Value rather than the record index; a
                        // record index beyond Maximum is rejected by the bar and the exception is
                        // caught.
                        if (pd.PB1.Value < pd.PB1.Maximum)
                        {
                            try
                            {
                                pd.PB1.Value = _label_prnLine;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    SEALTMPLATETYPE[] data = new SEALTMPLATETYPE[_label_dataSize];
                    for (int k = 0; k < _label_dataSize; k++)
                    {
                        data[k] = _label_data[_label_prnLine, k];
                    }
                    // Cell origin and size are truncated to whole units before the multiplication
                    // by 100 that the draw method undoes; mode -1 prints text without outlines.
                    label_draw_sheet(e.Graphics, (int)(yohakuX + (wW / _labelX) * j) * 100, (int)(yohakuY + (wH / _labelY) * i) * 100, (int)wW_ * 100, (int)hH * 100, (int)_labelSheetWidth, (int)_labelSheetHeight, -1, _label_MojiPortLate, 0, 0, 0, _labelLeftMarigin * 100, _labelTopMargin * 100, data, _label_dataSize);

                    _label_prnLine++;

                    Application.DoEvents();
                }
            }
            // HasMorePages stays true only while records remain and Stop is not set, so a partly
            // filled page ends the job.
            if (!(_label_prnLine < _label_size) | pd.Stop)
            {
                e.HasMorePages = false;
            }
            else
            {
                e.HasMorePages = true;
            }
        }
        #endregion
        #region "PRN2 共通"

        /// <summary>
        /// Builds the grid from f without extra scaling of column width or line height.
        /// </summary>
        public PRNBASICSETTING prnBasicSettingInitialize(PrintPageEventArgs e, Graphics g, Font f)
        {
            return (prnBasicSettingInitialize(e, g, f, 1, 1)); //1,1だと同じ表示結果
        }

        public PRNBASICSETTING prnBasicSettingInitialize(PrintPageEventArgs e, Graphics g, Font f, float xm, float ym)
        {
            var returnData = new PRNBASICSETTING();
            using (var format = new StringFormat())
            {
                var sz = g.MeasureString("あ", f, 1000, format);
                float xx1 = (sz.Width * 0.73f) * 0.5f * xm;
                float yy1 = sz.Height * 1.065f * ym;
                returnData.x0 = e.MarginBounds.X;
                returnData.y0 = e.MarginBounds.Y;
                returnData.xx = xx1;
                returnData.yy = yy1;
            }

            return (returnData);
        }

        /// <summary>
        /// The static field is shared, so the new face applies to every instance and to every later
        /// call that reads fontGothic.
        /// </summary>
        public void fontGothicSet(string s)
        {//master関数の外で使用する場合、初期化忘れずに！
            fontGothic = s;
        }
        /// <summary>
        /// Same for the Mincho face; it is shared by all instances.
        /// </summary>
        public void fontMincyoSet(string s)
        {//master関数の外で使用する場合、初期化忘れずに！
            fontMincyo = s;
        }

        //PRINT2 文字出力 文字サイズ全指定（倍数）
        //X1,Y1 文字を出力する開始座標
        //str 文字を出力する文字列
        public void prn2gee(float x, float y, string str, Graphics g, Font f, Brush br, PRNBASICSETTING pBs)
        {
            prn2gee(x, y, 1.0f, 6, str, g, f, br, pBs);
        }

        /// <summary>
        /// Draws str one character at a time, advancing each by its Shift_JIS byte count times xb
        /// columns, so a full-width character takes two columns and a half-width one a single
        /// column. The text sits yy / yb below line y; the short overload uses xb = 1 and yb = 6.
        /// Grid values are truncated to int first, so xx = 7.3 becomes 7 and x = 10 starts 70 units
        /// right of x0. Exceptions are swallowed.
        /// </summary>
        public void prn2gee(float x, float y, float xb, float yb, string str, Graphics g, Font f, Brush br, PRNBASICSETTING pBs)
        {
            try
            {
                int xii;

                int x0 = (int)pBs.x0;
                int y0 = (int)pBs.y0;
                int xx1 = (int)pBs.xx;
                int yy1 = (int)pBs.yy;

                xii = (int)(x0 + xx1 * x);
                for (int i2 = 0; i2 < str.Length; i2++)
                {
                    string chId = str.Substring(i2, 1);
                    g.DrawString(chId, f, br, xii, y0 + yy1 * y + yy1 / yb);

                    xii = xii + (int)(xx1 * xb * lenB(chId));
                }
            }
            catch (Exception)
            {
            }
        }

        //PRINT2 文字出力 文字サイズ１行幅の調整
        //X1,Y1 文字を出力する開始座標
        //str 文字を出力する文字列
        public void prn2ge(float x, float y, string str, Graphics g, Font f, Brush br, PRNBASICSETTING pBs)
        {
            prn2ge(x, y, 6, str, g, f, br, pBs);
        }

        /// <summary>
        /// Draws the whole string in one call, so only its start is on the grid and character
        /// spacing follows the font; the text is dropped yy / yb below line y, with yb = 6 in the
        /// short overload.
        /// </summary>
        public void prn2ge(float x, float y, float yb, string str, Graphics g, Font f, Brush br, PRNBASICSETTING pBs)
        {
            try
            {
                int x0 = (int)(pBs.x0);
                int y0 = (int)pBs.y0;
                int xx1 = (int)pBs.xx;
                int yy1 = (int)pBs.yy;

                g.DrawString(str, f, br, (float)(x0 + (xx1 * x)), (float)(y0 + yy1 * y + yy1 / yb));//こちらは、１行印刷幅に合わせる仕様

            }
            catch (Exception)
            {
            }
        }

        //PRINT2 文字出力 文字サイズ１行幅の調整　文字位置微調整可能
        //X1,Y1 文字を出力する開始座標
        //str 文字を出力する文字列
        //fx 文字左右微調整　漢字はfx=-0.2 日付はfx=0.0
        public void prn2gefx(float x, float y, float fx, string str, Graphics g, Font f, Brush br, PRNBASICSETTING pBs)
        {
            prn2gefx(x, y, 5, fx, str, g, f, br, pBs);
        }

        /// <summary>
        /// Like prn2ge but shifts the start by fx columns and stretches horizontal positions by 6%:
        /// with xx = 7, x = 10 and fx = -0.2 the text starts 7 * 9.8 * 1.06, about 72.7 units,
        /// right of x0. The short overload drops text by a fifth of a line.
        /// </summary>
        public void prn2gefx(float x, float y, float yb, float fx, string str, Graphics g, Font f, Brush br, PRNBASICSETTING pBs)
        {
            try
            {

                int x0 = (int)(pBs.x0);
                int y0 = (int)pBs.y0;
                int xx1 = (int)pBs.xx;
                int yy1 = (int)pBs.yy;

                g.DrawString(str, f, br, (float)(x0 + (xx1 * (x + fx) * 1.06f)), (float)(y0 + yy1 * y + yy1 / yb));//こちらは、１行印刷幅に合わせる仕様

            }
            catch (Exception)
            {
            }
        }

        //PRINT2 文字出力 ドットインパクト用
        //X1,Y1 文字を出力する開始座標
        //str 文字を出力する文字列
        public void prn2dotImpact(float x, float y, string str, Graphics g, Font f, Brush br)
        {
            try
            {
                //文字間隔に調整
                float _x0 = 0;
                float _y0 = 0;
                float _xx1 = 12.71183f;
                float _yy1 = 30.618748f;
                float _x2 = 1.32f;
                float _y2 = 0.87f;

                int x1 = (int)(_x0 + (_xx1 * x * _x2));
                for (var i = 0; i < str.Length; i++)
                {
                    string chId = str.Substring(i, 1);
                    g.DrawString(chId, f, br, x1, _y0 + _yy1 * y * _y2);
                    x1 = x1 + (int)(_xx1 * _x2 * lenB(chId));
                }
            }
            catch (Exception)
            {
            }
        }

        //PRINT2 ドット単位の文字出力
        //X1,Y1 文字を出力する開始座標
        //str 文字を出力する文字列
        public void Prn2SFg(float x, float y, string str, PrintPageEventArgs e, Graphics g, Font f, Brush Br)
        {
            try
            {
                StringFormat format = null;
                SizeF sz = g.MeasureString("あ", f, 1000, format);
                float xx1 = (float)((float)sz.Width * 0.733 * 0.5);
                float yy1 = (float)((float)sz.Height * 1.07);
                g.DrawString(str, f, Br, (float)(e.MarginBounds.X + (int)(xx1 * (x + 4))), (float)(e.MarginBounds.Y + (int)(yy1 * (y + 0.51))));
            }
            catch (Exception)
            {
            }
        }

        //PRINT2 罫線出力　黒のみ設定
        //X1,Y1 罫線を出力する開始座標
        //X2,Y2 罫線を出力する終了座標
        public void prnL3geBox(float x1, float y1, float x2, float y2, Graphics g, Font f, Brush br, PRNBASICSETTING pBs)
        {
            try
            {

                var x0 = (int)pBs.x0;
                var y0 = (int)pBs.y0;
                var xx1 = (int)pBs.xx;
                var yy1 = (int)pBs.yy;


                //Print2 罫線出力　黒のみ
                g.FillRectangle(br, x0 + xx1 * (x1 + 1), y0 + yy1 * y1 + yy1 / 10, xx1 * (x2 - x1), yy1 * (y2 - y1));

            }
            catch (Exception)
            {

            }
        }

        //PRINT2 専用　矩形出力 色選択できる
        public void prnL3geBox(float x1, float y1, float x2, float y2, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {
            try
            {
                var x0 = (int)pBs.x0;
                var y0 = (int)pBs.y0;
                var xx1 = (int)pBs.xx;
                var yy1 = (int)pBs.yy;

                g.DrawRectangle(pe, x0 + xx1 * (x1 + 1), y0 + yy1 * y1 + yy1 / 10, xx1 * (x2 - x1), yy1 * (y2 - y1));

            }
            catch (Exception)
            {

            }
        }

        //PRINT2 専用　罫線出力 文字位置微調整可能
        public void prnL3geBoxfx(float x1, float y1, float x2, float y2, float fx, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {
            try
            {
                var x0 = (int)pBs.x0;
                var y0 = (int)pBs.y0;
                var xx1 = (int)pBs.xx;
                var yy1 = (int)pBs.yy;


                if (x1 == x2)
                {
                    //縦線
                    g.DrawLine(pe, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y2 + 1) + yy1 / 10);
                }
                else if (y1 == y2)
                {
                    //横線
                    g.DrawLine(pe, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10, x0 + xx1 * (x2 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10);
                }
                else
                {
                    g.DrawRectangle(pe, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10, xx1 * (x2 - x1) * 1.06f, yy1 * (y2 - y1));
                }

            }
            catch (Exception)
            {

            }

        }

        //PRINT2 専用　罫線出力 文字位置微調整可能 黒のみ
        public void prnL3geBoxfx(float x1, float y1, float x2, float y2, float fx, Graphics g, Font f, Brush b, PRNBASICSETTING pBs)
        {
            try
            {

                var x0 = (int)pBs.x0;
                var y0 = (int)pBs.y0;
                var xx1 = (int)pBs.xx;
                var yy1 = (int)pBs.yy;

                g.FillRectangle(b, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10, xx1 * (x2 - x1) * 1.06f, yy1 * (y2 - y1));

            }
            catch (Exception)
            {

            }
        }

        //PRINT2 専用　罫線出力 文字位置微調整可能 色選択できる
        public void prnL3geBoxfx_dash(float x1, float y1, float x2, float y2, float fx, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {
            try
            {

                var x0 = (int)pBs.x0;
                var y0 = (int)pBs.y0;
                var xx1 = (int)pBs.xx;
                var yy1 = (int)pBs.yy;

                pe.DashStyle = DashStyle.Dash;

                if (x1 == x2)
                {
                    //縦線
                    g.DrawLine(pe, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y2 + 1) + yy1 / 10);
                }
                else if (y1 == y2)
                {
                    //横線
                    g.DrawLine(pe, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10, x0 + xx1 * (x2 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10);
                }
                else
                {
                    g.DrawRectangle(pe, x0 + xx1 * (x1 + 1 + fx) * 1.06f, y0 + yy1 * (y1 + 1) + yy1 / 10, xx1 * (x2 - x1) * 1.06f, yy1 * (y2 - y1));
                }


            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Draws a framed title box with a shadow: a black fill offset half a column right and 0.2
        /// lines down, then a white fill and a 0.8-wide black outline at the box position. Each is
        /// 5 columns wider and 1.2 lines taller than the given span.
        /// </summary>
        public void prnL3geBoxForTitle(float x1, float y1, float x2, float y2, Graphics g, Font f, PRNBASICSETTING pBs)
        {
            try
            {

                var x0 = (int)pBs.x0;
                var y0 = (int)pBs.y0;
                var xx1 = (int)pBs.xx;
                var yy1 = (int)pBs.yy;

                g.FillRectangle(Brushes.Black, x0 + xx1 * (x1 - 0.5f), y0 + yy1 * (y1 - 0.3f) + yy1 / 10, xx1 * (x2 - x1 + 5), yy1 * (y2 - y1 + 1.2f));
                g.FillRectangle(Brushes.White, x0 + xx1 * (x1 - 1), y0 + yy1 * (y1 - 0.5f) + yy1 / 10, xx1 * (x2 - x1 + 5), yy1 * (y2 - y1 + 1.2f));
                g.DrawRectangle(new Pen(System.Drawing.Brushes.Black, 0.8f), x0 + xx1 * (x1 - 1), y0 + yy1 * (y1 - 0.5f) + yy1 / 10, xx1 * (x2 - x1 + 5), yy1 * (y2 - y1 + 1.2f));
            }
            catch (Exception)
            {

            }
        }



        //幼稚園とか卒園台帳書くために追加
        public void prnL3geRoundBox(float x1, float y1, float x2, float y2, float roundSize, float borderSize, Graphics g, Pen p, PRNBASICSETTING pBs)
        {

            try
            {
                var x0 = (int)pBs.x0;
                var y0 = (int)pBs.y0;
                var xx1 = (int)pBs.xx;
                var yy1 = (int)pBs.yy;

                float roundX = roundSize * xx1;

                RectangleF rec = new RectangleF(
                    new PointF(x0 + xx1 * (x1 + 1), y0 + yy1 * y1 + yy1 / 10),
                    new SizeF(xx1 * (x2 - x1), yy1 * (y2 - y1)));

                using (GraphicsPath gp = new GraphicsPath())
                {
                    // 右上
                    gp.StartFigure();
                    gp.AddArc(rec.Right - roundX, rec.Top, roundX, roundX, 270, 90);
                    // 右下
                    gp.AddArc(rec.Right - roundX, rec.Bottom - roundX, roundX, roundX, 0, 90);
                    // 左下
                    gp.AddArc(rec.Left, rec.Bottom - roundX, roundX, roundX, 90, 90);
                    // 左上
                    gp.AddArc(rec.Left, rec.Top, roundX, roundX, 180, 90);
                    gp.CloseFigure();
                    g.DrawPath(p, gp);
                }
            }
            catch (Exception)
            {

            }
        }

        //PRINT2 専用　罫線出力 色選択できる
        public void prnL3ge(float x1, float y1, float x2, float y2, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {//文字間隔など調整したもの

            try
            {

                int x0 = (int)pBs.x0;
                int y0 = (int)pBs.y0;
                int xx1 = (int)pBs.xx;
                int yy1 = (int)pBs.yy;

                g.DrawLine(pe, x0 + xx1 * (x1 + 1), y0 + yy1 * y1 + yy1 / 10, x0 + xx1 * (x2 + 1), y0 + yy1 * y2 + yy1 / 10);

            }
            catch (Exception)
            {

            }
        }

        //PRINT2 専用　罫線出力 マトリックス 色選択できる
        public void prnL3geMatrix(float[] x1, float py, float py2, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {
            if (x1.Length != 0)
            {
                float ue = x1[0];
                float sita = ue;
                bool flg = true;
                foreach (var a1 in x1)
                {
                    if (flg)
                    {
                        ue = a1;
                        flg = false;
                    }
                    sita = a1;
                    prnL3ge(a1, py, a1, py2, g, f, pe, pBs);
                }
                if (!flg)
                {
                    prnL3ge(ue, py, sita, py, g, f, pe, pBs);
                    prnL3ge(ue, py2, sita, py2, g, f, pe, pBs);
                }
            }

        }

        /// <summary>
        /// Matrix one line tall, from py to py + 1.
        /// </summary>
        public void prnL3geMatrix(float[] x1, float py, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {
            prnL3geMatrix(x1, py, py + 1, g, f, pe, pBs);
        }

        /// <summary>
        /// Vertical rules only, without the top and bottom lines.
        /// </summary>
        public void prnL3geMatrix2(float[] x1, float py, float py2, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {
            if (x1.Length != 0)
            {
                float ue = x1[0];

                bool flg = true;
                foreach (var a1 in x1)
                {
                    if (flg)
                    {
                        flg = false;
                    }
                    prnL3ge(a1, py, a1, py2, g, f, pe, pBs);
                }
            }
        }

        //PRINT2 専用　罫線出力 2重線用 色選択できる
        public void prnL3geMatrixAddDouble(float x1, float x2, float py, Graphics g, Font f, Pen pe, PRNBASICSETTING pBs)
        {
            prnL3ge(x1, py + 0.1f, x2, py + 0.1f, g, f, pe, pBs);//1下げて2重線
        }

        //PRINT2 専用　罫線出力 得点入力用
        public void PrnL3SFg(float x1, float y1, float x2, float y2, PrintPageEventArgs e, Graphics g, Font f, Pen pe)
        {
            StringFormat format = null;
            SizeF sz = g.MeasureString("あ", f, 1000, format);
            float xx1 = (float)((float)sz.Width * 0.733 * 0.5);
            float yy1 = (float)((float)sz.Height * 1.07);
            g.DrawLine(pe, (float)(e.MarginBounds.X + xx1 * (x1 + 4 + 1)), (float)(e.MarginBounds.Y + (int)(yy1 * (y1 + 0.51))), (float)(e.MarginBounds.X + xx1 * (x2 + 4 + 1)), (float)(e.MarginBounds.Y + (int)(yy1 * (y2 + 0.51))));
        }

        // Print2 1行分の高さを考慮
        public float prnStringHeight(Graphics g, Font f)
        {
            float buffRet = 0;
            using (var format = new StringFormat())
            {
                var sz = g.MeasureString("あ", f, 1000, format);
                buffRet = sz.Height;
            }
            return (buffRet);
        }
        /// <summary>
        /// Shift_JIS byte count, 2 for a full-width and 1 for a half-width character. If the
        /// encoding cannot be obtained the exception is swallowed and 0 is returned, and the
        /// per-character helpers then stop advancing.
        /// </summary>
        private int lenB(string c)
        {
            int F_lenb = 0;
            try
            {
                F_lenb = Encoding.GetEncoding("Shift_JIS").GetByteCount(c);
            }
            catch (Exception)
            {
            }
            return F_lenb;
        }

        /// <summary>
        /// Returns pName when it names an installed printer, otherwise the printer a new
        /// PageSettings reports as default; an empty name also falls back.
        /// </summary>
        public string prnGetEnabledPrinter(string pName)
        {
            string buffRet = pName;
            if (prnGetEnabledPrinterCheck(pName) == false)
            {
                var pSetting = new PageSettings();
                buffRet = pSetting.PrinterSettings.PrinterName;
            }
            return (buffRet);
        }

        /// <summary>
        /// Exact, case-sensitive comparison against each installed printer name; an empty name
        /// never matches.
        /// </summary>
        public bool prnGetEnabledPrinterCheck(string pName)
        {
            bool buffRet = false;
            if (pName.Length > 0)
            {
                foreach (string prn in PrinterSettings.InstalledPrinters)
                {
                    if (prn.Equals(pName) == true)
                    {
                        buffRet = true;
                        break;
                    }
                }
            }
            return (buffRet);
        }

        /// <summary>
        /// Opens the document defaults dialog of printer pName through the shell. The result is
        /// true whenever the call returns without an exception; the native return value is not
        /// examined.
        /// </summary>
        public bool prnPropertyDialog(IntPtr hWnd, string pName)
        {
            bool buffret = false;
            try
            {
                SHInvokePrinterCommand(hWnd, PRINTACTION_DOCUMENTDEFAULTS, pName, "", 1);
                buffret = true;
            }
            catch (Exception)
            {
            }
            return (buffret);
        }

        [DllImport("shell32.dll", EntryPoint ="SHInvokePrinterCommand")]
        private static extern IntPtr SHInvokePrinterCommand(IntPtr hWnd, int uAction, string lpBuf1, string lpBuf2, int fMOdel);


        #region prn3BL_SZ以下
        //----------PRN3BL_SZ以下----------

        //X,Y 開始座標
        //XMode ０－1
        public void Prn3BL_SZ_HIRAKAKU(float X, float Y, string Mode, PRNBASICSETTING pBS, int XMode, Pen P, Graphics g)
        {
            float xx1 = 0;
            float yy1 = 0;
            float xx2 = 0;
            float yy2 = 0;
            float xx3 = 0;
            float yy3 = 0;
            float xx4 = 0;
            float yy4 = 0;
            xx1 = pBS.x0 + X * pBS.xx + pBS.xx / 4;
            xx2 = pBS.x0 + (X + 4) * pBS.xx - pBS.xx / 4;
            if (XMode == 0)
            {
                yy1 = pBS.y0 + Y * pBS.yy - pBS.yy / 8 + pBS.yy / 4;
                yy2 = pBS.y0 + (Y + 1) * pBS.yy - pBS.yy / 8;
            }
            else
            {
                yy1 = pBS.y0 + Y * pBS.yy + pBS.yy * 0.5f - pBS.yy / 8 + pBS.yy / 4;
                yy2 = pBS.y0 + (Y + 1) * pBS.yy + pBS.yy * 0.5f - pBS.yy / 8;
            }
            g.DrawRectangle(P, xx1, yy1, xx2 - xx1, yy2 - yy1);
            xx3 = xx1 + (xx2 - xx1) / 6;
            xx4 = xx2 - (xx2 - xx1) / 6;
            yy3 = yy1 + (yy2 - yy1) / 4;
            yy4 = yy2 - (yy2 - yy1) / 4;
            g.DrawRectangle(P, xx3, yy3, xx4 - xx3, yy4 - yy3);
        }

        //X,Y 開始座標
        //XMode ０－1
        public void Prn3BL_SZ_mini(float X, float Y, string Str1, string Str2, int XMode, Graphics g,
            Font f, Brush Br, PRNBASICSETTING pBS2)
        {

            try
            {
                var x0 = pBS2.x0;
                var y0 = pBS2.y0;
                var xx1 = pBS2.xx;
                var yy1 = pBS2.yy;
                float yy = 0;
                if (XMode == 0)
                {
                    yy = y0 + yy1 * Y - yy1 / 8;
                }
                else
                {
                    yy = y0 + yy1 * Y + yy1 * 0.5f - yy1 / 8;
                }

                if (Str2.Length > 0)
                {
                    g.DrawString(Str1 + "," + Str2, f, Br, x0 + xx1 * X, yy);
                }
                else
                {
                    g.DrawString(Str1, f, Br, x0 + xx1 * X, yy);
                }
            }
            catch (Exception)
            {
            }

        }

        //X,Y 開始座標
        //XMode ０－1
        public void Prn3BL_SZ_mini2(float X, float Y, string Str1, int XMode, Graphics g, Font f, Brush Br, PRNBASICSETTING pBS2)
        {

            try
            {
                var x0 = pBS2.x0;
                var y0 = pBS2.y0;
                var xx1 = pBS2.xx;
                var yy1 = pBS2.yy;
                float yy = 0;
                if (XMode == 0)
                {
                    yy = y0 + yy1 * Y - yy1 / 8;
                }
                else
                {
                    yy = y0 + yy1 * Y + yy1 * 0.5f - yy1 / 8;
                }

                g.DrawString(Str1, f, Br, x0 + xx1 * X, yy);
            }
            catch (Exception)
            {
            }

        }

        //3BL_SZ　　四角出力
        //X1,Y1,X2,Y2 開始座標は左上　終了座標　右下
        public void Prn3BL_SZ_RectAngle(float X1, float Y1, float X2, float Y2, Graphics g, Pen P, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;
                int lenD = (int)(xx1 * 2);
                int x1i = (int)(x0 + xx1 * X1);
                int x2i = (int)(x0 + xx1 * (X2 + 0.5f));
                int y1i = (int)(y0 + yy1 * (Y1 - 0.05f));
                int y2i = (int)(y0 + yy1 * (Y2 + 1.3f));

                P.DashStyle = DashStyle.Solid;
                g.DrawArc(P, x1i, y1i, lenD, lenD, 180, 90);
                g.DrawLine(P, x1i + lenD / 2, y1i, x2i - lenD / 2, y1i);
                g.DrawArc(P, x2i - lenD, y1i, lenD, lenD, 270, 90);
                g.DrawLine(P, x2i, y1i + lenD / 2, x2i, y2i - lenD / 2);
                g.DrawArc(P, x2i - lenD, y2i - lenD, lenD, lenD, 0, 90);
                g.DrawLine(P, x1i + lenD / 2, y2i, x2i - lenD / 2, y2i);
                g.DrawArc(P, x1i, y2i - lenD, lenD, lenD, 90, 90);
                g.DrawLine(P, x1i, y1i + lenD / 2, x1i, y2i - lenD / 2);

                P.Dispose();
            }
            catch (Exception)
            {
            }
        }

        //X　，Y 開始座標
        //XMode ０－1
        public void Prn3BL_SZ_L3(float X, float Y, int XMode, PRNBASICSETTING pBS, Brush Br, Font f, Graphics g)
        {
            float x1 = 0;
            float y1 = 0;
            int j = 0;
            try
            {
                x1 = pBS.x0 + (X + j + 1) * pBS.xx + pBS.xx / 4 * 1;
                y1 = pBS.y0 + (Y + 0.5f) * pBS.yy;

                if (XMode != 0)
                {
                    y1 = y1 + (pBS.yy * 0.5f);
                }

                g.DrawString("～", f, Br, x1, y1);
            }
            catch (Exception)
            {
            }
        }

        //3BL_SZ　　縦線　出力
        //X　，Y 開始座標
        //XMode ０－1
        public void Prn3BL_SZ_L1(float X, float Y, int XMode, PRNBASICSETTING pBS, Pen P, Graphics g)
        {
            float x1 = 0;
            float x2 = 0;
            float y1 = 0;
            float y2 = 0;
            try
            {
                x1 = pBS.x0 + (X + 1) * pBS.xx;
                x2 = x1 + 0;
                y1 = pBS.y0 + Y * pBS.yy + pBS.yy * 0.3f;
                y2 = pBS.y0 + Y * pBS.yy;
                if (XMode != 0)
                {
                    y1 = y1 + (pBS.yy * 0.5f);
                    y2 = y2 + (pBS.yy * 0.5f);
                }
                g.DrawLine(P, x1, y1, x2, y2);
            }
            catch (Exception)
            {
            }
        }

        //X　，Y 開始座標
        //XMode ０－1
        public void Prn3BL_SZ_L2(float X, float Y, int XMode, PRNBASICSETTING pBS, Pen P, Graphics g)
        {
            float x1 = 0;
            float x2 = 0;
            float y1 = 0;
            float y2 = 0;
            var x3 = 0f;
            var x4 = 0f;
            var y3 = 0f;
            try
            {
                x1 = pBS.x0 + (X + 1) * pBS.xx;
                x2 = x1 + 0;

                x3 = x1 - pBS.xx;
                x4 = x1 + pBS.xx;

                y1 = pBS.y0 + Y * pBS.yy + pBS.yy * 0.3f;
                y2 = pBS.y0 + (Y + 1) * pBS.yy + pBS.yy * 0.2f;

                y3 = y2 - pBS.yy * 0.5f;

                if (XMode != 0)
                {
                    y1 = y1 + (pBS.yy * 0.5f);
                    y2 = y2 + (pBS.yy * 0.5f);
                    y3 = y3 + (pBS.yy * 0.5f);
                }

                g.DrawLine(P, x1, y1, x2, y2);

                g.DrawLine(P, x2, y2, x3, y3);
                g.DrawLine(P, x2, y2, x4, y3);
            }
            catch (Exception)
            {
            }
        }

        //PRINT2 文字出力 文字サイズ全指定
        //g =e.Graphics
        //f =print用フォント
        public PRNBASICSETTING PrnBasicSettingInitialize3(Graphics g, Font f)
        {
            PRNBASICSETTING prnBasicSettingInitialize3;

            StringFormat format = null;
            SizeF sz = g.MeasureString("あ", f, 1000, format);
            float xx1 = (float)((float)sz.Width * 0.73 * 0.5);
            float yy1 = (float)((float)sz.Height * 1.065);

            prnBasicSettingInitialize3.x0 = 0;
            prnBasicSettingInitialize3.y0 = 0;
            prnBasicSettingInitialize3.xx = xx1;
            prnBasicSettingInitialize3.yy = yy1;

            return (prnBasicSettingInitialize3);
        }

        //PRINT2 文字出力 文字サイズ一行幅を重視
        public PRNBASICSETTING PrnBasicSettingInitialize2(PRNBASICSETTING initpBS, Graphics g, Font f)
        {
            PRNBASICSETTING prnBasicSettingInitialize2 = initpBS;

            StringFormat format = null;
            SizeF sz = g.MeasureString("あ", f, 1000, format);
            float xx1 = (float)((float)sz.Width * 0.73 * 0.5);

            prnBasicSettingInitialize2.xx = xx1;

            return (prnBasicSettingInitialize2);
        }

        /// <summary>
        /// Like Prn2ge but drops the text by an eighth plus a half of a line; grid values are used
        /// without truncation.
        /// </summary>
        public void Prn2geX(float X, float Y, string Str, Graphics g, Font f, Brush Br, PRNBASICSETTING pBS)
        {
            try
            {

                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;

                //PRINT2 文字出力 文字サイズ一行幅を重視 印刷開始位置下げたいときはこちらで修正
                g.DrawString(Str, f, Br, x0 + xx1 * X, y0 + yy1 * Y + yy1 / 8 + yy1 / 2);

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Draws at the grid point dropped by a sixth of a line; unlike most helpers here,
        /// exceptions reach the caller.
        /// </summary>
        public void Prn2ge(float X, float Y, string Str, Graphics g, Font f, Brush Br, PRNBASICSETTING pBS)
        {
            var x0 = pBS.x0;
            var y0 = pBS.y0;
            var xx1 = pBS.xx;
            var yy1 = pBS.yy;

            g.DrawString(Str, f, Br, x0 + xx1 * X, y0 + yy1 * Y + yy1 / 6);
        }

        /// <summary>
        /// Dashed line with the one-column shift but no vertical drop; the dash style stays set on
        /// the caller's pen.
        /// </summary>
        public void PrnL3g_7(float X1, float Y1, float X2, float Y2, Graphics g, Pen Pe, PRNBASICSETTING pBS)
        {
            var x0 = pBS.x0;
            var y0 = pBS.y0;
            var xx1 = pBS.xx;
            var yy1 = pBS.yy;

            Pe.DashStyle = DashStyle.Dash;
            g.DrawLine(Pe, x0 + xx1 * (X1 + 1), y0 + yy1 * Y1, x0 + xx1 * (X2 + 1), y0 + yy1 * Y2);
        }

        /// <summary>
        /// Measures f on every call with factors 0.75 and 1.05, slightly larger than the
        /// PRNBASICSETTING grid, and draws from the margin corner dropped by an eighth of a line.
        /// </summary>
        public void Prn2g(float X, float Y, string Str, PrintPageEventArgs e, Graphics g, Font f, Brush Br)
        {
            try
            {
                StringFormat format = null;
                SizeF sz = g.MeasureString("あ", f, 1000, format);

                var xx1 = (float)((float)sz.Width * 0.75 * 0.5);
                var yy1 = (float)((float)sz.Height * 1.05);

                g.DrawString(Str, f, Br, e.MarginBounds.X + xx1 * X, e.MarginBounds.Y + yy1 * Y + yy1 / 8);
            }
            catch (Exception)
            {
            }
        }

        //PRINT2 罫線出力　黒のみ設定
        //X1,Y1 罫線を出力する開始座標
        //X2,Y2 罫線を出力する終了座標
        public void PrnL3gBox(float X1, float Y1, float X2, float Y2, PrintPageEventArgs e, Graphics g, Font f, Brush Br)
        {
            try
            {
                StringFormat format = null;
                SizeF sz = g.MeasureString("あ", f, 1000, format);

                float xx1 = (float)((float)sz.Width * 0.75 * 0.5);
                float yy1 = (float)((float)sz.Height * 1.05);

                //Print2 罫線出力　黒のみ
                g.FillRectangle(Br, e.MarginBounds.X + xx1 * (X1 + 1), e.MarginBounds.Y + yy1 * Y1, xx1 * (X2 - X1), yy1 * (Y2 - Y1));

            }
            catch (Exception)
            {

            }
        }

        //PRINT2 専用　罫線出力 黒のみ
        //X1,Y1 罫線を出力する開始座標
        //X2,Y2 罫線を出力する終了座標
        public void PrnL3g(float X1, float Y1, float X2, float Y2, PrintPageEventArgs e, Graphics g, Font f, Pen Pe)
        {
            try
            {
                StringFormat format = null;
                SizeF sz = g.MeasureString("あ", f, 1000, format);
                float xx1 = (float)((float)sz.Width * 0.75 * 0.5);
                float yy1 = (float)((float)sz.Height * 1.05);

                g.DrawLine(Pe, e.MarginBounds.X + xx1 * (X1 + 1), e.MarginBounds.Y + yy1 * Y1, e.MarginBounds.X + xx1 * (X2 + 1), e.MarginBounds.Y + yy1 * Y2);

            }
            catch (Exception)
            {
            }
        }

        //PRINT2 専用　矩形出力
        public void PrnL3gBox_8B(float X1, float Y1, float X2, float Y2, int cr, int cg, int cb, Graphics g, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;

                Brush P = new SolidBrush(PrnL3gBox_8_Color(cr, cg, cb));
                g.FillRectangle(P, x0 + xx1 * (X1 + 1), y0 + yy1 * Y1, xx1 * (X2 - X1), yy1 * (Y2 - Y1));
            }
            catch (Exception)
            {

            }
        }

        private Color PrnL3gBox_8_Color(int cr, int cg, int cb)
        {

            return Color.FromArgb(255, cr, cg, cb);
        }

        //PRINT2 専用　矩形出力 生年月日等ボックス囲い用
        //X1,Y1 罫線を出力する開始座標
        //X2,Y2 罫線を出力する終了座標
        //cr 色設定R
        //cg 色設定G
        //cb 色設定B
        public void PrnL3gBox_8(float X1, float Y1, float X2, float Y2, int cr, int cg, int cb, int TksWaku, int TksColorR, int TksColorG, int TksColorB, int NameStrSize, int PageKind, int duplicateCount, Graphics g, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;

                Color TksW = Color.FromArgb(255, TksColorR, TksColorG, TksColorB);

                SolidBrush Tks1B = new SolidBrush(TksW);
                var Tks2B = new HatchBrush(HatchStyle.WideUpwardDiagonal, TksW, Color.White);
                var Tks3B = new HatchBrush(HatchStyle.OutlinedDiamond, TksW, Color.White);

                SolidBrush Frm = new SolidBrush(PrnL3gBox_8_Color(cr, cg, cb));
                SolidBrush TksFull = new SolidBrush(Color.White);
                switch (TksWaku)
                {
                    case 2:
                        g.FillRectangle(Tks1B, x0 + xx1 * (X1 + 1), y0 + yy1 * Y1, xx1 * (X2 - X1), yy1 * (Y2 - Y1));
                        break;
                    case 3:
                        g.FillRectangle(Tks2B, x0 + xx1 * (X1 + 1), y0 + yy1 * Y1, xx1 * (X2 - X1), yy1 * (Y2 - Y1));
                        break;
                    case 4:
                        g.FillRectangle(Tks3B, x0 + xx1 * (X1 + 1), y0 + yy1 * Y1, xx1 * (X2 - X1), yy1 * (Y2 - Y1));
                        break;
                }

                switch (TksWaku)
                {
                    case 2:
                    case 3:
                    case 4:
                        if ((PageKind == 1) & (duplicateCount == 0))
                        {
                            // With X1 = 0 and NameStrSize = 10 the second area starts 3.4 columns
                            // in and spans 25 columns, and the third starts at 31.5 columns and
                            // spans 62.9.
                            g.FillRectangle(TksFull, x0 + xx1 * (X1 + 2.4f), y0 + yy1 * (Y1 + 5.9f), xx1 * (X2 - X1), yy1 * 27.8f);//月
                            g.FillRectangle(TksFull, x0 + xx1 * (X1 + 1 + 2.4f), y0 + yy1 * (Y1 + 0.9f), xx1 * (36 - NameStrSize - (X1 + 1)), yy1 * 5.9f);
                            g.FillRectangle(TksFull, x0 + xx1 * (39.1f - NameStrSize + 2.4f), y0 + yy1 * (Y1 + 0.85f), xx1 * (92 - (39.1f - NameStrSize)), yy1 * 5.8f);

                            g.FillRectangle(Frm, x0 + xx1 * (X1 + 2.4f), y0 + yy1 * (Y1 + 5.9f), xx1 * (X2 - X1), yy1 * 27.8f);//月
                            g.FillRectangle(Frm, x0 + xx1 * (X1 + 1 + 2.4f), y0 + yy1 * (Y1 + 0.9f), xx1 * (36 - NameStrSize - (X1 + 1)), yy1 * 5.9f);
                            g.FillRectangle(Frm, x0 + xx1 * (39.1f - NameStrSize + 2.4f), y0 + yy1 * (Y1 + 0.85f), xx1 * (92 - (39.1f - NameStrSize)), yy1 * 5.8f);
                        }
                        else
                        {
                            g.FillRectangle(TksFull, x0 + xx1 * (X1 + 2.4f), y0 + yy1 * (Y1 + 5.9f), xx1 * (X2 - X1), yy1 * 27.8f);//月
                            g.FillRectangle(TksFull, x0 + xx1 * (X1 + 1 + 2.4f), y0 + yy1 * (Y1 + 0.9f), xx1 * (36 - NameStrSize - (X1 + 1)), yy1 * 5.9f);
                            g.FillRectangle(TksFull, x0 + xx1 * (39.1f - NameStrSize + 2.4f), y0 + yy1 * (Y1 + 0.85f), xx1 * (92 - (39.1f - NameStrSize)), yy1 * 5.8f);
                        }
                        break;
                }
                Tks1B.Dispose();
                Tks2B.Dispose();
                Tks3B.Dispose();
                Frm.Dispose();
                TksFull.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thin bar 0.3 lines tall, 0.6 lines below line Y1, spanning X2 - X1 columns from 0.2
        /// columns past X1.
        /// </summary>
        public void PrnL3gBox_9A(float X1, float Y1, float X2, float Y2, Graphics g, Brush Br, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;

                g.FillRectangle(Br, x0 + xx1 * (X1 + 0.2f), y0 + yy1 * (Y1 + 0.6f), xx1 * (X2 - X1), yy1 * 0.3f);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fixed column one column wide and 22 lines tall at grid point (X1, Y1) without any
        /// offset.
        /// </summary>
        public void PrnL3gBox_9B(float X1, float Y1, Graphics g, Brush Br, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;

                g.FillRectangle(Br, x0 + xx1 * (X1), y0 + yy1 * (Y1), xx1 * 1.0f, yy1 * (22.0f));


            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same rectangle as PrnL3gBox_9B.
        /// </summary>
        public void PrnL3gBox_9C(float X1, float Y1, Graphics g, Brush Br, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;

                g.FillRectangle(Br, x0 + xx1 * X1, y0 + yy1 * Y1, xx1 * 1.0f, yy1 * 22f);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fills the span widened by 0.4 columns and shortened by 0.1 lines, starting 0.2 columns
        /// right and 0.1 lines down.
        /// </summary>
        public void PrnL3gBox_9D(float X1, float Y1, float X2, float Y2, Graphics g, Brush Br, PRNBASICSETTING pBS)
        {

            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;

                g.FillRectangle(Br, x0 + xx1 * (X1 + 0.2f), y0 + yy1 * (Y1 + 0.1f), xx1 * (X2 - X1 + 0.4f), yy1 * (Y2 - Y1 - 0.1f));

            }
            catch (Exception)
            {

            }
        }

        //幼稚園とか卒園台帳書くために追加

        public void PrnL3gBox_SZ_RectAngle2(float X1, float Y1, float X2, float Y2, Graphics g, Pen P, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;


                int lenD = (int)(xx1 * 2);
                int x1i = (int)(x0 + xx1 * X1);
                int x2i = (int)(x0 + xx1 * X2);
                int y1i = (int)(y0 + yy1 * Y1);
                int y2i = (int)(y0 + yy1 * Y2);

                GraphicsPath gp = new GraphicsPath();
                gp.StartFigure();
                gp.AddArc(new Rectangle(x1i, y1i, lenD, lenD), 180, 90);
                gp.AddLine(x1i + lenD, y1i, x2i - lenD, y1i);
                gp.AddArc(new Rectangle(x2i - lenD, y1i, lenD, lenD), -90, 90);
                gp.AddLine(x2i, y1i + lenD, x2i, y2i - lenD);
                gp.AddArc(new Rectangle(x2i - lenD, y2i - lenD, lenD, lenD), 0, 90);
                gp.AddLine(x2i - lenD, y2i, x1i + lenD, y2i);
                gp.AddArc(new Rectangle(x1i, y2i - lenD, lenD, lenD), 90, 90);
                gp.CloseFigure();
                g.DrawPath(P, gp);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Same path as PrnL3gBox_SZ_RectAngle2.
        /// </summary>
        public void PrnL3gBox_SZ_RectAngle3(float X1, float Y1, float X2, float Y2, Graphics g, Pen P, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;


                int lenD = (int)(xx1 * 2);
                int x1i = (int)(x0 + xx1 * X1);
                int x2i = (int)(x0 + xx1 * X2);
                int y1i = (int)(y0 + yy1 * Y1);
                int y2i = (int)(y0 + yy1 * Y2);

                GraphicsPath gp = new GraphicsPath();
                gp.StartFigure();
                gp.AddArc(new Rectangle(x1i, y1i, lenD, lenD), 180, 90);
                gp.AddLine(x1i + lenD, y1i, x2i - lenD, y1i);
                gp.AddArc(new Rectangle(x2i - lenD, y1i, lenD, lenD), -90, 90);
                gp.AddLine(x2i, y1i + lenD, x2i, y2i - lenD);
                gp.AddArc(new Rectangle(x2i - lenD, y2i - lenD, lenD, lenD), 0, 90);
                gp.AddLine(x2i - lenD, y2i, x1i + lenD, y2i);
                gp.AddArc(new Rectangle(x1i, y2i - lenD, lenD, lenD), 90, 90);
                gp.CloseFigure();
                g.DrawPath(P, gp);
            }
            catch (Exception)
            {
            }
        }


        //絶対指定で線を引く関数
        public void PrnL4g(float X1, float Y1, float X2, float Y2, Color cRGB, Graphics g, PRNBASICSETTING pBS)
        {
            try
            {
                var x0 = pBS.x0;
                var y0 = pBS.y0;
                var xx1 = pBS.xx;
                var yy1 = pBS.yy;
                var P2 = new Pen(cRGB) {Width = 0.1f};

                g.DrawLine(P2, x0 + xx1 * (X1 + 1), y0 + yy1 * (Y1 + 1), x0 + xx1 * (X2 + 1), y0 + yy1 * (Y2 + 1));

            }
            catch (Exception)
            {
            }
        }
        #endregion
        #endregion

        #region "StringLib"
        /// <summary>
        /// Splits one line into at most maxColumn fields. Commas, tabs and '=' end a field only
        /// outside double quotes, and each quote mark toggles quoting and is dropped. The last
        /// character also ends the current field. Returns null when no field was found, as for an
        /// empty line; an exception, such as more fields than maxColumn, stops the split and keeps
        /// the fields found so far.
        /// </summary>
        private string[] strSplitCSV(string s, int maxColumn)
        {
            StringBuilder[] Columns = new StringBuilder[maxColumn];
            int quoteFlag = 0;//クォートフラグ
            int elements = 0;//列数カウント
            StringBuilder txt1 = new StringBuilder();
            txt1.Length = 0;
            s = s.Replace("\r", "").Replace("\n", "");
            try
            {
                string buff;
                for (int i = 0; i < s.Length; i++)
                {
                    buff = s.Substring(i, 1);
                    if (buff.Equals("\""))
                    {
                        //クォートが出てきたらフラグ切替
                        if (quoteFlag == 0)
                            quoteFlag = 1;
                        else
                            quoteFlag = 0;
                    }
                    // For "1","ab" the first comma closes 1 and the final quote, as the last
                    // character, closes ab. A trailing separator adds no empty field, so "a,"
                    // gives one field, while "a,,b" gives a, an empty field and b.
                    if (buff.Equals(",") || buff.Equals("\t") || buff.Equals("=") || i == s.Length - 1)
                    {
                        //カンマ,タブ,=が出てきたら次の列へ
                        if (quoteFlag == 0)
                        {
                            if (i == s.Length - 1 && !buff.Equals(",") && !buff.Equals("\t") && !buff.Equals("=") && !buff.Equals("\""))
                            {
                                txt1.Append(buff);
                            }
                            Columns[elements] = new StringBuilder();
                            Columns[elements].Length = 0;
                            Columns[elements].Append(txt1.ToString());
                            txt1.Length = 0;
                            elements++;
                        }
                        else
                            txt1.Append(buff);
                    }
                    else if (!buff.Equals("\""))
                    {
                        txt1.Append(buff);
                        //クォートじゃない時
                    }
                }


                // Keeps text still open at the end, as when a quote is never closed: "ab becomes
                // the field ab.
                if (txt1.ToString().Length > 0)
                {
                    Columns[elements] = new StringBuilder();
                    Columns[elements].Length = 0;
                    Columns[elements].Append(txt1.ToString());
                    elements++;
                }
            }
            catch (Exception)
            {

            }
            if (elements > 0)
            {
                string[] StrRet = new string[elements];
                for (int i = 0; i < elements; i++)
                {
                    StrRet[i] = Columns[i].ToString();
                }
                return StrRet;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Parses after getNumStr filtering, so "1,234" gives 1234 and text without digits gives 0.
        /// Text that fails Int32 parsing but contains a dot is parsed as a double and floored:
        /// "12.5" gives 12 and "-3.5" gives -4. A value out of int range without a dot, or one with
        /// several dots, gives 0.
        /// </summary>
        private int intValue(object s)
        {
            int buffRet = 0;
            string buff = getNumStr(s);
            if (buff.Length > 0)
            {
                int num;
                if (Int32.TryParse(buff, out num))
                {
                    buffRet = num;
                }
                else
                {
                    if (buff.Contains("."))
                    {
                        try {
                            buffRet = (int)Math.Floor((double.Parse(buff + "0")));
                        }
                        catch {
                        }
                    }

                }
            }
            return buffRet;
        }

        /// <summary>
        /// Same filtering as intValue without rounding: "12.5" gives 12.5, and text with several
        /// dots fails both parses and gives 0.
        /// </summary>
        private float floatValue(object s)
        {
            float buffRet = 0;
            string buff = getNumStr(s);
            if (buff.Length > 0)
            {
                float num;
                if (Single.TryParse(buff, out num))
                {
                    buffRet = num;
                }
                else
                {
                    if (buff.Contains("."))
                    {
                        try {
                            buffRet = float.Parse(buff + "0");
                        }
                        catch {
                        }
                    }
                }
            }
            return buffRet;
        }

        /// <summary>
        /// Keeps ASCII digits and every dot, plus a minus sign only as the first character of the
        /// trimmed text: " -1,200.5 " gives "-1200.5" and "a-5" gives "5". Full-width digits are
        /// dropped.
        /// </summary>
        private string getNumStr(object s)
        {
            bool a1 = true;
            string buff = "";
            string s1 = srTrim(s);
            for (int i = 0; i < s1.Length; i++)
            {
                char c = s1[i];
                if (c.CompareTo('0') >= 0 && c.CompareTo('9') <= 0)
                {
                    buff += c.ToString();
                }
                else
                {
                    if (c.CompareTo('.') == 0)
                    {
                        buff += c.ToString();
                    }
                    else
                    {
                        if (c.CompareTo('-') == 0 & a1)
                        {
                            buff += c.ToString();
                        }
                    }
                }
                a1 = false;
            }

            return buff;
        }

        /// <summary>
        /// Digits only, dropping signs, dots and hyphens, so "999-9999" gives "9999999".
        /// </summary>
        private string getNumStr2(object s)
        {
            string buff = "";
            string s1 = srTrim(s);
            for (int i = 0; i < s1.Length; i++)
            {
                char c = s1[i];
                if (c.CompareTo('0') >= 0 && c.CompareTo('9') <= 0)
                {
                    buff += c.ToString();
                }
            }

            return buff;
        }

        /// <summary>
        /// Null and DBNull give an empty string; the listed numeric types use ToString; anything
        /// else is cast to string, falling back to ToString when the cast throws. The result is
        /// trimmed.
        /// </summary>
        private string srTrim(object s)
        {
            string buffRet = "";
            if ((s != null && (s.GetType() != typeof(DBNull))))
            {
                if (s is int || s is short || s is ushort || s is long || s is Single || s is double)
                {
                    string buff = s.ToString();
                    if (buff.Length > 0)
                    {
                        buffRet = buff.Trim();
                    }
                }
                else
                {
                    try
                    {
                        string buff = (string)s;
                        if (buff.Length > 0)
                        {
                            buffRet = buff.Trim();
                        }
                    }
                    catch (Exception)
                    {
                        string buff = s.ToString();
                        if (buff.Length > 0)
                        {
                            buffRet = buff.Trim();
                        }
                    }
                }
            }
            return (buffRet);
        }

        /// <summary>
        /// Flag values named after the LCMapString options; strConv tells apart only the
        /// half-width, full-width and uppercase values.
        /// </summary>
        [Flags]
        private enum dwMapFlags : uint
        {
            NORM_IGNORECASE = 0x1,
            NORM_IGNORENONSPACE = 0x2,
            NORM_IGNORESYMBOLS = 0x4,
            LCMAP_LOWERCASE = 0x100,
            LCMAP_UPPERCASE = 0x200,
            LCMAP_SORTKEY = 0x400,
            LCMAP_BYTEREV = 0x800,
            SORT_STRINGSORT = 0x1000,
            NORM_IGNOREKANATYPE = 0x10000,
            NORM_IGNOREWIDTH = 0x20000,
            LCMAP_HIRAGANA = 0x100000,
            LCMAP_KATAKANA = 0x200000,
            LCMAP_HALFWIDTH = 0x400000,
            LCMAP_FULLWIDTH = 0x800000,
            LCMAP_LINGUISTIC_CASING = 0x1000000,
            LCMAP_SIMPLIFIED_CHINESE = 0x2000000,
            LCMAP_TRADITIONAL_CHINESE = 0x4000000,
        }

        [DllImport("Kernel32.dll")]
        private static extern int LCMapStringW(int Locale, uint dwMapFlags,
    [MarshalAs(UnmanagedType.LPWStr)]
    string lpSrcStr, // 変換文字列
    int cchSrc, // 文字ポインタ
    [MarshalAs(UnmanagedType.LPWStr)]
    string lpDestStr, // 変換後文字用文字列ポインタ
    int cchDest); // 文字列数

        /// <summary>
        /// Width or case mapping as LCMapStringW does it, through the VB StrConv (Japanese locale),
        /// which works under Mono too. Any exception yields an empty string.
        /// </summary>
        private static string strConv(string s, dwMapFlags flags)
        {
            string ret = "";
            try
            {
                // Any flag other than half-width, full-width or uppercase maps to Lowercase, so a
                // combined flag value also lowercases.
                ret = Microsoft.VisualBasic.Strings.StrConv(s, flags == dwMapFlags.LCMAP_HALFWIDTH ? Microsoft.VisualBasic.VbStrConv.Narrow : flags == dwMapFlags.LCMAP_FULLWIDTH ? Microsoft.VisualBasic.VbStrConv.Wide
                    : flags == dwMapFlags.LCMAP_UPPERCASE ? Microsoft.VisualBasic.VbStrConv.Uppercase : Microsoft.VisualBasic.VbStrConv.Lowercase, 0x411);
            }
            catch (Exception)
            {

            }
            return ret;
        }

        private string vbStrNarrow(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_HALFWIDTH);
        }
        private string vbStrWide(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_FULLWIDTH);
        }
        private string vbStrUpperCase(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_UPPERCASE);
        }

        private string vbStrLowerCase(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_LOWERCASE);
        }

        /// <summary>
        /// Narrows first, then upper-cases; if narrowing throws, the empty result passes through
        /// the second step unchanged.
        /// </summary>
        private string vbStrNarrowUpper(string s)
        {
            return (vbStrUpperCase(vbStrNarrow((s))));
        }

        /// <summary>
        /// Length of the longest line in UTF-16 code units, not of the whole string: "" gives 0 and
        /// "ab\ncde" gives 3. The draw methods use it as the character count of the longest line
        /// when fitting text.
        /// </summary>
        private int StringGetLength(string s)
        {
            int len = 0;
            foreach (var c in s.Split('\n'))
            {
                if (len < c.Length) len = c.Length;
            }
            return len;
        }
        #endregion
    }
}
