/*
 * Drives a handheld stock-in screen where one instruction record is split across several entries,
 * each with its own lot, expiry, shelf and quantity. SetDefaultNumber must run first: it stores
 * the record in cf, clears the entry list FreeLocalItem and fills the fields, with a different
 * layout for urgent records. 継続 checks the inputs, adds or updates an entry, adds its quantity to
 * the running total in lbl_Sum and sends it through dataLayer.SendOrderData. ▲, ▼ and 削除 move
 * through and remove entries using the cursor ShowNo. 確認 sends the total through SendHisData,
 * fills FNyuuko.printContent with one print parameter per entry and returns to FNyuuko, as 中断 also
 * does.
 */
using System;
using System.Windows.Forms;
using System.Text;

using Define;
using HTdevProj;
using Tool;

namespace PDAVII
{
	/// <summary>
	/// Frm_FreeLocal の概要の説明です。
	/// </summary>
	public class Frm_FreeLocal : System.Windows.Forms.Form
	{
		#region プロパティ
		/// <summary>
		/// Header bar holding the instruction count, the current position lbl_done over the entry
		/// count lbl_all, and the running total lbl_Sum.
		/// </summary>
		private System.Windows.Forms.Panel panel10;
		protected System.Windows.Forms.Label lbl_seperate;
		protected System.Windows.Forms.Label lbl_done;
		protected System.Windows.Forms.Label lbl_all;
		/// <summary>
		/// Shows the instruction quantity for normal records and is left blank for urgent ones; 確認
		/// compares lbl_Sum against it.
		/// </summary>
		private System.Windows.Forms.Label lbl_SigSum;
		private System.Windows.Forms.Label label17;
		/// <summary>
		/// Running total of all entered quantities, kept as formatted text; 継続 and 削除 parse it,
		/// adjust it and write it back, so it is the only store of the total.
		/// </summary>
		private System.Windows.Forms.Label lbl_Sum;
		private System.Windows.Forms.Label label41;
		/// <summary>
		/// Entry panel; its back colour tells urgent records (gold) from normal ones (light
		/// yellow).
		/// </summary>
		private System.Windows.Forms.Panel pnl_Free;
		protected System.Windows.Forms.Label txt_sum;
		protected System.Windows.Forms.Label txt_caseNo;
		private System.Windows.Forms.Button btn_FreeDelete;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label label9;
		protected System.Windows.Forms.TextBox txt_period;
		protected System.Windows.Forms.Label label11;
		/// <summary>
		/// Drop-down list of mixed shelves; it stays hidden until F1 on txt_Shelf finds at least
		/// one, and it takes txt_Shelf's place on screen.
		/// </summary>
		protected System.Windows.Forms.ComboBox cmb_Shelf;
		protected System.Windows.Forms.Button btn_Latter;
		protected System.Windows.Forms.Button btn_Former;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox txt_ConNum;
		private System.Windows.Forms.TextBox txt_Case;
		private System.Windows.Forms.Label label36;
		/// <summary>
		/// Read-only two-character warehouse prefix; it is put in front of the shelf number when a
		/// record is sent.
		/// </summary>
		private System.Windows.Forms.TextBox txt_Ware;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox txt_Shelf;
		private System.Windows.Forms.TextBox txt_Lot;
		private System.Windows.Forms.Label lbl_InLotNo;
		private System.Windows.Forms.Button btn_FreeNext;
		private System.Windows.Forms.Button btn_FreeConfirm;
		protected System.Windows.Forms.Button btn_FreeCancel;
		private System.Windows.Forms.Label label42;
		#endregion

		#region フィールド
		/// <summary>
		/// Entries of type Define.cSaveFreeData in input order; ShowNo indexes into it.
		/// </summary>
		ObjArray FreeLocalItem;			//所要データを保存
		/// <summary>
		/// Mixed-shelf candidates of type Define.cMixLotData filled by dataLayer.SetMixLot; the
		/// combo box lists them in the same order, so SelectedIndex indexes this array directly.
		/// </summary>
		ObjArray MixWareArray;			//混在作業用データ
		/// <summary>
		/// Used 1-based: systemParam[2*(type-1)] gives the display precision and print flag, and
		/// type-1 is passed to the data layer.
		/// </summary>
		int type;						//セット文字列対応
		/// <summary>
		/// Index of the entry on screen; a value equal to FreeLocalItem.Length means the blank slot
		/// for a new entry.
		/// </summary>
		int ShowNo;						//表示対象
		/// <summary>
		/// Last indexNo given to a new entry; 削除 does not lower it, so numbers stay distinct until
		/// SetDefaultNumber resets it.
		/// </summary>
		int IndexNo;					//データ個数
		/// <summary>
		/// Quantity per case, in display units; 継続 multiplies the case count by it.
		/// </summary>
		double caseNum;					//入数
		/// <summary>
		/// Instruction record passed to SetDefaultNumber; for normal records several of its fields
		/// are overwritten before each send.
		/// </summary>
		Define.cStruct cf;
		/// <summary>
		/// Selects the urgent layout, in which cf's fields hold different data than in a normal
		/// record.
		/// </summary>
		bool isUrgent;						//緊急
        #endregion

		#region コンストラクタ
        public Frm_FreeLocal()
		{
			// Only creates the controls and empty arrays; cf, isUrgent and the field contents are
			// set by SetDefaultNumber, which has to be called before the form is used.
			InitializeComponent();
			
			//初期化
			FreeLocalItem=new ObjArray();
			MixWareArray=new ObjArray();
			type=0;
		}
		#endregion

		#region Disposeメソッド
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// No own resources are released here; the base form disposes the controls.
			base.Dispose( disposing );
		}
		#endregion

        #region デザイナにより生成されたコード
		#region コンポーネント デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel10 = new System.Windows.Forms.Panel();
			this.lbl_seperate = new System.Windows.Forms.Label();
			this.lbl_done = new System.Windows.Forms.Label();
			this.lbl_all = new System.Windows.Forms.Label();
			this.lbl_SigSum = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.lbl_Sum = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.pnl_Free = new System.Windows.Forms.Panel();
			this.txt_period = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txt_sum = new System.Windows.Forms.Label();
			this.txt_caseNo = new System.Windows.Forms.Label();
			this.btn_FreeDelete = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.cmb_Shelf = new System.Windows.Forms.ComboBox();
			this.btn_Latter = new System.Windows.Forms.Button();
			this.btn_Former = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.txt_ConNum = new System.Windows.Forms.TextBox();
			this.txt_Case = new System.Windows.Forms.TextBox();
			this.label36 = new System.Windows.Forms.Label();
			this.txt_Ware = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.txt_Shelf = new System.Windows.Forms.TextBox();
			this.txt_Lot = new System.Windows.Forms.TextBox();
			this.lbl_InLotNo = new System.Windows.Forms.Label();
			this.btn_FreeNext = new System.Windows.Forms.Button();
			this.btn_FreeConfirm = new System.Windows.Forms.Button();
			this.btn_FreeCancel = new System.Windows.Forms.Button();
			// 
			// panel10
			// 
			this.panel10.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel10.Controls.Add(this.lbl_seperate);
			this.panel10.Controls.Add(this.lbl_done);
			this.panel10.Controls.Add(this.lbl_all);
			this.panel10.Controls.Add(this.lbl_SigSum);
			this.panel10.Controls.Add(this.label17);
			this.panel10.Controls.Add(this.lbl_Sum);
			this.panel10.Controls.Add(this.label41);
			this.panel10.Controls.Add(this.label42);
			this.panel10.Size = new System.Drawing.Size(240, 24);
			// 
			// lbl_seperate
			// 
			this.lbl_seperate.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_seperate.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_seperate.Location = new System.Drawing.Point(121, 4);
			this.lbl_seperate.Size = new System.Drawing.Size(9, 16);
			this.lbl_seperate.Text = "/";
			// 
			// lbl_done
			// 
			this.lbl_done.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_done.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_done.Location = new System.Drawing.Point(98, 4);
			this.lbl_done.Size = new System.Drawing.Size(24, 16);
			this.lbl_done.Text = "33";
			this.lbl_done.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbl_all
			// 
			this.lbl_all.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_all.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_all.Location = new System.Drawing.Point(131, 4);
			this.lbl_all.Size = new System.Drawing.Size(28, 16);
			this.lbl_all.Text = "33";
			// 
			// lbl_SigSum
			// 
			this.lbl_SigSum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_SigSum.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_SigSum.Location = new System.Drawing.Point(54, 4);
			this.lbl_SigSum.Size = new System.Drawing.Size(42, 16);
			this.lbl_SigSum.Text = "8888";
			// 
			// label17
			// 
			this.label17.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.label17.ForeColor = System.Drawing.SystemColors.Window;
			this.label17.Location = new System.Drawing.Point(-1, 4);
			this.label17.Size = new System.Drawing.Size(61, 16);
			this.label17.Text = "指示数：";
			// 
			// lbl_Sum
			// 
			this.lbl_Sum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_Sum.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_Sum.Location = new System.Drawing.Point(199, 4);
			this.lbl_Sum.Size = new System.Drawing.Size(42, 16);
			this.lbl_Sum.Text = "8888";
			// 
			// label41
			// 
			this.label41.ForeColor = System.Drawing.SystemColors.Window;
			this.label41.Location = new System.Drawing.Point(240, 4);
			this.label41.Size = new System.Drawing.Size(160, 16);
			// 
			// label42
			// 
			this.label42.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.label42.ForeColor = System.Drawing.SystemColors.Window;
			this.label42.Location = new System.Drawing.Point(158, 4);
			this.label42.Size = new System.Drawing.Size(44, 16);
			this.label42.Text = "合計：";
			// 
			// pnl_Free
			// 
			this.pnl_Free.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.pnl_Free.Controls.Add(this.txt_period);
			this.pnl_Free.Controls.Add(this.label11);
			this.pnl_Free.Controls.Add(this.txt_sum);
			this.pnl_Free.Controls.Add(this.txt_caseNo);
			this.pnl_Free.Controls.Add(this.btn_FreeDelete);
			this.pnl_Free.Controls.Add(this.label7);
			this.pnl_Free.Controls.Add(this.label9);
			this.pnl_Free.Controls.Add(this.cmb_Shelf);
			this.pnl_Free.Controls.Add(this.btn_Latter);
			this.pnl_Free.Controls.Add(this.btn_Former);
			this.pnl_Free.Controls.Add(this.label4);
			this.pnl_Free.Controls.Add(this.label35);
			this.pnl_Free.Controls.Add(this.txt_ConNum);
			this.pnl_Free.Controls.Add(this.txt_Case);
			this.pnl_Free.Controls.Add(this.label36);
			this.pnl_Free.Controls.Add(this.txt_Ware);
			this.pnl_Free.Controls.Add(this.label20);
			this.pnl_Free.Controls.Add(this.txt_Shelf);
			this.pnl_Free.Controls.Add(this.txt_Lot);
			this.pnl_Free.Controls.Add(this.lbl_InLotNo);
			this.pnl_Free.Location = new System.Drawing.Point(0, 24);
			this.pnl_Free.Size = new System.Drawing.Size(240, 296);
			// 
			// txt_period
			// 
			this.txt_period.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_period.Location = new System.Drawing.Point(77, 53);
			this.txt_period.MaxLength = 16;
			this.txt_period.Size = new System.Drawing.Size(96, 22);
			this.txt_period.Text = "2888/88/88";
			this.txt_period.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_period_KeyDown);
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
			this.label11.Location = new System.Drawing.Point(6, 61);
			this.label11.Size = new System.Drawing.Size(60, 16);
			this.label11.Text = "消費期限";
			// 
			// txt_sum
			// 
			this.txt_sum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_sum.Location = new System.Drawing.Point(156, 78);
			this.txt_sum.Size = new System.Drawing.Size(64, 16);
			this.txt_sum.Text = "label11";
			// 
			// txt_caseNo
			// 
			this.txt_caseNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_caseNo.Location = new System.Drawing.Point(52, 78);
			this.txt_caseNo.Size = new System.Drawing.Size(51, 16);
			this.txt_caseNo.Text = "label11";
			// 
			// btn_FreeDelete
			// 
			this.btn_FreeDelete.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_FreeDelete.Location = new System.Drawing.Point(130, 124);
			this.btn_FreeDelete.Size = new System.Drawing.Size(40, 40);
			this.btn_FreeDelete.Text = "削除";
			this.btn_FreeDelete.Click += new System.EventHandler(this.btn_FreeDelete_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(6, 102);
			this.label7.Size = new System.Drawing.Size(45, 16);
			this.label7.Text = "実績数";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
			this.label9.Location = new System.Drawing.Point(111, 80);
			this.label9.Size = new System.Drawing.Size(45, 16);
			this.label9.Text = "在庫数";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmb_Shelf
			// 
			this.cmb_Shelf.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.cmb_Shelf.Location = new System.Drawing.Point(78, 28);
			this.cmb_Shelf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Shelf.Size = new System.Drawing.Size(95, 23);
			this.cmb_Shelf.Visible = false;
			this.cmb_Shelf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_Shelf_KeyDown);
			this.cmb_Shelf.SelectedIndexChanged += new System.EventHandler(this.cmb_Shelf_SelectedIndexChanged);
			// 
			// btn_Latter
			// 
			this.btn_Latter.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btn_Latter.Location = new System.Drawing.Point(191, 33);
			this.btn_Latter.Size = new System.Drawing.Size(32, 24);
			this.btn_Latter.Text = "▼";
			this.btn_Latter.Click += new System.EventHandler(this.btn_Latter_Click);
			// 
			// btn_Former
			// 
			this.btn_Former.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btn_Former.Location = new System.Drawing.Point(191, 7);
			this.btn_Former.Size = new System.Drawing.Size(32, 24);
			this.btn_Former.Text = "▲";
			this.btn_Former.Click += new System.EventHandler(this.btn_Former_Click);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
			this.label4.Location = new System.Drawing.Point(6, 80);
			this.label4.Size = new System.Drawing.Size(34, 16);
			this.label4.Text = "入数";
			// 
			// label35
			// 
			this.label35.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
			this.label35.Location = new System.Drawing.Point(220, 105);
			this.label35.Size = new System.Drawing.Size(20, 16);
			this.label35.Text = "g";
			// 
			// txt_ConNum
			// 
			this.txt_ConNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_ConNum.Location = new System.Drawing.Point(158, 97);
			this.txt_ConNum.MaxLength = 6;
			this.txt_ConNum.Size = new System.Drawing.Size(60, 23);
			this.txt_ConNum.Text = "";
			this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
			// 
			// txt_Case
			// 
			this.txt_Case.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_Case.Location = new System.Drawing.Point(51, 97);
			this.txt_Case.MaxLength = 6;
			this.txt_Case.Size = new System.Drawing.Size(60, 23);
			this.txt_Case.Text = "";
			this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(114, 102);
			this.label36.Size = new System.Drawing.Size(40, 16);
			this.label36.Text = "ケース";
			// 
			// txt_Ware
			// 
			this.txt_Ware.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Ware.Location = new System.Drawing.Point(51, 28);
			this.txt_Ware.ReadOnly = true;
			this.txt_Ware.Size = new System.Drawing.Size(24, 22);
			this.txt_Ware.Text = "";
			// 
			// label20
			// 
			this.label20.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
			this.label20.Location = new System.Drawing.Point(6, 33);
			this.label20.Size = new System.Drawing.Size(34, 16);
			this.label20.Text = "棚番";
			// 
			// txt_Shelf
			// 
			this.txt_Shelf.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Shelf.Location = new System.Drawing.Point(78, 28);
			this.txt_Shelf.MaxLength = 10;
			this.txt_Shelf.Size = new System.Drawing.Size(95, 22);
			this.txt_Shelf.Text = "8888888888";
			this.txt_Shelf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Shelf_KeyDown);
			// 
			// txt_Lot
			// 
			this.txt_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Lot.Location = new System.Drawing.Point(77, 4);
			this.txt_Lot.MaxLength = 16;
			this.txt_Lot.Size = new System.Drawing.Size(96, 22);
			this.txt_Lot.Text = "";
			this.txt_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Lot_KeyDown);
			// 
			// lbl_InLotNo
			// 
			this.lbl_InLotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F);
			this.lbl_InLotNo.Location = new System.Drawing.Point(6, 8);
			this.lbl_InLotNo.Size = new System.Drawing.Size(56, 16);
			this.lbl_InLotNo.Text = "ロットNo";
			// 
			// btn_FreeNext
			// 
			this.btn_FreeNext.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_FreeNext.Location = new System.Drawing.Point(69, 148);
			this.btn_FreeNext.Size = new System.Drawing.Size(40, 40);
			this.btn_FreeNext.Text = "継続";
			this.btn_FreeNext.Click += new System.EventHandler(this.btn_FreeNext_Click);
			// 
			// btn_FreeConfirm
			// 
			this.btn_FreeConfirm.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_FreeConfirm.Location = new System.Drawing.Point(8, 148);
			this.btn_FreeConfirm.Size = new System.Drawing.Size(40, 40);
			this.btn_FreeConfirm.Text = "確認";
			this.btn_FreeConfirm.Click += new System.EventHandler(this.btn_FreeConfirm_Click);
			// 
			// btn_FreeCancel
			// 
			this.btn_FreeCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_FreeCancel.Location = new System.Drawing.Point(191, 148);
			this.btn_FreeCancel.Size = new System.Drawing.Size(40, 40);
			this.btn_FreeCancel.Text = "中断";
			this.btn_FreeCancel.Click += new System.EventHandler(this.btn_FreeCancel_Click);
			// 
			// Frm_FreeLocal
			// 
			this.ClientSize = new System.Drawing.Size(240, 190);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 124);
			this.MaximizeBox = false;
			this.Text = "IT-MATEXII";
			this.Controls.Add(this.btn_FreeNext);
			this.Controls.Add(this.btn_FreeConfirm);
			this.Controls.Add(this.btn_FreeCancel);
			this.Controls.Add(this.pnl_Free);
			this.Controls.Add(this.panel10);

		}
		#endregion
		#endregion

		#region 関数
		/// <summary>
		/// フォーム上のラベ名を変更する
		/// </summary>
        public void ChangeName()
        {
            //ロット番号
            Class_Frm.dataLayer.ChangeName(lbl_InLotNo, 8);
        }

		/// <summary>
		/// 指定の数字で初期化
		/// 日付:2007.02.25
		/// </summary>
		/// <param name="type">データ番号</param>
		/// <param name="isUrgent">指定</param>
		/// <param name="cf">指示データ</param>
		/// <returns>なし</returns>
		internal void SetDefaultNumber(int type,bool isUrgent, Define.cStruct cf)
		{
            double num;
            

            // Taken once here, and used as the base date when the expiry is given as a number of
            // days.
            DateTime nowTime = Common.GetSystemTime();//コントロールパネル上の時間設定を取得する

			// Saved in fields because every later handler builds its records from these three
			// values.
			this.cf=cf;
			this.type=type;
			this.isUrgent=isUrgent;
			// The total restarts at zero because the entry list is cleared just below.
			lbl_Sum.Text="0";

			//常用引数の初期化
			FreeLocalItem.clearAll();

			//棚番の初期化
			txt_Shelf.Visible=true;
			cmb_Shelf.Visible=false;
			// Nothing can be confirmed or deleted until at least one entry has been sent by 継続.
			btn_FreeConfirm.Enabled=false;
			btn_FreeDelete.Enabled=false;

			//緊急のデータの場合
			if(isUrgent==true)
			{
				string unit1="";
				string unit2="";
				// In urgent records the two unit codes sit in data_no at characters 4–7 and 8–11;
				// normal records keep them in unit_weight instead.
				unit1=Common.SubString(cf.data_no,4,4);
				unit2=Common.SubString(cf.data_no,8,4);
				label36.Text=Class_Frm.dataLayer.GetUnitName(unit1);
				label35.Text=Class_Frm.dataLayer.GetUnitName(unit2);
				pnl_Free.BackColor=System.Drawing.Color.Gold;
				lbl_SigSum.Text="";
				// Quantities arrive as scaled integers: with systemParam[0].point = 3, "12500"
				// becomes 12.5, which is then shown with the precision set for this type.
				num=Common.StringConvInt(cf.unit_weight.Trim())/Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point);
				txt_sum.Text=num.ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
				// part_rs holds the per-case quantity in both layouts.
				num=Common.StringConvInt(cf.part_rs.Trim())/Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point);//入数
				caseNum=num;
				// For urgent records the warehouse code and shelf are taken from Lot1; the first
				// two characters are the warehouse code.
				txt_Ware.Text=Common.SubString(cf.Lot1, 0, 2).Trim();

				// Urgent records have no instruction quantity, so its caption is hidden.
				this.label17.Visible=false;

			}
			else
			{
				string unit1=Common.SubString(cf.unit_weight,0,4);
				string unit2=Common.SubString(cf.unit_weight,4,4);
				label36.Text=Class_Frm.dataLayer.GetUnitName(unit1);
				label35.Text=Class_Frm.dataLayer.GetUnitName(unit2);
				pnl_Free.BackColor=System.Drawing.Color.FromArgb(255,255,128);
				// scale_no carries the instruction quantity and data_no the current stock quantity
				// in the normal layout.
				num=Common.StringConvInt(cf.scale_no.Trim())/Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point);				//指示数
				lbl_SigSum.Text=num.ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
				num=Common.StringConvInt(cf.data_no.Trim())/Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point);				//在庫数
				txt_sum.Text=num.ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
				num=Common.StringConvInt(cf.part_rs.Trim())/Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point);;					//入数
				caseNum=num;
				// Normal records keep warehouse code and shelf in self_no, with the same
				// two-character split as Lot1 in the urgent layout.
				txt_Ware.Text=Common.SubString(cf.self_no, 0, 2).Trim();

				this.label17.Visible=true;

			}

            //ケース数と入数の表示変更
			Class_Frm.dataLayer.SetCaseNum(txt_Ware.Text,type,txt_Case,txt_ConNum);

			//値の初期化
			txt_period.Text="";
			// The fields are cleared after SetCaseNum because that call changes which quantity
			// fields are enabled.
			txt_Lot.Text="";
			txt_ConNum.Text="";
			txt_Case.Text="";

			//入数が０、且つケースは読み取り専用の場合、１を予設する
			if((txt_ConNum.Enabled==false)&&(0==caseNum))
			{
				// With the loose-count field disabled, quantity comes only from cases; a per-case
				// quantity of 1 makes 3 cases count as 3 instead of 0.
				caseNum=1;
			}

			// Displays the per-case quantity after the fallback above, so the operator sees the
			// value that 継続 will use.
			txt_caseNo.Text=caseNum.ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());

			#region ロット番号入力可能の場合
			// A system setting of "0" means no lot number is entered, and the focus logic then
			// skips the lot field.
			if(Class_Frm.dataLayer.systemParam[0].lotNo=="0")
			{
				txt_Lot.ReadOnly=true;
			}
			else
			{
				txt_Lot.ReadOnly=false;
			}
			#endregion

			#region 消費期限入力の可否
			// A blank period on the record means no expiry is handled, so the field is locked and
			// left empty.
			if(cf.period.Trim()=="")
			{
				txt_period.ReadOnly=true;
			}
			else
			{
				txt_period.ReadOnly=false;
				int periodData=Common.StringConvInt(cf.period);

				// Values above 99999 are taken as a full date and copied as they are; smaller
				// values are a number of days from now, so "30" gives today plus 30 days as
				// yyyyMMdd.
				if(periodData>99999)
				{
					txt_period.Text=cf.period.Trim();
				}
				else
				{
					DateTime time=nowTime.AddDays(Common.StringConvInt(cf.period));
					txt_period.Text=time.ToString("yyyyMMdd");
				}

			}
			#endregion

			#region 棚番入力可否
			// A result of 0 from SearchHWFreeOrMix makes the shelf fixed: it is copied from the
			// record (characters 2–11) and locked; otherwise the operator types it.
			if(Class_Frm.dataLayer.SearchHWFreeOrMix(txt_Ware.Text,0)==0)
			{
				txt_Shelf.ReadOnly=true;

				if(isUrgent==true)
				{
					txt_Shelf.Text=Common.SubString(cf.Lot1,2,10).Trim();

				}
				else
				{
					txt_Shelf.Text=Common.SubString(cf.self_no,2,10).Trim();

				}


			}
			else
			{
				txt_Shelf.ReadOnly=false;
				txt_Shelf.Text="";
			}
			#endregion

			//値の初期化
			ShowNo=0;
			// The cursor starts on the blank slot of an empty list, so the position reads 0 of 0.
			IndexNo=0;

			//他のも初期化
			lbl_done.Text=ShowNo.ToString();
			lbl_all.Text=FreeLocalItem.Length.ToString();

			
			//カーソルの移動位置の設定
			if(txt_Lot.ReadOnly==false)
			{
				// Focus goes to the first editable field in screen order: lot, then shelf, then
				// expiry.
				txt_Lot.Focus();
				txt_Lot.SelectAll();
			}
			else if(txt_Shelf.ReadOnly==false)
			{
				txt_Shelf.Focus();
				txt_Shelf.SelectAll();
			}
			else
			{
				txt_period.Focus();
				txt_period.SelectAll();
			}	
	
		}

		#endregion

		#region イベント
		/// <summary>
		/// 入庫棚番[フリー・混在作業用]	
		/// 日付：2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void cmb_Shelf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F1 goes back from the mixed-shelf list to free typing; it does not return, but none
			// of the later key checks match F1.
			if(e.KeyCode.ToString()=="F1")
			{
				cmb_Shelf.Visible=false;
				txt_Shelf.Visible=true;
			}

			// Left Shift is passed to ReadInWrongPlace with this control, as in the quantity
			// fields.
			if(e.KeyCode.ToString()=="LShiftKey")
			{
				Class_Frm.dataLayer.ReadInWrongPlace(cmb_Shelf); 
				return;
			}

			//「F5」再印刷陣防より変更
			if(e.KeyCode.ToString()=="F5")
			{
				// F5 repeats the last print through the data layer.
				Class_Frm.dataLayer.rePrint(); 
				return;
			}

            //ラベル印刷
            if (e.KeyCode.ToString() == "F4")
            {
                // F4 prints the labels that 確認 prepared, and canPrint is cleared so that one
                // confirmation can print them once only.
                if (Class_Frm.FNyuuko.canPrint == true)
                {
                    Class_Frm.dataLayer.SendPrintFile(Class_Frm.FNyuuko.printContent, false, false);
                    Class_Frm.FNyuuko.canPrint = false;
                }
                txt_Shelf.SelectAll();
                txt_Shelf.Focus();
                return;
            }

            //次へ
            if (e.KeyCode.ToString() == "Up")
            {
                // Up moves back to the lot field when it can be edited; otherwise focus does not
                // move.
                if (txt_Lot.ReadOnly == false)
                {
                    txt_Lot.Focus();
                    txt_Lot.SelectAll();
                    return;
                }
            }
            else if (e.KeyCode.ToString() == "Down")
            {
                // Down skips to the expiry field.
                txt_period.Focus();
                txt_period.SelectAll();
                return;
            }
            else if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                // Enter moves to the case count if enabled, else to the loose count, as set by
                // SetCaseNum.
                if (txt_Case.Enabled == true)
                {
                    txt_Case.Focus();
                    txt_Case.SelectAll();
                }
                else if (txt_ConNum.Enabled == true)
                {
                    txt_ConNum.Focus();
                    txt_ConNum.SelectAll();
                }
            }
        }

		/// <summary>
		/// 消費期限
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void txt_period_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//「F5」再印刷陣防より変更
			if(e.KeyCode.ToString()=="F5")
			{
				// Same F5 reprint as the other fields.
				Class_Frm.dataLayer.rePrint(); 
				return;
			}

            //ラベル印刷
            if (e.KeyCode.ToString()=="F4")
            {
                // Same one-time F4 label print as the other fields, after which focus stays here.
                if (Class_Frm.FNyuuko.canPrint == true)
                {
                    Class_Frm.dataLayer.SendPrintFile(Class_Frm.FNyuuko.printContent, false, false);
                    Class_Frm.FNyuuko.canPrint = false;
                }
                txt_period.SelectAll();
                txt_period.Focus();
                return;
            }

            //次へ
            if (e.KeyCode.ToString() == "Up")
            {
                // Up goes to whichever shelf control is in use, else to the lot field; with none
                // editable the focus does not move.
                if ((txt_Shelf.ReadOnly == false) && (txt_Shelf.Visible == true))
                {
                    txt_Shelf.Focus();
                    txt_Shelf.SelectAll();
                    return;
                }
                else if (cmb_Shelf.Visible == true)
                {
                    cmb_Shelf.Focus();
                    return;
                }
                else if (txt_Lot.ReadOnly == false)
                {
                    txt_Lot.Focus();
                    txt_Lot.SelectAll();
                    return;
                }
            }
            else if (e.KeyCode.ToString() == "Down")
            {
                // Down leaves this field only when the shelf can be edited; with a fixed shelf the
                // key does nothing here.
                if (txt_Shelf.ReadOnly == false)
                {
                    if (txt_Case.Enabled == true)
                    {
                        txt_Case.Focus();
                        txt_Case.SelectAll();
                        return;
                    }
                    else if (txt_ConNum.Enabled == true)
                    {
                        txt_ConNum.Focus();
                        txt_ConNum.SelectAll();
                        return;
                    }
                }
            }
            else if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                // Enter always moves forward to the first enabled quantity field, whatever the
                // shelf state.
                if (txt_Case.Enabled == true)
                {
                    txt_Case.Focus();
                    txt_Case.SelectAll();
                    return;
                }
                else if (txt_ConNum.Enabled == true)
                {
                    txt_ConNum.Focus();
                    txt_ConNum.SelectAll();
                }

            }
        }

		/// <summary>
		/// ロットNo
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void txt_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//「F5」再印刷陣防より変更
			if(e.KeyCode.ToString()=="F5")
			{
				// Same F5 reprint as the other fields.
				Class_Frm.dataLayer.rePrint(); 
				return;
			}

            //ラベル印刷
            if (e.KeyCode.ToString()=="F4")
            {
                // Same one-time F4 label print as the other fields.
                if(Class_Frm.FNyuuko.canPrint==true)
                {
                    Class_Frm.dataLayer.SendPrintFile(Class_Frm.FNyuuko.printContent, false, false);
                    Class_Frm.FNyuuko.canPrint = false;
                }
                txt_Lot.SelectAll();
                txt_Lot.Focus();
                return;
            }

            //次へ
            #region カーソルの移動
            if (e.KeyCode.ToString()=="Down")
            {
                // Down goes to the shelf only when it can be edited; otherwise the key does
                // nothing.
                if (txt_Shelf.ReadOnly == false)
                {
                    txt_Shelf.Focus();
                    txt_Shelf.SelectAll();
                    return;
                }
            }
            else if (e.KeyCode.ToString()==Keys.Return.ToString())
            {
                // Enter moves to the shelf text box, then the shelf list if shown, then the expiry
                // field, so it always moves focus.
                if (txt_Shelf.ReadOnly == false)
                {
                    txt_Shelf.Focus();
                    txt_Shelf.SelectAll();
                    return;
                }
                else if (cmb_Shelf.Visible == true)
                {
                    cmb_Shelf.Focus();
                    return;
                }
                else
                {
                    txt_period.Focus();
                    txt_period.SelectAll();
                    return;
                }
            }
            #endregion

        }

		/// <summary>
		/// 棚番
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void txt_Shelf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//混在棚番
			if((e.KeyCode.ToString()=="F1")&&txt_Shelf.ReadOnly==false)
			{
				// F1 looks up mixed shelves for this item; it only works when the shelf is typed,
				// not fixed by the record.
				Define.cStruct info=new Define.cStruct();
				if(isUrgent==true)
				{
					// The urgent record keeps its fields shifted by one place (self_no holds the
					// part code, Lot1 the shelf), so they are mapped back to the normal layout
					// before the lookup.
					info.part_code=cf.self_no;
					info.part_no=cf.part_code;
					info.self_no=cf.Lot1;
				}
				else
				{
					info.part_code=cf.part_code;
					info.part_no=cf.part_no;
					info.self_no=cf.self_no;
				}

				// SetMixLot fills MixWareArray and returns how many shelves it found; with 0 the
				// text box stays in use.
				int num=Class_Frm.dataLayer.SetMixLot(cConst.PLotDetail,MixWareArray,info);

				if(num>0)
				{
					cmb_Shelf.Visible=true;
					txt_Shelf.Visible=false;
					SetComboBoxWareLot(MixWareArray,cmb_Shelf);
					// Choosing index 0 raises SelectedIndexChanged, which shows that shelf's stock
					// and moves focus to a quantity field.
					cmb_Shelf.SelectedIndex=0;
				}

			}
			// Same F5 reprint as the other fields.
			if(e.KeyCode.ToString()=="F5")
			{
				Class_Frm.dataLayer.rePrint(); 
				return;
			}

            //ラベル印刷
            if (e.KeyCode.ToString()=="F4")
            {
                // Same one-time F4 label print as the other fields.
                if (Class_Frm.FNyuuko.canPrint == true)
                {
                    Class_Frm.dataLayer.SendPrintFile(Class_Frm.FNyuuko.printContent, false, false);
                    Class_Frm.FNyuuko.canPrint = false;
                }

                txt_Shelf.SelectAll();
                txt_Shelf.Focus();
                return;
            }

            //次へ
            #region  次へ
            if (e.KeyCode.ToString()=="Up")
            {
                // Up returns to the lot field when it is editable.
                if (txt_Lot.ReadOnly == false)
                {
                    txt_Lot.Focus();
                    txt_Lot.SelectAll();
                    return;
                }
            }
            else if (e.KeyCode.ToString()=="Down")
            {
                // Down goes to the expiry field.
                txt_period.Focus();
                txt_period.SelectAll();
                return;
            }
            else if (e.KeyCode.ToString()==Keys.Return.ToString())
            {
                // Enter moves to the first enabled quantity field.
                if (txt_Case.Enabled == true)
                {
                    txt_Case.Focus();
                    txt_Case.SelectAll();
                    return;
                }
                else if (txt_ConNum.Enabled == true)
                {
                    txt_ConNum.Focus();
                    txt_ConNum.SelectAll();
                }
            }
            #endregion
        }

		/// <summary>
		/// 実績数量
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//バーコード読取ミス切欠より変更
			if(e.KeyCode.ToString()=="LShiftKey")
			{
				// Left Shift hands this field to ReadInWrongPlace and does nothing else.
				Class_Frm.dataLayer.ReadInWrongPlace(txt_ConNum); 
				return;
			}

			if(e.KeyCode.ToString()=="F5")
			{
				// Same F5 reprint as the other fields.
				Class_Frm.dataLayer.rePrint(); 
				return;
			}

            //ラベル印刷
            if (e.KeyCode.ToString()=="F4")
            {
                // Same one-time F4 label print as the other fields.
                if(Class_Frm.FNyuuko.canPrint==true)
                {
                    Class_Frm.dataLayer.SendPrintFile(Class_Frm.FNyuuko.printContent, false, false);
                    Class_Frm.FNyuuko.canPrint=false;
                }

                txt_ConNum.SelectAll();
                txt_ConNum.Focus();
                return;
            }

            //次へ
            #region  次へ
            if (e.KeyCode.ToString()=="Up")
            {
                // Up goes to the expiry field; Left reaches the case field only when it is
                // enabled.
                txt_period.Focus();
                txt_period.SelectAll();
                return;
            }
            else if ((e.KeyCode.ToString()=="Left") && (txt_Case.Enabled == true))
            {
                txt_Case.Focus();
                txt_Case.SelectAll();
                return;
            }
            else if (e.KeyCode.ToString()==Keys.Return.ToString())
            {
                // Enter wraps round to the top: lot, then shelf text box, then shelf list, then
                // case field, taking the first one that can be used.
                if (txt_Lot.ReadOnly == false)
                {
                    txt_Lot.Focus();
                    txt_Lot.SelectAll();
                    return;
                }
                else if ((txt_Shelf.ReadOnly == false) && (txt_Shelf.Visible == true))
                {
                    txt_Shelf.Focus();
                    txt_Shelf.SelectAll();
                    return;
                }
                else if (cmb_Shelf.Visible == true)
                {
                    cmb_Shelf.Focus();
                    return;
                }
                else if (txt_Case.Enabled == true)
                {
                    txt_Case.Focus();
                    txt_Case.SelectAll();
                    return;
                }
            }
            #endregion
        }

		/// <summary>
		/// 実績ケース
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//バーコード読取ミス切欠より変更
			if(e.KeyCode.ToString()=="LShiftKey")
			{
				// Left Shift hands this field to ReadInWrongPlace and does nothing else.
				Class_Frm.dataLayer.ReadInWrongPlace(txt_Case); 
				return;
			}

			if(e.KeyCode.ToString()=="F5")
			{
				// Same F5 reprint as the other fields.
				Class_Frm.dataLayer.rePrint(); 
				return;
			}

            //ラベル印刷
            if (e.KeyCode.ToString()=="F4")
            {
                // Same one-time F4 label print as the other fields.
                if (Class_Frm.FNyuuko.canPrint == true)
                {
                    Class_Frm.dataLayer.SendPrintFile(Class_Frm.FNyuuko.printContent, false, false);
                    Class_Frm.FNyuuko.canPrint = false;
                }
                txt_Case.SelectAll();
                txt_Case.Focus();
                return;
            }

            //次へ
            #region  次へ
            if (e.KeyCode.ToString()=="Up")
            {
                // Up goes to the expiry field; Right reaches the loose-count field only when it is
                // enabled.
                txt_period.Focus();
                txt_period.SelectAll();
                return;
            }
            else if ((e.KeyCode.ToString()=="Right") && (txt_ConNum.Enabled == true))
            {
                txt_ConNum.Focus();
                txt_ConNum.SelectAll();
                return;
            }
            else if (e.KeyCode.ToString()==Keys.Return.ToString())
            {
                // Enter goes to the loose count if enabled, else wraps round to lot, shelf text
                // box or shelf list.
                if (txt_ConNum.Enabled == true)
                {
                    txt_ConNum.Focus();
                    txt_ConNum.SelectAll();
                    return;
                }
                else if (txt_Lot.ReadOnly == false)
                {
                    txt_Lot.Focus();
                    txt_Lot.SelectAll();
                    return;
                }
                else if ((txt_Shelf.ReadOnly == false) && (txt_Shelf.Visible == true))
                {
                    txt_Shelf.Focus();
                    txt_Shelf.SelectAll();
                    return;
                }
                else if (cmb_Shelf.Visible == true)
                {
                    cmb_Shelf.Focus();
                }
            }
            #endregion

        }
		/// <summary>
		///	中断
		/// 日付:2007.03.01
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void btn_FreeCancel_Click(object sender, System.EventArgs e)
		{
			// Returns to FNyuuko and enables its three panels again; this handler sends nothing
			// for entries that 継続 has already sent.
			Class_Frm.FNyuuko.Show();
			Class_Frm.FNyuuko.panel1.Enabled=true;
			Class_Frm.FNyuuko.panel2.Enabled=true;
			Class_Frm.FNyuuko.panel3.Enabled=true;

			// Hides the form through the shared instance in Class_Frm, which is expected to be
			// this form.
			Class_Frm.FFreeLocal.Hide();
			
			//データの初期化
			Class_Frm.FNyuuko.GetStop("1");

		}

		/// <summary>
		/// 継続
		/// 日付:
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void btn_FreeNext_Click(object sender, System.EventArgs e)
		{
			// Quantity the entry had before this edit; it stays 0 for a new entry so the total is
			// not reduced.
			double oldNum=0;				//画面上の実績数
			// The running total is read back from the label, because it is not kept in a field.
			double sum=Common.StringConvDbl(lbl_Sum.Text);
		
			Define.cSaveFreeData data=new Define.cSaveFreeData();			
            DateTime timeNow = Common.GetSystemTime();//コントロールパネル上の時間帯を取得する

			//輸送容器棚番の接続チック
			if(txt_Shelf.Visible==true && txt_Shelf.ReadOnly==false && !Class_Frm.dataLayer.CheckWareHouse(txt_Shelf.Text.Trim()))
			{
				// The shelf check applies only to a typed shelf; a fixed shelf or one picked from
				// the list is not checked here.
				Common.AlarmMsg("正しい棚番を入力してください！");
				txt_Shelf.Focus();
				txt_Shelf.SelectAll();
				return;
			}

			//期限のチェック
			if(!Class_Frm.dataLayer.CheckDate(txt_period.Text.Trim()))
			{
				// Checks run in screen order (shelf, date, expiry, quantity), and each failure
				// puts focus on the field to correct.
				Common.ErrorMsg("正しい賞味期限を入力してください！");
				txt_period.Focus();
				txt_period.SelectAll();
				return;
			}

			//消費期限のチック
			if(!Class_Frm.dataLayer.CheckPeriod(txt_period.Text.Trim()))
			{					
				// A past expiry can still be accepted if the operator confirms it.
				if(!Common.ConfirmMsg("賞味期限が切れましたが、確定してよろしいですか？"))
				{
					txt_period.Focus();
					txt_period.SelectAll();
					return;
				}

			}


			//数量オーバーの場合
			if(Convert.ToInt32(Common.StringConvDbl(txt_ConNum.Text)*Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point))>999999)
			{
				// Only the loose count is checked: with point = 3, 999.999 scales to 999999 and
				// passes, while 1000 scales to 1000000 and is rejected.
				Common.ErrorMsg("実績個数に1000Kg以下の正数を入力して下さい。");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}

			//表示範囲内であるか否か
			if(ShowNo<FreeLocalItem.Length)
			{
				// When an existing entry is shown, it is edited and its old quantity is kept so
				// the total can be corrected.
				data=(Define.cSaveFreeData)FreeLocalItem.getItem(ShowNo);
				oldNum=data.itemNum;
			}
			else
			{
				// A new entry gets the next number, so entries made in turn are numbered 1, 2, 3
				// even after deletions.
				data.indexNo=IndexNo+1;
				IndexNo++;
			}


			data.period=txt_period.Text;
			data.lotNo=txt_Lot.Text;
			if(txt_Shelf.Visible==true)
			{
				data.wareNo=txt_Shelf.Text;
			}
			else
			{
				// With the mixed-shelf list shown, the chosen shelf number is stored in place of
				// the typed one.
				data.wareNo=cmb_Shelf.SelectedItem.ToString();
			}
			
			data.caseNo=txt_Case.Text;
			data.baraNo=txt_ConNum.Text;

			// Cases times the per-case quantity, plus the loose count: "3" cases at 12 each with
			// loose "2.5" gives 38.5.
			data.itemNum=Common.StringConvInt(data.caseNo)*caseNum+Common.StringConvDbl(data.baraNo);
			// Adds the change, not the full amount: editing an entry from 38.5 to 40 raises the
			// total by 1.5.
			sum=sum+data.itemNum-oldNum;

			lbl_Sum.Text=sum.ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
			// The stock shown when the entry was made is kept so the label can later print stock
			// plus entry.
			data.inShelfNum=txt_sum.Text;

			//値を保存
			if(ShowNo==FreeLocalItem.Length)
			{
				// Only an entry made in the blank slot is appended; an edited entry is not added a
				// second time.
				FreeLocalItem.addItem(data);
			}

			// データの送信と表示の切替
			int dataNo;
			if(isUrgent==true)
			{
				// Urgent records are sent as a new record in the normal field order, built from
				// cf's shifted fields.
				Define.cStruct ss=new Define.cStruct();
				// Warehouse code and shelf are joined into one location string.
				ss.self_no=txt_Ware.Text+data.wareNo;
				ss.part_code=cf.self_no;
				ss.part_no=cf.part_code;
				ss.part_name_div=cf.part_no;
				ss.part_name=cf.part_name_div;

				ss.Lot1=Common.FormatString(BaseForm.reasonNo,4);
				ss.Lot2=Common.FormatString("",28);
				ss.unit_weight=cf.part_name;

				// inst_no carries the new running total and emp_div this entry's amount, both
				// scaled to 6-digit integers.
				int numb=Convert.ToInt32(sum*Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point));
				ss.inst_no=numb.ToString("D6");

				ss.scale_no="0";
				ss.print_div="0";
				ss.stock_no=cf.unit_weight;
				ss.data_no="00000000";
				ss.part_rs="00";
				ss.subLot=cf.emp_div;
				ss.subNumber=cf.space1;
				ss.LM2=Common.FormatString(Define.Global.workerID,16);
				ss.LM1=Common.FormatString("",16);
				ss.div_no=Common.FormatString("",6);

				ss.period= data.period;
				int dataNum = Convert.ToInt32(data.itemNum* Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point)); 
				ss.emp_div=dataNum.ToString("D6");				
				ss.space1="2";

				// result_no is made of two single bytes, a space followed by a line feed, in the
				// default encoding.
				ss.result_no=System.Text.Encoding.Default.GetString(new byte[1]{0x20},0,1)+
					System.Text.Encoding.Default.GetString(new byte[1]{0x0A},0,1);
				// lbl_all still holds the count from before this entry, so ShowNo below it means
				// an existing entry is being changed.
				if(ShowNo < Common.StringConvInt(lbl_all.Text))
				{
					// data_div is the 16-character lot, the 8-digit entry number and a two-digit
					// flag: first digit 0 new, 1 change, 2 delete; second digit 2 urgent, 1
					// normal. Here "12" is an urgent change, "02" an urgent new entry.
					ss.data_div=Common.FormatString(data.lotNo,16)+data.indexNo.ToString("D8")+"12";
				}
				else
				{
					ss.data_div=Common.FormatString(data.lotNo,16)+data.indexNo.ToString("D8")+"02";
				}
				
				ss.space2=cf.data;
				// The result code decides what happens below: negative stops, 111 and 112 are
				// shelf errors, anything else counts as success.
				dataNo=Class_Frm.dataLayer.SendOrderData(ss,type-1,isUrgent);

			}
			else
			{
				// Normal records are sent by changing cf itself, so these fields keep the last
				// entry's values until the next send.
				cf.self_no=txt_Ware.Text+data.wareNo;
				cf.period= data.period;

				cf.emp_div=Common.FormatString("",6);
				int dataNum=Convert.ToInt32(data.itemNum*Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point));
				// space1 carries this entry's scaled amount; emp_div is blanked.
				cf.space1=dataNum.ToString("D6");

				//指示データの実績数、最終フラグ設定
				if(ShowNo < Common.StringConvInt(lbl_all.Text))
				{
					// Same lot, number and flag layout as the urgent branch, with "11" for a
					// change and "01" for a new entry.
					cf.space2=Common.FormatString(data.lotNo,16)+data.indexNo.ToString("D8")+"11";
				}
				else
				{
					cf.space2=Common.FormatString(data.lotNo,16)+data.indexNo.ToString("D8")+"01";
				}

				cf.div_no=Common.FormatString(Define.Global.workerID,32);
				// The worker ID is padded to 32 characters in div_no, where urgent records pad it
				// to 16 in LM2.
				dataNo=Class_Frm.dataLayer.SendOrderData(cf,type-1,isUrgent);
			}

			//エラーチェック
			if(dataNo<0)
			{
				// A negative result returns without a message here and leaves the inputs as they
				// are.
				return;
			}
			else if(dataNo == 112)
			{
				// Code 112: the chosen shelf is not free; focus returns to the shelf control in
				// use.
				Common.ErrorMsg("指定の棚番が空いてません！");

				if(txt_Shelf.Visible==true)
				{
					txt_Shelf.Focus();
					txt_Shelf.SelectAll();
					return;
				}
				else
				{
					cmb_Shelf.Focus();
					return;
				}
			}
			else if(dataNo == 111)
			{
				// Code 111: the chosen shelf does not exist.
				Common.ErrorMsg("指定の棚番がありません！");

				if(txt_Shelf.Visible==true)
				{
					txt_Shelf.Focus();
					txt_Shelf.SelectAll();
					return;
				}
				else
				{
					cmb_Shelf.Focus();
					return;
				}
			}
			else
			{
				//データ初期化
				txt_Lot.Text="";
				txt_period.Text="";

				// Rebuilds the default expiry with the same rule as SetDefaultNumber, so each new
				// entry starts from it.
				if(cf.period.Trim()=="")
				{
					txt_period.ReadOnly=true;
				}
				else
				{
					txt_period.ReadOnly=false;
					int periodData=Common.StringConvInt(cf.period);

					if(periodData>99999)
					{
						txt_period.Text=cf.period.Trim();
					}
					else
					{
						DateTime time=timeNow.AddDays(Common.StringConvInt(cf.period));
						txt_period.Text=time.ToString("yyyyMMdd");
					}

				}
				if(!txt_Shelf.ReadOnly)
				{
					txt_Shelf.Text="";
				}
				// SetCaseNum is called again before clearing, as in SetDefaultNumber, so field
				// states match the warehouse.
				Class_Frm.dataLayer.SetCaseNum(txt_Ware.Text,type,txt_Case,txt_ConNum);
				txt_Case.Text="";
				txt_ConNum.Text="";

				int dataLength=FreeLocalItem.Length;
				lbl_all.Text=dataLength.ToString();
				lbl_done.Text=lbl_all.Text;
				// After a save the cursor moves to the blank slot after the last entry.
				ShowNo=dataLength;

				txt_Shelf.Visible=true;
				cmb_Shelf.Visible=false;

				//カーソルの移動位置
				btn_FreeConfirm.Enabled=true;
				// Delete stays off on the blank slot; it is enabled by ▲.
				btn_FreeDelete.Enabled=false;
				if(txt_Lot.ReadOnly==false)
				{
					txt_Lot.Focus();
					txt_Lot.SelectAll();
				}
				else if(txt_Shelf.ReadOnly==false)
				{
					txt_Shelf.Focus();
					txt_Shelf.SelectAll();
				}
				else if(txt_Case.Enabled==true)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				else
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
				
			}

			
		}

		/// <summary>
		/// 確定
		/// 日付:2007.03.01
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void btn_FreeConfirm_Click(object sender, System.EventArgs e)
		{
			// The total is read from the label after all entries have been applied.
			double sumNum=Common.StringConvDbl(lbl_Sum.Text);

			//実績数が指示数より少ない場合
			if(isUrgent==false && Common.StringConvDbl(lbl_SigSum.Text)-sumNum>0 && !Common.ConfirmMsg("入力された実績数は指示数より少ないですが、確定してよろしいですか？"))
			{
				// Sending less than the instruction quantity needs confirmation for normal
				// records; urgent records have none to compare.
				if(txt_ConNum.Enabled==true)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
					return;
				}
				txt_Case.Focus();
				txt_Case.SelectAll();
				return;
			}

			#region　データの臨時保存
			// ss is built only for urgent records; normal records are sent through cf itself.
			Define.cStruct ss=new Define.cStruct();
			if (isUrgent == true)
			{
				// For urgent records the location comes from Lot1 as stored in the record, not
				// from any entry.
				ss.self_no=cf.Lot1;
				ss.part_code=cf.self_no;
				ss.part_no=cf.part_code;
				ss.part_name_div="0";
				ss.part_name=cf.part_name_div;

				ss.Lot1=Common.FormatString(BaseForm.reasonNo,4);
				ss.Lot2=Common.FormatString("",28);
				ss.unit_weight=cf.part_name;

				// The total is written to both inst_no and emp_div as a 6-digit scaled integer.
				int numb=Convert.ToInt32(sumNum*Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point));
				ss.inst_no=numb.ToString("D6");

				ss.scale_no="0";
				ss.print_div="0";
				ss.stock_no=cf.unit_weight;
				ss.data_no="00000000";
				ss.part_rs="00";
				ss.subLot=cf.emp_div;
				ss.subNumber=cf.space1;
				ss.LM2=Common.FormatString(Define.Global.workerID,16);
				ss.LM1=Common.FormatString("",16);
				ss.div_no=Common.FormatString("",6);

				ss.period= cf.period;
				ss.emp_div=numb.ToString("D6");				
				ss.space1="2";
				ss.result_no=System.Text.Encoding.Default.GetString(new byte[1]{0x20},0,1)+
					System.Text.Encoding.Default.GetString(new byte[1]{0x0A},0,1);

				ss.space2=cf.data;

			}
			else
			{
				// Normal records send the changed cf; self_no keeps the location last set by 継続 or
				// 削除.
				cf.part_name_div="0";
				cf.self_no=cf.self_no;
				cf.emp_div=Common.FormatString("",6);
				cf.div_no=Common.FormatString(Define.Global.workerID,32);

			}
			#endregion

			#region　送信と表示切替
			int b;
			if(isUrgent==true)
			{
				// data_div carries the number of entries as two digits, so 3 entries give "03".
				ss.data_div=FreeLocalItem.Length.ToString("D2");
				b=Class_Frm.dataLayer.SendHisData(ss,cConst.emPstockin_data);//分割更新、回線２
			}
			else
			{
				// space1 now carries the scaled total, where 継続 put a single entry's amount.
				int dataNum=Convert.ToInt32(sumNum*Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point));
				cf.space1=dataNum.ToString("D6");

				//指示レコード件数
				cf.space2=FreeLocalItem.Length.ToString("D2");
				
				// The history record uses a different record type from the urgent send above.
				b=Class_Frm.dataLayer.SendHisData(cf,cConst.Pstockin_data);//分割更新、回線１

			}

			// A failed send keeps the screen and the entries so the operator can try again.
			if(b<0)
				return;

			#endregion

			// The print list lives on FNyuuko because F4 on either screen prints it later.
			Class_Frm.FNyuuko.printContent.clearAll();

			//印刷データの書込処理
			for(int i=0;i<FreeLocalItem.Length;i++)
			{
				// One print parameter per entry, in input order.
				Define.cPrintParam param=new Define.cPrintParam();
				Define.cSaveFreeData tempData=new Define.cSaveFreeData();
				#region　印刷データの取得とセット
				tempData=(Define.cSaveFreeData)FreeLocalItem.getItem(i);
				param.urgentConfirm=isUrgent;
				param.type=type-1;
				param.orderNum=txt_caseNo.Text;
				// The label count follows the entry's case count; entries with no case count give
				// 0.
				param.printNum=Common.StringConvInt(tempData.caseNo);
				param.ConNum=tempData.baraNo;
				param.lotNum=tempData.lotNo;
				param.shelfNo=tempData.wareNo;
				param.period=tempData.period;
				param.unit=label35.Text;

				//総数を求める
				double tempinshelf=Common.StringConvDbl(tempData.inShelfNum)+tempData.itemNum; 
				// Stock as printed is the stock shown when the entry was made plus its amount: 10
				// on the shelf and 2.5 entered prints 12.5.
				param.numInShelf=tempinshelf.ToString();

				if(isUrgent==true)
				{
					// Each parameter refers to the same record object.
					param.cf=ss;
				}
				else
				{
					param.cf=cf;
				}
				#endregion

				Class_Frm.FNyuuko.printContent.addItem(param);
			}

			//ラベル発行
			if(Class_Frm.dataLayer.systemParam[(type-1)*2].isPrint=="0")
			{
				// canPrint allows a later F4 print; it is set when the print flag for this type is
				// "0".
				Class_Frm.FNyuuko.canPrint=true;
			}

			// The print file is sent here whatever the print flag says.
			Class_Frm.dataLayer.SendPrintFile(Class_Frm.FNyuuko.printContent,true,false);

			#region　画面転化
			// Panels are enabled before FNyuuko is shown, the same order as 中断.
			Class_Frm.FNyuuko.panel1.Enabled=true;
			Class_Frm.FNyuuko.panel2.Enabled=true; 
			Class_Frm.FNyuuko.panel3.Enabled=true; 

			Class_Frm.FNyuuko.Show();
			Class_Frm.FFreeLocal.Hide();

			if(isUrgent==true)
			{
				// Type 2 is mapped to 1 for the first argument: type 1 gives (0,0), type 2 gives
				// (0,1), type 3 gives (2,2).
				int dataNo=type;
				if(type==2)
				{
					dataNo=1;
				}
				Class_Frm.FNyuuko.SetUrgentConfirm(dataNo-1,type-1);
			}
			else
			{
				// Normal records mark FNyuuko as idle and ask it for the next instruction.
				Class_Frm.FNyuuko.isWorking=false;
				Class_Frm.FNyuuko.GetNext(cConst.Pstock_in,1);
			}
			#endregion

		}

		/// <summary>
		/// 前へ
		/// 日付:2007.03.01
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void btn_Former_Click(object sender, System.EventArgs e)
		{
			Define.cSaveFreeData data=new Define.cSaveFreeData();
			// Going back always shows the typed-shelf box, since entries store the shelf as text.
			cmb_Shelf.Visible=false;
			txt_Shelf.Visible=true;
			
			// At the first entry (ShowNo 0) nothing loads and only the focus is reset.
			if((ShowNo>0))
			{
				btn_FreeDelete.Enabled=true;
				txt_Shelf.Visible=true;
				cmb_Shelf.Visible=false;
				ShowNo--;

				// ShowNo is lowered first, so from the blank slot the last entry appears.
				data=(Define.cSaveFreeData)FreeLocalItem.getItem(ShowNo);

				txt_Lot.Text=data.lotNo;
				txt_period.Text=data.period;
				txt_Case.Text=data.caseNo;
				// The loose count is redisplayed at this type's precision, so "2.5" with precision
				// 2 shows as "2.50".
				txt_ConNum.Text=Common.StringConvDbl(data.baraNo).ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
				txt_Shelf.Text=data.wareNo;
				lbl_done.Text=ShowNo.ToString();

			}

			//カーソルの移動位置
			if(txt_Lot.ReadOnly==false)
			{
				txt_Lot.Focus();
				txt_Lot.SelectAll();
			}
			else if(txt_Shelf.ReadOnly==false && txt_Shelf.Visible==true)
			{
				txt_Shelf.Focus();
				txt_Shelf.SelectAll();
			}
			else if(cmb_Shelf.Visible==true)
			{
				cmb_Shelf.Focus();
			}
			else if(txt_Case.Enabled==true)
			{
				txt_Case.Focus();
				txt_Case.SelectAll();
			}
			else
			{
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
			}
		}

		/// <summary>
		/// 次へ
		/// 日付:2007.03.01
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void btn_Latter_Click(object sender, System.EventArgs e)
		{
			
			// Stepping forward also switches back to the typed-shelf box.
			cmb_Shelf.Visible=false;
			txt_Shelf.Visible=true;
			Define.cSaveFreeData data=new Define.cSaveFreeData();


			// Below the last entry it loads the next one; on the last entry it moves to a cleared
			// blank slot; on the blank slot it does nothing.
			if(ShowNo<FreeLocalItem.Length-1)
			{
				ShowNo=ShowNo+1;

				data=(Define.cSaveFreeData)FreeLocalItem.getItem(ShowNo);
				txt_period.Text=data.period;
				txt_Lot.Text=data.lotNo;
				txt_Case.Text=data.caseNo;
				txt_ConNum.Text=Common.StringConvDbl(data.baraNo).ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
				txt_Shelf.Text=data.wareNo;
			}
			else if(ShowNo==FreeLocalItem.Length-1)
			{
				// Moving into the blank slot clears the inputs and disables delete, since there is
				// nothing there to remove.
				ShowNo=ShowNo+1;


				txt_Lot.Text="";
				txt_period.Text="";
				txt_Case.Text="";
				txt_ConNum.Text="";

				btn_FreeDelete.Enabled=false;

				if(txt_Shelf.ReadOnly==false)
				{
					txt_Shelf.Text="";
				}

				
			}

			//表示初期化
			lbl_done.Text=ShowNo.ToString();

			//カーソルの移動位置
			if(txt_Lot.ReadOnly==false)
			{
				txt_Lot.Focus();
				txt_Lot.SelectAll();
			}
			else if(txt_Shelf.ReadOnly==false && txt_Shelf.Visible==true)
			{
				txt_Shelf.Focus();
				txt_Shelf.SelectAll();
			}
			else if(cmb_Shelf.Visible==true)
			{
				cmb_Shelf.Focus();
			}
			else if(txt_Case.Enabled==true)
			{
				txt_Case.Focus();
				txt_Case.SelectAll();
			}
			else
			{
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
			}
		}

		/// <summary>
		/// 棚番を選択した時
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void cmb_Shelf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double num=0;
			// A negative index means no selection, as after Items.Clear, and is ignored.
			if(cmb_Shelf.SelectedIndex>=0)
			{
				Define.cMixLotData tempData=new Define.cMixLotData();
				tempData=(Define.cMixLotData)MixWareArray.getItem(cmb_Shelf.SelectedIndex);

				ObjArray lot=tempData.LotArray;

				for(int i=0;i<lot.Length;i++)
				{
					Define.cLotDetailData data=new Define.cLotDetailData();
					data=(Define.cLotDetailData)tempData.LotArray.getItem(i);
					// Sums the scaled lot quantities in the chosen shelf: with point 2, lots of
					// 150 and 250 give 4.
					num=num+data.itemNum/Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point);

				}

				// txt_sum then shows the stock of the chosen mixed shelf, and that value is stored
				// with the next saved entry.
				txt_sum.Text=num.ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
				if(txt_Case.Enabled==true)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				else
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
			}
		}

		/// <summary>
		/// 棚番の上で選択可能性の表示
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="WareArray">混在棚番データ</param>
		/// <param name="wareCMB">表示先のコンボボックス</param>
		/// <returns></returns>
		private void SetComboBoxWareLot(ObjArray WareArray,ComboBox wareCMB)
		{
			//初期化
			wareCMB.Items.Clear();

			// An empty list disables the combo box and leaves it without items.
			if(WareArray.Length==0)
			{
				wareCMB.Enabled = false;
				return;
			}

			for(int i=0;i<WareArray.Length;i++)
			{
				Define.cMixLotData _data=new Define.cMixLotData();
				_data=(Define.cMixLotData)WareArray.getItem(i);

				// Only shelf numbers are listed, in array order, so list position matches
				// MixWareArray position.
				wareCMB.Items.Add(_data.wareNo);

			}
		}

		/// <summary>
		/// データの削除
		/// 日付:2007.03.05
		/// </summary>
		/// <param name="sender">システムが自動的に渡す</param>
		/// <param name="e">システムが自動的に渡す</param>
		/// <returns></returns>
		private void btn_FreeDelete_Click(object sender, System.EventArgs e)
		{
			// Delete is enabled only after ▲ has moved to a stored entry, so ShowNo points inside
			// the list here.
			double oldNum=0;							//画面上の実績数
			double sum=Common.StringConvDbl(lbl_Sum.Text);
			Define.cSaveFreeData data=new Define.cSaveFreeData();			
			
			////データの臨送信
			data=(Define.cSaveFreeData)FreeLocalItem.getItem(ShowNo);
			// The entry's quantity is taken off the total before sending.
			oldNum=data.itemNum;

			sum=sum-oldNum;

			lbl_Sum.Text=sum.ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
			// inShelfNum is set to the current stock display before the entry is removed.
			data.inShelfNum=txt_sum.Text;

			#region　データの臨時保存
			int i;
			if(isUrgent==true)
			{
				Define.cStruct ss=new Define.cStruct();
				ss.self_no=txt_Ware.Text+data.wareNo;
				ss.part_code=cf.self_no;
				ss.part_no=cf.part_code;
				ss.part_name_div=cf.part_no;
				ss.part_name=cf.part_name_div;

				ss.Lot1=Common.FormatString(BaseForm.reasonNo,4);
				ss.Lot2=Common.FormatString("",28);
				ss.unit_weight=cf.part_name;

				// The reduced total goes in inst_no and the removed entry's own amount in emp_div,
				// as with 継続.
				int numb=Convert.ToInt32(sum*Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point));
				ss.inst_no=numb.ToString("D6");

				ss.scale_no="0";
				ss.print_div="0";
				ss.stock_no=cf.unit_weight;
				ss.data_no="00000000";
				ss.part_rs="00";
				ss.subLot=cf.emp_div;
				ss.subNumber=cf.space1;
				ss.LM2=Common.FormatString(Define.Global.workerID,16);
				ss.LM1=Common.FormatString("",16);
				ss.div_no=Common.FormatString("",6);

				ss.period= data.period;
				int dataNum = Convert.ToInt32(data.itemNum* Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point)); 
				ss.emp_div=dataNum.ToString("D6");				
				ss.space1="2";
				ss.result_no=System.Text.Encoding.Default.GetString(new byte[1]{0x20},0,1)+
					System.Text.Encoding.Default.GetString(new byte[1]{0x0A},0,1);

				// Flag "22" marks an urgent delete, with the same lot and entry number used when
				// the entry was saved.
				ss.data_div=Common.FormatString(data.lotNo,16)+data.indexNo.ToString("D8")+"22";
				ss.space2=cf.data;
				i=Class_Frm.dataLayer.SendOrderData(ss,type-1,isUrgent);

			}
			else
			{
				cf.self_no=txt_Ware.Text+data.wareNo;
				cf.period= data.period;
				cf.emp_div=Common.FormatString("",6);
				int dataNum=Convert.ToInt32(data.itemNum*Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point));
				cf.space1=dataNum.ToString("D6");
				// Flag "21" marks a normal delete.
				cf.space2=Common.FormatString(data.lotNo,16)+data.indexNo.ToString("D8")+"21";
				cf.div_no=Common.FormatString(Define.Global.workerID,32);
				i=Class_Frm.dataLayer.SendOrderData(cf,type-1,isUrgent);
			}

			//エラーチェック
			if(i<0)
			{
				// On a negative result the entry stays in the list.
				return;
			}
			else if(i == 112)
			{
				// Same shelf error codes and focus handling as 継続.
				Common.ErrorMsg("指定の棚番が空いてません！");

				if(txt_Shelf.Visible==true)
				{
					txt_Shelf.Focus();
					txt_Shelf.SelectAll();
					return;
				}
				else
				{
					cmb_Shelf.Focus();
					return;
				}
			}
			else if(i == 111)
			{
				Common.ErrorMsg("指定の棚番がありません！");

				if(txt_Shelf.Visible==true)
				{
					txt_Shelf.Focus();
					txt_Shelf.SelectAll();
					return;
				}
				else
				{
					cmb_Shelf.Focus();
					return;
				}
			}
			else
			{

				//データ初期化
				txt_Lot.Text="";
				if(!txt_Shelf.ReadOnly)
				{
					txt_Shelf.Text="";
				}
				Class_Frm.dataLayer.SetCaseNum(txt_Ware.Text,type,txt_Case,txt_ConNum);
				txt_Case.Text="";
				txt_ConNum.Text="";

				// The entry is removed only after a successful send; later entries move down one
				// place, so ShowNo now points to the next one.
				FreeLocalItem.deleteItem(ShowNo);
				lbl_all.Text=FreeLocalItem.Length.ToString();

				txt_Shelf.Visible=true;
				cmb_Shelf.Visible=false;


				// Confirm is off once no entries remain.
				if(FreeLocalItem.Length==0)
				{
					btn_FreeConfirm.Enabled=false;
				}
				else
				{
					btn_FreeConfirm.Enabled=true;
				}

				// If an entry moved into this position it is shown; if the last one was removed,
				// the cursor is now on the blank slot and the inputs stay cleared.
				if(ShowNo<FreeLocalItem.Length)
				{
					data=(Define.cSaveFreeData)FreeLocalItem.getItem(ShowNo);
					txt_period.Text=data.period;
					txt_Lot.Text=data.lotNo;
					txt_Case.Text=data.caseNo;
					txt_ConNum.Text=Common.StringConvDbl(data.baraNo).ToString("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString());
					txt_Shelf.Text=data.wareNo;
				}
				else if(ShowNo==FreeLocalItem.Length)
				{
					txt_Lot.Text="";
					txt_period.Text="";
					txt_ConNum.Text="";
					// Delete is disabled again on the blank slot.
					btn_FreeDelete.Enabled=false;

					if(!txt_Shelf.ReadOnly)
					{
						txt_Shelf.Text="";
					}
				}
				#endregion

				//表示初期化
				lbl_done.Text=ShowNo.ToString();

				//カーソルの移動位置
				if(txt_Lot.ReadOnly==false)
				{
					txt_Lot.Focus();
					txt_Lot.SelectAll();
				}
				else if(txt_Shelf.ReadOnly==false && txt_Shelf.Visible==true)
				{
					txt_Shelf.Focus();
					txt_Shelf.SelectAll();
				}
				else if(cmb_Shelf.Visible==true)
				{
					cmb_Shelf.Focus();
				}
				else
				{
					// With lot and shelf locked, focus falls back to the expiry field, not the
					// quantity fields as in the browse buttons.
					txt_period.Focus();
					txt_period.SelectAll();
				}
			}

		}
		#endregion

	}
}
