/*
 * Prints wholesale delivery slips in six layouts: it either draws pages through a shared print
 * document, or sends fixed-width text through pcpr over the printer, COM or TCP/IP. A caller
 * builds an ND record (header plus lines in d, counted by dSize), loads a SETTING with settingSet
 * or settingGet, and calls Print. WPS printer output in formats 1, 2, 5 and 6 is cut into six-line
 * chunks, which are buffered three to a sheet and printed by prnNormal2, so PrintFlush must follow
 * the last Print to release a partial sheet. Every other job goes into the prnBuf ring, which a
 * background worker drains into prnNormal or prnDirectOut. Both printing routes hold one static
 * lock and rebind the handlers and page counters of sxPd before each job.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace _500PRNMODULES
{
    public class _503_PrnWholeSaleInvoice
    {
        /// <summary>
        /// One pcpr instance serves the whole object: ComPortConversion fills the com part of each
        /// SETTING, and prnDirectOut reuses the same instance to preset the connection, queue text
        /// with toSendBytes and send it with SendStr.
        /// </summary>
        private _530_pcpr pcpr = new _530_pcpr();
        private _500_Prn pB = new _500_Prn();
        private _500_Prn pb = new _500_Prn();

        /// <summary>
        /// With this constructor InvoiceModeEnabled stays false, and every (※) suffix, reduced-rate
        /// note and 8%/10% breakdown line checks that flag, so none of them print for objects built
        /// this way.
        /// </summary>
        public _503_PrnWholeSaleInvoice(_900_VB6Modules _v6)
        {
            v6 = _v6;
        }

        /// <summary>
        /// kzdate is compared with nd.date through string CompareTo, so both must use the same
        /// zero-padded year/month/day text layout for the comparison to follow calendar order. An
        /// empty kzdate turns marking off, just as invoicemode false does.
        /// </summary>
        public _503_PrnWholeSaleInvoice(_900_VB6Modules _v6, string kzdate, bool invoicemode)
        {
            v6 = _v6;
            KZDATE = kzdate;
            InvoiceModeEnabled = invoicemode;
        }
        //--------------------------------------------------------------
        // クラスの初期化
        //--------------------------------------------------------------

        private _900_VB6Modules v6;
        /// <summary>
        /// Cutoff for tax marking. A slip whose date string sorts at or after this value gets (※)
        /// on lines with taxMode 1 or 3, but only when InvoiceModeEnabled is also true.
        /// </summary>
        private string KZDATE = "2019/10/01";
        /// <summary>
        /// Defaults to false. Each invoice-related check below tests this flag together with
        /// KZDATE, so turning it on changes item names, notes and totals in every layout.
        /// </summary>
        private bool InvoiceModeEnabled;


        /// <summary>
        /// Capacity of every ND.d array: ndInit, ndClone and ndCloneSubClear each allocate exactly
        /// this many lines, and ndClone copies all of them. Every printing path reads d[0] to
        /// d[dSize-1], so dSize must stay between 0 and this value.
        /// </summary>
        private int NDLINEMAX = 200;

        /// <summary>
        /// NOUHIN, HIKAKE and JYURYO are also the copy types Print assigns to chunks, and their
        /// values 0, 1 and 2 index the title and brush arrays in the batched handlers. JYURYOARI on
        /// an incoming slip tells Print to emit all three copies of each chunk.
        /// </summary>
        public enum NDTYPE
        {
            NOUHIN = 0,
            HIKAKE = 1,
            JYURYO = 2,
            JYURYOARI = 3,
            JYURYONASHI = 4
        }

        /// <summary>
        /// One slip held by value: a customer and staff header, lines in d with dSize counting the
        /// used ones, totals kept as display strings, and per-chunk fields that Print fills for
        /// each six-line piece. Assigning an ND copies the d array reference, not the lines, which
        /// is why ndClone builds a new array.
        /// </summary>
        public struct ND
        {
            public NDTYPE ndtype;
            public string code;
            public string date;
            public string haccyuDate;
            public string tks;
            public string tksName;
            public string tksNameSub;
            public string tksZipCode;
            public string tksAddr1;
            public string tksAddr2;
            public string tksKeisyo;
            public string tksTel;
            public string tksTksCode;
            public string tksSMCode;
            public string tksBunriCode;
            public string tksDenpyoClassCode;
            public string staff;
            public string staffName;
            public string uClass;
            public string uClassName;
            /// <summary>
            /// genkinStr treats only 1 as cash. ndInit and ndSamle set 2, and any value other than
            /// 1 (0 included) reads as a credit sale.
            /// </summary>
            public int genkin;
            public string cyokuso;
            public string bikou;
            public NDLINE[] d;
            public int dSize;
            /// <summary>
            /// These totals are kept as display strings and are not recomputed here. A tax string
            /// containing '(' is routed to a separate sum in the format 5 and 6 handlers and
            /// printed in parentheses when no plain tax amount exists.
            /// </summary>
            public string suryoTotal;
            public string kingakuTotal;
            public string uriKingakuTotal;
            public string total;
            public string tax1;
            public string tax2;
            public string total_1;
            public string total_2;
            public string uritotal;
            /// <summary>
            /// Filled by ndCloneSubClear for a chunk. The batched handlers print
            /// "(page/totalpagecount)" when the count is above 1, and they print the tax and total
            /// rows only on the chunk where the two values are equal.
            /// </summary>
            public int page;
            public int totalpagecount;
            /// <summary>
            /// Sum of kingaku over the chunk's lines, computed in Print. The batched format 5 and 6
            /// handlers print it as that page's subtotal.
            /// </summary>
            public decimal denpyomintotal;
            /// <summary>
            /// True when any line of the chunk has a nonzero senpoUriTanka. It adds the 売単価 heading
            /// and column in formats 5 and 6.
            /// </summary>
            public bool uritankaari;

            /// <summary>
            /// Example: genkin 1 returns 現金; the default 2 and any other value return 掛売.
            /// </summary>
            public string genkinStr()
            {
                string ret = "掛売";
                if (genkin == 1) ret = "現金";
                return ret;
            }

        }

        /// <summary>
        /// One slip line. Every field except taxMode is a display string that the layouts parse or
        /// pad when drawing; taxMode 1 or 3 marks the line with (※) once invoice marking applies to
        /// the slip's date.
        /// </summary>
        public struct NDLINE
        {
            public string code;
            public string name;
            /// <summary>
            /// Parsed with decimalValue when drawn: zero prints nothing, a whole value prints
            /// without decimals in width 8, and a fractional value prints as entered in width 11.
            /// The text formats send it through kingakumarumeStr with two scaled digits instead.
            /// </summary>
            public string tanka;
            /// <summary>
            /// Only 1 and 3 are tested, each in the same way (the (※) mark and the reduced-rate
            /// note); ndInit() and ndInit(NDTYPE) start every line at 1.
            /// </summary>
            public int taxMode;
            public string unit;
            public string c;
            public string i;
            public string suryo;
            public string kingaku;
            public string sTanka;
            public string sSuryo;
            public string sKingaku;
            public string senpoItemCode;
            public string senpoSuryo;
            /// <summary>
            /// In formats 3 and 4, senpoUriTanka and senpoUriKingaku fill the two right-hand money
            /// columns. In formats 5 and 6, a nonzero senpoUriTanka in any line turns on the 売単価
            /// column.
            /// </summary>
            public string senpoUriTanka;
            public string senpoUriKingaku;
        }

        /// <summary>
        /// Blank NOUHIN slip whose lines all start with taxMode 1.
        /// </summary>
        public ND ndInit()
        {
            return ndInit(NDTYPE.NOUHIN, 1);
        }

        /// <summary>
        /// Blank slip of the given type with taxMode 1 on every line; passing JYURYOARI later makes
        /// Print produce three copies per chunk.
        /// </summary>
        public ND ndInit(NDTYPE nouhinhakkomode)
        {
            return ndInit(nouhinhakkomode, 1);
        }

        /// <summary>
        /// Builds a complete ND: every string starts as "" rather than null, so the .Length checks
        /// in the handlers can run; genkin is 2, and each of the NDLINEMAX lines gets
        /// defaultTaxMode.
        /// </summary>
        private ND ndInit(NDTYPE nouhinhakkomode, int defaultTaxMode)
        {
            // ret is an unassigned struct local, so C# requires every field to be assigned before
            // return. A field added to ND must be set here, in ndClone and in ndCloneSubClear, or
            // the build fails.
            ND ret;

            ret.ndtype = nouhinhakkomode;
            ret.code = "";
            ret.date = "";
            ret.haccyuDate = "";
            ret.tks = "";
            ret.tksName = "";
            ret.tksNameSub = "";
            ret.tksZipCode = "";
            ret.tksAddr1 = "";
            ret.tksAddr2 = "";
            ret.tksKeisyo = "";
            ret.tksTel = "";
            ret.tksTksCode = "";
            ret.tksSMCode = "";
            ret.tksBunriCode = "";
            ret.tksDenpyoClassCode = "";
            ret.staff = "";
            ret.staffName = "";
            ret.uClass = "";
            ret.uClassName = "";
            // 2 is not 1, so genkinStr reports 掛売 for a new slip.
            ret.genkin = 2;
            ret.cyokuso = "";
            ret.bikou = "";
            // A fresh array, never shared with another ND, so edits to one slip's lines cannot
            // reach another.
            ret.d = new NDLINE[NDLINEMAX];
            // NDLINE is a struct passed by value, so ndLineInit fills a copy and the result has to
            // be stored back into the array slot.
            for (int i = 0; i < NDLINEMAX; i++) ret.d[i] = ndLineInit(ret.d[i], defaultTaxMode);

            ret.dSize = 0;
            ret.suryoTotal = "";
            ret.kingakuTotal = "";
            ret.uriKingakuTotal = "";
            ret.total = "";
            ret.tax1 = "";
            ret.tax2 = "";
            ret.total_1 = "";
            ret.total_2 = "";
            ret.uritotal = "";
            ret.page = 0;
            ret.totalpagecount = 0;
            ret.denpyomintotal = 0;
            ret.uritankaari = false;

            return ret;
        }

        /// <summary>
        /// Takes the line by value, overwrites every field and returns it; the caller must keep the
        /// returned value, because the argument itself is not changed.
        /// </summary>
        private NDLINE ndLineInit(NDLINE ret, int defaultTaxMode)
        {
            ret.code = "";
            ret.name = "";
            ret.tanka = "";
            ret.taxMode = defaultTaxMode;
            ret.unit = "";
            ret.c = "";
            ret.i = "";
            ret.suryo = "";
            ret.kingaku = "";
            ret.sTanka = "";
            ret.sSuryo = "";
            ret.sKingaku = "";
            ret.senpoItemCode = "";
            ret.senpoSuryo = "";
            ret.senpoUriTanka = "";
            ret.senpoUriKingaku = "";

            return ret;
        }

        /// <summary>
        /// Deep copy with a new line array. Line fields are copied one by one, strings are shared,
        /// and those are immutable. ndtype replaces the source's type, and the source d must hold
        /// at least NDLINEMAX elements because all of them are read.
        /// </summary>
        public ND ndClone(ND d, NDTYPE ndtype)
        {
            ND ret;

            ret.ndtype = ndtype;
            ret.code = d.code;
            ret.date = d.date;
            ret.haccyuDate = d.haccyuDate;
            ret.tks = d.tks;
            ret.tksName = d.tksName;
            ret.tksNameSub = d.tksNameSub;
            ret.tksZipCode = d.tksZipCode;
            ret.tksAddr1 = d.tksAddr1;
            ret.tksAddr2 = d.tksAddr2;
            ret.tksKeisyo = d.tksKeisyo;
            ret.tksTel = d.tksTel;
            ret.tksTksCode = d.tksTksCode;
            ret.tksSMCode = d.tksSMCode;
            ret.tksBunriCode = d.tksBunriCode;
            ret.tksDenpyoClassCode = d.tksDenpyoClassCode;
            ret.staff = d.staff;
            ret.staffName = d.staffName;
            ret.uClass = d.uClass;
            ret.uClassName = d.uClassName;
            ret.genkin = d.genkin;
            ret.cyokuso = d.cyokuso;
            ret.bikou = d.bikou;
            // ret.d starts as zeroed elements. Each field is copied separately, so a field added
            // to NDLINE must also be added to this loop and to ndCloneSub.
            ret.d = new NDLINE[NDLINEMAX];
            for (int i = 0; i < NDLINEMAX; i++) {
                ret.d[i].code = d.d[i].code;
                ret.d[i].name = d.d[i].name;
                ret.d[i].tanka = d.d[i].tanka;
                ret.d[i].taxMode = d.d[i].taxMode;
                ret.d[i].unit = d.d[i].unit;
                ret.d[i].c = d.d[i].c;
                ret.d[i].i = d.d[i].i;
                ret.d[i].suryo = d.d[i].suryo;
                ret.d[i].kingaku = d.d[i].kingaku;
                ret.d[i].sTanka = d.d[i].sTanka;
                ret.d[i].sSuryo = d.d[i].sSuryo;
                ret.d[i].sKingaku = d.d[i].sKingaku;
                ret.d[i].senpoItemCode = d.d[i].senpoItemCode;
                ret.d[i].senpoSuryo = d.d[i].senpoSuryo;
                ret.d[i].senpoUriTanka = d.d[i].senpoUriTanka;
                ret.d[i].senpoUriKingaku = d.d[i].senpoUriKingaku;

            }
            // Page fields are copied unchanged, unlike ndCloneSubClear, which overwrites page and
            // totalpagecount.
            ret.dSize = d.dSize;
            ret.suryoTotal = d.suryoTotal;
            ret.kingakuTotal = d.kingakuTotal;
            ret.uriKingakuTotal = d.uriKingakuTotal;
            ret.total = d.total;
            ret.tax1 = d.tax1;
            ret.tax2 = d.tax2;
            ret.total_1 = d.total_1;
            ret.total_2 = d.total_2;
            ret.uritotal = d.uritotal;
            ret.page = d.page;
            ret.totalpagecount = d.totalpagecount;
            ret.denpyomintotal = d.denpyomintotal;
            ret.uritankaari = d.uritankaari;
            return ret;
        }

        /// <summary>
        /// Copies the header and totals into a new ND with an empty NDLINEMAX array, whose elements
        /// are default structs with null strings, and stamps the chunk's page number and page
        /// count. Print then sets dSize to 0 and copies at most six lines in, so only elements
        /// below dSize are ever filled or read.
        /// </summary>
        public ND ndCloneSubClear(ND d, NDTYPE ndtype, int page, int totalpagecount)
        {
            ND ret;

            ret.ndtype = ndtype;
            ret.code = d.code;
            ret.date = d.date;
            ret.haccyuDate = d.haccyuDate;
            ret.tks = d.tks;
            ret.tksName = d.tksName;
            ret.tksNameSub = d.tksNameSub;
            ret.tksZipCode = d.tksZipCode;
            ret.tksAddr1 = d.tksAddr1;
            ret.tksAddr2 = d.tksAddr2;
            ret.tksKeisyo = d.tksKeisyo;
            ret.tksTel = d.tksTel;
            ret.tksTksCode = d.tksTksCode;
            ret.tksSMCode = d.tksSMCode;
            ret.tksBunriCode = d.tksBunriCode;
            ret.tksDenpyoClassCode = d.tksDenpyoClassCode;
            ret.staff = d.staff;
            ret.staffName = d.staffName;
            ret.uClass = d.uClass;
            ret.uClassName = d.uClassName;
            ret.genkin = d.genkin;
            ret.cyokuso = d.cyokuso;
            ret.bikou = d.bikou;
            // Left empty on purpose; Print fills the first lines with ndCloneSub.
            ret.d = new NDLINE[NDLINEMAX];

            // Copied from the whole slip, but Print resets it to 0 before filling the chunk.
            ret.dSize = d.dSize;
            ret.suryoTotal = d.suryoTotal;
            ret.kingakuTotal = d.kingakuTotal;
            ret.uriKingakuTotal = d.uriKingakuTotal;
            ret.total = d.total;
            ret.tax1 = d.tax1;
            ret.tax2 = d.tax2;
            ret.total_1 = d.total_1;
            ret.total_2 = d.total_2;
            ret.uritotal = d.uritotal;
            // page and totalpagecount come from the caller, here from Print's chunk counter and
            // the chunk total.
            ret.page = page;
            ret.totalpagecount = totalpagecount;
            ret.denpyomintotal = d.denpyomintotal;
            ret.uritankaari = d.uritankaari;
            return ret;
        }

        /// <summary>
        /// Single-line copy used by Print to move lines into a chunk. Every field must be assigned
        /// because ret is an unassigned struct local.
        /// </summary>
        private NDLINE ndCloneSub(NDLINE ndline)
        {
            NDLINE ret;

            ret.code = ndline.code;
            ret.name = ndline.name;
            ret.tanka = ndline.tanka;
            ret.taxMode = ndline.taxMode;
            ret.unit = ndline.unit;
            ret.c = ndline.c;
            ret.i = ndline.i;
            ret.suryo = ndline.suryo;
            ret.kingaku = ndline.kingaku;
            ret.sTanka = ndline.sTanka;
            ret.sSuryo = ndline.sSuryo;
            ret.sKingaku = ndline.sKingaku;
            ret.senpoItemCode = ndline.senpoItemCode;
            ret.senpoSuryo = ndline.senpoSuryo;
            ret.senpoUriTanka = ndline.senpoUriTanka;
            ret.senpoUriKingaku = ndline.senpoUriKingaku;

            return ret;
        }

        /// <summary>
        /// Builds a sample slip filled with placeholder values. It has six lines, or nine when
        /// format is 4, which is the line count of one prnPageC2 page, so a sample shows exactly
        /// one full page of its layout. The lines use defaultTaxMode and defaultUnit.
        /// </summary>
        public ND ndSamle(int defaultTaxMode, string defaultUnit, int format)
        {
            int nmax = 6;
            if (format == 4) nmax = 9;
            ND ret = ndInit(NDTYPE.NOUHIN, defaultTaxMode);
            ret.code = "9999";
            // The date comes from timeToDay, and haccyuDate repeats it, so both date fields on the
            // sample match.
            ret.date = v6.timeToDay();
            ret.haccyuDate = ret.date;
            ret.tks = "99999999";
            ret.tksName = "サンプル得意先";
            ret.tksNameSub = "サンプル店";
            ret.tksZipCode = "999-9999";
            ret.tksAddr1 = "○○県○○市○○町99-99";
            ret.tksAddr2 = "○○ビル999階";
            ret.tksKeisyo = "御中";
            ret.tksTel = "999-999-9999";
            ret.tksTksCode = "99999";
            ret.tksSMCode = "100002";
            ret.tksBunriCode = "101";
            ret.tksDenpyoClassCode = "1";
            ret.staff = "9999";
            ret.staffName = "サンプル担当者";
            ret.uClass = "9999";
            ret.uClassName = "サンプル区分";
            ret.genkin = 2;
            ret.cyokuso = "サンプル直送先";
            ret.bikou = "サンプル備考";

            // Only the first nmax lines get sample values; sTanka, sSuryo and sKingaku keep
            // ndInit's empty strings, and lines from nmax on stay blank.
            for (int i = 0; i < nmax; i++) {
                ret.d[i].code = "9999999999999";
                ret.d[i].name = "サンプル商品" + (i + 1);
                ret.d[i].tanka = "99999";
                ret.d[i].unit = defaultUnit;
                ret.d[i].c = "99999";
                ret.d[i].i = "99999";
                ret.d[i].suryo = "999999";
                ret.d[i].kingaku = "999999";
                ret.d[i].senpoItemCode = "99999999";
                ret.d[i].senpoSuryo = "999999";
                ret.d[i].senpoUriTanka = "99999";
                ret.d[i].senpoUriKingaku = "999999";

            }
            ret.dSize = nmax;
            ret.suryoTotal = "99999";
            ret.kingakuTotal = "99999999";
            ret.uriKingakuTotal = "99999999";
            ret.total = "99999999";
            ret.tax1 = "99999999";
            ret.tax2 = "99999999";
            ret.total_1 = "99999999";
            ret.total_2 = "99999999";
            ret.uritotal = "99999999";

            return ret;
        }

        //--------------------------------------------------------------
        // プロパティ
        //--------------------------------------------------------------

        public SETTING Setting
        {
            // Returns the SETTING that Print(nd) and PrintFlush() use; Print(nd, set) overwrites
            // it on every call.
            get { return setting; }
            set { setting = value; }
        }

        /// <summary>
        /// Backing value for Setting. Because Print(nd, set) stores its argument here, a later
        /// Print(nd) or PrintFlush() reuses the last settings passed in.
        /// </summary>
        private SETTING setting;

        //--------------------------------------------------------------
        // 納品書印刷設定
        //--------------------------------------------------------------

        public struct SETTING
        {
            /// <summary>
            /// Print settings for one profile: output route and printer code as pcpr enums, margins
            /// and colorMode as strings that are converted when used, format 1 to 6 choosing the
            /// layout, and the sender block and stamp image path.
            /// </summary>
            public string settingTitle;
            public _530_pcpr.OUTPUT output;
            public _530_pcpr.CODE code;
            public _530_pcpr.COM com;
            public _530_pcpr.TCPIP tcpip;
            public _530_pcpr.PRINTER printer;
            /// <summary>
            /// Matched by exact PaperName against the printer's list in prnNormal and prnNormal2.
            /// If nothing matches, the document keeps whatever paper size it had.
            /// </summary>
            public string paperSize;
            /// <summary>
            /// In the drawing paths, intValue converts these strings, negatives become 0, and the
            /// results go to PageSettings.Margins, which is in hundredths of an inch. In
            /// prnDirectOut, the same values count blank lines and leading spaces.
            /// </summary>
            public string topMargin;
            public string leftMargin;
            /// <summary>
            /// intValue 1 draws the three copies in blue, green and red; formats 6 keep the third
            /// copy black. Any other value draws everything in black.
            /// </summary>
            public string colorMode;
            /// <summary>
            /// Chooses the layout. With WPS on the printer, formats 1, 2, 5 and 6 use the batched
            /// handlers, and 3 and 4 use prnPageC1 and prnPageC2. On the text route, only 3 and 4
            /// produce lines.
            /// </summary>
            public int format;
            public string addr1;
            public string addr2;
            public string name;
            public string tel;
            /// <summary>
            /// Path of an image drawn onto slips. It is used only when lenDir returns true, and any
            /// exception while loading or drawing it is swallowed, so a bad path simply leaves the
            /// image out.
            /// </summary>
            public string hankopath;
        }

        /// <summary>
        /// Fills setting from separate values. Unknown output numbers fall back to printer output,
        /// and unknown code numbers fall back to ESCP. Unlike settingGet, it applies no range
        /// checks, so format and colorMode are stored as given.
        /// </summary>
        public void settingSet(string settingTitle, int output, int code, string printerName, string paperSize, string topMargin, string leftMargin, string colorMode, string comPort, string comBaudrate, string comParity, string comDataBits, string comStopBits, string comHandShake, string tcpipAddress, string tcpipPort, string format, string addr1, string addr2, string name, string tel, string hankoImgPath)
        {
            setting.settingTitle = settingTitle;

            // Example: 2 selects COM and 3 selects TCP/IP; 1, 0 or any other value selects the
            // printer.
            switch (output)
            {
                case 2:
                    setting.output = _530_pcpr.OUTPUT.COM;
                    break;
                case 3:
                    setting.output = _530_pcpr.OUTPUT.TCPIP;
                    break;
                default:
                    setting.output = _530_pcpr.OUTPUT.PRN;
                    break;
            }
            // Here 2, 0 and any unlisted value mean ESCP, and only 3 gives WPS, the code that the
            // drawing paths require.
            switch (code)
            {
                case 1:
                    setting.code = _530_pcpr.CODE.PCPR201;
                    break;
                case 3:
                    setting.code = _530_pcpr.CODE.WPS;
                    break;
                default:
                    setting.code = _530_pcpr.CODE.ESCP;
                    break;
            }
            setting.printer.name = printerName;
            setting.paperSize = paperSize;
            setting.topMargin = topMargin;
            setting.leftMargin = leftMargin;
            setting.colorMode = colorMode;
            // The six COM strings are combined into one structure by ComPortConversion;
            // prnDirectOut later passes its members to Preset.
            setting.com = pcpr.ComPortConversion(comPort, comBaudrate, comParity, comDataBits, comStopBits, comHandShake);
            setting.tcpip.address = tcpipAddress;
            setting.tcpip.port = tcpipPort;
            // Stored as intValue returns it, without the 1 to 6 clamp that settingGet applies.
            setting.format = v6.intValue(format);
            setting.addr1 = addr1;
            setting.addr2 = addr2;
            setting.name = name;
            setting.tel = tel;
            setting.hankopath = hankoImgPath;
        }

        public void settingSet(SETTING set)
        {
            setting = set;
        }

        /// <summary>
        /// Reads one profile section through _getini and forces output, code, colorMode and format
        /// into known ranges, so Print always gets a valid combination. The stamp path is taken
        /// from the argument, not from the profile.
        /// </summary>
        public SETTING settingGet(string regKey, string hankoImgPath)
        {
            SETTING ret = default(SETTING);

            ret.settingTitle = v6._getini(regKey, "SETTINGNAME");
            ret.output = _530_pcpr.OUTPUT.PRN;

            // Any OUTPUTPORT value outside 1 to 3 falls back to 1, the printer.
            int outputport = v6.intValue(v6._getini(regKey, "OUTPUTPORT"));
            if (outputport < 1 || outputport > 3) outputport = 1;

            switch (outputport)
            {
                case 2:
                    ret.output = _530_pcpr.OUTPUT.COM;
                    break;
                case 3:
                    ret.output = _530_pcpr.OUTPUT.TCPIP;
                    break;
            }

            ret.code = _530_pcpr.CODE.WPS;

            // The allowed codes depend on the port: the printer accepts 1 to 3 and falls back to 3
            // (WPS), while COM and TCP/IP accept 1 to 2 and fall back to 2 (ESCP), so WPS never
            // pairs with a device port. Example: OUTPUTPORT 2 with CODE 3 becomes ESCP.
            int code = v6.intValue(v6._getini(regKey, "CODE"));
            if (outputport == 1)
            {
                if (code < 1 || code > 3) code = 3;
            }
            else
            {
                if (code < 1 || code > 2) code = 2;
            }

            // code 3 matches no case here and keeps the WPS value set before the switch.
            switch (code)
            {
                case 1:
                    ret.code = _530_pcpr.CODE.PCPR201;
                    break;
                case 2:
                    ret.code = _530_pcpr.CODE.ESCP;
                    break;
            }

            ret.printer.name = pB.prnGetEnabledPrinter(v6._getini(regKey, "PRINTER"));
            ret.paperSize = v6._getini(regKey, "PAPERSIZE");
            // Margins are read as floats and stored back as strings, and the drawing paths later
            // convert them with intValue.
            ret.topMargin = pB.prnGetValueStr(v6.floatValue(v6._getini(regKey, "TOPMARGIN")));
            ret.leftMargin = pB.prnGetValueStr(v6.floatValue(v6._getini(regKey, "LEFTMARGIN")));

            int colormode = v6.intValue(v6._getini(regKey, "COLORMODE"));
            // Any value outside 1 to 2 becomes 2, the all-black mode.
            if (colormode < 1 || colormode > 2) colormode = 2;
            ret.colorMode = colormode.ToString();

            ret.com = pcpr.ComPortConversion(v6._getini(regKey, "COMPORT"), v6._getini(regKey, "COMBAUDRATE"), v6._getini(regKey, "COMPARITYBIT"), v6._getini(regKey, "COMDATABIT"), v6._getini(regKey, "COMSTOPBIT"), v6._getini(regKey, "COMHANDSHAKE"));
            ret.tcpip.address = v6._getini(regKey, "TCPIPADDRESS");
            ret.tcpip.port = v6._getini(regKey, "TCPIPPORT");

            int format = v6.intValue(v6._getini(regKey, "FORMAT"));
            // Any value outside 1 to 6 becomes 1, the three-panel drawn layout.
            if (format < 1 || format > 6) format = 1;
            ret.format = format;
            ret.addr1 = v6._getini(regKey, "ADDR1");
            ret.addr2 = v6._getini(regKey, "ADDR2");
            ret.name = v6._getini(regKey, "NAME");
            ret.tel = v6._getini(regKey, "TEL");
            ret.hankopath = hankoImgPath;
            return ret;
        }

        /// <summary>
        /// Writes default values into the profile section only when SET reads as 0; a section whose
        /// SET is nonzero is left untouched. The defaults give printer output, WPS, black ink and
        /// format 1.
        /// </summary>
        public void settingReadreg(int settingNum, string regKey, string initaddr1, string initaddr2, string initname, string inittel)
        {

            if (v6.intValue(v6._getini(regKey, "SET")) == 0)
            {
                // The title is the fixed text followed by the number intValue gives for the short
                // file name of regKey.
                v6._putini(regKey, "SETTINGNAME", "納品書印刷設定" + v6.intValue(v6.getShortFileName(regKey)));
                v6._putini(regKey, "OUTPUTPORT", "1");
                // CODE 3 with OUTPUTPORT 1 is the pair that settingGet maps to WPS on the printer,
                // the drawn-page route.
                v6._putini(regKey, "CODE", "3");
                // A new PageSettings reports the system default printer, so that printer's name
                // becomes the stored PRINTER.
                PageSettings pageSettings = new PageSettings();
                v6._putini(regKey, "PRINTER", pageSettings.PrinterSettings.PrinterName);

                // Stores the paper name of the default printer's first A4 entry. If the printer
                // lists no A4 size, PAPERSIZE is not written, and printing later keeps the
                // document's paper size.
                using (PrintDocument pd = new PrintDocument())
                {
                    pd.PrinterSettings.PrinterName = pageSettings.PrinterSettings.PrinterName;
                    foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
                    {
                        if (ps.Kind == PaperKind.A4)
                        {
                            v6._putini(regKey, "PAPERSIZE", ps.PaperName);
                            break;
                        }
                    }
                }

                // Empty margins reach intValue later in the drawing and text paths.
                v6._putini(regKey, "TOPMARGIN", "");
                v6._putini(regKey, "LEFTMARGIN", "");
                v6._putini(regKey, "COLORMODE", "2");
                v6._putini(regKey, "COMPORT", "");
                // Serial defaults are written as text, because settingGet passes them back through
                // ComPortConversion.
                v6._putini(regKey, "COMBAUDRATE", "9600");
                v6._putini(regKey, "COMPARITYBIT", "偶数");
                v6._putini(regKey, "COMDATABIT", "7");
                v6._putini(regKey, "COMSTOPBIT", "1");
                v6._putini(regKey, "COMHANDSHAKE", "RTS/CTS");
                v6._putini(regKey, "TCPIPADDRESS", "");
                v6._putini(regKey, "TCPIPPORT", "");
                // FORMAT 1 selects the three-panel layout with slip, copy and receipt.
                v6._putini(regKey, "FORMAT", "1");
                v6._putini(regKey, "ADDR1", initaddr1);
                v6._putini(regKey, "ADDR2", initaddr2);
                v6._putini(regKey, "NAME", initname);
                v6._putini(regKey, "TEL", inittel);

            }

        }

        public string settingGetSettingName(string regKey)
        {
            // Reads only the title of a profile section, without the validation that settingGet
            // applies.
            return v6._getini(regKey, "SETTINGNAME");

        }

        //--------------------------------------------------------------
        // 納品書印刷処理
        //--------------------------------------------------------------

        public bool Print(ND nd)
        {
            // Uses the stored setting; Print(nd, set) writes the same value back.
            return Print(nd, setting);
        }

        /// <summary>
        /// Two routes. WPS printer output in formats 1, 2, 5 or 6 is split into six-line chunks,
        /// buffered, and printed three chunks per sheet by prnNormal2 on the calling thread, and
        /// leftover chunks wait for PrintFlush. Every other job is queued in prnBuf and printed by
        /// a background worker. Both routes return false.
        /// </summary>
        public bool Print(ND nd, SETTING set)
        {
            bool ret = false;

            // Saved so that later Print(nd) and PrintFlush() calls reuse these settings.
            setting = set;

            if (set.output == _530_pcpr.OUTPUT.PRN && set.code == _530_pcpr.CODE.WPS && (set.format == 1 || set.format == 2 || set.format == 5 || set.format == 6))
            {

                // The chunk count is the ceiling of dSize / 6. Example: dSize 13 gives floor 2
                // with remainder 1, so 3 chunks. dSize 0 gives 0, and the do-while still emits one
                // empty chunk, so the sheet shows headers with no lines.
                int nmax = 6;
                int totalbodypagecount = (int)Math.Floor((decimal)nd.dSize / (decimal)nmax);
                // Uses the literal 6, which must stay equal to nmax for the count to match the
                // chunks.
                if (nd.dSize % 6 != 0) totalbodypagecount++;

                int page = 1;

                NDTYPE[] ndtype;
                // JYURYOARI expands each chunk into three copies (NOUHIN, HIKAKE, JYURYO), placed
                // next to each other in the buffer, so with an empty buffer one sheet holds one
                // chunk's three copies. Any other type emits only a NOUHIN copy, so three chunks,
                // possibly from different slips, share a sheet.
                int jyuryomax = 1;
                if (nd.ndtype == NDTYPE.JYURYOARI) jyuryomax = 3;
                if (jyuryomax == 1)
                {
                    ndtype = new NDTYPE[] { NDTYPE.NOUHIN };
                }
                else
                {
                    ndtype = new NDTYPE[] { NDTYPE.NOUHIN, NDTYPE.HIKAKE, NDTYPE.JYURYO };
                }
                // Index of the first slip line of the current chunk: 0, 6, 12 and so on.
                int linecnt = 0;
                do
                {
                    for (int j = 0; j < jyuryomax; j++)
                    {
                        // Every copy of a chunk carries the same page number (counted from 1) and
                        // the same totalbodypagecount.
                        ND ndSet = ndCloneSubClear(nd, ndtype[j], page, totalbodypagecount);
                        // Copies at most six lines starting at linecnt and stops at the slip's
                        // dSize. Example: dSize 13, third chunk: linecnt 12, only i = 0 passes, so
                        // the chunk gets dSize 1.
                        ndSet.dSize = 0;
                        for (int i = 0; i < nmax; i++)
                        {
                            if (linecnt + i < nd.dSize)
                            {
                                ndSet.d[i] = ndCloneSub(nd.d[linecnt + i]);
                                ndSet.dSize++;
                            }
                        }

                        // Per-chunk values that the batched handlers print: the subtotal of
                        // kingaku and whether any line has a nonzero senpoUriTanka. Example:
                        // kingaku 1000 and 250 give 1250.
                        ndSet.denpyomintotal = 0;
                        ndSet.uritankaari = false;
                        for (int i = 0; i < ndSet.dSize; i++)
                        {
                            if (v6.decimalValue(ndSet.d[i].senpoUriTanka) != 0)
                            {
                                ndSet.uritankaari = true;
                            }
                            ndSet.denpyomintotal += v6.decimalValue(ndSet.d[i].kingaku);
                        }

                        // The buffer keeps its own deep copy of the chunk, and the index then
                        // counts the filled slots.
                        PrintBeforeBuffer[PrintBeforeBufferCount] = ndClone(ndSet, ndSet.ndtype);
                        PrintBeforeBufferCount++;

                        // Three buffered chunks make a full sheet. prnNormal2 takes the static
                        // lock, so it waits for any background job, prints that sheet, and the
                        // count then drops to 0 so later chunks overwrite the slots.
                        if (PrintBeforeBufferCount >= PRINTBEFOREBUFFERMAX)
                        {
                            prnNormal2(PrintBeforeBuffer, PrintBeforeBufferCount, set);
                            PrintBeforeBufferCount = 0;
                        }

                    }

                    // The loop continues while linecnt is still below dSize, so the last chunk may
                    // hold fewer than six lines.
                    linecnt += nmax;
                    page++;

                } while (linecnt < nd.dSize);

            }
            else
            {
                while (prnBufNext(prnBufRear) == prnBufFront) Application.DoEvents();

                // Before this point, the loop waits and pumps UI messages through
                // Application.DoEvents while the ring is full, that is while advancing prnBufRear
                // would land on prnBufFront. One slot always stays empty, so front equal to rear
                // can mean empty. The stored ND still shares the caller's line array, so the
                // caller must leave nd.d unchanged until the job has printed.
                prnBuf[prnBufRear].nd = nd;
                prnBuf[prnBufRear].set = set;

                // Moving prnBufRear publishes the slot to the worker. Each call starts a new
                // thread; extra workers wait on the static lock and find the ring already drained.
                prnBufRear = prnBufNext(prnBufRear);
                prnBufThread();

            }

            // Neither route sets ret, so callers get false in both cases.
            return ret;
            
        }

        public void PrintFlush()
        {
            // Flushes with the setting stored by the last Print(nd, set).
            PrintFlush(setting);
        }

        /// <summary>
        /// Prints the one or two chunks still in PrintBeforeBuffer as a partly filled sheet. Call
        /// it after the last Print of a batch, or those chunks stay buffered until enough later
        /// chunks fill a sheet. Settings outside the buffered route have nothing to flush and do
        /// nothing here.
        /// </summary>
        public void PrintFlush(SETTING set)
        {
            if (set.output == _530_pcpr.OUTPUT.PRN && set.code == _530_pcpr.CODE.WPS)
            {
                if (set.format == 1 || set.format == 2 || set.format == 5 || set.format == 6)
                {
                    if (PrintBeforeBufferCount > 0)
                    {
                        prnNormal2(PrintBeforeBuffer, PrintBeforeBufferCount, set);
                        PrintBeforeBufferCount = 0;
                    }
                }
            }

        }

        /// <summary>
        /// Number of filled PrintBeforeBuffer slots; between calls it is 0, 1 or 2, because Print
        /// prints and resets at 3.
        /// </summary>
        private int PrintBeforeBufferCount;
        /// <summary>
        /// Ring capacity. One slot is always left empty, so up to 99 jobs can wait.
        /// </summary>
        private const int PRNBUFSIZE = 100;
        /// <summary>
        /// One sheet holds three panels, so three chunks make a full sheet.
        /// </summary>
        private const int PRINTBEFOREBUFFERMAX = 3;
        /// <summary>
        /// Chunks waiting for a full sheet. The buffer persists across Print calls, so the last
        /// chunks of one slip can share a sheet with the first chunks of the next.
        /// </summary>
        private ND[] PrintBeforeBuffer = new ND[PRINTBEFOREBUFFERMAX];
        /// <summary>
        /// Ring of queued jobs: Print writes at prnBufRear, and the worker reads prnBufFront and
        /// advances it only after the job has printed.
        /// </summary>
        private PRNBUF[] prnBuf = new PRNBUF[PRNBUFSIZE];
        private int prnBufFront;
        private int prnBufRear;
        /// <summary>
        /// Prepared per job by prnNormal or prnDirectOut and read by the handlers to print
        /// "(n/total)". nowPageCount is incremented once per page by every handler, including the
        /// batched ones, which take their page numbers from the chunk fields instead.
        /// </summary>
        private int totalPageCount;
        private int nowPageCount;
        /// <summary>
        /// Used only by the single-job format 5 and 6 handlers; the batched handlers read the
        /// per-chunk fields of ND instead.
        /// </summary>
        private decimal denpyomintotal;
        private bool uritankaari;
        /// <summary>
        /// Set by prnNormal2 just before printing and read by its three handlers, because a
        /// PrintPage handler receives only sender and event args.
        /// </summary>
        private ND[] mmdata;
        private int mmdatasize;
        private SETTING mmsetting;

        /// <summary>
        /// Static, so the worker loop and prnNormal2 of every instance share one lock and never
        /// print at the same time.
        /// </summary>
        private static readonly object prnBufThreadLocker = new object();

        private int prnBufNext(int index)
        {
            // Example: index 99 wraps to 0.
            return (index + 1) % PRNBUFSIZE;
        }

        private void prnBufInit()
        {
            // Front equal to rear means empty, so any queued entries are dropped.
            prnBufFront = 0;
            prnBufRear = 0;
        }

        private bool prnBufIsEmpty()
        {
            // True when no job is waiting; this is the worker's loop condition.
            return (prnBufFront == prnBufRear);
        }

        /// <summary>
        /// Field-by-field copy. Every field must be assigned because ret is an unassigned struct
        /// local.
        /// </summary>
        private SETTING settingClone(SETTING d)
        {
            SETTING ret;

            ret.settingTitle = d.settingTitle;
            ret.output = d.output;
            ret.code = d.code;
            ret.com = d.com;
            ret.tcpip = d.tcpip;
            ret.printer = d.printer;
            ret.paperSize = d.paperSize;
            ret.topMargin = d.topMargin;
            ret.leftMargin = d.leftMargin;
            ret.colorMode = d.colorMode;
            ret.format = d.format;
            ret.addr1 = d.addr1;
            ret.addr2 = d.addr2;
            ret.name = d.name;
            ret.tel = d.tel;
            ret.hankopath = d.hankopath;

            return ret;
        }

        /// <summary>
        /// One queued job: the slip and the settings captured when Print was called, so later
        /// changes to setting do not affect it.
        /// </summary>
        private struct PRNBUF
        {
            public SETTING set;
            public ND nd;
        }

        private delegate void prnBufThreadDelegate();

        /// <summary>
        /// Starts a background thread, which does not keep the process alive at exit. An exception
        /// while creating or starting the thread is swallowed, and the job then stays queued until
        /// a later Print starts another worker.
        /// </summary>
        private void prnBufThread()
        {
            try
            {
                System.Threading.Thread newThread = new System.Threading.Thread(prnBufThreadWorker);
                newThread.IsBackground = true;
                newThread.Start();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Drains the ring under the static lock. The route is chosen per job, and prnBufFront
        /// advances only after the job has printed, so Print's full-ring test keeps that slot busy
        /// until then.
        /// </summary>
        private void prnBufThreadWorker()
        {
            lock (prnBufThreadLocker)
            {
                while (!prnBufIsEmpty())
                {
                    // WPS on the printer takes the drawn route. Formats 1, 2, 5 and 6 with that
                    // pair never reach the queue, so here it handles formats 3 and 4. Every other
                    // pair goes out as text.
                    if (prnBuf[prnBufFront].set.output == _530_pcpr.OUTPUT.PRN && prnBuf[prnBufFront].set.code == _530_pcpr.CODE.WPS)
                    {
                        prnNormal();
                    }
                    else
                    {
                        prnDirectOut();
                    }
                    prnBufFront = prnBufNext(prnBufFront);

                }
            }

        }

        /// <summary>
        /// One print document shared by every job of this object. Its handlers are swapped before
        /// each job, and the handlers read and advance PrnLine to track progress across page
        /// events.
        /// </summary>
        private _900VB6LIKEMODULES.sxPrintDocument sxPd = new sxPrintDocument();

        /// <summary>
        /// Configures sxPd from the front job, attaches the handler for its format, computes the
        /// page total, and prints. The handlers read prnBuf[prnBufFront], which the worker leaves
        /// in place until this call returns.
        /// </summary>
        private void prnNormal()
        {
            sxPd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(prnBuf[prnBufFront].set.printer.name);

            // The last matching paper name wins; with no match, the document keeps its previous
            // size.
            foreach (PaperSize ps in sxPd.PrinterSettings.PaperSizes)
            {
                if (ps.PaperName.Equals(prnBuf[prnBufFront].set.paperSize))
                {
                    sxPd.DefaultPageSettings.PaperSize = ps;
                }
            }
            sxPd.DefaultPageSettings.Landscape = false;
            // Negative margins become 0 before they go to Margins.
            int top = v6.intValue(prnBuf[prnBufFront].set.topMargin);
            if (top < 0) top = 0;
            int left = v6.intValue(prnBuf[prnBufFront].set.leftMargin);
            if (left < 0) left = 0;
            sxPd.DefaultPageSettings.Margins.Top = top;
            sxPd.DefaultPageSettings.Margins.Left = left;
            sxPd.PrinterSettings.Copies = 1;

            // Detaching a handler that is not attached does nothing, so this clears all eight
            // handlers whatever the previous job attached, and exactly one layout runs.
            sxPd.PrintPage -= this.prnPageNormal;
            sxPd.PrintPage -= this.prnPageC1;
            sxPd.PrintPage -= this.prnPageC2;
            sxPd.PrintPage -= this.prnPageNormal_type5;
            sxPd.PrintPage -= this.prnPageNormal_type6;
            sxPd.PrintPage -= this.prnPageNormal2;
            sxPd.PrintPage -= this.prnPageNormal_type52;
            sxPd.PrintPage -= this.prnPageNormal_type62;

            // Values for a format with no branch below: one page, and the page counter restarts.
            totalPageCount = 1;
            nowPageCount = 0;
            if (prnBuf[prnBufFront].set.format == 1 || prnBuf[prnBufFront].set.format == 2)
            {
                sxPd.PrintPage += this.prnPageNormal;
                // Ceiling of dSize / 6. Example: 7 lines give floor 1 with remainder 1, so 2
                // pages, labelled (1/2) and (2/2).
                totalPageCount = (int)Math.Floor((decimal)prnBuf[prnBufFront].nd.dSize / 6);
                if (prnBuf[prnBufFront].nd.dSize % 6 != 0) totalPageCount++;
            }
            else if (prnBuf[prnBufFront].set.format == 3)
            {
                sxPd.PrintPage += this.prnPageC1;
                totalPageCount = (int)Math.Floor((decimal)prnBuf[prnBufFront].nd.dSize / 6);
                if (prnBuf[prnBufFront].nd.dSize % 6 != 0) totalPageCount++;
            }
            else if (prnBuf[prnBufFront].set.format == 4)
            {
                sxPd.PrintPage += this.prnPageC2;
                // Format 4 pages hold nine lines. Example: 18 lines give 2 pages, and 19 lines
                // give 3.
                totalPageCount = (int)Math.Floor((decimal)prnBuf[prnBufFront].nd.dSize / 9);
                if (prnBuf[prnBufFront].nd.dSize % 9 != 0) totalPageCount++;
            }
            else if (prnBuf[prnBufFront].set.format == 5)
            {
                // Formats 5 and 6 reset the running subtotal and decide once per job whether the
                // 売単価 column appears, from every line of the slip.
                denpyomintotal = 0;
                sxPd.PrintPage += this.prnPageNormal_type5;
                totalPageCount = (int)Math.Floor((decimal)prnBuf[prnBufFront].nd.dSize / 6);
                if (prnBuf[prnBufFront].nd.dSize % 6 != 0) totalPageCount++;
                uritankaari = false;
                for (int i = 0; i < prnBuf[prnBufFront].nd.dSize; i++)
                {
                    if (v6.decimalValue(prnBuf[prnBufFront].nd.d[i].senpoUriTanka) != 0)
                    {
                        uritankaari = true;
                    }
                }
            }
            else if (prnBuf[prnBufFront].set.format == 6)
            {
                denpyomintotal = 0;
                sxPd.PrintPage += this.prnPageNormal_type6;
                totalPageCount = (int)Math.Floor((decimal)prnBuf[prnBufFront].nd.dSize / 6);
                if (prnBuf[prnBufFront].nd.dSize % 6 != 0) totalPageCount++;
                uritankaari = false;
                for (int i = 0; i < prnBuf[prnBufFront].nd.dSize; i++)
                {
                    if (v6.decimalValue(prnBuf[prnBufFront].nd.d[i].senpoUriTanka) != 0)
                    {
                        uritankaari = true;
                    }
                }
            }

            // PrnMax is the number of lines the handlers may draw.
            sxPd.PrnMax = prnBuf[prnBufFront].nd.dSize;
            sxPd.PrnKensu = prnBuf[prnBufFront].nd.dSize;
            // This route has no progress bar, button or page label; the handlers skip the label
            // update when TOTALPAGELABEL is null.
            sxPd.PB1 = null;
            sxPd.BUTTON1 = null;
            sxPd.TOTALPAGELABEL = null;
            sxPd.Print();

        }

        /// <summary>
        /// Draws one page of format 1 or 2 for a queued job: three stacked panels, each repeating
        /// the same six lines, with titles, frames and headings only in format 1. The header work
        /// happens once per page, before the first line. The handler keeps setting HasMorePages
        /// true until PrnLine reaches PrnMax.
        /// </summary>
        private void prnPageNormal(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            int fsz = 12;

            string fontG = _500_Prn.fontGothic;
            Font fontG_S = new Font(fontG, fsz);

            Font fontG_Ss;
            fontG_Ss = new Font(fontG, fsz * 0.8f);

            Font fontG_SS;
            fontG_SS = new Font(fontG, fsz * 0.9f);

            Font fontG_BL = new Font(fontG, (float)(fsz * 1.2), FontStyle.Bold);

            string fontM = _500_Prn.fontMincyo;
            Font fontM_S = new Font(fontM, fsz);

            Font fontM_Ss;
            fontM_Ss = new Font(fontM, fsz * 0.8f);

            Font fontM_BL = new Font(fontM, fsz, FontStyle.Bold);

            _500_Prn.PRNBASICSETTING pBs = pB.prnBasicSettingInitialize(e, g, fontG_S);

            // mBrush[i] colours panel i. colorMode 1 gives blue, green and red; any other value
            // leaves all three black.
            Brush[] mBrush = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };

            if (v6.intValue(prnBuf[prnBufFront].set.colorMode) == 1)
            {
                mBrush[0] = Brushes.Blue;
                mBrush[1] = Brushes.Green;
                mBrush[2] = Brushes.Red;
            }

            // Top of each panel's table: 6, 25.5 and 45, so the panels are 19.5 apart, matching
            // the i * 19.5 offsets used below.
            float[] Y_ = new float[3] { 6, 6 + 19.5f, 6 + 2 * 19.5f };

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 6;
            // The test comes before any drawing, so a page stops early when the lines run out and
            // HasMorePages ends false. While lines remain, it is true.
            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                // Runs only for the first line of the page; isAddressAdded is cleared at the end
                // of the block.
                if (isAddressAdded == true)
                {
                    // The label update is best effort: it is skipped when the label is null, and
                    // any exception is ignored.
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    // Format 2 skips this block and prints only data, on paper that already
                    // carries the layout.
                    if (prnBuf[prnBufFront].set.format == 1 )
                    {
                        string[] mojiret = new string[3] { "納  品  書", "納品書(控)", "受  領  証" };

                        for (int i = 0; i < 3; i++)
                        {

                            float y = Y_[i];
                            y -= 5.5f;
                            pB.prn2ge(55.4f, y, mojiret[i], g, fontM_BL, mBrush[i], pBs);
                            pB.prnL3ge(54, y + 0.9f, 66, y + 0.9f, g, fontG_S, new Pen(mBrush[i], 3), pBs);
                            pB.prn2ge(54.4f, y + 1.3f, "       年     月     日", g, fontM_Ss, mBrush[i], pBs);
                            y += 5.5f;

                            y = Y_[i];
                            float y2 = y + 10.5f;
                            // Rounded frame and heading separator for the panel. The receipt panel
                            // (i == 2) has row lines ending at 90 - 19 - 7 = 64 and no price or
                            // amount columns.
                            pB.prnL3geRoundBox(10f, y, 90f, y2, 3f, fsz, g, new Pen(mBrush[i], 5), pBs);
                            pB.prnL3ge(10f, y + 1.5f, 90f, y + 1.5f, g, fontG_S, new Pen(mBrush[i], 5), pBs);

                            for (int j = 0; j < 6; j++)
                            {
                                float y4 = 90;
                                if (i == 2) y4 = 90f - 19 - 7;
                                pB.prnL3ge(10f, y + 1.5f + j * 1.5f, y4, y + 1.5f + j * 1.5f, g, fontG_S, new Pen(mBrush[i], 2), pBs);

                            }

                            if (i == 2)
                            {
                                pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f }, y, y2, g, fontG_S, new Pen(mBrush[i], 2), pBs);
                            }
                            else
                            {
                                pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f, 76f }, y, y2, g, fontG_S, new Pen(mBrush[i], 2), pBs);
                            }

                            pB.prn2ge(18f, y + 0.25f, "商\u3000\u3000\u3000\u3000\u3000\u3000品", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(42.5f, y + 0.25f, "入数", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(49f, y + 0.25f, "ｹｰｽ", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(54.5f, y + 0.25f, "数量", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(60f, y + 0.25f, "単位", g, fontM_S, mBrush[i], pBs);
                            if (i == 2)
                            {
                                pB.prn2ge(70f, y + 0.25f, "受\u3000\u3000領\u3000\u3000印", g, fontM_S, mBrush[i], pBs);
                            }
                            else
                            {
                                pB.prn2ge(67.5f, y + 0.25f, "単\u3000価", g, fontM_S, mBrush[i], pBs);
                                pB.prn2ge(79.5f, y + 0.25f, "金\u3000\u3000額", g, fontM_S, mBrush[i], pBs);
                            }

                            // The No. underline runs from 79 to XX and lengthens with the page
                            // suffix. Example: "(1/2)" has length 5, so XX = 89 - 1 + 5 = 93.
                            if (prnBuf[prnBufFront].nd.code.Length > 0)
                            {
                                pB.prn2ge(80f, Y_[i] - 5.3f, "No.", g, fontM_Ss, mBrush[i], pBs);
                                String pageCount = "";
                                if (totalPageCount > 1)
                                {
                                    pageCount = "(" + nowPageCount + "/" + totalPageCount + ")";
                                }

                                float XX = 89f;
                                if (totalPageCount > 1)
                                {
                                    XX = 89f - 1 + pageCount.Length;
                                }

                                pB.prnL3ge(79f, Y_[i] - 4.6f, XX, Y_[i] - 4.6f, g, fontG_S, new Pen(mBrush[i], 3), pBs);

                            }
                        }
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        float y = Y_[i];
                        if (i < 2)
                        {
                            // The substring positions assume the year at 0-3, month at 5-6 and day
                            // at 8-9 of a date accepted by isDate. Only the slip and copy panels
                            // (i < 2) get the date.
                            if (v6.isDate(prnBuf[prnBufFront].nd.date))
                            {
                                String strYear = prnBuf[prnBufFront].nd.date.Substring(0, 4);
                                String strMonth = prnBuf[prnBufFront].nd.date.Substring(5, 2);
                                String strDay = prnBuf[prnBufFront].nd.date.Substring(8, 2);

                                pB.prn2ge(55.4f, y - 4.2f, strYear, g, fontM_Ss, Brushes.Black, pBs);
                                pB.prn2ge(63.4f, y - 4.2f, strMonth, g, fontM_Ss, Brushes.Black, pBs);
                                pB.prn2ge(69.4f, y - 4.2f, strDay, g, fontM_Ss, Brushes.Black, pBs);
                            }
                        }

                        if (prnBuf[prnBufFront].nd.code.Length > 0)
                        {

                            String pageCount = "";
                            if (totalPageCount > 1)
                            {
                                pageCount = "(" + nowPageCount + "/" + totalPageCount + ")";
                            }

                            // The page suffix is printed only on slips of more than one page, at x
                            // 90, after the number.
                            if (totalPageCount > 1)
                            {
                                pB.prn2ge(90, Y_[i] - 5.3f, pageCount, g, fontM_Ss, Brushes.Black, pBs);
                            }

                            pB.prn2ge(83, Y_[i] - 5.3f, v6.prnLeftStr(prnBuf[prnBufFront].nd.code, 8), g, fontM_Ss, Brushes.Black, pBs);
                        }

                    }

                    // Draws the stamp image on the slip and copy panels only, inside try so that a
                    // bad file leaves it out.
                    if (v6.lenDir(prnBuf[prnBufFront].set.hankopath) == true)
                    {
                        try
                        {
                            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(prnBuf[prnBufFront].set.hankopath))
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    float y = i * 19.5f;
                                    y += 2.2f;
                                    // Fits the image in a box 6 units wide and 6 tall in pBs units
                                    // while keeping its aspect ratio: by width first, shrunk if
                                    // too tall, and tall images by height first. Example: xx = yy
                                    // = 10 gives a 60 by 60 box; a 200 by 100 image gets ratio 0.3
                                    // and draws 60 by 30.
                                    double yoko = pBs.xx * 6;
                                    double tate = pBs.yy * 6;
                                    double ratio = yoko / img.Width;
                                    if (ratio * img.Height > tate)
                                    {
                                        ratio = tate / img.Height;
                                    }
                                    if (img.Height > img.Width)
                                    {
                                        ratio = tate / img.Height;
                                        if (ratio * img.Width > yoko)
                                        {
                                            ratio = yoko / img.Width;
                                        }
                                    }
                                    int XX = (int)(ratio * img.Width);
                                    int YY = (int)(ratio * img.Height);
                                    // Placed 87 units from the left edge and 2.2 units plus a
                                    // tenth of a unit below the panel's top offset.
                                    int gazouX = (int)(pBs.x0 + pBs.xx * 87);
                                    int gazouY = (int)(pBs.y0 + pBs.yy * y + pBs.yy / 10);

                                    e.Graphics.DrawImage((System.Drawing.Image)img, gazouX, gazouY, XX, YY);

                                }
                                img.Dispose();
                            }
                        }
                        catch (Exception) { }

                    }

                    // The sender block from the settings goes right-aligned at the top right of
                    // the slip and copy panels.
                    for (int i = 0; i < 2; i++)
                    {
                        float y = i * 19.5f;
                        y += 3;
                        prnPageNormalAddr1(y, prnBuf[prnBufFront].set.addr1, prnBuf[prnBufFront].set.addr2, prnBuf[prnBufFront].set.name, "", prnBuf[prnBufFront].set.tel, fsz, 0, mBrush[i], g, pBs);

                    }

                    // The staff name is right-aligned on all three panels, 16.5 below each panel's
                    // top offset.
                    for (int i = 0; i < 3; i++)
                    {
                        float y = i * 19.5f + 16.5f;

                        if (prnBuf[prnBufFront].nd.staffName.Length > 0)
                        {
                            String fff = "担当:" + prnBuf[prnBufFront].nd.staffName;
                            pB.prn2ge(89 - v6.lenB(fff) * 0.8f, y, fff, g, fontM_Ss, mBrush[i], pBs);
                        }
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        float y = i * 19.5f + 0.5f;
                        // The customer block with the No./TEL line goes on the slip and copy
                        // panels.
                        prnPageNormalAddr2(y, prnBuf[prnBufFront].nd.tksZipCode, prnBuf[prnBufFront].nd.tksAddr1, prnBuf[prnBufFront].nd.tksAddr2, prnBuf[prnBufFront].nd.tksName, prnBuf[prnBufFront].nd.tksNameSub, prnBuf[prnBufFront].nd.tksKeisyo, prnBuf[prnBufFront].nd.tksTel, prnBuf[prnBufFront].nd.tks, fsz, true, Brushes.Black, mBrush[i], g, pBs);

                    }

                    // On the receipt panel the customer appears right-aligned with a TEL: prefix,
                    // and the sender on the left is followed by 宛 only when the customer name is
                    // not empty.
                    string tel = prnBuf[prnBufFront].nd.tksTel;
                    if (tel.Length > 0)
                    {
                        tel = "TEL:" + prnBuf[prnBufFront].nd.tksTel;
                    }

                    prnPageNormalAddr1(42f, prnBuf[prnBufFront].nd.tksAddr1, prnBuf[prnBufFront].nd.tksAddr2, prnBuf[prnBufFront].nd.tksName, prnBuf[prnBufFront].nd.tksNameSub, tel, fsz, 0, Brushes.Black, g, pBs);

                    string atena = "";
                    if (prnBuf[prnBufFront].nd.tksName.Length > 0)
                    {
                        atena = "宛";
                    }
                    // 39.5 is 2 * 19.5 + 0.5, the receipt panel's slot, and both brushes use the
                    // receipt colour.
                    prnPageNormalAddr2(39.5f, "", prnBuf[prnBufFront].set.addr1, prnBuf[prnBufFront].set.addr2, prnBuf[prnBufFront].set.name, "", atena, prnBuf[prnBufFront].nd.tksTel, prnBuf[prnBufFront].nd.tks, fsz, true, mBrush[2], mBrush[2], g, pBs);


                    // flgk becomes true when invoice marking applies to the slip's date and any
                    // line from PrnLine to PrnLine + 5 has taxMode 1 or 3. The note is then
                    // printed on each panel.
                    for (int i = 0; i < 3; i++)
                    {
                        bool flgk = false;

                        if (mmdatasize > 0)
                        {
                            for (int j = 0; j < max; j++)
                            {
                                if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                                {
                                    if (sxPd.PrnLine + j < sxPd.PrnMax)
                                    {
                                        if (prnBuf[prnBufFront].nd.d[sxPd.PrnLine + j].taxMode == 1 || prnBuf[prnBufFront].nd.d[sxPd.PrnLine + j].taxMode == 3) flgk = true;
                                    }
                                }
                            }
                        }
                        prnPageNormalAddr2(i * 19.5f + 0.5f, flgk, fsz, Brushes.Black, mBrush[i], g, pBs);

                    }
                    isAddressAdded = false;
                    
                }

                // Line PrnLine is drawn in all three panels at row `line`; y = panel offset + 7.5
                // + 1.5 * row. Example: panel 1, row 2 gives 19.5 + 7.5 + 3 = 30.
                NDLINE line2 = prnBuf[prnBufFront].nd.d[sxPd.PrnLine];
                for (int i = 0; i < 3; i++)
                {
                    float y = i * 19.5f + 7.5f + line * 1.5f;
                    pB.prn2ge(12, y, line2.code, g, fontG_Ss, Brushes.Black, pBs);

                    string moji = line2.name;

                    // (※) is added only when KZDATE is not empty, the slip date sorts at or after
                    // it, InvoiceModeEnabled is true, and taxMode is 1 or 3.
                    if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                    {
                        if (line2.taxMode == 1 || line2.taxMode == 3) moji += "(※)";
                    }

                    pB.prn2ge(12, y + 0.6f, moji, g, fontG_SS, Brushes.Black, pBs);

                    pB.prn2ge(42, y + 0.3f, v6.prnRightStr(line2.i, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(48, y + 0.3f, v6.prnRightStr(line2.c, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(54, y + 0.3f, v6.prnRightStr(line2.suryo, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(61, y + 0.3f, v6.prnLeftStr(v6.vbStrNarrow(line2.unit), 4), g, fontG_SS, Brushes.Black, pBs);
                    // The receipt panel (i == 2) has no price or amount columns.
                    if (i != 2)
                    {
                        String tanka = line2.tanka;
                        // Zero prices are left blank. Whole numbers print without decimals in
                        // width 8, and fractions print as entered in width 11. Example: "120.00"
                        // prints as 120, while "98.5" prints unchanged.
                        if (v6.decimalValue(tanka) != 0)
                        {
                            if (v6.decimalValue(tanka) == Math.Floor(v6.decimalValue(tanka)))
                            {
                                tanka = v6.decimalValue(tanka).ToString("0");
                                pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 8), g, fontG_SS, Brushes.Black, pBs);
                            }
                            else
                            {
                                pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 11), g, fontG_SS, Brushes.Black, pBs);
                            }
                        }
                        pB.prn2ge(77, y + 0.3f, v6.prnRightStr(v6.setNumStringTxt(line2.kingaku), 11), g, fontG_SS, Brushes.Black, pBs);
                    }

                }
                // Both the row on this page and the shared line index advance; the next page's
                // call continues from PrnLine.
                line++;
                sxPd.PrnLine++;
            }

            // Ends the job once the last line has been drawn, even when the page was full.
            if (sxPd.PrnLine >= sxPd.PrnMax)
            {
                e.HasMorePages = false;
            }

        }

        /// <summary>
        /// Right-aligns up to four lines against x = 89 + addleft: each line starts lenB times 0.8
        /// to the left (times 1 for the bold name line). Empty lines are skipped and use no
        /// vertical space. Formats 5 and 6 pass addleft 10, which moves the edge to 99.
        /// </summary>
        private void prnPageNormalAddr1(float y, string addr1, string addr2, string name, string nameSub, string tel, float basefontsize, float addleft, Brush br, Graphics g, _500_Prn.PRNBASICSETTING pBs)
        {
            float fsz = basefontsize;

            string fontM = _500_Prn.fontMincyo;
            Font fontM_Ss = new Font(fontM, fsz * 0.8f);
            Font fontM_SSB = new Font(fontM, fsz * 0.8f, FontStyle.Bold);
            Font fontM_BL = new Font(fontM, (float)(fsz * 1.0f), FontStyle.Bold);

            if (addr1.Length > 0)
            {
                pB.prn2ge(89 + addleft - v6.lenB(addr1) * 0.8f, y, addr1, g, fontM_Ss, br, pBs);
                y = y + 0.7f;
            }
            if (addr2.Length > 0)
            {
                pB.prn2ge(89 + addleft - v6.lenB(addr2) * 0.8f, y, addr2, g, fontM_Ss, br, pBs);
                y = y + 0.7f;
            }

            // The name and sub-name are joined by one space; with only a sub-name there is no
            // leading space.
            String fff = name;
            if (nameSub.Length > 0)
            {
                if (fff.Length > 0) fff = fff + " ";
                fff = fff + nameSub;
            }
            if (fff.Length > 0)
            {
                pB.prn2ge(89 + addleft - v6.lenB(fff), y, fff, g, fontM_BL, br, pBs);
                y = y + 0.8f;
            }

            if (tel.Length > 0)
            {
                pB.prn2ge(89 + addleft - v6.lenB(tel) * 0.8f, y, tel, g, fontM_Ss, br, pBs);
            }
        }

        /// <summary>
        /// Left-aligned block at x 12: an optional 〒 zip line, two address lines that are always
        /// drawn, then the name lines, with the honorific on the last one and an underline. With
        /// underinfo, a "(No.code TEL:tel)" line is drawn 16 below the starting y.
        /// </summary>
        private void prnPageNormalAddr2(float y, string zipCode, string addr1, string addr2, string name, string nameSub, string keisyo, string tel, string code, float basefontsize, bool underinfo, Brush topBr, Brush bottomBr, Graphics g, _500_Prn.PRNBASICSETTING pBs)
        {
            float y0;
            y0 = y;

            float fsz = basefontsize;

            string fontG = _500_Prn.fontGothic;
            Font fontG_SS = new Font(fontG, fsz * 0.9f);
            Font fontG_BL = new Font(fontG, (float)(fsz * 1.2), FontStyle.Bold);

            string fontM = _500_Prn.fontMincyo;
            Font fontM_SS = new Font(fontM, fsz * 0.9f);

            if (zipCode.Length > 0)
            {
                pB.prn2ge(12, y, "〒" + zipCode, g, fontG_SS, topBr, pBs);
                y = y + 1f;
            }
            // Address lines are drawn and advance y even when empty, so the name position does not
            // depend on them.
            pB.prn2ge(12, y, v6.vbStrNarrow(addr1), g, fontG_SS, topBr, pBs);
            y = y + 0.8f;
            pB.prn2ge(12, y, v6.vbStrNarrow(addr2), g, fontG_SS, topBr, pBs);
            y = y + 1.6f;

            string moji = name;
            if (nameSub.Length > 0)
            {
                if (moji.Length > 0) moji = moji + " ";
                moji = moji + nameSub;
            }

            // With a sub-name there are two name lines, so the block starts half a row higher.
            if (nameSub.Length > 0)
            {
                y = y - 0.5f;
            }

            // Without a sub-name the honorific follows the name and the name is underlined. Text
            // whose lenB exceeds 28 goes through vbStrNarrow. The underline runs from 11 to 14 +
            // lenB * 1.2.
            if (name.Length > 0)
            {
                string moji1 = name;
                if (nameSub.Length == 0)
                {
                    moji1 = moji1 + " " + keisyo;
                }
                if (v6.lenB(moji1) > 28)
                {
                    moji1 = v6.vbStrNarrow(moji1);
                }
                pB.prn2ge(12 + 0, y + 0, moji1, g, fontG_BL, topBr, pBs);
                if (nameSub.Length == 0)
                {
                    pB.prnL3ge(11 + 0, y + 1.2f, 14 + 0 + (float)(v6.lenB(moji1) * 1.2), y + 1.2f, g, fontG_BL, new Pen(topBr, 2), pBs);
                }
                y = y + 1;

            }

            // The sub-name line carries the honorific and the underline instead of the name line.
            if (nameSub.Length > 0)
            {
                string moji2 = nameSub + " " + keisyo;
                if (v6.lenB(moji2) > 28)
                {
                    moji2 = v6.vbStrNarrow(moji2);
                }
                pB.prn2ge(12, y, moji2, g, fontG_BL, topBr, pBs);
                pB.prnL3ge(11 + 0, y + 1.2f, 14 + 0 + (float)(v6.lenB(moji2) * 1.2), y + 1.2f, g, fontG_BL, new Pen(topBr, 2), pBs);

            }

            if (underinfo == true)
            {
                if (tel.Length > 0 || code.Length > 0)
                {
                    // Example: code "123" and tel "555" give "(No.123 TEL:555)"; with tel only,
                    // the result is "(TEL:555)" with no leading space.
                    string moji2 = "(";
                    string sp = "";
                    if (code.Length > 0)
                    {
                        moji2 = moji2 + "No." + code;
                        sp = " ";

                    }
                    if (tel.Length > 0)
                    {
                        moji2 = moji2 + sp + "TEL:" + tel;
                    }
                    moji2 += ")";
                    pB.prn2ge(12 + 0, y0 + 16, moji2, g, fontM_SS, bottomBr, pBs);

                }
            }

        }

        /// <summary>
        /// Prints the reduced-rate note 17 units below y only when keigen is true; otherwise it
        /// draws nothing.
        /// </summary>
        private void prnPageNormalAddr2(float y, bool keigen, float basefontsize, Brush topBr, Brush bottomBr, Graphics g, _500_Prn.PRNBASICSETTING pBs)
        {
            float y0;
            y0 = y;

            float fsz = basefontsize;

            string fontM = _500_Prn.fontMincyo;
            Font fontM_SS = new Font(fontM, fsz * 0.9f);

            if (keigen == true)
            {
                pB.prn2ge(12 + 0, y0 + 17, "※は軽減税率対象です", g, fontM_SS, bottomBr, pBs);
            }
        }

        /// <summary>
        /// Format 5 page for a queued job: three panels 22 apart, each with a code grid and stamp
        /// cell above a six-row table and a subtotal, tax and total box below it. All three panels
        /// repeat the lines. Each page prints its own subtotal, and the tax and total print only
        /// when the last line has been drawn.
        /// </summary>
        private void prnPageNormal_type5(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            float fsz = 10.5f;

            string fontG = _500_Prn.fontGothic;
            Font fontG_S = new Font(fontG, fsz);
            Font fontG_Ss = new Font(fontG, fsz * 0.8f);
            Font fontG_SS = new Font(fontG, fsz * 0.9f);

            string fontM = _500_Prn.fontMincyo;
            Font fontM_S = new Font(fontM, fsz);
            Font fontM_Ss = new Font(fontM, fsz * 0.8f);
            Font fontM_BL = new Font(fontM, fsz, FontStyle.Bold);

            _500_Prn.PRNBASICSETTING pBs = pB.prnBasicSettingInitialize(e, g, fontG_S);

            Brush[] mBrush = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };

            if (v6.intValue(prnBuf[prnBufFront].set.colorMode) == 1)
            {

                mBrush[0] = Brushes.Blue;
                mBrush[1] = Brushes.Green;
                mBrush[2] = Brushes.Red;
            }

            // Table tops are 6, 28 and 50, so the panels are 22 apart, matching the i * 22 offsets
            // below.
            float[] Y_ = new float[3] { 6, 6 + 22, 6 + 2 * 22 };

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 6;

            // Reset on every page, so the subtotal printed covers only this page's lines.
            denpyomintotal = 0;
            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (isAddressAdded == true)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    string[] mojiret = new string[3] { "納  品  書", "納品書(控)", "物品受領証" };

                    for (int ii = 0; ii < 3; ii++)
                    {

                        float y = Y_[ii];
                        y -= 5.5f;
                        pB.prn2ge(55.4f, y, mojiret[ii], g, fontM_BL, mBrush[ii], pBs);
                        pB.prnL3ge(54, y + 0.9f, 66, y + 0.9f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);
                        pB.prn2ge(54.4f, y + 1.3f, "       年     月     日", g, fontM_Ss, mBrush[ii], pBs);
                        y += 5.5f;

                        y = Y_[ii];
                        float y2 = y + 10.5f;
                        pB.prnL3geRoundBox(10f, y, 102f, y2, 3f, 12f, g, new Pen(mBrush[ii], 5), pBs);
                        pB.prnL3ge(10f, y + 1.5f, 102f, y + 1.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);

                        // Six row lines, the column lines, then a totals box from x 59 to 90 under
                        // the table, with its rows 1, 2 and 3.5 below the last row line.
                        for (int j = 0; j < max; j++)
                        {
                            pB.prnL3ge(10f, y + 1.5f + j * 1.5f, 102f, y + 1.5f + j * 1.5f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);

                        }
                        pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f, 76f, 90f }, y, y2, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(59, y + 1.5f + 1.5f * max + 1f, 90, y + 1.5f + 1.5f * max + 1f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                        pB.prnL3ge(59, y + 1.5f + 1.5f * max + 2f, 90, y + 1.5f + 1.5f * max + 2f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                        pB.prnL3ge(59, y + 1.5f + 1.5f * max + 3.5f, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                        pB.prnL3ge(59, y + 1.5f + 1.5f * max, 59, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                        pB.prnL3ge(76, y + 1.5f + 1.5f * max, 76, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                        pB.prnL3ge(90, y + 1.5f + 1.5f * max, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);

                        pB.prn2ge(18f, y + 0.25f, "商\u3000\u3000\u3000\u3000\u3000\u3000品", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(42.5f, y + 0.25f, "入数", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(49f, y + 0.25f, "ｹｰｽ", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(54.5f, y + 0.25f, "数量", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(60f, y + 0.25f, "単位", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(67.7f, y + 0.25f, "単  価", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(79.5f, y + 0.25f, "金\u3000\u3000額", g, fontM_S, mBrush[ii], pBs);
                        // Set once per job in prnNormal from all of the slip's lines, so every
                        // page shows the same columns.
                        if (uritankaari == true)
                        {
                            pB.prn2ge(93.5f, y + 0.25f, "売単価", g, fontM_S, mBrush[ii], pBs);
                        }
                        pB.prn2ge(64.2f, y + 1.5f + 1.5f * max, "小\u3000\u3000計", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 1f, "消費税額", g, fontM_S, mBrush[ii], pBs);
                        pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 2.3f, "合\u3000\u3000計", g, fontM_S, mBrush[ii], pBs);

                        if (prnBuf[prnBufFront].nd.code.Length > 0)
                        {
                            pB.prn2ge(90f, Y_[ii] - 5.3f, "No.", g, fontM_Ss, mBrush[ii], pBs);
                            String pageCount = "";
                            if (totalPageCount > 1)
                            {
                                pageCount = "(" + nowPageCount + "/" + totalPageCount + ")";
                            }

                            float XX = 101f;
                            if (totalPageCount > 1)
                            {
                                XX = 101f - 1 + pageCount.Length;
                            }

                            pB.prnL3ge(89f, Y_[ii] - 4.6f, XX, Y_[ii] - 4.6f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);

                        }
                        pB.prn2ge(42f, Y_[ii] - 3.3f, "社・店コード", g, fontM_Ss, mBrush[ii], pBs);
                        pB.prn2ge(42.2f, Y_[ii] - 2.5f, v6.prnRightStr(prnBuf[prnBufFront].nd.tksSMCode, 12), g, fontG_Ss, Brushes.Black, pBs);
                        pB.prn2ge(54, Y_[ii] - 3.3f, "分類コード", g, fontM_Ss, mBrush[ii], pBs);
                        pB.prn2ge(56.5f, Y_[ii] - 2.5f, v6.prnRightStr(prnBuf[prnBufFront].nd.tksBunriCode, 4), g, fontG_Ss, Brushes.Black, pBs);
                        pB.prn2ge(44, Y_[ii] - 1.77f, "伝票区分", g, fontM_Ss, mBrush[ii], pBs);
                        pB.prn2ge(46.5f, Y_[ii] - 1.05f, v6.prnRightStr(prnBuf[prnBufFront].nd.tksDenpyoClassCode, 2), g, fontG_Ss, Brushes.Black, pBs);
                        pB.prn2ge(53, Y_[ii] - 1.77f, "取引先コード", g, fontM_Ss, mBrush[ii], pBs);
                        pB.prn2ge(55, Y_[ii] - 1.05f, v6.prnRightStr(prnBuf[prnBufFront].nd.tksTksCode, 8), g, fontG_Ss, Brushes.Black, pBs);
                        pB.prn2ge(65, Y_[ii] - 3.3f, "受領印", g, fontM_Ss, mBrush[ii], pBs);
                        pB.prnL3ge(41, Y_[ii] - 3.25f, 41 + 30.0f, Y_[ii] - 3.25f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41, Y_[ii] - 2.5f, 41 + 30.0f, Y_[ii] - 2.5f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41, Y_[ii] - 1.75f, 41 + 21.5f, Y_[ii] - 1.75f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41, Y_[ii] - 1.0f, 41 + 21.5f, Y_[ii] - 1f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41, Y_[ii] - 0.3f, 41 + 30.0f, Y_[ii] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41, Y_[ii] - 3.25f, 41, Y_[ii] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41 + 10.8f, Y_[ii] - 3.25f, 41 + 10.8f, Y_[ii] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41 + 21.5f, Y_[ii] - 3.25f, 41 + 21.5f, Y_[ii] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                        pB.prnL3ge(41 + 30f, Y_[ii] - 3.25f, 41 + 30f, Y_[ii] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);

                    }

                    for (int ii = 0; ii < 3; ii++)
                    {
                        float y = Y_[ii];
                        // Unlike format 1, all three panels carry the date and number here.
                        if (v6.isDate(prnBuf[prnBufFront].nd.date))
                        {
                            String strYear = prnBuf[prnBufFront].nd.date.Substring(0, 4);
                            String strMonth = prnBuf[prnBufFront].nd.date.Substring(5, 2);
                            String strDay = prnBuf[prnBufFront].nd.date.Substring(8, 2);

                            pB.prn2ge(55.4f, y - 4.2f, strYear, g, fontM_Ss, Brushes.Black, pBs);
                            pB.prn2ge(63.4f, y - 4.2f, strMonth, g, fontM_Ss, Brushes.Black, pBs);
                            pB.prn2ge(69.4f, y - 4.2f, strDay, g, fontM_Ss, Brushes.Black, pBs);
                        }

                        if (prnBuf[prnBufFront].nd.code.Length > 0)
                        {
                            string pageCount = "";
                            if (totalPageCount > 1)
                            {
                                pageCount = "(" + nowPageCount + "/" + totalPageCount + ")";
                            }

                            if (totalPageCount > 1)
                            {
                                pB.prn2ge(100, Y_[ii] - 5.3f, pageCount, g, fontM_Ss, Brushes.Black, pBs);
                            }

                            pB.prn2ge(93, Y_[ii] - 5.3f, v6.prnLeftStr(prnBuf[prnBufFront].nd.code, 8), g, fontM_Ss, Brushes.Black, pBs);

                        }
                    }

                    if (v6.lenDir(prnBuf[prnBufFront].set.hankopath) == true)
                    {
                        try
                        {
                            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(prnBuf[prnBufFront].set.hankopath))
                            {
                                // Same fitting as in format 1, but with an 8-unit box at x 98,
                                // drawn on all three panels.
                                for (int i = 0; i < 3; i++)
                                {
                                    float y = i * 22f;
                                    y += 2.2f;
                                    double yoko = pBs.xx * 8;
                                    double tate = pBs.yy * 8;
                                    double ratio = yoko / img.Width;
                                    if (ratio * img.Height > tate)
                                    {
                                        ratio = tate / img.Height;
                                    }
                                    if (img.Height > img.Width)
                                    {
                                        ratio = tate / img.Height;
                                        if (ratio * img.Width > yoko)
                                        {
                                            ratio = yoko / img.Width;
                                        }
                                    }
                                    int XX = (int)(ratio * img.Width);
                                    int YY = (int)(ratio * img.Height);
                                    int gazouX = (int)(pBs.x0 + pBs.xx * 98);
                                    int gazouY = (int)(pBs.y0 + pBs.yy * y + pBs.yy / 10);

                                    e.Graphics.DrawImage((System.Drawing.Image)img, gazouX, gazouY, XX, YY);

                                }
                                img.Dispose();
                            }
                        }
                        catch (Exception) { }

                    }

                    for (int i = 0; i < 3; i++)
                    {
                        float y = i * 22f;
                        y += 3;
                        // addleft 10 right-aligns the sender block at 99, to suit the wider
                        // 102-unit frame.
                        prnPageNormalAddr1(y, prnBuf[prnBufFront].set.addr1, prnBuf[prnBufFront].set.addr2, prnBuf[prnBufFront].set.name, "", prnBuf[prnBufFront].set.tel, fsz, 10, mBrush[i], g, pBs);

                    }

                    for (int i = 0; i < 3; i++)
                    {
                        float y = i * 22f + 0.5f;
                        // underinfo is false, so format 5 prints no No./TEL line under the
                        // customer.
                        prnPageNormalAddr2(y, prnBuf[prnBufFront].nd.tksZipCode, prnBuf[prnBufFront].nd.tksAddr1, prnBuf[prnBufFront].nd.tksAddr2, prnBuf[prnBufFront].nd.tksName, prnBuf[prnBufFront].nd.tksNameSub, prnBuf[prnBufFront].nd.tksKeisyo, prnBuf[prnBufFront].nd.tksTel, prnBuf[prnBufFront].nd.tks, fsz, false, Brushes.Black, mBrush[i], g, pBs);

                    }

                    isAddressAdded = false;
                }

                NDLINE line2 = prnBuf[prnBufFront].nd.d[sxPd.PrnLine];
                for (int i = 0; i < 3; i++)
                {
                    float y = i * 22f + 7.5f + line * 1.5f;
                    pB.prn2ge(12, y, line2.code, g, fontG_Ss, Brushes.Black, pBs);

                    string moji = line2.name;

                    if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                    {
                        if (line2.taxMode == 1 || line2.taxMode == 3) moji += "(※)";
                    }

                    pB.prn2ge(12, y + 0.6f, moji, g, fontG_SS, Brushes.Black, pBs);

                    pB.prn2ge(42, y + 0.3f, v6.prnRightStr(line2.i, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(48, y + 0.3f, v6.prnRightStr(line2.c, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(54, y + 0.3f, v6.prnRightStr(line2.suryo, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(61, y + 0.3f, v6.prnLeftStr(v6.vbStrNarrow(line2.unit), 4), g, fontG_SS, Brushes.Black, pBs);
                    {
                        String tanka = line2.tanka;
                        if (v6.decimalValue(tanka) != 0)
                        {
                            if (v6.decimalValue(tanka) == Math.Floor(v6.decimalValue(tanka)))
                            {
                                tanka = v6.decimalValue(tanka).ToString("0");
                                pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 8), g, fontG_SS, Brushes.Black, pBs);
                            }
                            else
                            {
                                pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 11), g, fontG_SS, Brushes.Black, pBs);
                            }
                        }
                        // The amount is right-aligned in width 12 at x 78. The 売単価 value goes at x
                        // 92 only when the slip has a nonzero senpoUriTanka somewhere.
                        pB.prn2ge(78, y + 0.3f, v6.prnRightStr(v6.setNumStringTxt(line2.kingaku), 12), g, fontG_SS, Brushes.Black, pBs);
                        if (uritankaari == true)
                        {
                            pB.prn2ge(92, y + 0.3f, v6.prnRightStr(line2.senpoUriTanka, 10), g, fontG_SS, Brushes.Black, pBs);
                        }
                    }

                }
                // Running subtotal for this page. Example: kingaku 1000 and 500 give 1500.
                denpyomintotal += v6.decimalValue(line2.kingaku);
                line++;
                sxPd.PrnLine++;
            }

            // On the last page all three panels print the subtotal, tax1 and uritotal. tax1
            // containing '(' prints as stored in width 13; otherwise it is formatted by
            // setNumStringTxt in width 12.
            if (sxPd.PrnLine >= sxPd.PrnMax)
            {

                for (int i = 0; i < 3; i++)
                {
                    float Y = Y_[i];
                    pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);
                    if (prnBuf[prnBufFront].nd.tax1.Contains("("))
                    {
                        pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr(prnBuf[prnBufFront].nd.tax1, 13), g, fontG_SS, Brushes.Black, pBs);
                    }
                    else
                    {
                        pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr(v6.setNumStringTxt(prnBuf[prnBufFront].nd.tax1), 12), g, fontG_SS, Brushes.Black, pBs);
                    }
                    pB.prn2ge(78, Y + 1.5f + 1.5f * max + 2.3f, v6.prnRightStr(v6.setNumStringTxt(prnBuf[prnBufFront].nd.uritotal), 12), g, fontG_SS, Brushes.Black, pBs);
                }

                e.HasMorePages = false;
            }
            else
            {
                // Pages before the last print only the page subtotal and leave tax and total
                // blank.
                for (int i = 0; i < 3; i++)
                {
                    float Y = Y_[i];
                    pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);
                }
            }
        }

        /// <summary>
        /// Format 6 page for a queued job: a combined slip and invoice panel and its copy, each
        /// with a table and totals box, plus a receipt panel without a table that shows the total
        /// in large type. Lines are drawn only in the first two panels; the receipt amounts print
        /// on the last page.
        /// </summary>
        private void prnPageNormal_type6(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            float fsz = 10.5f;

            string fontG = _500_Prn.fontGothic;
            Font fontG_S = new Font(fontG, fsz);
            Font fontG_Ss = new Font(fontG, fsz * 0.8f);
            Font fontG_SS = new Font(fontG, fsz * 0.9f);
            Font fontG_BLL = new Font(fontG, fsz * 1.8f, FontStyle.Bold);

            string fontM = _500_Prn.fontMincyo;
            Font fontM_S = new Font(fontM, fsz);
            Font fontM_Ss = new Font(fontM, fsz * 0.8f);
            Font fontM_BL = new Font(fontM, fsz, FontStyle.Bold);


            _500_Prn.PRNBASICSETTING pBs = pB.prnBasicSettingInitialize(e, g, fontG_S);

            Brush[] mBrush = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };

            if (v6.intValue(prnBuf[prnBufFront].set.colorMode) == 1)
            {

                mBrush[0] = Brushes.Blue;
                mBrush[1] = Brushes.Green;
                // The third panel stays black in colour mode as well.
                mBrush[2] = Brushes.Black;
            }

            float[] Y_ = new float[3] { 6, 6 + 22, 6 + 2 * 22 };

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 6;

            denpyomintotal = 0;
            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (isAddressAdded == true)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    {
                        string[] mojiret = new string[3] { "\u3000納品書 兼 御請求書", "納品書 兼 御請求書(控)", "\u3000領\u3000\u3000\u3000収\u3000\u3000\u3000証" };

                        for (int i2 = 0; i2 < 3; i2++)
                        {

                            float y = Y_[i2];
                            y -= 5.5f;
                            pB.prn2ge(52.4f, y, mojiret[i2], g, fontM_BL, mBrush[i2], pBs);
                            pB.prnL3ge(52f, y + 0.9f, 74, y + 0.9f, g, fontG_S, new Pen(mBrush[i2], 3), pBs);
                            pB.prn2ge(54.4f, y + 1.3f, "       年     月     日", g, fontM_Ss, mBrush[i2], pBs);
                            y += 5.5f;
                        }

                        for (int i = 0; i < 2; i++)
                        {
                            float y = Y_[i];
                            float y2 = y + 10.5f;
                            pB.prnL3geRoundBox(10f, y, 102f, y2, 3f, 12f, g, new Pen(mBrush[i], 5), pBs);
                            pB.prnL3ge(10f, y + 1.5f, 102f, y + 1.5f, g, fontG_S, new Pen(mBrush[i], 5), pBs);

                            for (int j = 0; j < max; j++)
                            {
                                pB.prnL3ge(10f, y + 1.5f + j * 1.5f, 102f, y + 1.5f + j * 1.5f, g, fontG_S, new Pen(mBrush[i], 2), pBs);

                            }
                            pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f, 76f, 90f }, y, y2, g, fontG_S, new Pen(mBrush[i], 2), pBs);
                            pB.prnL3ge(59, y + 1.5f + 1.5f * max + 1f, 90, y + 1.5f + 1.5f * max + 1f, g, fontG_S, new Pen(mBrush[i], 5), pBs);
                            pB.prnL3ge(59, y + 1.5f + 1.5f * max + 2f, 90, y + 1.5f + 1.5f * max + 2f, g, fontG_S, new Pen(mBrush[i], 5), pBs);
                            pB.prnL3ge(59, y + 1.5f + 1.5f * max + 3.5f, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[i], 5), pBs);
                            pB.prnL3ge(59, y + 1.5f + 1.5f * max, 59, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[i], 5), pBs);
                            pB.prnL3ge(76, y + 1.5f + 1.5f * max, 76, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[i], 5), pBs);
                            pB.prnL3ge(90, y + 1.5f + 1.5f * max, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[i], 5), pBs);

                            pB.prn2ge(18f, y + 0.25f, "商\u3000\u3000\u3000\u3000\u3000\u3000品", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(42.5f, y + 0.25f, "入数", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(49f, y + 0.25f, "ｹｰｽ", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(54.5f, y + 0.25f, "数量", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(60f, y + 0.25f, "単位", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(67.7f, y + 0.25f, "単  価", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(79.5f, y + 0.25f, "金\u3000\u3000額", g, fontM_S, mBrush[i], pBs);
                            if (uritankaari == true)
                            {
                                pB.prn2ge(93.5f, y + 0.25f, "売単価", g, fontM_S, mBrush[i], pBs);
                            }
                            pB.prn2ge(64.2f, y + 1.5f + 1.5f * max, "小\u3000\u3000計", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 1f, "消費税額", g, fontM_S, mBrush[i], pBs);
                            pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 2.3f, "合\u3000\u3000計", g, fontM_S, mBrush[i], pBs);

                            if (prnBuf[prnBufFront].nd.code.Length > 0)
                            {
                                pB.prn2ge(90f, Y_[i] - 5.3f, "No.", g, fontM_Ss, mBrush[i], pBs);
                                String pageCount = "";
                                if (totalPageCount > 1)
                                {
                                    pageCount = "(" + nowPageCount + "/" + totalPageCount + ")";
                                }

                                float XX = 101f;
                                if (totalPageCount > 1)
                                {
                                    XX = 101f - 1 + pageCount.Length;
                                }

                                pB.prnL3ge(89f, Y_[i] - 4.6f, XX, Y_[i] - 4.6f, g, fontG_S, new Pen(mBrush[i], 3), pBs);

                            }
                        }
                        {
                            // Receipt panel body: an underline for the amount, a 内 消費税額 bracket
                            // whose gap receives tax1, and the receipt sentence.
                            float y = Y_[2] + 1;

                            pB.prnL3ge(47, y + 2 + 0.7f, 80f, y + 2 + 0.7f, g, fontG_S, new Pen(mBrush[2], 5), pBs);
                            pB.prn2ge(50f, y + 3f, "(内 消費税額                 )", g, fontM_S, mBrush[2], pBs);
                            pB.prn2ge(50, y + 5f, "上記金額、正に領収いたしました。", g, fontM_S, mBrush[2], pBs);
                        }
                        // Dates and numbers go only on the first two panels.
                        for (int i = 0; i < 3; i++)
                        {
                            if (i < 2)
                            {
                                float y = Y_[i];
                                if (v6.isDate(prnBuf[prnBufFront].nd.date))
                                {
                                    String strYear = prnBuf[prnBufFront].nd.date.Substring(0, 4);
                                    String strMonth = prnBuf[prnBufFront].nd.date.Substring(5, 2);
                                    String strDay = prnBuf[prnBufFront].nd.date.Substring(8, 2);

                                    pB.prn2ge(55.4f, y - 4.2f, strYear, g, fontM_Ss, Brushes.Black, pBs);
                                    pB.prn2ge(63.4f, y - 4.2f, strMonth, g, fontM_Ss, Brushes.Black, pBs);
                                    pB.prn2ge(69.4f, y - 4.2f, strDay, g, fontM_Ss, Brushes.Black, pBs);
                                }

                                if (prnBuf[prnBufFront].nd.code.Length > 0)
                                {

                                    string pageCount = "";
                                    if (totalPageCount > 1)
                                    {
                                        pageCount = "(" + nowPageCount + "/" + totalPageCount + ")";
                                    }

                                    if (totalPageCount > 1)
                                    {
                                        pB.prn2ge(100, Y_[i] - 5.3f, pageCount, g, fontM_Ss, Brushes.Black, pBs);
                                    }

                                    pB.prn2ge(93, Y_[i] - 5.3f, v6.prnLeftStr(prnBuf[prnBufFront].nd.code, 8), g, fontM_Ss, Brushes.Black, pBs);
                                }
                            }
                        }

                        if (v6.lenDir(prnBuf[prnBufFront].set.hankopath) == true)
                        {
                            try
                            {
                                using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(prnBuf[prnBufFront].set.hankopath))
                                {
                                    for (int i = 0; i < 3; i++)
                                    {
                                        float y = i * 22f;
                                        y += 2.2f;
                                        // The receipt stamp moves 13.5 further down, below the
                                        // receipt text.
                                        if (i == 2) y = y + 13.5f;
                                        double yoko = pBs.xx * 8;
                                        double tate = pBs.yy * 8;
                                        double ratio = yoko / img.Width;
                                        if (ratio * img.Height > tate)
                                        {
                                            ratio = tate / img.Height;
                                        }
                                        if (img.Height > img.Width)
                                        {
                                            ratio = tate / img.Height;
                                            if (ratio * img.Width > yoko)
                                            {
                                                ratio = yoko / img.Width;
                                            }
                                        }
                                        int XX = (int)(ratio * img.Width);
                                        int YY = (int)(ratio * img.Height);
                                        int gazouX = (int)(pBs.x0 + pBs.xx * 98);
                                        int gazouY = (int)(pBs.y0 + pBs.yy * y + pBs.yy / 10);

                                        e.Graphics.DrawImage((System.Drawing.Image)img, gazouX, gazouY, XX, YY);

                                    }
                                    img.Dispose();
                                }
                            }
                            catch (Exception) { }

                        }

                        for (int i = 0; i < 3; i++)
                        {
                            float y = i * 22f;
                            y += 3;
                            // The receipt panel's sender block moves 13 down, below the receipt
                            // text.
                            if (i == 2) y = y + 13;
                            prnPageNormalAddr1(y, prnBuf[prnBufFront].set.addr1, prnBuf[prnBufFront].set.addr2, prnBuf[prnBufFront].set.name, "", prnBuf[prnBufFront].set.tel, fsz, 10, mBrush[i], g, pBs);

                        }

                        for (int i = 0; i < 3; i++)
                        {
                            float y = i * 22f + 0.5f;
                            float fsz2 = fsz;
                            bool underinfo = true;
                            // The receipt panel's customer block sits 1.5 lower, uses a font 5%
                            // larger, and has no No./TEL line.
                            if (i == 2)
                            {
                                y = y + 1.5f;
                                fsz2 = fsz2 * 1.05f;
                                underinfo = false;
                            }

                            prnPageNormalAddr2(y, prnBuf[prnBufFront].nd.tksZipCode, prnBuf[prnBufFront].nd.tksAddr1, prnBuf[prnBufFront].nd.tksAddr2, prnBuf[prnBufFront].nd.tksName, prnBuf[prnBufFront].nd.tksNameSub, prnBuf[prnBufFront].nd.tksKeisyo, prnBuf[prnBufFront].nd.tksTel, prnBuf[prnBufFront].nd.tks, fsz2, underinfo, Brushes.Black, mBrush[i], g, pBs);

                        }

                        isAddressAdded = false;

                    }
                }

                NDLINE line2 = prnBuf[prnBufFront].nd.d[sxPd.PrnLine];
                // Lines go only into the two table panels; the receipt panel has no table.
                for (int i = 0; i < 2; i++)
                {
                    float y = i * 22f + 7.5f + line * 1.5f;
                    pB.prn2ge(12, y, line2.code, g, fontG_Ss, Brushes.Black, pBs);

                    string moji = line2.name;

                    if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                    {
                        if (line2.taxMode == 1 || line2.taxMode == 3) moji += "(※)";
                    }

                    pB.prn2ge(12, y + 0.6f, moji, g, fontG_SS, Brushes.Black, pBs);

                    pB.prn2ge(42, y + 0.3f, v6.prnRightStr(line2.i, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(48, y + 0.3f, v6.prnRightStr(line2.c, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(54, y + 0.3f, v6.prnRightStr(line2.suryo, 5), g, fontG_SS, Brushes.Black, pBs);
                    pB.prn2ge(61, y + 0.3f, v6.prnLeftStr(v6.vbStrNarrow(line2.unit), 4), g, fontG_SS, Brushes.Black, pBs);
                    {
                        String tanka = line2.tanka;
                        if (v6.decimalValue(tanka) != 0)
                        {
                            if (v6.decimalValue(tanka) == Math.Floor(v6.decimalValue(tanka)))
                            {
                                tanka = v6.decimalValue(tanka).ToString("0");
                                pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 8), g, fontG_SS, Brushes.Black, pBs);
                            }
                            else
                            {
                                pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 11), g, fontG_SS, Brushes.Black, pBs);
                            }
                        }
                        pB.prn2ge(78, y + 0.3f, v6.prnRightStr(v6.setNumStringTxt(line2.kingaku), 12), g, fontG_SS, Brushes.Black, pBs);
                        if (uritankaari == true)
                        {
                            pB.prn2ge(92, y + 0.3f, v6.prnRightStr(line2.senpoUriTanka, 10), g, fontG_SS, Brushes.Black, pBs);
                        }
                    }
                }
                denpyomintotal += v6.decimalValue(line2.kingaku);


                line++;
                sxPd.PrnLine++;
            }

            if (sxPd.PrnLine >= sxPd.PrnMax)
            {

                // Table totals for the first two panels, with the same tax1 rule as in format 5.
                for (int i = 0; i < 2; i++)
                {
                    float Y = Y_[i];
                    pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);
                    if (prnBuf[prnBufFront].nd.tax1.Contains("("))
                    {
                        pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr(prnBuf[prnBufFront].nd.tax1, 13), g, fontG_SS, Brushes.Black, pBs);
                    }
                    else
                    {
                        pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr(v6.setNumStringTxt(prnBuf[prnBufFront].nd.tax1), 12), g, fontG_SS, Brushes.Black, pBs);
                    }
                    pB.prn2ge(78, Y + 1.5f + 1.5f * max + 2.3f, v6.prnRightStr(v6.setNumStringTxt(prnBuf[prnBufFront].nd.uritotal), 12), g, fontG_SS, Brushes.Black, pBs);
                }

                {
                    // Receipt amount: a backslash, uritotal and ".-" in bold type 1.8 times the
                    // base size, width 14, followed by tax1 in the bracket gap.
                    float Y = Y_[2] + 1;
                    pB.prn2ge(52f, Y + 1, v6.prnRightStr("\\" + v6.setNumStringTxt(prnBuf[prnBufFront].nd.uritotal) + ".-", 14), g, fontG_BLL, mBrush[2], pBs);
                    pB.prn2ge(65, Y + 3f, v6.prnRightStr(v6.setNumStringTxt(prnBuf[prnBufFront].nd.tax1), 11), g, fontG_S, mBrush[2], pBs);
                }

                e.HasMorePages = false;
            }
            else
            {
                // Pages before the last print only the page subtotal, in the two table panels.
                for (int i = 0; i < 2; i++)
                {
                    float Y = Y_[i];
                    pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);
                }
            }
        }

        /// <summary>
        /// Format 3 page for a preprinted form: prn2dotImpact places text at fixed positions, six
        /// lines per page. The header is drawn once per page, and the real totals print only on the
        /// last page, while earlier pages get asterisks in the total fields.
        /// </summary>
        private void prnPageC1(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            float fsz = 11.5f;

            Font fontM_S = new Font(_500_Prn.fontMincyo, fsz);

            pB.prnBasicSettingInitialize(e, g, fontM_S);

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 6;
            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (isAddressAdded == true)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    if (v6.lenDir(prnBuf[prnBufFront].set.hankopath) == true)
                    {
                        try
                        {
                            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(prnBuf[prnBufFront].set.hankopath))
                            {
                                // The ratio makes the drawn width exactly 96 with the height in
                                // proportion. Example: 192 by 96 draws 96 by 48 at the fixed spot.
                                for (int i = 0; i < 2; i++)
                                {
                                    double ratio = 96d / img.Width;
                                    int XX = (int)(ratio * img.Width);
                                    int YY = (int)(ratio * img.Height);
                                    e.Graphics.DrawImage((System.Drawing.Image)img, 1300, 120, XX, YY);
                                }
                                img.Dispose();
                            }
                        }
                        catch (Exception) { }
                    }

                    PRNBUF buf = prnBuf[prnBufFront];
                    pB.prn2dotImpact(4f, 5f, v6.prnLeftStrX(buf.nd.tksName, 18), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(65f, 6f, v6.prnLeftStrX(buf.set.name, 18), g, fontM_S, Brushes.Black);

                    // Number field for a one-page slip: the code padded to width 8 between spaces.
                    // With more pages the code shrinks to width 5 plus "(n/total)"; codes longer
                    // than 5 keep width 8 followed by only the page number. Example: "123", page 2
                    // of 3 gives prnRightStr("123", 5) + "(2/3)".
                    String pageCount = " " + v6.prnRightStr(buf.nd.code, 8) + " ";
                    if (totalPageCount > 1)
                    {
                        pageCount = v6.prnRightStr(buf.nd.code, 5) + "(" + nowPageCount + "/" + totalPageCount + ")";
                        if (buf.nd.code.Length > 5)
                        {
                            pageCount = v6.prnRightStr(buf.nd.code, 8) + " " + nowPageCount;
                        }
                    }
                    pB.prn2dotImpact(4f, 7f, v6.prnLeftStrX(buf.nd.tksNameSub, 18), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(25f, 7f, v6.prnRightStr(buf.nd.tksSMCode, 8), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(36f, 7f, v6.prnLeftStr(buf.nd.tksBunriCode, 3), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(41f, 7f, v6.prnLeftStr(buf.nd.tksDenpyoClassCode, 2), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(43.3f, 7f, v6.prnRightStr(pageCount, 10), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(54.8f, 7f, v6.prnRightStr(buf.nd.tksTksCode, 5), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(84.4f, 7f, v6.prnLeftStrX(v6.dateShort6(buf.nd.haccyuDate), 6), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(91.2f, 7f, v6.prnLeftStrX(v6.dateShort6(buf.nd.date), 6), g, fontM_S, Brushes.Black);

                    isAddressAdded = false;
                }

                NDLINE line2 = prnBuf[prnBufFront].nd.d[sxPd.PrnLine];
                // Rows are 2 units apart from 11.5, so the sixth row lands at 21.5 and the totals
                // row sits at 23.3.
                float y = 11.5f + 2f * line;
                String moji = line2.code;
                // Codes shorter than 13 get two leading spaces and one trailing space before the
                // width-13 field.
                if (moji.Length < 13) moji = "  " + moji + " ";

                String name = line2.name;
                if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                {
                    if (line2.taxMode == 1 || line2.taxMode == 3) name += "(※)";
                }

                pB.prn2dotImpact(2f, y, v6.prnLeftStrX(name, 22), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(25f, y, v6.prnLeftStrX(moji, 13), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(39f, y, v6.prnRightStr(line2.i, 5), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(45f, y, v6.prnRightStr(line2.c, 3), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(49f, y, v6.prnLeftStrX(line2.unit, 3), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(51.8f, y, v6.prnRightStr(line2.suryo, 5), g, fontM_S, Brushes.Black);
                // The price is scaled by two digits (round 2, width 8); the money columns are
                // whole numbers in widths 9, 6 and 9.
                pB.prn2dotImpact(70f, y, kingakumarumeStr(line2.tanka, 2, 8), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(77.7f, y, kingakumarumeStr(line2.kingaku, 0, 9), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(86.3f, y, kingakumarumeStr(line2.senpoUriTanka, 0, 6), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(92f, y, kingakumarumeStr(line2.senpoUriKingaku, 0, 9), g, fontM_S, Brushes.Black);

                line++;
                sxPd.PrnLine++;
            }

            if (sxPd.PrnLine >= sxPd.PrnMax)
            {
                e.HasMorePages = false;
            }

            // When another page follows, the total fields get asterisks and the real totals are
            // held back.
            if (e.HasMorePages)
            {
                pB.prn2dotImpact(51.8f, 23.3f, "*****", g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(78.7f, 23.3f, "********", g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(93f, 23.3f, "********", g, fontM_S, Brushes.Black);
                return;
            }

            pB.prn2dotImpact(51.8f, 23.3f, kingakumarumeStr(prnBuf[prnBufFront].nd.suryoTotal, 0, 5), g, fontM_S, Brushes.Black);
            pB.prn2dotImpact(77.7f, 23.3f, kingakumarumeStr(prnBuf[prnBufFront].nd.kingakuTotal, 0, 9), g, fontM_S, Brushes.Black);
            pB.prn2dotImpact(92f, 23.3f, kingakumarumeStr(prnBuf[prnBufFront].nd.uriKingakuTotal, 0, 9), g, fontM_S, Brushes.Black);

        }

        /// <summary>
        /// Format 4 version of prnPageC1 for a taller form: nine lines per page, header rows at
        /// about 3.4 to 4.4, rows from 7, totals at 25 and the image at a different fixed spot.
        /// </summary>
        private void prnPageC2(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            float fsz = 11.5f;

            Font fontM_S = new Font(_500_Prn.fontMincyo, fsz);

            pB.prnBasicSettingInitialize(e, g, fontM_S);

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 9;
            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (isAddressAdded == true)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    if (v6.lenDir(prnBuf[prnBufFront].set.hankopath) == true)
                    {
                        try
                        {
                            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(prnBuf[prnBufFront].set.hankopath))
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    double ratio = 80d / img.Width;
                                    int XX = (int)(ratio * img.Width);
                                    int YY = (int)(ratio * img.Height);
                                    e.Graphics.DrawImage((System.Drawing.Image)img, 1320, 68, XX, YY);
                                }
                                img.Dispose();
                            }
                        }
                        catch (Exception) { }
                    }

                    PRNBUF buf = prnBuf[prnBufFront];
                    pB.prn2dotImpact(4f, 3.4f, v6.prnLeftStrX(buf.nd.tksName, 18), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(66f, 3.4f, v6.prnLeftStrX(buf.set.name, 18), g, fontM_S, Brushes.Black);

                    String pageCount = " " + v6.prnRightStr(buf.nd.code, 8) + " ";
                    if (totalPageCount > 1)
                    {
                        pageCount = v6.prnRightStr(buf.nd.code, 5) + "(" + nowPageCount + "/" + totalPageCount + ")";
                        if (buf.nd.code.Length > 5)
                        {
                            pageCount = v6.prnRightStr(buf.nd.code, 8) + " " + nowPageCount;
                        }
                    }
                    pB.prn2dotImpact(4f, 4.4f, v6.prnLeftStrX(buf.nd.tksNameSub, 18), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(27f, 4.2f, v6.prnRightStr(buf.nd.tksSMCode, 8), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(37.5f, 4.2f, v6.prnLeftStr(buf.nd.tksBunriCode, 3), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(41.5f, 4.2f, v6.prnLeftStr(buf.nd.tksDenpyoClassCode, 2), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(44.3f, 4.2f, v6.prnRightStr(pageCount, 10), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(56f, 4.2f, v6.prnRightStr(buf.nd.tksTksCode, 5), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(86.5f, 4.4f, v6.prnLeftStrX(v6.dateShort6(buf.nd.haccyuDate), 6), g, fontM_S, Brushes.Black);
                    pB.prn2dotImpact(92.2f, 4.4f, v6.prnLeftStrX(v6.dateShort6(buf.nd.date), 6), g, fontM_S, Brushes.Black);

                    isAddressAdded = false;
                }

                NDLINE line2 = prnBuf[prnBufFront].nd.d[sxPd.PrnLine];
                // Rows are 2 units apart from 7, so the ninth row lands at 23 and totals sit at
                // 25.
                float y = 7f + 2f * line;
                String moji = line2.code;
                if (moji.Length < 13) moji = "  " + moji + " ";

                String name = line2.name;
                if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                {
                    if (line2.taxMode == 1 || line2.taxMode == 3) name += "(※)";
                }

                pB.prn2dotImpact(2f, y, v6.prnLeftStrX(name, 22), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(25.3f, y, v6.prnLeftStrX(moji, 13), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(39f, y, v6.prnRightStr(line2.i, 5), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(45.3f, y, v6.prnRightStr(line2.c, 3), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(49f, y, v6.prnLeftStrX(line2.unit, 3), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(52f, y, v6.prnRightStr(line2.suryo, 5), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(70.2f, y, kingakumarumeStr(line2.tanka, 2, 8), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(77.9f, y, kingakumarumeStr(line2.kingaku, 0, 9), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(86.5f, y, kingakumarumeStr(line2.senpoUriTanka, 0, 6), g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(92.2f, y, kingakumarumeStr(line2.senpoUriKingaku, 0, 9), g, fontM_S, Brushes.Black);

                line++;
                sxPd.PrnLine++;
            }

            if (sxPd.PrnLine >= sxPd.PrnMax)
            {
                e.HasMorePages = false;
            }

            // When another page follows, asterisks replace the totals, as in prnPageC1.
            if (e.HasMorePages)
            {
                pB.prn2dotImpact(52f, 25f, "*****", g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(78.9f, 25f, "********", g, fontM_S, Brushes.Black);
                pB.prn2dotImpact(93.2f, 25f, "********", g, fontM_S, Brushes.Black);
                return;
            }

            pB.prn2dotImpact(52f, 25f, kingakumarumeStr(prnBuf[prnBufFront].nd.suryoTotal, 0, 5), g, fontM_S, Brushes.Black);
            pB.prn2dotImpact(77.9f, 25f, kingakumarumeStr(prnBuf[prnBufFront].nd.kingakuTotal, 0, 9), g, fontM_S, Brushes.Black);
            pB.prn2dotImpact(92.2f, 25f, kingakumarumeStr(prnBuf[prnBufFront].nd.uriKingakuTotal, 0, 9), g, fontM_S, Brushes.Black);

        }

        /// <summary>
        /// Text route for COM, TCP/IP or a non-WPS code: presets pcpr with the job's connection
        /// values, queues an initialisation, the top margin and the page text through toSendBytes,
        /// and sends it all with SendStr at the end. Only formats 3 and 4 produce pages; any other
        /// format sends only the initialisation and margin.
        /// </summary>
        private void prnDirectOut()
        {
            string prn;
            string line;
            int max;
            int i;
            int j;
            int k;
            int l;
            int m;

            prn = "";
            // topMargin counts blank lines sent before the first page, and leftMargin counts
            // spaces in front of header and line rows. Example: topMargin "2" and leftMargin "3"
            // give two CRLFs and a three-space prefix.
            for (i = 0; i < v6.intValue(prnBuf[prnBufFront].set.topMargin); i++)
            {
                prn += "\r\n";
            }

            line = "";
            for (j = 0; j < v6.intValue(prnBuf[prnBufFront].set.leftMargin); j++)
            {
                line += " ";
            }

            pcpr.Preset(prnBuf[prnBufFront].set.output,
                    prnBuf[prnBufFront].set.code,
                    prnBuf[prnBufFront].set.com.port,
                    prnBuf[prnBufFront].set.com.baudrate,
                    prnBuf[prnBufFront].set.com.parity,
                    prnBuf[prnBufFront].set.com.databits,
                    prnBuf[prnBufFront].set.com.stopbits,
                    prnBuf[prnBufFront].set.com.handshake,
                    prnBuf[prnBufFront].set.tcpip.address,
                    prnBuf[prnBufFront].set.tcpip.port,
                    prnBuf[prnBufFront].set.printer.name);

            pcpr.toSendBytes_InitializePrinter();
            pcpr.toSendBytes(prn);
            totalPageCount = 1;
            nowPageCount = 0;

            max = 6;

            // Format 3 writes six line slots per page.
            if (prnBuf[prnBufFront].set.format == 3)
            {
                max = 6;

                // Ceiling of dSize / 6. Example: 13 lines give 3 pages, the last with one line and
                // five blank slots.
                totalPageCount = (int)Math.Floor((double)prnBuf[prnBufFront].nd.dSize / max);
                if (prnBuf[prnBufFront].nd.dSize % max != 0) totalPageCount++;

                // Every page writes exactly six slots; slots past dSize become two blank lines, so
                // the form's rows stay aligned.
                for (k = 0; k < totalPageCount; k++)
                {
                    bool flgk = true;

                    for (l = 0; l < max; l++)
                    {
                        // The header is written once per page, before the first slot.
                        if (flgk == true)
                        {
                            sxPd.TotalPageCount++;
                            try
                            {
                                if (sxPd.TOTALPAGELABEL != null)
                                {
                                    sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                                }
                            }
                            catch (Exception) { }

                            nowPageCount++;

                            // Blank lines and fixed runs of spaces move each field to the form's
                            // columns, so changing a padding width shifts every later field on
                            // that row.
                            pcpr.toSendBytes("\r\n\r\n\r\n\r\n\r\n\r\n");
                            pcpr.toSendBytes(line + "      " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksName), 18) + "\r\n");

                            pcpr.toSendBytes(line + "                                                                      " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].set.name), 18) + "\r\n");

                            // Same number and page rule as prnPageC1, applied to text fields.
                            String pageCount = " " + v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.code), 8) + " ";
                            if (totalPageCount > 1)
                            {
                                pageCount = v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.code), 5) + "(" + nowPageCount + "/" + totalPageCount + ")";
                                if (prnBuf[prnBufFront].nd.code.Length > 5)
                                {
                                    pageCount = v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.code), 8) + " " + nowPageCount;
                                }
                            }
                            pcpr.toSendBytes(line + "      " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksNameSub), 18) + "    " + v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksSMCode), 8) + "    " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksBunriCode), 3) + " " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksDenpyoClassCode), 2) + " " + v6.prnRightStr(pcpr.kanahantozen(pageCount), 10) + "  " + v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksTksCode), 5) + "                          " + v6.prnLeftStrX(v6.dateShort6(prnBuf[prnBufFront].nd.haccyuDate), 6) + " " + v6.prnLeftStrX(v6.dateShort6(prnBuf[prnBufFront].nd.date), 6) + "\r\n");
                            pcpr.toSendBytes("\r\n\r\n\r\n");
                            flgk = false;
                        }

                        // Absolute line index. Example: page k = 1, slot l = 2 gives 8.
                        j = k * max + l;
                        if (j < prnBuf[prnBufFront].nd.dSize)
                        {
                            NDLINE line2 = prnBuf[prnBufFront].nd.d[j];
                            String moji = line2.code;
                            if (moji.Length < 13) moji = "  " + moji + " ";

                            String y = line2.name;
                            if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                            {
                                if (line2.taxMode == 1 || line2.taxMode == 3) y += "(※)";
                            }

                            // Each line is followed by a blank line, giving the two-row spacing
                            // the form expects.
                            pcpr.toSendBytes(line + "    " + v6.prnLeftStrX(pcpr.kanahantozen(y), 22) +
                                             "  " + v6.prnLeftStrX(pcpr.kanahantozen(moji), 13) +
                                             " " + v6.prnRightStr(pcpr.kanahantozen(line2.i), 5) +
                                             "  " + v6.prnRightStr(pcpr.kanahantozen(line2.c), 3) +
                                             " " + v6.prnLeftStrX(pcpr.kanahantozen(line2.unit), 3) +
                                             v6.prnRightStr(pcpr.kanahantozen(line2.suryo), 5) +
                                             "              " +
                                             kingakumarumeStr(pcpr.kanahantozen(line2.tanka), 2, 8) +
                                             kingakumarumeStr(pcpr.kanahantozen  (line2.kingaku), 0, 9) +
                                             kingakumarumeStr(pcpr.kanahantozen(line2.senpoUriTanka), 0, 6) +
                                             kingakumarumeStr(pcpr.kanahantozen(line2.senpoUriKingaku), 0, 9) +
                                             "\r\n\r\n");
                        }
                        else
                        {
                            pcpr.toSendBytes("\r\n\r\n");
                        }
                    }

                    // Asterisks fill the total fields on every page but the last, which gets the
                    // three real totals.
                    if (k < totalPageCount - 1)
                    {
                        pcpr.toSendBytes(line + "                                                         ****                       ********       ********\r\n\r\n");
                    }
                    else
                    {
                        pcpr.toSendBytes(line + "                                                        " +
                                                kingakumarumeStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.suryoTotal), 0, 5) +
                                                "                      " +
                                                kingakumarumeStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.kingakuTotal), 0, 9) +
                                                "      " +
                                                kingakumarumeStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.uriKingakuTotal), 0, 9) +
                                                "\r\n\r\n");
                    }
                    // Feeds the remaining rows of the form before the next page.
                    pcpr.toSendBytes("\r\n\r\n\r\n\r\n");

                }
            }
            else if (prnBuf[prnBufFront].set.format == 4)
            {
                // Format 4 writes nine line slots per page.
                max = 9;

                totalPageCount = (int)Math.Floor((double)prnBuf[prnBufFront].nd.dSize / max);
                if (prnBuf[prnBufFront].nd.dSize % max != 0) totalPageCount++;

                for (l = 0; l < totalPageCount; l++)
                {
                    // Each page opens with the same call sequence around its first blank lines,
                    // and the same sequence closes the page.
                    pcpr.toSendBytes_8inchCR();
                    pcpr.toSendBytes("\r\n\r\n");
                    pcpr.toSendBytes_6inchCR();
                    pcpr.toSendBytes("\r\n");

                    bool flgk = true;
                    for (m = 0; m < max; m++)
                    {
                        if (flgk == true)
                        {
                            sxPd.TotalPageCount++;
                            try
                            {
                                if (sxPd.TOTALPAGELABEL != null)
                                {
                                    sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                                }
                            }
                            catch (Exception) { }

                            nowPageCount++;

                            // Two blank lines, then sender and customer share one header row,
                            // unlike format 3.
                            pcpr.toSendBytes("\r\n\r\n");

                            pcpr.toSendBytes(line + "      " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksName), 18) + "                                               " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].set.name), 18) + "\r\n");

                            String pageCount = " " + v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.code), 8) + " ";
                            if (totalPageCount > 1)
                            {
                                pageCount = v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.code), 5) + "(" + nowPageCount + "/" + totalPageCount + ")";
                                if (prnBuf[prnBufFront].nd.code.Length > 5)
                                {
                                    pageCount = v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.code), 8) + " " + nowPageCount;
                                }
                            }
                            pcpr.toSendBytes(line + "      " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksNameSub), 18) + "      " + v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksSMCode), 8) + "   " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksBunriCode), 3) + " " + v6.prnLeftStrX(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksDenpyoClassCode), 2) + "  " + v6.prnRightStr(pcpr.kanahantozen(pageCount), 10) + "  " + v6.prnRightStr(pcpr.kanahantozen(prnBuf[prnBufFront].nd.tksTksCode), 5) + "                          " + v6.prnLeftStrX(v6.dateShort6(prnBuf[prnBufFront].nd.haccyuDate), 6) + v6.prnLeftStrX(v6.dateShort6(prnBuf[prnBufFront].nd.date), 6) + "\r\n");
                            pcpr.toSendBytes("\r\n");
                            flgk = false;
                        }

                        // Absolute line index. Example: page l = 1, slot m = 4 gives 13.
                        j = l * max + m;
                        if (j < prnBuf[prnBufFront].nd.dSize)
                        {
                            NDLINE line2 = prnBuf[prnBufFront].nd.d[j];
                            String moji = line2.code;
                            if (moji.Length < 13) moji = "  " + moji + " ";

                            String y = line2.name;
                            if (KZDATE.Length > 0 && prnBuf[prnBufFront].nd.date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                            {
                                if (line2.taxMode == 1 || line2.taxMode == 3) y += "(※)";
                            }

                            pcpr.toSendBytes(line + "    " + v6.prnLeftStrX(pcpr.kanahantozen(y), 22) +
                                             "  " + v6.prnLeftStrX(pcpr.kanahantozen(moji), 13) +
                                             " " + v6.prnRightStr(pcpr.kanahantozen(line2.i), 5) +
                                             "  " + v6.prnRightStr(pcpr.kanahantozen(line2.c), 3) +
                                             " " + v6.prnLeftStrX(pcpr.kanahantozen(line2.unit), 3) +
                                             v6.prnRightStr(pcpr.kanahantozen(line2.suryo), 5) +
                                             "              " +
                                             kingakumarumeStr(pcpr.kanahantozen(line2.tanka), 2, 8) +
                                             kingakumarumeStr(pcpr.kanahantozen(line2.kingaku), 0, 9) +
                                             kingakumarumeStr(pcpr.kanahantozen(line2.senpoUriTanka), 0, 6) +
                                             kingakumarumeStr(pcpr.kanahantozen(line2.senpoUriKingaku), 0, 9) +
                                             "\r\n\r\n");

                        }
                        else
                        {
                            pcpr.toSendBytes("\r\n\r\n");
                        }
                    }

                    // Totals for the last page, asterisks for the others, as in format 3.
                    if (l < totalPageCount - 1)
                    {
                        pcpr.toSendBytes("                                                         ****                       ********       ********\r\n\r\n");
                    }
                    else
                    {
                        pcpr.toSendBytes("                                                        " +
                                                kingakumarumeStr(prnBuf[prnBufFront].nd.suryoTotal, 0, 5) +
                                                "                      " +
                                                kingakumarumeStr(prnBuf[prnBufFront].nd.kingakuTotal, 0, 9) +
                                                "      " +
                                                kingakumarumeStr(prnBuf[prnBufFront].nd.uriKingakuTotal, 0, 9) +
                                                "\r\n\r\n");
                    }

                    pcpr.toSendBytes_8inchCR();
                    pcpr.toSendBytes("\r\n\r\n");
                    pcpr.toSendBytes_6inchCR();
                    pcpr.toSendBytes("\r\n");

                }
            }

            // Nothing reaches the device until this call.
            pcpr.SendStr();
        }

        /// <summary>
        /// Formats a value for fixed-width columns. It multiplies by 10 `round` times, floors,
        /// blanks a zero result, and when the last `round` digits are all zero it replaces them
        /// with spaces, then calls prnRightStr with width keta. Example: "12", round 2 gives 1200,
        /// then "12  "; "12.5" gives "1250"; "0" gives "".
        /// </summary>
        public string kingakumarumeStr(string a, int round, int keta)
        {
            double dV = v6.doubleValue(a);

            // With round 0 the value is only floored: "1234.7" becomes "1234".
            for (int i = 0; i < round; i++)
            {
                dV = dV * 10;
            }

            string r = Math.Floor(dV).ToString();

            if (v6.doubleValue(r) == 0) r = "";

            // The length test keeps Substring in range: r must hold at least `round` characters
            // before its last `round` digits are taken. Example: round 2 with r "5" is left as is.
            if (r.Length > round - 1)
            {
                string m = r.Substring(r.Length - round, round);

                string w = "";
                if (r.Length > round) w = r.Substring(0, r.Length - round);
                string z = "";
                string z2 = "";
                for (int i = 0; i < round; i++)
                {
                    z = z + "0";
                    z2 = z2 + " ";
                }

                // Only trailing all-zero digits become spaces, so the column stays aligned while
                // the scaled digits of whole values are hidden.
                if (m.Equals(z)) r = w + z2;
            }

            return v6.prnRightStr(r, keta);

        }

        /// <summary>
        /// Prints one sheet of up to three buffered chunks under the static lock. It stores them in
        /// mmdata, mmdatasize and mmsetting for the handler, sets up sxPd like prnNormal, and
        /// attaches the batched handler for the format. mmdata points at the caller's array, not a
        /// copy.
        /// </summary>
        private void prnNormal2(ND[] nd, int ndsize, SETTING set)
        {
            lock (prnBufThreadLocker)
            {
            mmdata = nd;
            mmdatasize = ndsize;
            mmsetting = set;

            sxPd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(set.printer.name);

            foreach (PaperSize ps in sxPd.PrinterSettings.PaperSizes)
            {
                if (ps.PaperName.Equals(set.paperSize))
                {
                    sxPd.DefaultPageSettings.PaperSize = ps;
                }
            }
            sxPd.DefaultPageSettings.Landscape = false;
            int top = v6.intValue(set.topMargin);
            if (top < 0) top = 0;
            int left = v6.intValue(set.leftMargin);
            if (left < 0) left = 0;
            sxPd.DefaultPageSettings.Margins.Top = top;
            sxPd.DefaultPageSettings.Margins.Left = left;
            sxPd.PrinterSettings.Copies = 1;

            // All eight handlers are detached first, as in prnNormal, so only the batched one
            // chosen below runs.
            sxPd.PrintPage -= this.prnPageNormal;
            sxPd.PrintPage -= this.prnPageC1;
            sxPd.PrintPage -= this.prnPageC2;
            sxPd.PrintPage -= this.prnPageNormal_type5;
            sxPd.PrintPage -= this.prnPageNormal_type6;
            sxPd.PrintPage -= this.prnPageNormal2;
            sxPd.PrintPage -= this.prnPageNormal_type52;
            sxPd.PrintPage -= this.prnPageNormal_type62;

            if (set.format == 1 || set.format == 2)
            {
                sxPd.PrintPage += this.prnPageNormal2;
            }
            else if (set.format == 5)
            {
                sxPd.PrintPage += this.prnPageNormal_type52;
            }
            else if (set.format == 6)
            {
                sxPd.PrintPage += this.prnPageNormal_type62;
            }
            // Fixed at 6, the most lines one chunk holds; the batched handler draws each panel's
            // own lines and ends the job after one page.
            sxPd.PrnMax = 6;
            sxPd.PrnKensu = 6;
            sxPd.PB1 = null;
            sxPd.BUTTON1 = null;
            sxPd.TOTALPAGELABEL = null;
            sxPd.Print();
            }
        }

        /// <summary>
        /// Draws one sheet of format 1 or 2 from the batch: slot i shows mmdata[i] for i below
        /// mmdatasize. Each chunk's ndtype picks its title, colour and layout, so a JYURYOARI chunk
        /// fills a sheet with its three copies while plain chunks fill the slots one after another.
        /// Format 2 skips titles, frames, dates and numbers.
        /// </summary>
        private void prnPageNormal2(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            int fsz = 12;

            string fontG = _500_Prn.fontGothic;
            Font fontG_S = new Font(fontG, fsz);
            Font fontG_Ss;
            fontG_Ss = new Font(fontG, fsz * 0.8f);

            Font fontG_SS;
            fontG_SS = new Font(fontG, fsz * 0.9f);

            Font fontG_BL = new Font(fontG, (float)(fsz * 1.2), FontStyle.Bold);

            string fontM = _500_Prn.fontMincyo;
            Font fontM_S = new Font(fontM, fsz);

            Font fontM_Ss;
            fontM_Ss = new Font(fontM, fsz * 0.8f);

            Font fontM_BL = new Font(fontM, fsz, FontStyle.Bold);

            _500_Prn.PRNBASICSETTING pBs = pB.prnBasicSettingInitialize(e, g, fontG_S);

            Brush[] mBrush = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };

            if (v6.intValue(mmsetting.colorMode) == 1)
            {
                mBrush[0] = Brushes.Blue;
                mBrush[1] = Brushes.Green;
                mBrush[2] = Brushes.Red;
            }

            float[] Y_ = new float[3] { 6, 6 + 19.5f, 6 + 2 * 19.5f };

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 6;

            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (isAddressAdded == true)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    if (mmsetting.format == 1)
                    {
                        string[] mojiret = new string[3] { "納  品  書", "納品書(控)", "受  領  証" };

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                // ii maps the copy type to its title and brush; a type other than
                                // these three keeps 0.
                                int ii = 0;
                                if (mmdata[i].ndtype == NDTYPE.NOUHIN)
                                {
                                    ii = 0;
                                }
                                else if (mmdata[i].ndtype == NDTYPE.HIKAKE)
                                {
                                    ii = 1;
                                }
                                else if (mmdata[i].ndtype == NDTYPE.JYURYO)
                                {
                                    ii = 2;
                                }

                                float y = Y_[i];
                                y -= 5.5f;
                                pB.prn2ge(55.4f, y, mojiret[ii], g, fontM_BL, mBrush[ii], pBs);
                                pB.prnL3ge(54, y + 0.9f, 66, y + 0.9f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);
                                pB.prn2ge(54.4f, y + 1.3f, "       年     月     日", g, fontM_Ss, mBrush[ii], pBs);
                                y += 5.5f;

                                y = Y_[i];
                                float y2 = y + 10.5f;
                                pB.prnL3geRoundBox(10f, y, 90f, y2, 3f, fsz, g, new Pen(mBrush[ii], 5), pBs);
                                pB.prnL3ge(10f, y + 1.5f, 90f, y + 1.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);

                                for (int j = 0; j < 6; j++)
                                {
                                    float y4 = 90;
                                    if (ii == 2) y4 = 90f - 19 - 7;
                                    pB.prnL3ge(10f, y + 1.5f + j * 1.5f, y4, y + 1.5f + j * 1.5f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);

                                }

                                if (ii == 2)
                                {
                                    pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f }, y, y2, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                }
                                else
                                {
                                    pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f, 76f }, y, y2, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                }

                                pB.prn2ge(18f, y + 0.25f, "商\u3000\u3000\u3000\u3000\u3000\u3000品", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(42.5f, y + 0.25f, "入数", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(49f, y + 0.25f, "ｹｰｽ", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(54.5f, y + 0.25f, "数量", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(60f, y + 0.25f, "単位", g, fontM_S, mBrush[ii], pBs);
                                if (ii == 2)
                                {
                                    pB.prn2ge(70f, y + 0.25f, "受\u3000\u3000領\u3000\u3000印", g, fontM_S, mBrush[ii], pBs);
                                }
                                else
                                {
                                    pB.prn2ge(67.5f, y + 0.25f, "単\u3000価", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(79.5f, y + 0.25f, "金\u3000\u3000額", g, fontM_S, mBrush[ii], pBs);
                                }

                                if (mmdata[i].code.Length > 0)
                                {
                                    pB.prn2ge(80f, Y_[i] - 5.3f, "No.", g, fontM_Ss, mBrush[ii], pBs);
                                    String pageCount = "";
                                    // The page label comes from the chunk's own fields, so it
                                    // stays correct however the chunks were grouped into sheets.
                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        pageCount = "(" + mmdata[i].page + "/" + mmdata[i].totalpagecount + ")";
                                    }

                                    float XX = 89f;
                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        XX = 89f - 1 + pageCount.Length;
                                    }

                                    pB.prnL3ge(79f, Y_[i] - 4.6f, XX, Y_[i] - 4.6f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);

                                }

                                y = Y_[i];
                                // Receipt copies get no date.
                                if (ii != 2 && v6.isDate(mmdata[i].date))
                                {
                                    String strYear = mmdata[i].date.Substring(0, 4);
                                    String strMonth = mmdata[i].date.Substring(5, 2);
                                    String strDay = mmdata[i].date.Substring(8, 2);

                                    pB.prn2ge(55.4f, y - 4.2f, strYear, g, fontM_Ss, Brushes.Black, pBs);
                                    pB.prn2ge(63.4f, y - 4.2f, strMonth, g, fontM_Ss, Brushes.Black, pBs);
                                    pB.prn2ge(69.4f, y - 4.2f, strDay, g, fontM_Ss, Brushes.Black, pBs);
                                }

                                if (mmdata[i].code.Length > 0)
                                {

                                    string pageCount = "";
                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        pageCount = "(" + mmdata[i].page + "/" + mmdata[i].totalpagecount + ")";
                                    }

                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        pB.prn2ge(90, Y_[i] - 5.3f, pageCount, g, fontM_Ss, Brushes.Black, pBs);
                                    }

                                    pB.prn2ge(83, Y_[i] - 5.3f, v6.prnLeftStr(mmdata[i].code, 8), g, fontM_Ss, Brushes.Black, pBs);
                                }
                            }
                        }
                    }

                    if (v6.lenDir(mmsetting.hankopath) == true)
                    {
                        try
                        {
                            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(mmsetting.hankopath))
                            {
                                for (int i = 0; i < 3; i++)
                                {
                                    if (i < mmdatasize)
                                    {
                                        // The image goes only on slip and copy slots, at the
                                        // slot's own offset.
                                        if (mmdata[i].ndtype == NDTYPE.NOUHIN || mmdata[i].ndtype == NDTYPE.HIKAKE)
                                        {
                                            float y = i * 19.5f;
                                            y += 2.2f;
                                            double yoko = pBs.xx * 6;
                                            double tate = pBs.yy * 6;
                                            double ratio = yoko / img.Width;
                                            if (ratio * img.Height > tate)
                                            {
                                                ratio = tate / img.Height;
                                            }
                                            if (img.Height > img.Width)
                                            {
                                                ratio = tate / img.Height;
                                                if (ratio * img.Width > yoko)
                                                {
                                                    ratio = yoko / img.Width;
                                                }
                                            }
                                            int XX = (int)(ratio * img.Width);
                                            int YY = (int)(ratio * img.Height);
                                            int gazouX = (int)(pBs.x0 + pBs.xx * 87);
                                            int gazouY = (int)(pBs.y0 + pBs.yy * y + pBs.yy / 10);

                                            e.Graphics.DrawImage((System.Drawing.Image)img, gazouX, gazouY, XX, YY);
                                        }
                                    }
                                }
                                img.Dispose();
                            }
                        }
                        catch (Exception) { }

                    }

                    for (int i = 0; i < 3; i++)
                    {
                        if (i < mmdatasize)
                        {
                            if (mmdata[i].ndtype == NDTYPE.NOUHIN || mmdata[i].ndtype == NDTYPE.HIKAKE)
                            {
                                float y = i * 19.5f;
                                y += 3;
                                // mBrush is indexed by the cast ndtype, so the slot must hold
                                // NOUHIN, HIKAKE or JYURYO (0 to 2), as Print assigns.
                                prnPageNormalAddr1(y, mmsetting.addr1, mmsetting.addr2, mmsetting.name, "", mmsetting.tel, fsz, 0, mBrush[(int)mmdata[i].ndtype], g, pBs);
                            }

                            float y3 = i * 19.5f + 16.5f;

                            if (mmdata[i].staffName.Length > 0)
                            {
                                String fff = "担当:" + mmdata[i].staffName;
                                pB.prn2ge(89 - v6.lenB(fff) * 0.8f, y3, fff, g, fontM_Ss, mBrush[(int)mmdata[i].ndtype], pBs);
                            }
                        }
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        if (i < mmdatasize)
                        {
                            if (mmdata[i].ndtype == NDTYPE.NOUHIN || mmdata[i].ndtype == NDTYPE.HIKAKE)
                            {
                                float y = i * 19.5f + 0.5f;
                                prnPageNormalAddr2(y, mmdata[i].tksZipCode, mmdata[i].tksAddr1, mmdata[i].tksAddr2, mmdata[i].tksName, mmdata[i].tksNameSub, mmdata[i].tksKeisyo, mmdata[i].tksTel, mmdata[i].tks, fsz, true, Brushes.Black, mBrush[(int)mmdata[i].ndtype], g, pBs);
                            }
                            else
                            {
                                // A receipt slot shows the customer right-aligned with a TEL:
                                // prefix and the sender on the left with 宛, as in the receipt
                                // panel of prnPageNormal.
                                string moji = mmdata[i].tksTel;
                                if (moji.Length > 0)
                                {
                                    moji = "TEL:" + mmdata[i].tksTel;
                                }
                                float y = i * 19.5f + 3;
                                prnPageNormalAddr1(y, mmdata[i].tksAddr1, mmdata[i].tksAddr2, mmdata[i].tksName, mmdata[i].tksNameSub, moji, fsz, 0, Brushes.Black, g, pBs);

                                string y2 = "";
                                if (mmdata[i].tksName.Length > 0)
                                {
                                    y2 = "宛";
                                }
                                y = i * 19.5f + 0.5f;
                                prnPageNormalAddr2(y, "", mmsetting.addr1, mmsetting.addr2, mmsetting.name, "", y2, mmdata[i].tksTel, mmdata[i].tks, fsz, true, mBrush[2], mBrush[2], g, pBs);

                            }

                            // The note appears when invoice marking applies to the chunk's date
                            // and any of its lines has taxMode 1 or 3.
                            bool flgk = false;
                            if (mmdatasize > 0)
                            {
                                for (int j = 0; j < mmdata[i].dSize; j++)
                                {
                                    if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                                    {
                                        if (mmdata[i].d[j].taxMode == 1 || mmdata[i].d[j].taxMode == 3) flgk = true;
                                    }
                                }
                            }

                            prnPageNormalAddr2(i * 19.5f + 0.5f, flgk, fsz, Brushes.Black, mBrush[i], g, pBs);

                        }
                    }

                    isAddressAdded = false;
                }

                // Each slot draws its own lines at row j; y = slot offset + 7.5 + 1.5 * j.
                for (int i = 0; i < 3; i++)
                {
                    if (i < mmdatasize)
                    {
                        for (int j = 0; j < mmdata[i].dSize; j++)
                        {
                            NDLINE line2 = mmdata[i].d[j];

                            float y = i * 19.5f + 7.5f + j * 1.5f;
                            pB.prn2ge(12, y, line2.code, g, fontG_Ss, Brushes.Black, pBs);

                            string moji = line2.name;

                            if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                            {
                                if (line2.taxMode == 1 || line2.taxMode == 3) moji += "(※)";
                            }

                            pB.prn2ge(12, y + 0.6f, moji, g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(42, y + 0.3f, v6.prnRightStr(line2.i, 5), g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(48, y + 0.3f, v6.prnRightStr(line2.c, 5), g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(54, y + 0.3f, v6.prnRightStr(line2.suryo, 5), g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(61, y + 0.3f, v6.prnLeftStr(v6.vbStrNarrow(line2.unit), 4), g, fontG_SS, Brushes.Black, pBs);

                            // Only slip and copy slots show prices and amounts; receipt slots
                            // print neither.
                            if (mmdata[i].ndtype == NDTYPE.NOUHIN || mmdata[i].ndtype == NDTYPE.HIKAKE)
                            {
                                string tanka = line2.tanka;
                                if (v6.decimalValue(tanka) != 0)
                                {
                                    if (v6.decimalValue(tanka) == Math.Floor(v6.decimalValue(tanka)))
                                    {
                                        tanka = v6.decimalValue(tanka).ToString("0");
                                        pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 8), g, fontG_SS, Brushes.Black, pBs);
                                    }
                                    else
                                    {
                                        pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 11), g, fontG_SS, Brushes.Black, pBs);
                                    }
                                }
                                pB.prn2ge(77, y + 0.3f, v6.prnRightStr(v6.setNumStringTxt(line2.kingaku), 11), g, fontG_SS, Brushes.Black, pBs);
                            }
                        }
                    }
                }

                line++;
                sxPd.PrnLine++;
            }

            // One sheet per call: the batch is complete, so no further page is requested.
            e.HasMorePages = false;

        }

        /// <summary>
        /// Format 5 sheet from the batch: each slot draws its chunk's table, code grid and stamp
        /// cell. Subtotals come from the chunk's denpyomintotal; tax, the 8%/10% breakdown and the
        /// total print only on a chunk whose page equals its totalpagecount.
        /// </summary>
        private void prnPageNormal_type52(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            float fsz = 10.5f;

            string fontG = _500_Prn.fontGothic;
            Font fontG_S = new Font(fontG, fsz);
            Font fontG_Ss = new Font(fontG, fsz * 0.8f);
            Font fontG_SS = new Font(fontG, fsz * 0.9f);

            string fontM = _500_Prn.fontMincyo;
            Font fontM_S = new Font(fontM, fsz);
            Font fontM_Ss = new Font(fontM, fsz * 0.8f);
            Font fontM_BL = new Font(fontM, fsz, FontStyle.Bold);

            _500_Prn.PRNBASICSETTING pBs = pB.prnBasicSettingInitialize(e, g, fontG_S);

            Brush[] mBrush = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };

            if (v6.intValue(mmsetting.colorMode) == 1)
            {
                mBrush[0] = Brushes.Blue;
                mBrush[1] = Brushes.Green;
                mBrush[2] = Brushes.Red;
            }

            float[] Y_ = new float[3] { 6, 6 + 22, 6 + 2 * 22 };

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 6;

            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (isAddressAdded == true)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    {
                        string[] mojiret = new string[3] { "納  品  書", "納品書(控)", "物品受領証" };

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                int ii = 0;
                                if (mmdata[i].ndtype == NDTYPE.NOUHIN)
                                {
                                    ii = 0;
                                }
                                else if (mmdata[i].ndtype == NDTYPE.HIKAKE)
                                {
                                    ii = 1;
                                }
                                else if (mmdata[i].ndtype == NDTYPE.JYURYO)
                                {
                                    ii = 2;
                                }

                                float y = Y_[i];
                                y -= 5.5f;
                                pB.prn2ge(55.4f, y, mojiret[ii], g, fontM_BL, mBrush[ii], pBs);
                                pB.prnL3ge(54, y + 0.9f, 66, y + 0.9f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);
                                pB.prn2ge(54.4f, y + 1.3f, "       年     月     日", g, fontM_Ss, mBrush[ii], pBs);
                                y += 5.5f;

                                y = Y_[i];
                                float y2 = y + 10.5f;
                                pB.prnL3geRoundBox(10f, y, 102f, y2, 3f, 12f, g, new Pen(mBrush[ii], 5), pBs);
                                pB.prnL3ge(10f, y + 1.5f, 102f, y + 1.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);

                                for (int j = 0; j < max; j++)
                                {
                                    pB.prnL3ge(10f, y + 1.5f + j * 1.5f, 102f, y + 1.5f + j * 1.5f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);

                                }
                                pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f, 76f, 90f }, y, y2, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(59, y + 1.5f + 1.5f * max + 1f, 90, y + 1.5f + 1.5f * max + 1f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                pB.prnL3ge(59, y + 1.5f + 1.5f * max + 2f, 90, y + 1.5f + 1.5f * max + 2f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                pB.prnL3ge(59, y + 1.5f + 1.5f * max + 3.5f, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                pB.prnL3ge(59, y + 1.5f + 1.5f * max, 59, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                pB.prnL3ge(76, y + 1.5f + 1.5f * max, 76, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                pB.prnL3ge(90, y + 1.5f + 1.5f * max, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);

                                pB.prn2ge(18f, y + 0.25f, "商\u3000\u3000\u3000\u3000\u3000\u3000品", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(42.5f, y + 0.25f, "入数", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(49f, y + 0.25f, "ｹｰｽ", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(54.5f, y + 0.25f, "数量", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(60f, y + 0.25f, "単位", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(67.7f, y + 0.25f, "単  価", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(79.5f, y + 0.25f, "金\u3000\u3000額", g, fontM_S, mBrush[ii], pBs);
                                // The 売単価 column follows each chunk's own flag, so slots on one
                                // sheet can differ.
                                if (mmdata[i].uritankaari == true)
                                {
                                    pB.prn2ge(93.5f, y + 0.25f, "売単価", g, fontM_S, mBrush[ii], pBs);
                                }
                                pB.prn2ge(64.2f, y + 1.5f + 1.5f * max, "小\u3000\u3000計", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 1f, "消費税額", g, fontM_S, mBrush[ii], pBs);
                                pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 2.3f, "合\u3000\u3000計", g, fontM_S, mBrush[ii], pBs);

                                if (mmdata[i].code.Length > 0)
                                {
                                    pB.prn2ge(90f, Y_[i] - 5.3f, "No.", g, fontM_Ss, mBrush[ii], pBs);
                                    String pageCount = "";
                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        pageCount = "(" + mmdata[i].page + "/" + mmdata[i].totalpagecount + ")";
                                    }

                                    float XX = 101f;
                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        XX = 101f - 1 + pageCount.Length;
                                    }

                                    pB.prnL3ge(89f, Y_[i] - 4.6f, XX, Y_[i] - 4.6f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);

                                }
                                pB.prn2ge(42f, Y_[i] - 3.3f, "社・店コード", g, fontM_Ss, mBrush[ii], pBs);
                                pB.prn2ge(42.2f, Y_[i] - 2.5f, v6.prnRightStr(mmdata[i].tksSMCode, 12), g, fontG_Ss, Brushes.Black, pBs);
                                pB.prn2ge(54, Y_[i] - 3.3f, "分類コード", g, fontM_Ss, mBrush[ii], pBs);
                                pB.prn2ge(56.5f, Y_[i] - 2.5f, v6.prnRightStr(mmdata[i].tksBunriCode, 4), g, fontG_Ss, Brushes.Black, pBs);
                                pB.prn2ge(44, Y_[i] - 1.77f, "伝票区分", g, fontM_Ss, mBrush[ii], pBs);
                                pB.prn2ge(46.5f, Y_[i] - 1.05f, v6.prnRightStr(mmdata[i].tksDenpyoClassCode, 2), g, fontG_Ss, Brushes.Black, pBs);
                                pB.prn2ge(53, Y_[i] - 1.77f, "取引先コード", g, fontM_Ss, mBrush[ii], pBs);
                                pB.prn2ge(55, Y_[i] - 1.05f, v6.prnRightStr(mmdata[i].tksTksCode, 8), g, fontG_Ss, Brushes.Black, pBs);
                                pB.prn2ge(65, Y_[i] - 3.3f, "受領印", g, fontM_Ss, mBrush[ii], pBs);
                                pB.prnL3ge(41, Y_[i] - 3.25f, 41 + 30.0f, Y_[i] - 3.25f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41, Y_[i] - 2.5f, 41 + 30.0f, Y_[i] - 2.5f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41, Y_[i] - 1.75f, 41 + 21.5f, Y_[i] - 1.75f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41, Y_[i] - 1.0f, 41 + 21.5f, Y_[i] - 1f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41, Y_[i] - 0.3f, 41 + 30.0f, Y_[i] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41, Y_[i] - 3.25f, 41, Y_[i] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41 + 10.8f, Y_[i] - 3.25f, 41 + 10.8f, Y_[i] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41 + 21.5f, Y_[i] - 3.25f, 41 + 21.5f, Y_[i] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                pB.prnL3ge(41 + 30f, Y_[i] - 3.25f, 41 + 30f, Y_[i] - 0.3f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);

                            }
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                float y = Y_[i];
                                if (v6.isDate(mmdata[i].date))
                                {
                                    String strYear = mmdata[i].date.Substring(0, 4);
                                    String strMonth = mmdata[i].date.Substring(5, 2);
                                    String strDay = mmdata[i].date.Substring(8, 2);

                                    pB.prn2ge(55.4f, y - 4.2f, strYear, g, fontM_Ss, Brushes.Black, pBs);
                                    pB.prn2ge(63.4f, y - 4.2f, strMonth, g, fontM_Ss, Brushes.Black, pBs);
                                    pB.prn2ge(69.4f, y - 4.2f, strDay, g, fontM_Ss, Brushes.Black, pBs);
                                }

                                if (mmdata[i].code.Length > 0)
                                {

                                    string pageCount = "";
                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        pageCount = "(" + mmdata[i].page + "/" + mmdata[i].totalpagecount + ")";
                                    }

                                    if (mmdata[i].totalpagecount > 1)
                                    {
                                        pB.prn2ge(100, Y_[i] - 5.3f, pageCount, g, fontM_Ss, Brushes.Black, pBs);
                                    }

                                    pB.prn2ge(93, Y_[i] - 5.3f, v6.prnLeftStr(mmdata[i].code, 8), g, fontM_Ss, Brushes.Black, pBs);
                                }
                            }
                        }

                        if (v6.lenDir(mmsetting.hankopath) == true)
                        {
                            try
                            {
                                using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(mmsetting.hankopath))
                                {
                                    for (int i = 0; i < 3; i++)
                                    {
                                        if (i < mmdatasize)
                                        {
                                            float y = i * 22f;
                                            y += 2.2f;
                                            double yoko = pBs.xx * 8;
                                            double tate = pBs.yy * 8;
                                            double ratio = yoko / img.Width;
                                            if (ratio * img.Height > tate)
                                            {
                                                ratio = tate / img.Height;
                                            }
                                            if (img.Height > img.Width)
                                            {
                                                ratio = tate / img.Height;
                                                if (ratio * img.Width > yoko)
                                                {
                                                    ratio = yoko / img.Width;
                                                }
                                            }
                                            int XX = (int)(ratio * img.Width);
                                            int YY = (int)(ratio * img.Height);
                                            int gazouX = (int)(pBs.x0 + pBs.xx * 98);
                                            int gazouY = (int)(pBs.y0 + pBs.yy * y + pBs.yy / 10);

                                            e.Graphics.DrawImage((System.Drawing.Image)img, gazouX, gazouY, XX, YY);

                                        }
                                    }

                                    img.Dispose();
                                }
                            }
                            catch (Exception) { }

                        }

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                float y = i * 22f;
                                y += 3;
                                // Each slot's sender block is right-aligned at 99 and coloured by
                                // slot position.
                                prnPageNormalAddr1(y, mmsetting.addr1, mmsetting.addr2, mmsetting.name, "", mmsetting.tel, fsz, 10, mBrush[i], g, pBs);
                            }
                        }


                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                {
                                    float y = i * 22f + 0.5f;
                                    prnPageNormalAddr2(y, mmdata[i].tksZipCode, mmdata[i].tksAddr1, mmdata[i].tksAddr2, mmdata[i].tksName, mmdata[i].tksNameSub, mmdata[i].tksKeisyo, mmdata[i].tksTel, mmdata[i].tks, fsz, false, Brushes.Black, mBrush[i], g, pBs);
                                }

                                // The note is placed at i * 22 - 0.2 + 17, that is 16.8 below the
                                // slot's offset.
                                bool flgk = false;
                                if (mmdatasize > 0)
                                {
                                    for (int j = 0; j < mmdata[i].dSize; j++)
                                    {
                                        if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                                        {
                                            if (mmdata[i].d[j].taxMode == 1 || mmdata[i].d[j].taxMode == 3) flgk = true;
                                        }
                                    }
                                }

                                prnPageNormalAddr2(i * 22 - 0.2f, flgk, fsz, Brushes.Black, mBrush[i], g, pBs);

                            }
                        }
                    }

                    isAddressAdded = false;
                }


                for (int i = 0; i < 3; i++)
                {
                    if (i < mmdatasize)
                    {
                        for (int j = 0; j < mmdata[i].dSize; j++)
                        {
                            NDLINE line2 = mmdata[i].d[j];

                            float y = i * 22f + 7.5f + j * 1.5f;
                            pB.prn2ge(12, y, line2.code, g, fontG_Ss, Brushes.Black, pBs);

                            string moji = line2.name;

                            if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                            {
                                if (line2.taxMode == 1 || line2.taxMode == 3) moji += "(※)";
                            }

                            pB.prn2ge(12, y + 0.6f, moji, g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(42, y + 0.3f, v6.prnRightStr(line2.i, 5), g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(48, y + 0.3f, v6.prnRightStr(line2.c, 5), g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(54, y + 0.3f, v6.prnRightStr(line2.suryo, 5), g, fontG_SS, Brushes.Black, pBs);
                            pB.prn2ge(61, y + 0.3f, v6.prnLeftStr(v6.vbStrNarrow(line2.unit), 4), g, fontG_SS, Brushes.Black, pBs);


                            {
                                string tanka = line2.tanka;
                                if (v6.decimalValue(tanka) != 0)
                                {
                                    if (v6.decimalValue(tanka) == Math.Floor(v6.decimalValue(tanka)))
                                    {
                                        tanka = v6.decimalValue(tanka).ToString("0");
                                        pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 8), g, fontG_SS, Brushes.Black, pBs);
                                    }
                                    else
                                    {
                                        pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 11), g, fontG_SS, Brushes.Black, pBs);
                                    }
                                }
                                pB.prn2ge(78, y + 0.3f, v6.prnRightStr(v6.setNumStringTxt(line2.kingaku), 12), g, fontG_SS, Brushes.Black, pBs);
                                if (mmdata[i].uritankaari == true)
                                {
                                    pB.prn2ge(92, y + 0.3f, v6.prnRightStr(line2.senpoUriTanka, 10), g, fontG_SS, Brushes.Black, pBs);
                                }
                            }
                        }
                    }
                }

                line++;
                sxPd.PrnLine++;
            }

            // The last chunk of a slip prints tax and total; earlier chunks print only their
            // subtotal.
            for (int i = 0; i < 3; i++)
            {
                if (i < mmdatasize)
                {
                    if (mmdata[i].totalpagecount == mmdata[i].page)
                    {
                        float Y = Y_[i];
                        pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(mmdata[i].denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);

                        // Tax strings are split by whether they contain '('. Bracketed amounts add
                        // to taxBunbo, others to taxBunshi, both read through getNumStr and
                        // decimalValue. The bracketed sum prints only when the plain sum is zero.
                        decimal taxBunshi = 0;
                        decimal taxBunbo = 0;
                        if (mmdata[i].tax1.Contains("("))
                        {
                            taxBunbo += v6.decimalValue(v6.getNumStr(mmdata[i].tax1));
                        }
                        else
                        {
                            taxBunshi += v6.decimalValue(v6.getNumStr(mmdata[i].tax1));
                        }
                        if (mmdata[i].tax2.Contains("("))
                        {
                            taxBunbo += v6.decimalValue(v6.getNumStr(mmdata[i].tax2));
                        }
                        else
                        {
                            taxBunshi += v6.decimalValue(v6.getNumStr(mmdata[i].tax2));
                        }
                        if (taxBunshi == 0 && taxBunbo != 0)
                        {
                            pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr("(" + v6.setNumStringTxt(taxBunbo) + ")", 13), g, fontG_SS, Brushes.Black, pBs);
                        }
                        else
                        {
                            pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr(v6.setNumStringTxt(taxBunshi), 12), g, fontG_SS, Brushes.Black, pBs);
                        }

                        // With invoice marking on, the 8% and 10% rows print total_1 with tax1 and
                        // total_2 with tax2 when the total is nonzero; the tax strings print as
                        // stored, brackets included.
                        if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                        {
                            if (v6.decimalValue(v6.getNumStr(mmdata[i].total_1)) != 0)
                            {
                                pB.prn2ge(12, i * 22 + 17.8f, " 8%対象 " + v6.prnRightStr(mmdata[i].total_1, 8) + "円 消費税 " + v6.prnRightStr(mmdata[i].tax1, 8) + "円", g, fontG_SS, Brushes.Black, pBs);
                            }
                            if (v6.decimalValue(v6.getNumStr(mmdata[i].total_2)) != 0)
                            {
                                pB.prn2ge(12, i * 22 + 18.6f, "10%対象 " + v6.prnRightStr(mmdata[i].total_2, 8) + "円 消費税 " + v6.prnRightStr(mmdata[i].tax2, 8) + "円", g, fontG_SS, Brushes.Black, pBs);
                            }
                        }

                        pB.prn2ge(78, Y + 1.5f + 1.5f * max + 2.3f, v6.prnRightStr(v6.setNumStringTxt(mmdata[i].uritotal), 12), g, fontG_SS, Brushes.Black, pBs);
                    }
                    else
                    {
                        float Y = Y_[i];
                        pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(mmdata[i].denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);
                    }

                }
            }
            e.HasMorePages = false;

        }
        /// <summary>
        /// Format 6 sheet from the batch: slip and copy chunks get tables and totals like format 5.
        /// A JYURYO chunk gets a receipt panel with no lines, whose large total and tax appear only
        /// on the slip's last chunk.
        /// </summary>
        private void prnPageNormal_type62(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            float fsz = 10.5f;

            string fontG = _500_Prn.fontGothic;
            Font fontG_S = new Font(fontG, fsz);
            Font fontG_Ss = new Font(fontG, fsz * 0.8f);
            Font fontG_SS = new Font(fontG, fsz * 0.9f);
            Font fontG_BLL = new Font(fontG, fsz * 1.8f, FontStyle.Bold);

            string fontM = _500_Prn.fontMincyo;
            Font fontM_S = new Font(fontM, fsz);
            Font fontM_Ss = new Font(fontM, fsz * 0.8f);
            Font fontM_BL = new Font(fontM, fsz, FontStyle.Bold);


            _500_Prn.PRNBASICSETTING pBs = pB.prnBasicSettingInitialize(e, g, fontG_S);

            Brush[] mBrush = new Brush[] { Brushes.Black, Brushes.Black, Brushes.Black };

            if (v6.intValue(mmsetting.colorMode) == 1)
            {

                mBrush[0] = Brushes.Blue;
                mBrush[1] = Brushes.Green;
                // The receipt colour stays black in colour mode as well.
                mBrush[2] = Brushes.Black;
            }

            float[] Y_ = new float[3] { 6, 6 + 22, 6 + 2 * 22 };

            e.HasMorePages = false;
            bool isAddressAdded = true;
            int line = 0;
            const int max = 6;

            denpyomintotal = 0;
            while (line < max)
            {
                if (sxPd.PrnLine < sxPd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (isAddressAdded == true)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception) { }

                    nowPageCount++;

                    {
                        string[] mojiret = new string[3] { "\u3000納品書 兼 御請求書", "納品書 兼 御請求書(控)", "\u3000領\u3000\u3000\u3000収\u3000\u3000\u3000証" };

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                // The title, frame, table and totals box apply to slip and copy
                                // slots; a receipt slot gets the receipt text drawn in the else
                                // branch.
                                if (mmdata[i].ndtype != NDTYPE.JYURYO)
                                {
                                    int ii = 0;
                                    if (mmdata[i].ndtype == NDTYPE.NOUHIN)
                                    {
                                        ii = 0;
                                    }
                                    else if (mmdata[i].ndtype == NDTYPE.HIKAKE)
                                    {
                                        ii = 1;
                                    }
                                    else if (mmdata[i].ndtype == NDTYPE.JYURYO)
                                    {
                                        ii = 2;
                                    }
                                    float y = Y_[i];
                                    y -= 5.5f;
                                    pB.prn2ge(52.4f, y, mojiret[ii], g, fontM_BL, mBrush[ii], pBs);
                                    pB.prnL3ge(52, y + 0.9f, 74, y + 0.9f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);
                                    pB.prn2ge(54.4f, y + 1.3f, "       年     月     日", g, fontM_Ss, mBrush[ii], pBs);
                                }
                            }
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                if (mmdata[i].ndtype != NDTYPE.JYURYO)
                                {
                                    int ii = 0;
                                    if (mmdata[i].ndtype == NDTYPE.NOUHIN)
                                    {
                                        ii = 0;
                                    }
                                    else if (mmdata[i].ndtype == NDTYPE.HIKAKE)
                                    {
                                        ii = 1;
                                    }
                                    else if (mmdata[i].ndtype == NDTYPE.JYURYO)
                                    {
                                        ii = 2;
                                    }


                                    float y = Y_[i];
                                    float y2 = y + 10.5f;

                                    pB.prnL3geRoundBox(10f, y, 102f, y2, 3f, 12f, g, new Pen(mBrush[ii], 5), pBs);
                                    pB.prnL3ge(10f, y + 1.5f, 102f, y + 1.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);

                                    for (int j = 0; j < max; j++)
                                    {
                                        pB.prnL3ge(10f, y + 1.5f + j * 1.5f, 102f, y + 1.5f + j * 1.5f, g, fontG_S, new Pen(mBrush[ii], 2), pBs);

                                    }
                                    pB.prnL3geMatrix(new float[] { 41f, 47f, 53f, 59f, 64f, 76f, 90f }, y, y2, g, fontG_S, new Pen(mBrush[ii], 2), pBs);
                                    pB.prnL3ge(59, y + 1.5f + 1.5f * max + 1f, 90, y + 1.5f + 1.5f * max + 1f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                    pB.prnL3ge(59, y + 1.5f + 1.5f * max + 2f, 90, y + 1.5f + 1.5f * max + 2f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                    pB.prnL3ge(59, y + 1.5f + 1.5f * max + 3.5f, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                    pB.prnL3ge(59, y + 1.5f + 1.5f * max, 59, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                    pB.prnL3ge(76, y + 1.5f + 1.5f * max, 76, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);
                                    pB.prnL3ge(90, y + 1.5f + 1.5f * max, 90, y + 1.5f + 1.5f * max + 3.5f, g, fontG_S, new Pen(mBrush[ii], 5), pBs);

                                    pB.prn2ge(18f, y + 0.25f, "商\u3000\u3000\u3000\u3000\u3000\u3000品", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(42.5f, y + 0.25f, "入数", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(49f, y + 0.25f, "ｹｰｽ", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(54.5f, y + 0.25f, "数量", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(60f, y + 0.25f, "単位", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(67.7f, y + 0.25f, "単  価", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(79.5f, y + 0.25f, "金\u3000\u3000額", g, fontM_S, mBrush[ii], pBs);
                                    if (mmdata[i].uritankaari == true)
                                    {
                                        pB.prn2ge(93.5f, y + 0.25f, "売単価", g, fontM_S, mBrush[ii], pBs);
                                    }
                                    pB.prn2ge(64.2f, y + 1.5f + 1.5f * max, "小\u3000\u3000計", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 1f, "消費税額", g, fontM_S, mBrush[ii], pBs);
                                    pB.prn2ge(64.2f, y + 1.5f + 1.5f * max + 2.3f, "合\u3000\u3000計", g, fontM_S, mBrush[ii], pBs);

                                    if (mmdata[i].code.Length > 0)
                                    {
                                        pB.prn2ge(90f, Y_[i] - 5.3f, "No.", g, fontM_Ss, mBrush[ii], pBs);
                                        String pageCount = "";
                                        if (mmdata[i].totalpagecount > 1)
                                        {
                                            pageCount = "(" + mmdata[i].page + "/" + mmdata[i].totalpagecount + ")";
                                        }

                                        float XX = 101f;
                                        if (mmdata[i].totalpagecount > 1)
                                        {
                                            XX = 101f - 1 + pageCount.Length;
                                        }

                                        pB.prnL3ge(89f, Y_[i] - 4.6f, XX, Y_[i] - 4.6f, g, fontG_S, new Pen(mBrush[ii], 3), pBs);

                                    }
                                }
                                else
                                {
                                    float y = Y_[i] + 1;
                                    pB.prnL3ge(47, y + 2 + 0.7f, 80f, y + 2 + 0.7f, g, fontG_S, new Pen(mBrush[2], 5), pBs);
                                    pB.prn2ge(50f, y + 3f, "(内 消費税額                 )", g, fontM_S, mBrush[2], pBs);
                                    pB.prn2ge(50, y + 5f, "上記金額、正に領収いたしました。", g, fontM_S, mBrush[2], pBs);
                                }
                            }
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                if (mmdata[i].ndtype == NDTYPE.NOUHIN || mmdata[i].ndtype == NDTYPE.HIKAKE)
                                {
                                    float y = Y_[i];
                                    if (v6.isDate(mmdata[i].date))
                                    {
                                        String strYear = mmdata[i].date.Substring(0, 4);
                                        String strMonth = mmdata[i].date.Substring(5, 2);
                                        String strDay = mmdata[i].date.Substring(8, 2);

                                        pB.prn2ge(55.4f, y - 4.2f, strYear, g, fontM_Ss, Brushes.Black, pBs);
                                        pB.prn2ge(63.4f, y - 4.2f, strMonth, g, fontM_Ss, Brushes.Black, pBs);
                                        pB.prn2ge(69.4f, y - 4.2f, strDay, g, fontM_Ss, Brushes.Black, pBs);
                                    }

                                    if (mmdata[i].code.Length > 0)
                                    {

                                        string pageCount = "";
                                        if (mmdata[i].totalpagecount > 1)
                                        {
                                            pageCount = "(" + mmdata[i].page + "/" + mmdata[i].totalpagecount + ")";
                                        }

                                        if (mmdata[i].totalpagecount > 1)
                                        {
                                            pB.prn2ge(100, Y_[i] - 5.3f, pageCount, g, fontM_Ss, Brushes.Black, pBs);
                                        }

                                        pB.prn2ge(93, Y_[i] - 5.3f, v6.prnLeftStr(mmdata[i].code, 8), g, fontM_Ss, Brushes.Black, pBs);
                                    }
                                }
                            }
                        }

                        if (v6.lenDir(mmsetting.hankopath) == true)
                        {
                            try
                            {
                                using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(mmsetting.hankopath))
                                {
                                    for (int i = 0; i < 3; i++)
                                    {
                                        if (i < mmdatasize)
                                        {
                                            float y = i * 22f;
                                            y += 2.2f;
                                            // The stamp on the third slot moves 13.5 further down,
                                            // whatever copy type the slot holds.
                                            if (i == 2) y = y + 13.5f;
                                            double yoko = pBs.xx * 8;
                                            double tate = pBs.yy * 8;
                                            double ratio = yoko / img.Width;
                                            if (ratio * img.Height > tate)
                                            {
                                                ratio = tate / img.Height;
                                            }
                                            if (img.Height > img.Width)
                                            {
                                                ratio = tate / img.Height;
                                                if (ratio * img.Width > yoko)
                                                {
                                                    ratio = yoko / img.Width;
                                                }
                                            }
                                            int XX = (int)(ratio * img.Width);
                                            int YY = (int)(ratio * img.Height);
                                            int gazouX = (int)(pBs.x0 + pBs.xx * 98);
                                            int gazouY = (int)(pBs.y0 + pBs.yy * y + pBs.yy / 10);

                                            e.Graphics.DrawImage((System.Drawing.Image)img, gazouX, gazouY, XX, YY);

                                        }
                                    }
                                    img.Dispose();
                                }
                            }
                            catch (Exception) { }

                        }

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                float y = i * 22f;
                                y += 3;
                                // A receipt slot's sender block moves 13 down, below the receipt
                                // text.
                                if (mmdata[i].ndtype == NDTYPE.JYURYO)
                                {
                                    y = y + 13;
                                }
                                prnPageNormalAddr1(y, mmsetting.addr1, mmsetting.addr2, mmsetting.name, "", mmsetting.tel, fsz, 10, mBrush[i], g, pBs);
                            }
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            if (i < mmdatasize)
                            {
                                {
                                    float y = i * 22f + 0.5f;
                                    float fsz2 = fsz;
                                    bool underinfo = true;
                                    // A receipt slot's customer block sits 1.5 lower, uses a font
                                    // 5% larger, and has no No./TEL line.
                                    if (mmdata[i].ndtype == NDTYPE.JYURYO)
                                    {
                                        y = y + 1.5f;
                                        fsz2 = fsz2 * 1.05f;
                                        underinfo = false;
                                    }

                                    prnPageNormalAddr2(y, mmdata[i].tksZipCode, mmdata[i].tksAddr1, mmdata[i].tksAddr2, mmdata[i].tksName, mmdata[i].tksNameSub, mmdata[i].tksKeisyo, mmdata[i].tksTel, mmdata[i].tks, fsz2, underinfo, Brushes.Black, mBrush[i], g, pBs);
                                }

                                bool flgk = false;
                                if (mmdatasize > 0)
                                {
                                    for (int j = 0; j < mmdata[i].dSize; j++)
                                    {
                                        if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                                        {
                                            if (mmdata[i].d[j].taxMode == 1 || mmdata[i].d[j].taxMode == 3) flgk = true;
                                        }
                                    }
                                }

                                // Only the first two slots get the reduced-rate note.
                                if (i < 2)
                                {
                                    prnPageNormalAddr2(i * 22 + 0.2f, flgk, fsz, Brushes.Black, mBrush[i], g, pBs);
                                }

                            }
                        }
                    }

                    isAddressAdded = false;
                }


                for (int i = 0; i < 3; i++)
                {
                    if (i < mmdatasize)
                    {
                        // Lines are drawn only for slip and copy chunks.
                        if (mmdata[i].ndtype == NDTYPE.NOUHIN || mmdata[i].ndtype == NDTYPE.HIKAKE)
                        {
                            for (int j = 0; j < mmdata[i].dSize; j++)
                            {
                                NDLINE line2 = mmdata[i].d[j];

                                float y = i * 22f + 7.5f + j * 1.5f;
                                pB.prn2ge(12, y, line2.code, g, fontG_Ss, Brushes.Black, pBs);

                                string moji = line2.name;

                                if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                                {
                                    if (line2.taxMode == 1 || line2.taxMode == 3) moji += "(※)";
                                }

                                pB.prn2ge(12, y + 0.6f, moji, g, fontG_SS, Brushes.Black, pBs);
                                pB.prn2ge(42, y + 0.3f, v6.prnRightStr(line2.i, 5), g, fontG_SS, Brushes.Black, pBs);
                                pB.prn2ge(48, y + 0.3f, v6.prnRightStr(line2.c, 5), g, fontG_SS, Brushes.Black, pBs);
                                pB.prn2ge(54, y + 0.3f, v6.prnRightStr(line2.suryo, 5), g, fontG_SS, Brushes.Black, pBs);
                                pB.prn2ge(61, y + 0.3f, v6.prnLeftStr(v6.vbStrNarrow(line2.unit), 4), g, fontG_SS, Brushes.Black, pBs);


                                {
                                    string tanka = line2.tanka;
                                    if (v6.decimalValue(tanka) != 0)
                                    {
                                        if (v6.decimalValue(tanka) == Math.Floor(v6.decimalValue(tanka)))
                                        {
                                            tanka = v6.decimalValue(tanka).ToString("0");
                                            pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 8), g, fontG_SS, Brushes.Black, pBs);
                                        }
                                        else
                                        {
                                            pB.prn2ge(65, y + 0.3f, v6.prnRightStr(tanka, 11), g, fontG_SS, Brushes.Black, pBs);
                                        }
                                    }
                                    pB.prn2ge(78, y + 0.3f, v6.prnRightStr(v6.setNumStringTxt(line2.kingaku), 12), g, fontG_SS, Brushes.Black, pBs);
                                    if (mmdata[i].uritankaari == true)
                                    {
                                        pB.prn2ge(92, y + 0.3f, v6.prnRightStr(line2.senpoUriTanka, 10), g, fontG_SS, Brushes.Black, pBs);
                                    }
                                }
                            }
                        }

                    }
                }

                line++;
                sxPd.PrnLine++;
            }

            for (int i = 0; i < 3; i++)
            {
                if (i < mmdatasize)
                {
                    if (mmdata[i].ndtype == NDTYPE.NOUHIN || mmdata[i].ndtype == NDTYPE.HIKAKE)
                    {
                        // Totals follow the same last-chunk and bracket rules as in
                        // prnPageNormal_type52.
                        if (mmdata[i].totalpagecount == mmdata[i].page)
                        {
                            float Y = Y_[i];
                            pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(mmdata[i].denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);

                            decimal taxBunshi = 0;
                            decimal taxBunbo = 0;
                            if (mmdata[i].tax1.Contains("("))
                            {
                                taxBunbo += v6.decimalValue(v6.getNumStr(mmdata[i].tax1));
                            }
                            else
                            {
                                taxBunshi += v6.decimalValue(v6.getNumStr(mmdata[i].tax1));
                            }
                            if (mmdata[i].tax2.Contains("("))
                            {
                                taxBunbo += v6.decimalValue(v6.getNumStr(mmdata[i].tax2));
                            }
                            else
                            {
                                taxBunshi += v6.decimalValue(v6.getNumStr(mmdata[i].tax2));
                            }
                            if (taxBunshi == 0 && taxBunbo != 0)
                            {
                                pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr("(" + v6.setNumStringTxt(taxBunbo) + ")", 13), g, fontG_SS, Brushes.Black, pBs);
                            }
                            else
                            {
                                pB.prn2ge(78, Y + 1.5f + 1.5f * max + 1f, v6.prnRightStr(v6.setNumStringTxt(taxBunshi), 12), g, fontG_SS, Brushes.Black, pBs);
                            }

                            if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                            {
                                if (v6.decimalValue(v6.getNumStr(mmdata[i].total_1)) != 0)
                                {
                                    pB.prn2ge(12, i * 22 + 18f, " 8%対象 " + v6.prnRightStr(mmdata[i].total_1, 8) + "円 消費税 " + v6.prnRightStr(mmdata[i].tax1, 8) + "円", g, fontG_SS, Brushes.Black, pBs);
                                }
                                if (v6.decimalValue(v6.getNumStr(mmdata[i].total_2)) != 0)
                                {
                                    pB.prn2ge(12, i * 22 + 18.8f, "10%対象 " + v6.prnRightStr(mmdata[i].total_2, 8) + "円 消費税 " + v6.prnRightStr(mmdata[i].tax2, 8) + "円", g, fontG_SS, Brushes.Black, pBs);
                                }
                            }

                            pB.prn2ge(78, Y + 1.5f + 1.5f * max + 2.3f, v6.prnRightStr(v6.setNumStringTxt(mmdata[i].uritotal), 12), g, fontG_SS, Brushes.Black, pBs);
                        }
                        else
                        {
                            float Y = Y_[i];
                            pB.prn2ge(78, Y + 1.5f + 1.5f * max, v6.prnRightStr(v6.setNumStringTxt(mmdata[i].denpyomintotal), 12), g, fontG_SS, Brushes.Black, pBs);
                        }
                    }
                    else
                    {
                        // Receipt slot on the slip's last chunk: the large total, then the tax in
                        // the bracket gap.
                        if (mmdata[i].totalpagecount == mmdata[i].page)
                        {
                            float Y = Y_[i] + 1;

                            pB.prn2ge(52f, Y + 1, v6.prnRightStr("\\" + v6.setNumStringTxt(mmdata[i].uritotal) + ".-", 14), g, fontG_BLL, mBrush[2], pBs);
                            decimal taxBunshi = 0;
                            decimal taxBunbo = 0;
                            if (mmdata[i].tax1.Contains("("))
                            {
                                taxBunbo += v6.decimalValue(v6.getNumStr(mmdata[i].tax1));
                            }
                            else
                            {
                                taxBunshi += v6.decimalValue(v6.getNumStr(mmdata[i].tax1));
                            }
                            if (mmdata[i].tax2.Contains("("))
                            {
                                taxBunbo += v6.decimalValue(v6.getNumStr(mmdata[i].tax2));
                            }
                            else
                            {
                                taxBunshi += v6.decimalValue(v6.getNumStr(mmdata[i].tax2));
                            }
                            // On the receipt the bracketed sum prints without brackets, because
                            // the printed bracket text already surrounds it.
                            if (taxBunshi == 0 && taxBunbo != 0)
                            {
                                pB.prn2ge(65, Y + 3, v6.prnRightStr(v6.setNumStringTxt(taxBunbo), 11), g, fontG_S, mBrush[2], pBs);
                            }
                            else
                            {
                                pB.prn2ge(65, Y + 3, v6.prnRightStr(v6.setNumStringTxt(taxBunshi), 11), g, fontG_S, mBrush[2], pBs);
                            }

                            // The 8%/10% breakdown appears on the receipt as well, under the same
                            // invoice conditions.
                            if (KZDATE.Length > 0 && mmdata[i].date.CompareTo(KZDATE) >= 0 && InvoiceModeEnabled)
                            {
                                if (v6.decimalValue(v6.getNumStr(mmdata[i].total_1)) != 0)
                                {
                                    pB.prn2ge(12, i * 22 + 17.8f, " 8%対象 " + v6.prnRightStr(mmdata[i].total_1, 8) + "円 消費税 " + v6.prnRightStr(mmdata[i].tax1, 8) + "円", g, fontG_SS, Brushes.Black, pBs);
                                }
                                if (v6.decimalValue(v6.getNumStr(mmdata[i].total_2)) != 0)
                                {
                                    pB.prn2ge(12, i * 22 + 18.6f, "10%対象 " + v6.prnRightStr(mmdata[i].total_2, 8) + "円 消費税 " + v6.prnRightStr(mmdata[i].tax2, 8) + "円", g, fontG_SS, Brushes.Black, pBs);
                                }
                            }

                        }
                    }

                }
            }
            e.HasMorePages = false;

        }
    }
}
