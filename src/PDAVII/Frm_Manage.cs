/*
 * Runs a handheld screen that moves a quantity of one part from the warehouse shown in txt_Ware to
 * the one in txt_WareSet, then prints labels for the move. The steps run in a fixed order.
 * GetBarcodePre resets the screen. An item code, typed or picked from comboBox3 after an F1
 * search, is looked up into cf. The lots for that part are loaded into MixWareArray and cmb_Lot, a
 * lot is typed or picked, and quantities are entered. btn_Confirm_Click then validates the input,
 * calls SendHis for stock-out and then stock-in, and prints. Buttons and fields are enabled stage
 * by stage, so each step opens only after the one before it succeeds; F5 in each text field with a
 * key handler reprints instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tool;
using Define;
using HTdevProj;

namespace PDAVII
{
	/// <summary>
	/// Frm_Manage.
	/// </summary>
	public class Frm_Manage : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Button btn_End;
		protected System.Windows.Forms.Button btn_Stop;
		protected System.Windows.Forms.Button btn_Confirm;
		protected System.Windows.Forms.Panel panel3;
		protected System.Windows.Forms.Label lbl_User;
		protected System.Windows.Forms.Label label13;
		protected System.Windows.Forms.Label label14;
		protected System.Windows.Forms.Label label33;
		protected System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.Label label5;
		protected System.Windows.Forms.TextBox txt_Day;
		protected System.Windows.Forms.Label label8;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.TextBox txt_WareSet;
		protected System.Windows.Forms.TextBox txt_Lot;
		protected System.Windows.Forms.TextBox txt_Ware;
		protected System.Windows.Forms.Label lbl_WareSet;
		protected System.Windows.Forms.Label lbl_Ware;
		protected System.Windows.Forms.ComboBox cmb_Lot;
		protected System.Windows.Forms.Label lbl_LotNo;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.ComboBox comboBox3;
		protected System.Windows.Forms.TextBox txt_sum;
		protected System.Windows.Forms.Label label9;
		protected System.Windows.Forms.TextBox txt_ItemName;
		protected System.Windows.Forms.Label lbl_ItemName;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.TextBox txt_caseNo;
		protected System.Windows.Forms.Label label4;
		protected System.Windows.Forms.TextBox txt_ConNum;
		protected System.Windows.Forms.TextBox txt_Case;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label label23;
		protected System.Windows.Forms.TextBox txt_ItemNo;
		protected System.Windows.Forms.Label lbl_ItemNo;
		protected System.Windows.Forms.TextBox txt_Print;
		protected System.Windows.Forms.Label label16;
		/// <summary>
		/// Result of the item lookup for the current part; its fields feed the lot query, the
		/// confirm step and every record built in SendHis, so it must be set before Confirm is
		/// enabled.
		/// </summary>
		private cStruct cf;
		/// <summary>
		/// Query key for SetMixLot, refilled from cf on each successful item lookup, with cf's
		/// fields moved into differently named slots.
		/// </summary>
		private cStruct strcf;
		protected System.Windows.Forms.Label label3;
		/// <summary>
		/// Lot groups for the current part: each entry is a cMixLotData whose LotArray holds
		/// cLotDetailData items; the lot searches and the lot combo box all walk this two-level
		/// structure.
		/// </summary>
		private ObjArray MixWareArray;

		public Frm_Manage()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			cf = new cStruct();
			strcf = new cStruct();
			MixWareArray = new ObjArray();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// No resources are freed here beyond what the base form releases.
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btn_End = new System.Windows.Forms.Button();
            this.btn_Stop = new System.Windows.Forms.Button();
            this.btn_Confirm = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lbl_User = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_Print = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_Day = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_WareSet = new System.Windows.Forms.TextBox();
            this.txt_Lot = new System.Windows.Forms.TextBox();
            this.txt_Ware = new System.Windows.Forms.TextBox();
            this.lbl_WareSet = new System.Windows.Forms.Label();
            this.lbl_Ware = new System.Windows.Forms.Label();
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
            this.txt_ConNum = new System.Windows.Forms.TextBox();
            this.txt_Case = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.txt_ItemNo = new System.Windows.Forms.TextBox();
            this.lbl_ItemNo = new System.Windows.Forms.Label();
            // 
            // btn_End
            // 
            this.btn_End.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.btn_End.Location = new System.Drawing.Point(184, 273);
            this.btn_End.Size = new System.Drawing.Size(40, 40);
            this.btn_End.Text = "終了";
            this.btn_End.Click += new System.EventHandler(this.btn_End_Click);
            // 
            // btn_Stop
            // 
            this.btn_Stop.Enabled = false;
            this.btn_Stop.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.btn_Stop.Location = new System.Drawing.Point(96, 273);
            this.btn_Stop.Size = new System.Drawing.Size(40, 40);
            this.btn_Stop.Text = "中断";
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Enabled = false;
            this.btn_Confirm.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.btn_Confirm.Location = new System.Drawing.Point(16, 273);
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
            this.label16.Text = "工程管理";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Moccasin;
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.txt_Print);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.txt_Day);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.txt_WareSet);
            this.panel2.Controls.Add(this.txt_Lot);
            this.panel2.Controls.Add(this.txt_Ware);
            this.panel2.Controls.Add(this.lbl_WareSet);
            this.panel2.Controls.Add(this.lbl_Ware);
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
            this.panel2.Controls.Add(this.txt_ConNum);
            this.panel2.Controls.Add(this.txt_Case);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.txt_ItemNo);
            this.panel2.Controls.Add(this.lbl_ItemNo);
            this.panel2.Location = new System.Drawing.Point(0, 25);
            this.panel2.Size = new System.Drawing.Size(240, 248);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(211, 214);
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.Text = "日";
            // 
            // txt_Print
            // 
            this.txt_Print.Enabled = false;
            this.txt_Print.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_Print.Location = new System.Drawing.Point(50, 208);
            this.txt_Print.MaxLength = 6;
            this.txt_Print.Size = new System.Drawing.Size(60, 23);
            this.txt_Print.Text = "";
            this.txt_Print.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Print_KeyDown);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 214);
            this.label5.Size = new System.Drawing.Size(33, 16);
            this.label5.Text = "枚数";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_Day
            // 
            this.txt_Day.Enabled = false;
            this.txt_Day.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_Day.Location = new System.Drawing.Point(149, 208);
            this.txt_Day.MaxLength = 6;
            this.txt_Day.Size = new System.Drawing.Size(60, 23);
            this.txt_Day.Text = "";
            this.txt_Day.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Day_KeyDown);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(112, 214);
            this.label8.Size = new System.Drawing.Size(33, 16);
            this.label8.Text = "日数";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(211, 187);
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.Text = "g";
            // 
            // txt_WareSet
            // 
            this.txt_WareSet.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_WareSet.Location = new System.Drawing.Point(80, 149);
            this.txt_WareSet.ReadOnly = true;
            this.txt_WareSet.Size = new System.Drawing.Size(58, 22);
            this.txt_WareSet.Text = "";
            // 
            // txt_Lot
            // 
            this.txt_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_Lot.Location = new System.Drawing.Point(50, 91);
            this.txt_Lot.Size = new System.Drawing.Size(184, 22);
            this.txt_Lot.Text = "";
            this.txt_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Lot_KeyDown);
            // 
            // txt_Ware
            // 
            this.txt_Ware.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_Ware.Location = new System.Drawing.Point(80, 3);
            this.txt_Ware.ReadOnly = true;
            this.txt_Ware.Size = new System.Drawing.Size(58, 22);
            this.txt_Ware.Text = "";
            // 
            // lbl_WareSet
            // 
            this.lbl_WareSet.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.lbl_WareSet.Location = new System.Drawing.Point(140, 152);
            this.lbl_WareSet.Size = new System.Drawing.Size(88, 16);
            // 
            // lbl_Ware
            // 
            this.lbl_Ware.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.lbl_Ware.Location = new System.Drawing.Point(140, 8);
            this.lbl_Ware.Size = new System.Drawing.Size(88, 16);
            // 
            // cmb_Lot
            // 
            this.cmb_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.cmb_Lot.Location = new System.Drawing.Point(50, 91);
            this.cmb_Lot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Lot.Size = new System.Drawing.Size(184, 23);
            this.cmb_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_Lot_KeyDown);
            this.cmb_Lot.SelectedIndexChanged += new System.EventHandler(this.cmb_Lot_SelectedIndexChanged);
            // 
            // lbl_LotNo
            // 
            this.lbl_LotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.lbl_LotNo.Location = new System.Drawing.Point(4, 97);
            this.lbl_LotNo.Size = new System.Drawing.Size(49, 16);
            this.lbl_LotNo.Text = "ロットNo";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(4, 7);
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
            this.txt_sum.Location = new System.Drawing.Point(153, 120);
            this.txt_sum.ReadOnly = true;
            this.txt_sum.Size = new System.Drawing.Size(79, 22);
            this.txt_sum.Text = "";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(109, 127);
            this.label9.Size = new System.Drawing.Size(45, 16);
            this.label9.Text = "在庫数";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_ItemName
            // 
            this.txt_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_ItemName.Location = new System.Drawing.Point(50, 62);
            this.txt_ItemName.MaxLength = 20;
            this.txt_ItemName.ReadOnly = true;
            this.txt_ItemName.Size = new System.Drawing.Size(184, 22);
            this.txt_ItemName.Text = "";
            // 
            // lbl_ItemName
            // 
            this.lbl_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.lbl_ItemName.Location = new System.Drawing.Point(4, 67);
            this.lbl_ItemName.Size = new System.Drawing.Size(48, 16);
            this.lbl_ItemName.Text = "品名";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 157);
            this.label1.Size = new System.Drawing.Size(76, 16);
            this.label1.Text = "移動先倉庫";
            // 
            // txt_caseNo
            // 
            this.txt_caseNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_caseNo.Location = new System.Drawing.Point(50, 120);
            this.txt_caseNo.ReadOnly = true;
            this.txt_caseNo.Size = new System.Drawing.Size(58, 22);
            this.txt_caseNo.Text = "";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(4, 127);
            this.label4.Size = new System.Drawing.Size(32, 16);
            this.label4.Text = "入数";
            // 
            // txt_ConNum
            // 
            this.txt_ConNum.Enabled = false;
            this.txt_ConNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_ConNum.Location = new System.Drawing.Point(148, 178);
            this.txt_ConNum.MaxLength = 6;
            this.txt_ConNum.Size = new System.Drawing.Size(60, 23);
            this.txt_ConNum.Text = "";
            this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
            // 
            // txt_Case
            // 
            this.txt_Case.Enabled = false;
            this.txt_Case.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_Case.Location = new System.Drawing.Point(50, 178);
            this.txt_Case.MaxLength = 6;
            this.txt_Case.Size = new System.Drawing.Size(60, 23);
            this.txt_Case.Text = "";
            this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(4, 187);
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.Text = "移動数";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(112, 187);
            this.label23.Size = new System.Drawing.Size(40, 16);
            this.label23.Text = "ケース";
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
            // lbl_ItemNo
            // 
            this.lbl_ItemNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.lbl_ItemNo.Location = new System.Drawing.Point(4, 37);
            this.lbl_ItemNo.Size = new System.Drawing.Size(72, 16);
            this.lbl_ItemNo.Text = "部品コード";
            // 
            // Frm_Manage
            // 
            this.BackColor = System.Drawing.Color.Moccasin;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btn_End);
            this.Controls.Add(this.btn_Stop);
            this.Controls.Add(this.btn_Confirm);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Frm_Manage";

        }
		#endregion

		/// <summary>
		/// Entry point for showing the screen: it resets all inputs first, then relabels the item
		/// fields.
		/// </summary>
		public void LoadIn()
		{
			GetBarcodePre();
			ChangeName();
		}

		public void ChangeName()
		{
			// Relabels the item-code and item-name captions through the data layer using the
			// indices 1 and 3; the mapping of these indices lives in the data layer.
			Class_Frm.dataLayer.ChangeName(lbl_ItemNo,1);
		
			Class_Frm.dataLayer.ChangeName(lbl_ItemName,3);
		}
		
		public void GetBarcodePre()
		{
			// Returns the screen to its first stage: only End is usable, lot, quantity,
			// print-count and day fields are disabled, and the text item field is shown instead of
			// the search combo.
			btn_Confirm.Enabled = false;
			btn_Stop.Enabled = false;
			btn_End.Enabled = true;
			Common.ClearAllMsg(panel2);
			lbl_User.Text = Global.workerName.Trim();
			txt_Case.Enabled = false;
			txt_ConNum.Enabled = false;
			txt_Lot.Visible = true;
			txt_Lot.Enabled = false;
			cmb_Lot.Visible = false;
			cmb_Lot.Enabled = false;
			comboBox3.Enabled = true;
			txt_ItemNo.Enabled = true;
			comboBox3.Visible = false;
			txt_ItemNo.Visible = true;
			txt_Print.Enabled = false;
			txt_Day.Enabled = false;

			// Both warehouse lookups must return a positive value before item entry is allowed;
			// because of the short-circuit, the destination lookup is skipped when the source
			// lookup fails.
			if((Class_Frm.dataLayer.SetWareText(txt_Ware, lbl_Ware, 1)>0)&&
				(Class_Frm.dataLayer.SetWareText(txt_WareSet, lbl_WareSet, 2)>0))
			{		
				txt_ItemNo.Focus();
			}
			else
			{
				// Without both warehouses the operator can only leave via End.
				txt_ItemNo.Enabled = false;
			}
		}

		/// <summary>
		/// Prepares the quantity stage after a lot is accepted: the print count defaults to 1, the
		/// day count is blanked, and focus goes to the case field if SetCaseNum left it enabled,
		/// otherwise to the quantity field.
		/// </summary>
		private void SetDefault()
		{
			txt_Case.Text = "";
			txt_ConNum.Text = "";
			txt_Print.Enabled = true;
			txt_Print.Text = "1";
			txt_Day.Enabled = true;
			txt_Day.Text = "";
			if(txt_Case.Enabled)
			{
				txt_Case.Focus();
			}
			else
			{
				txt_ConNum.Focus();
			}
		}

		#region keyDown
		private void txt_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool found = false;
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			// F1 swaps to the lot drop-down only when lots were loaded; setting SelectedIndex to 0
			// on the freshly filled list fires cmb_Lot_SelectedIndexChanged, which fills the
			// per-case and stock figures.
			if(e.KeyCode.ToString() == "F1")
			{
				if(MixWareArray.Length>0)
				{
					txt_Lot.Visible = false;
					cmb_Lot.Enabled = true;
					cmb_Lot.Visible = true;
					cmb_Lot.SelectedIndex = 0;
					cmb_Lot.Focus();
				}
			}
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				if(txt_Lot.Text.Trim() != "")
				{		
					cMixLotData OrderData = new cMixLotData();
					cLotDetailData lotDetail = new cLotDetailData();
					// Searches every group's lots for an exact match on the trimmed text; both
					// loops break on the first hit so OrderData and lotDetail keep the matching
					// group and lot.
					for(int i=0; i<MixWareArray.Length; i++)
					{
						OrderData = (cMixLotData)MixWareArray.getItem(i);
						for(int j=0; j<OrderData.LotArray.Length; j++)
						{
							lotDetail = (cLotDetailData)OrderData.LotArray.getItem(j);
							if(lotDetail.lotNo.Trim() == this.txt_Lot.Text.Trim())
							{
								found = true;
								break;
							}
						}
						if(found)
						{
							break;
						}
					}
					if(found == false)
					{
						Common.ErrorMsg("指定したロットがありません！");
						txt_Lot.Focus();
						txt_Lot.SelectAll();
						return;
					}
					
					//入数
					double dNumInCase = (double)(Common.StringConvInt(OrderData.numInCase.Trim())) / Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[0].point);
					txt_caseNo.Text = dNumInCase.ToString("F"+Class_Frm.dataLayer.systemParam[0].point);
		
					double dSum = lotDetail.itemNum / Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[0].point);
					txt_sum.Text = dSum.ToString("F"+Class_Frm.dataLayer.systemParam[0].point);
					// Accepting the lot opens Confirm and Stop and closes End, so the operator
					// cannot leave with a half-finished move except through Stop.
					btn_Confirm.Enabled = true;
					btn_Stop.Enabled = true;
					btn_End.Enabled = false;
					txt_Lot.Enabled = false;
					SetDefault();
				}
			}
		}

		private void cmb_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter accepts the selected lot; its figures were already filled by the
			// selection-change handler.
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				btn_Confirm.Enabled = true;
				btn_Stop.Enabled = true;
				btn_End.Enabled = false;
				cmb_Lot.Enabled = false;
				SetDefault();
			}
			else if(e.KeyCode.ToString() == "F1")
			{
				// F1 returns to typed lot entry and blanks the figures so that none from the
				// drop-down remain.
				cmb_Lot.Visible = false;
				txt_Lot.Text = "";
				txt_Lot.Visible = true;
				txt_caseNo.Text = "";
				txt_sum.Text = "";
				txt_Lot.Focus();
			}
		}
		
		private void txt_ItemNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			// F1 searches for item codes matching the typed text, which may contain only digits
			// and the characters '#' and '-'; the matches go into comboBox3.
			if((txt_ItemNo.Text.Trim() != "") && (e.KeyCode.ToString() == "F1"))
			{
				if(Common.CheckNumberString(txt_ItemNo.Text.Trim(), '#', '-'))
				{
					cFrame f0009 = Class_Frm.dataLayer.GetSearchData(cConst.PsearchItem, txt_ItemNo.Text.Trim());
					if(f0009 == null)
					{
						Common.ErrorMsg("通信エラー！");
						txt_ItemNo.Focus();
						txt_ItemNo.SelectAll();
						return;
					}
					// When CheckItemNumber rejects the search result, the typed text stays
					// selected for retry.
					if(!Class_Frm.dataLayer.CheckItemNumber(f0009, comboBox3))
					{
						txt_ItemNo.Focus();
						txt_ItemNo.SelectAll();
						return;
					}
			
					txt_ItemNo.Visible = false;
					comboBox3.Enabled = true;
					comboBox3.Visible = true;
					// The combo opens on its first match; Enter in comboBox3_KeyDown then performs
					// the same lookup as Enter here.
					comboBox3.SelectedIndex = 0;
					comboBox3.Focus();
				}
				else
				{
					Common.ErrorMsg("正しい数字を入力してください！");
					txt_ItemNo.Text = "";
					txt_ItemNo.Focus();
				}
			}
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				if(txt_ItemNo.Text.Trim() != "")
				{	
					// Scans longer than 15 characters are cut with Common.SubString starting at
					// offset 10 before the lookup.
					if(txt_ItemNo.Text.Length > 15)
					{
						txt_ItemNo.Text = Common.SubString(txt_ItemNo.Text, 10, Common.GetStringLen(txt_ItemNo.Text.Trim()));
					}
					cf = Class_Frm.dataLayer.GetBCRData(cConst.parts, txt_ItemNo.Text.Trim(), "21", false);
					// A zero-stock error code is reported separately from "not found"; when
					// Global.connect is false, both cases are shown as a communication error
					// instead.
					if((cf != null) && (cf.errCode != null) && (cf.errCode.Trim() == cConst.ERR_ZERO_DETAIL))
					{						
						if(Global.connect)
							Common.ErrorMsg("該当商品の理論在庫数がゼロのため、出庫/棚卸することができません。");
						else
							Common.ErrorMsg("通信エラー！");
					    txt_ItemNo.Text = "";
						txt_ItemNo.Focus();
						return;
					}

					// The part's first two Lot1 characters must equal the source warehouse code,
					// and SetCaseNum, which sets up the case and quantity fields for that
					// warehouse, must not return a negative value.
					if((cf == null) || 
						(Common.SubString(cf.Lot1, 0, 2) != txt_Ware.Text.Trim()) ||
						(Class_Frm.dataLayer.SetCaseNum(Common.SubString(cf.Lot1, 0, 2).Trim(), 2, txt_Case, txt_ConNum) < 0))
					{
						if(Global.connect)
							Common.ErrorMsg("指定した部品がありません！");
						else
							Common.ErrorMsg("通信エラー！");
						txt_ItemNo.Text = "";
						txt_ItemNo.Focus();
						return;
					}

					// Characters 4–7 and 8–11 of data_no select the unit names for the case count
					// and the quantity captions.
					label23.Text = Class_Frm.dataLayer.GetUnitName(Common.SubString(cf.data_no,4,4));
					label2.Text = Class_Frm.dataLayer.GetUnitName(Common.SubString(cf.data_no,8,4));
					txt_ItemName.Text = cf.part_name_div.Trim();
					txt_ItemNo.Enabled = false;

					strcf.part_code = cf.self_no;
					strcf.part_no = cf.part_code;
					strcf.self_no = cf.Lot1;
					// Lots are loaded for the part; the drop-down is refilled only when some were
					// found, yet lot entry is opened in either case.
					if(Class_Frm.dataLayer.SetMixLot(cConst.PLotDetail, MixWareArray, strcf) > 0)
					{
						SetComboBoxWareLot(MixWareArray, cmb_Lot);
					}		
					
					txt_Lot.Enabled = true;
					txt_Lot.Focus();		
				}
			}
		}

		private void txt_Print_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			// Enter and Right move from print count to day count; Up goes back to whichever
			// quantity field SetDefault left enabled.
			if((e.KeyCode.ToString() == Keys.Return.ToString())||(e.KeyCode.ToString() == "Right"))
			{
				txt_Day.Focus();
				txt_Day.SelectAll();
			}
			if(e.KeyCode.ToString() == "Up")
			{
				if(txt_Case.Enabled)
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

		private void txt_Day_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			// Left and Enter both return from day count to print count, so Enter cycles between
			// the two fields.
			if((e.KeyCode.ToString() == "Left")||(e.KeyCode.ToString() == Keys.Return.ToString()))
			{
				txt_Print.Focus();
				txt_Print.SelectAll();
			}
			if(e.KeyCode.ToString() == "Up")
			{
				if(txt_Case.Enabled)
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

		private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			// Right and Enter move to the quantity field only when it is enabled; otherwise Enter
			// skips to the print count.
			if((e.KeyCode.ToString() == "Right") && (txt_ConNum.Enabled))
			{
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
			}
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				if(txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
				else
				{
					txt_Print.Focus();
					txt_Print.SelectAll();
				}
			}
			if(e.KeyCode.ToString() == "Down")
			{
				txt_Print.Focus();
				txt_Print.SelectAll();
			}
		}

		private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
			if((e.KeyCode.ToString() == "Left") && (txt_Case.Enabled))
			{
				txt_Case.Focus();
				txt_Case.SelectAll();
			}
			if((e.KeyCode.ToString() == Keys.Return.ToString())||(e.KeyCode.ToString() == "Down"))
			{
				txt_Print.Focus();
				txt_Print.SelectAll();
			}
		}

		/// <summary>
		/// Mirrors the Enter path of txt_ItemNo_KeyDown for a code picked from the search list,
		/// keeping focus on the combo instead of clearing text on failure; F1 returns to typed
		/// entry.
		/// </summary>
		private void comboBox3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == "F1")
			{
				comboBox3.Visible = false;
				txt_ItemNo.Text = "";
				txt_ItemNo.Visible = true;
				txt_ItemNo.Focus();
			}

			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				cf = Class_Frm.dataLayer.GetBCRData(cConst.parts, comboBox3.SelectedItem.ToString(), "21", false);
				if((cf != null) && (cf.errCode != null) && (cf.errCode.Trim() == cConst.ERR_ZERO_DETAIL))
				{						
					if(Global.connect)
						Common.ErrorMsg("該当商品の理論在庫数がゼロのため、出庫/棚卸することができません。");
					else
						Common.ErrorMsg("通信エラー！");
					comboBox3.Focus();
					return;
				}
				if((cf == null) || 
					(Common.SubString(cf.Lot1, 0, 2) != txt_Ware.Text.Trim()) ||
					(Class_Frm.dataLayer.SetCaseNum(Common.SubString(cf.Lot1, 0, 2).Trim(), 2, txt_Case, txt_ConNum) < 0))
				{
					if(Global.connect)
						Common.ErrorMsg("指定した部品がありません！");
					else
						Common.ErrorMsg("通信エラー！");
					comboBox3.Focus();
					return;
				}
					
				label23.Text = Class_Frm.dataLayer.GetUnitName(Common.SubString(cf.data_no,4,4));
				label2.Text = Class_Frm.dataLayer.GetUnitName(Common.SubString(cf.data_no,8,4));
				txt_ItemName.Text = cf.part_name_div.Trim();
				comboBox3.Enabled = false;

				strcf.part_code = cf.self_no;
				strcf.part_no = cf.part_code;
				strcf.self_no = cf.Lot1;
				if(Class_Frm.dataLayer.SetMixLot(cConst.PLotDetail, MixWareArray, strcf) > 0)
				{
					SetComboBoxWareLot(MixWareArray, cmb_Lot);
				}		
					
				txt_Lot.Enabled = true;
				txt_Lot.Focus();		
			}
		}
		#endregion

		/// <summary>
		/// Flattens all lots of all groups into the combo, in group order; with no groups the combo
		/// is left empty and disabled.
		/// </summary>
		private void SetComboBoxWareLot(ObjArray WareArray, ComboBox lotCMB)
		{
			lotCMB.Items.Clear();
			lotCMB.Enabled = true;

			if(WareArray.Length == 0)
			{
				lotCMB.Enabled = false;
			}
			else
			{
				for(int i = 0; i < WareArray.Length; i++)
				{
					cMixLotData OrderData = new cMixLotData();
					OrderData = (cMixLotData)WareArray.getItem(i);

					for(int j = 0; j < OrderData.LotArray.Length; j++)
					{
						cLotDetailData lotDetail = new cLotDetailData();
						lotDetail = (cLotDetailData)OrderData.LotArray.getItem(j);
						lotCMB.Items.Add(lotDetail.lotNo);
					}
				}
			}	
		}

		#region click
		/// <summary>
		/// Abandons the current move and returns to the item stage; nothing has been sent at this
		/// point.
		/// </summary>
		private void btn_Stop_Click(object sender, System.EventArgs e)
		{
			GetBarcodePre();
		}

		private void btn_End_Click(object sender, System.EventArgs e)
		{
			// Leaves to the menu form; the current inputs stay on this form until the next
			// GetBarcodePre.
			Class_Frm.FMenu.Show();
			Class_Frm.FManage.Hide();
		}

		private void cmb_Lot_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A null selection occurs while the combo's items are being cleared and refilled, so
			// the handler returns early.
			if(this.cmb_Lot.SelectedItem == null)
			{
				return;
			}
			bool found = false;
			cMixLotData OrderData = new cMixLotData();
			cLotDetailData lotDetail = new cLotDetailData();
			for(int i=0; i<MixWareArray.Length; i++)
			{
				OrderData = (cMixLotData)MixWareArray.getItem(i);
				for(int j=0; j<OrderData.LotArray.Length; j++)
				{
					lotDetail = (cLotDetailData)OrderData.LotArray.getItem(j);
					if(this.cmb_Lot.SelectedItem.ToString() == lotDetail.lotNo)
					{
						found = true;
						break;
					}
				}
				if(found)
				{
					break;
				}
			}

			double dNumInCase = (double)(Common.StringConvInt(OrderData.numInCase.Trim())) / Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[0].point);
			txt_caseNo.Text = dNumInCase.ToString("F"+Class_Frm.dataLayer.systemParam[0].point);

			double dSum = lotDetail.itemNum / Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[0].point);
			txt_sum.Text = dSum.ToString("F"+Class_Frm.dataLayer.systemParam[0].point);
		}

		/// <summary>
		/// Validates the entries in a fixed order (print count, days, quantity, its upper limit,
		/// cases), sends stock-out and then stock-in, and prints labels only when both sends
		/// succeed.
		/// </summary>
		private void btn_Confirm_Click(object sender, System.EventArgs e)
		{
			string szNum = txt_ConNum.Text;
			string szCase = txt_Case.Text;

			string szLot,szLot2;
			string szOdNo = "";
			string szItemNo = "";
			DateTime dt = Common.GetSystemTime();

			//発行枚数
			if(txt_Print.Text.Trim() == "" || Common.StringConvInt(txt_Print.Text) == 0)
			{
				Common.ErrorMsg("正しい発行枚数を入力してください！");
				txt_Print.Focus();
				txt_Print.SelectAll();
				return;
			}
			//日数
			if (txt_Day.Text.Trim() == "" || Common.StringConvInt(txt_Day.Text) < 0)
			{
				Common.ErrorMsg("正しい日数を入力してください！");
				txt_Day.Focus();
				txt_Day.SelectAll();
				return;
			}
			//実績個数
			if(Common.StringConvDbl(szNum) < 0 || !Common.CheckNumberString(szNum.Trim()))
			{
				Common.ErrorMsg("実績個数に正数を入力して下さい。");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}
			// The quantity scaled by the decimal places must fit six digits; for example, with
			// point 3, 999.999 scales to 999999 and passes, while 1000 scales to 1000000 and
			// fails.
			if(Convert.ToInt32(Common.StringConvDbl(szNum)* Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[0].point))>999999)
			{
				Common.ErrorMsg("実績個数に1000Kg以下の正数を入力して下さい。");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}
			//実績ケース数
			if(Common.StringConvInt(szCase) < 0 || !Common.CheckNumberString(szCase.Trim()))
			{
				Common.ErrorMsg("実績ｹｰｽ数に正数を入力して下さい。");
				txt_Case.Focus();
				txt_Case.SelectAll();
				return;
			}
			//入力総数
			string szSum;
			// The total equals the quantity alone when no case count was entered, or quantity plus
			// cases times units per case; for example, quantity 1.5, 2 cases and 12.00 per case
			// with point 2 give 25.5, then 2550, then "002550".
			if(Common.GetStringLen(szCase.Trim()) == 0)
			{
				int iSum = Convert.ToInt32(Common.StringConvDbl(szNum) * Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[2].point));
				szSum = iSum.ToString("D6");
			}
			else
			{
				double iSum = Common.StringConvDbl(szNum) + Common.StringConvInt(szCase) * Common.StringConvDbl(txt_caseNo.Text);
				int iReSum = Convert.ToInt32(iSum * Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[2].point));
				szSum = iReSum.ToString("D6");
			}
			//在庫数	
			int iSumH = Convert.ToInt32(Common.StringConvDbl(txt_sum.Text) * Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[2].point));
			// A total above the scaled stock figure is allowed only if the operator confirms the
			// prompt; otherwise focus returns to an entry field.
			if((iSumH < Common.StringConvInt(szSum))&&(Common.ConfirmMsg("在庫数は入力された実績数より少ないですが、確定してよろしいですか？") == false))
			{
				if(txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
				else
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
					return;
				}
				return;
			}

			string szLot1;
			// The source lot comes from whichever lot control is showing, padded to 16 characters
			// and ended with a line feed.
			if(txt_Lot.Visible)
			{
				szLot1 = Common.FormatString(txt_Lot.Text,16) + (Convert.ToChar(0x0a)).ToString();
			}
			else
			{
				szLot1 = Common.FormatString(cmb_Lot.SelectedItem.ToString(), 16) + (Convert.ToChar(0x0a)).ToString();
			}
		
			// When the source warehouse code is numerically 1, the destination gets a new lot
			// built from the current time as yyMMddHH; otherwise it keeps the source lot.
			if(Common.StringConvInt(txt_Ware.Text) == 1)
			{
				szLot2 = Common.FormatString(dt.ToString("yyMMddHH"), 16) + (Convert.ToChar(0x0a)).ToString();
			}
			else
			{
				szLot2 = szLot1;
			}

			if(txt_ItemNo.Visible == true)
			{
				szItemNo = txt_ItemNo.Text.Trim();
			}
			else
			{
				szItemNo = comboBox3.SelectedItem.ToString().Trim();
			}

			//部品コードの調整
			string[] ItemArr;
			// The destination part code drops the last dash-separated segment and the remaining
			// dashes, then appends the destination warehouse; for example, "AB-12-01" with
			// destination "05" becomes "AB12-05", and "AB12" becomes "AB12-05".
			ItemArr=szItemNo.Split('-');
			if(ItemArr.GetUpperBound(0)==0)
				szOdNo=szItemNo;
			else
			{
				for(int j=0; j<ItemArr.GetUpperBound(0); j++)
				{
					szOdNo+= ItemArr[j];
				}
			}
			szOdNo = szOdNo+"-"+txt_WareSet.Text;

			// Stock-out is sent first; through the short-circuit, stock-in is sent only if
			// stock-out returned a positive value.
			if((SendHis(1,cConst.emPstockout_data,szItemNo, txt_Ware.Text, szLot1, iSumH, szSum) > 0) &&
				(SendHis(0,cConst.emPstockin_data,szOdNo, txt_WareSet.Text, szLot2, iSumH, szSum) > 0))
			{
				//印刷パラメータ設定
				double d = Common.StringConvInt(szSum)/Math.Pow(10, (double)Class_Frm.dataLayer.systemParam[2].point);
				cPrintParam pP = new cPrintParam();
				pP.ConNum = d.ToString();
				pP.lotNum = szLot2;
				pP.numInShelf = szOdNo;
				pP.orderNum = cf.part_name_div.Trim();
				pP.period = cf.period.Trim();
				pP.unit = label2.Text;
				pP.shelfNo = txt_Day.Text;
				pP.printNum = Common.StringConvInt(txt_Print.Text);
				
				Class_Frm.dataLayer.PrintLabelEx(pP);
				
				// After printing, the screen resets for the next move.
				GetBarcodePre();
			}
		}

		/// <summary>
		/// Builds one fixed-width record from cf and the given values, then sends it twice: first
		/// through SendOrderData and, if that succeeds, through SendHisData. It returns 1 on
		/// success and -1 after showing an error.
		/// </summary>
		private int SendHis(int type, string emType, string itemCode, string ware, string lotNo, int sumNumber,string inputNo)
		{
			cStruct data = new cStruct();

			// For stock-out, the shelf position after the warehouse code comes from characters
			// 2–11 of cf.Lot1; for stock-in, that part is left blank.
			if(type == 1)
			{
				data.self_no = Common.FormatString(ware,2) + Common.SubString(cf.Lot1, 2, 10);
			}
			else
			{
				data.self_no = Common.FormatString(ware,2) + Common.FormatString("",10);
			}

			// Most fields take cf values shifted into differently named slots; inst_no carries the
			// scaled stock figure and emp_div the entered total.
			data.part_code = Common.FormatString(itemCode,16);
			data.part_no = cf.part_code;
			data.part_name_div = cf.part_no;
			data.part_name = cf.part_name_div;
			data.Lot1 = Common.FormatString("",4);
			data.Lot2 = Common.FormatString("",28);
			data.unit_weight = cf.part_name;
			data.inst_no = sumNumber.ToString("D6");
			data.scale_no = "0";
			data.print_div = "0";
			data.stock_no = cf.unit_weight;
			data.data_no = "00000000";
			data.part_rs = "00";
			data.subLot = cf.emp_div;
			data.subNumber = cf.space1;
			data.LM2 = Common.FormatString(Global.workerID, 16);
			data.LM1 = Common.FormatString("",16);
			data.result_no = " "+(Convert.ToChar(0x0a)).ToString();
			data.div_no = Common.FormatString("",6);
			data.period = cf.period;
			data.emp_div = inputNo;
			data.space1 = "2";
			int iType = 1;
			// The order send's data_div is the 16-character lot plus "00000001" and "02"; the
			// history send replaces it with "01".
			data.data_div = Common.FormatString(lotNo, 16) + iType.ToString("D8")+"02";
			data.space2 = (Convert.ToChar(0x0a)).ToString() + cf.data;

			int rslt = Class_Frm.dataLayer.SendOrderData(data, type, true);
			// A negative result means a failed connection; 112 and 111 are the two shelf-specific
			// rejections, and any other value counts as success.
			if(rslt<0)
			{
				Common.ErrorMsg("通信エラー！");
				return -1;
			}
			if(rslt==112)
			{
				Common.ErrorMsg("指定の棚番が空いてません！");
				return -1;
			}
			if(rslt==111)
			{
				Common.ErrorMsg("指定の棚番がありません！");
				return -1;
			}
			
			data.data_div = iType.ToString("D2");
			rslt = Class_Frm.dataLayer.SendHisData(data, emType);
			if(rslt<0)
			{
				// Only a failed history send clears Global.connect, which turns later lookup
				// errors into communication errors.
				Global.connect = false;
				Common.ErrorMsg("通信エラー！");
				return -1;
			}
			if(rslt==112)
			{
				Common.ErrorMsg("指定の棚番が空いてません！");
				return -1;
			}
			if(rslt==111)
			{
				Common.ErrorMsg("指定の棚番がありません！");
				return -1;
			}
			return 1;
		}
		#endregion

	}
}
