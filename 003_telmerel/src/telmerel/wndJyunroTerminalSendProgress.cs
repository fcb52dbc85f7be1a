/*
 * Shows a modal progress window that rebuilds the delivery-navigation rows for one date, course
 * number and course type from each customer's delivery calendar, and writes them to MySQL in
 * batched query strings. The constructor only stores the parameters and prepares the controls. All
 * the work runs in preparation, which is called synchronously from the Shown handler and then
 * closes the form. The complete and stoped flags are shared between that loop and the UI handlers.
 * Application.DoEvents calls inside the loop let F9, the stop button or a close attempt set
 * stoped, and the loop checks that flag after each customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace telmerel
{
	public partial class wndJyunroTerminalSendProgress : Form
	{
		/// <summary>
		/// Supplies the MySQL connection plus the course, customer, item, calculation and
		/// delivery-navigation helpers used in preparation.
		/// </summary>
		private _020_db db;
		private _900VB6LIKEMODULES._900_VB6Modules v6;

		private string date;
		private string section;

		private int courseno;
		private string maker;
		private string itemclass;
		private _020_db_CourseBase.TYPE coursebasetype;

		/// <summary>
		/// Stays false until preparation finishes. While it is false, WndClosing refuses to close
		/// the form, and functionMenu(9) asks about stopping instead of closing.
		/// </summary>
		private bool complete;
		/// <summary>
		/// Set by a confirmed stop request or by an exception, and read between loading steps and
		/// after each customer.
		/// </summary>
		private bool stoped;

		public wndJyunroTerminalSendProgress(string title1, string title2, string _date, string _section, string _maker, string _itemclass, int _courseNo, _020_db_CourseBase.TYPE _coursebasetype, _020_db _db)
		{
			InitializeComponent();

			db = _db;
			v6 = _db.v6;
			date = _date;
			section = _section;
			maker = _maker;
			itemclass = _itemclass;
			courseno = _courseNo;
			coursebasetype = _coursebasetype;

			try
			{
				// Starts as Cancel, so the caller sees Cancel unless preparation later ends
				// without a stop and sets OK.
				DialogResult = DialogResult.Cancel;

				Cursor = Cursors.WaitCursor;

				// 変数初期化
				db = _db;
				v6 = _db.v6;

				// コントロールの初期化

				// フォームのアイコンを作成
				Icon = telmerel.Properties.Resources.qdeliicon;

				Text = title1;

				Label14.Text = title1 + "(" + title2 + ")";
				// The header colour comes from the course number, so each course's progress window
				// carries that course's colour.
				Label14.BackColor = db.CourseBase.ColorGet(_courseNo);

				// フォームのデフォルト
				StartPosition = FormStartPosition.CenterParent;
				v6.windowButtonInitialize(this);
				v6.windowSetTabs(this);

				// 表示直後
				this.Shown += FormShown;

				// キー入力の押し下げイベント
				this.KeyDown += FormKeyDown;
				// キー入力の離しイベント
				this.KeyPress += FormKeyPress;
				// フォーム終了直前の QueryUnload
				FormClosing += WndClosing;
				// フォーム内で直接KeyDownイベントを使うために必要
				KeyPreview = true;
				// The bar stays hidden until the data needed for the loop is loaded and its
				// Maximum is known.
				PB1.Visible = false;
				label2.Text = "(送信準備中・・・)";

				Cursor = Cursors.Default;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// DoEvents and Refresh paint the window before the long synchronous preparation call.
		/// Close then succeeds because preparation always sets complete before it returns.
		/// </summary>
		private void FormShown(System.Object sender, System.EventArgs e)
		{
			Application.DoEvents();

			ActiveControl = null;
			Refresh();
			preparation();
			Close();
		}

		/// <summary>
		/// Closing before completion is cancelled and turned into the stop prompt, so the window
		/// never disappears while rows are still being written.
		/// </summary>
		private void WndClosing(System.Object sender, FormClosingEventArgs e)
		{
			if (complete == false)
			{
				e.Cancel = true;
				functionMenu(9);
			}
		}

		private void FormKeyDown(System.Object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{

				case Keys.Prior:
				case Keys.Next:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Return:
				case Keys.F1:
				case Keys.F2:
				case Keys.F3:
				case Keys.F4:
				case Keys.F5:
				case Keys.F6:
					break;
				case Keys.F7:
					functionMenu(7);
					break;
				case Keys.F8:
					break;
				case Keys.F9:
					// Ctrl+F9 only re-centres the window. Plain F9 goes to the same stop path as
					// the button.
					if ((ModifierKeys & Keys.Control) == Keys.Control)
					{
						v6.windowSetCenter(this);
					}
					else
					{
						functionMenu(9);
					}
					break;
				case Keys.F10:
					break;
				case Keys.F11:
					break;
				case Keys.F12:
					break;
				default:
					break;
			}
		}

		private void FormKeyPress(System.Object sender, KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
				// Enter, Escape and Tab are swallowed so they cannot trigger default form
				// behaviour while processing.
				case '\r':
					e.Handled = true;
					break;
				case (char) 27:
					e.Handled = true;
					break;
				case '\t':
					e.Handled = true;
					break;
			}
		}

		private void Button4_Click(System.Object sender, EventArgs e)
		{
			functionMenu(9);
		}

		private void functionMenu(int index)
		{
			switch (index)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
					break;
				case 9:
					if (complete == false)
					{
						// stoped is set only when the prompt returns DialogResult.OK. The loop
						// sees it at its next DoEvents check, not immediately.
						if (v6.sxMsgBoxYesNo("中止しますか？", Text).Equals(DialogResult.OK))
						{
							stoped = true;
						}
					}
					else
					{
						DialogResult = DialogResult.Cancel;
						Close();
					}
					break;
			}
		}

		private void preparation()
		{
			complete = false;
			stoped = false;

			try
			{
				// The single connection is passed to every database call, so all loading, deleting
				// and inserting go through it.
				using (MySqlConnection cn = db.MySql.Connect())
				{
					List<_001_License.DEVICEDATA> emptyDeviceList = null;
					_020_db_Navi.RETSETTING retSetting = db.DeliNavi.InitSetting(new bf<int, string, _020_db_CourseBase.TYPE, List<_001_License.DEVICEDATA>>
					(
						courseno,
						section,
						coursebasetype,
						emptyDeviceList
					), cn);
					var tarminalList = retSetting.SettingList;
					var terminallist = retSetting.terminallist;

					// 端末を持っている先方
					var tksdetaList = new List<_020_db_Tks.DATA>();
					foreach (var rData in tarminalList)
					{
						if (rData.tarminalid > 0)
						{
							// For each terminal setting with a positive terminal id, this collects
							// the customers whose course code for that setting's course number
							// equals the setting's code, ordered by getINDEXKETA of their course
							// position.
							foreach (var item in db.Tks.List().Where(x => v6.intValue(rData.coursecode) == v6.intValue(x.CourseCode[rData.courseno])).OrderBy(x => v6.getINDEXKETA(x.CourseNum[rData.courseno])).ToList())
							{
								tksdetaList.Add(item);
							}
						}
					}

					// 取引先詳細データがない場合は、処理しない。
					if (tksdetaList.Count > 0)
					{
						// 契約情報を取得する
						var contdbList_work = db.Calc.ContractDbList(cn);

						// Each DoEvents here gives a pending stop request a chance before the next
						// heavy load, and a stop skips the rest of the work.
						Application.DoEvents();

						if (stoped == false)
						{
							// 納品書売掛金データ
							var salesdbList_work = db.Sale.GetSubList(date, date, cn);

							Application.DoEvents();

							if (stoped == false)
							{
								var pointConditions = db.Point.getConditions();
								// 配送ナビ明細
								var deliNaviDataList = db.DeliNavi.GetDataListDeliveried(date, coursebasetype, courseno, cn);




								// Errors while setting up the progress bar are ignored, so a
								// display problem does not abort the transfer.
								try
								{
									PB1.Minimum = 0;
									PB1.Maximum = tksdetaList.Count;
									PB1.Value = 0;
									PB1.Visible = true;

									Refresh();
									Application.DoEvents();
								}
								catch (Exception)
								{
								}

								// 対象データ削除
								string strQuery = db.DeliNavi.RemoveDataQuery(date, (int) coursebasetype, courseno);
								int iQcnt = 1;



								foreach (var tks in tksdetaList)
								{
									// The guard keeps Value from passing Maximum, which would make
									// the ProgressBar throw.
									if (PB1.Value < PB1.Maximum)
									{
										PB1.Value = PB1.Value + 1;
										label2.Text = "( " + PB1.Value + " / " + PB1.Maximum + " )";
										PB1.Refresh();
										label2.Refresh();
									}

									// 対象取引先
									// 取引先端末情報取得
									// 取引先と台帳の対応表を見つけることができたら、処理に入る。
									string tarminalssid = "";
									// The lookup uses the form's course type and number, not those
									// of the setting that collected the customer. Customers
									// without a match get no rows but still advance the bar.
									var terminalSetting = tarminalList.FirstOrDefault(x => x.hskubun == (int) coursebasetype && x.courseno == courseno && x.coursecode.Equals(tks.CourseCode[courseno]));
									if (terminalSetting != null)
									{
										tarminalssid = terminalSetting.tarminalssid;

										// 配送納品
										_008_Calc.K_KEIYAKUTEMPTYPE[,] calenderwork = new _008_Calc.K_KEIYAKUTEMPTYPE[2, 10000];
										int[] clasTableMax_work = new int[2];
										_008_Calc.K_KEIYAKUSDATATYPE[] mdata = new _008_Calc.K_KEIYAKUSDATATYPE[10000];
										// takuhaiCalender fills the arrays by ref and returns the
										// number of valid mdata entries. Row 1 of calenderwork
										// holds clasTableMax_work[1] entries.
										int mdatacnt = db.Calc.takuhaiCalender(tks.Code, date, date, false, ref calenderwork, ref clasTableMax_work, ref mdata, pointConditions, contdbList_work, salesdbList_work, null, cn);

										bool maergeflg = false;

										// --- 各アイテム毎処理 ----------
										for (int i = 0; i <= mdatacnt - 1; i++)
										{
											// Despite its name, true here means the item is
											// written and false means it is skipped.
											bool skipflg = true;

											// アイテム明細がすべて空
											if (Equals(mdata[i].totalCount(), 0M))
											{
												skipflg = false;
												// 休止中
												string INDEX = mdata[i].IndexStr;
												// An item whose counts total zero is kept only when
												// a STOP or STOP_START entry with the same index
												// string covers the date.
												for (int k = 0; k <= clasTableMax_work[1] - 1; k++)
												{
													if (INDEX.Equals(calenderwork[1, k].refIndexStr))
													{
														if (calenderwork[1, k].type == _008_Calc.KEIYAKUDATATYPE.STOP || calenderwork[1, k].type == _008_Calc.KEIYAKUDATATYPE.STOP_START)
														{
															string date1 = calenderwork[1, k].date1;
															if (Equals(date1.Length, 0))
															{
																date1 = "0000/00/00";
															}

															string date2 = calenderwork[1, k].date2;
															if (Equals(date2.Length, 0))
															{
																date2 = "0000/00/00";
															}

															// 今が休止期間か？
															if (((date1.CompareTo(date) >= 0) && (date1.CompareTo(date) <= 0)) || ((date2.CompareTo(date) >= 0) && (date2.CompareTo(date) <= 0)) || ((date1.CompareTo(date) <= 0) && (date2.Equals("0000/00/00") || (date2.CompareTo(date) >= 0))))
															{
																skipflg = true;
															}
														}
													}
												}
											}

											// 指定したメーカーでない
											if ((maker.Length > 0) && (!maker.Equals(db.Item.GetMaker(mdata[i].itemCode))))
											{
												skipflg = false;
											}

											// 指定したアイテム区分でない
											if ((itemclass.Length > 0) && (!itemclass.Equals(db.Item.GetItemClass(mdata[i].itemCode))))
											{
												skipflg = false;
											}

											// 対象データ
											if (skipflg == true)
											{
												// 対象データがすでにあれば
												if (deliNaviDataList.FirstOrDefault(x => x.date.Equals(date) && x.hskubun == (int) coursebasetype && x.courseno == courseno && x.tkscode.Equals(tks.Code) && x.itemcode.Equals(mdata[i].itemCode)) == null)
												{
													string deliveried_time = "";
													string cancel_code = "";
													string cancel_reson = "";
													// Only a nonzero first data value becomes a row. An
													// item kept only for being suspended with zero
													// counts adds nothing.
													if (Equals(mdata[i].data[0], 0M) == false)
													{
														// 配送ナビ明細情報登録
														var qItem1 = db.DeliNavi.Set(0, date, (int) coursebasetype, courseno, tks.CourseCode[courseno], db.Course[courseno].GetShortName(tks.CourseCode[courseno]), v6.intValue(tks.CourseNum[courseno]), tks.Code, tks.Name, tks.ShortName, tks.PostCode, tks.Addr1, tks.Addr2, tks.Tel, tks.Fax, tks.HandyPhone, tks.HaitatsuMemo1, tks.HaitatsuMemo2, tks.HaitatsuMemo3, tks.Emergency1, tks.Emergency2, tks.Emergency3, tks.Lat, tks.Lng, v6.intValue(tks.LatLngEnabled), tks.autosendmail, tks.amail1_mode, tks.amail1_address, tks.amail1_name, tks.amail1_keisyo, tks.amail2_mode, tks.amail2_address, tks.amail2_name, tks.amail2_keisyo, tks.amail3_mode, tks.amail3_address, tks.amail3_name, tks.amail3_keisyo, tks.amail4_mode, tks.amail4_address, tks.amail4_name, tks.amail4_keisyo, tks.amail5_mode, tks.amail5_address, tks.amail5_name, tks.amail5_keisyo, mdata[i].itemCode, mdata[i].itemName, db.Item.GetShortName(mdata[i].itemCode), mdata[i].data[0].ToString(), tks.PaymentCode, db.PaymentClass.GetName(tks.PaymentCode), "", cancel_code, cancel_reson, deliveried_time, 2, tarminalssid);
														string strQuery2 = db.DeliNavi.AddDataQuery(qItem1);
														strQuery = strQuery + strQuery2;

														iQcnt++;
														maergeflg = true;

														// Worked batch: the first flush happens when iQcnt
														// reaches 101, covering the removal query and 100
														// inserts. After the reset to 0, each later flush
														// covers 101 inserts.
														if ((iQcnt > 100) && (strQuery.Length > 0))
														{
															db.MySql.ExecuteNonQuery(strQuery, cn);
															strQuery = "";
															iQcnt = 0;
														}
													}
												}
											}
										}

										// A customer with no item row added here, for whom Oroshi
										// returns true, gets one row with empty item fields. It is
										// skipped if the preloaded list already has any row for
										// that customer.
										if (maergeflg == false && db.Tks.Oroshi(tks.TksClassCode1, tks.TksClassCode2, tks.TksClassCode3))
										{
											// 対象データがすでにあれば
											if (deliNaviDataList.FirstOrDefault(x => x.date.Equals(date) && x.hskubun == (int) coursebasetype && x.courseno == courseno && x.tkscode.Equals(tks.Code)) == null)
											{
												string deliveried_time = "";
												string cancel_code = "";
												string cancel_reson = "";
												// 配送ナビ明細情報登録
												var qItem2 = db.DeliNavi.Set(0, date, (int) coursebasetype, courseno, tks.CourseCode[courseno], db.Course[courseno].GetShortName(tks.CourseCode[courseno]), v6.intValue(tks.CourseNum[courseno]), tks.Code, tks.Name, tks.ShortName, tks.PostCode, tks.Addr1, tks.Addr2, tks.Tel, tks.Fax, tks.HandyPhone, tks.HaitatsuMemo1, tks.HaitatsuMemo2, tks.HaitatsuMemo3, tks.Emergency1, tks.Emergency2, tks.Emergency3, tks.Lat, tks.Lng, v6.intValue(tks.LatLngEnabled), tks.autosendmail, tks.amail1_mode, tks.amail1_address, tks.amail1_name, tks.amail1_keisyo, tks.amail2_mode, tks.amail2_address, tks.amail2_name, tks.amail2_keisyo, tks.amail3_mode, tks.amail3_address, tks.amail3_name, tks.amail3_keisyo, tks.amail4_mode, tks.amail4_address, tks.amail4_name, tks.amail4_keisyo, tks.amail5_mode, tks.amail5_address, tks.amail5_name, tks.amail5_keisyo, "", "", "", "", tks.PaymentCode, db.PaymentClass.GetName(tks.PaymentCode), "", cancel_code, cancel_reson, deliveried_time, 2, tarminalssid);
												string strQuery2 = db.DeliNavi.AddDataQuery(qItem2);
												strQuery = strQuery + strQuery2;

												iQcnt++;
												maergeflg = true;

												if ((iQcnt > 100) && (strQuery.Length > 0))
												{
													db.MySql.ExecuteNonQuery(strQuery, cn);
													strQuery = "";
													iQcnt = 0;
												}
											}
										}
									}
									Application.DoEvents();
									if (stoped == true)
									{
										// Stopping leaves the remaining customers unprocessed.
										// Batches already executed stay in the database, and the
										// pending part is still executed below.
										break;
									}
								}

								if (strQuery.Length > 0)
								{
									db.MySql.ExecuteNonQuery(strQuery, cn);
								}

							}
						}
					}

					cn.Close();
				}


			}
			catch (Exception ex)
			{
				stoped = true;
				v6.sxMsgBoxCritical(ex.Message, Text);
			}

			// This is also reached after an exception caught above. That run counts as
			// complete, returns Cancel and is not logged.
			complete = true;
			if (stoped == true)
			{
				DialogResult = DialogResult.Cancel;
			}
			else
			{
				DialogResult = DialogResult.OK;
				// The log entry is written only when the run was neither stopped nor interrupted
				// by an exception.
				db.DeliNavi.AddLog(date, section, courseno, (int) coursebasetype);
			}
		}
	}
}
