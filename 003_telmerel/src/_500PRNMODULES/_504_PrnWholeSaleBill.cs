/*
 * Prints invoice-style bills from an ND record (customer, summary amounts, detail lines) and a
 * SETTING (output route, layout, issuer details), either as drawn pages through a print document
 * or as plain text sent through _530_pcpr. Callers set up a SETTING (settingReadreg seeds ini
 * defaults, settingGet reads and clamps them), build an ND with ndInit and ndLineInit, and call
 * Print. Print copies the job into a fixed ring buffer, adds a second copy typed HIKAE when the
 * hikae setting is 1, and starts a background worker. The worker runs under a static lock and
 * drains the ring from prnBufFront: PRN output with WPS code goes to prnNormal, which hooks
 * prnPageNormal (formats 1 and 2) or prnPageC1 (format 3) to sxPd, and every other route goes to
 * prnDirectOut. The page handlers lay out 30 detail rows per page, sharing the page counters,
 * sxPd.PrnLine and the zero-balance display flags.
 */
using _900VB6LIKEMODULES;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace _500PRNMODULES
{
    public class _504_PrnWholeSaleBill
    {
        /// <summary>
        /// Static, so it is shared by every instance: only one worker at a time can drain a queue,
        /// even when several bill printers exist or Print is called repeatedly before earlier
        /// workers finish.
        /// </summary>
        private static readonly object prnBufThreadLocker = new object();

        /// <summary>
        /// Helper object used for ini access, numeric and date parsing, string width measurement
        /// (lenB) and fixed-width padding. It is supplied by the constructor and must be set before
        /// any other member is used.
        /// </summary>
        private _900_VB6Modules v6;

        /// <summary>
        /// Direct-output channel used by prnDirectOut. It is given the port, code and printer
        /// settings per job through Preset, and it also converts the COM port strings in settingSet
        /// and settingGet.
        /// </summary>
        private _530_pcpr pcpr = new _530_pcpr();

        /// <summary>
        /// Drawing helper used only while reading settings in settingGet. Page drawing goes through
        /// the separate pb instance.
        /// </summary>
        private _500_Prn pB = new _500_Prn();

        private string KZDATE = "2019/10/01";

        private bool InvoiceEnabled;

        /// <summary>
        /// The ring array and prnBufNext use the literal 100 rather than this constant, so all
        /// three must change together to resize the queue.
        /// </summary>
        private const int PRNBUFSIZE = 100;

        /// <summary>
        /// Circular job queue. Because one slot is always left free to tell full from empty, at
        /// most 99 jobs can wait at once.
        /// </summary>
        private _504_PrnWholeSaleBill.PRNBUF[] prnBuf = new _504_PrnWholeSaleBill.PRNBUF[100];

        /// <summary>
        /// Index of the job being printed or next to print. Only the worker advances it, and only
        /// after a job has been fully output.
        /// </summary>
        private int prnBufFront;

        /// <summary>
        /// Index of the next free slot. Only Print advances it. The queue is empty when it equals
        /// prnBufFront and full when the slot after it is prnBufFront.
        /// </summary>
        private int prnBufRear;

        /// <summary>
        /// Settings used by Print(nd). Print(nd, set) also overwrites this field, so the last
        /// settings passed become the default for later calls.
        /// </summary>
        private SETTING setting;

        private _500_Prn pb = new _500_Prn();

        /// <summary>
        /// A single print document is reused for every drawn job. prnNormal removes both page
        /// handlers before attaching one, so handlers do not pile up from job to job.
        /// </summary>
        private sxPrintDocument sxPd = new sxPrintDocument();

        /// <summary>
        /// Read by the page renderers when each page is drawn, not copied into the queue. Changing
        /// it with zandakaZeroMode_Set therefore affects jobs that are already waiting.
        /// </summary>
        private ZANDAKAZEROMODE zandakaZeroModeSetting;

        /// <summary>
        /// Number of pages in the current job, set by prnNormal or prnDirectOut before drawing
        /// starts and read by the handlers for the "(n/t)" page mark.
        /// </summary>
        private int totalPageCount;

        /// <summary>
        /// One-based number of the page being drawn. It is reset to 0 per job and raised when each
        /// page header is drawn, so the first-page-only parts key off the value 1.
        /// </summary>
        private int nowPageCount;

        /// <summary>
        /// One bill: customer and course details, dates, summary amounts s0–s5, up to five messages
        /// with colors, and the detail lines in d. The renderers call .Length on its strings
        /// without null checks, which is why ndInit fills every string with "".
        /// </summary>
        public struct ND
        {
            public NDTYPE type;
            public int y;
            public int m;
            public string tksCode;
            public string zipCode;
            public string addr1;
            public string addr2;
            public string tel;
            public string tksName1;
            public string tksName2;
            public string tksKeisyo;
            public string hCourseCode;
            public string hCourseName;
            public string hCourseCount;
            public string sCourseCode;
            public string sCourseName;
            public string sCourseCount;
            public string sDate;
            public string date1;
            public string date2;
            public int days;
            public int closeday;
            public string paymentClassCode;
            /// <summary>
            /// Summary amounts shown in the header row. Page 1 prints the real values and later
            /// pages print asterisks. s0, s1 and s2 are subject to the zero-display flags, while s4
            /// is held as text and printed as given.
            /// </summary>
            public decimal s0;
            public decimal s1;
            public decimal s2;
            public decimal s3;
            public decimal s3a;
            public decimal s3b;
            public string s4;
            public string s4a;
            public string s4b;
            public decimal s5;
            public string message1;
            public string messageColor1;
            public string message2;
            public string messageColor2;
            public string message3;
            public string messageColor3;
            public string message4;
            public string messageColor4;
            public string message5;
            public string messageColor5;
            public string messageFont;
            public string p1;
            public string p2;
            public string p3;
            public string p4;
            public string point;
            public string kaisyuBi;
            /// <summary>
            /// Detail lines. Only the first dSize entries are read, so the array may be longer than
            /// dSize but must never be shorter.
            /// </summary>
            public NDLINE[] d;
            /// <summary>
            /// Number of valid lines in d. It drives the page count, ceil(dSize / 30), and
            /// sxPd.PrnMax.
            /// </summary>
            public int dSize;

            /// <summary>
            /// Returns one of two heading strings: the second when the bill is the HIKAE copy,
            /// otherwise the first. The drawn format-1 page puts it in the title box.
            /// </summary>
            public string typeTitle()
            {
                string result = "御  請  求  書";
                if (type == NDTYPE.HIKAE)
                {
                    result = "御 請 求 書(控)";
                }
                return result;
            }
        }

        /// <summary>
        /// Every print option for one job. It is copied by value into each queue slot, so a later
        /// change to Setting does not alter jobs already queued.
        /// </summary>
        public struct SETTING
        {
            public string settingTitle;
            /// <summary>
            /// Selects the route: PRN with code WPS is drawn through the print document, and any
            /// other output/code pair is sent as text by prnDirectOut.
            /// </summary>
            public _530_pcpr.OUTPUT output;
            public _530_pcpr.CODE code;
            public _530_pcpr.COM com;
            public _530_pcpr.TCPIP tcpip;
            public _530_pcpr.PRINTER printer;
            public string paperSize;
            public string topMargin;
            public string leftMargin;
            public string colorMode;
            public string hikae;
            /// <summary>
            /// Layout number. 1 and 2 use prnPageNormal (only 1 draws the ruled header and labels),
            /// 3 uses prnPageC1 for drawn output and is the only layout prnDirectOut writes.
            /// </summary>
            public int format;
            public string info1;
            public string info2;
            public string zipCode;
            public string addr1;
            public string addr2;
            public string name;
            public string tel;
            public string bank1;
            public string bank2;
            public string hankopath;
            /// <summary>
            /// The int-backed flags below use 1 for true and 2 for false. Any other stored value
            /// reads as false, and settingGet clamps stored values into 1..2.
            /// </summary>
            public int seikyuTypeInt;
            public int collectDateInt;
            public int titleCenteringInt;

            /// <summary>
            /// Plain cast of seikyuTypeInt. The value is not checked here, so out-of-range numbers
            /// become undefined BILLPRNTYPE values unless the source clamps them, as settingGet
            /// does.
            /// </summary>
            public BILLPRNTYPE seikyuType
            {
                get
                {
                    return (BILLPRNTYPE)seikyuTypeInt;
                }
                set
                {
                    seikyuTypeInt = (int)value;
                }
            }

            /// <summary>
            /// When true, the drawn page shows two date boxes: closing date from sDate and
            /// collection date from kaisyuBi. When false, only the closing-date box is drawn.
            /// </summary>
            public bool collectDate
            {
                get
                {
                    return collectDateInt == 1;
                }
                set
                {
                    collectDateInt = (value ? 1 : 2);
                }
            }

            public bool titleCentering
            {
                get
                {
                    return titleCenteringInt == 1;
                }
                set
                {
                    titleCenteringInt = (value ? 1 : 2);
                }
            }
        }

        /// <summary>
        /// Display flags for s0, s1 and s2 when they are zero. A false flag forces a "0" where the
        /// amount would otherwise be blank. The constructors set all three to 1 (true), so blanks
        /// stay blank by default.
        /// </summary>
        public struct ZANDAKAZEROMODE
        {
            public int S0Int;
            public int S1Int;
            public int S2Int;

            public bool S0
            {
                get
                {
                    return S0Int == 1;
                }
                set
                {
                    S0Int = (value ? 1 : 2);
                }
            }

            public bool S1
            {
                get
                {
                    return S1Int == 1;
                }
                set
                {
                    S1Int = (value ? 1 : 2);
                }
            }

            public bool S2
            {
                get
                {
                    return S2Int == 1;
                }
                set
                {
                    S2Int = (value ? 1 : 2);
                }
            }
        }

        /// <summary>
        /// Stored as an int in SETTING.seikyuTypeInt. settingGet accepts only 1 or 2 and uses 1
        /// otherwise.
        /// </summary>
        public enum BILLPRNTYPE
        {
            NON = 0,
            MEISAI = 1,
            GOUKEI = 2
        }

        /// <summary>
        /// One detail row. Amounts and quantities are kept as text and formatted only when printed
        /// (setNumStringTxt for kingaku, kingakumarumeStr for tanka).
        /// </summary>
        public struct NDLINE
        {
            public NDLINETYPE type;
            public string date;
            public string denCode;
            public string code;
            public string name;
            public string tanka;
            public int taxMode;
            public string unit;
            /// <summary>
            /// Per-line values printed in two optional columns. If any STD line on the bill has
            /// either one, prnPageNormal adds both columns and narrows the name column.
            /// </summary>
            public string c;
            public string i;
            public string suryo;
            public string kingaku;
            public string senpoItemCode;
            public string senpoSuryo;
            public string senpoUriTanka;
            public string senpoUriKingaku;
        }

        /// <summary>
        /// RIGHT lines print the name right-aligned with only an amount. Every other type prints
        /// the full column set. In prnPageNormal a change of type also reprints the date and slip
        /// number.
        /// </summary>
        public enum NDLINETYPE
        {
            STD = 0,
            PAY = 1,
            SPC = 2,
            OTHER = 3,
            RIGHT = 4
        }

        /// <summary>
        /// Print sets this on each queued copy: P1 for the main copy and HIKAE for the extra copy.
        /// HIKAE changes the title text and, in color mode, the brush colors.
        /// </summary>
        public enum NDTYPE
        {
            P1 = 0,
            HIKAE = 1
        }

        /// <summary>
        /// A queued job. The struct fields are copied into the slot, but nd.d is an array and is
        /// shared by reference, so a caller must not change those lines until the job has printed.
        /// </summary>
        private struct PRNBUF
        {
            public SETTING set;
            public ND nd;
        }

        private delegate void prnBufThreadDelegate();

        /// <summary>
        /// All three zero-display flags start at 1 (true). KZDATE and InvoiceEnabled keep their
        /// field initializer values.
        /// </summary>
        public _504_PrnWholeSaleBill(_900_VB6Modules _v6)
        {
            v6 = _v6;
            zandakaZeroModeSetting = zandakaZeroMode_Set(1, 1, 1);
        }

        /// <summary>
        /// Same as the other constructor, but also stores the kzdate and invoiceenabled values
        /// given by the caller.
        /// </summary>
        public _504_PrnWholeSaleBill(_900_VB6Modules _v6, string kzdate, bool invoiceenabled)
        {
            v6 = _v6;
            zandakaZeroModeSetting = zandakaZeroMode_Set(1, 1, 1);
            KZDATE = kzdate;
            InvoiceEnabled = invoiceenabled;
        }

        /// <summary>
        /// Returns an empty bill whose strings are "" and whose line array has zero length, ready
        /// for the caller to fill.
        /// </summary>
        public _504_PrnWholeSaleBill.ND ndInit()
        {
            return this.ndInit(1);
        }

        /// <summary>
        /// Every string is set to "" so that renderers can test .Length safely. messageFont gets
        /// the Mincho family because prnPageNormal builds a Font from it, and d is an empty array
        /// so dSize 0 needs no null check.
        /// </summary>
        private _504_PrnWholeSaleBill.ND ndInit(int defaultTaxMode)
        {
            _504_PrnWholeSaleBill.ND result = default(_504_PrnWholeSaleBill.ND);
            result.type = _504_PrnWholeSaleBill.NDTYPE.P1;
            result.y = 0;
            result.m = 0;
            result.tksCode = "";
            result.zipCode = "";
            result.addr1 = "";
            result.addr2 = "";
            result.tel = "";
            result.tksName1 = "";
            result.tksName2 = "";
            result.tksKeisyo = "";
            result.hCourseCode = "";
            result.hCourseName = "";
            result.hCourseCount = "";
            result.sCourseCode = "";
            result.sCourseName = "";
            result.sCourseCount = "";
            result.sDate = "";
            result.date1 = "";
            result.date2 = "";
            result.days = 0;
            result.closeday = 0;
            result.paymentClassCode = "";
            result.s0 = default(decimal);
            result.s1 = default(decimal);
            result.s2 = default(decimal);
            result.s3 = default(decimal);
            result.s3a = default(decimal);
            result.s3b = default(decimal);
            result.s4 = "";
            result.s4a = "";
            result.s4b = "";
            result.s5 = default(decimal);
            result.message1 = "";
            result.messageColor1 = "";
            result.message2 = "";
            result.messageColor2 = "";
            result.message3 = "";
            result.messageColor3 = "";
            result.message4 = "";
            result.messageColor4 = "";
            result.message5 = "";
            result.messageColor5 = "";
            result.messageFont = _500_Prn.fontMincyo;
            result.p1 = "";
            result.p2 = "";
            result.p3 = "";
            result.p4 = "";
            result.point = "";
            result.kaisyuBi = "";
            result.d = new _504_PrnWholeSaleBill.NDLINE[0];
            result.dSize = 0;
            return result;
        }

        /// <summary>
        /// ret is taken by value and returned changed, so callers must assign the result back into
        /// the array slot, as ndSamle does. New lines default to SPC with the given tax mode.
        /// </summary>
        public _504_PrnWholeSaleBill.NDLINE ndLineInit(_504_PrnWholeSaleBill.NDLINE ret, int defaultTaxMode)
        {
            ret.type = _504_PrnWholeSaleBill.NDLINETYPE.SPC;
            ret.date = "";
            ret.denCode = "";
            ret.code = "";
            ret.name = "";
            ret.tanka = "";
            ret.taxMode = defaultTaxMode;
            ret.unit = "";
            ret.c = "";
            ret.i = "";
            ret.suryo = "";
            ret.kingaku = "";
            ret.senpoItemCode = "";
            ret.senpoSuryo = "";
            ret.senpoUriTanka = "";
            ret.senpoUriKingaku = "";
            return ret;
        }

        /// <summary>
        /// Builds a filled preview bill typed HIKAE with placeholder text in every field.
        /// </summary>
        public _504_PrnWholeSaleBill.ND ndSamle(int defaultTaxMode, string defaultUnit, int format)
        {
            // Number of STD sample lines. Together with one SPC and one PAY line this gives dSize
            // 30, which is exactly one page at 30 rows, so ceil(30 / 30) = 1.
            int num = 28;
            _504_PrnWholeSaleBill.ND result = this.ndInit(defaultTaxMode);
            result.type = _504_PrnWholeSaleBill.NDTYPE.HIKAE;
            result.y = 9999;
            result.m = 99;
            result.tksCode = "999999";
            result.zipCode = "999-9999";
            result.addr1 = "○○県○○市○○町99-99";
            result.addr2 = "○○ビル999階";
            result.tel = "999-999-9999";
            result.tksName1 = "サンプル得意先";
            result.tksName2 = "サンプル店";
            result.tksKeisyo = "御中";
            result.hCourseCode = "9999";
            result.hCourseName = "○○コース";
            result.hCourseCount = "999";
            result.sCourseCode = "9999";
            result.sCourseName = "○○コース";
            result.sCourseCount = "99";
            result.sDate = "9999/99/99";
            result.date1 = "9999/99/99";
            result.date2 = "9999/99/99";
            result.days = 0;
            result.closeday = 0;
            result.paymentClassCode = "99";
            result.s0 = new decimal(99999999);
            result.s1 = new decimal(99999999);
            result.s2 = new decimal(99999999);
            result.s3 = new decimal(99999999);
            result.s3a = new decimal(99999999);
            result.s3b = new decimal(99999999);
            result.s4 = "9999999";
            result.s4a = "9999999";
            result.s4b = "9999999";
            result.s5 = new decimal(99999999);
            result.message1 = "メッセージ１";
            result.messageColor1 = "";
            result.message2 = "メッセージ２";
            result.messageColor2 = "";
            result.message3 = "メッセージ３";
            result.messageColor3 = "";
            result.message4 = "";
            result.messageColor4 = "";
            result.message5 = "";
            result.messageColor5 = "";
            result.messageFont = _500_Prn.fontMincyo;
            result.p1 = "";
            result.p2 = "";
            result.p3 = "";
            result.p4 = "";
            result.point = "";
            result.kaisyuBi = "9999/99/99";
            // Two more slots than num for the blank SPC line and the PAY line that follow the item
            // lines.
            result.d = new _504_PrnWholeSaleBill.NDLINE[num + 2];
            result.dSize = 0;
            for (int i = 0; i < num; i++)
            {
                result.d[i] = this.ndLineInit(result.d[i], defaultTaxMode);
                result.d[i].type = _504_PrnWholeSaleBill.NDLINETYPE.STD;
                result.d[i].date = "9999/99/99";
                result.d[i].denCode = "99999";
                result.d[i].code = "99999999";
                result.d[i].name = "サンプル商品" + (i + 1).ToString();
                result.d[i].tanka = "99999.99";
                result.d[i].taxMode = defaultTaxMode;
                result.d[i].unit = defaultUnit;
                result.d[i].c = "9999";
                result.d[i].i = "9999";
                result.d[i].suryo = "99999";
                result.d[i].kingaku = "999999999";
                result.d[i].senpoItemCode = "999999999";
                result.d[i].senpoSuryo = "99999";
                result.d[i].senpoUriTanka = "99999";
                result.d[i].senpoUriKingaku = "999999999";
            }
            // The SPC line keeps the all-empty fields from ndLineInit, so it prints as an empty
            // row between the items and the payment line.
            result.d[num] = this.ndLineInit(result.d[num], defaultTaxMode);
            result.d[num].type = _504_PrnWholeSaleBill.NDLINETYPE.SPC;
            // The PAY line fills only the date, slip, code, name and amount columns. Its other
            // columns stay empty.
            result.d[num + 1] = this.ndLineInit(result.d[num + 1], defaultTaxMode);
            result.d[num + 1].type = _504_PrnWholeSaleBill.NDLINETYPE.PAY;
            result.d[num + 1].date = "9999/99/99";
            result.d[num + 1].denCode = "99999";
            result.d[num + 1].code = "99999999";
            result.d[num + 1].name = "ご入金( 小切手 )";
            result.d[num + 1].kingaku = "999999999";
            result.dSize = num + 2;
            return result;
        }

        /// <summary>
        /// Plain get and set of the default settings used by Print(nd).
        /// </summary>
        public _504_PrnWholeSaleBill.SETTING Setting
        {
            get
            {
                return setting;
            }
            set
            {
                setting = value;
            }
        }

        /// <summary>
        /// Converts loose values from a settings screen into the stored struct. Unlike settingGet,
        /// it does not clamp the flag ints or format, which are stored as received (format only
        /// passes through intValue).
        /// </summary>
        public void settingSet(string settingTitle, int output, int code, string printerName, string paperSize, string topMargin, string leftMargin, string colorMode, string hikae, string comPort, string comBaudrate, string comParity, string comDataBits, string comStopBits, string comHandShake, string tcpipAddress, string tcpipPort, string format, string info1, string info2, string zipCode, string addr1, string addr2, string name, string tel, string bank1, string bank2, string hankoImgPath, int seikyuTypeInt, int collectDateInt, int tilteCenteringInt)
        {
            setting.settingTitle = settingTitle;
            // Output codes: 2 gives COM, 3 gives TCPIP, and any other value gives PRN.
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
            // Code mapping: 1 gives PCPR201, 3 gives WPS, and anything else gives ESCP (for
            // example 2 or 0).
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
            setting.hikae = hikae;
            setting.com = pcpr.ComPortConversion(comPort, comBaudrate, comParity, comDataBits, comStopBits, comHandShake);
            setting.tcpip.address = tcpipAddress;
            setting.tcpip.port = tcpipPort;
            // intValue turns the format text into an int. Values outside 1..3 make prnNormal
            // attach no page handler and make prnDirectOut write no bill body.
            setting.format = v6.intValue(format);
            setting.info1 = info1;
            setting.info2 = info2;
            setting.zipCode = zipCode;
            setting.addr1 = addr1;
            setting.addr2 = addr2;
            setting.name = name;
            setting.tel = tel;
            setting.bank1 = bank1;
            setting.bank2 = bank2;
            setting.hankopath = hankoImgPath;
            setting.seikyuTypeInt = seikyuTypeInt;
            setting.collectDateInt = collectDateInt;
            setting.titleCenteringInt = tilteCenteringInt;
        }

        /// <summary>
        /// Replaces the whole default setting at once, for example with a value obtained from
        /// settingGet.
        /// </summary>
        public void settingSet(_504_PrnWholeSaleBill.SETTING set)
        {
            setting = set;
        }

        /// <summary>
        /// Reads one setting block from the ini section regKey, forcing every enumerated value into
        /// its allowed range so that later code can rely on known values.
        /// </summary>
        public _504_PrnWholeSaleBill.SETTING settingGet(string regKey, string hankoImgPath)
        {
            _504_PrnWholeSaleBill.SETTING result = default(_504_PrnWholeSaleBill.SETTING);
            result.settingTitle = v6._getini(regKey, "SETTINGNAME");
            result.output = _530_pcpr.OUTPUT.PRN;
            int num;
            // OUTPUTPORT outside 1..3 falls back to 1 (PRN), and result.output keeps PRN for 1.
            num = v6.intValue(v6._getini(regKey, "OUTPUTPORT"));
            if (num < 1 || num > 3)
            {
                num = 1;
            }
            switch (num)
            {
                case 2:
                    result.output = _530_pcpr.OUTPUT.COM;
                    break;
                case 3:
                    result.output = _530_pcpr.OUTPUT.TCPIP;
                    break;
            }
            result.code = _530_pcpr.CODE.WPS;
            // The allowed CODE range depends on the output: PRN accepts 1..3 and defaults to 3
            // (WPS), while COM and TCPIP accept only 1..2 and default to 2 (ESCP). For example,
            // OUTPUTPORT 2 with CODE 3 becomes ESCP, so the drawn path is only taken for PRN.
            int num2 = v6.intValue(v6._getini(regKey, "CODE"));
            if (num == 1)
            {
                if (num2 < 1 || num2 > 3)
                {
                    num2 = 3;
                }
            }
            else if (num2 < 1 || num2 > 2)
            {
                num2 = 2;
            }
            switch (num2)
            {
                case 1:
                    result.code = _530_pcpr.CODE.PCPR201;
                    break;
                case 2:
                    result.code = _530_pcpr.CODE.ESCP;
                    break;
            }
            // prnGetEnabledPrinter is given the stored printer name and returns the name to use.
            // prnNormal calls it again at print time.
            result.printer.name = pB.prnGetEnabledPrinter(v6._getini(regKey, "PRINTER"));
            result.paperSize = v6._getini(regKey, "PAPERSIZE");
            // Margins are parsed as floats and stored back as text. prnNormal and prnDirectOut
            // later read them with intValue.
            result.topMargin = pB.prnGetValueStr(v6.floatValue(v6._getini(regKey, "TOPMARGIN")));
            result.leftMargin = pB.prnGetValueStr(v6.floatValue(v6._getini(regKey, "LEFTMARGIN")));
            // COLORMODE outside 1..2 becomes 2, which the renderers treat as monochrome because
            // they test for 1. HIKAE outside 1..2 becomes 1, so the extra copy is printed.
            num = v6.intValue(v6._getini(regKey, "COLORMODE"));
            if (num < 1 || num > 2)
            {
                num = 2;
            }
            result.colorMode = num.ToString();
            num = v6.intValue(v6._getini(regKey, "HIKAE"));
            if (num < 1 || num > 2)
            {
                num = 1;
            }
            result.hikae = num.ToString();
            result.com = pcpr.ComPortConversion(v6._getini(regKey, "COMPORT"), v6._getini(regKey, "COMBAUDRATE"), v6._getini(regKey, "COMPARITYBIT"), v6._getini(regKey, "COMDATABIT"), v6._getini(regKey, "COMSTOPBIT"), v6._getini(regKey, "COMHANDSHAKE"));
            result.tcpip.address = v6._getini(regKey, "TCPIPADDRESS");
            result.tcpip.port = v6._getini(regKey, "TCPIPPORT");
            // FORMAT outside 1..3 falls back to 1, the ruled drawn layout.
            num = v6.intValue(v6._getini(regKey, "FORMAT"));
            if (num < 1 || num > 3)
            {
                num = 1;
            }
            result.format = num;
            result.info1 = v6._getini(regKey, "INFO1");
            result.info2 = v6._getini(regKey, "INFO2");
            result.zipCode = v6._getini(regKey, "ZIPCODE");
            result.addr1 = v6._getini(regKey, "ADDR1");
            result.addr2 = v6._getini(regKey, "ADDR2");
            result.name = v6._getini(regKey, "NAME");
            result.tel = v6._getini(regKey, "TEL");
            result.bank1 = v6._getini(regKey, "BANK1");
            result.bank2 = v6._getini(regKey, "BANK2");
            result.hankopath = hankoImgPath;
            // GOUKEISEIKYUSYO and TITLECENTERING default to 1, and COLLECTDATE defaults to 2
            // (false), so by default only the closing-date box is drawn.
            result.seikyuTypeInt = v6.intValue(v6._getini(regKey, "GOUKEISEIKYUSYO"));
            if (result.seikyuTypeInt < 1 || result.seikyuTypeInt > 2)
            {
                result.seikyuTypeInt = 1;
            }
            result.collectDateInt = v6.intValue(v6._getini(regKey, "COLLECTDATE"));
            if (result.collectDateInt < 1 || result.collectDateInt > 2)
            {
                result.collectDateInt = 2;
            }
            result.titleCenteringInt = v6.intValue(v6._getini(regKey, "TITLECENTERING"));
            if (result.titleCenteringInt < 1 || result.titleCenteringInt > 2)
            {
                result.titleCenteringInt = 1;
            }
            return result;
        }

        /// <summary>
        /// Copies the three ints of d into this instance's zero-display setting and returns the
        /// stored value.
        /// </summary>
        public _504_PrnWholeSaleBill.ZANDAKAZEROMODE zandakaZeroMode_Set(_504_PrnWholeSaleBill.ZANDAKAZEROMODE d)
        {
            return zandakaZeroMode_Set(d.S0Int, d.S1Int, d.S2Int);
        }

        /// <summary>
        /// Writes the instance field that the renderers read at print time, so the new flags also
        /// apply to jobs already queued. The returned struct is a copy.
        /// </summary>
        public _504_PrnWholeSaleBill.ZANDAKAZEROMODE zandakaZeroMode_Set(int s0int, int s1int, int s2int)
        {
            zandakaZeroModeSetting.S0Int = s0int;
            zandakaZeroModeSetting.S1Int = s1int;
            zandakaZeroModeSetting.S2Int = s2int;
            return zandakaZeroModeSetting;
        }

        /// <summary>
        /// Seeds a fresh ini section with defaults, but only while its SET key reads as 0. The
        /// init* arguments provide the issuer address, name, phone and bank lines.
        /// </summary>
        public void settingReadreg(int settingNum, string regKey, string initzip, string initaddr1, string initaddr2, string initname, string inittel, string initBank1, string initBank2)
        {
            if (v6.intValue(v6._getini(regKey, "SET")) == 0)
            {
                // The setting name is a fixed prefix followed by the integer value of regKey's
                // short file name, as returned by intValue.
                v6._putini(regKey, "SETTINGNAME", "請求書印刷設定" + v6.intValue(v6.getShortFileName(regKey)).ToString());
                v6._putini(regKey, "OUTPUTPORT", "1");
                v6._putini(regKey, "CODE", "3");
                // A new PageSettings reports the system default printer, which is stored as the
                // initial PRINTER.
                PageSettings pageSettings = new PageSettings();
                string printerName = pageSettings.PrinterSettings.PrinterName;
                v6._putini(regKey, "PRINTER", printerName);
                using (PrintDocument printDocument = new PrintDocument())
                {
                    printDocument.PrinterSettings.PrinterName = pageSettings.PrinterSettings.PrinterName;
                    // Stores the name of the first A4 paper the printer lists. If the printer
                    // lists no A4 size, PAPERSIZE is not written here.
                    foreach (PaperSize paperSize in printDocument.PrinterSettings.PaperSizes)
                    {
                        if (paperSize.Kind == PaperKind.A4)
                        {
                            v6._putini(regKey, "PAPERSIZE", paperSize.PaperName);
                            break;
                        }
                    }
                }
                v6._putini(regKey, "TOPMARGIN", "");
                v6._putini(regKey, "LEFTMARGIN", "");
                // Defaults: monochrome, extra copy on, layout 1, and COM serial values as text
                // that ComPortConversion later parses.
                v6._putini(regKey, "COLORMODE", "2");
                v6._putini(regKey, "HIKAE", "1");
                v6._putini(regKey, "COMPORT", "");
                v6._putini(regKey, "COMBAUDRATE", "9600");
                v6._putini(regKey, "COMPARITYBIT", "偶数");
                v6._putini(regKey, "COMDATABIT", "7");
                v6._putini(regKey, "COMSTOPBIT", "1");
                v6._putini(regKey, "COMHANDSHAKE", "RTS/CTS");
                v6._putini(regKey, "TCPIPADDRESS", "");
                v6._putini(regKey, "TCPIPPORT", "");
                v6._putini(regKey, "FORMAT", "1");
                v6._putini(regKey, "INFO1", "毎度ありがとうございます");
                v6._putini(regKey, "INFO2", "下記の通りご請求申し上げます");
                v6._putini(regKey, "ZIPCODE", initzip);
                v6._putini(regKey, "ADDR1", initaddr1);
                v6._putini(regKey, "ADDR2", initaddr2);
                v6._putini(regKey, "NAME", initname);
                v6._putini(regKey, "TEL", inittel);
                v6._putini(regKey, "BANK1", initBank1);
                v6._putini(regKey, "BANK2", initBank2);
                v6._putini(regKey, "GOUKEISEIKYUSYO", "1");
                v6._putini(regKey, "COLLECTDATE", "2");
                v6._putini(regKey, "TITLECENTERING", "1");
            }
        }

        public string settingGetSettingName(string regKey)
        {
            return v6._getini(regKey, "SETTINGNAME");
        }

        /// <summary>
        /// Prints with the stored default settings. See the two-argument overload.
        /// </summary>
        public bool Print(_504_PrnWholeSaleBill.ND nd)
        {
            return Print(nd, setting);
        }

        /// <summary>
        /// Queues the bill, plus a HIKAE copy when set.hikae is 1, then starts a worker and returns
        /// straight away, without waiting for output.
        /// </summary>
        public bool Print(_504_PrnWholeSaleBill.ND nd, SETTING set)
        {
            bool result = false;
            // This also replaces the stored Setting. The page handlers read titleCentering and
            // collectDate from the queued copy.
            setting = set;
            // While the ring is full, this spins and pumps UI messages so the window stays
            // responsive as the worker frees slots. When called from the UI thread it blocks only
            // that caller's progress.
            while (this.prnBufNext(prnBufRear) == prnBufFront)
            {
                Application.DoEvents();
            }
            // nd is a by-value copy, so setting its type here does not change the caller's struct.
            // The same copy is queued again below with type HIKAE.
            nd.type = _504_PrnWholeSaleBill.NDTYPE.P1;
            prnBuf[prnBufRear].nd = nd;
            prnBuf[prnBufRear].set = set;
            prnBufRear = this.prnBufNext(prnBufRear);
            // With hikae "1" each bill takes two slots, so, for example, 49 waiting bills fill 98
            // of the 99 usable slots.
            if (v6.intValue(set.hikae) == 1)
            {
                while (this.prnBufNext(prnBufRear) == prnBufFront)
                {
                    Application.DoEvents();
                }
                nd.type = _504_PrnWholeSaleBill.NDTYPE.HIKAE;
                prnBuf[prnBufRear].nd = nd;
                prnBuf[prnBufRear].set = set;
                prnBufRear = this.prnBufNext(prnBufRear);
            }
            // Starts a new worker on every call. Extra workers block on the static lock, and once
            // they get it they find the queue already drained or keep draining it.
            prnBufThread();
            return result;
        }

        /// <summary>
        /// Wraps an index around the 100-slot ring: 98 gives 99, and 99 gives 0.
        /// </summary>
        private int prnBufNext(int index)
        {
            return (index + 1) % 100;
        }

        /// <summary>
        /// Empties the queue by resetting both indices.
        /// </summary>
        private void prnBufInit()
        {
            prnBufFront = 0;
            prnBufRear = 0;
        }

        /// <summary>
        /// Equal indices mean no job is waiting.
        /// </summary>
        private bool prnBufIsEmpty()
        {
            return prnBufFront == prnBufRear;
        }

        /// <summary>
        /// The worker is a background thread, so it does not keep the process alive at exit. Any
        /// failure to create or start it is swallowed, leaving the jobs queued for the next call's
        /// worker.
        /// </summary>
        private void prnBufThread()
        {
            try
            {
                System.Threading.Thread newThread = new System.Threading.Thread(new System.Threading.ThreadStart(prnBufThreadWorker));
                newThread.IsBackground = true;
                newThread.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prints every waiting job in order, holding the static lock for the whole drain so two
        /// workers never touch the same front slot at the same time.
        /// </summary>
        private void prnBufThreadWorker()
        {
            lock (_504_PrnWholeSaleBill.prnBufThreadLocker)
            {
                while (!prnBufIsEmpty())
                {
                    // Only local printer output with WPS code is drawn as graphics. COM, TCPIP and
                    // the other codes are written as plain text.
                    if (prnBuf[prnBufFront].set.output == _530_pcpr.OUTPUT.PRN && prnBuf[prnBufFront].set.code == _530_pcpr.CODE.WPS)
                    {
                        prnNormal();
                    }
                    else
                    {
                        prnDirectOut();
                    }
                    // The slot is released only after output is done, so Print cannot overwrite
                    // the job while it is still being drawn.
                    prnBufFront = prnBufNext(prnBufFront);
                }
            }
        }

        /// <summary>
        /// Sets up the shared print document for the front job, attaches the page handler for its
        /// format, and prints. The handlers read the same front slot, which does not move until
        /// this returns.
        /// </summary>
        private void prnNormal()
        {
            sxPd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(prnBuf[prnBufFront].set.printer.name);
            // There is no break, so if several paper sizes share the stored name the last one
            // matched is used. With no match, the printer's default paper stays.
            foreach (PaperSize paperSize in sxPd.PrinterSettings.PaperSizes)
            {
                if (paperSize.PaperName.Equals(prnBuf[prnBufFront].set.paperSize))
                {
                    sxPd.DefaultPageSettings.PaperSize = paperSize;
                }
            }
            sxPd.DefaultPageSettings.Landscape = false;
            int num;
            // Margins are whole page-setting units from the stored text, and negative values are
            // clamped to 0.
            num = v6.intValue(prnBuf[prnBufFront].set.topMargin);
            if (num < 0)
            {
                num = 0;
            }
            int num2;
            num2 = v6.intValue(prnBuf[prnBufFront].set.leftMargin);
            if (num2 < 0)
            {
                num2 = 0;
            }
            sxPd.DefaultPageSettings.Margins.Top = num;
            sxPd.DefaultPageSettings.Margins.Left = num2;
            sxPd.PrinterSettings.Copies = 1;
            // Both handlers are removed first. Removing a handler that is not attached does
            // nothing, and this keeps a single handler from job to job.
            sxPd.PrintPage -= prnPageNormal;
            sxPd.PrintPage -= prnPageC1;
            totalPageCount = 1;
            nowPageCount = 0;
            // Formats outside 1..3 attach no handler, and totalPageCount keeps its value of 1.
            if (prnBuf[prnBufFront].set.format == 1 || prnBuf[prnBufFront].set.format == 2)
            {
                sxPd.PrintPage += prnPageNormal;
                // ceil(dSize / 30): 30 lines gives 1 page, 31 lines gives 2, and 0 lines gives 0.
                totalPageCount = (int)Math.Floor((double)prnBuf[prnBufFront].nd.dSize / 30.0);
                if (prnBuf[prnBufFront].nd.dSize % 30 != 0)
                {
                    totalPageCount++;
                }
            }
            else if (prnBuf[prnBufFront].set.format == 3)
            {
                sxPd.PrintPage += prnPageC1;
                totalPageCount = (int)Math.Floor((double)prnBuf[prnBufFront].nd.dSize / 30.0);
                if (prnBuf[prnBufFront].nd.dSize % 30 != 0)
                {
                    totalPageCount++;
                }
            }
            // PrnMax bounds the line cursor PrnLine that the handlers advance. The progress
            // controls are cleared so that no UI elements are updated from this worker thread.
            sxPd.PrnMax = prnBuf[prnBufFront].nd.dSize;
            sxPd.PrnKensu = prnBuf[prnBufFront].nd.dSize;
            sxPd.PB1 = null;
            sxPd.BUTTON1 = null;
            sxPd.TOTALPAGELABEL = null;
            sxPd.Print();
        }

        /// <summary>
        /// Draws one page of layouts 1 and 2: header blocks on the first row pass, then up to 30
        /// detail rows from sxPd.PrnLine. HasMorePages asks for another call while lines remain.
        /// </summary>
        private void prnPageNormal(object sender, PrintPageEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.PageUnit = GraphicsUnit.Pixel;
            float emSize = 11.5f;
            string familyName = _500_Prn.fontMincyo;
            Font font = new Font(familyName, emSize);
            Font font2 = new Font(familyName, emSize, FontStyle.Bold);
            Font font3 = new Font(familyName, emSize * 1.5f, FontStyle.Bold);
            string familyName2 = _500_Prn.fontGothic;
            Font font4 = new Font(familyName2, emSize);
            Font font5 = new Font(familyName2, emSize * 1.2f, FontStyle.Bold);
            _500_Prn.PRNBASICSETTING pRNBASICSETTING = pb.prnBasicSettingInitialize(e, graphics, font);
            Brush brush = System.Drawing.Brushes.DodgerBlue;
            Brush brush2 = System.Drawing.Brushes.LightCyan;
            // The HIKAE copy uses a green pair of colors instead of blue, and monochrome mode then
            // overrides both copies to black and grey.
            if (prnBuf[prnBufFront].nd.type == _504_PrnWholeSaleBill.NDTYPE.HIKAE)
            {
                brush = System.Drawing.Brushes.SeaGreen;
                brush2 = System.Drawing.Brushes.Honeydew;
            }
            // Any colorMode other than "1" counts as monochrome.
            if (v6.intValue(prnBuf[prnBufFront].set.colorMode) != 1)
            {
                brush = System.Drawing.Brushes.Black;
                brush2 = System.Drawing.Brushes.Gainsboro;
            }
            using (Pen pen = new Pen(brush, 2f))
            {
                e.HasMorePages = false;
                bool flag = true;
                int i = 0;
                // Rows per page. It must match the 30 used for totalPageCount in prnNormal, or the
                // "(n/t)" marks will be wrong.
                int num = 30;
                string text = "";
                string text2 = "";
                NDLINETYPE nDLINETYPE = NDLINETYPE.OTHER;
                while (i < num)
                {
                    // This check comes before drawing, so a page with no lines left draws nothing
                    // and ends the print run.
                    if (sxPd.PrnLine < sxPd.PrnMax)
                    {
                        e.HasMorePages = true;
                    }
                    else
                    {
                        e.HasMorePages = false;
                        break;
                    }
                    ND nd = prnBuf[prnBufFront].nd;
                    SETTING set = prnBuf[prnBufFront].set;
                    // flag is true only on the first pass of the loop, so the header is drawn once
                    // per page and only when at least one line is left.
                    if (flag)
                    {
                        sxPd.TotalPageCount++;
                        try
                        {
                            if (sxPd.TOTALPAGELABEL != null)
                            {
                                sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        nowPageCount++;
                        // Only layout 1 draws the title box, the ruled summary table, the detail
                        // grid and the bank box. Layout 2 prints the same text values with no
                        // rules.
                        if (prnBuf[prnBufFront].set.format == 1)
                        {
                            // Centering puts the title box at columns 39–64. Otherwise it sits at
                            // 54–79, on the right.
                            if (set.titleCentering)
                            {
                                pb.prnL3geBox(39f, 0f, 64f, 2.2f, graphics, font3, brush, pRNBASICSETTING);
                                pb.prn2ge(41f, 0.3f, nd.typeTitle(), graphics, font3, System.Drawing.Brushes.White, pRNBASICSETTING);
                            }
                            else
                            {
                                pb.prnL3geBox(54f, 0f, 79f, 2.2f, graphics, font3, brush, pRNBASICSETTING);
                                pb.prn2ge(56f, 0.3f, nd.typeTitle(), graphics, font3, System.Drawing.Brushes.White, pRNBASICSETTING);
                            }
                            pb.prnL3ge(-1f, 22.8f, 0f, 22.8f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(98f, 22.8f, 100f, 22.8f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(-1f, 41.8f, 0f, 41.8f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(98f, 41.8f, 100f, 41.8f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(72.5f, 10.5f, 95f, 10.5f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(72.5f, 13.5f, 95f, 13.5f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(72.5f, 10.5f, 72.5f, 13.5f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(95f, 10.5f, 95f, 13.5f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(80f, 10.5f, 80f, 13.5f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(87.5f, 10.5f, 87.5f, 13.5f, graphics, font4, pen, pRNBASICSETTING);
                            // The two greeting lines from the settings appear on the first page
                            // only.
                            if (nowPageCount == 1)
                            {
                                pb.prn2ge(9.5f, 14f, set.info1, graphics, font, brush, pRNBASICSETTING);
                                pb.prn2ge(9.5f, 15f, set.info2, graphics, font, brush, pRNBASICSETTING);
                            }
                            // Two boxes, closing date and collection date, split at column 84, or
                            // a single closing-date box at 84–95. The values are printed further
                            // down using the same choice.
                            if (set.collectDate)
                            {
                                pb.prnL3geBox(72.5f, 14f, 95f, 15f, graphics, font4, brush2, pRNBASICSETTING);
                                pb.prnL3ge(72.5f, 14f, 95f, 14f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(72.5f, 15f, 95f, 15f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(72.5f, 16f, 95f, 16f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(72.5f, 14f, 72.5f, 16f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(95f, 14f, 95f, 16f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(84f, 14f, 84f, 16f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prn2ge(75f, 14f, "締    日", graphics, font, brush, pRNBASICSETTING);
                                pb.prn2ge(86f, 14f, "お支払日", graphics, font, brush, pRNBASICSETTING);
                            }
                            else
                            {
                                pb.prnL3geBox(84f, 14f, 95f, 15f, graphics, font4, brush2, pRNBASICSETTING);
                                pb.prnL3ge(84f, 14f, 95f, 14f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(84f, 15f, 95f, 15f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(84f, 16f, 95f, 16f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(95f, 14f, 95f, 16f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(84f, 14f, 84f, 16f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prn2ge(86f, 14f, "締    日", graphics, font, brush, pRNBASICSETTING);
                            }
                            pb.prnL3geBox(9f, 17f, 95f, 19f, graphics, font4, brush2, pRNBASICSETTING);
                            pb.prnL3ge(9f, 17f, 95f, 17f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(9f, 19f, 95f, 19f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(9f, 21f, 95f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(9f, 17f, 9f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(24f, 17f, 24f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(39f, 17f, 39f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(52f, 17f, 52f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(67f, 17f, 67f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(80f, 17f, 80f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(95f, 17f, 95f, 21f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prn2ge(11f, 17.5f, "前回ご請求額", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(26f, 17.5f, "今回ご入金額", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(40f, 17.5f, "差引繰越額", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(54f, 17.5f, "今回お買上額", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(70f, 17.5f, "消費税額", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(82f, 17.5f, "今回ご請求額", graphics, font2, brush, pRNBASICSETTING);
                            // Shades every other row band: j = 22, 24 … 52 gives 16 bands,
                            // starting with the column-heading row 22 and covering detail rows
                            // 23–52.
                            for (int j = 22; j < 53; j += 2)
                            {
                                pb.prnL3geBox(9f, j, 95f, j + 1, graphics, font4, brush2, pRNBASICSETTING);
                            }
                            pb.prnL3ge(9f, 22f, 95f, 22f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(9f, 23f, 95f, 23f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(9f, 53f, 95f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(9f, 22f, 9f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(15f, 22f, 15f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(22f, 22f, 22f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(60f, 22f, 60f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(66f, 22f, 66f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(71f, 22f, 71f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(83f, 22f, 83f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prnL3ge(95f, 22f, 95f, 53f, graphics, font4, pen, pRNBASICSETTING);
                            pb.prn2ge(10.5f, 22f, "日付", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(16f, 22f, "伝票No", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(61.5f, 22f, "数量", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(67f, 22f, "単位", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(73.5f, 22f, "単　　価", graphics, font, brush, pRNBASICSETTING);
                            pb.prn2ge(85.5f, 22f, "金　　額", graphics, font, brush, pRNBASICSETTING);
                            // Scans every line of the bill, not only this page, so all pages show
                            // the same columns. Only STD lines count.
                            int num2 = 0;
                            for (int k = 0; k < sxPd.PrnMax; k++)
                            {
                                NDLINE nDLINE = prnBuf[prnBufFront].nd.d[k];
                                if (nDLINE.type == NDLINETYPE.STD && (nDLINE.i.Length > 0 || nDLINE.c.Length > 0))
                                {
                                    num2++;
                                }
                            }
                            // When any STD line has the two extra values, columns at 50 and 55 are
                            // added and the name heading moves left. Otherwise the name column
                            // spans up to 60.
                            if (num2 > 0)
                            {
                                pb.prn2ge(51f, 22f, "入数", graphics, font, brush, pRNBASICSETTING);
                                pb.prn2ge(56.5f, 22f, "ｹｰｽ", graphics, font, brush, pRNBASICSETTING);
                                pb.prnL3ge(50f, 22f, 50f, 53f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(55f, 22f, 55f, 53f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prn2ge(26.5f, 22f, "商　 　　品　 　　名", graphics, font, brush, pRNBASICSETTING);
                            }
                            else
                            {
                                pb.prn2ge(29f, 22f, "商　 　　　品　　 　　名", graphics, font, brush, pRNBASICSETTING);
                            }
                            // The bank box is sized to the bank line with more characters, but its
                            // width is taken from lenB. For example, a bank1 lenB of 20 gives a
                            // left edge of 94 - 20 - 2 = 72.
                            if (set.bank1.Length > 0 || set.bank2.Length > 0)
                            {
                                float num3 = 94f - v6.lenB(set.bank1) - 2f;
                                if (set.bank1.Length < set.bank2.Length)
                                {
                                    num3 = 94f - v6.lenB(set.bank2) - 2f;
                                }
                                float num4 = 0f;
                                // num4 is the number of non-empty bank lines (0–2) and sets how
                                // many rows below the heading row the box extends.
                                if (set.bank1.Length > 0)
                                {
                                    num4 += 1f;
                                }
                                if (set.bank2.Length > 0)
                                {
                                    num4 += 1f;
                                }
                                pb.prnL3geBox(num3, 53.5f, 95f, 54.5f, graphics, font4, brush2, pRNBASICSETTING);
                                pb.prnL3ge(num3, 53.5f, 95f, 53.5f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(num3, 54.5f, 95f, 54.5f, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(num3, 54.5f + num4, 95f, 54.5f + num4, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(num3, 53.5f, num3, 54.5f + num4, graphics, font4, pen, pRNBASICSETTING);
                                pb.prnL3ge(95f, 53.5f, 95f, 54.5f + num4, graphics, font4, pen, pRNBASICSETTING);
                                pb.prn2ge(num3 + (95f - num3 - 8f) / 2f, 53.5f, "取引銀行", graphics, font, brush, pRNBASICSETTING);
                            }
                        }
                        // The stamp image is drawn on every page of every layout when the path
                        // resolves. Any load or draw error is swallowed and the page prints
                        // without it.
                        if (v6.lenDir(prnBuf[prnBufFront].set.hankopath))
                        {
                            try
                            {
                                using (Bitmap bitmap = new Bitmap(prnBuf[prnBufFront].set.hankopath))
                                {
                                    // The image must fit an 8-by-8-cell box. For example, with a
                                    // 200x100 bitmap and an 80x80 box the scale is 80/200 = 0.4,
                                    // the height 40 fits, and the image is drawn at 80x40.
                                    double num5 = pRNBASICSETTING.xx * 8.0;
                                    double num6 = pRNBASICSETTING.yy * 8.0;
                                    double num7 = num5 / (double)bitmap.Width;
                                    if (num7 * (double)bitmap.Height > num6)
                                    {
                                        num7 = num6 / (double)bitmap.Height;
                                    }
                                    // Portrait images are fitted by height first, then narrowed if
                                    // the width would overflow. For example, 100x200 in 80x80
                                    // gives a scale of 0.4 and a size of 40x80.
                                    if (bitmap.Height > bitmap.Width)
                                    {
                                        num7 = num6 / (double)bitmap.Height;
                                        if (num7 * (double)bitmap.Width > num5)
                                        {
                                            num7 = num5 / (double)bitmap.Width;
                                        }
                                    }
                                    int width = (int)(num7 * (double)bitmap.Width);
                                    int height = (int)(num7 * (double)bitmap.Height);
                                    // Anchored at column 87, a little below row 3.5.
                                    int x = (int)(pRNBASICSETTING.x0 + pRNBASICSETTING.xx * 87f);
                                    int y = (int)((float)pRNBASICSETTING.y0 + pRNBASICSETTING.yy * 3.5f + pRNBASICSETTING.yy / 10f);
                                    e.Graphics.DrawImage(bitmap, x, y, width, height);
                                    bitmap.Dispose();
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Issuer block from the settings on the right at row 6, and customer block
                        // from the bill on the left at row 2.5, in black, with its code and phone
                        // line in the accent brush.
                        prnPageNormalAddr1(6f, set.zipCode, set.addr1, set.addr2, set.name, "", set.tel, brush, graphics, pRNBASICSETTING);
                        prnPageNormalAddr2(2.5f, nd.zipCode, nd.addr1, nd.addr2, nd.tksName1, nd.tksName2, nd.tksKeisyo, nd.tel, nd.tksCode, System.Drawing.Brushes.Black, brush, graphics, pRNBASICSETTING);
                        // Bank lines start 0.5 columns inside the box edge worked out above and
                        // run down from row 54.5, skipping an empty line.
                        if (set.bank1.Length > 0 || set.bank2.Length > 0)
                        {
                            float num8 = 94f - v6.lenB(set.bank1) - 0.5f;
                            if (set.bank1.Length < set.bank2.Length)
                            {
                                num8 = 94f - v6.lenB(set.bank2) - 0.5f;
                            }
                            float num9 = 54.5f;
                            if (set.bank1.Length > 0)
                            {
                                pb.prn2ge(num8, num9, set.bank1, graphics, font, brush, pRNBASICSETTING);
                                num9 += 1f;
                            }
                            if (set.bank2.Length > 0)
                            {
                                pb.prn2ge(num8, num9, set.bank2, graphics, font, brush, pRNBASICSETTING);
                            }
                        }
                        // Bill messages only on the first page. Each color string is parsed with
                        // black as the fallback, and monochrome mode forces all three to black.
                        if (nowPageCount == 1)
                        {
                            Color color = v6.rgbFromStr(nd.messageColor1, Color.Black);
                            Color color2 = v6.rgbFromStr(nd.messageColor2, Color.Black);
                            Color color3 = v6.rgbFromStr(nd.messageColor3, Color.Black);
                            if (v6.intValue(set.colorMode) != 1)
                            {
                                color = Color.Black;
                                color2 = Color.Black;
                                color3 = Color.Black;
                            }
                            using (Font font6 = new Font(nd.messageFont, emSize))
                            using (SolidBrush solidBrush1 = new SolidBrush(color))
                            using (SolidBrush solidBrush2 = new SolidBrush(color2))
                            using (SolidBrush solidBrush3 = new SolidBrush(color3))
                            {
                                pb.prn2ge(9.5f, 10.5f, nd.message1, graphics, font6, solidBrush1, pRNBASICSETTING);
                                pb.prn2ge(9.5f, 11.5f, nd.message2, graphics, font6, solidBrush2, pRNBASICSETTING);
                                pb.prn2ge(9.5f, 12.5f, nd.message3, graphics, font6, solidBrush3, pRNBASICSETTING);
                            }
                        }
                        // Later pages mask the dates with asterisks so that the header values
                        // appear only once, on page 1.
                        string text3 = v6.dateShort8(nd.sDate);
                        string text4 = v6.dateShort8(nd.kaisyuBi);
                        if (nowPageCount > 1)
                        {
                            text3 = "**/**/**";
                            text4 = "**/**/**";
                        }
                        if (set.collectDate)
                        {
                            pb.prn2ge(75f, 15f, text3, graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                            pb.prn2ge(86f, 15f, text4, graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        }
                        else
                        {
                            pb.prn2ge(86f, 15f, text3, graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        }
                        // The page mark is right-aligned to column 95 and only shown for
                        // multi-page bills. For example, page 2 of 3 prints "(2/3)".
                        if (totalPageCount > 1)
                        {
                            string text5 = "(" + nowPageCount.ToString() + "/" + totalPageCount.ToString() + ")";
                            pb.prn2ge(95f - v6.lenB(text5), 1.5f, text5, graphics, font, brush, pRNBASICSETTING);
                        }
                        // setNumStringTxt formats each amount. s4 is already text and goes in
                        // without a ToString call.
                        string text6 = v6.setNumStringTxt(nd.s0.ToString());
                        string text7 = v6.setNumStringTxt(nd.s1.ToString());
                        string text8 = v6.setNumStringTxt(nd.s2.ToString());
                        string text9 = v6.setNumStringTxt(nd.s3.ToString());
                        string text10 = v6.setNumStringTxt(nd.s4);
                        string text11 = v6.setNumStringTxt(nd.s5.ToString());
                        // When a flag is false and the formatted amount came back empty, "0" is
                        // printed instead of leaving the cell blank.
                        if (!zandakaZeroModeSetting.S0 && text6.Length == 0)
                        {
                            text6 = "0";
                        }
                        if (!zandakaZeroModeSetting.S1 && text7.Length == 0)
                        {
                            text7 = "0";
                        }
                        if (!zandakaZeroModeSetting.S2 && text8.Length == 0)
                        {
                            text8 = "0";
                        }
                        // Pages after the first show asterisk masks in place of every summary
                        // amount.
                        if (nowPageCount > 1)
                        {
                            text6 = "*,***,***";
                            text7 = "*,***,***";
                            text8 = "**,***";
                            text9 = "*,***,***";
                            text10 = "**,***";
                            text11 = "*,***,***";
                        }
                        pb.prn2ge(11f, 19.5f, v6.prnRightStr(text6, 12), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(26f, 19.5f, v6.prnRightStr(text7, 12), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(39f, 19.5f, v6.prnRightStr(text8, 12), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(54f, 19.5f, v6.prnRightStr(text9, 12), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(69f, 19.5f, v6.prnRightStr(text10, 10), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(81.4f, 19.4f, v6.prnRightStr(text11, 10), graphics, font5, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        flag = false;
                    }
                    NDLINE nDLINE2 = prnBuf[prnBufFront].nd.d[sxPd.PrnLine];
                    float num10 = 23f + (float)i;
                    // Date and slip number are printed only when the date, the slip or the line
                    // type changes from the previous row on this page. Because these are reset
                    // each page, every page starts with them shown.
                    if (!text.Equals(nDLINE2.date) || !text2.Equals(nDLINE2.denCode) || nDLINETYPE != nDLINE2.type)
                    {
                        pb.prn2ge(10f, num10, v6.dateShort5(nDLINE2.date), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(16f, num10, v6.prnRightStr(nDLINE2.denCode, 6), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        text = nDLINE2.date;
                        text2 = nDLINE2.denCode;
                        nDLINETYPE = nDLINE2.type;
                    }
                    // Name width in lenB units is 26 when the line has the first extra value, 31
                    // when it has only the second, and 36 when it has neither, so wider names are
                    // narrowed with vbStrNarrow.
                    int num11 = 26;
                    if (nDLINE2.i.Length == 0)
                    {
                        num11 = 31;
                        if (nDLINE2.c.Length == 0)
                        {
                            num11 = 36;
                        }
                    }
                    string text12 = nDLINE2.name;
                    if (v6.lenB(text12) > num11)
                    {
                        text12 = v6.vbStrNarrow(text12);
                    }
                    // RIGHT lines show the name right-aligned over 30 units and an amount with a
                    // "*" prefix. All other types fill every column.
                    if (nDLINE2.type == NDLINETYPE.RIGHT)
                    {
                        pb.prn2ge(52f, num10, v6.prnRightStr(text12, 30), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(84f, num10, v6.prnRightStr("*" + nDLINE2.kingaku, 10), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                    }
                    else
                    {
                        pb.prn2ge(23f, num10, v6.prnLeftStr(text12, num11), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(51f, num10, v6.prnRightStr(nDLINE2.i, 4), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(56f, num10, v6.prnRightStr(nDLINE2.c, 4), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(61f, num10, v6.prnRightStr(nDLINE2.suryo, 5), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(67f, num10, v6.prnLeftStr(v6.vbStrNarrow(nDLINE2.unit), 4), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(72f, num10, kingakumarumeStr(nDLINE2.tanka, 10), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                        pb.prn2ge(84f, num10, v6.prnRightStr(v6.setNumStringTxt(nDLINE2.kingaku), 10), graphics, font4, System.Drawing.Brushes.Black, pRNBASICSETTING);
                    }
                    i++;
                    sxPd.PrnLine++;
                }
                // After the last line, HasMorePages is cleared even if the page filled exactly 30
                // rows, so no empty page follows.
                if (sxPd.PrnLine >= sxPd.PrnMax)
                {
                    e.HasMorePages = false;
                }
            }
            font.Dispose();
            font2.Dispose();
            font3.Dispose();
            font4.Dispose();
            font5.Dispose();
        }

        /// <summary>
        /// Draws the issuer's address block right-aligned to column 95, with each line starting at
        /// 95 minus its lenB width, and y stepping down by 0.9 per address line.
        /// </summary>
        private void prnPageNormalAddr1(float y, string zipCode, string addr1, string addr2, string name, string nameSub, string tel, Brush br, Graphics g, _500_Prn.PRNBASICSETTING pBs)
        {
            float emSize = 11.5f;
            string familyName = _500_Prn.fontMincyo;
            Font font = new Font(familyName, emSize);
            Font font2 = new Font(familyName, emSize, FontStyle.Bold);
            Font font3 = new Font(familyName, emSize * 1.2f, FontStyle.Bold);
            // Left edge of the first address line drawn. The zip code is placed there so that it
            // lines up with the address.
            float num = 0f;
            float num2 = 95f;
            // For example, addr1 with lenB 30 starts at column 65, and y goes from 6 to 6.9.
            if (addr1.Length > 0)
            {
                pb.prn2ge(num2 - v6.lenB(addr1), y, addr1, g, font, br, pBs);
                num = num2 - v6.lenB(addr1);
                y += 0.9f;
            }
            if (addr2.Length > 0)
            {
                pb.prn2ge(num2 - v6.lenB(addr2), y, addr2, g, font, br, pBs);
                if (num == 0f)
                {
                    num = num2 - v6.lenB(addr2);
                }
                y += 0.9f;
            }

            // The zip code sits 2.7 rows above the line after the addresses. With both address
            // lines from y 6, that is 7.8 - 2.7 = 5.1. With no address line it is not drawn at
            // all.
            if (zipCode.Length > 0 && num > 0f)
            {
                pb.prn2ge(num, y - 2.7f, "〒" + zipCode, g, font, br, pBs);
            }
            // name and nameSub are joined with one space when both are present.
            string text = name;
            if (nameSub.Length > 0)
            {
                if (text.Length > 0)
                {
                    text += " ";
                }
                text += nameSub;
            }
            if (text.Length > 0)
            {
                // The name font is 1.2 times larger, so its lenB width is scaled by 1.2 to keep
                // the right edge at 95.
                pb.prn2ge(num2 - v6.lenB(text) * 1.2f, y + 0.2f, text, g, font3, br, pBs);
                y += 1.3f;
            }
            if (tel.Length > 0)
            {
                pb.prn2ge(num2 - v6.lenB(tel), y, tel, g, font, br, pBs);
            }
            font.Dispose();
            font2.Dispose();
            font3.Dispose();
        }

        /// <summary>
        /// Draws the customer block left-aligned at column 10: zip, two address lines, then the
        /// name line or lines, each with the honorific on the last name line and an underline.
        /// </summary>
        private void prnPageNormalAddr2(float y, string zipCode, string addr1, string addr2, string name, string nameSub, string keisyo, string tel, string code, Brush topBr, Brush bottomBr, Graphics g, _500_Prn.PRNBASICSETTING pBs)
        {
            float emSize = 11.5f;
            string familyName = _500_Prn.fontGothic;
            Font font = new Font(familyName, emSize);
            Font font2 = new Font(familyName, emSize * 1.2f, FontStyle.Bold);
            string familyName2 = _500_Prn.fontMincyo;
            Font font3 = new Font(familyName2, emSize);
            // Each present element moves y down. The address lines are drawn even when empty, and
            // the block then skips two rows before the name.
            if (zipCode.Length > 0)
            {
                pb.prn2ge(10f, y, "〒" + zipCode, g, font, topBr, pBs);
                y += 1f;
            }
            // vbStrNarrow is applied to both address lines before they are drawn.
            pb.prn2ge(10f, y, v6.vbStrNarrow(addr1), g, font, topBr, pBs);
            y += 1f;
            pb.prn2ge(10f, y, v6.vbStrNarrow(addr2), g, font, topBr, pBs);
            y += 2f;
            string text = name;
            if (nameSub.Length > 0)
            {
                if (text.Length > 0)
                {
                    text += " ";
                }
                text += nameSub;
            }
            // Two name lines start half a row higher, so they fit in the space one name line uses.
            if (nameSub.Length > 0)
            {
                y -= 0.5f;
            }
            // The honorific goes after the first name only when there is no second name, and the
            // underline from 9 to 14 + lenB goes under whichever line carries it. Lines over 36
            // lenB are narrowed.
            if (name.Length > 0)
            {
                string text2 = name;
                if (nameSub.Length == 0)
                {
                    text2 = text2 + " " + keisyo;
                }
                if (v6.lenB(text2) > 36)
                {
                    text2 = v6.vbStrNarrow(text2);
                }
                pb.prn2ge(10f, y, text2, g, font2, topBr, pBs);
                if (nameSub.Length == 0)
                {
                    using (Pen underlinePen = new Pen(topBr, 2f))
                    {
                        pb.prnL3ge(9f, y + 1.2f, 14f + v6.lenB(text2), y + 1.2f, g, font2, underlinePen, pBs);
                    }
                }
                y += 1.1f;
            }
            if (nameSub.Length > 0)
            {
                string text3 = nameSub + " " + keisyo;
                if (v6.lenB(text3) > 36)
                {
                    text3 = v6.vbStrNarrow(text3);
                }
                pb.prn2ge(10f, y, text3, g, font2, topBr, pBs);
                using (Pen underlinePen = new Pen(topBr, 2f))
                {
                    pb.prnL3ge(9f, y + 1.2f, 14f + v6.lenB(text3), y + 1.2f, g, font2, underlinePen, pBs);
                }
            }
            // Builds a "(No.<code> TEL:<tel>)" line, leaving out whichever part is empty, and
            // draws it at row 53.5 in the lower brush.
            if (tel.Length > 0 || code.Length > 0)
            {
                string text4 = "(";
                string text5 = "";
                if (code.Length > 0)
                {
                    text4 = text4 + "No." + code;
                    text5 = " ";
                }
                if (tel.Length > 0)
                {
                    text4 = text4 + text5 + "TEL:" + tel;
                }
                text4 += ")";
                pb.prn2ge(10f, 53.5f, text4, g, font3, bottomBr, pBs);
            }
            font.Dispose();
            font2.Dispose();
            font3.Dispose();
        }

        /// <summary>
        /// Formats a unit price for a column of width keta: two decimals when the fraction is
        /// non-zero, otherwise the integer part followed by three spaces so that its digits line up
        /// with the decimal prices. Zero or unparseable input gives "".
        /// </summary>
        public string kingakumarumeStr(string a, int keta)
        {
            string text = "";
            double num = v6.doubleValue(a);
            if (num != 0.0)
            {
                // For example, 1234.5 becomes "1234.50". Before the loop, the integer part "1234"
                // and the fraction "50" are split on ".".
                string text2 = num.ToString("#.00");
                string text3 = "";
                string text4 = "";
                bool flag = true;
                // Characters before "." build the integer part and at most two characters after it
                // build the fraction. The loop stops once two fraction digits are read.
                for (int i = 0; i < text2.Length; i++)
                {
                    string text5 = text2.Substring(i, 1);
                    if (text5.Equals("."))
                    {
                        flag = false;
                        continue;
                    }
                    if (flag)
                    {
                        text3 += text5;
                        continue;
                    }
                    text4 += text5;
                    if (text4.Length >= 2)
                    {
                        break;
                    }
                }
                text = text3;
                // "50" is non-zero, so the result is "1234.50" right-aligned in keta characters.
                if (v6.doubleValue(text4) != 0.0)
                {
                    text = v6.prnRightStr(text + "." + v6.prnLeftStrX(text4, 2), keta);
                }
                else
                {
                    // For example, 1200 gives the fraction "00", so the result is "1200"
                    // right-aligned in keta - 3 characters, then "   ", keeping the same total
                    // width as "1200.00".
                    text = v6.prnRightStr(text, keta - 3) + "   ";
                }
            }
            return text;
        }

        /// <summary>
        /// Draws one page of layout 3 with dot-impact positioning: header fields on the first pass,
        /// then up to 30 detail rows from sxPd.PrnLine.
        /// </summary>
        private void prnPageC1(object sender, PrintPageEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.PageUnit = GraphicsUnit.Pixel;
            float emSize = 11.5f;
            string familyName = _500_Prn.fontMincyo;
            Font font = new Font(familyName, emSize);
            _500_Prn.PRNBASICSETTING pRNBASICSETTING = pb.prnBasicSettingInitialize(e, graphics, font);
            e.HasMorePages = false;
            bool flag = true;
            int i = 0;
            int num = 30;
            string text = "";
            string text2 = "";
            // A value copy of the front job used for the header. The detail rows read the slot
            // directly, which gives the same data.
            PRNBUF pRNBUF = prnBuf[prnBufFront];
            while (i < num)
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
                if (flag)
                {
                    sxPd.TotalPageCount++;
                    try
                    {
                        if (sxPd.TOTALPAGELABEL != null)
                        {
                            sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    nowPageCount++;
                    // The stamp image is scaled and placed exactly as in prnPageNormal.
                    if (v6.lenDir(prnBuf[prnBufFront].set.hankopath))
                    {
                        try
                        {
                            using (Bitmap bitmap = new Bitmap(prnBuf[prnBufFront].set.hankopath))
                            {
                                double num2 = pRNBASICSETTING.xx * 8.0;
                                double num3 = pRNBASICSETTING.yy * 8.0;
                                double num4 = num2 / (double)bitmap.Width;
                                if (num4 * (double)bitmap.Height > num3)
                                {
                                    num4 = num3 / (double)bitmap.Height;
                                }
                                if (bitmap.Height > bitmap.Width)
                                {
                                    num4 = num3 / (double)bitmap.Height;
                                    if (num4 * (double)bitmap.Width > num2)
                                    {
                                        num4 = num2 / (double)bitmap.Width;
                                    }
                                }
                                int width = (int)(num4 * (double)bitmap.Width);
                                int height = (int)(num4 * (double)bitmap.Height);
                                int x = (int)(pRNBASICSETTING.x0 + pRNBASICSETTING.xx * 87f);
                                int y = (int)((float)pRNBASICSETTING.y0 + pRNBASICSETTING.yy * 3.5f + pRNBASICSETTING.yy / 10f);
                                e.Graphics.DrawImage(bitmap, x, y, width, height);
                                bitmap.Dispose();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Unlike layout 1, the page mark is printed even on single-page bills, as
                    // "(1/1)".
                    string text3 = "(" + nowPageCount.ToString() + "/" + totalPageCount.ToString() + ")";
                    pb.prn2dotImpact(8f, 2f, pRNBUF.nd.tksCode, graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(69f, 2f, text3, graphics, font, System.Drawing.Brushes.Black);
                    // Five customer lines: zip, two address lines and two names. The honorific is
                    // added to the second name when it exists, otherwise to the first.
                    string[] array = new string[5]
                    {
                        "",
                        "",
                        "",
                        "",
                        ""
                    };
                    if (pRNBUF.nd.zipCode.Length > 0)
                    {
                        array[0] = "〒" + pRNBUF.nd.zipCode;
                    }
                    array[1] = pRNBUF.nd.addr1;
                    array[2] = pRNBUF.nd.addr2;
                    array[3] = pRNBUF.nd.tksName1;
                    array[4] = pRNBUF.nd.tksName2;
                    if (array[4].Length > 0)
                    {
                        array[4] = array[4] + " " + pRNBUF.nd.tksKeisyo;
                    }
                    else if (array[3].Length > 0)
                    {
                        array[3] = array[3] + " " + pRNBUF.nd.tksKeisyo;
                    }
                    // Eight right-aligned issuer lines, filled from the bottom (index 7) upward so
                    // that the block always ends on the last line.
                    string[] array2 = new string[8]
                    {
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        ""
                    };
                    // For example, with both bank lines: bank2 goes in 7, bank1 in 6, a gap in 5,
                    // tel in 4, name in 3, addr2 in 2, addr1 in 1 and the zip in 0. The lowest
                    // index used is 0, so it never goes out of range.
                    int num5 = 7;
                    bool flag2 = false;
                    if (pRNBUF.set.bank2.Length > 0)
                    {
                        array2[num5] = pRNBUF.set.bank2;
                        num5--;
                        flag2 = true;
                    }
                    if (pRNBUF.set.bank1.Length > 0)
                    {
                        array2[num5] = pRNBUF.set.bank1;
                        num5--;
                        flag2 = true;
                    }
                    // With bank lines there is one gap above them. Without them, gaps go above the
                    // phone and above the name instead.
                    if (flag2)
                    {
                        num5--;
                    }
                    if (pRNBUF.set.tel.Length > 0)
                    {
                        array2[num5] = pRNBUF.set.tel;
                        num5--;
                    }
                    // For example, with no bank: tel goes in 7, a gap in 6, name in 5, a gap in 4,
                    // addr2 in 3, addr1 in 2 and the zip in 1, leaving num5 at 0.
                    if (!flag2)
                    {
                        num5--;
                    }
                    if (pRNBUF.set.name.Length > 0)
                    {
                        array2[num5] = pRNBUF.set.name;
                        num5--;
                    }
                    if (!flag2)
                    {
                        num5--;
                    }
                    if (pRNBUF.set.addr2.Length > 0)
                    {
                        array2[num5] = pRNBUF.set.addr2;
                        num5--;
                    }
                    if (pRNBUF.set.addr1.Length > 0)
                    {
                        array2[num5] = pRNBUF.set.addr1;
                        num5--;
                    }
                    if (pRNBUF.set.zipCode.Length > 0)
                    {
                        array2[num5] = "〒" + pRNBUF.set.zipCode;
                        num5--;
                    }
                    // The three bill messages are placed only when more than two lines above the
                    // issuer block are still free. For example, a name-only issuer leaves num5 at
                    // 4, so the messages fill 2, 3 and 4.
                    if (num5 > 2)
                    {
                        array2[num5] = pRNBUF.nd.message3;
                        num5--;
                        array2[num5] = pRNBUF.nd.message2;
                        num5--;
                        array2[num5] = pRNBUF.nd.message1;
                        num5--;
                    }
                    string text4 = "";
                    string text5 = "";
                    string text6 = "";
                    // sDate is read as yyyy/MM/dd by fixed positions. The year is shown in the
                    // Japanese era form "ggyy" of January 1 of that year, and the month and day
                    // are the two-digit substrings.
                    if (v6.isDate(pRNBUF.nd.sDate))
                    {
                        text4 = pRNBUF.nd.sDate.Substring(0, 4);
                        CultureInfo cultureInfo = new CultureInfo("ja-JP", true);
                        cultureInfo.DateTimeFormat.Calendar = new JapaneseCalendar();
                        DateTime dateTime = new DateTime(v6.intValue(text4), 1, 1);
                        text4 = dateTime.ToString("ggyy", cultureInfo);
                        text5 = pRNBUF.nd.sDate.Substring(5, 2);
                        text6 = pRNBUF.nd.sDate.Substring(8, 2);
                    }
                    pb.prn2dotImpact(4f, 5f, array[0], graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(32f, 5f, text4, graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(43f, 5f, text5, graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(48f, 5f, text6, graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(4f, 7f, array[1], graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(4f, 8f, array[2], graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(4f, 10f, array[3], graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(4f, 11f, array[4], graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 7f, v6.prnRightStr(array2[0], 36), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 8f, v6.prnRightStr(array2[1], 36), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 9f, v6.prnRightStr(array2[2], 36), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 10f, v6.prnRightStr(array2[3], 36), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 11f, v6.prnRightStr(array2[4], 36), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 12f, v6.prnRightStr(array2[5], 36), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 13f, v6.prnRightStr(array2[6], 36), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(40f, 14f, v6.prnRightStr(array2[7], 36), graphics, font, System.Drawing.Brushes.Black);
                    string text7 = "*********";
                    string text8 = "*********";
                    string text9 = "*********";
                    string text10 = "*********";
                    string text11 = "*********";
                    string text12 = "*********";
                    // Only the first page prints real amounts. Later pages keep the asterisk
                    // masks.
                    if (nowPageCount == 1)
                    {
                        text7 = "";
                        text8 = "";
                        text9 = "";
                        text10 = "";
                        text11 = "";
                        text12 = "";
                        // Non-zero amounts use plain decimal ToString without grouping. A zero
                        // amount prints "0" only when its zero-display flag is false, while s3 and
                        // s5 stay blank when zero.
                        if (pRNBUF.nd.s0 != decimal.Zero)
                        {
                            text7 = pRNBUF.nd.s0.ToString();
                        }
                        else if (!zandakaZeroModeSetting.S0)
                        {
                            text7 = "0";
                        }
                        if (pRNBUF.nd.s1 != decimal.Zero)
                        {
                            text8 = pRNBUF.nd.s1.ToString();
                        }
                        else if (!zandakaZeroModeSetting.S1)
                        {
                            text8 = "0";
                        }
                        if (pRNBUF.nd.s2 != decimal.Zero)
                        {
                            text9 = pRNBUF.nd.s2.ToString();
                        }
                        else if (!zandakaZeroModeSetting.S2)
                        {
                            text9 = "0";
                        }
                        if (pRNBUF.nd.s3 != decimal.Zero)
                        {
                            text10 = pRNBUF.nd.s3.ToString();
                        }
                        if (pRNBUF.nd.s4.Length > 0)
                        {
                            text11 = pRNBUF.nd.s4;
                        }
                        if (pRNBUF.nd.s5 != decimal.Zero)
                        {
                            text12 = pRNBUF.nd.s5.ToString();
                        }
                    }
                    pb.prn2dotImpact(0f, 19f, v6.prnRightStr(text7, 10), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(10.5f, 19f, v6.prnRightStr(text8, 10), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(31.5f, 19f, v6.prnRightStr(text9, 10), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(42f, 19f, v6.prnRightStr(text10, 10), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(52.5f, 19f, v6.prnRightStr(text11, 10), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(63f, 19f, v6.prnRightStr(text12, 10), graphics, font, System.Drawing.Brushes.Black);
                    flag = false;
                }
                // Detail rows sit at 21.8 + i, one row per line.
                NDLINE nDLINE = prnBuf[prnBufFront].nd.d[sxPd.PrnLine];
                if (nDLINE.type == NDLINETYPE.RIGHT)
                {
                    pb.prn2dotImpact(15f, 21.8f + (float)i, v6.prnRightStr(nDLINE.name, 40), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(54f, 21.8f + (float)i, v6.prnRightStr(nDLINE.kingaku, 12), graphics, font, System.Drawing.Brushes.Black);
                }
                else
                {
                    // Names over 17 lenB are narrowed first, then cut to 17 if they are still too
                    // wide.
                    string text13 = nDLINE.name;
                    if (v6.lenB(text13) > 17)
                    {
                        text13 = v6.vbStrNarrow(text13);
                        if (v6.lenB(text13) > 17)
                        {
                            text13 = v6.prnLeftStr(text13, 17);
                        }
                    }
                    string text14 = nDLINE.date;
                    string text15 = nDLINE.denCode;
                    // Date and slip are blanked when both repeat the previous row on this page.
                    // The line type is not compared here. rightStr(…, 5) keeps the last five
                    // characters, for example "MM/dd" of a yyyy/MM/dd date.
                    if (text.Equals(nDLINE.date) && text2.Equals(nDLINE.denCode))
                    {
                        text14 = "";
                        text15 = "";
                    }
                    text = nDLINE.date;
                    text2 = nDLINE.denCode;
                    pb.prn2dotImpact(2f, 21.8f + (float)i, v6.rightStr(text14, 5), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(8.5f, 21.8f + (float)i, v6.rightStr(text15, 5), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(14f, 21.8f + (float)i, v6.prnLeftStr(text13, 17), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(32f, 21.8f + (float)i, v6.prnRightStr(nDLINE.suryo, 7), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(39f, 21.8f + (float)i, v6.prnLeftStr(nDLINE.unit, 4), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(43f, 21.8f + (float)i, v6.prnRightStr(kingakumarumeStr(nDLINE.tanka, 10), 10), graphics, font, System.Drawing.Brushes.Black);
                    pb.prn2dotImpact(54f, 21.8f + (float)i, v6.prnRightStr(v6.setNumStringTxt(nDLINE.kingaku), 12), graphics, font, System.Drawing.Brushes.Black);
                }
                i++;
                sxPd.PrnLine++;
            }
            if (sxPd.PrnLine >= sxPd.PrnMax)
            {
                e.HasMorePages = false;
            }
            font.Dispose();
        }

        /// <summary>
        /// Writes layout 3 as plain text through pcpr for COM, TCPIP or non-WPS printer output. For
        /// any other format only the printer initialisation and the top margin are sent before
        /// SendStr.
        /// </summary>
        private void prnDirectOut()
        {
            string value = "";
            // The top margin is that many blank lines and the left margin that many spaces, and
            // the spaces start every text line below. Values of 0 or below add nothing.
            for (int i = 0; i < v6.intValue(prnBuf[prnBufFront].set.topMargin); i++)
            {
                value += "\r\n";
            }
            string value2 = "";
            for (int j = 0; j < v6.intValue(prnBuf[prnBufFront].set.leftMargin); j++)
            {
                value2 += " ";
            }
            // Configures pcpr with this job's route and connection before any bytes are queued,
            // then queues the printer initialisation and the top margin.
            pcpr.Preset(prnBuf[prnBufFront].set.output, prnBuf[prnBufFront].set.code, prnBuf[prnBufFront].set.com.port, prnBuf[prnBufFront].set.com.baudrate, prnBuf[prnBufFront].set.com.parity, prnBuf[prnBufFront].set.com.databits, prnBuf[prnBufFront].set.com.stopbits, prnBuf[prnBufFront].set.com.handshake, prnBuf[prnBufFront].set.tcpip.address, prnBuf[prnBufFront].set.tcpip.port, prnBuf[prnBufFront].set.printer.name);
            pcpr.toSendBytes_InitializePrinter();
            pcpr.toSendBytes(value);
            totalPageCount = 1;
            nowPageCount = 0;
            PRNBUF pRNBUF = prnBuf[prnBufFront];
            if (pRNBUF.set.format == 3)
            {
                int num = 30;
                // Same 30-row page size as the drawn layouts: 35 lines gives ceil(35 / 30) = 2
                // pages, and 0 lines gives no pages.
                totalPageCount = (int)Math.Floor((double)pRNBUF.nd.dSize / (double)num);
                if (prnBuf[prnBufFront].nd.dSize % num != 0)
                {
                    totalPageCount++;
                }
                // Each page writes a header block and then exactly 30 body rows, so the line
                // layout stays fixed on each page whatever the line count.
                for (int k = 0; k < totalPageCount; k++)
                {
                    bool flag = true;
                    string text = "";
                    string text2 = "";
                    for (int l = 0; l < num; l++)
                    {
                        if (flag)
                        {
                            sxPd.TotalPageCount++;
                            try
                            {
                                if (sxPd.TOTALPAGELABEL != null)
                                {
                                    sxPd.TOTALPAGELABEL.Text = sxPd.TotalPageCount.ToString();
                                }
                            }
                            catch (Exception)
                            {
                            }
                            nowPageCount++;
                            // The header text and spacing copy prnPageC1's field positions using
                            // spaces and line breaks. The customer and issuer arrays are built the
                            // same way.
                            pcpr.toSendBytes("\r\n\r\n");
                            string text3 = "(" + (k + 1).ToString() + "/" + totalPageCount.ToString() + ")";
                            // Customer code padded to 20, then the page mark. k is zero-based, so
                            // the first page prints "(1/2)" on a two-page bill.
                            pcpr.toSendBytes(value2 + "          " + v6.prnLeftStrX(pRNBUF.nd.tksCode, 20) + "                                           " + text3 + "\r\n\r\n\r\n");
                            string[] array = new string[5]
                            {
                                "",
                                "",
                                "",
                                "",
                                ""
                            };
                            if (pRNBUF.nd.zipCode.Length > 0)
                            {
                                array[0] = "〒" + pRNBUF.nd.zipCode;
                            }
                            array[1] = pRNBUF.nd.addr1;
                            array[2] = pRNBUF.nd.addr2;
                            array[3] = pRNBUF.nd.tksName1;
                            array[4] = pRNBUF.nd.tksName2;
                            if (array[4].Length > 0)
                            {
                                array[4] = array[4] + " " + pRNBUF.nd.tksKeisyo;
                            }
                            else if (array[3].Length > 0)
                            {
                                array[3] = array[3] + " " + pRNBUF.nd.tksKeisyo;
                            }
                            string[] array2 = new string[8]
                            {
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                ""
                            };
                            int num2 = 7;
                            bool flag2 = false;
                            if (pRNBUF.set.bank2.Length > 0)
                            {
                                array2[num2] = pRNBUF.set.bank2;
                                num2--;
                                flag2 = true;
                            }
                            if (pRNBUF.set.bank1.Length > 0)
                            {
                                array2[num2] = pRNBUF.set.bank1;
                                num2--;
                                flag2 = true;
                            }
                            if (flag2)
                            {
                                num2--;
                            }
                            if (pRNBUF.set.tel.Length > 0)
                            {
                                array2[num2] = pRNBUF.set.tel;
                                num2--;
                            }
                            if (!flag2)
                            {
                                num2--;
                            }
                            if (pRNBUF.set.name.Length > 0)
                            {
                                array2[num2] = pRNBUF.set.name;
                                num2--;
                            }
                            if (!flag2)
                            {
                                num2--;
                            }
                            if (pRNBUF.set.addr2.Length > 0)
                            {
                                array2[num2] = pRNBUF.set.addr2;
                                num2--;
                            }
                            if (pRNBUF.set.addr1.Length > 0)
                            {
                                array2[num2] = pRNBUF.set.addr1;
                                num2--;
                            }
                            if (pRNBUF.set.zipCode.Length > 0)
                            {
                                array2[num2] = "〒" + pRNBUF.set.zipCode;
                                num2--;
                            }
                            if (num2 > 2)
                            {
                                array2[num2] = pRNBUF.nd.message3;
                                num2--;
                                array2[num2] = pRNBUF.nd.message2;
                                num2--;
                                array2[num2] = pRNBUF.nd.message1;
                                num2--;
                            }
                            string text4 = "";
                            string text5 = "";
                            string text6 = "";
                            if (v6.isDate(pRNBUF.nd.sDate))
                            {
                                text4 = pRNBUF.nd.sDate.Substring(0, 4);
                                CultureInfo cultureInfo = new CultureInfo("ja-JP", true);
                                cultureInfo.DateTimeFormat.Calendar = new JapaneseCalendar();
                                DateTime dateTime = new DateTime(v6.intValue(text4), 1, 1);
                                text4 = dateTime.ToString("ggyy", cultureInfo);
                                text5 = pRNBUF.nd.sDate.Substring(5, 2);
                                text6 = pRNBUF.nd.sDate.Substring(8, 2);
                            }
                            // The era year, month and day follow the customer zip on the first
                            // header line. The issuer lines from array2 are right-aligned in 36
                            // characters after a 40-character left part.
                            pcpr.toSendBytes(value2 + spc(4) + v6.prnLeftStrX(array[0], 32) + v6.prnLeftStrX(text4, 9) + v6.prnLeftStrX(text5, 5) + v6.prnLeftStrX(text6, 5) + "\r\n\r\n");
                            pcpr.toSendBytes(value2 + spc(4) + v6.prnLeftStrX(array[1], 32) + spc(4) + v6.prnRightStr(array2[0], 36) + "\r\n");
                            pcpr.toSendBytes(value2 + spc(4) + v6.prnLeftStrX(array[2], 32) + spc(4) + v6.prnRightStr(array2[1], 36) + "\r\n");
                            pcpr.toSendBytes(value2 + spc(40) + v6.prnRightStr(array2[2], 36) + "\r\n");
                            pcpr.toSendBytes(value2 + spc(4) + v6.prnLeftStrX(array[3], 32) + spc(4) + v6.prnRightStr(array2[3], 36) + "\r\n");
                            pcpr.toSendBytes(value2 + spc(4) + v6.prnLeftStrX(array[4], 32) + spc(4) + v6.prnRightStr(array2[4], 36) + "\r\n");
                            pcpr.toSendBytes(value2 + spc(40) + v6.prnRightStr(array2[5], 36) + "\r\n");
                            pcpr.toSendBytes(value2 + spc(40) + v6.prnRightStr(array2[6], 36) + "\r\n");
                            pcpr.toSendBytes(value2 + spc(40) + v6.prnRightStr(array2[7], 36) + "\r\n\r\n\r\n\r\n\r\n");
                            string text7 = "*********";
                            string text8 = "*********";
                            string text9 = "*********";
                            string text10 = "*********";
                            string text11 = "*********";
                            string text12 = "*********";
                            // Real amounts only on the first page. The zero rules match prnPageC1.
                            if (k == 0)
                            {
                                text7 = "";
                                text8 = "";
                                text9 = "";
                                text10 = "";
                                text11 = "";
                                text12 = "";
                                if (pRNBUF.nd.s0 != decimal.Zero)
                                {
                                    text7 = pRNBUF.nd.s0.ToString();
                                }
                                else if (!zandakaZeroModeSetting.S0)
                                {
                                    text7 = "0";
                                }
                                if (pRNBUF.nd.s1 != decimal.Zero)
                                {
                                    text8 = pRNBUF.nd.s1.ToString();
                                }
                                else if (!zandakaZeroModeSetting.S1)
                                {
                                    text8 = "0";
                                }
                                if (pRNBUF.nd.s2 != decimal.Zero)
                                {
                                    text9 = pRNBUF.nd.s2.ToString();
                                }
                                else if (!zandakaZeroModeSetting.S2)
                                {
                                    text9 = "0";
                                }
                                if (pRNBUF.nd.s3 != decimal.Zero)
                                {
                                    text10 = pRNBUF.nd.s3.ToString();
                                }
                                if (pRNBUF.nd.s4.Length > 0)
                                {
                                    text11 = pRNBUF.nd.s4;
                                }
                                if (pRNBUF.nd.s5 != decimal.Zero)
                                {
                                    text12 = pRNBUF.nd.s5.ToString();
                                }
                            }
                            pcpr.toSendBytes(value2 + v6.prnRightStr(text7, 10) + " " + v6.prnRightStr(text8, 10) + spc(12) + v6.prnRightStr(text9, 10) + spc(1) + v6.prnRightStr(text10, 10) + spc(1) + v6.prnRightStr(text11, 10) + spc(1) + v6.prnRightStr(text12, 10) + "\r\n\r\n\r\n");
                            flag = false;
                        }
                        int num3 = k * num + l;
                        if (num3 < prnBuf[prnBufFront].nd.dSize)
                        {
                            NDLINE nDLINE = pRNBUF.nd.d[num3];
                            if (nDLINE.type == NDLINETYPE.RIGHT)
                            {
                                // RIGHT lines are indented 17, with the name in 40 characters and
                                // the amount in 11.
                                pcpr.toSendBytes(value2 + spc(17) + v6.prnRightStr(nDLINE.name, 40) + v6.prnRightStr(nDLINE.kingaku, 11) + "\r\n");
                            }
                            else
                            {
                                string text13 = nDLINE.name;
                                string text14 = nDLINE.date;
                                string text15 = nDLINE.denCode;
                                // As on the drawn layout, the date and slip are blanked when both
                                // repeat the previous row. These trackers reset at the start of
                                // each page.
                                if (text.Equals(nDLINE.date) && text2.Equals(nDLINE.denCode))
                                {
                                    text14 = "";
                                    text15 = "";
                                }
                                text = nDLINE.date;
                                text2 = nDLINE.denCode;
                                pcpr.toSendBytes(value2 + "  " + v6.prnLeftStrX(v6.rightStr(text14, 5), 5) + "  " + v6.prnRightStr(text15, 5) + " " + v6.prnLeftStrX(text13, 17) + " " + v6.prnRightStr(nDLINE.suryo, 7) + " " + v6.prnLeftStrX(nDLINE.unit, 4) + " " + v6.prnRightStr(kingakumarumeStr(nDLINE.tanka, 10), 10) + v6.prnRightStr(v6.setNumStringTxt(nDLINE.kingaku), 12) + "\r\n");
                            }
                        }
                        else
                        {
                            // Blank filler row, which keeps the page at 30 body rows.
                            pcpr.toSendBytes("\r\n");
                        }
                    }
                    pcpr.toSendBytes("\r\n\r\n");
                }
            }
            // Everything queued with toSendBytes is handed to SendStr in one call at the end of
            // the job.
            pcpr.SendStr();
        }

        /// <summary>
        /// Returns n spaces, or "" when n is 0 or negative.
        /// </summary>
        private string spc(int n)
        {
            string text = "";
            for (int i = 0; i < n; i++)
            {
                text += " ";
            }
            return text;
        }
    }
}
