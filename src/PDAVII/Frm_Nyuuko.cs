/*
 * Drives a goods-receipt entry screen, built on controls and helpers inherited from BaseForm. The
 * constructor wires every key and click handler, and then LoadIn sets the mode and title and fills
 * the first combo box. Most buttons hand off to inherited helpers, while the key handlers here
 * mostly move focus between the item, case, count, lot, shelf and period fields, depending on
 * which fields are enabled, visible or read-only. Pressing F1 in the shelf box fills ShelfArray
 * and swaps in cmb_Shelf, whose selection totals the chosen entry's lot quantities. Each field's
 * F4 and F5 share the canPrint and printContent state for print cancel and reprint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Define;
using Tool;


namespace PDAVII
{
	/// <summary>
	/// Frm_Nyuuko の概要の説明です。
	/// </summary>
	public class Frm_Nyuuko : PDAVII.BaseForm
	{
		/// <summary>
		/// Holds cMixLotData entries filled by SetMixLot on F1 in txt_Shelf; cmb_Shelf is rebuilt
		/// from it in the same order, so a combo SelectedIndex maps straight to an item here.
		/// </summary>
		private ObjArray ShelfArray;
	
		public Frm_Nyuuko()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponentEx();	//この呼び出しは Windows フォーム デザイナで必要です。
			// Must exist before any F1 in txt_Shelf, because SetMixLot is given this instance to
			// fill rather than returning a new one.
			ShelfArray=new ObjArray();

			
			// Lot entry uses txt_Lot instead of comboBox2, so the box is shown and made editable
			// here; LoadIn can set it back to read-only from the lotNo system parameter.
			this.comboBox2.Visible=false;

			this.txt_Lot.Visible=true;
			this.txt_Lot.ReadOnly=false;
			this.txt_period.ReadOnly=false;
		}
		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponentEx()
		{
			// Every subscription uses +=, so the constructor must call this only once, or each
			// event would run its handler more than once.
			this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
			this.comboBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox3_KeyDown);
			this.btn_Sel.Click += new System.EventHandler(this.btn_Sel_Click);
			this.txt_Shelf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Shelf_KeyDown);
			this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
			this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);
			this.btn_Skip.Click += new System.EventHandler(this.btn_Skip_Click);
			this.txt_ItemNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ItemNo_KeyDown);
			this.txt_OrderNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_OrderNo_KeyDown);
			this.panel2.BackColor=Color.FromArgb(255,255,128);

			this.panel1.BackColor=Color.FromArgb(255,255,128);
			this.panel5.BackColor=Color.FromArgb(255,255,128);

			this.txt_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Lot_KeyDown);
			this.txt_period.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_period_KeyDown);
			this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
			this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
			this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
			this.btn_Urgent.Click += new System.EventHandler(this.btn_Urgent_Click);
			this.btn_End.Click += new System.EventHandler(this.btn_End_Click);
			this.btn_Former.Click += new System.EventHandler(this.btn_Former_Click);
			this.btn_Latter.Click += new System.EventHandler(this.btn_Latter_Click);
			this.btn_MendMix.Click += new System.EventHandler(this.btn_MendMix_Click);
			this.txt_Check.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Check_KeyDown);
			this.txt_LotCheck.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LotCheck_KeyDown);
			this.cmb_Shelf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_Shelf_KeyDown);
			this.cmb_Shelf.SelectedIndexChanged += new System.EventHandler(this.cmb_Shelf_SelectedIndexChanged);
			
			// The title set here is only a default; LoadIn overwrites label16 with one of three
			// titles.
			this.BackColor=Color.FromArgb(255,255,128);
			this.label16.Text="予約入庫";
			
		}
		#endregion

		//画面初始化
		//是否进行检验
		public void LoadIn(bool isCheck)
		{
			// The title is picked with isCheck tested before urgentConfirm, so the inspection
			// title takes priority; for example isCheck=false with urgentConfirm=true gives 緊急入庫.
			this.isCheck=isCheck;
			
			//画面タイトル
			if(isCheck)
			{
				label16.Text="入庫検品";
			}
			else
			{
				if(!urgentConfirm)
				{
					label16.Text="予約入庫";
				}
				else
				{
					label16.Text="緊急入庫";
				}
			}



			//第２、３ロット検品を可能にする
			//lotNo:ロット番号使用がT、それ以外は：F
			if(Class_Frm.dataLayer.systemParam[0].lotNo=="0")
			{
				// Making txt_Lot read-only also takes it out of focus navigation, since every
				// Up/Enter route in this form checks txt_Lot.ReadOnly before focusing it.
				this.comboBox2.Enabled=false;
				this.txt_Lot.ReadOnly=true;
			}

			// SelectedIndex is set only when SetComboBox reports more than zero items, because
			// setting index 0 on an empty ComboBox throws ArgumentOutOfRangeException.
			if(Class_Frm.dataLayer.SetComboBox(comboBox1,0,0)>0)
			{
				comboBox1.SelectedIndex=0;
			}

			//品番バーコード選別
			GetBarcodePre(1);
			//名称変更
			ChangeName(1);

			Class_Frm.FFreeLocal.ChangeName();
		}

		
		//棚番照会ボタン
		private void btn_Sel_Click(object sender, System.EventArgs e)
		{
			// Passes the same screen value 1 that this form gives to its other inherited helpers.
			DoSelectWare("12","11",1);
		}

		//確認ボタン
		private void btn_Confirm_Click(object sender, System.EventArgs e)
		{
			int result;

			//入庫1:予約入庫 2:緊急入庫 3:予約入庫検品 4:緊急入庫検品
			result=Confirm(cConst.Pstockin_data,cConst.emPstockin_data,0,false);

			//余約入庫は次ＫＢを行う
			if(result>0&&!urgentConfirm)
			{ 
				// Moves on to the next item only after a successful Confirm (result > 0) outside
				// urgent mode; an urgent confirm leaves the current entry on screen.
				GetNext(cConst.Pstock_in,1);
			}
		}

		//次ＫＢボタン
		private void btn_Next_Click(object sender, System.EventArgs e)
		{
			//クリックイベント
			DoBtnNextClick(1);
		}

		//中断ボタン
		private void btn_Stop_Click(object sender, System.EventArgs e)
		{
			GetStop("1");
		}

		//終了ボタン
		private void btn_End_Click(object sender, System.EventArgs e)
		{
			//印刷を中断する
			canPrint=false;
			//メニューを立ち上げる
			Class_Frm.FMenu.Show();
			// The instance is hidden, not closed, so its fields and ShelfArray survive until it is
			// shown again; clearing canPrint first means a later F4 sends no cancel for the old
			// printContent.
			Class_Frm.FNyuuko.Hide();
		}

		//緊急ボタン
		private void btn_Urgent_Click(object sender, System.EventArgs e)
		{
			//クリックイベント
			DoUrgentPress(1);
		}

		//OrderNo(EnterあるいはDownKey)
		private void txt_OrderNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key codes are passed on as their enum names, matching the string comparisons used
			// throughout this form.
			DoOrderNo(cConst.Pstock_inB,1,e.KeyCode.ToString());
		}

		//製品番号(EnterあるいはDownKey)
		private void txt_ItemNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DoItemNo("11",1,e.KeyCode.ToString());
		}
		//comboBox3
		private void comboBox3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DoComBoItemNo("11",1,e.KeyCode.ToString());
		}

		//ComboBox1
		private void comboBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			// Comparing against Keys.Return.ToString() makes both sides come from the same
			// ToString call, so the match holds whichever name the enum reports for that value;
			// LShiftKey is treated like Enter here.
			if((e.KeyCode.ToString()==Keys.Return.ToString())||(e.KeyCode.ToString()=="LShiftKey"))
			{
				this.txt_ItemNo.Focus();
				this.txt_ItemNo.SelectAll();
			}
			if (e.KeyCode.ToString()=="F5")
			{
				//F5	: 印刷
				Class_Frm.dataLayer.rePrint();
			}

			if (e.KeyCode.ToString()=="F4")
			{
				//F4    : 印刷キャンセル
				//			中止した場合は、キャンセル
				if (canPrint==true)
				{
					// The cancel is sent only while canPrint is true, and canPrint is cleared
					// either way, so a second F4 sends nothing until canPrint is set again.
					Class_Frm.dataLayer.SendPrintFile(printContent,false,isCheck);
				}
				canPrint=false;
				comboBox1.Focus();
			}

			
			
		}

		//CmbShelf(あるいはDownKey)
		private void cmb_Shelf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F1 reverses the swap made by F1 in txt_Shelf, returning to free text entry of the
			// shelf.
			if (e.KeyCode.ToString()=="F1")
			{
				//F1	: 混載登録
				this.cmb_Shelf.Visible=false;
				this.txt_Shelf.Visible=true;
			}

			if (e.KeyCode.ToString()=="F5")
			{
				//F5	: 印刷
				Class_Frm.dataLayer.rePrint();
			}

			if (e.KeyCode.ToString()=="F4")
			{
				//F4    : 印刷キャンセル
				//			中止した場合は、キャンセル
				if (canPrint==true)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent,false,isCheck);
				}
				canPrint=false;
				cmb_Shelf.Focus();
			}
			// LShiftKey hands the combo itself to ReadInWrongPlace, as the case and count boxes do
			// with their own controls.
			if (e.KeyCode.ToString()=="LShiftKey")
			{
				//Down Key	: 作業途中画面
				Class_Frm.dataLayer.ReadInWrongPlace(this.cmb_Shelf);
			}

			if(e.KeyCode.ToString()=="Up" && this.txt_Lot.ReadOnly==false)
			{
				this.txt_Lot.Focus();
				this.txt_Lot.SelectAll();
			}

			if ((e.KeyCode.ToString()==Keys.Return.ToString())||(e.KeyCode.ToString()=="Down"))
			{
				if(this.txt_period.ReadOnly==false)
				{
					txt_period.Focus();
					txt_period.SelectAll();
				}

			}
		}

		//ShelfNo(あるいはDownKey)
		private void txt_Shelf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The mix lookup runs only when txt_Shelf is editable; every other key falls through
			// to the print keys and then to the shared Up/Enter moves below.
			if (e.KeyCode.ToString()=="F1" && this.txt_Shelf.ReadOnly==false)
			{
				Define.cStruct cs = new Define.cStruct();
				if(urgentConfirm)
				{
					// In urgent mode the query fields are taken shifted from cf: part_code from
					// self_no, part_no from part_code, and self_no from Lot1; in normal mode they
					// map by the same name.
					cs.part_code=cf.self_no;
					cs.part_no=cf.part_code;
					cs.self_no=cf.Lot1;
				}
				else
				{
					cs.part_code=cf.part_code;
					cs.part_no=cf.part_no;
					cs.self_no=cf.self_no;
				}
				if(Class_Frm.dataLayer.SetMixLot(cConst.PLotDetail,this.ShelfArray,cs)>0)
				{
					this.cmb_Shelf.Visible=true;
					this.txt_Shelf.Visible=false;

					SetComboBoxWareLot(this.ShelfArray,this.cmb_Shelf);
					// With Items just cleared, SelectedIndex goes from -1 to 0, which fires
					// cmb_Shelf_SelectedIndexChanged, so the total is shown and focus moves on to
					// the case or count box.
					cmb_Shelf.SelectedIndex=0;
				}
			}
			else
			{
				//F5	: 印刷
				if (e.KeyCode.ToString()=="F5")
				{
					Class_Frm.dataLayer.rePrint();
				}

				//F4    : 印刷キャンセル
				//			中止した場合は、キャンセル
				if (e.KeyCode.ToString()=="F4")
				{

					if (canPrint==true)
					{
						Class_Frm.dataLayer.SendPrintFile(printContent,false,isCheck);
					}
					canPrint=false;
					txt_Shelf.SelectAll();
					txt_Shelf.Focus();
				}
			}
			// Unlike the case and count handlers, there are no early returns here, so these moves
			// are checked after any F1/F4/F5 handling on the same key.
			if(e.KeyCode.ToString()=="Up" && this.txt_Lot.ReadOnly==false)
			{
				this.txt_Lot.Focus();
				this.txt_Lot.SelectAll();
			}
			if ((e.KeyCode.ToString()==Keys.Return.ToString())||(e.KeyCode.ToString()=="Down"))
			{
				if(this.txt_period.ReadOnly==false)
				{
					txt_period.Focus();
					txt_period.SelectAll();
				}

			}

		}
	
		//Caseボックス(Rightあるいはいは、Enter)
		private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			//Down Key	: 作業途中画面
			if (e.KeyCode.ToString()=="LShiftKey")
			{
				// Each special key returns at once, so a single keypress triggers only one action.
				Class_Frm.dataLayer.ReadInWrongPlace(txt_Case);
				return;
			}

			//F5	: 印刷
			if (e.KeyCode.ToString()=="F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			
			//F4    : 印刷キャンセル
			//			中止した場合は、キャンセル
			if (e.KeyCode.ToString()=="F4")
			{
				
				if (canPrint==true)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent,false,isCheck);
				}
				canPrint=false;
				this.txt_Case.SelectAll();
				this.txt_Case.Focus();
				return;
			}

			//右への移動
			if(e.KeyCode.ToString()=="Right" && this.txt_ConNum.Enabled==true)
			{
				this.txt_ConNum.Focus();
				this.txt_ConNum.SelectAll();
				return;
			}

			if(e.KeyCode.ToString()=="Up" && this.txt_period.ReadOnly==false)
			{
				this.txt_period.Focus();
				this.txt_period.SelectAll();
				return;
			}
			//Enterでボックス更新
			if (e.KeyCode.ToString()==Keys.Return.ToString())
			{
				// Enter tries the fields in this order: count, lot, shelf text (if editable and
				// visible), shelf combo, period; for example, with count disabled, lot read-only
				// and txt_Shelf swapped out by F1, focus lands on cmb_Shelf.
				if(this.txt_ConNum.Enabled==true)
				{
					this.txt_ConNum.Focus();
					this.txt_ConNum.SelectAll();
				}
				else if(this.txt_Lot.ReadOnly==false)
				{
					this.txt_Lot.Focus();
					this.txt_Lot.SelectAll();
				}
				else if(this.txt_Shelf.ReadOnly==false && this.txt_Shelf.Visible==true)
				{
					this.txt_Shelf.Focus();
					this.txt_Shelf.SelectAll();
				}
				else if (this.cmb_Shelf.Visible==true)
				{
					this.cmb_Shelf.Focus();
				}
				else if(this.txt_period.ReadOnly==false)
				{
					this.txt_period.Focus();
					this.txt_period.SelectAll();
				}
			}

		}
	
		//Conボックス(Leftあるいはいは、Enter)
		private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{


			//Down Key	: 作業途中画面
			if (e.KeyCode.ToString()=="LShiftKey")
			{
				Class_Frm.dataLayer.ReadInWrongPlace(txt_ConNum);
				return;
			}

			//F5	: 印刷
			if (e.KeyCode.ToString()=="F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			
			//F4    : 印刷キャンセル
			//			中止した場合は、キャンセル
			if (e.KeyCode.ToString()=="F4")
			{
				
				if (canPrint==true)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent,false,isCheck);
				}
				canPrint=false;
				this.txt_ConNum.SelectAll();
				this.txt_ConNum.Focus();
				return;
			}

			//左への移動
			if(e.KeyCode.ToString()=="Left" && this.txt_Case.Enabled==true)
			{
				this.txt_Case.Focus();
				this.txt_Case.SelectAll();
				return;
			}

			// Up from the count box checks only that txt_Shelf is editable, not that it is
			// visible.
			if(e.KeyCode.ToString()=="Up" && this.txt_Shelf.ReadOnly==false)
			{
				this.txt_Shelf.Focus();
				this.txt_Shelf.SelectAll();
				return;
			}
			//Enterでボックス更新
			if (e.KeyCode.ToString()==Keys.Return.ToString())
			{
				// Enter from the count box uses the same order as from the case box, minus the
				// count step; if none of the fields qualifies, focus stays put.
				if(this.txt_Lot.ReadOnly==false)
				{
					this.txt_Lot.Focus();
					this.txt_Lot.SelectAll();
				}
				else if(this.txt_Shelf.ReadOnly==false && this.txt_Shelf.Visible==true)
				{
					this.txt_Shelf.Focus();
					this.txt_Shelf.SelectAll();
				}
				else if (this.cmb_Shelf.Visible==true)
				{
					this.cmb_Shelf.Focus();
				}
				else if(this.txt_period.ReadOnly==false)
				{
					this.txt_period.Focus();
					this.txt_period.SelectAll();
				}
			}
			

		}

		//Lotボックス(Enter)
		private void txt_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//F5	: 印刷
			if (e.KeyCode.ToString()=="F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			
			//F4    : 印刷キャンセル
			//			中止した場合は、キャンセル
			if (e.KeyCode.ToString()=="F4")
			{
				
				if (canPrint==true)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent,false,isCheck);
				}
				canPrint=false;
				this.txt_Lot.SelectAll();
				this.txt_Lot.Focus();
				return;
			}

			if(e.KeyCode.ToString()=="Up" && this.txt_Shelf.ReadOnly==false)
			{
				this.txt_Shelf.Focus();
				this.txt_Shelf.SelectAll();
			}

			if ((e.KeyCode.ToString()==Keys.Return.ToString()) || (e.KeyCode.ToString()=="Down"))
			{
				// Enter or Down from lot goes to shelf text, then shelf combo, then period, and
				// only if all three are skipped does it drop to the case or count box.
				if(this.txt_Shelf.ReadOnly==false && this.txt_Shelf.Visible==true)//非必须输入或混包时
				{
					this.txt_Shelf.Focus();
					this.txt_Shelf.SelectAll();
					return;
				}
				
				if(this.cmb_Shelf.Visible==true)
				{
					this.cmb_Shelf.Focus();
					return;
				}

				if(this.txt_period.ReadOnly==false)
				{
					this.txt_period.Focus();
					this.txt_period.SelectAll();
					return;
				}

				if(this.txt_Case.Enabled)//箱数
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

		//Periodボックス(Enter)
		private void txt_period_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//F5	: 印刷
			if (e.KeyCode.ToString()=="F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			
			//F4    : 印刷キャンセル
			//			中止した場合は、キャンセル
			if (e.KeyCode.ToString()=="F4")
			{
				
				if (canPrint==true)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent,false,isCheck);
				}
				canPrint=false;
				this.txt_period.SelectAll();
				this.txt_period.Focus();
				return;
			}
			// Up from the period box walks back through shelf text, shelf combo, then lot, taking
			// the first that qualifies.
			if (e.KeyCode.ToString()=="Up")
			{
				if(this.txt_Shelf.ReadOnly==false && this.txt_Shelf.Visible==true)
				{
					this.txt_Shelf.Focus();
					this.txt_Shelf.SelectAll();
				}
				else if(this.cmb_Shelf.Visible==true)
				{
					this.cmb_Shelf.Focus();
				}
				else if(this.txt_Lot.ReadOnly==false)
				{
					this.txt_Lot.Focus();
					this.txt_Lot.SelectAll();
				}
			}

			//Enterでボックス更新
			if (e.KeyCode.ToString()==Keys.Return.ToString() || e.KeyCode.ToString()=="Down")
			{
				// The case box takes priority; the count box receives focus only when case entry
				// is disabled.
				if (this.txt_Case.Enabled)//箱数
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

		//前パネルボタン
		private void btn_Former_Click(object sender, System.EventArgs e)
		{
			//クリック
			DoViewButtonFnV(1,"0");
		}

		//後パネルボタン
		private void btn_Latter_Click(object sender, System.EventArgs e)
		{
			//クリック
			DoViewButtonFnV(1,"1");
		}

		//バーコードスキップボタン
		private void btn_Skip_Click(object sender, System.EventArgs e)
		{
			//バーコードチェック画面を非表示にする
			InvisibleCheck(false);
		}

		//チェックモード
		private void txt_Check_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool isAll;

			// Only a checkPro value of "2" turns on isAll for the item barcode check; any other
			// value, including an empty one, gives false.
			if(Class_Frm.dataLayer.systemParam[0].checkPro=="2")
			{
				isAll=true;
			}
			else
			{
				isAll=false;
			}

			CheckBarcode(e.KeyCode.ToString(),txt_Check,txt_ItemNo,isAll,false);
		}

		//チェックモード
		private void txt_LotCheck_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The lot check pairs the lot scan box with txt_Lot, using false for isAll and true
			// for the last flag, the reverse of the item check's last flag.
			CheckBarcode(e.KeyCode.ToString(),txt_LotCheck,txt_Lot,false,true);
		}

		//補充混載ボタン
		private void btn_MendMix_Click(object sender, System.EventArgs e)
		{	
			Class_Frm.FFreeLocal.Show();
			panel1.Enabled=false;
			panel2.Enabled=false;
			panel3.Enabled = false;

			// SetDefaultNumber is called after Show, with the current urgent flag and cf, while
			// this form's three panels are disabled.
			Class_Frm.FFreeLocal.SetDefaultNumber(1,urgentConfirm,cf);
		}

		//Shelf选择
		private void cmb_Shelf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A SelectedIndex of -1 (after Items.Clear or with nothing chosen) skips the total,
			// since getItem needs a valid position.
			if(cmb_Shelf.SelectedIndex>=0)
			{
				double sum=0;
				cMixLotData clot=new cMixLotData();
				clot=(cMixLotData)this.ShelfArray.getItem(cmb_Shelf.SelectedIndex);
				ObjArray oa=clot.LotArray;

				for(int i=0;i<oa.Length;i++)
				{
					cLotDetailData cldd=new cLotDetailData();
					cldd=(cLotDetailData)clot.LotArray.getItem(i);
					// Each itemNum is a scaled integer divided by 10^point; for example, with
					// point=2 and items 150 and 25, sum = 1.50 + 0.25 = 1.75.
					sum=sum+cldd.itemNum/Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point);
				}

				// "F" plus point fixes the decimal places to match the scale, so the 1.75 above is
				// shown as "1.75", and point=0 gives a whole number.
				txt_sum.Text=sum.ToString("F"+Class_Frm.dataLayer.systemParam[0].point.ToString());
				
				if(txt_Case.Enabled==true)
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

		//Setting ware and lot
		private void SetComboBoxWareLot(ObjArray WareArray, ComboBox wareCMB)
		{
			// Clearing first keeps the combo indices identical to the positions in WareArray,
			// which cmb_Shelf_SelectedIndexChanged relies on.
			wareCMB.Items.Clear();

			if(WareArray.Length==0)
			{
				wareCMB.Enabled=false;
			}

			for(int i=0;i<WareArray.Length;i++)
			{
				cMixLotData cs=new cMixLotData();
				cs=(cMixLotData)WareArray.getItem(i);

				// Only wareNo is shown for each entry; its lot details stay in the array and are
				// read back by index.
				wareCMB.Items.Add(cs.wareNo);
			}

		}
	}
}
