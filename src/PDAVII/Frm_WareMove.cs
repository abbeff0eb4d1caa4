/*
 * Runs a stock move between warehouses on a 240×320 borderless form. The user picks a source
 * warehouse, then types or scans a part code, or presses F1 to search and pick from comboBox3. The
 * data layer then fills MixWareArray with one cMixLotData per shelf, each holding its own lot
 * list. Choosing a shelf loads that list into LotDetailArray and cmb_Lot, and choosing a lot
 * pre-splits its stock into cases and a loose amount. Confirm checks the destination and quantity
 * and sends one move record. LoadIn must run before the form is used, and GetBarcodePre returns it
 * to part entry after Stop or a successful send.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDAVII
{
	public class Frm_WareMove : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Button btn_Stop;
		protected System.Windows.Forms.Button btn_Confirm;
		protected System.Windows.Forms.Panel panel3;
		protected System.Windows.Forms.Label lbl_User;
		protected System.Windows.Forms.Label label13;
		protected System.Windows.Forms.Label label14;
		protected System.Windows.Forms.Label label16;
		protected System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.Button btn_End;
		protected System.Windows.Forms.ComboBox cmb_Shelf;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.TextBox txt_ConNum;
		protected System.Windows.Forms.TextBox txt_Case;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label label23;
		protected System.Windows.Forms.TextBox txt_caseNo;
		protected System.Windows.Forms.Label label4;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.TextBox txt_ItemNo;
		protected System.Windows.Forms.ComboBox comboBox3;
		protected System.Windows.Forms.TextBox txt_sum;
		protected System.Windows.Forms.Label label9;
		protected System.Windows.Forms.TextBox txt_ItemName;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.ComboBox cmb_Lot;
		/// <summary>
		/// Holds one cMixLotData per shelf found for the part in the source warehouse. Its indexes
		/// line up with cmb_Shelf items because SetComboBoxWareLot adds them in the same order.
		/// </summary>
		private Tool.ObjArray MixWareArray ;
		protected System.Windows.Forms.TextBox txt_ShelfSet;
		protected System.Windows.Forms.Label label8;
		protected System.Windows.Forms.ComboBox cmb_Ware;
		protected System.Windows.Forms.ComboBox cmb_WareSet;
		protected System.Windows.Forms.Label lbl_Ware;
		protected System.Windows.Forms.Label lbl_WareSet;
		protected System.Windows.Forms.Label lbl_ItemNo;
		protected System.Windows.Forms.Label lbl_LotNo;
		protected System.Windows.Forms.Label lbl_ItemName;
		private System.Windows.Forms.TextBox txt_Period;
		/// <summary>
		/// Holds the lot list of the currently selected shelf entry and is replaced on every shelf
		/// selection. Its indexes line up with cmb_Lot items.
		/// </summary>
		private Tool.ObjArray LotDetailArray ;

		public Frm_WareMove()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Both arrays exist from construction, so they are never null when handlers read them.
			MixWareArray = new Tool.ObjArray();
			LotDetailArray = new Tool.ObjArray();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.btn_Stop = new System.Windows.Forms.Button();
			this.btn_Confirm = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lbl_User = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.lbl_ItemNo = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.txt_Period = new System.Windows.Forms.TextBox();
			this.lbl_WareSet = new System.Windows.Forms.Label();
			this.lbl_Ware = new System.Windows.Forms.Label();
			this.cmb_WareSet = new System.Windows.Forms.ComboBox();
			this.cmb_Ware = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txt_ShelfSet = new System.Windows.Forms.TextBox();
			this.cmb_Lot = new System.Windows.Forms.ComboBox();
			this.lbl_LotNo = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.txt_sum = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txt_ItemName = new System.Windows.Forms.TextBox();
			this.lbl_ItemName = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txt_caseNo = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_ConNum = new System.Windows.Forms.TextBox();
			this.txt_Case = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.cmb_Shelf = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_ItemNo = new System.Windows.Forms.TextBox();
			this.btn_End = new System.Windows.Forms.Button();
			// 
			// btn_Stop
			// 
			this.btn_Stop.Enabled = false;
			this.btn_Stop.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Stop.Location = new System.Drawing.Point(96, 272);
			this.btn_Stop.Size = new System.Drawing.Size(40, 40);
			this.btn_Stop.Text = "中断";
			this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
			// 
			// btn_Confirm
			// 
			this.btn_Confirm.Enabled = false;
			this.btn_Confirm.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Confirm.Location = new System.Drawing.Point(16, 272);
			this.btn_Confirm.Size = new System.Drawing.Size(40, 40);
			this.btn_Confirm.Text = "確認";
			this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel3.Controls.Add(this.lbl_User);
			this.panel3.Controls.Add(this.label13);
			this.panel3.Controls.Add(this.label14);
			this.panel3.Controls.Add(this.label16);
			this.panel3.Size = new System.Drawing.Size(240, 24);
			// 
			// lbl_User
			// 
			this.lbl_User.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_User.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_User.Location = new System.Drawing.Point(200, 6);
			this.lbl_User.Size = new System.Drawing.Size(40, 16);
			this.lbl_User.Text = "admi";
			// 
			// label13
			// 
			this.label13.ForeColor = System.Drawing.SystemColors.Window;
			this.label13.Location = new System.Drawing.Point(416, 8);
			this.label13.Size = new System.Drawing.Size(160, 16);
			// 
			// label14
			// 
			this.label14.ForeColor = System.Drawing.SystemColors.Window;
			this.label14.Location = new System.Drawing.Point(240, 4);
			this.label14.Size = new System.Drawing.Size(160, 16);
			// 
			// label16
			// 
			this.label16.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label16.ForeColor = System.Drawing.SystemColors.Window;
			this.label16.Location = new System.Drawing.Point(6, 6);
			this.label16.Size = new System.Drawing.Size(74, 17);
			this.label16.Text = "倉庫移動";
			// 
			// lbl_ItemNo
			// 
			this.lbl_ItemNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_ItemNo.Location = new System.Drawing.Point(4, 37);
			this.lbl_ItemNo.Size = new System.Drawing.Size(72, 16);
			this.lbl_ItemNo.Text = "部品コード";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Plum;
			this.panel2.Controls.Add(this.txt_Period);
			this.panel2.Controls.Add(this.lbl_WareSet);
			this.panel2.Controls.Add(this.lbl_Ware);
			this.panel2.Controls.Add(this.cmb_WareSet);
			this.panel2.Controls.Add(this.cmb_Ware);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.txt_ShelfSet);
			this.panel2.Controls.Add(this.cmb_Lot);
			this.panel2.Controls.Add(this.lbl_LotNo);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.comboBox3);
			this.panel2.Controls.Add(this.txt_sum);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.txt_ItemName);
			this.panel2.Controls.Add(this.lbl_ItemName);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.txt_caseNo);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txt_ConNum);
			this.panel2.Controls.Add(this.txt_Case);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.label23);
			this.panel2.Controls.Add(this.cmb_Shelf);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txt_ItemNo);
			this.panel2.Controls.Add(this.lbl_ItemNo);
			this.panel2.Location = new System.Drawing.Point(0, 24);
			this.panel2.Size = new System.Drawing.Size(240, 248);
			// 
			// txt_Period
			// 
			this.txt_Period.Location = new System.Drawing.Point(168, 176);
			this.txt_Period.Size = new System.Drawing.Size(64, 19);
			this.txt_Period.Text = "";
			this.txt_Period.Visible = false;
			// 
			// lbl_WareSet
			// 
			this.lbl_WareSet.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_WareSet.Location = new System.Drawing.Point(138, 170);
			this.lbl_WareSet.Size = new System.Drawing.Size(88, 16);
			// 
			// lbl_Ware
			// 
			this.lbl_Ware.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_Ware.Location = new System.Drawing.Point(138, 8);
			this.lbl_Ware.Size = new System.Drawing.Size(88, 16);
			// 
			// cmb_WareSet
			// 
			this.cmb_WareSet.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.cmb_WareSet.Location = new System.Drawing.Point(80, 165);
			this.cmb_WareSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_WareSet.Size = new System.Drawing.Size(56, 23);
			this.cmb_WareSet.SelectedIndexChanged += new System.EventHandler(this.cmb_WareSet_SelectedIndexChanged);
			this.cmb_WareSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_WareSet_KeyDown);
			// 
			// cmb_Ware
			// 
			this.cmb_Ware.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.cmb_Ware.Location = new System.Drawing.Point(80, 5);
			this.cmb_Ware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Ware.Size = new System.Drawing.Size(56, 23);
			this.cmb_Ware.SelectedIndexChanged += new System.EventHandler(this.cmb_Ware_SelectedIndexChanged);
			this.cmb_Ware.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_Ware_KeyDown);
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label8.Location = new System.Drawing.Point(4, 197);
			this.label8.Size = new System.Drawing.Size(36, 16);
			this.label8.Text = "棚番";
			// 
			// txt_ShelfSet
			// 
			this.txt_ShelfSet.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ShelfSet.Location = new System.Drawing.Point(50, 192);
			this.txt_ShelfSet.MaxLength = 10;
			this.txt_ShelfSet.Size = new System.Drawing.Size(94, 22);
			this.txt_ShelfSet.Text = "";
			this.txt_ShelfSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ShelfSet_KeyDown);
			// 
			// cmb_Lot
			// 
			this.cmb_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.cmb_Lot.Location = new System.Drawing.Point(50, 112);
			this.cmb_Lot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Lot.Size = new System.Drawing.Size(86, 23);
			this.cmb_Lot.SelectedIndexChanged += new System.EventHandler(this.cmb_Lot_SelectedIndexChanged);
			this.cmb_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_Lot_KeyDown);
			// 
			// lbl_LotNo
			// 
			this.lbl_LotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_LotNo.Location = new System.Drawing.Point(4, 116);
			this.lbl_LotNo.Size = new System.Drawing.Size(49, 16);
			this.lbl_LotNo.Text = "ロットNo";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label6.Location = new System.Drawing.Point(4, 10);
			this.label6.Size = new System.Drawing.Size(76, 16);
			this.label6.Text = "移動元倉庫";
			// 
			// comboBox3
			// 
			this.comboBox3.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.comboBox3.Location = new System.Drawing.Point(80, 32);
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Size = new System.Drawing.Size(152, 23);
			this.comboBox3.Visible = false;
			this.comboBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox3_KeyDown);
			// 
			// txt_sum
			// 
			this.txt_sum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_sum.Location = new System.Drawing.Point(153, 139);
			this.txt_sum.ReadOnly = true;
			this.txt_sum.Size = new System.Drawing.Size(79, 22);
			this.txt_sum.Text = "";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label9.Location = new System.Drawing.Point(109, 144);
			this.label9.Size = new System.Drawing.Size(45, 16);
			this.label9.Text = "在庫数";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txt_ItemName
			// 
			this.txt_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemName.Location = new System.Drawing.Point(50, 59);
			this.txt_ItemName.MaxLength = 20;
			this.txt_ItemName.ReadOnly = true;
			this.txt_ItemName.Size = new System.Drawing.Size(184, 22);
			this.txt_ItemName.Text = "";
			// 
			// lbl_ItemName
			// 
			this.lbl_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_ItemName.Location = new System.Drawing.Point(4, 63);
			this.lbl_ItemName.Size = new System.Drawing.Size(48, 16);
			this.lbl_ItemName.Text = "品名";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(4, 172);
			this.label1.Size = new System.Drawing.Size(76, 16);
			this.label1.Text = "移動先倉庫";
			// 
			// txt_caseNo
			// 
			this.txt_caseNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_caseNo.Location = new System.Drawing.Point(50, 139);
			this.txt_caseNo.ReadOnly = true;
			this.txt_caseNo.Size = new System.Drawing.Size(58, 22);
			this.txt_caseNo.Text = "";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(4, 144);
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.Text = "入数";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(216, 225);
			this.label3.Size = new System.Drawing.Size(20, 16);
			this.label3.Text = "g";
			// 
			// txt_ConNum
			// 
			this.txt_ConNum.Enabled = false;
			this.txt_ConNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_ConNum.Location = new System.Drawing.Point(151, 218);
			this.txt_ConNum.MaxLength = 6;
			this.txt_ConNum.Size = new System.Drawing.Size(60, 23);
			this.txt_ConNum.Text = "";
			this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
			// 
			// txt_Case
			// 
			this.txt_Case.Enabled = false;
			this.txt_Case.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_Case.Location = new System.Drawing.Point(50, 218);
			this.txt_Case.MaxLength = 6;
			this.txt_Case.Size = new System.Drawing.Size(60, 23);
			this.txt_Case.Text = "";
			this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(4, 224);
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.Text = "移動数";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(112, 225);
			this.label23.Size = new System.Drawing.Size(40, 16);
			this.label23.Text = "ケース";
			// 
			// cmb_Shelf
			// 
			this.cmb_Shelf.Enabled = false;
			this.cmb_Shelf.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.cmb_Shelf.Location = new System.Drawing.Point(50, 85);
			this.cmb_Shelf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Shelf.Size = new System.Drawing.Size(109, 23);
			this.cmb_Shelf.SelectedIndexChanged += new System.EventHandler(this.cmb_Shelf_SelectedIndexChanged);
			this.cmb_Shelf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_Shelf_KeyDown);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(4, 90);
			this.label2.Size = new System.Drawing.Size(36, 16);
			this.label2.Text = "棚番";
			// 
			// txt_ItemNo
			// 
			this.txt_ItemNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemNo.Location = new System.Drawing.Point(80, 32);
			this.txt_ItemNo.MaxLength = 32;
			this.txt_ItemNo.Size = new System.Drawing.Size(152, 22);
			this.txt_ItemNo.Text = "";
			this.txt_ItemNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ItemNo_KeyDown);
			// 
			// btn_End
			// 
			this.btn_End.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_End.Location = new System.Drawing.Point(184, 272);
			this.btn_End.Size = new System.Drawing.Size(40, 40);
			this.btn_End.Text = "終了";
			this.btn_End.Click += new System.EventHandler(this.btn_End_Click);
			// 
			// Frm_WareMove
			// 
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.btn_End);
			this.Controls.Add(this.btn_Stop);
			this.Controls.Add(this.btn_Confirm);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ControlBox = false;
			this.BackColor = System.Drawing.Color.Plum;
			this.Text = "Frm_WareMove";

		}
		#endregion Windows フォーム デザイナで生成されたコード 
 

		/// <summary>
		/// Fills the source warehouse list. Selecting index 0 fires cmb_Ware_SelectedIndexChanged,
		/// which builds the destination list. If SetWareNo adds nothing, no selection is made and
		/// the destination list stays empty.
		/// </summary>
		public void LoadIn()
		{
			if(Class_Frm.dataLayer.SetWareNo(cmb_Ware,-1,-1) > 0)
			{
				cmb_Ware.SelectedIndex = 0;
			}
			GetBarcodePre();
			ChangeName();
		}
		/// <summary>
		/// Relabels the part code and part name captions through the data layer.
		/// </summary>
		public void ChangeName()
		{
			Class_Frm.dataLayer.ChangeName(lbl_ItemNo,1);
			Class_Frm.dataLayer.ChangeName(lbl_ItemName,3);
		}

		/// <summary>
		/// Resets to part entry: only the source warehouse, the part code box and End stay active,
		/// and comboBox3 is hidden so the text box shows again. It does not clear cmb_Shelf or
		/// cmb_Lot, so callers that need empty lists clear them first.
		/// </summary>
		public void GetBarcodePre()
		{
			btn_Confirm.Enabled = false;
			btn_Stop.Enabled = false;
			btn_End.Enabled = true;

			HTdevProj.Common.ClearAllMsg(panel2);
			lbl_User.Text = Define.Global.workerName.Trim();
			
			txt_Case.Enabled = false;
			txt_ConNum.Enabled = false;
			cmb_WareSet.Enabled = false;
			txt_ShelfSet.Enabled = false;
			cmb_Shelf.Enabled = false;
			cmb_Lot.Enabled = false;
			comboBox3.Enabled = true;
			txt_ItemNo.Enabled = true;
			comboBox3.Visible = false;
			txt_ItemNo.Visible = true;
			cmb_Ware.Enabled = true;
			cmb_Ware.Focus();
		}
		/// <summary>
		/// Hides rather than closes, so the same form instance keeps its state and can be shown
		/// again from the menu.
		/// </summary>
		private void btn_End_Click(object sender, System.EventArgs e)
		{
			Class_Frm.FMenu.Show();
			Class_Frm.FWareMove.Hide();
		}

		/// <summary>
		/// Enter on a search result runs the same lot query as Enter in txt_ItemNo, with the part
		/// code taken from the chosen candidate.
		/// </summary>
		private void comboBox3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				Define.cStruct lotQuery = new Define.cStruct();
				lotQuery.part_code = comboBox3.SelectedItem.ToString();
				lotQuery.part_no = HTdevProj.Common.FormatString("",32);
				lotQuery.self_no = cmb_Ware.SelectedItem.ToString();
				if(Class_Frm.dataLayer.SetMixLot(Define.cConst.PLotDetail,MixWareArray,lotQuery) > 0)
				{
					comboBox3.Enabled = false;
					txt_ItemNo.Enabled = false;
					cmb_Ware.Enabled = false;

					SetComboBoxWareLot(MixWareArray,cmb_Shelf,cmb_Lot);
					cmb_WareSet.Enabled = true;
					txt_ShelfSet.Enabled = true;

					btn_Confirm.Enabled = true;
					btn_Stop.Enabled = true;
					btn_End.Enabled = false;
					// This must come after SetComboBoxWareLot: selecting shelf 0 fires
					// cmb_Shelf_SelectedIndexChanged, which fills the name, per-case count and
					// lots, and that in turn fires the lot handler that pre-fills the quantities.
					cmb_Shelf.SelectedIndex = 0;

					return;
				}

				// The not-found message is shown only when Define.Global.connect is true;
				// otherwise focus just returns to the list.
				if(Define.Global.connect)
				{	
					HTdevProj.Common.ErrorMsg("指定した部品がありません！");
				}
				comboBox3.Focus();

			}

		}


		/// <summary>
		/// Up goes back to the source warehouse, F1 searches on the typed text, and Enter looks the
		/// part up directly.
		/// </summary>
		private void txt_ItemNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "Up")
			{
				cmb_Ware.Focus();
				return;
			}

			if(e.KeyCode.ToString() == "F1")
			{
				// Text that fails CheckNumberString with '#' and '-' is cleared with an error.
				// Otherwise a search hit fills comboBox3 through CheckItemNumber, and that list
				// replaces the text box for the rest of the entry.
				if(HTdevProj.Common.CheckNumberString(txt_ItemNo.Text.Trim(),'#','-'))
				{
					Define.cFrame searchFrame = Class_Frm.dataLayer.GetSearchData(Define.cConst.PsearchItem,txt_ItemNo.Text.Trim());
					if(searchFrame == null)	
					{
						txt_ItemNo.Focus();
						txt_ItemNo.SelectAll();
						return;
					}
					else
					{
						if(Class_Frm.dataLayer.CheckItemNumber(searchFrame,comboBox3) == false)
						{
							txt_ItemNo.Focus();
							txt_ItemNo.SelectAll();
							return;
						}
					}
					btn_Confirm.Enabled = false;
					txt_ItemNo.Visible = false;
					btn_Stop.Enabled = true;
					btn_End.Enabled = false;
					
					comboBox3.Enabled = true;
					comboBox3.Visible = true;
					comboBox3.SelectedIndex = 0;
					comboBox3.Focus();
					
					return;
				}
				HTdevProj.Common.ErrorMsg("正しい数字を入力してください！");

				txt_ItemNo.Text = "";
				txt_ItemNo.Focus();
			}

			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				if(txt_ItemNo.Text.Trim() != "")
				{
					// Input longer than 15 characters is replaced by HTdevProj.Common.SubString
					// starting at 10 over the trimmed length, before the lookup; shorter input is
					// used exactly as typed.
					if(txt_ItemNo.Text.Length > 15)
					{
						txt_ItemNo.Text = HTdevProj.Common.SubString(txt_ItemNo.Text,10,HTdevProj.Common.GetStringLen(txt_ItemNo.Text.Trim()));
					}

					// The query carries the part code, a 32-wide blank from FormatString as
					// part_no, and the source warehouse as self_no.
					Define.cStruct lotQuery = new Define.cStruct();
					lotQuery.part_code = txt_ItemNo.Text;
					lotQuery.part_no = HTdevProj.Common.FormatString("",32);
					lotQuery.self_no = cmb_Ware.SelectedItem.ToString();
					if(Class_Frm.dataLayer.SetMixLot(Define.cConst.PLotDetail,MixWareArray,lotQuery) > 0)
					{
						comboBox3.Enabled = false;
						txt_ItemNo.Enabled = false;
						cmb_Ware.Enabled = false;

						SetComboBoxWareLot(MixWareArray,cmb_Shelf,cmb_Lot);
						cmb_WareSet.Enabled = true;
						txt_ShelfSet.Enabled = true;

						btn_Confirm.Enabled = true;
						btn_Stop.Enabled = true;
						btn_End.Enabled = false;
						cmb_Shelf.SelectedIndex = 0;

						return;
					}
					if(Define.Global.connect)
					{	
						HTdevProj.Common.ErrorMsg("指定した部品がありません！");
					}
					txt_ItemNo.Text = "";
					txt_ItemNo.Focus();
				}
			}
		}

		/// <summary>
		/// Reads the cMixLotData at the selected index and copies its shelf into txt_ShelfSet as
		/// the default destination shelf. numInCase is a scaled integer string divided by 10^point:
		/// with point 2, "1250" displays as "12.50".
		/// </summary>
		private void cmb_Shelf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmb_Shelf.SelectedIndex >= 0)
			{
				Define.cMixLotData mixLot = new Define.cMixLotData();
				mixLot = (Define.cMixLotData)MixWareArray.getItem(cmb_Shelf.SelectedIndex);
				txt_ShelfSet.Text = cmb_Shelf.SelectedItem.ToString().Trim();			
				txt_ItemName.Text = mixLot.itemName.Trim();
				double number = HTdevProj.Common.StringConvInt(mixLot.numInCase.Trim()) / Math.Pow(10,(double)Class_Frm.dataLayer.systemParam[0].point);
				txt_caseNo.Text = number.ToString("F"+Class_Frm.dataLayer.systemParam[0].point.ToString());
				// A zero per-case count means only a loose amount can be entered. This enabled
				// pair is what cmb_Lot_SelectedIndexChanged tests to decide how to split the
				// stock.
				if(HTdevProj.Common.StringConvInt(mixLot.numInCase.Trim()) == 0)
				{
					txt_Case.Enabled = false;
					txt_ConNum.Enabled = true;
				}
				else
				{
					txt_Case.Enabled = true;
					txt_ConNum.Enabled = true;
				}
				// txt_caseNo is already set at this point, and it must be, because the lot handler
				// fired by the selection below reads it back.
				LotDetailArray = mixLot.LotArray;
				cmb_Lot.Items.Clear();
				for(int i = 0; i < LotDetailArray.Length; i++)
				{
					Define.cLotDetailData detailData = new Define.cLotDetailData();
					detailData = (Define.cLotDetailData)LotDetailArray.getItem(i);
					cmb_Lot.Items.Add(detailData.lotNo);
				}
				cmb_Lot.SelectedIndex = 0;
			}
		}
		


		/// <summary>
		/// Rebuilds the scaled per-case count from txt_caseNo and splits the lot's scaled stock
		/// into whole cases and a remainder. With point 2, per-case 1250 and stock 4000: caseNum =
		/// 3, comNum = 4000 − 3750 = 250, so Case shows "3" and the loose box shows "2.50".
		/// </summary>
		private void cmb_Lot_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double sum = 0;
			int caseNum = 0;
			double comNum = 0;
			int inNum = Convert.ToInt32(HTdevProj.Common.StringConvDbl(txt_caseNo.Text) * Math.Pow(10,(double)Class_Frm.dataLayer.systemParam[0].point));

			if(cmb_Lot.SelectedIndex >= 0)
			{
				Define.cLotDetailData detailData = new Define.cLotDetailData();
				detailData = (Define.cLotDetailData)LotDetailArray.getItem(cmb_Lot.SelectedIndex);
				sum = detailData.itemNum;
				double number = sum / Math.Pow(10,(double)Class_Frm.dataLayer.systemParam[0].point);
				txt_sum.Text = number.ToString("F"+Class_Frm.dataLayer.systemParam[0].point.ToString());
				txt_Period.Text = detailData.period;

				if(inNum > 0)
				{
					caseNum = (int)(sum / inNum);
					comNum = Convert.ToInt32(sum - (inNum * caseNum));
				}
				else
				{
					// A zero per-case count would make the division meaningless, so all stock goes
					// to the loose amount.
					caseNum = 0;
					comNum = sum;
					
				}

				// When cases are disabled, the whole stock is put in the loose box and Case shows
				// "0".
				if(txt_Case.Enabled == false && txt_ConNum.Enabled == true)
				{
					txt_Case.Text = "0";
					double number1 = sum / Math.Pow(10,(double)Class_Frm.dataLayer.systemParam[0].point);
					txt_ConNum.Text = number1.ToString("F"+Class_Frm.dataLayer.systemParam[0].point.ToString());
				}
				else if(txt_Case.Enabled == true && txt_ConNum.Enabled == false)
				{
					txt_Case.Text = caseNum.ToString().Trim();
					txt_ConNum.Text = 0.ToString("F"+Class_Frm.dataLayer.systemParam[0].point.ToString());
				}
				else
				{
					txt_Case.Text = caseNum.ToString().Trim();
					double number1 = comNum / Math.Pow(10,(double)Class_Frm.dataLayer.systemParam[0].point);
					txt_ConNum.Text = number1.ToString("F"+Class_Frm.dataLayer.systemParam[0].point.ToString());
				}
				// Focus goes to the first editable quantity box. ReadOnly comes from the
				// destination warehouse (cmb_WareSet_SelectedIndexChanged), so when both boxes are
				// read-only focus lands on the destination shelf.
				if(txt_Case.Enabled == true && txt_Case.ReadOnly == false)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				else if(txt_ConNum.Enabled == true && txt_ConNum.ReadOnly == false)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
				else
				{
					txt_ShelfSet.Focus();
					txt_ShelfSet.SelectAll();
				}
			}
		}

		/// <summary>
		/// Right and Enter go to the loose amount if it is enabled, and Up goes to the destination
		/// shelf. Enter with the loose amount disabled returns to the shelf list.
		/// </summary>
		private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "Right")
			{
				if(txt_ConNum.Enabled == true)
				{
					txt_ConNum.SelectAll();
					txt_ConNum.Focus();
				}
			}
			if(e.KeyCode.ToString() == "Up")
			{
				txt_ShelfSet.Focus();
				txt_ShelfSet.SelectAll();
			}
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				if(txt_ConNum.Enabled == true)
				{
					txt_ConNum.SelectAll();
					txt_ConNum.Focus();
				}
				else
				{
					cmb_Shelf.Focus();
				}
			}
		}

		/// <summary>
		/// Left goes to cases if enabled, Up goes to the destination shelf, and Enter returns to
		/// the shelf list.
		/// </summary>
		private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "Left")
			{
				if(txt_Case.Enabled == true)
				{
					txt_Case.SelectAll();
					txt_Case.Focus();
				}
			}
			if(e.KeyCode.ToString() == "Up")
			{
				txt_ShelfSet.Focus();
				txt_ShelfSet.SelectAll();
			}
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				cmb_Shelf.Focus();
			}
		}

		private void cmb_WareSet_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				txt_ShelfSet.SelectAll();
				txt_ShelfSet.Focus();
			}
		}

		/// <summary>
		/// Looks up the chosen destination warehouse: attribute 2 gives the label text. Attribute 3
		/// equal to "0" makes both quantity boxes read-only, so the pre-filled split is sent as it
		/// stands.
		/// </summary>
		private void cmb_WareSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string temp = cmb_WareSet.SelectedItem.ToString();	
			lbl_WareSet.Text = Class_Frm.dataLayer.SearchWareHouse(temp,2).Trim();
			string lot = Class_Frm.dataLayer.SearchWareHouse(temp,3).Trim();	
			if(lot == "0")
			{
				txt_ConNum.ReadOnly = true;
				txt_Case.ReadOnly = true;
			}
			else
			{
				txt_ConNum.ReadOnly = false;
				txt_Case.ReadOnly = false;
			}

		}

		/// <summary>
		/// Looks up the source warehouse by combo index, so cmb_Ware's order has to match the data
		/// layer's list. Its freeLocal and mix values filter the destination list, and selecting
		/// entry 0 fires the destination handler.
		/// </summary>
		private void cmb_Ware_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Define.cWareHouse temp = new Define.cWareHouse();
			temp = Class_Frm.dataLayer.GetWareHouse(cmb_Ware.SelectedIndex);
			if(Class_Frm.dataLayer.SetWareNo(cmb_WareSet,temp.freeLocal,temp.mix) > 0)
			{
				cmb_WareSet.SelectedIndex = 0;
			}

			lbl_Ware.Text = Class_Frm.dataLayer.SearchWareHouse(cmb_Ware.SelectedItem.ToString(),2).Trim();

		}

		/// <summary>
		/// Down and Enter move to the first editable quantity box, or back to the shelf list if
		/// none is editable; Up moves to the destination warehouse.
		/// </summary>
		private void txt_ShelfSet_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "Down" || e.KeyCode.ToString() == Keys.Return.ToString())
			{
				if(txt_Case.Enabled == true && txt_Case.ReadOnly == false)
				{
					txt_Case.SelectAll();
					txt_Case.Focus();
				}
				else if(txt_ConNum.Enabled == true &&txt_ConNum.ReadOnly == false)
				{
					txt_ConNum.SelectAll();
					txt_ConNum.Focus();
				}
				else
				{
					cmb_Shelf.Focus();
				}
			}
			if(e.KeyCode.ToString() == "Up")
			{
				cmb_WareSet.Focus();
			}
		}

		/// <summary>
		/// Enter moves to whichever part entry control is currently visible.
		/// </summary>
		private void cmb_Ware_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				if(txt_ItemNo.Visible)
				{
					txt_ItemNo.Focus();
					txt_ItemNo.SelectAll();
				}
				else
				{
					comboBox3.Focus();
				}
			}
		}

		private void cmb_Shelf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "Down" || e.KeyCode.ToString() == Keys.Return.ToString())
			{
				cmb_Lot.Focus();
			}
		}

		/// <summary>
		/// Up returns to the shelf list; Down and Enter move on to the destination warehouse.
		/// </summary>
		private void cmb_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "Up")
			{
				cmb_Shelf.Focus();
				return;
			}
			if(e.KeyCode.ToString() == "Down" || e.KeyCode.ToString() == Keys.Return.ToString())
			{
				cmb_WareSet.Focus();
			}
		}

		/// <summary>
		/// Clears the shelf and lot lists here because GetBarcodePre leaves them filled.
		/// </summary>
		private void btn_Stop_Click(object sender, System.EventArgs e)
		{
			cmb_Shelf.Items.Clear();
			cmb_Lot.Items.Clear();
			GetBarcodePre();
		}

		/// <summary>
		/// The scaled loose amount may not exceed 999999, which fits six digits.
		/// </summary>
		private void btn_Confirm_Click(object sender, System.EventArgs e)
		{

			if(Convert.ToInt32(HTdevProj.Common.StringConvDbl(txt_ConNum.Text) * Math.Pow(10,(double)Class_Frm.dataLayer.systemParam[0].point)) > 999999)
			{
				HTdevProj.Common.ErrorMsg("実績個数に1000Kg以下の正数を入力して下さい。");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}
			// The total is cases × per-case plus the loose amount, then scaled. With point 2: 3 ×
			// 12.50 + 2.50 = 40.00, giving move 4000 and inst_no "004000".
			double inum = HTdevProj.Common.StringConvInt(txt_Case.Text) * HTdevProj.Common.StringConvDbl(txt_caseNo.Text) + HTdevProj.Common.StringConvDbl(txt_ConNum.Text);
			int move = Convert.ToInt32(inum * Math.Pow(10,(double)Class_Frm.dataLayer.systemParam[0].point));
			if(!Class_Frm.dataLayer.CheckWareHouse(txt_ShelfSet.Text.Trim()))
			{
				HTdevProj.Common.ErrorMsg("正しい棚番を入力してください！");
				txt_ShelfSet.Focus();
				txt_ShelfSet.SelectAll();
				return;
			}
			// Record fields carry the move: part_name_div and part_name are the source warehouse
			// and shelf, Lot1 and Lot2 the destination, unit_weight the lot number, and inst_no
			// the quantity.
			Define.cStruct moveData = new Define.cStruct();
			if(txt_ItemNo.Visible)
			{
				moveData.part_code = txt_ItemNo.Text;
			}
			else
			{
				moveData.part_code = comboBox3.SelectedItem.ToString();
			}
			moveData.part_no = HTdevProj.Common.FormatString("",32);
			moveData.part_name_div = cmb_Ware.SelectedItem.ToString();
			moveData.part_name = cmb_Shelf.SelectedItem.ToString();
			moveData.Lot1 = cmb_WareSet.SelectedItem.ToString();
			moveData.Lot2 = txt_ShelfSet.Text;
			moveData.unit_weight = cmb_Lot.SelectedItem.ToString();
			moveData.period = txt_Period.Text;
			// D6 for non-negative values and D5 plus the minus sign for negative ones both give
			// six characters, e.g. -42 becomes "-00042".
			if(move>=0){
				moveData.inst_no = move.ToString("D6");
			}
			else{
				moveData.inst_no = move.ToString("D5");
			}

			if(moveData.part_name_div.Trim() == moveData.Lot1 && moveData.part_name.Trim() == moveData.Lot2)
			{
				HTdevProj.Common.ErrorMsg("同じ棚番へ移動することができません！");
				cmb_WareSet.Focus();
				return;
			}

			// A negative result returns with all inputs kept. 111 (shelf not found) and 112 (shelf
			// not free) send focus back to the destination shelf. Any other value counts as
			// success and resets the form.
			int ret = Class_Frm.dataLayer.SendWareMoveData(moveData,Define.cConst.PWareMove);
			if(ret < 0)
			{
				return;
			}
			if(ret == 112)
			{
				HTdevProj.Common.ErrorMsg("指定の棚番が空いてません！");
				txt_ShelfSet.Focus();
				txt_ShelfSet.SelectAll();
				return;
			}
			if(ret == 111)
			{
				HTdevProj.Common.ErrorMsg("指定の棚番がありません！");
				txt_ShelfSet.Focus();
				txt_ShelfSet.SelectAll();
				return;
			}
			cmb_Shelf.Items.Clear();
			cmb_Lot.Items.Clear();
			GetBarcodePre();
		}


		/// <summary>
		/// Fills the shelf list from each entry's wareNo in array order, keeping indexes aligned
		/// with the array. An empty array leaves both combos empty and disabled. The lot combo is
		/// only enabled here; cmb_Shelf_SelectedIndexChanged fills it.
		/// </summary>
		private void SetComboBoxWareLot(Tool.ObjArray WareArray,ComboBox wareCMB,ComboBox lotCMB)
		{
			wareCMB.Items.Clear();

			if(WareArray.Length == 0)
			{
				wareCMB.Enabled = false;
				lotCMB.Enabled = false;
				return;
			}

			wareCMB.Enabled = true;
			lotCMB.Enabled = true;

			for(int i = 0; i < WareArray.Length; i++)
			{
				Define.cMixLotData mixLot = new Define.cMixLotData();
				mixLot = (Define.cMixLotData)WareArray.getItem(i);
				wareCMB.Items.Add(mixLot.wareNo);
			}
		}
	}
}
