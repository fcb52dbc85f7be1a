/*
 * Builds payment-monitor lists from the billing and payment tables, filtered by customer code,
 * date range, the payment class's bank setting and delivery/collection course ranges.
 * PaymentList1_2 walks customers, takes each one's latest bill and attaches that customer's
 * payment rows; PaymentList2_1 walks payment rows and groups them by payment class, optionally
 * split by course, recording each bill once. The two public wrappers run a worker through
 * db.MySql.Execute with a progress caption, passing dSet inside an anonymous object that the
 * worker reads back as obj.dSet. Workers call pinit with the item count, pupdate once per item,
 * then DoEvents and pcancel, so a cancel returns what was gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static telmerel._008_Calc;
using _400_MySql;
using _900VB6LIKEMODULES;
using MySql.Data.MySqlClient;
namespace telmerel
{
	public partial class _020_db_Payment
	{
		public dynamic PaymentList1_2(dynamic obj, _400_MySql.MySql.ProcCancel pcancel, _400_MySql.MySql.ProcPbInit pinit, _400_MySql.MySql.ProcPbUpdate pupdate, MySqlConnection con)
		{
			var dtypes = new List<PaymentListDType> { };
			PAYMENTMONITORWHERE dSet = obj.dSet;
			// An empty tksCode keeps every customer; otherwise only exact code matches remain,
			// usually one or none.
			List<_020_db_Tks.DATA> list = db.Tks.List();
			if (dSet.tksCode.Length > 0)
				list = (from q in list where q.Code.Equals(dSet.tksCode) select q).ToList();
			List<DBBILLINDEX> index = null;
			// The bill index is built only for more than one customer; with a single customer it
			// stays null and is passed as null to every Calc and Tks lookup below.
			if (list.Count > 1)
				index = db.Calc.BillDbList(con);
			string ld1 = dSet.date1;
			// An empty bound is replaced by a sentinel that sorts before or after any yyyy/mm/dd
			// string, so the date comparisons still match all rows.
			if (ld1.Length == 0)
				ld1 = "0000/00/00";
			string ld2 = dSet.date2;
			if (ld2.Length == 0)
				ld2 = "9999/99/99";
			List<DATASUB> nlist = new List<DATASUB> { };
			// For several customers all payment rows in the range are loaded once; with a single
			// customer nlist stays empty and the per-customer query below runs instead.
			if (list.Count > 1)
				nlist = ListSub("", ld1, ld2, con);
			if (list.Count > 0)
			{
				if (pinit != null)
					pinit.Invoke(list.Count);
				foreach (var tks in list)
				{
					if (pupdate != null)
						pupdate.Invoke();
					string tksCode = tks.Code;
					string strDate = db.Calc.seikyu_getLastDate(tksCode, ld1, index, con);
					// An empty last billing date means the customer has no bill up to ld1, so it
					// is skipped.
					if (strDate.Length > 0)
					{
						decimal kingaku = db.Calc.seikyu_getSeikyugaku_x(tksCode, strDate, index, null, con);
						// Customers whose bill amount is zero are not listed.
						if (kingaku != 0)
						{
							bool chk = false;
							string paymentCode = tks.PaymentCode;
							// Bank-setting codes 1 to 5 each map to one checkbox in dSet; any
							// other value falls to the hoka checkbox.
							int code = v6.intValue(db.PaymentClass.GetBankSetting(paymentCode));
							if (code == 1)
							{
								if (dSet.syukin)
									chk = true;
							}
							else if (code == 2)
							{
								if (dSet.futo)
									chk = true;
							}
							else if (code == 3)
							{
								if (dSet.jisan)
									chk = true;
							}
							else if (code == 4)
							{
								if (dSet.furikomi)
									chk = true;
							}
							else if (code == 5)
							{
								if (dSet.hikiotoshi)
									chk = true;
							}
							else if (dSet.hoka)
								chk = true;
							if (chk)
							{
								// Course bounds are inclusive and compared as integers: with
								// hCourse1 "10" and hCourse2 "20", course "25" fails the upper
								// test and the customer is dropped, while "010" passes like 10.
								if (dSet.hCourse1.Length > 0
									|| dSet.hCourse2.Length > 0)
								{
									string hCourse = db.Tks.GetHaitatsuCourse(tksCode, strDate, _020_db_Tks.HMODE.UNCHECK, index, con);
									if (dSet.hCourse1.Length > 0)
									{
										if (v6.intValue(hCourse) < v6.intValue(dSet.hCourse1))
											chk = false;
									}
									if (dSet.hCourse2.Length > 0)
									{
										if (v6.intValue(hCourse) > v6.intValue(dSet.hCourse2))
											chk = false;
									}
								}
								if (dSet.sCourse1.Length > 0
									|| dSet.sCourse2.Length > 0)
								{
									string sCourse = db.Tks.GetSyukinCourse(tksCode, strDate, _020_db_Tks.HMODE.UNCHECK, index, con);
									if (dSet.sCourse1.Length > 0)
									{
										if (v6.intValue(sCourse) < v6.intValue(dSet.sCourse1))
											chk = false;
									}
									if (dSet.sCourse2.Length > 0)
									{
										if (v6.intValue(sCourse) > v6.intValue(dSet.sCourse2))
											chk = false;
									}
								}
								if (chk)
								{
									_020_db_Tks.HMODE hmode = _020_db_Tks.HMODE.UNCHECK;
									string hCourse = db.Tks.GetHaitatsuCourse(tksCode, strDate, hmode, index, con);
									// The sort key joins the delivery course with the course
									// count, each formatted by getINDEXKETA.
									string hCourseKey = v6.getINDEXKETA(hCourse) + v6.getINDEXKETA(db.Tks.GetHaitatsuCourseCount(tksCode, strDate, hmode, index, con));
									string sCourse = db.Tks.GetSyukinCourse(tksCode, strDate, hmode, index, con);
									string sCourseKey = v6.getINDEXKETA(sCourse) + v6.getINDEXKETA(db.Tks.GetSyukinCourseCount(tksCode, strDate, hmode, index, con));
									var slist = new List<PaymentListDSubStype> { };
									slist.Add(SetPaymentListDSubSType(tksCode, strDate, kingaku));
									var mlist = new List<PaymentListDSubNtype> { };
									// dd ends as the date of the last payment in Date,id order, or
									// stays "9999/99/99" when the customer has no payments, which
									// puts such customers last in the first sort key.
									string dd = "9999/99/99";
									if (nlist.Count > 0)
									{
										// The preloaded rows are filtered to this customer and
										// ordered by Date then id, matching the ORDER BY of the
										// per-customer query.
										foreach (var n in (from q in nlist where q.TksCode.Equals(tksCode) orderby q.Date, q.id select q).ToList())
										{
											dd = n.Date;
											mlist.Add(SetPaymetListDSubNType(dd, v6.decimalValue(n.Kingaku), v6.srTrim(n.Memo)));
										}
									}
									else
									{
										// A failed query is passed on to the caller, so no
										// customer is listed with partial payments.
										try
										{
											using (var t = new DataTable { })
											{
												using (var ad = new MySqlDataAdapter {
													SelectCommand = new MySqlCommand
													{
														CommandText = "SELECT * FROM " + TABLE2 + " WHERE TksCode=@TksCode AND Date>=@Date1 AND Date<=@Date2 ORDER BY Date,id",
														Connection = con
													}
												})
												{
													ad.SelectCommand.Parameters.AddWithValue("@TksCode", tksCode);
													ad.SelectCommand.Parameters.AddWithValue("@Date1", ld1);
													ad.SelectCommand.Parameters.AddWithValue("@Date2", ld2);
													ad.Fill(t);
													if (t.Rows.Count > 0)
													{
														foreach (DataRow r in t.Rows)
														{
															dd = v6.srTrim(r["Date"]);
															mlist.Add(SetPaymetListDSubNType(dd, v6.decimalValue(v6.srTrim(r["Kingaku"])), v6.srTrim(r["Memo"])));
														}
													}
												}
											}
										}
										catch (Exception)
										{
											throw;
										}
									}
									// Payment class code and name are left empty here; the four
									// sort keys are last payment date plus customer, delivery
									// course key, collection course key and customer code.
									dtypes.Add(SetPaymentListDType(0, tksCode, tks.ShortName, "", "", hCourse, hCourseKey, sCourse, sCourseKey, slist, mlist, new string[]{v6.getNumStr2(dd) + v6.getINDEXKETA(tksCode), hCourseKey, sCourseKey, v6.getINDEXKETA(tksCode)}));
								}
							}
						}
					}
					System.Windows.Forms.Application.DoEvents();
					// pcancel is invoked without a null check, unlike pinit and pupdate, so
					// callers must always supply it.
					if (pcancel.Invoke())
						break;
				}
			}
			return dtypes;
		}

		/// <summary>
		/// Assigns the two given lists to a new PaymentListDType2 as they are.
		/// </summary>
		public PaymentListDType2 SetPaymentListDType2(List<PaymentListDType> data, List<PaymentListDSubStype> tksCheck)
		{
			var vl = new PaymentListDType2();
			vl.data = data;
			vl.tksCheck = tksCheck;
			return vl;
		}

		public PaymentListDType2 PaymentList2_1(PAYMENTMONITORWHERE dSet, IWin32Window f)
		{
			var vl = new PaymentListDType2();
			// The worker overload receives this anonymous object and reads obj.dSet from it.
			_400_MySql.MySql.WNDSQL s = db.MySql.Execute("取得中･･･", new { dSet }, PaymentList2_1, f);
			if (s.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
			{
				dynamic result = s.Obj;
				// When the run is not OK or yields null, a new PaymentListDType2 as built by its
				// constructor is returned.
				if (result != null)
					vl = result;
			}
			return vl;
		}

		public dynamic PaymentList2_1(dynamic obj, _400_MySql.MySql.ProcCancel pcancel, _400_MySql.MySql.ProcPbInit pinit, _400_MySql.MySql.ProcPbUpdate pupdate, MySqlConnection con)
		{
			var vl = new PaymentListDType2();
			vl.data = new List<PaymentListDType> { };
			vl.tksCheck = new List<PaymentListDSubStype> { };
			PAYMENTMONITORWHERE dSet = obj.dSet;
			// Unlike PaymentList1_2, the bill index is always built here, whatever the customer
			// count.
			List<DBBILLINDEX> index = db.Calc.BillDbList(con);
			// Each condition is added only when its field is set, and the parameters below are
			// added under the same tests, so every placeholder in the SQL has a value.
			string vwhere = "";
			if (dSet.date1.Length > 0)
				vwhere = v6.sqlAND(vwhere) + "Date>=@Date1";
			if (dSet.date2.Length > 0)
				vwhere = v6.sqlAND(vwhere) + "Date<=@Date2";
			if (dSet.tksCode.Length > 0)
				vwhere = v6.sqlAND(vwhere) + "TksCode=@TksCode";
			if (vwhere.Length > 0)
				vwhere = " WHERE " + vwhere;
			using (var t = new DataTable { })
			{
				using (var ad = new MySqlDataAdapter {
					SelectCommand = new MySqlCommand
					{
						CommandText = "SELECT * FROM " + TABLE2 + vwhere + " ORDER BY Date,id",
						Connection = con
					}
				})
				{
					if (dSet.date1.Length > 0)
						ad.SelectCommand.Parameters.AddWithValue("@Date1", dSet.date1);
					if (dSet.date2.Length > 0)
						ad.SelectCommand.Parameters.AddWithValue("@Date2", dSet.date2);
					if (dSet.tksCode.Length > 0)
						ad.SelectCommand.Parameters.AddWithValue("@TksCode", dSet.tksCode);
					ad.Fill(t);
					if (t.Rows.Count > 0)
					{
						// Progress counts payment rows, not customers.
						if (pinit != null)
							pinit.Invoke(t.Rows.Count);
						foreach (DataRow r in t.Rows)
						{
							if (pupdate != null)
								pupdate.Invoke();
							bool chk = false;
							string tkscode = v6.srTrim(r["TksCode"]);
							string jymd = v6.srTrim(r["Date"]);
							string pcode = db.Tks.GetPaymentClass(tkscode);
							int code = v6.intValue(db.PaymentClass.GetBankSetting(pcode));
							if (code == 1)
							{
								if (dSet.syukin)
									chk = true;
							}
							else if (code == 2)
							{
								if (dSet.futo)
									chk = true;
							}
							else if (code == 3)
							{
								if (dSet.jisan)
									chk = true;
							}
							else if (code == 4)
							{
								if (dSet.furikomi)
									chk = true;
							}
							else if (code == 5)
							{
								if (dSet.hikiotoshi)
									chk = true;
							}
							else if (dSet.hoka)
								chk = true;
							if (chk)
							{
								if (dSet.hCourse1.Length > 0
									|| dSet.hCourse2.Length > 0)
								{
									string hCourse = db.Tks.GetHaitatsuCourse(tkscode, jymd, _020_db_Tks.HMODE.UNCHECK, index, con);
									if (dSet.hCourse1.Length > 0)
									{
										if (v6.intValue(hCourse) < v6.intValue(dSet.hCourse1))
											chk = false;
									}
									if (dSet.hCourse2.Length > 0)
									{
										if (v6.intValue(hCourse) > v6.intValue(dSet.hCourse2))
											chk = false;
									}
								}
								if (dSet.sCourse1.Length > 0
									|| dSet.sCourse2.Length > 0)
								{
									string sCourse = db.Tks.GetSyukinCourse(tkscode, jymd, _020_db_Tks.HMODE.UNCHECK, index, con);
									if (dSet.sCourse1.Length > 0)
									{
										if (v6.intValue(sCourse) < v6.intValue(dSet.sCourse1))
											chk = false;
									}
									if (dSet.sCourse2.Length > 0)
									{
										if (v6.intValue(sCourse) > v6.intValue(dSet.sCourse2))
											chk = false;
									}
								}
								if (chk)
								{
									// The scan keeps the last matching group; sort 2 groups by
									// payment class and delivery course, sort 3 by payment class
									// and collection course, any other value by payment class
									// alone.
									int idx = -1;
									for (int i = 0; i < vl.data.Count; i++)
									{
										if (dSet.sort == 2)
										{
											if (pcode.Equals(vl.data[i].paymentClassCode)
												&& db.Tks.GetHaitatsuCourse(tkscode, jymd, _020_db_Tks.HMODE.UNCHECK, index, con).Equals(vl.data[i].hCourse))
												idx = i;
										}
										else if (dSet.sort == 3)
										{
											if (pcode.Equals(vl.data[i].paymentClassCode)
												&& db.Tks.GetSyukinCourse(tkscode, jymd, _020_db_Tks.HMODE.UNCHECK, index, con).Equals(vl.data[i].sCourse))
												idx = i;
										}
										else
										{
											if (pcode.Equals(vl.data[i].paymentClassCode))
												idx = i;
										}
									}
									if (idx == -1)
									{
										// A new group takes its customer code and short name from
										// the first row that creates it, even though later rows of
										// other customers with the same class or course join it.
										string hCourse = db.Tks.GetHaitatsuCourse(tkscode, jymd, _020_db_Tks.HMODE.UNCHECK, index, con);
										// Here the course keys pair the course with the payment
										// class code rather than the course count used in
										// PaymentList1_2.
										string hCourseKey = v6.getINDEXKETA(hCourse) + v6.getINDEXKETA(pcode);
										string sCourse = db.Tks.GetSyukinCourse(tkscode, jymd, _020_db_Tks.HMODE.UNCHECK, index, con);
										string sCourseKey = v6.getINDEXKETA(sCourse) + v6.getINDEXKETA(pcode);
										vl.data.Add(SetPaymentListDType(0, tkscode, db.Tks.GetShortName(tkscode), pcode, db.PaymentClass.GetName(pcode), hCourse, hCourseKey, sCourse, sCourseKey, new List<PaymentListDSubStype> { }, new List<PaymentListDSubNtype> { }, new string[]{v6.getINDEXKETA(pcode), hCourseKey, sCourseKey, v6.getINDEXKETA(pcode)}));
										idx = vl.data.Count - 1;
									}
									// The bill is the last one up to this payment's own date, so
									// payments of one customer may map to different bills.
									string seikyuDate = db.Calc.seikyu_getLastDate(tkscode, jymd, index, con);
									decimal seikyuGaku = db.Calc.seikyu_getSeikyugaku_x(tkscode, seikyuDate, index, null, con);
									// tksCheck holds each customer-and-bill pair once across all
									// groups: two payments by one customer after the same bill
									// give one ssub entry, in the group of the first payment, and
									// two nsub entries.
									if (vl.tksCheck.Where(x => x.tksCode.Equals(tkscode) && x.Date.Equals(seikyuDate)).FirstOrDefault() == null)
									{
										vl.tksCheck.Add(SetPaymentListDSubSType(tkscode, seikyuDate, seikyuGaku));
										vl.data[idx].ssub.Add(SetPaymentListDSubSType(tkscode, seikyuDate, seikyuGaku));
									}
									// Every row that passed the filters becomes a payment entry in
									// its group.
									vl.data[idx].nsub.Add(SetPaymetListDSubNType(jymd, v6.decimalValue(v6.srTrim(r["Kingaku"])), v6.srTrim(r["Memo"])));
								}
							}
							System.Windows.Forms.Application.DoEvents();
							if (pcancel.Invoke())
								break;
						}
					}
				}
			}
			return vl;
		}

		/// <summary>
		/// Runs the PaymentList2_2 method group through db.MySql.Execute, returning an empty list
		/// unless the run is OK and yields a non-null result.
		/// </summary>
		public List<PaymentListDType> PaymentList2_2(PAYMENTMONITORWHERE dSet, IWin32Window f)
		{
			var vl = new List<PaymentListDType> { };
			_400_MySql.MySql.WNDSQL s = db.MySql.Execute("取得中･･･", new { dSet }, PaymentList2_2, f);
			if (s.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
			{
				dynamic result = s.Obj;
				if (result != null)
					vl = result;
			}
			return vl;
		}
	}
}
