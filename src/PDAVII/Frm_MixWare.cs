/*
 * Records a stock-out that is spread over several shelf and lot pairs, sending each entry to the
 * data layer as it is made and a closing report on confirm. SetDefaultNumber must run first: it
 * stores the caller form, the record cf and the mode (type and isUrgent), loads shelves and their
 * lots into MixWareArray, and resets the counters. Each Next press turns cases plus loose units
 * into one quantity, sends it, keeps it in FreeLocalItem and removes the used lot from the
 * selectable lists. The ▲ and ▼ buttons browse saved entries through ShowNo, Delete sends a
 * reversing record and rebuilds the lists, and Confirm sends the total, builds print data on the
 * caller and hands control back to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Define;
using Tool;
using HTdevProj;
using System.Text;

namespace PDAVII
{
	public class Frm_MixWare : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Label lbl_SigSum;
		protected System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox txt_ConNum;
		private System.Windows.Forms.TextBox txt_Case;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.Label lbl_InLotNo;
		private System.Windows.Forms.Panel pnl_Free;
		private System.Windows.Forms.Button btn_Next;
		private System.Windows.Forms.Button btn_Confirm;
		private System.Windows.Forms.Button btn_Cancel;
		protected System.Windows.Forms.Button btn_Latter;
		protected System.Windows.Forms.Button btn_Former;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cmb_WareLot;
		protected System.Windows.Forms.Label lbl_seperate;
		protected System.Windows.Forms.Label lbl_done;
		protected System.Windows.Forms.Label lbl_all;
		/// <summary>
		/// Entries recorded in this session, one cSaveMixData per Next press; ShowNo indexes it,
		/// and ShowNo equal to its Length means a new entry is being typed.
		/// </summary>
		private ObjArray FreeLocalItem;
		/// <summary>
		/// Shelves loaded by SetMixLot, each a cMixLotData carrying its own LotArray; the shelf
		/// combo's item index matches this list's index.
		/// </summary>
		private ObjArray MixWareArray;
		/// <summary>
		/// Lot list of the currently selected shelf, set in cmb_WareLot_SelectedIndexChanged; the
		/// lot combo's item index matches this list's index.
		/// </summary>
		private ObjArray LotDetailArray;
		/// <summary>
		/// Mode number; 2*(type-1) selects the systemParam entry whose point gives the decimal
		/// places, and type 3 hides browsing and deletion.
		/// </summary>
		private int type;
		/// <summary>
		/// Units per case in display units (part_rs divided by 10^point), used to turn a case count
		/// into units.
		/// </summary>
		private double caseNum;
		private cStruct cf;
		/// <summary>
		/// Key record passed to SetMixLot when shelves are loaded or reloaded.
		/// </summary>
		private cStruct strcf;
		protected System.Windows.Forms.TextBox txt_WareLot;
		/// <summary>
		/// Position in FreeLocalItem of the entry on screen; equal to FreeLocalItem.Length in
		/// new-entry mode.
		/// </summary>
		private int ShowNo;
        /// <summary>
        /// Running counter that gives each new entry its index, sent as 8 digits in the record
        /// suffix; deleting an entry does not lower it.
        /// </summary>
        private int indexNo;
        private Label lbl_ddd;
		private System.Windows.Forms.Label lbl_Sum;
		private System.Windows.Forms.Label label2;
		private bool isUrgent;
		protected System.Windows.Forms.TextBox txt_Lot;
		private System.Windows.Forms.ComboBox cmb_Lot;
		protected System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lbl_LotNo;			
		private System.Windows.Forms.Button btn_Delete;
		private BaseForm callerForm;
        protected System.Windows.Forms.Label txt_caseNo;
        protected System.Windows.Forms.Label txt_InWare;
        protected System.Windows.Forms.TextBox txt_period;
        protected System.Windows.Forms.Label label11;
        /// <summary>
        /// Instruction total in display units; in type 2 order mode the remaining amount shown in
        /// lbl_SigSum is orderSum minus the running total.
        /// </summary>
        private double orderSum;

        /// <summary>
        /// Creates empty lists and placeholder caller and key records; SetDefaultNumber replaces
        /// the caller and, in order mode, the key record.
        /// </summary>
        public Frm_MixWare()
		{
			InitializeComponent();

			MixWareArray = new ObjArray();
			FreeLocalItem = new ObjArray();
			LotDetailArray = new ObjArray();
			callerForm = new BaseForm();
			strcf = new cStruct();
            orderSum = 0;
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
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
		private void InitializeComponent()
		{
            this.label17 = new System.Windows.Forms.Label();
            this.lbl_ddd = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.lbl_Sum = new System.Windows.Forms.Label();
            this.lbl_seperate = new System.Windows.Forms.Label();
            this.lbl_done = new System.Windows.Forms.Label();
            this.lbl_all = new System.Windows.Forms.Label();
            this.lbl_SigSum = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnl_Free = new System.Windows.Forms.Panel();
            this.txt_period = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txt_InWare = new System.Windows.Forms.Label();
            this.txt_caseNo = new System.Windows.Forms.Label();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.lbl_LotNo = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txt_Lot = new System.Windows.Forms.TextBox();
            this.cmb_Lot = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_WareLot = new System.Windows.Forms.TextBox();
            this.btn_Latter = new System.Windows.Forms.Button();
            this.btn_Former = new System.Windows.Forms.Button();
            this.cmb_WareLot = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.txt_ConNum = new System.Windows.Forms.TextBox();
            this.txt_Case = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.lbl_InLotNo = new System.Windows.Forms.Label();
            this.btn_Next = new System.Windows.Forms.Button();
            this.btn_Confirm = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel10.Controls.Add(this.lbl_Sum);
            this.panel10.Controls.Add(this.lbl_seperate);
            this.panel10.Controls.Add(this.lbl_done);
            this.panel10.Controls.Add(this.lbl_all);
            this.panel10.Controls.Add(this.lbl_SigSum);
            this.panel10.Controls.Add(this.label1);
            this.panel10.Controls.Add(this.label3);
            this.panel10.Controls.Add(this.label4);
            this.panel10.Size = new System.Drawing.Size(240, 24);
            // 
            // lbl_Sum
            // 
            this.lbl_Sum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_Sum.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_Sum.Location = new System.Drawing.Point(200, 4);
            this.lbl_Sum.Size = new System.Drawing.Size(42, 16);
            this.lbl_Sum.Text = "8888";
            // 
            // lbl_seperate
            // 
            this.lbl_seperate.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_seperate.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_seperate.Location = new System.Drawing.Point(122, 4);
            this.lbl_seperate.Size = new System.Drawing.Size(9, 16);
            this.lbl_seperate.Text = "/";
            // 
            // lbl_done
            // 
            this.lbl_done.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_done.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_done.Location = new System.Drawing.Point(100, 4);
            this.lbl_done.Size = new System.Drawing.Size(24, 16);
            this.lbl_done.Text = "33";
            this.lbl_done.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_all
            // 
            this.lbl_all.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_all.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_all.Location = new System.Drawing.Point(132, 4);
            this.lbl_all.Size = new System.Drawing.Size(28, 16);
            this.lbl_all.Text = "33";
            // 
            // lbl_SigSum
            // 
            this.lbl_SigSum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_SigSum.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_SigSum.Location = new System.Drawing.Point(55, 4);
            this.lbl_SigSum.Size = new System.Drawing.Size(42, 16);
            this.lbl_SigSum.Text = "8888";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.Window;
            this.label1.Location = new System.Drawing.Point(-1, 4);
            this.label1.Size = new System.Drawing.Size(61, 16);
            this.label1.Text = "指示数：";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.Window;
            this.label3.Location = new System.Drawing.Point(240, 4);
            this.label3.Size = new System.Drawing.Size(160, 16);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.SystemColors.Window;
            this.label4.Location = new System.Drawing.Point(158, 4);
            this.label4.Size = new System.Drawing.Size(44, 16);
            this.label4.Text = "合計：";
            // 
            // pnl_Free
            // 
            this.pnl_Free.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.pnl_Free.Controls.Add(this.txt_period);
            this.pnl_Free.Controls.Add(this.label11);
            this.pnl_Free.Controls.Add(this.txt_InWare);
            this.pnl_Free.Controls.Add(this.txt_caseNo);
            this.pnl_Free.Controls.Add(this.btn_Delete);
            this.pnl_Free.Controls.Add(this.lbl_LotNo);
            this.pnl_Free.Controls.Add(this.label7);
            this.pnl_Free.Controls.Add(this.txt_Lot);
            this.pnl_Free.Controls.Add(this.cmb_Lot);
            this.pnl_Free.Controls.Add(this.label2);
            this.pnl_Free.Controls.Add(this.txt_WareLot);
            this.pnl_Free.Controls.Add(this.btn_Latter);
            this.pnl_Free.Controls.Add(this.btn_Former);
            this.pnl_Free.Controls.Add(this.cmb_WareLot);
            this.pnl_Free.Controls.Add(this.label5);
            this.pnl_Free.Controls.Add(this.label35);
            this.pnl_Free.Controls.Add(this.txt_ConNum);
            this.pnl_Free.Controls.Add(this.txt_Case);
            this.pnl_Free.Controls.Add(this.label36);
            this.pnl_Free.Controls.Add(this.lbl_InLotNo);
            this.pnl_Free.Controls.Add(this.btn_Next);
            this.pnl_Free.Controls.Add(this.btn_Confirm);
            this.pnl_Free.Controls.Add(this.btn_Cancel);
            this.pnl_Free.Location = new System.Drawing.Point(0, 24);
            this.pnl_Free.Size = new System.Drawing.Size(240, 167);
            // 
            // txt_period
            // 
            this.txt_period.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_period.Location = new System.Drawing.Point(57, 56);
            this.txt_period.MaxLength = 16;
            this.txt_period.ReadOnly = true;
            this.txt_period.Size = new System.Drawing.Size(96, 22);
            this.txt_period.Text = "2888/88/88";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label11.Location = new System.Drawing.Point(6, 64);
            this.label11.Size = new System.Drawing.Size(60, 16);
            this.label11.Text = "消費期限";
            // 
            // txt_InWare
            // 
            this.txt_InWare.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_InWare.Location = new System.Drawing.Point(152, 81);
            this.txt_InWare.Size = new System.Drawing.Size(64, 16);
            this.txt_InWare.Text = "label11";
            // 
            // txt_caseNo
            // 
            this.txt_caseNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txt_caseNo.Location = new System.Drawing.Point(48, 81);
            this.txt_caseNo.Size = new System.Drawing.Size(51, 16);
            this.txt_caseNo.Text = "label11";
            // 
            // btn_Delete
            // 
            this.btn_Delete.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.btn_Delete.Location = new System.Drawing.Point(128, 125);
            this.btn_Delete.Size = new System.Drawing.Size(40, 41);
            this.btn_Delete.Text = "削除";
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // lbl_LotNo
            // 
            this.lbl_LotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.lbl_LotNo.Location = new System.Drawing.Point(6, 34);
            this.lbl_LotNo.Size = new System.Drawing.Size(50, 16);
            this.lbl_LotNo.Text = "ロットNo";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 105);
            this.label7.Size = new System.Drawing.Size(45, 16);
            this.label7.Text = "実績数";
            // 
            // txt_Lot
            // 
            this.txt_Lot.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_Lot.Location = new System.Drawing.Point(57, 30);
            this.txt_Lot.ReadOnly = true;
            this.txt_Lot.Size = new System.Drawing.Size(132, 23);
            this.txt_Lot.Text = "";
            this.txt_Lot.Visible = false;
            // 
            // cmb_Lot
            // 
            this.cmb_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.cmb_Lot.Location = new System.Drawing.Point(57, 30);
            this.cmb_Lot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Lot.Size = new System.Drawing.Size(132, 23);
            this.cmb_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_Lot_KeyDown);
            this.cmb_Lot.SelectedIndexChanged += new System.EventHandler(this.cmb_Lot_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(106, 83);
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.Text = "在庫数";
            // 
            // txt_WareLot
            // 
            this.txt_WareLot.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_WareLot.Location = new System.Drawing.Point(57, 4);
            this.txt_WareLot.MaxLength = 10;
            this.txt_WareLot.ReadOnly = true;
            this.txt_WareLot.Size = new System.Drawing.Size(132, 23);
            this.txt_WareLot.Text = "888888888888";
            this.txt_WareLot.Visible = false;
            // 
            // btn_Latter
            // 
            this.btn_Latter.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.btn_Latter.Location = new System.Drawing.Point(200, 37);
            this.btn_Latter.Size = new System.Drawing.Size(32, 24);
            this.btn_Latter.Text = "▼";
            this.btn_Latter.Click += new System.EventHandler(this.btn_Latter_Click);
            // 
            // btn_Former
            // 
            this.btn_Former.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.btn_Former.Location = new System.Drawing.Point(200, 5);
            this.btn_Former.Size = new System.Drawing.Size(32, 24);
            this.btn_Former.Text = "▲";
            this.btn_Former.Click += new System.EventHandler(this.btn_Former_Click);
            // 
            // cmb_WareLot
            // 
            this.cmb_WareLot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.cmb_WareLot.Location = new System.Drawing.Point(57, 4);
            this.cmb_WareLot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_WareLot.Size = new System.Drawing.Size(132, 23);
            this.cmb_WareLot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_WareLot_KeyDown);
            this.cmb_WareLot.SelectedIndexChanged += new System.EventHandler(this.cmb_WareLot_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(6, 83);
            this.label5.Size = new System.Drawing.Size(33, 16);
            this.label5.Text = "入数";
            // 
            // label35
            // 
            this.label35.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.label35.Location = new System.Drawing.Point(217, 104);
            this.label35.Size = new System.Drawing.Size(20, 16);
            this.label35.Text = "g";
            // 
            // txt_ConNum
            // 
            this.txt_ConNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_ConNum.Location = new System.Drawing.Point(153, 99);
            this.txt_ConNum.MaxLength = 6;
            this.txt_ConNum.Size = new System.Drawing.Size(60, 23);
            this.txt_ConNum.Text = "";
            this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
            // 
            // txt_Case
            // 
            this.txt_Case.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.txt_Case.Location = new System.Drawing.Point(48, 99);
            this.txt_Case.MaxLength = 6;
            this.txt_Case.Size = new System.Drawing.Size(57, 23);
            this.txt_Case.Text = "";
            this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(107, 105);
            this.label36.Size = new System.Drawing.Size(37, 16);
            this.label36.Text = "ケース";
            // 
            // lbl_InLotNo
            // 
            this.lbl_InLotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
            this.lbl_InLotNo.Location = new System.Drawing.Point(6, 8);
            this.lbl_InLotNo.Size = new System.Drawing.Size(33, 16);
            this.lbl_InLotNo.Text = "棚番";
            // 
            // btn_Next
            // 
            this.btn_Next.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.btn_Next.Location = new System.Drawing.Point(68, 125);
            this.btn_Next.Size = new System.Drawing.Size(40, 40);
            this.btn_Next.Text = "継続";
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.btn_Confirm.Location = new System.Drawing.Point(8, 125);
            this.btn_Confirm.Size = new System.Drawing.Size(40, 40);
            this.btn_Confirm.Text = "確認";
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.btn_Cancel.Location = new System.Drawing.Point(188, 125);
            this.btn_Cancel.Size = new System.Drawing.Size(40, 40);
            this.btn_Cancel.Text = "中断";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // Frm_MixWare
            // 
            this.ClientSize = new System.Drawing.Size(240, 192);
            this.ControlBox = false;
            this.Controls.Add(this.pnl_Free);
            this.Controls.Add(this.panel10);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 124);
            this.Text = "IT-MATEXII";

		}
		#endregion



		/// <summary>
		/// Prepares the form for a new job and must run before it is shown. It resets the lists and
		/// visibility, sets labels for the mode, derives orderSum and caseNum, loads the shelves
		/// and selects the first one, which sets off the lot list and quantity prefill.
		/// </summary>
		internal void SetDefaultNumber(int type,bool isUrgent, cStruct cf, BaseForm caller)
		{			
			callerForm = caller;
			this.cf = cf;
			this.type = type ;			
			this.isUrgent = isUrgent;
			
			// Every new job starts in new-entry mode with an empty entry list and a zero total;
			// Confirm and Delete stay off until an entry exists.
			lbl_Sum.Text = "0";
			FreeLocalItem.clearAll();
			cmb_WareLot.Visible=true;
			cmb_Lot.Visible=true;
			cmb_WareLot.Enabled = true;
			cmb_Lot.Enabled =true;
			txt_WareLot.Visible = false;
			txt_Lot.Visible = false;
			btn_Confirm.Enabled = false;
			btn_Delete.Enabled = false;

			// Type 3 works without browsing: the done and all counters, ▲ ▼ and Delete are hidden
			// and Next is moved to x 98; other types move it back to 68.
			if(type==3)
			{				
				lbl_done.Visible = false;
				lbl_all.Visible = false;
				lbl_seperate.Visible = false;
				btn_Former.Visible = false;
				btn_Latter.Visible = false;
				btn_Next.Location = new Point(98,btn_Next.Location.Y);
                btn_Delete.Visible = false;
            }
            else
            {
				
				lbl_done.Visible = true;
				lbl_all.Visible = true;
				lbl_seperate.Visible = true;
				btn_Former.Visible = true;
				btn_Latter.Visible = true;
				btn_Next.Location = new Point(68,btn_Next.Location.Y);
                btn_Delete.Visible = true;
            }

			if(isUrgent)
			{
                // Case and loose unit codes are read from fixed positions of data_no and turned
                // into unit names for the two input labels.
                string caseUnit = Common.SubString(cf.data_no, 4, 4);
                string baraUnit = Common.SubString(cf.data_no, 8, 4);

                label36.Text = Class_Frm.dataLayer.GetUnitName(caseUnit);
                label35.Text = Class_Frm.dataLayer.GetUnitName(baraUnit);

				if(type==2)
				{
					pnl_Free.BackColor = Color.Turquoise;
				}
				else if(type==3)
				{
					pnl_Free.BackColor = Color.LimeGreen ;
				}
				
				// Urgent mode has no instruction total, so the remaining label is blanked;
				// cmb_Lot_SelectedIndexChanged tests this blank to tell the modes apart.
				lbl_SigSum.Text = "";
				// The key record for SetMixLot is built by moving fields of cf into other slots.
				strcf.part_code = cf.self_no; 
				strcf.part_no = cf.part_code;
				strcf.self_no = cf.Lot1;

				label1.Visible = false;
			}
			//受注番号方式の場合
			else
			{
                // In order mode the case and loose unit codes come from the first and second four
                // characters of unit_weight.
                string caseUnit = Common.SubString(cf.unit_weight, 0, 4);
                string baraUnit = Common.SubString(cf.unit_weight, 4, 4);
				label36.Text = Class_Frm.dataLayer.GetUnitName(caseUnit);
				label35.Text = Class_Frm.dataLayer.GetUnitName(baraUnit);

				pnl_Free.BackColor =  Color.FromArgb(128,255,255);
				// The instruction total is stored as an integer string; for example scale_no
				// "012345" with point 2 gives 123.45, shown as "123.45".
				orderSum=Common.StringConvDbl(cf.scale_no.Trim())/Math.Pow(10,Class_Frm.dataLayer.systemParam[2*(type-1)].point);
				lbl_SigSum.Text = orderSum.ToString(("F" + Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString()));
				// In order mode cf itself is the key record for loading shelves.
				strcf = cf;
				label1.Visible = true;
			}

            txt_period.Text = "";
			txt_ConNum.Text = "";
			txt_Case.Text = "";
            // Later focus and prefill code branches on txt_Case.Enabled and txt_ConNum.Enabled as
            // they stand after this call.
            Class_Frm.dataLayer.SetCaseNum(callerForm.txt_Ware.Text, this.type, txt_Case, txt_ConNum);
			
			// Same scaling as the total: part_rs "1200" with point 2 gives caseNum 12.00.
			caseNum = Common.StringConvDbl(cf.part_rs.Trim())/Math.Pow(10,Class_Frm.dataLayer.systemParam[2*(type-1)].point);
			txt_caseNo.Text = caseNum.ToString(("F" + Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString()));
			
			// FreeLocalItem was just cleared, so ShowNo 0 equals its Length and the form is in
			// new-entry mode.
			ShowNo = 0 ;
            indexNo = 0;
			lbl_done.Text = ShowNo.ToString();

			lbl_all.Text = FreeLocalItem.Length.ToString();

			cmb_WareLot.Items.Clear();
			cmb_Lot.Items.Clear();
            // Setting SelectedIndex to 0 fires cmb_WareLot_SelectedIndexChanged, which fills the
            // lot combo and prefills the quantity; with no shelves the combo is disabled, and
            // btn_Next then refuses to record.
            if (Class_Frm.dataLayer.SetMixLot(cConst.PLotDetail, MixWareArray, strcf) > 0)
			{
                SetComboBoxWareLot(MixWareArray, cmb_WareLot, cmb_Lot); 
				
				cmb_WareLot.SelectedIndex =0;
			}
			else
			{
				cmb_WareLot.Enabled = false;
			}

            // Focus goes to the case box when it is usable, otherwise to the loose box.
            if (txt_Case.Enabled)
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
		/// Has the data layer relabel lbl_LotNo.
		/// </summary>
		public void ChangeName()
		{
            Class_Frm.dataLayer.ChangeName(lbl_LotNo, 8);
		}

		/// <summary>
		/// Keys are compared by their name strings. Left Shift and F5 go to the data layer, F4
		/// sends the caller's pending print once and clears canPrint, Up moves to the shelf combo,
		/// and Down or Return move to the case box or, when it is disabled, the loose box.
		/// </summary>
		private void cmb_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                Class_Frm.dataLayer.ReadInWrongPlace(cmb_Lot);
                return;
            }

			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
				
			if(e.KeyCode.ToString() == "F4")
			{
				if(callerForm.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(callerForm.printContent,false,false);
				}
				callerForm.canPrint = false;
				cmb_Lot.Focus();
				return;
			}
			if(e.KeyCode.ToString() =="Up")
			{
				if(cmb_WareLot.Enabled && cmb_WareLot.Visible)
				{
					cmb_WareLot.Focus();
				}
				return;
			}
			if(e.KeyCode.ToString() =="Down")
			{
				if(txt_Case.Enabled)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				else if (txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
			}

			if(e.KeyCode.ToString() ==Keys.Return.ToString())
			{
				if(txt_Case.Enabled)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				else if (txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
			}
		}

		/// <summary>
		/// Same shared keys as the lot combo; Down and Return step to the lot combo, then the case
		/// box, then the loose box, taking the first that is enabled.
		/// </summary>
		private void cmb_WareLot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                Class_Frm.dataLayer.ReadInWrongPlace(cmb_WareLot);
                return;
            }

			if(e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
				return;
			}
				
			if(e.KeyCode.ToString() == "F4")
			{
				if(callerForm.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(callerForm.printContent,false,false);
				}
				callerForm.canPrint = false;
				cmb_WareLot.Focus();
				return;
			}

			if(e.KeyCode.ToString()=="Down")
			{
				if(cmb_Lot.Enabled)
				{
					cmb_Lot.Focus();
				}
				else if (txt_Case.Enabled)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				else if (txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
				return;
			}

			if(e.KeyCode.ToString()==Keys.Return.ToString())
			{
				if(cmb_Lot.Enabled)
				{
					cmb_Lot.Focus();
				}
				else if(txt_Case.Enabled)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				else if(txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
			}
		}

		/// <summary>
		/// Up goes to the lot combo, Left to the case box, and Return wraps round to the shelf
		/// combo when it is usable, otherwise to the case box.
		/// </summary>
		private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                Class_Frm.dataLayer.ReadInWrongPlace(txt_ConNum);
                return;
            }
            else if (e.KeyCode.ToString() == "F5")
            {
                Class_Frm.dataLayer.rePrint();
                return;
            }
                
			if(e.KeyCode.ToString() == "F4")
			{
				if(callerForm.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(callerForm.printContent,false,false);
				}
				callerForm.canPrint = false;
				txt_ConNum.SelectAll();
				txt_ConNum.Focus();
				return;
			}
				

			if(e.KeyCode.ToString() =="Up")
			{
				if(cmb_Lot.Enabled && cmb_Lot.Visible)
				{
					cmb_Lot.Focus();
				}
				return;
			}

			if(e.KeyCode.ToString() =="Left" )
			{
				if (txt_Case.Enabled)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				return;
			}

			if(e.KeyCode.ToString() ==Keys.Return.ToString())
			{
				if(cmb_WareLot.Enabled && cmb_WareLot.Visible)
				{
					cmb_WareLot.Focus();
				}
				else if (txt_Case.Enabled)
				{
					txt_Case.Focus();
					txt_Case.SelectAll();
				}
				
			}			
		}

		/// <summary>
		/// Up goes to the lot combo, Right to the loose box, and Return to the loose box or, when
		/// that is disabled, back to the shelf combo.
		/// </summary>
		private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                Class_Frm.dataLayer.ReadInWrongPlace(txt_Case);
                return;
            }
            else if (e.KeyCode.ToString() == "F5")
            {
                Class_Frm.dataLayer.rePrint();
                return;
            }
				
			if(e.KeyCode.ToString() == "F4")
			{
				if(callerForm.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(callerForm.printContent,false,false);
				}
				callerForm.canPrint = false;
				txt_Case.SelectAll();
				txt_Case.Focus();
				return;
			}

			if(e.KeyCode.ToString() =="Up")
			{
				if(cmb_Lot.Enabled && cmb_Lot.Visible)
				{
					cmb_Lot.Focus();
				}
				return;
			}

			if(e.KeyCode.ToString() =="Right" )
			{
				if (txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
				return;
			}

			if(e.KeyCode.ToString() ==Keys.Return.ToString())
			{
				if(txt_ConNum.Enabled)
				{
					txt_ConNum.Focus();
					txt_ConNum.SelectAll();
				}
				else if(cmb_WareLot.Enabled && cmb_WareLot.Visible)
				{
					cmb_WareLot.Focus();
				}
			}
		}

		
		/// <summary>
		/// Returns to the caller without sending anything: its panels are re-enabled and it is
		/// shown before this form hides, then GetStop gets the mode as a string. Entries already
		/// sent by Next stay sent.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
		    callerForm.Show();
            callerForm.panel1.Enabled = true;
            callerForm.panel2.Enabled = true;
            callerForm.panel3.Enabled = true;
			Hide();
			callerForm.GetStop(type.ToString());
		}

		/// <summary>
		/// Records the amount on screen, either as a new entry or as a change to the browsed one.
		/// It checks the input, sends one record, then updates the running total, the entry list
		/// and the shelf and lot lists; a failed send leaves all local state as it was.
		/// </summary>
		private void btn_Next_Click(object sender, System.EventArgs e)
		{
			double oldNum=0;
			// The running total is read back from its label, so the label is the only store of it.
			double sum = Common.StringConvDbl(lbl_Sum.Text);
			cSaveMixData data = new cSaveMixData();
            // In new-entry mode with no shelf to pick there is nothing to record.
            if (cmb_WareLot.Visible && !cmb_WareLot.Enabled)
            {
                return;
            }

			//緑でにしか入力された有効期限をチェック	
			if(type==2 && !Class_Frm.dataLayer.CheckPeriod(txt_period.Text.Trim()) && !Common.ConfirmMsg("賞味期限が切れましたが、確定してよろしいですか？"))
			{
				return;
			}

			//実績個数チェック

			if(Convert.ToInt32(Common.StringConvDbl(txt_ConNum.Text) * Math.Pow(10,Class_Frm.dataLayer.systemParam[0].point)) > 999999)
			{
				Common.ErrorMsg("実績個数に1000Kg以下の正数を入力して下さい。");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}


			// The read-only shelf box is visible only while browsing, so the saved entry is reused
			// and its old quantity is kept to adjust the total rather than add to it.
			if (txt_WareLot.Visible)
			{
				data = (cSaveMixData)FreeLocalItem.getItem(ShowNo);
				oldNum = data.itemNum;
			}
			else
			{
				// New entry: shelf and lot come from the two combos' selected items, and indexNo
				// gives the next entry number.
				cMixLotData wareData = new cMixLotData() ;

				wareData = (cMixLotData)MixWareArray.getItem(cmb_WareLot.SelectedIndex);
				
				cLotDetailData lotData = new cLotDetailData();
				lotData = (cLotDetailData)LotDetailArray.getItem(cmb_Lot.SelectedIndex);
						
				data.houseNo = wareData.houseNo;
				data.lotNo = lotData.lotNo;
				data.period = lotData.period;
				data.wareNo =  wareData.wareNo;
				data.preNumber = txt_InWare.Text;
                data.index = indexNo + 1;
                indexNo += 1;
			}
			// Quantity in display units; for example 3 cases with caseNum 12 plus 5 loose gives
			// 41.
			double itemNum = Common.StringConvDbl(txt_Case.Text)*caseNum +Common.StringConvDbl(txt_ConNum.Text);

			//緑の場合、在庫数を超えてはいけない
			if(type == 2 &&
				Common.StringConvDbl(txt_InWare.Text)< itemNum
				&& !Common.ConfirmMsg("在庫数は入力された実績数より少ないですが、確定してよろしいですか？"))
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
				}
				return;
			}
			// Replaces the entry's old amount in the total: total 100 with an entry edited from 20
			// to 25 gives 105; for a new entry oldNum is 0.
			sum = sum + itemNum - oldNum ;	

			int j=0;

            //受注番号方式
			if(!isUrgent)
			{
				// Order mode reuses cf; the quantity is scaled by 10^point and sent as 6 digits,
				// for example 41.00 with point 2 gives "004100".
				int num = Convert.ToInt32(itemNum * Math.Pow(10,Class_Frm.dataLayer.systemParam[2*(type-1)].point));

				cf.self_no = data.houseNo + data.wareNo;

				cf.emp_div = Common.FormatString("",6);
				cf.period = data.period;
				cf.space1 = num.ToString("D6");

				// The suffix after the lot and 8-digit index is "11" while an existing entry is
				// edited (ShowNo below the count) and "01" for a new one.
				if(ShowNo <Common.StringConvInt(lbl_all.Text))
				{
					cf.space2 = Common.FormatString(data.lotNo , 16) + data.index.ToString("D8") + "11";
				}
				else
				{
					cf.space2 = Common.FormatString(data.lotNo , 16) + data.index.ToString("D8") + "01";
				}
				cf.div_no = Common.FormatString(Global.workerID,32);

				j = Class_Frm.dataLayer.SendOrderData(cf,type-1,isUrgent);
			}
			//緊急出庫の場合
			else
			{
				// Urgent mode builds a fresh record from cf fields; inst_no gets the new running
				// total and emp_div this entry's quantity, both scaled to 6 digits.
				cStruct urgentCf = new cStruct();

				urgentCf.self_no = data.houseNo + data.wareNo;
				urgentCf.part_code = cf.self_no;  
				urgentCf.part_no = cf.part_code;
				urgentCf.part_name_div = cf.part_no;
				urgentCf.part_name = cf.part_name_div;

				// For type 2 with isShip "1", reasonNo goes into the first 8 characters of Lot2
				// and Lot1 is blank; otherwise it goes into Lot1 and Lot2 is all blank.
				if (type == 2 && Class_Frm.dataLayer.systemParam[(type-1)*2].isShip=="1")
				{
                    urgentCf.Lot1 = Common.FormatString("", 4);
				}
				else
				{
					urgentCf.Lot1 = Common.FormatString(BaseForm.reasonNo,4);
				}
	
				if (type == 2 && Class_Frm.dataLayer.systemParam[(type-1)*2].isShip=="1")
				{
                    urgentCf.Lot2 = Common.FormatString(BaseForm.reasonNo,8) + 
                                    Common.FormatString("", 20);
				}
				else
				{
                    urgentCf.Lot2 = Common.FormatString("", 28);
				}

				urgentCf.unit_weight = cf.part_name;
                
                int sum_num = Convert.ToInt32(sum * Math.Pow(10, Class_Frm.dataLayer.systemParam[0].point));
				urgentCf.inst_no = sum_num.ToString("D6");

				urgentCf.scale_no = "0";
				urgentCf.print_div = "0";
				urgentCf.stock_no = cf.unit_weight;				
				urgentCf.data_no = "00000000";
				urgentCf.part_rs  = "00";

				urgentCf.subLot = cf.emp_div;
				urgentCf.subNumber = cf.space1;
                urgentCf.LM2 = Common.FormatString(Global.workerID, 16);
                urgentCf.LM1 = Common.FormatString("", 16);
                urgentCf.div_no = Common.FormatString("", 6);

                int emp_num = Convert.ToInt32(itemNum * Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point));
				urgentCf.emp_div = emp_num.ToString("D6");
				urgentCf.period = data.period;	
				urgentCf.space1 = "2";
				urgentCf.result_no = Encoding.Default.GetString(new byte[]{32},0,1) +Encoding.Default.GetString(new byte[]{10},0,1) ;

				// Urgent suffixes are "12" for an edited entry and "02" for a new one.
				if(ShowNo <Common.StringConvInt(lbl_all.Text))
				{
					urgentCf.data_div = Common.FormatString(data.lotNo , 16) + data.index.ToString("D8") + "12";
				}
				else
				{
					urgentCf.data_div = Common.FormatString(data.lotNo , 16) + data.index.ToString("D8") + "02";
				}				
				urgentCf.space2 = cf.data;
				
				//緑の場合持返し品があるので
				if(type == 2)
				{
					j = Class_Frm.dataLayer.SendOrderData(urgentCf,type-1,isUrgent);
				}
				//緑の庫内移動出庫は出庫報告2を送る
				else
				{
					emp_num = Convert.ToInt32(itemNum * Math.Pow(10, Class_Frm.dataLayer.systemParam[0].point));
					urgentCf.inst_no = emp_num.ToString("D6");
					urgentCf.data_div = Common.FormatString(data.lotNo , 16);
					j = Class_Frm.dataLayer.SendHisData(urgentCf,cConst.emPinvent_data);
				}
			}

			// A negative result from either send stops here, so the inputs, total and lists keep
			// their state for another try.
			if(j<0) return;

			data.caseNo = txt_Case.Text ;
			data.baraNo = txt_ConNum.Text;
			data.itemNum = itemNum;
			lbl_Sum.Text = sum.ToString(("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString()));
			
			//緑、かつ受注番号方式の場合
			if(type ==2 && !isUrgent )
			{
				double orderSig = orderSum - sum ;
				lbl_SigSum.Text = orderSig.ToString(("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString()));;
			}

			data.inShelfNum = txt_InWare.Text;

			// Only a new entry, with ShowNo equal to the count, is appended.
			if(ShowNo == FreeLocalItem.Length) FreeLocalItem.addItem(data);

			// In new-entry mode the used lot is removed from its shelf's list, and a shelf with no
			// lots left is removed too, so neither can be picked again.
			if(cmb_Lot.Visible)
				LotDetailArray.deleteItem(cmb_Lot.SelectedIndex);
			//すべて出済ならば
			if(LotDetailArray.Length == 0)
				MixWareArray.deleteItem(cmb_WareLot.SelectedIndex);
			
			txt_WareLot.Visible=false;
			cmb_WareLot.Visible=true;
			txt_Lot.Visible=false;
			cmb_Lot.Visible = true;

            // The shelf combo is rebuilt with no selection; selecting index 0 below refills the
            // lots and prefills the next amount.
            SetComboBoxWareLot(MixWareArray, cmb_WareLot, cmb_Lot); 
			
			int length = FreeLocalItem.Length;
			lbl_all.Text = length.ToString();				
			lbl_done.Text = lbl_all.Text;
			btn_Confirm.Enabled = true;
			btn_Delete.Enabled = false;
			// After each Next the form returns to new-entry mode at the end of the list.
			ShowNo = length;
			if(cmb_WareLot.Enabled)
				cmb_WareLot.SelectedIndex =0;
			else
			{
				txt_ConNum.Text = "";
				txt_Case.Text = "";
			}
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

		/// <summary>
		/// Sends the closing report for the whole session, builds one print record per entry for
		/// the caller, prints, and hands control back. It stops on a declined prompt or a failed
		/// send.
		/// </summary>
		private void btn_Confirm_Click(object sender, System.EventArgs e)
		{
            // The total is scaled to an integer, for example 105.00 with point 2 gives 10500, and
            // later sent as 6 digits.
            int num = Convert.ToInt32(Common.StringConvDbl(lbl_Sum.Text) * Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point));

			cStruct urgentCf = new cStruct();			
			cSaveMixData data = new cSaveMixData();

			//受注番号方式の場合
			if( !isUrgent && Common.StringConvDbl(lbl_SigSum.Text)> 0
				&& !Common.ConfirmMsg("入力された実績数は指示数より少ないですが、確定してよろしいですか？"))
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
				}
				return;
			}

			//緊急出庫の場合
			if(isUrgent)
			{
				urgentCf.self_no = cf.Lot1;
				urgentCf.part_code = cf.self_no;
				urgentCf.part_no = cf.part_code;
				urgentCf.part_name_div = "0";
				urgentCf.part_name = cf.part_name_div;
				
				if (type == 2 && Class_Frm.dataLayer.systemParam[(type-1)*2].isShip=="1")
				{
                    urgentCf.Lot1 = Common.FormatString("", 4);
				}
				else
				{
					urgentCf.Lot1 = Common.FormatString(BaseForm.reasonNo,4);
				}
	
				if (type == 2 && Class_Frm.dataLayer.systemParam[(type-1)*2].isShip=="1")
				{
                    urgentCf.Lot2 = Common.FormatString(BaseForm.reasonNo, 8) +
                                    Common.FormatString("", 20);
				}
				else
				{
                    urgentCf.Lot2 = Common.FormatString("", 28);
				}
				urgentCf.unit_weight = cf.part_name;
				urgentCf.inst_no = num.ToString("D6");
				urgentCf.scale_no = "0";
				urgentCf.print_div = "0";
				urgentCf.stock_no = cf.unit_weight;
				urgentCf.data_no = "00000000";
				urgentCf.part_rs  = "00";

				urgentCf.subLot = cf.emp_div;
				urgentCf.subNumber = cf.space1;
				urgentCf.LM2 = Common.FormatString(Global.workerID,16);
				urgentCf.LM1 = Common.FormatString("",16);
				urgentCf.div_no = Common.FormatString("",6);

				urgentCf.emp_div = num.ToString("D6");
				urgentCf.period = cf.period;	
				urgentCf.space1 = "2";
				urgentCf.result_no = Encoding.Default.GetString(new byte[]{32},0,1) +Encoding.Default.GetString(new byte[]{10},0,1);
				urgentCf.space2 = cf.data;
			}
			//受注番号方式の場合
			else
			{
				cf.part_name_div  = "0"; // 0送信
				cf.self_no = cf.self_no;
				cf.emp_div = Common.FormatString("",6);
				cf.div_no = Common.FormatString(Global.workerID,32);				
			}

			int j=0;
			//緊急の場合は緊急出庫報告、違う場合は受注番号方式
			if(isUrgent)
			{
				if(type==2)
				{
					urgentCf.data_div = FreeLocalItem.Length.ToString("D2");
					j = Class_Frm.dataLayer.SendHisData(urgentCf,cConst.emPstockout_data);
				}
			}
			else
			{
				// The order report carries the total in space1 and the entry count in space2, for
				// example "02" for two entries.
				cf.space1 = num.ToString("D6");
				cf.space2 = FreeLocalItem.Length.ToString("D2");
				j = Class_Frm.dataLayer.SendHisData(cf,cConst.Pstockout_data);
			}
				
			if(j<0) 
			{
				Common.ErrorMsg("通信エラー！");
				return;

			}
			//印刷データ作成			
			callerForm.printContent.clearAll();
			for(int i=0;i<FreeLocalItem.Length;i++)
			{
				cPrintParam pcf =new cPrintParam() ;
                cSaveMixData ccf = new cSaveMixData();
				ccf = (cSaveMixData)FreeLocalItem.getItem(i);
				pcf.urgentConfirm = isUrgent ;
				pcf.type = type-1;
				pcf.orderNum =txt_caseNo.Text;

                pcf.printNum = Common.StringConvInt(ccf.caseNo);

				pcf.ConNum = ccf.baraNo;
				pcf.period = ccf.period;
				pcf.lotNum = ccf.lotNo;

				pcf.shelfNo = ccf.wareNo;
				double scale;

				// For type 2 the printed shelf figure is stock left after the pick (50 minus 41
				// gives 9); for other types it is the amount picked.
				if(type == 2)
				{
					scale = Common.StringConvDbl(ccf.inShelfNum) - ccf.itemNum ; 
				}
				else
				{
					scale = ccf.itemNum ; 
				}
                pcf.numInShelf = scale.ToString();

				if(isUrgent)
				{
					pcf.cf = urgentCf;
				}
				else
				{
					pcf.cf = cf;
				}
				
				callerForm.printContent.addItem(pcf);
			}
            // With type 2 and isPrint "0" canPrint is set, so F4 in the key handlers can send the
            // print content again.
            if (type == 2 && Class_Frm.dataLayer.systemParam[(type - 1) * 2].isPrint == "0")
            {
                callerForm.canPrint = true;
            }

			Class_Frm.dataLayer.SendPrintFile(callerForm.printContent,true,false);
			callerForm.panel1.Enabled = true;
			callerForm.panel2.Enabled = true;
			callerForm.panel3.Enabled = true;
			callerForm.Show();
			Hide();	

			//緊急の場合は確定ボタンをもどす、通常の場合は次へのメニューに進む
			if(isUrgent)
			{
				int t = type;
				if(type == 2)
				{
					t = 1;
				}
				callerForm.SetUrgentConfirm(t-1,this.type-1);
			}
			else
			{
				callerForm.GetNext(cConst.Pstock_out,2);
			}
		}

		/// <summary>
		/// Steps back one entry and shows it read-only in the text boxes with Delete enabled; at
		/// the first entry it only refocuses the input.
		/// </summary>
		private void btn_Former_Click(object sender, System.EventArgs e)
		{
			cSaveMixData data = new cSaveMixData();
			if(ShowNo > 0)
			{
				btn_Delete.Enabled = true;

				ShowNo--;
				cmb_WareLot.Visible=false;
				cmb_Lot.Visible = false;
				txt_WareLot.Visible=true;
				txt_Lot.Visible = true;

				data = (cSaveMixData)FreeLocalItem.getItem(ShowNo);
				txt_WareLot.Text = data.wareNo;
				txt_Lot.Text = data.lotNo;
                txt_period.Text = data.period;
				txt_InWare.Text = data.preNumber;
				txt_Case.Text = data.caseNo;
                double da_num = Common.StringConvDbl(data.baraNo);
                // The loose amount is shown with the mode's decimal places.
                txt_ConNum.Text = da_num.ToString(("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString()));
				lbl_done.Text = ShowNo.ToString();
			}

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

		/// <summary>
		/// Steps forward through saved entries; from the last one it moves to new-entry mode,
		/// restoring the combos and disabling Delete.
		/// </summary>
		private void btn_Latter_Click(object sender, System.EventArgs e)
		{
			cSaveMixData data = new cSaveMixData();
			if(ShowNo < FreeLocalItem.Length-1)
			{
				ShowNo++;
				data = (cSaveMixData)FreeLocalItem.getItem(ShowNo);
				txt_WareLot.Text = data.wareNo;
				txt_Lot.Text = data.lotNo;
				txt_period.Text = data.period;
				txt_InWare.Text = data.preNumber;
				txt_Case.Text = data.caseNo;
				txt_ConNum.Text = data.baraNo;	
			}
			else if (ShowNo == FreeLocalItem.Length - 1)
			{
                btn_Delete.Enabled = false;
				ShowNo++;
				txt_WareLot.Visible = false;
				txt_Lot.Visible = false;
				cmb_WareLot.Visible = true;
				cmb_Lot.Visible = true;
				if(cmb_WareLot.Enabled)
				{
					// Setting -1 before 0 makes SelectedIndexChanged fire even when index 0 was
					// already selected, so the lot list and prefill are refreshed.
					cmb_WareLot.SelectedIndex=-1;
					cmb_WareLot.SelectedIndex =0;
				}
			}
			lbl_done.Text = ShowNo.ToString();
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

		/// <summary>
		/// Prefills the case and loose boxes for the chosen lot and shows its period and stock. It
		/// runs whenever a lot is selected, including from the shelf combo's handler.
		/// </summary>
		private void cmb_Lot_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            double sum = 0;  	
			if(cmb_WareLot.SelectedIndex < 0) return;

			cLotDetailData LotData = new cLotDetailData();
			LotData = (cLotDetailData)LotDetailArray.getItem(cmb_Lot.SelectedIndex);
			txt_period.Text = LotData.period;

			// Lot stock is stored scaled; itemNum 5000 with point 2 shows as 50.00.
			sum = LotData.itemNum;
			double tmp = sum / Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
			txt_InWare.Text = tmp.ToString(("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString()));
			// A non-blank remaining label means order mode: type 2 proposes the smaller of
			// remaining and stock, other types propose the remaining amount.
			if (lbl_SigSum.Text.Trim() != "")
			{
				//緑、受注の場合
				if (type == 2 && !isUrgent)
				{
					sum = Common.MIN(Common.StringConvDbl(lbl_SigSum.Text), Common.StringConvDbl(txt_InWare.Text));
				}
				else
				{
					sum = Common.StringConvDbl(lbl_SigSum.Text);
				}
			}
			
			int tmpCase;
			double tmpItem;
			// Splits the proposal into whole cases and a remainder, for example 41 with caseNum 12
			// gives 3 cases and 5 loose; with caseNum 0 everything is loose.
			if(caseNum >0)
			{
				tmpCase=(int)(sum/caseNum);
				tmpItem= sum - caseNum * tmpCase;
			}
			else
			{
				tmpCase = 0;
				tmpItem = sum;
			}

			// When only the loose box is enabled the whole amount goes there; when only the case
			// box is enabled it gets the whole cases and the remainder is dropped.
			if(!txt_Case.Enabled && txt_ConNum.Enabled)
			{
				txt_Case.Text = "0";
				txt_ConNum.Text = sum.ToString(("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString()));
			}

			else if(txt_Case.Enabled && !txt_ConNum.Enabled)
			{
				double tmpDouble = 0 ;
				txt_Case.Text = tmpCase.ToString();
				txt_ConNum.Text = tmpDouble.ToString(("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString()));
			}
			else
			{
				txt_Case.Text = tmpCase.ToString();
				txt_ConNum.Text = tmpItem.ToString(("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString()));
			}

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

		/// <summary>
		/// Loads the lots of the selected shelf into LotDetailArray and the lot combo; selecting
		/// the first lot sets off the quantity prefill. No selection or a shelf without lots
		/// disables the lot combo.
		/// </summary>
		private void cmb_WareLot_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cmb_Lot.Enabled =true;
			cmb_Lot.Items.Clear();
			if(cmb_WareLot.SelectedIndex >=0)
			{			
				cMixLotData data = new cMixLotData();
				data = (cMixLotData)MixWareArray.getItem(cmb_WareLot.SelectedIndex);
				LotDetailArray = data.LotArray;
				for(int i=0;i<LotDetailArray.Length;i++)
				{
					cLotDetailData LotData = new cLotDetailData();
					LotData = (cLotDetailData)LotDetailArray.getItem(i);
					cmb_Lot.Items.Add(LotData.lotNo);
				}
				if(LotDetailArray.Length>0)
				{
					cmb_Lot.SelectedIndex =0;
				}
				else
				{
					cmb_Lot.SelectedIndex=-1;
					cmb_Lot.Enabled = false;
				}
			}
			else
			{
				cmb_Lot.SelectedIndex=-1;
				cmb_Lot.Enabled = false;
			}
		}
		
		/// <summary>
		/// Clears both combos and lists the shelf numbers in list order without selecting one, so
		/// callers must set SelectedIndex to fill the lots; an empty list disables both combos.
		/// </summary>
		private void SetComboBoxWareLot(ObjArray WareArray,ComboBox wareCMB,ComboBox lotCMB)
        {
			wareCMB.Items.Clear();
			lotCMB.Items.Clear();
			wareCMB.Enabled =true;
			lotCMB.Enabled=true;
			if(WareArray.Length ==0)
			{
				wareCMB.Enabled =false;
				lotCMB.Enabled=false;				
				return;
			}
			for(int i =0;i<WareArray.Length;i++)
			{				
				cMixLotData dt = new cMixLotData();
				dt = (cMixLotData)WareArray.getItem(i);
				wareCMB.Items.Add(dt.wareNo);
			}
		}

		/// <summary>
		/// Cancels the browsed entry at ShowNo, which is reachable only while Delete is enabled
		/// during browsing. It sends a reversing record, then removes the entry locally, reloads
		/// the selectable lots and shows the entry that takes its place.
		/// </summary>
		private void btn_Delete_Click(object sender, System.EventArgs e)
		{
			double oldNum=0;
			double sum = Common.StringConvDbl(lbl_Sum.Text);
			cSaveMixData data = new cSaveMixData();

			data = (cSaveMixData)FreeLocalItem.getItem(ShowNo);
			oldNum = data.itemNum;

			// The new total leaves out the deleted amount: 105 minus 25 gives 80.
			sum = sum - oldNum;

			int j,k,l;
			//緊急出庫の場合
			if(isUrgent)
			{
				// The urgent reversal carries the new total in inst_no and the deleted amount in
				// emp_div, with suffix "22" after the lot and index; it always goes through
				// SendOrderData.
				cStruct urgentCf = new cStruct();

				urgentCf.self_no = data.houseNo + data.wareNo;
				urgentCf.part_code = cf.self_no;
				urgentCf.part_no = cf.part_code;
				urgentCf.part_name_div = cf.part_no;
				urgentCf.part_name = cf.part_name_div;

				if (type == 2 && Class_Frm.dataLayer.systemParam[(type-1)*2].isShip=="1")
				{
                    urgentCf.Lot1 = Common.FormatString("", 4);
				}
				else
				{
					urgentCf.Lot1 = Common.FormatString(BaseForm.reasonNo, 4);
				}
				if (type == 2 && Class_Frm.dataLayer.systemParam[(type - 1) * 2].isShip == "1")
				{
                    urgentCf.Lot2 = Common.FormatString(BaseForm.reasonNo, 8) +
                                    Common.FormatString("", 20);
				}
				else
				{
                    urgentCf.Lot2 = Common.FormatString("", 28);
				}

				urgentCf.unit_weight = cf.part_name;

				j = Convert.ToInt32(sum * Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point));
				urgentCf.inst_no = j.ToString("D6");

				urgentCf.scale_no = "0";
				urgentCf.print_div = "0";
				urgentCf.stock_no = cf.unit_weight;
				urgentCf.data_no = "00000000";
				urgentCf.part_rs  = "00";
				
				urgentCf.subLot = cf.emp_div;
				urgentCf.subNumber = cf.space1;
                urgentCf.LM2 = Common.FormatString(Global.workerID, 16);
                urgentCf.LM1 = Common.FormatString("", 16);
                urgentCf.div_no = Common.FormatString("", 6);

				k = Convert.ToInt32(data.itemNum * Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point));
                urgentCf.emp_div = k.ToString("D6");
				urgentCf.period = data.period;	
				urgentCf.space1 = "2";
				urgentCf.result_no = Encoding.Default.GetString(new byte[]{32},0,1) +Encoding.Default.GetString(new byte[]{10},0,1) ;
				urgentCf.data_div = Common.FormatString(data.lotNo , 16) + data.index.ToString("D8") + "22";
				urgentCf.space2 = cf.data;
				
				l = Class_Frm.dataLayer.SendOrderData(urgentCf,type-1,isUrgent);
			}
			//受注番号方式
			else
			{
                // The order-mode reversal carries the deleted amount in space1 and suffix "21".
                cf.self_no = data.houseNo + data.wareNo;

				cf.period = data.period;
				cf.emp_div = Common.FormatString("",6);
                k = Convert.ToInt32(data.itemNum * Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point));
                cf.space1 = k.ToString("D6");
				cf.space2 = Common.FormatString(data.lotNo , 16) + data.index.ToString("D8") + "21";
				cf.div_no = Common.FormatString(Global.workerID,32);				

				l = Class_Frm.dataLayer.SendOrderData(cf,type-1,isUrgent);
			}	

			// A failed send leaves the entry, total and lists untouched.
			if(l<0) return;

			lbl_Sum.Text = sum.ToString(("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString()));

			// The deleted amount is added back to what remains to pick.
			if(type == 2 && !isUrgent)
			{
				lbl_SigSum.Text = (Common.StringConvDbl(lbl_SigSum.Text) + oldNum).ToString(("F"+Class_Frm.dataLayer.systemParam[2*(type-1)].point.ToString()));
			}

			FreeLocalItem.deleteItem(ShowNo);
            // The lot freed by the deletion becomes selectable again because the lists are
            // reloaded and reduced by the remaining entries.
            ResetComboBox();
			j = FreeLocalItem.Length;
			lbl_all.Text = j.ToString();

			if(FreeLocalItem.Length==0)
			{
				btn_Confirm.Enabled = false;
			}
			else
			{
				btn_Confirm.Enabled = true;	
			}
			cSaveMixData data0 = new cSaveMixData();
			// The following entry moves into ShowNo: with three entries, deleting index 1 shows
			// the former index 2; deleting the last one makes ShowNo equal the count and returns
			// to new-entry mode.
			if(ShowNo < FreeLocalItem.Length)
			{
				data0 = (cSaveMixData)FreeLocalItem.getItem(ShowNo);
				txt_WareLot.Text = data0.wareNo;
				txt_Lot.Text = data0.lotNo;
                txt_period.Text = data0.period;
				txt_InWare.Text = data0.preNumber;
				txt_Case.Text = data0.caseNo;
				
                double num = Common.StringConvDbl(data0.baraNo);
                txt_ConNum.Text = num.ToString(("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString()));	
			}
			else if(ShowNo == FreeLocalItem.Length) 
			{
                btn_Delete.Enabled = false;
                txt_WareLot.Visible = false;
                txt_Lot.Visible = false;
                cmb_WareLot.Visible = true;
                cmb_Lot.Visible = true;
                if (cmb_WareLot.Enabled)
                {
                    cmb_WareLot.SelectedIndex = -1;
                    cmb_WareLot.SelectedIndex = 0;
                }
			}

			lbl_done.Text = ShowNo.ToString();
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


		/// <summary>
		/// Reloads shelves and lots from the data layer, removes every lot already used by an entry
		/// (same house, shelf and lot number), drops shelves left with no lots, and rebuilds the
		/// shelf combo without a selection.
		/// </summary>
		private void ResetComboBox()
		{			
			if(Class_Frm.dataLayer.SetMixLot(cConst.PLotDetail,MixWareArray,strcf) > 0)
			{
				SetComboBoxWareLot(MixWareArray, cmb_WareLot, cmb_Lot);
			}

			for(int i=0;i<FreeLocalItem.Length;i++)
			{
				cSaveMixData data = new cSaveMixData();
				data = (cSaveMixData)FreeLocalItem.getItem(i);
				for(int j=0;j<MixWareArray.Length;j++)
				{
					cMixLotData wareData = new cMixLotData();
					wareData = (cMixLotData)MixWareArray.getItem(j);
					if(data.houseNo == wareData.houseNo && data.wareNo == wareData.wareNo)
					{
						for(int k=0;k< wareData.LotArray.Length;k++)
						{
							cLotDetailData lotData = new cLotDetailData();
							lotData = (cLotDetailData)wareData.LotArray.getItem(k);
							if(data.lotNo == lotData.lotNo)
							{
								wareData.LotArray.deleteItem(k);
							}
						}
					}
					if(wareData.LotArray.Length == 0)
						MixWareArray.deleteItem(j);
				}
			}
            SetComboBoxWareLot(MixWareArray, cmb_WareLot, cmb_Lot); 
		}
    }
}
