using System;
using System.Collections.Generic;

using MySql;
using MySql.Data;
using MySql.Data.MySqlClient;

using System.Data;

using _900VB6LIKEMODULES;

namespace telmerel
{
    public class _012_Point
    {
        public  _020_db db;
        public _900_VB6Modules v6;

        public _012_Point(_020_db _db) {
            db = _db;
            v6 = _db.v6;
        }

        //読込条件の設定
        public POINTCONDITIONS setConditions(int enabledInt, int taxInt, string addKingaku, string addPoint, int kohaiInt, int oroshiInt, string usePoint, string useKingaku, string usePointItem)
        {
            POINTCONDITIONS setConditions;

            setConditions.enabledInt = enabledInt;
            setConditions.taxInt = taxInt;
            setConditions.addKingaku = addKingaku;
            setConditions.addPoint = addPoint;
            setConditions.kohaiInt = kohaiInt;
            setConditions.oroshiInt = oroshiInt;

            setConditions.usePoint = usePoint;
            setConditions.useKingaku = useKingaku;
            setConditions.usePointItem = usePointItem;

            return setConditions;
        }

        public POINTCONDITIONS setConditions(POINTCONDITIONS d)
        {
            return setConditions(d.enabledInt, d.taxInt, d.addKingaku, d.addPoint, d.kohaiInt, d.oroshiInt, d.usePoint, d.useKingaku, d.usePointItem);
        }

        /// <summary>
        /// Defaults: points off, tax mode 2, 1 point earned per 500, 1 point worth 1 when used, and
        /// no point item.
        /// </summary>
        public POINTCONDITIONS initContiosns()
        {
            return setConditions(2, 2, "500", "1", 1, 2, "1", "1", "");
        }

        public POINTCONDITIONS getConditions()
        {
            POINTCONDITIONS gcon = new POINTCONDITIONS();

            // The enabled flag is the registry value POINT that putConditions writes. Whether a
            // customer takes part is decided in getPoint through db.Tks.GetPointMode.
            gcon.enabledInt = v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "POINT"));
            if (gcon.enabledInt < 1 || gcon.enabledInt > 2)
            {
                gcon.enabledInt = initContiosns().enabledInt;
            }

            // An integer setting outside 1–2 falls back to initContiosns: tax 2, kohai 1, oroshi
            // 2.
            gcon.taxInt = v6.intValue(db.Sys.GetValue("System", "Index", "P税", "Value"));
            if (gcon.taxInt < 1 || gcon.taxInt > 2)
            {
                gcon.taxInt = initContiosns().taxInt;
            }

            gcon.kohaiInt = v6.intValue(db.Sys.GetValue("System", "Index", "P戸配", "Value"));
            if (gcon.kohaiInt < 1 || gcon.kohaiInt > 2)
            {
                gcon.kohaiInt = initContiosns().kohaiInt;
            }

            gcon.oroshiInt = v6.intValue(db.Sys.GetValue("System", "Index", "P卸", "Value"));
            if (gcon.oroshiInt < 1 || gcon.oroshiInt > 2)
            {
                gcon.oroshiInt = initContiosns().oroshiInt;
            }
            
            // String settings are taken as stored, with no check. The calculations parse them with
            // v6.decimalValue and treat 0 as off.
            gcon.addKingaku = db.Sys.GetValue("System", "Index", "P+金額", "Value");
            gcon.addPoint = db.Sys.GetValue("System", "Index", "P+P", "Value");
            gcon.usePoint = db.Sys.GetValue("System", "Index", "P-P", "Value");
            gcon.useKingaku = db.Sys.GetValue("System", "Index", "P-金額", "Value");
            gcon.usePointItem = db.Sys.GetValue("System", "Index", "P-商品", "Value");

            return gcon;
        }

        /// <summary>
        /// d is a copy, so the clamping below changes only what is written, not the caller's
        /// struct. The enabled flag goes to the registry value POINT; the rest go to db.Sys as one
        /// batch through db.Sys.Add.
        /// </summary>
        public void putConditions(POINTCONDITIONS d)
        {
            if (d.enabledInt < 1 || d.enabledInt > 2)
            {
                d.enabledInt = initContiosns().enabledInt;
            }

            if (d.taxInt < 1 || d.taxInt > 2)
            {
                d.taxInt = initContiosns().taxInt;
            }

            if (d.kohaiInt < 1 || d.kohaiInt > 2)
            {
                d.kohaiInt = initContiosns().kohaiInt;
            }

            if (d.oroshiInt < 1 || d.oroshiInt > 2)
            {
                d.oroshiInt = initContiosns().oroshiInt;
            }

            v6._putini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "POINT", d.enabledInt.ToString());
            
            List < _020_db_SystemSetting.DATA > setData = new List<_020_db_SystemSetting.DATA>();

            setData.Add(db.Sys.Set(0, "System", "P税", d.taxInt.ToString()));
            setData.Add( db.Sys.Set(0, "System", "P戸配", d.kohaiInt.ToString()));
            setData.Add( db.Sys.Set(0, "System", "P卸", d.oroshiInt.ToString()));
            // The free-text values pass through v6.sqlDD before storage; the integer ones are
            // written as their digit strings.
            setData.Add( db.Sys.Set(0, "System", "P+金額", v6.sqlDD(d.addKingaku)));
            setData.Add( db.Sys.Set(0, "System", "P+P", v6.sqlDD(d.addPoint)));
            setData.Add( db.Sys.Set(0, "System", "P-P", v6.sqlDD(d.usePoint)));
            setData.Add( db.Sys.Set(0, "System", "P-金額", v6.sqlDD(d.useKingaku)));
            setData.Add( db.Sys.Set(0, "System", "P-商品", v6.sqlDD(d.usePointItem)));
            
            db.Sys.Add(setData);
        }

        public struct POINTCONDITIONS
        {
            public int enabledInt;
            public int taxInt;
            public string addKingaku;
            public string addPoint;
            public int kohaiInt;
            public int oroshiInt;

            public string usePoint;
            public string useKingaku;
            public string usePointItem;

            public bool enabled { get { return enabledInt == 1; } set { enabledInt = (value ? 1 : 2); } }
            /// <summary>
            /// The getter casts without a range check: 0 reads as NON, and other out-of-range ints
            /// give unnamed TAX values.
            /// </summary>
            public TAX tax { get { return (TAX)taxInt; } set { taxInt = (int)value; } }
            public bool kohai { get { return kohaiInt == 1; } set { kohaiInt = (value ? 1 : 2); } }
            public bool oroshi { get { return oroshiInt == 1; } set { oroshiInt = (value ? 1 : 2); } }
        }

        /// <summary>
        /// Copies sortIndex into a new array, so later changes to the caller's array do not show in
        /// the result. A null sortIndex throws.
        /// </summary>
        public DATA dataSet(
            int tksIndex,
            string tksCode, string tksName, string kana,
            string tksClass1, string tksClass1name,
            string tksClass2, string tksClass2name,
            string tksClass3, string tksClass3name,
            string deliveryClass, string deliveryClassName,
            string hCourse, string sCourse,
            bool pointEnabled, string point, bool dataEdit,
            string[] sortIndex
         )
        {
            DATA set;

            set.tksIndex = tksIndex;

            set.tksCode = tksCode;
            set.tksName = tksName;
            set.kana = kana;

            set.tksClass1 = tksClass1;
            set.tksClass1name = tksClass1name;
            set.tksClass2 = tksClass2;
            set.tksClass2name = tksClass2name;
            set.tksClass3 = tksClass3;
            set.tksClass3name = tksClass3name;

            set.deliveryClass = deliveryClass;
            set.deliveryClassName = deliveryClassName;

            set.hCourse = hCourse;
            set.sCourse = sCourse;

            set.pointEnabled = pointEnabled;
            set.point = point;
            
            set.dataEdit = dataEdit;
            
            set.sortIndex = new string[sortIndex.Length];
            for(int i=0; i< sortIndex.Length; i++)
            {
                set.sortIndex[i] = sortIndex[i];
            }
            
            return set;
        }

        public DATA setData(DATA d)
        {
            return dataSet(
                d.tksIndex,
                d.tksCode, d.tksName, d.kana,
                d.tksClass1, d.tksClass1name,
                d.tksClass2, d.tksClass2name,
                d.tksClass3, d.tksClass3name,
                d.deliveryClass, d.deliveryClassName,
                d.hCourse, d.sCourse,
                d.pointEnabled, d.point, d.dataEdit,
                d.sortIndex
                );
        }

        public struct DATA
        {
            public int tksIndex;

            public string tksCode;
            public string tksName;
            public string kana;

            public string tksClass1;
            public string tksClass1name;
            public string tksClass2;
            public string tksClass2name;
            public string tksClass3;
            public string tksClass3name;

            public string deliveryClass;
            public string deliveryClassName;

            public string hCourse;  // ハイコース
            public string sCourse;  // スポットコース

            public bool pointEnabled;
            public string point;

            public bool dataEdit;

            public string[] sortIndex;
        }

        /// <summary>
        /// True only when points are enabled and the item code equals a non-empty usePointItem. An
        /// empty setting matches no item.
        /// </summary>
        public bool checkPointItem(string itemCode, POINTCONDITIONS pConditions)
        {
            bool ret = false;
            if (pConditions.enabled)
            {
                if (pConditions.usePointItem.Length > 0 && pConditions.usePointItem.Equals(itemCode))
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the money value of the points as a negative amount. It returns 0 when points are
        /// off, when no point item is set, or when the quantity, useKingaku or usePoint is 0. The
        /// division comes before the multiplication, so useKingaku 100, usePoint 3 and quantity 3
        /// floor to 99 and return -99.
        /// </summary>
        public decimal usePointKingaku(string suryo, POINTCONDITIONS pConditions)
        {
            decimal ret;
            ret = 0;

            if (pConditions.enabled)
            {
                if (pConditions.usePointItem.Length > 0)
                {
                    decimal dSuryo = v6.decimalValue(suryo);
                    decimal uPointKingrku = v6.decimalValue(pConditions.useKingaku);
                    decimal uPoint = v6.decimalValue(pConditions.usePoint);

                    if (dSuryo != 0 && uPointKingrku != 0 && uPoint != 0)
                    {
                        ret = decimal.Floor((uPointKingrku / uPoint) * dSuryo) * ((decimal)-1.0);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Per-unit value, floored and made negative: useKingaku 100 over usePoint 3 gives -33.
        /// Multiplied by a quantity, this can differ from usePointKingaku, which floors only once,
        /// after multiplying.
        /// </summary>
        public decimal usePointTanka(POINTCONDITIONS pConditions)
        {
            decimal ret;
            ret = 0;

            if (pConditions.enabled)
            {
                if (pConditions.usePointItem.Length > 0)
                {
                    decimal uPointKingrku = v6.decimalValue(pConditions.useKingaku);
                    decimal uPoint = v6.decimalValue(pConditions.usePoint);

                    if (uPointKingrku != 0 && uPoint != 0)
                    {
                        ret = decimal.Floor(uPointKingrku / uPoint) * ((decimal)-1.0);
                    }
                }
            }

            return ret;
        }

        public SPOINT setPointStruct(int a1,int a2,int a3,int a4)
        {
            SPOINT setPointStruct;
            setPointStruct.p1 = a1;
            setPointStruct.p2 = a2;
            setPointStruct.p3 = a3;
            setPointStruct.p4 = a4;

            return setPointStruct;
        }

        public SPOINT setPointStruct(SPOINT d)
        {
            return setPointStruct(d.p1, d.p2, d.p3, d.p4);
        }

        public SPOINT initPointStruct()
        {
            return setPointStruct(0,0,0,0);
        }

        /// <summary>
        /// Copies the four values from db.Calc.getPointFromSeikyu into an SPOINT, using the
        /// caller's open connection.
        /// </summary>
        public SPOINT getPointFromSeikyu(string tksCode, string d , MySqlConnection con)
        {
            _008_Calc.SBILLPOINT bp = db.Calc.getPointFromSeikyu(tksCode, d, con);

            return setPointStruct(bp.p1, bp.p2, bp.p3, bp.p4);
        }
        
        /// <summary>
        /// p1 comes from db.Tks.GetPoint, p2 sums the quantities of point-item lines, p3 is the
        /// amount earned, and p4 is p1 - p2 + p3. All four stay 0 when db.Tks.GetPointMode is false
        /// for the customer.
        /// </summary>
        public SPOINT getPoint(string tksCode, string sdate, _008_Calc.K_KEIYAKUSDATATYPE[] mData, int mDataSize , _008_Calc calc)
        {
            SPOINT gpoint = initPointStruct();

            // Any exception, including a failed connection or an overflow in the int cast, is
            // passed on to the caller, so no zero or partial values are returned on failure.
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    decimal t_kingaku = calc.makeData_getTotalKingaku(mData, mDataSize, tksCode).s3;
                    _008_Calc.MTAX t_tax = calc.makeData_getTax(tksCode, sdate, mData, mDataSize, con);

                    // tmp_sa_tax adds kk1_1 and kk1_2 to the total. tmp_komi_tax is the plain
                    // total, less kk2_1 and kk2_2 only when the two kk1 amounts sum to zero.
                    decimal tmp_sa_tax = t_kingaku + t_tax.kk1_1 + t_tax.kk1_2;
                    decimal tmp_komi_tax = t_kingaku;
                    if (t_tax.kk1_1 + t_tax.kk1_2 == 0)
                    {
                        tmp_komi_tax = t_kingaku - t_tax.kk2_1 - t_tax.kk2_2;
                    }

                    if (db.Tks.GetPointMode(tksCode))
                    {
                        POINTCONDITIONS p_con = getConditions();

                        decimal addKingaku = v6.decimalValue(p_con.addKingaku);
                        decimal addPoint = v6.decimalValue(p_con.addPoint);
                        decimal tmp_addpoint = 0;

                        gpoint.p1 = db.Tks.GetPoint(tksCode);
                        gpoint.p2 = 0;

                        // Only RINJI lines whose item code equals the point item count here. Every
                        // daily quantity on such a line is added to p2.
                        for (int i = 0; i < mDataSize; i++)
                        {
                            if (mData[i].mode == _008_Calc.KEIYAKUDATAMODE.RINJI)
                            {
                                if (checkPointItem(mData[i].itemCode, p_con))
                                {
                                    for (int j = 0; j < mData[i].dateCount; j++)
                                    {
                                        gpoint.p2 = gpoint.p2 + v6.intValue(mData[i].data[j]);
                                    }
                                }
                            }
                        }

                        //増加ポイント計算
                        tmp_addpoint = 0;
                        if (addKingaku != 0 && addPoint != 0)
                        {
                            // upKingaku is zero or negative, so subtracting it adds the money
                            // value of the points used back into the base before points earned are
                            // worked out. Example: base 4800 and 3 points used at useKingaku 100
                            // per usePoint 1 give upKingaku -300, and floor(5100 / 500) = 10
                            // units.
                            decimal upKingaku = usePointKingaku(gpoint.p2.ToString(), p_con);

                            // KOMI takes tmp_sa_tax as the base; NUKI and an unset NON both fall
                            // through to tmp_komi_tax.
                            if (p_con.tax == TAX.KOMI)
                            {
                                tmp_addpoint = (decimal.Floor((tmp_sa_tax - upKingaku) / addKingaku));    //ポイント　切捨て
                            }
                            else
                            {
                                tmp_addpoint = (decimal.Floor((tmp_komi_tax - upKingaku) / addKingaku));    //ポイント　切捨て
                            }
                        }
                        // The units are multiplied by addPoint; with addPoint 1, the 10 units
                        // above give p3 = 10. The cast to int drops any fraction a fractional
                        // addPoint leaves.
                        gpoint.p3 = (int)(tmp_addpoint * addPoint);

                        // Example: p1 120, p2 3 and p3 10 give p4 127.
                        gpoint.p4 = gpoint.p1 - gpoint.p2 + gpoint.p3;
                    }
                    con.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return gpoint;
        }


        public struct SPOINT
        {
            public int p1;
            public int p2;
            public int p3;
            public int p4;
        }

        public enum TAX
        {
            ///<summary>0:未設定</summary>
            NON = 0,
            ///<summary>1:税抜額を加算</summary>
            NUKI = 1,
            ///<summary>2:税込額を加算</summary>
            KOMI = 2
        }

    }
}
