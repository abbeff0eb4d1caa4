/*
 * Drives the shipment-inspection screen on a handheld form. The operator picks a destination,
 * either by typing its code into txt_Reason or by choosing its name in comboBox1 (F1 switches
 * between the two). SetOrderInfo then shows that destination's progress, and order and item entry
 * go to the base-form helpers with process number 4. Inside panel6 each piece is scanned twice:
 * txt_OriCode must match txt_ItemNo and txt_CheckOut must match txt_OriCode. Every matched pair
 * raises the shared checkCase counter, and btn_CheckNext copies that counter into txt_Case. LoadIn
 * must run before a destination is chosen, because it fills comboBox1 from masterArr.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HTdevProj;
using Define;

namespace PDAVII {
	/// <summary>BaseForm / DataLinkLayer の処理番号</summary>
	public enum processIndex { shipPicking = 2, shipping = 3, shipCheck = 4 }
	/// <summary>SearchShipArray の検索種別</summary>
	public enum searchShipArr { name = 1, code = 2 }

	/// <summary>
	/// Frm_Check の概要の説明です。
	/// </summary>
	public class Frm_Check : BaseForm 
	{
		/// <summary>
		/// Starts with the typed-code box active and comboBox1 hidden. It also locks period, lot,
		/// comboBox2 and the full-case button until later steps enable them.
		/// </summary>
		public Frm_Check()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponentEx(); 
			this.comboBox1.Visible = false;
			this.txt_Reason.Visible = true;
			this.txt_Reason.ReadOnly = false;
			this.btn_Urgent.Enabled = false;
			this.txt_Lot.Visible = true;
			this.txt_period.ReadOnly = true;
			this.comboBox2.Enabled = false;
			this.txt_Lot.ReadOnly = true;
			// checkCase counts the matched double scans in the current check; every exit path from
			// panel6 resets it to 0.
			this.checkCase = 0;
		}

		/// <summary> 使用されているリソースに後処理を実行します。</summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}
		#region C# コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponentEx()
		{
			//この部分を自動で編集
			//コンポーネントの初期化
			this.btn_Urgent.Text = "満杯";
			this.panel2.BackColor = Color.FromArgb(255, 192, 128);
			this.panel1.BackColor = Color.FromArgb(255, 192, 128);
			this.panel6.BackColor = Color.FromArgb(255, 192, 128);
			this.BackColor = Color.FromArgb(255, 192, 128);
			//Control
			this.txt_ItemNo.KeyDown +=new KeyEventHandler(txt_ItemNo_KeyDown);
			this.txt_OrderNo.KeyDown +=new KeyEventHandler(txt_OrderNo_KeyDown);
			this.txt_CheckOut.KeyDown +=new KeyEventHandler(txt_CheckOut_KeyDown);
			this.btn_Next.Click +=new EventHandler(btn_Next_Click);
			this.btn_Stop.Click +=new EventHandler(btn_Stop_Click);
			this.btn_Confirm.Click +=new EventHandler(btn_Confirm_Click);
			this.btn_Urgent.Click +=new EventHandler(btn_Urgent_Click);
			this.btn_End.Click +=new EventHandler(btn_End_Click);
			this.btn_CheckStop.Click +=new EventHandler(btn_CheckStop_Click);
			this.btn_CheckNext.Click +=new EventHandler(btn_CheckNext_Click);
			this.btn_MendMix.Click +=new EventHandler(btn_MendMix_Click);
			this.txt_OriCode.KeyDown +=new KeyEventHandler(txt_OriCode_KeyDown);
			this.comboBox2.KeyDown +=new KeyEventHandler(comboBox2_KeyDown);
			this.comboBox3.KeyDown +=new KeyEventHandler(comboBox3_KeyDown);
			this.txt_ConNum.KeyDown +=new KeyEventHandler(txt_ConNum_KeyDown);
			this.txt_Case.KeyDown +=new KeyEventHandler(txt_Case_KeyDown);
			this.txt_Reason.KeyDown +=new KeyEventHandler(txt_Reason_KeyDown);
			// panel6 and its text boxes and buttons share one handler, so LShiftKey anywhere in
			// the check panel clears the second scan.
			this.panel6.KeyDown += new KeyEventHandler(panel6_KeyDown);
			this.txt_CheckIn.KeyDown +=new KeyEventHandler(panel6_KeyDown);
			this.txt_CheckHis.KeyDown += new KeyEventHandler(panel6_KeyDown);
			this.btn_CheckNext.KeyDown += new KeyEventHandler(panel6_KeyDown);
			this.btn_CheckStop.KeyDown+=new KeyEventHandler(panel6_KeyDown);
			this.comboBox1.KeyDown +=new KeyEventHandler(comboBox1_KeyDown);
			this.label16.Text = "出荷検品";
		}
		#endregion

		/// <summary>
		/// Hides the progress labels until SetOrderInfo finds order info, then lists the master
		/// names in masterArr order and selects the first. With an empty masterArr the combo stays
		/// empty and disabled, and SetOrderInfo then sends an empty destination instead of reading
		/// a null SelectedItem.
		/// </summary>
		public void LoadIn()
		{
			this.lbl_done.Visible = false;
			this.lbl_all.Visible = false;
			this.lbl_seperate.Visible = false;
			this.label8.Visible = false;
			this.comboBox1.Items.Clear();
			if(Class_Frm.dataLayer.masterArr.Length == 0)
			{
				this.comboBox1.Enabled = false;
			}
			else
			{
				// This instance is replaced on each pass by the item fetched from masterArr.
				cMasterData m = new cMasterData();
				for(int i=0;i<Class_Frm.dataLayer.masterArr.Length;i++)
				{
					m = (cMasterData)Class_Frm.dataLayer.masterArr.getItem(i);
					this.comboBox1.Items.Add(m.name);
					
				}
				this.comboBox1.SelectedIndex = 0;
				
			}
			// Runs the base setup for the shipCheck process (4) and refreshes the names on the
			// FCheckFree screen.
			GetBarcodePre((int)processIndex.shipCheck);
			ChangeName((int)processIndex.shipCheck);
			Class_Frm.FCheckFree.ChangeName();
		}
		/// <summary>
		/// Resets the scan counter before StopCheckProduct runs with true. F1 in txt_ConNum calls
		/// the same method with false.
		/// </summary>
		private void btn_Stop_Click(object sender, EventArgs e)
		{
			this.checkCase = 0;
			StopCheckProduct((int)processIndex.shipCheck,true);

		}

		/// <summary>
		/// Throws away the running count without copying it to txt_Case, unlike btn_CheckNext, and
		/// returns control to panel2. The "4" passed to GetStop is the string form of shipCheck.
		/// </summary>
		private void btn_CheckStop_Click(object sender, EventArgs e)
		{
			//状態をクリア
			Common.ClearAllMsg(this.panel6);
			this.txt_OriCode.Enabled = true;
			this.txt_CheckOut.Enabled = true;
			this.panel6.Visible = false;
			this.panel2.Enabled = true;

			this.checkCase = 0;
			GetStop("4");
		}

		private void btn_Next_Click(object sender, EventArgs e)
		{
			DoBtnNextClick((int)processIndex.shipPicking);

		}

		/// <summary>
		/// The next order is fetched only when Confirm returns a positive result and urgentConfirm
		/// is not set. Confirm is called with the shipping number (3).
		/// </summary>
		private void btn_Confirm_Click(object sender, EventArgs e)
		{
			if(Confirm(cConst.Pcheck_data,null,(int)processIndex.shipping,false)>0&&!this.urgentConfirm)
			{
				
				GetNext(null,(int)processIndex.shipCheck);
			}
		}

		/// <summary>
		/// Accepts the count from the scan panel. After three matched pairs lbl_checkNum reads "3",
		/// so txt_Case gets "3" and is locked, which means the case count can only come from
		/// scanning.
		/// </summary>
		private void btn_CheckNext_Click(object sender, EventArgs e)
		{
			//状態をクリア
			this.txt_CheckOut.Text = "";
			this.txt_OriCode.Text = "";
			this.txt_CheckOut.Enabled = true;
			this.txt_OriCode.Enabled = true;
			this.txt_Case.Text = this.lbl_checkNum.Text;
			this.checkCase =0;
			this.txt_Case.Enabled = false;
			this.panel6.Visible = false;
			this.panel2.Enabled = true;
			if(this.comboBox2.Enabled)
			{
				this.comboBox2.Focus();
			}
		}

		/// <summary>
		/// First of the two scans. It only reacts to Enter with text present, and the box goes
		/// through AddIWAIJ13 before the trimmed comparison with txt_ItemNo. A mismatch clears and
		/// refocuses this box. A match locks it and hands input to txt_CheckOut.
		/// </summary>
		private void txt_OriCode_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString()==Keys.Return.ToString()&&this.txt_OriCode.Text.Length>0)
			{
				AddIWAIJ13(txt_OriCode);

				if(this.txt_ItemNo.Text.Trim()!=this.txt_OriCode.Text.Trim())
				{
					//状態をクリア
					Common.ErrorMsg("バーコードが一致していません！");
					this.txt_OriCode.Text ="";
					this.txt_OriCode.Focus();
					return;
				}
				this.txt_OriCode.Enabled = false;
				this.txt_CheckOut.Enabled =true;
				this.txt_CheckOut.Focus();

			}
		}

		/// <summary>
		/// Second scan, compared with the first after the same AddIWAIJ13 step. A mismatch clears
		/// only this box, so the first scan is kept. A match raises checkCase, for example from 2
		/// to 3, shows "3", clears both boxes and returns to txt_OriCode for the next piece.
		/// </summary>
		private void txt_CheckOut_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString()==Keys.Return.ToString()&&this.txt_CheckOut.Text.Length>0)
			{
				AddIWAIJ13(txt_CheckOut);

				if(this.txt_CheckOut.Text.Trim()!=this.txt_OriCode.Text.Trim())
				{
					//状態をクリア
					Common.ErrorMsg("バーコードが一致していません！");
					this.txt_CheckOut.Text = "";
					this.txt_CheckOut.Focus();
					return;
				}
				this.checkCase = this.checkCase+1;
				this.lbl_checkNum.Text = checkCase.ToString();
				this.txt_CheckOut.Text = "";
				this.txt_OriCode.Enabled =true;
				this.txt_CheckOut.Enabled =false;
				this.txt_OriCode.Text = "";
				this.txt_OriCode.Focus();
			}
		}

		/// <summary>
		/// Clears canPrint, then shows the menu form and hides the form stored in Class_Frm.FCheck.
		/// </summary>
		private void btn_End_Click(object sender, EventArgs e)
		{
			this.canPrint = false;
			Class_Frm.FMenu.Show();
			Class_Frm.FCheck.Hide();
		}

		/// <summary>
		/// After a positive DoFullCasePress result the case number goes up by one, for example "5"
		/// to "6". The new value is written to xmlSetting under CASENUM with the key "ORDER" plus
		/// reasonNo. Focus then returns to the order number if it is editable, otherwise to the
		/// item number.
		/// </summary>
		private void btn_Urgent_Click(object sender, EventArgs e)
		{
			int i;
			int fullType = 0;
			i = DoFullCasePress(fullType,"0");
			if(i>0)
			{
				int caseInt = Common.StringConvInt(this.caseNo)+1;
				this.caseNo = caseInt.ToString();
				Class_Frm.xmlSetting.SetAttribute("CASENUM", "ORDER"+reasonNo.ToString().Trim(), caseNo);
				// fullType is set to 0 above, so the button is disabled after every successful
				// press.
				if(fullType==0)
				{
					this.btn_Urgent.Enabled = false;
				}
				if(this.txt_OrderNo.Enabled)
				{
					this.txt_OrderNo.Focus();
					this.txt_OrderNo.SelectAll();
				}
				else
				{
					this.txt_ItemNo.Focus();
					this.txt_ItemNo.SelectAll();
				}

			}
		}

		/// <summary>
		/// Enter with a visible but empty destination box moves focus to txt_Reason, so a
		/// destination is given first. Every other key, and Enter once a destination is present,
		/// goes to DoOrderNo together with the key name.
		/// </summary>
		private void txt_OrderNo_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString()==Keys.Return.ToString())
			{
				if(this.txt_Reason.Visible && this.txt_Reason.Text.Trim() == "")
				{
					this.txt_Reason.Focus();
				}
				else
				{
					DoOrderNo(null,(int)processIndex.shipCheck,e.KeyCode.ToString());
				}
			}
			else
			{
				DoOrderNo(null,(int)processIndex.shipCheck,e.KeyCode.ToString());
			}
		}

		private void txt_ItemNo_KeyDown(object sender, KeyEventArgs e)
		{
			DoItemNo(null,(int)processIndex.shipCheck,e.KeyCode.ToString());
		}

		private void comboBox3_KeyDown(object sender, KeyEventArgs e)
		{
			DoComBoItemNo(null,(int)processIndex.shipCheck,e.KeyCode.ToString());
		}
		
		/// <summary>
		/// F5 reprints and LShiftKey reads into comboBox2 through ReadInWrongPlace. Enter moves to
		/// txt_Case when it is editable, otherwise to txt_ConNum.
		/// </summary>
		private void comboBox2_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else
			{
				if(e.KeyCode.ToString() == "LShiftKey")
				{
					Class_Frm.dataLayer.ReadInWrongPlace(this.comboBox2);	
				}
				if (e.KeyCode.ToString()==Keys.Return.ToString())
				{
					if (this.txt_Case.Enabled)
					{
						this.txt_Case.Focus();
						this.txt_Case.SelectAll();
					}
					else
					{
						this.txt_ConNum.Focus();
						this.txt_ConNum.SelectAll();
					}
				}
			}
		}

		/// <summary>
		/// F1 clears the typed code and switches to the name list. Enter looks the code up with
		/// SearchShipArray; a null result reports an unknown destination and keeps focus here. When
		/// the code is found, the order info is loaded and the flow moves to the order number, or
		/// processes it directly if one is already filled in.
		/// </summary>
		private void txt_Reason_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else
			{
				if(e.KeyCode.ToString() == "F1")
				{
					this.txt_Reason.Text = "";
					this.txt_Reason.Visible = false;
					this.comboBox1.Visible = true;
				}
				if(e.KeyCode.ToString()==Keys.Return.ToString())
				{
					if(Class_Frm.dataLayer.SearchShipArray(this.txt_Reason.Text,(int)searchShipArr.code)==null)
					{
						Common.ErrorMsg("指定した出庫先コードが存在していません！正しいコードを入力してください。");
						this.txt_Reason.Focus();
						this.txt_Reason.SelectAll();
					}
					else
					{
						SetOrderInfo();
						if ((this.txt_OrderNo.Text.Trim() == ""))
						{
							this.txt_OrderNo.Focus();
							this.txt_OrderNo.SelectAll();
						}
						else
						{
							DoOrderNo(null,(int)processIndex.shipCheck,e.KeyCode.ToString());
						}
					}
				}
			}
		}

		/// <summary>
		/// Arrow keys and Enter move between comboBox2, txt_Case and txt_ConNum. Enter falls back
		/// to reselecting txt_Case when neither of the others is enabled.
		/// </summary>
		private void txt_Case_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "LShiftKey")
			{
				Class_Frm.dataLayer.ReadInWrongPlace(this.txt_Case);	
			}
			else
			{
				if(e.KeyCode.ToString() == "F5")
				{
					Class_Frm.dataLayer.rePrint();
				}
				else
				{
					if (e.KeyCode.ToString() == "Right")
					{
						if(this.txt_ConNum.Enabled)
						{
							this.txt_ConNum.Focus();
							this.txt_ConNum.SelectAll();
						}
					}
					else
					{
						if ((e.KeyCode.ToString() == "Up"))
						{
							if(this.comboBox2.Enabled)
							{
								this.comboBox2.Focus();
							}
						}
						else
						{
							if (e.KeyCode.ToString()== Keys.Return.ToString())
							{
								if(this.txt_ConNum.Enabled)
								{
									this.txt_ConNum.Focus();
									this.txt_ConNum.SelectAll();
								}
								else
								{
									if(this.comboBox2.Enabled)
									{this.comboBox2.Focus();}
									else
									{
										this.txt_Case.Focus();
										this.txt_Case.SelectAll();
									}
								}
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// F1 switches back to the typed-code box. Enter or Down runs the same flow as Enter in
		/// txt_Reason but without the existence check, because every name here was taken from
		/// masterArr.
		/// </summary>
		private void comboBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else
			{
				if(e.KeyCode.ToString() == "F1")
				{
					this.comboBox1.Visible = false;
					this.txt_Reason.Visible = true;
					this.txt_Reason.Focus();
				}
				if ((e.KeyCode.ToString() == Keys.Return.ToString())|e.KeyCode.ToString()=="Down")
				{
					SetOrderInfo();
					if ((this.txt_OrderNo.Text.Trim() == ""))
					{
						this.txt_OrderNo.Focus();
						this.txt_OrderNo.SelectAll();
					}
					else
					{
						DoOrderNo(null,(int)processIndex.shipCheck,e.KeyCode.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Lets the operator discard a bad second scan and rescan it without leaving the panel.
		/// </summary>
		private void panel6_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString()=="LShiftKey")
			{
				this.txt_CheckOut.Text = "";
				this.txt_CheckOut.Focus();
			}
		}

		/// <summary>
		/// F1 stops the check with false, and F5 reprints. Up goes to comboBox2 when it is enabled,
		/// otherwise to comboBox1 only when urgentConfirm is set. Enter cycles through comboBox2,
		/// txt_Case and this box, in that order of preference.
		/// </summary>
		private void txt_ConNum_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "LShiftKey")
			{
				Class_Frm.dataLayer.ReadInWrongPlace(this.txt_ConNum);	
			}
			else
			{
				if(e.KeyCode.ToString() == "F1")
				{
					StopCheckProduct((int)processIndex.shipCheck,false);
				}
				else
				{
					if(e.KeyCode.ToString() == "F5")
					{
						Class_Frm.dataLayer.rePrint();
					}
					else
					{
						if (e.KeyCode.ToString() == "Left")
						{
							if(this.txt_Case.Enabled)
							{
								this.txt_Case.Focus();
								this.txt_Case.SelectAll();
							}
						}
						else
						{
							if ((e.KeyCode.ToString() == "Up"))
							{
								if(this.comboBox2.Enabled)
								{
									this.comboBox2.Focus();
								}
								else
								{
									if(this.urgentConfirm)
									{
										this.comboBox1.Focus();
									}
								}
							}
							else
							{
								if (e.KeyCode.ToString()== Keys.Return.ToString())
								{
									if(this.comboBox2.Enabled)
									{
										this.comboBox2.Focus();
									}
									else
									{
										if(this.txt_Case.Enabled)
										{
											this.txt_Case.Focus();
											this.txt_Case.SelectAll();
										}
										else
										{
											this.txt_ConNum.Focus();
											this.txt_ConNum.SelectAll();
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens the FCheckFree screen and disables panels 1 to 3 here while it is open. It sets
		/// isCheckBara and passes the process number and cf to that screen's defaults.
		/// </summary>
		private void btn_MendMix_Click(object sender, EventArgs e)
		{
			//種類数量チェックの画面を開く
			Class_Frm.FCheckFree.Show();
			this.panel1.Enabled = false;
			this.panel2.Enabled = false;
			this.panel3.Enabled = false;
			this.isCheckBara = true;
			//set入庫場所
			Class_Frm.FCheckFree.SetDefaultNumber((int)processIndex.shipCheck,cf);

		}
		#region SetOrderInfo
		/// <summary>
		/// Builds the destination key: the typed code when txt_Reason is visible, an empty string
		/// when comboBox1 is disabled, and otherwise the result of a name lookup of the selected
		/// item.
		/// </summary>
		private void SetOrderInfo()
		{
			string s;
			if(this.txt_Reason.Visible)
			{
				s = this.txt_Reason.Text;
			}
			else
			{
				if(this.comboBox1.Enabled==false)
				{
					s = "";
				}
				else
				{
					s = Class_Frm.dataLayer.SearchShipArray(this.comboBox1.SelectedItem.ToString(),(int)searchShipArr.name);
				}
			}
			cCheckOrderInfo orderInfo = Class_Frm.dataLayer.SetCheckOrderInfo(cConst.PMaster_info,s);
			//出庫先情報が存在していたら、その件数を表示する
			if(orderInfo != null)
			{
				this.lbl_done.Visible = true;
				this.lbl_all.Visible = true;
				this.lbl_seperate.Visible= true;
				this.label8.Visible = true;
				// lbl_all shows sumNum and lbl_done shows sumNum minus doneNum. For example,
				// sumNum "10" and doneNum "4" give "10" and "6".
				this.lbl_all.Text = Common.StringConvInt(orderInfo.sumNum).ToString();
				this.lbl_done.Text = (Common.StringConvInt(orderInfo.sumNum)-Common.StringConvInt(orderInfo.doneNum)).ToString();
			}
		}
		#endregion

	}
}
