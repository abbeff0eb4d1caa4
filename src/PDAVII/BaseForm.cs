/*
 * Runs the shared scan-and-confirm screen that the receiving, shipping, stocktaking and inspection
 * screens build on. The user reads a slip number or part code, and the matching record is fetched
 * through Class_Frm.dataLayer into the cf field. InsertMessage then lays its quantities, location,
 * lot and period onto panel2, and Confirm checks the typed counts, posts them and queues a label.
 * The mode lives in shared fields: urgentConfirm switches between slip-driven (予約) and urgent (緊急)
 * work, searchType chooses a direct item lookup or a match against a slip, isCheck selects
 * inspection, and isWorking marks an open record that GetStop must report. Side panels laid out
 * off to the right are moved to the left edge when needed for extra-data pages, code verification
 * and product-based picking. Confirm reads the boxes and cf that InsertMessage filled, so a record
 * must be shown before it is confirmed.
 */
namespace PDAVII
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Most methods take a work type of 1, 2, 3 or 4. The titles set in DoUrgentPress show 1 as
	/// receiving, 2 as shipping and 3 as stocktaking. Type 4 runs as shipping (mapped to 2) but
	/// keeps its own slip, reason and case-count handling. Per-type settings are read from
	/// systemParam at 2*(type-1), and the next slot holds the urgent-mode print setting.
	/// </summary>
	public class BaseForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label10;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.TextBox txt_OrderNo;
		protected System.Windows.Forms.TextBox txt_ConNum;
		protected System.Windows.Forms.TextBox txt_Case;
		internal System.Windows.Forms.TextBox txt_Ware;
		protected System.Windows.Forms.TextBox txt_ItemNo;
		protected System.Windows.Forms.TextBox txt_ItemName;
		protected System.Windows.Forms.TextBox txt_Shelf;
		protected System.Windows.Forms.TextBox txt_Reason;
		protected System.Windows.Forms.Label label23;
		protected System.Windows.Forms.Button btn_Sel;
		internal System.Windows.Forms.Panel panel3;
		protected System.Windows.Forms.Label label13;
		protected System.Windows.Forms.Label label14;
		protected System.Windows.Forms.Label label16;
		protected System.Windows.Forms.Label lbl_seperate;
		protected System.Windows.Forms.Label lbl_done;
		protected System.Windows.Forms.Label lbl_all;
		protected System.Windows.Forms.Button btn_Urgent;
		protected System.Windows.Forms.Button btn_Next;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.Button btn_Stop;
		protected System.Windows.Forms.Button btn_Confirm;
		protected System.Windows.Forms.Button btn_End;
		protected System.Windows.Forms.ComboBox comboBox1;
		protected System.Windows.Forms.Label label4;
		protected System.Windows.Forms.Label label8;
		protected System.Windows.Forms.Label label9;
		protected System.Windows.Forms.TextBox txt_Lot;
		protected System.Windows.Forms.ComboBox comboBox2;
		protected System.Windows.Forms.Button btn_Skip;
		protected System.Windows.Forms.Panel panel4;
		protected System.Windows.Forms.Label label24;
		protected System.Windows.Forms.Label label25;
		protected System.Windows.Forms.Label label26;
		protected System.Windows.Forms.TextBox txt_Check;
		protected System.Windows.Forms.Panel panel5;
		internal System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Panel panel6;
		protected System.Windows.Forms.Panel panel7;
		protected System.Windows.Forms.Label label12;
		protected System.Windows.Forms.TextBox txt_LastYear;
		protected System.Windows.Forms.ComboBox comboBox3;
		protected System.Windows.Forms.Label label15;
		protected System.Windows.Forms.Label label18;
		protected System.Windows.Forms.Label label19;
		protected System.Windows.Forms.Label label21;
		protected System.Windows.Forms.Label label27;
		protected System.Windows.Forms.Label label28;
		protected System.Windows.Forms.Label lbl_checkNum;
		protected System.Windows.Forms.TextBox txt_CheckHis;
		protected System.Windows.Forms.TextBox txt_CheckIn;
		protected System.Windows.Forms.TextBox txt_CheckOut;
		protected System.Windows.Forms.Button btn_CheckStop;
		protected System.Windows.Forms.Button btn_CheckNext;
		protected System.Windows.Forms.Label label29;
		protected System.Windows.Forms.Label label30;
		protected System.Windows.Forms.TextBox txt_OriCode;
		internal System.Windows.Forms.Label lbl_User;
		/// <summary>
		/// Static, so the last chosen reason code is shared by every instance of this form and its
		/// subclasses. It is sent with lookups and forms the ORDER + reasonNo key under which the
		/// type 4 case number is saved.
		/// </summary>
		public static string reasonNo;
		/// <summary>
		/// Set after a successful confirm when the matching isPrint setting is "0". The next F4
		/// then sends printContent once more and clears the flag.
		/// </summary>
		internal bool canPrint;

		/// <summary>
		/// Chooses the warehouse DoSelectWare asks for next: false queries the applied warehouse,
		/// true the main one. It flips after each successful switch and is reset to false whenever
		/// a new item is entered.
		/// </summary>
		protected bool mainShe;
		/// <summary>
		/// True while in urgent mode. Only DoUrgentPress toggles it (GetStop also forces it back on
		/// after a product run), and it picks the urgent branches of InsertMessage, Confirm and
		/// GetStop.
		/// </summary>
		protected bool urgentConfirm;
		/// <summary>
		/// Code of the last looked-up item, kept so DoSelectWare can query the same item in another
		/// warehouse.
		/// </summary>
		protected string itemId;
		/// <summary>
		/// Case counter for type 4 work, held as a string. GetOrderNOProcess reads it from the
		/// setting CASENUM/ORDER+reasonNo with "1" as the default, GetStop writes it back only when
		/// it is not "1", 満杯 (Frm_Check) writes the raised count, and StopCheckProduct removes it
		/// and resets it to "1".
		/// </summary>
		internal string caseNo;
		protected int checkCase;
		/// <summary>
		/// 0 while items are fetched directly by code with GetBCRData; 1 once a slip is accepted
		/// and each scanned item is matched against it with GetPDAOrderData. GetOrderNOProcess sets
		/// it and GetStop clears it.
		/// </summary>
		protected int searchType;
		/// <summary>
		/// Index of the reason chosen in comboBox1 when the item was scanned, or -1 if that combo
		/// was disabled. DoSelectWare turns it back into a reason code.
		/// </summary>
		protected int selectNo;
		/// <summary>
		/// Number of extra-data pages for the shown record, from GetPageNum. Page 0 is the main
		/// panel, so the valid pages run from 0 to pageNum.
		/// </summary>
		protected int pageNum;
		/// <summary>
		/// Page on screen, where 0 means panel2. Every path that loads, confirms or stops a record
		/// sets it back to 0 before calling SetPage.
		/// </summary>
		protected int currentPage;
		/// <summary>
		/// Record on screen, replaced by each lookup. Confirm writes the entered results back into
		/// it before sending. Some lookups read its self_no as an input, so callers seed it with
		/// "00" or a warehouse code first.
		/// </summary>
		protected Define.cStruct cf;
		/// <summary>
		/// Pairs of lot number and 6-character value parsed by AddLotNumber, kept in the same order
		/// as the comboBox2 entries.
		/// </summary>
		protected Tool.ObjArray lotArray;
		/// <summary>
		/// Label parameters of the last confirm. Confirm clears and refills them, sends them at
		/// once, and F4 sends them again while canPrint is set.
		/// </summary>
		internal Tool.ObjArray printContent;
		protected Define.cMasterItem MasterItem;
		/// <summary>
		/// Set when a type index 3 confirm used a loose quantity, or when the free-check dialog
		/// opens for type 4. While it is set, GetNext leaves the urgent button enabled for the next
		/// item. GetNext and the type 4 path of GetStop clear it.
		/// </summary>
		protected bool isCheckBara;
		protected System.Windows.Forms.Button btn_Latter;
		protected System.Windows.Forms.Button btn_Former;
		protected System.Windows.Forms.Label lbl_indexNo;
		protected System.Windows.Forms.Label lbl_indexFix;
		protected System.Windows.Forms.Panel pnl_Master;
		protected System.Windows.Forms.Label label31;
		protected System.Windows.Forms.Label label32;
		protected System.Windows.Forms.Label label33;
		protected System.Windows.Forms.Panel panel9;
		protected System.Windows.Forms.Label label37;
		protected System.Windows.Forms.Label label38;
		protected System.Windows.Forms.Label label39;
		protected System.Windows.Forms.Button btn_MasterYes;
		protected System.Windows.Forms.Button btn_MasterNo;
		protected System.Windows.Forms.Label label34;
		protected System.Windows.Forms.TextBox txt_MSepName;
		protected System.Windows.Forms.TextBox txt_MasterNum;
		protected System.Windows.Forms.Button btn_Master;
		/// <summary>
		/// True from InsertMessage until the record is confirmed or stopped. In slip mode GetStop
		/// reports a stop to the server only while it is set, so each open record is reported once.
		/// </summary>
		internal bool isWorking;
		protected System.Windows.Forms.TextBox txt_MasterType;
		protected System.Windows.Forms.TextBox txt_MasterCode;
		protected System.Windows.Forms.TextBox txt_MasterName;
		protected System.Windows.Forms.Button btn_MasterCon;
		protected System.Windows.Forms.Label lbl_MasterOrd;
		protected System.Windows.Forms.ComboBox cmb_Master;
		protected System.Windows.Forms.Label lbl_Reason;
		protected System.Windows.Forms.Label lbl_OrderNo;
		protected System.Windows.Forms.Label label43;
		protected System.Windows.Forms.Button btn_MendMix;
		protected System.Windows.Forms.ComboBox cmb_Shelf;
		protected System.Windows.Forms.TextBox txt_LotCheck;
		protected System.Windows.Forms.Label lbl_ItemNo;
		protected System.Windows.Forms.Label lbl_ItemName;
		protected System.Windows.Forms.Label lbl_LotNo;
		protected System.Windows.Forms.Label lbl_check_LotNo;
		protected System.Windows.Forms.Label lbl_check_ItemNo;
		protected System.Windows.Forms.Label label5;
		protected System.Windows.Forms.Label lbl_OrderSeperate;
		protected System.Windows.Forms.Label lbl_OrderDone;
		protected System.Windows.Forms.Label lbl_OrderAll;
        protected System.Windows.Forms.Label txt_caseNo;
        protected System.Windows.Forms.Label txt_sum;
        protected System.Windows.Forms.Label txt_numInCase;
        protected System.Windows.Forms.Label txt_itemNum;
		protected System.Windows.Forms.Label label11;
		protected System.Windows.Forms.TextBox txt_period;
		/// <summary>
		/// True while a product-based pick started from pnl_Master is running. It stops
		/// DoUrgentPress from recolouring the screen, makes InsertMessage show the product slip
		/// from LM2 and use 製品 as the default reason, and makes GetStop switch back to urgent mode.
		/// </summary>
		protected bool isMaster;
		/// <summary>
		/// Inspection mode. It changes titles, marks records with part_name_div "1", skips
		/// SendOrderData, skips the immediate label for shipping, and is passed to every lookup.
		/// </summary>
		protected bool isCheck;

		/// <summary>
		/// Six reusable caption/value pairs for the extra-data pages; ShowControlsArray builds them
		/// and SetPanelData fills them.
		/// </summary>
		protected System.Windows.Forms.TextBox[] txtBox = new TextBox[Define.cConst.pageItemNum];
		protected System.Windows.Forms.Label[] label = new Label[Define.cConst.pageItemNum];

		/// <summary>
		/// Starts in slip mode with no record open and the side panels hidden. ShowControlsArray
		/// must run after InitializeComponent because it adds its controls to panel1.
		/// </summary>
		public BaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			panel1.Visible = false;
			panel5.Visible = false;
			urgentConfirm = false;
			mainShe = true;
			isWorking = false;
			isCheckBara = false;
			canPrint = false;
			isMaster = false;
			currentPage = 0;
			pageNum = 0;
			searchType = 0;
			// "1" is both the default used when the saved case number is missing and the value
			// GetStop does not write back.
			caseNo = "1";
			reasonNo = "";
			// The arrays are created after panel1 exists, so SetPage can hide all six pairs on the
			// first call.
			ShowControlsArray();
			lotArray = new Tool.ObjArray();
			printContent = new Tool.ObjArray();
		}

		/// <summary>
		/// Lays out a borderless 768x320 surface. panel3, panel2 and the button row fill the left
		/// 240 pixels. panel5 and panel6 are parked at x 272, and panel1 and pnl_Master at x 520;
		/// the code that shows them moves them to x 0 and brings them forward over panel2.
		/// </summary>
		private void InitializeComponent()
		{
			this.txt_Lot = new System.Windows.Forms.TextBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lbl_User = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lbl_seperate = new System.Windows.Forms.Label();
			this.lbl_done = new System.Windows.Forms.Label();
			this.lbl_all = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.txt_period = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txt_sum = new System.Windows.Forms.Label();
			this.txt_caseNo = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lbl_OrderSeperate = new System.Windows.Forms.Label();
			this.lbl_OrderDone = new System.Windows.Forms.Label();
			this.lbl_OrderAll = new System.Windows.Forms.Label();
			this.cmb_Shelf = new System.Windows.Forms.ComboBox();
			this.btn_Master = new System.Windows.Forms.Button();
			this.lbl_indexFix = new System.Windows.Forms.Label();
			this.btn_Latter = new System.Windows.Forms.Button();
			this.btn_Former = new System.Windows.Forms.Button();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.txt_LastYear = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btn_Sel = new System.Windows.Forms.Button();
			this.lbl_Reason = new System.Windows.Forms.Label();
			this.txt_ConNum = new System.Windows.Forms.TextBox();
			this.txt_Case = new System.Windows.Forms.TextBox();
			this.txt_Ware = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txt_ItemNo = new System.Windows.Forms.TextBox();
			this.lbl_ItemNo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.txt_ItemName = new System.Windows.Forms.TextBox();
			this.lbl_ItemName = new System.Windows.Forms.Label();
			this.txt_OrderNo = new System.Windows.Forms.TextBox();
			this.lbl_OrderNo = new System.Windows.Forms.Label();
			this.txt_Shelf = new System.Windows.Forms.TextBox();
			this.lbl_LotNo = new System.Windows.Forms.Label();
			this.txt_Reason = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.lbl_indexNo = new System.Windows.Forms.Label();
			this.txt_numInCase = new System.Windows.Forms.Label();
			this.txt_itemNum = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.lbl_check_LotNo = new System.Windows.Forms.Label();
			this.lbl_check_ItemNo = new System.Windows.Forms.Label();
			this.txt_LotCheck = new System.Windows.Forms.TextBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.txt_Check = new System.Windows.Forms.TextBox();
			this.btn_Skip = new System.Windows.Forms.Button();
			this.btn_Stop = new System.Windows.Forms.Button();
			this.btn_Confirm = new System.Windows.Forms.Button();
			this.btn_Urgent = new System.Windows.Forms.Button();
			this.btn_End = new System.Windows.Forms.Button();
			this.btn_Next = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.label29 = new System.Windows.Forms.Label();
			this.txt_OriCode = new System.Windows.Forms.TextBox();
			this.txt_CheckHis = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.txt_CheckIn = new System.Windows.Forms.TextBox();
			this.panel7 = new System.Windows.Forms.Panel();
			this.lbl_checkNum = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.txt_CheckOut = new System.Windows.Forms.TextBox();
			this.btn_CheckNext = new System.Windows.Forms.Button();
			this.btn_CheckStop = new System.Windows.Forms.Button();
			this.label30 = new System.Windows.Forms.Label();
			this.pnl_Master = new System.Windows.Forms.Panel();
			this.cmb_Master = new System.Windows.Forms.ComboBox();
			this.lbl_MasterOrd = new System.Windows.Forms.Label();
			this.btn_MasterCon = new System.Windows.Forms.Button();
			this.txt_MasterCode = new System.Windows.Forms.TextBox();
			this.txt_MasterType = new System.Windows.Forms.TextBox();
			this.label34 = new System.Windows.Forms.Label();
			this.txt_MSepName = new System.Windows.Forms.TextBox();
			this.label31 = new System.Windows.Forms.Label();
			this.txt_MasterNum = new System.Windows.Forms.TextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.txt_MasterName = new System.Windows.Forms.TextBox();
			this.panel9 = new System.Windows.Forms.Panel();
			this.label37 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.btn_MasterYes = new System.Windows.Forms.Button();
			this.btn_MasterNo = new System.Windows.Forms.Button();
			this.label39 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.btn_MendMix = new System.Windows.Forms.Button();
			this.txt_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Lot.Location = new System.Drawing.Point(65, 98);
			this.txt_Lot.MaxLength = 16;
			this.txt_Lot.ReadOnly = true;
			this.txt_Lot.Size = new System.Drawing.Size(159, 22);
			this.txt_Lot.Text = "";
			this.panel3.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel3.Controls.Add(this.lbl_User);
			this.panel3.Controls.Add(this.label8);
			this.panel3.Controls.Add(this.lbl_seperate);
			this.panel3.Controls.Add(this.lbl_done);
			this.panel3.Controls.Add(this.lbl_all);
			this.panel3.Controls.Add(this.label13);
			this.panel3.Controls.Add(this.label14);
			this.panel3.Controls.Add(this.label16);
			this.panel3.Size = new System.Drawing.Size(240, 24);
			this.lbl_User.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_User.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_User.Location = new System.Drawing.Point(200, 5);
			this.lbl_User.Size = new System.Drawing.Size(40, 16);
			this.lbl_User.Text = "admi";
			this.label8.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.label8.ForeColor = System.Drawing.SystemColors.Window;
			this.label8.Location = new System.Drawing.Point(172, 7);
			this.label8.Size = new System.Drawing.Size(16, 16);
			this.label8.Text = "件";
			this.label8.Visible = false;
			this.lbl_seperate.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_seperate.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_seperate.Location = new System.Drawing.Point(119, 6);
			this.lbl_seperate.Size = new System.Drawing.Size(9, 16);
			this.lbl_seperate.Text = "/";
			this.lbl_seperate.Visible = false;
			this.lbl_done.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_done.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_done.Location = new System.Drawing.Point(80, 6);
			this.lbl_done.Size = new System.Drawing.Size(40, 16);
			this.lbl_done.Text = "3333";
			this.lbl_done.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lbl_done.Visible = false;
			this.lbl_all.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_all.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_all.Location = new System.Drawing.Point(131, 6);
			this.lbl_all.Size = new System.Drawing.Size(40, 16);
			this.lbl_all.Text = "3333";
			this.lbl_all.Visible = false;
			this.label13.ForeColor = System.Drawing.SystemColors.Window;
			this.label13.Location = new System.Drawing.Point(416, 8);
			this.label13.Size = new System.Drawing.Size(160, 16);
			this.label14.ForeColor = System.Drawing.SystemColors.Window;
			this.label14.Location = new System.Drawing.Point(240, 4);
			this.label14.Size = new System.Drawing.Size(160, 16);
			this.label16.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label16.ForeColor = System.Drawing.SystemColors.Window;
			this.label16.Location = new System.Drawing.Point(6, 5);
			this.label16.Size = new System.Drawing.Size(74, 17);
			this.label16.Text = "予約棚卸";
			this.panel2.Controls.Add(this.txt_period);
			this.panel2.Controls.Add(this.label11);
			this.panel2.Controls.Add(this.txt_sum);
			this.panel2.Controls.Add(this.txt_caseNo);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.lbl_OrderSeperate);
			this.panel2.Controls.Add(this.lbl_OrderDone);
			this.panel2.Controls.Add(this.lbl_OrderAll);
			this.panel2.Controls.Add(this.cmb_Shelf);
			this.panel2.Controls.Add(this.btn_Master);
			this.panel2.Controls.Add(this.lbl_indexFix);
			this.panel2.Controls.Add(this.btn_Latter);
			this.panel2.Controls.Add(this.btn_Former);
			this.panel2.Controls.Add(this.comboBox3);
			this.panel2.Controls.Add(this.txt_LastYear);
			this.panel2.Controls.Add(this.label12);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.txt_Lot);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.comboBox1);
			this.panel2.Controls.Add(this.comboBox2);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.btn_Sel);
			this.panel2.Controls.Add(this.lbl_Reason);
			this.panel2.Controls.Add(this.txt_ConNum);
			this.panel2.Controls.Add(this.txt_Case);
			this.panel2.Controls.Add(this.txt_Ware);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.txt_ItemNo);
			this.panel2.Controls.Add(this.lbl_ItemNo);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.txt_ItemName);
			this.panel2.Controls.Add(this.lbl_ItemName);
			this.panel2.Controls.Add(this.txt_OrderNo);
			this.panel2.Controls.Add(this.lbl_OrderNo);
			this.panel2.Controls.Add(this.txt_Shelf);
			this.panel2.Controls.Add(this.lbl_LotNo);
			this.panel2.Controls.Add(this.txt_Reason);
			this.panel2.Controls.Add(this.label23);
			this.panel2.Controls.Add(this.lbl_indexNo);
			this.panel2.Controls.Add(this.txt_numInCase);
			this.panel2.Controls.Add(this.txt_itemNum);
			this.panel2.Location = new System.Drawing.Point(0, 23);
			this.panel2.Size = new System.Drawing.Size(240, 248);
			this.txt_period.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_period.Location = new System.Drawing.Point(65, 151);
			this.txt_period.MaxLength = 16;
			this.txt_period.Size = new System.Drawing.Size(96, 22);
			this.txt_period.Text = "";
			this.label11.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label11.Location = new System.Drawing.Point(4, 157);
			this.label11.Size = new System.Drawing.Size(60, 16);
			this.label11.Text = "消費期限";
			this.txt_sum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_sum.Location = new System.Drawing.Point(152, 177);
			this.txt_sum.Size = new System.Drawing.Size(64, 16);
			this.txt_sum.Text = "label11";
			this.txt_caseNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_caseNo.Location = new System.Drawing.Point(53, 177);
			this.txt_caseNo.Size = new System.Drawing.Size(51, 16);
			this.txt_caseNo.Text = "label11";
			this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label5.Location = new System.Drawing.Point(144, 4);
			this.label5.Size = new System.Drawing.Size(16, 16);
			this.label5.Text = "件";
			this.label5.Visible = false;
			this.lbl_OrderSeperate.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.lbl_OrderSeperate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_OrderSeperate.Location = new System.Drawing.Point(96, 5);
			this.lbl_OrderSeperate.Size = new System.Drawing.Size(9, 16);
			this.lbl_OrderSeperate.Text = "/";
			this.lbl_OrderSeperate.Visible = false;
			this.lbl_OrderDone.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.lbl_OrderDone.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_OrderDone.Location = new System.Drawing.Point(57, 4);
			this.lbl_OrderDone.Size = new System.Drawing.Size(40, 16);
			this.lbl_OrderDone.Text = "3333";
			this.lbl_OrderDone.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lbl_OrderDone.Visible = false;
			this.lbl_OrderAll.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.lbl_OrderAll.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_OrderAll.Location = new System.Drawing.Point(108, 4);
			this.lbl_OrderAll.Size = new System.Drawing.Size(40, 16);
			this.lbl_OrderAll.Text = "3333";
			this.lbl_OrderAll.Visible = false;
			this.cmb_Shelf.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.cmb_Shelf.Location = new System.Drawing.Point(65, 125);
			this.cmb_Shelf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Shelf.Size = new System.Drawing.Size(94, 23);
			this.cmb_Shelf.Visible = false;
			this.btn_Master.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Master.Location = new System.Drawing.Point(168, 152);
			this.btn_Master.Size = new System.Drawing.Size(64, 24);
			this.btn_Master.Text = "製品";
			this.btn_Master.Click += new System.EventHandler(this.btn_Master_Click);
			this.lbl_indexFix.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_indexFix.Location = new System.Drawing.Point(204, 152);
			this.lbl_indexFix.Size = new System.Drawing.Size(36, 16);
			this.lbl_indexFix.Text = "件目";
			this.btn_Latter.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btn_Latter.Location = new System.Drawing.Point(202, 124);
			this.btn_Latter.Size = new System.Drawing.Size(32, 24);
			this.btn_Latter.Text = "▼";
			this.btn_Latter.Visible = false;
			this.btn_Former.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btn_Former.Location = new System.Drawing.Point(167, 124);
			this.btn_Former.Size = new System.Drawing.Size(32, 24);
			this.btn_Former.Text = "▲";
			this.btn_Former.Visible = false;
			this.comboBox3.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.comboBox3.Location = new System.Drawing.Point(65, 46);
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Size = new System.Drawing.Size(159, 23);
			this.comboBox3.Visible = false;
			this.txt_LastYear.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_LastYear.Location = new System.Drawing.Point(152, 191);
			this.txt_LastYear.ReadOnly = true;
			this.txt_LastYear.Size = new System.Drawing.Size(60, 22);
			this.txt_LastYear.Text = "";
			this.txt_LastYear.Visible = false;
			this.label12.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label12.Location = new System.Drawing.Point(80, 200);
			this.label12.Size = new System.Drawing.Size(72, 16);
			this.label12.Text = "去年使用量";
			this.label12.Visible = false;
			this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label9.Location = new System.Drawing.Point(103, 179);
			this.label9.Size = new System.Drawing.Size(45, 16);
			this.label9.Text = "在庫数";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(4, 179);
			this.label4.Size = new System.Drawing.Size(36, 16);
			this.label4.Text = "入数";
			this.comboBox1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.comboBox1.Location = new System.Drawing.Point(168, 20);
			this.comboBox1.Size = new System.Drawing.Size(64, 23);
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Visible = false;
			this.comboBox2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.comboBox2.Location = new System.Drawing.Point(64, 98);
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Size = new System.Drawing.Size(160, 23);
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(216, 223);
			this.label3.Size = new System.Drawing.Size(20, 16);
			this.label3.Text = "g";
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(216, 199);
			this.label1.Size = new System.Drawing.Size(20, 16);
			this.label1.Text = "g";
			this.btn_Sel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Sel.Location = new System.Drawing.Point(168, 125);
			this.btn_Sel.Size = new System.Drawing.Size(64, 24);
			this.btn_Sel.Text = "予備";
			this.btn_Sel.Visible = false;
			this.lbl_Reason.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_Reason.Location = new System.Drawing.Point(160, 4);
			this.lbl_Reason.Size = new System.Drawing.Size(72, 16);
			this.lbl_Reason.Text = "作業理由";
			this.lbl_Reason.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.txt_ConNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_ConNum.Location = new System.Drawing.Point(151, 217);
			this.txt_ConNum.MaxLength = 6;
			this.txt_ConNum.Size = new System.Drawing.Size(60, 23);
			this.txt_ConNum.Text = "";
			this.txt_Case.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_Case.Location = new System.Drawing.Point(53, 217);
			this.txt_Case.MaxLength = 6;
			this.txt_Case.Size = new System.Drawing.Size(60, 23);
			this.txt_Case.Text = "";
			this.txt_Ware.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Ware.Location = new System.Drawing.Point(38, 125);
			this.txt_Ware.ReadOnly = true;
			this.txt_Ware.Size = new System.Drawing.Size(24, 22);
			this.txt_Ware.Text = "";
			this.label7.Location = new System.Drawing.Point(4, 223);
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.Text = "実績数";
			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label6.Location = new System.Drawing.Point(4, 199);
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.Text = "指示数";
			this.txt_ItemNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemNo.Location = new System.Drawing.Point(65, 46);
			this.txt_ItemNo.MaxLength = 16;
			this.txt_ItemNo.Size = new System.Drawing.Size(159, 22);
			this.txt_ItemNo.Text = "";
			this.lbl_ItemNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_ItemNo.Location = new System.Drawing.Point(4, 52);
			this.lbl_ItemNo.Size = new System.Drawing.Size(72, 16);
			this.lbl_ItemNo.Text = "部品コード";
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(4, 133);
			this.label2.Size = new System.Drawing.Size(36, 16);
			this.label2.Text = "棚番";
			this.label10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label10.Location = new System.Drawing.Point(114, 201);
			this.label10.Size = new System.Drawing.Size(38, 16);
			this.label10.Text = "ケース";
			this.txt_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemName.Location = new System.Drawing.Point(65, 73);
			this.txt_ItemName.MaxLength = 20;
			this.txt_ItemName.ReadOnly = true;
			this.txt_ItemName.Size = new System.Drawing.Size(159, 22);
			this.txt_ItemName.Text = "";
			this.lbl_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_ItemName.Location = new System.Drawing.Point(4, 79);
			this.lbl_ItemName.Size = new System.Drawing.Size(60, 16);
			this.lbl_ItemName.Text = "品名";
			this.txt_OrderNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_OrderNo.Location = new System.Drawing.Point(8, 20);
			this.txt_OrderNo.MaxLength = 32;
			this.txt_OrderNo.Size = new System.Drawing.Size(152, 22);
			this.txt_OrderNo.Text = "";
			this.lbl_OrderNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_OrderNo.Location = new System.Drawing.Point(4, 4);
			this.lbl_OrderNo.Size = new System.Drawing.Size(60, 16);
			this.lbl_OrderNo.Text = "伝票番号";
			this.txt_Shelf.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Shelf.Location = new System.Drawing.Point(65, 125);
			this.txt_Shelf.MaxLength = 10;
			this.txt_Shelf.ReadOnly = true;
			this.txt_Shelf.Size = new System.Drawing.Size(94, 22);
			this.txt_Shelf.Text = "";
			this.lbl_LotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_LotNo.Location = new System.Drawing.Point(4, 104);
			this.lbl_LotNo.Size = new System.Drawing.Size(56, 16);
			this.lbl_LotNo.Text = "ロットNo";
			this.txt_Reason.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Reason.Location = new System.Drawing.Point(168, 20);
			this.txt_Reason.MaxLength = 15;
			this.txt_Reason.ReadOnly = true;
			this.txt_Reason.Size = new System.Drawing.Size(64, 22);
			this.txt_Reason.Text = "";
			this.label23.Location = new System.Drawing.Point(114, 223);
			this.label23.Size = new System.Drawing.Size(38, 16);
			this.label23.Text = "ケース";
			this.lbl_indexNo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.lbl_indexNo.Location = new System.Drawing.Point(160, 152);
			this.lbl_indexNo.Size = new System.Drawing.Size(40, 17);
			this.lbl_indexNo.Text = "8888";
			this.lbl_indexNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.txt_numInCase.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_numInCase.Location = new System.Drawing.Point(53, 196);
			this.txt_numInCase.Size = new System.Drawing.Size(60, 20);
			this.txt_numInCase.Text = "label1";
			this.txt_itemNum.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_itemNum.Location = new System.Drawing.Point(152, 196);
			this.txt_itemNum.Size = new System.Drawing.Size(60, 20);
			this.txt_itemNum.Text = "label11";
			this.panel5.BackColor = System.Drawing.Color.Silver;
			this.panel5.Controls.Add(this.lbl_check_LotNo);
			this.panel5.Controls.Add(this.lbl_check_ItemNo);
			this.panel5.Controls.Add(this.txt_LotCheck);
			this.panel5.Controls.Add(this.panel4);
			this.panel5.Controls.Add(this.txt_Check);
			this.panel5.Controls.Add(this.btn_Skip);
			this.panel5.Location = new System.Drawing.Point(272, 180);
			this.panel5.Size = new System.Drawing.Size(240, 136);
			this.lbl_check_LotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_check_LotNo.Location = new System.Drawing.Point(8, 60);
			this.lbl_check_LotNo.Size = new System.Drawing.Size(56, 16);
			this.lbl_check_LotNo.Text = "ロットNo";
			this.lbl_check_ItemNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_check_ItemNo.Location = new System.Drawing.Point(4, 37);
			this.lbl_check_ItemNo.Size = new System.Drawing.Size(68, 16);
			this.lbl_check_ItemNo.Text = "部品コード";
			this.txt_LotCheck.Enabled = false;
			this.txt_LotCheck.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_LotCheck.Location = new System.Drawing.Point(72, 57);
			this.txt_LotCheck.MaxLength = 16;
			this.txt_LotCheck.Size = new System.Drawing.Size(160, 22);
			this.txt_LotCheck.Text = "";
			this.txt_LotCheck.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LotCheck_KeyDown);
			this.panel4.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel4.Controls.Add(this.label24);
			this.panel4.Controls.Add(this.label25);
			this.panel4.Controls.Add(this.label26);
			this.panel4.Size = new System.Drawing.Size(240, 24);
			this.label24.ForeColor = System.Drawing.SystemColors.Window;
			this.label24.Location = new System.Drawing.Point(416, 8);
			this.label24.Size = new System.Drawing.Size(160, 16);
			this.label25.ForeColor = System.Drawing.SystemColors.Window;
			this.label25.Location = new System.Drawing.Point(240, 4);
			this.label25.Size = new System.Drawing.Size(160, 16);
			this.label26.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label26.ForeColor = System.Drawing.SystemColors.Window;
			this.label26.Location = new System.Drawing.Point(6, 6);
			this.label26.Size = new System.Drawing.Size(98, 17);
			this.label26.Text = "入出庫照合";
			this.txt_Check.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Check.Location = new System.Drawing.Point(72, 32);
			this.txt_Check.MaxLength = 16;
			this.txt_Check.Size = new System.Drawing.Size(160, 22);
			this.txt_Check.Text = "";
			this.txt_Check.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Check_KeyDown);
			this.btn_Skip.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.btn_Skip.Location = new System.Drawing.Point(85, 96);
			this.btn_Skip.Size = new System.Drawing.Size(64, 32);
			this.btn_Skip.Text = "ｷｬﾝｾﾙ";
			this.btn_Stop.Enabled = false;
			this.btn_Stop.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Stop.Location = new System.Drawing.Point(145, 273);
			this.btn_Stop.Size = new System.Drawing.Size(40, 40);
			this.btn_Stop.Text = "中断";
			this.btn_Confirm.Enabled = false;
			this.btn_Confirm.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Confirm.Location = new System.Drawing.Point(98, 273);
			this.btn_Confirm.Size = new System.Drawing.Size(40, 40);
			this.btn_Confirm.Text = "次へ";
			this.btn_Urgent.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Urgent.Location = new System.Drawing.Point(51, 273);
			this.btn_Urgent.Size = new System.Drawing.Size(40, 40);
			this.btn_Urgent.Text = "緊急";
			this.btn_End.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_End.Location = new System.Drawing.Point(192, 272);
			this.btn_End.Size = new System.Drawing.Size(40, 40);
			this.btn_End.Text = "終了";
			this.btn_Next.Enabled = false;
			this.btn_Next.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Next.Location = new System.Drawing.Point(4, 273);
			this.btn_Next.Size = new System.Drawing.Size(40, 40);
			this.btn_Next.Text = "切替";
			this.panel1.Location = new System.Drawing.Point(520, 0);
			this.panel1.Size = new System.Drawing.Size(240, 248);
			this.panel6.Controls.Add(this.label29);
			this.panel6.Controls.Add(this.txt_OriCode);
			this.panel6.Controls.Add(this.txt_CheckHis);
			this.panel6.Controls.Add(this.label19);
			this.panel6.Controls.Add(this.label21);
			this.panel6.Controls.Add(this.label27);
			this.panel6.Controls.Add(this.label28);
			this.panel6.Controls.Add(this.txt_CheckIn);
			this.panel6.Controls.Add(this.panel7);
			this.panel6.Controls.Add(this.txt_CheckOut);
			this.panel6.Controls.Add(this.btn_CheckNext);
			this.panel6.Controls.Add(this.btn_CheckStop);
			this.panel6.Controls.Add(this.label30);
			this.panel6.Location = new System.Drawing.Point(272, 0);
			this.panel6.Size = new System.Drawing.Size(240, 192);
			this.label29.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label29.Location = new System.Drawing.Point(8, 32);
			this.label29.Size = new System.Drawing.Size(64, 16);
			this.label29.Text = "元のコード";
			this.txt_OriCode.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_OriCode.Location = new System.Drawing.Point(72, 29);
			this.txt_OriCode.MaxLength = 16;
			this.txt_OriCode.Size = new System.Drawing.Size(160, 22);
			this.txt_OriCode.Text = "";
			this.txt_CheckHis.Enabled = false;
			this.txt_CheckHis.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_CheckHis.Location = new System.Drawing.Point(89, 120);
			this.txt_CheckHis.Size = new System.Drawing.Size(60, 26);
			this.txt_CheckHis.Text = "";
			this.label19.Location = new System.Drawing.Point(40, 128);
			this.label19.Size = new System.Drawing.Size(48, 16);
			this.label19.Text = "実績数";
			this.label21.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label21.Location = new System.Drawing.Point(40, 96);
			this.label21.Size = new System.Drawing.Size(48, 16);
			this.label21.Text = "指示数";
			this.label27.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label27.Location = new System.Drawing.Point(160, 96);
			this.label27.Size = new System.Drawing.Size(43, 16);
			this.label27.Text = "ケース";
			this.label28.Location = new System.Drawing.Point(160, 128);
			this.label28.Size = new System.Drawing.Size(40, 16);
			this.label28.Text = "ケース";
			this.txt_CheckIn.Enabled = false;
			this.txt_CheckIn.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_CheckIn.Location = new System.Drawing.Point(89, 88);
			this.txt_CheckIn.Size = new System.Drawing.Size(60, 26);
			this.txt_CheckIn.Text = "";
			this.panel7.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel7.Controls.Add(this.lbl_checkNum);
			this.panel7.Controls.Add(this.label15);
			this.panel7.Controls.Add(this.label18);
			this.panel7.Size = new System.Drawing.Size(240, 24);
			this.lbl_checkNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.lbl_checkNum.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_checkNum.Location = new System.Drawing.Point(176, 4);
			this.lbl_checkNum.Size = new System.Drawing.Size(56, 17);
			this.lbl_checkNum.Text = "3333";
			this.lbl_checkNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label15.ForeColor = System.Drawing.SystemColors.Window;
			this.label15.Location = new System.Drawing.Point(240, 4);
			this.label15.Size = new System.Drawing.Size(160, 16);
			this.label18.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label18.ForeColor = System.Drawing.SystemColors.Window;
			this.label18.Location = new System.Drawing.Point(6, 5);
			this.label18.Size = new System.Drawing.Size(98, 17);
			this.label18.Text = "出庫検品";
			this.txt_CheckOut.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_CheckOut.Location = new System.Drawing.Point(72, 56);
			this.txt_CheckOut.MaxLength = 16;
			this.txt_CheckOut.Size = new System.Drawing.Size(160, 22);
			this.txt_CheckOut.Text = "";
			this.btn_CheckNext.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.btn_CheckNext.Location = new System.Drawing.Point(24, 152);
			this.btn_CheckNext.Size = new System.Drawing.Size(64, 32);
			this.btn_CheckNext.Text = "確認";
			this.btn_CheckStop.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.btn_CheckStop.Location = new System.Drawing.Point(152, 152);
			this.btn_CheckStop.Size = new System.Drawing.Size(64, 32);
			this.btn_CheckStop.Text = "中断";
			this.label30.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label30.Location = new System.Drawing.Point(8, 60);
			this.label30.Size = new System.Drawing.Size(64, 16);
			this.label30.Text = "照合コード";
			this.pnl_Master.Controls.Add(this.cmb_Master);
			this.pnl_Master.Controls.Add(this.lbl_MasterOrd);
			this.pnl_Master.Controls.Add(this.btn_MasterCon);
			this.pnl_Master.Controls.Add(this.txt_MasterCode);
			this.pnl_Master.Controls.Add(this.txt_MasterType);
			this.pnl_Master.Controls.Add(this.label34);
			this.pnl_Master.Controls.Add(this.txt_MSepName);
			this.pnl_Master.Controls.Add(this.label31);
			this.pnl_Master.Controls.Add(this.txt_MasterNum);
			this.pnl_Master.Controls.Add(this.label32);
			this.pnl_Master.Controls.Add(this.label33);
			this.pnl_Master.Controls.Add(this.txt_MasterName);
			this.pnl_Master.Controls.Add(this.panel9);
			this.pnl_Master.Controls.Add(this.btn_MasterYes);
			this.pnl_Master.Controls.Add(this.btn_MasterNo);
			this.pnl_Master.Controls.Add(this.label39);
			this.pnl_Master.Location = new System.Drawing.Point(520, 84);
			this.pnl_Master.Size = new System.Drawing.Size(240, 232);
			this.cmb_Master.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.cmb_Master.Location = new System.Drawing.Point(72, 154);
			this.cmb_Master.Size = new System.Drawing.Size(160, 27);
			this.cmb_Master.Visible = false;
			this.lbl_MasterOrd.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_MasterOrd.Location = new System.Drawing.Point(8, 160);
			this.lbl_MasterOrd.Size = new System.Drawing.Size(64, 16);
			this.lbl_MasterOrd.Text = "製品伝票";
			this.lbl_MasterOrd.Visible = false;
			this.btn_MasterCon.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.btn_MasterCon.Location = new System.Drawing.Point(88, 192);
			this.btn_MasterCon.Size = new System.Drawing.Size(64, 32);
			this.btn_MasterCon.Text = "継続";
			this.btn_MasterCon.Click += new System.EventHandler(this.btn_MasterCon_Click);
			this.txt_MasterCode.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_MasterCode.Location = new System.Drawing.Point(72, 34);
			this.txt_MasterCode.Size = new System.Drawing.Size(160, 26);
			this.txt_MasterCode.Text = "";
			this.txt_MasterCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_MasterCode_KeyDown);
			this.txt_MasterType.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_MasterType.Location = new System.Drawing.Point(72, 64);
			this.txt_MasterType.ReadOnly = true;
			this.txt_MasterType.Size = new System.Drawing.Size(160, 26);
			this.txt_MasterType.Text = "";
			this.label34.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label34.Location = new System.Drawing.Point(8, 131);
			this.label34.Size = new System.Drawing.Size(88, 16);
			this.label34.Text = "製品分類名称";
			this.txt_MSepName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_MSepName.Location = new System.Drawing.Point(104, 124);
			this.txt_MSepName.ReadOnly = true;
			this.txt_MSepName.Size = new System.Drawing.Size(128, 26);
			this.txt_MSepName.Text = "";
			this.label31.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label31.Location = new System.Drawing.Point(8, 38);
			this.label31.Size = new System.Drawing.Size(64, 16);
			this.label31.Text = "製品コード";
			this.txt_MasterNum.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_MasterNum.Location = new System.Drawing.Point(160, 154);
			this.txt_MasterNum.Size = new System.Drawing.Size(72, 26);
			this.txt_MasterNum.Text = "";
			this.label32.Location = new System.Drawing.Point(112, 162);
			this.label32.Size = new System.Drawing.Size(48, 16);
			this.label32.Text = "実績数";
			this.label33.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label33.Location = new System.Drawing.Point(8, 100);
			this.label33.Size = new System.Drawing.Size(48, 16);
			this.label33.Text = "製品名";
			this.txt_MasterName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
			this.txt_MasterName.Location = new System.Drawing.Point(72, 94);
			this.txt_MasterName.ReadOnly = true;
			this.txt_MasterName.Size = new System.Drawing.Size(160, 26);
			this.txt_MasterName.Text = "";
			this.panel9.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel9.Controls.Add(this.label37);
			this.panel9.Controls.Add(this.label38);
			this.panel9.Size = new System.Drawing.Size(240, 24);
			this.label37.ForeColor = System.Drawing.SystemColors.Window;
			this.label37.Location = new System.Drawing.Point(240, 4);
			this.label37.Size = new System.Drawing.Size(160, 16);
			this.label38.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label38.ForeColor = System.Drawing.SystemColors.Window;
			this.label38.Location = new System.Drawing.Point(6, 6);
			this.label38.Size = new System.Drawing.Size(98, 17);
			this.label38.Text = "製品マスタ";
			this.btn_MasterYes.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.btn_MasterYes.Location = new System.Drawing.Point(8, 192);
			this.btn_MasterYes.Size = new System.Drawing.Size(64, 32);
			this.btn_MasterYes.Text = "確認";
			this.btn_MasterYes.Click += new System.EventHandler(this.btn_MasterYes_Click);
			this.btn_MasterNo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.btn_MasterNo.Location = new System.Drawing.Point(168, 192);
			this.btn_MasterNo.Size = new System.Drawing.Size(64, 32);
			this.btn_MasterNo.Text = "中断";
			this.btn_MasterNo.Click += new System.EventHandler(this.btn_MasterNo_Click);
			this.label39.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label39.Location = new System.Drawing.Point(8, 69);
			this.label39.Size = new System.Drawing.Size(64, 16);
			this.label39.Text = "製品型式";
			this.btn_MendMix.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_MendMix.Location = new System.Drawing.Point(192, 273);
			this.btn_MendMix.Size = new System.Drawing.Size(40, 40);
			this.btn_MendMix.Text = "修正";
			this.btn_MendMix.Visible = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ClientSize = new System.Drawing.Size(768, 320);
			this.ControlBox = false;
			this.Controls.Add(this.btn_MendMix);
			this.Controls.Add(this.pnl_Master);
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btn_Stop);
			this.Controls.Add(this.btn_Confirm);
			this.Controls.Add(this.btn_Urgent);
			this.Controls.Add(this.btn_End);
			this.Controls.Add(this.btn_Next);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Text = "IT-MATEXII";

		}

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the pairs in panel1 at 39-pixel steps: pair i has its caption at y = 8 + 39i and
		/// its box at y = 22 + 39i. Pair 5 therefore sits at 203 and 217, and its box ends at 239,
		/// inside panel1's 248-pixel height.
		/// </summary>
		protected void ShowControlsArray()
		{
			for (int i = 0; i < Define.cConst.pageItemNum; ++i)
			{
				txtBox[i] = new System.Windows.Forms.TextBox();
				this.panel1.Controls.Add(this.txtBox[i]);
				this.txtBox[i].Location = new System.Drawing.Point(8, 22+39*i);
				this.txtBox[i].Size = new System.Drawing.Size(218, 22);
				this.txtBox[i].Text = "";
				this.txtBox[i].ReadOnly = true;
				this.txtBox[i].Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Bold);
				
				label[i] = new System.Windows.Forms.Label();
				this.panel1.Controls.Add(this.label[i]);
				this.label[i].Location = new System.Drawing.Point(8, 8 + 39*i);
				this.label[i].Size = new System.Drawing.Size(218, 14);
				this.label[i].Text = "";
				this.label[i].Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Regular);
			}
		}

		/// <summary>
		/// Page 0 shows panel2. Any other page moves panel1 to the left edge, hides all six pairs
		/// and lets SetPanelData reveal those that hold data. type is the zero-based work type,
		/// doubled for the slip slot and plus one in urgent mode; urgent shipping (type 1) uses
		/// slot 3.
		/// </summary>
		protected void SetPage(int pageNo, int type)
		{
			if (pageNo > 0)
			{
				this.panel1.Left = 0;
				this.panel1.Visible = true;
				this.panel2.Visible = false;
				this.panel5.Visible = false;
				for (int i = 0; i < Define.cConst.pageItemNum; ++i)
				{
					this.txtBox[i].Visible = false;
					this.label[i].Visible = false;
				}
				// The urgent flag picks the odd slot so urgent and slip data are paged from
				// separate stores.
				if (urgentConfirm)
				{
					SetPanelData(currentPage, type * 2 + 1);
				}
				else
				{
					SetPanelData(currentPage, type * 2);
				}
			}
			else
			{
				this.panel1.Visible = false;
				this.panel2.Visible = true;
			}
		}

		/// <summary>
		/// Relabels field captions through the data layer by fixed caption numbers. The reason
		/// caption is relabelled only for type 4, or for type 2 when its isShip setting is "1".
		/// </summary>
		public void ChangeName(int type)
		{
			Class_Frm.dataLayer.ChangeName(this.lbl_OrderNo, 4);
			Class_Frm.dataLayer.ChangeName(this.lbl_ItemNo, 1);
			Class_Frm.dataLayer.ChangeName(this.lbl_ItemName, 3);
			Class_Frm.dataLayer.ChangeName(this.lbl_LotNo, 8);
			if ((type == 2 && Class_Frm.dataLayer.systemParam[2].isShip == "1") || (type == 4))
			{
				Class_Frm.dataLayer.ChangeName(this.lbl_Reason, 7);
			}
			Class_Frm.dataLayer.ChangeName(this.lbl_check_ItemNo, 1);
			Class_Frm.dataLayer.ChangeName(this.lbl_check_LotNo, 8);
		}

		/// <summary>
		/// Fills one page of pairs from the stored extra data of slot type. Every page holds six
		/// entries except a short last page: with 14 entries and pageNum 3, pages 1 and 2 show 6
		/// and page 3 shows 14 % 6 = 2.
		/// </summary>
		private void SetPanelData(int current, int type)
		{
			// Page 0 is panel2 itself, so there is nothing to fill.
			if (current == 0)
			{
				return;
			}
			int amount;
			// A remainder of 0 means the last page is full, so 12 entries show six on page 2.
			if (current == pageNum && (Class_Frm.dataLayer.SystemItemNum(type) % Define.cConst.pageItemNum) > 0)
			{
				amount = Class_Frm.dataLayer.SystemItemNum(type) % Define.cConst.pageItemNum;
			}
			else
			{
				amount = Define.cConst.pageItemNum;
			}
			for (int i = 0; i < amount; ++i)
			{
				this.txtBox[i].Visible = true;
				this.label[i].Visible = true;
				Define.cRandomData tempRandomData = Class_Frm.dataLayer.GetRandomData(type, current, i);
				this.label[i].Text = Class_Frm.dataLayer.ChangeName(tempRandomData.name, type + 1);
				this.txtBox[i].Text = tempRandomData.data;
			}
		}
		/// <summary>
		/// Resets panel2 to wait for a new scan. It clears values and unit captions, hides the
		/// navigation and 修正 buttons, sets the buttons for the current search mode and focuses the
		/// field to fill first. In slip mode that is the item box; for type 4 it is the reason box,
		/// otherwise the slip box; in urgent mode it is the reason combo or the item input.
		/// </summary>
		public void GetBarcodePre(int type)
		{
			int tempType = type;
			// Type 4 pages like shipping, while tempType keeps 4 for the button and focus rules
			// below.
			if (type == 4)
			{
				type = 2;
			}
			this.lbl_User.Text = Define.Global.workerName.Trim();
			this.txt_Case.Enabled = false;
			this.txt_ConNum.Enabled = false;
			currentPage = 0;
			SetPage(currentPage, type - 1);
			HTdevProj.Common.ClearAllMsg(panel2);
			this.txt_caseNo.Text  = "";
			this.txt_sum.Text  = "";
			this.txt_numInCase.Text = "";
			this.txt_itemNum.Text = "";

			this.btn_Former.Visible = false;
			this.btn_Latter.Visible = false;
			this.lbl_indexNo.Visible = false;
			this.lbl_indexFix.Visible = false;
			this.btn_MendMix.Visible = false;
			this.btn_End.Enabled = true;

			this.label10.Text = "";
			this.label1.Text = "";
			this.label23.Text = "";
			this.label3.Text = "";
			// While a slip is open (searchType 1) only 中断 is enabled, so the slip must be finished
			// or aborted.
			if (searchType == 1)
			{
				this.btn_End.Enabled = false;
				this.btn_Urgent.Enabled = false;
				this.btn_Confirm.Enabled = false;
				this.btn_Stop.Enabled = true;
				this.btn_Next.Enabled = false;
			}
			else
			{
				this.btn_End.Enabled = true;
				if (tempType == 4)
				{
					this.btn_Urgent.Enabled = false;
				}
				else
				{
					this.btn_Urgent.Enabled = true;
				}
				this.btn_Confirm.Enabled = false;
				this.btn_Stop.Enabled = false;
				this.btn_Next.Enabled = false;
			}
			comboBox2.Items.Clear();
			this.comboBox2.Enabled = false;
			this.btn_Master.Visible = false;
			// A slip is open: focus returns to the item box for the next part of that slip.
			if (!urgentConfirm&&searchType == 1)
			{
				this.comboBox3.Visible = false;
				this.txt_ItemNo.Visible = true;
				this.txt_ItemNo.Text = "";
				this.txt_ItemNo.Focus();
			}
			else if (!urgentConfirm)
			{
				if (tempType == 4)
				{
					this.txt_OrderNo.Enabled = true;
					this.txt_ItemNo.Enabled = false;
					this.txt_Reason.Text = "";
					this.txt_Reason.Visible = true;
					this.comboBox1.Visible = false;
					this.txt_Reason.Focus();
				}
				else
				{
					this.txt_OrderNo.Enabled = true;
					this.txt_ItemNo.Enabled = false;
					this.txt_OrderNo.Text = "";
					this.txt_OrderNo.Focus();
				}
			}
			else
			{
				if (tempType == 2)
				{
					this.btn_Master.Visible = false;
				}
				this.txt_ItemNo.Enabled = true;
				this.txt_ItemNo.Text = "";
				if (this.comboBox1.Enabled)
				{
					this.comboBox1.Focus();
				}
				else if (this.txt_ItemNo.Visible)
				{
					this.txt_ItemNo.Focus();
				}
				else
				{
					this.comboBox3.Focus();
				}
			}
		}

		/// <summary>
		/// Splits lotStr into 22-character records, each a 16-character lot number followed by a
		/// 6-character value. Each lot goes into comboBox2 and each pair into lotArray. A
		/// 44-character string gives records at offsets 0 and 22; a blank lot is listed as 無し.
		/// </summary>
		protected void AddLotNumber(string lotStr, int type)
		{
			int lotLen = HTdevProj.Common.GetStringLen(lotStr);
			comboBox2.Items.Clear();
			lotArray.clearAll();
			// A string shorter than one lot number holds no lots, so the combo stays empty and
			// disabled.
			if (lotLen < 16)
			{
				this.comboBox2.Enabled = false;
				return;
			}
			// When lot numbers are off for this type, the combo holds a single fixed 無し entry.
			if (Class_Frm.dataLayer.systemParam[(type-1)*2].lotNo == "0")
			{
				comboBox2.Items.Add("無し");
				this.comboBox2.SelectedIndex = 0;
				this.comboBox2.Enabled = false;
				return;
			}
			this.comboBox2.Enabled = true;
			// The loop steps one record at a time. A trailing partial record still produces an
			// entry, cut short by SubString.
			for (int i = 0; i < lotLen; i+=22)
			{
				Define.cMasterData myLot = new Define.cMasterData();
				string strLot = HTdevProj.Common.SubString(lotStr, i, 16);
				if (strLot.Trim() == "")
				{
					comboBox2.Items.Add("無し");
				}
				else
				{
					comboBox2.Items.Add(strLot);
				}

				myLot.id = strLot;
				// The value after each lot is kept beside it so the selected combo index finds the
				// same pair in lotArray.
				myLot.name = HTdevProj.Common.SubString(lotStr, i + 16, 6);
				lotArray.addItem(myLot);
			}
			this.comboBox2.SelectedIndex = 0;
		}

		/// <summary>
		/// Handles keys in comboBox3, the candidate list that an F1 search in DoItemNo fills. F5
		/// reprints and F4 sends the pending label. Return looks up the selected code, padded to 16
		/// characters, much as DoItemNo does for a typed code.
		/// </summary>
		protected void DoComBoItemNo(string id, int type, string keyCode)
		{
            string savedSelfNo = "";
			// F5 needs no pending label; rePrint is called whatever canPrint holds.
			if (keyCode == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else if (keyCode == "F4")
			{
				if(this.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
				}
				this.canPrint = false;
				this.comboBox3.Focus();
			}
			else if (this.comboBox3.Enabled && keyCode == Keys.Return.ToString())
			{
				int temptype = type;
				// mainShe is reset so a later 予備 press first queries the applied warehouse.
				itemId = HTdevProj.Common.FormatString(this.comboBox3.SelectedItem.ToString(), 16);
				mainShe = false;
				// Types 1 to 3 map the saved reason index through GetReasonNo. Type 4 takes the
				// typed reason or, when that box is hidden, maps the combo text through
				// SearchShipArray; no selection gives an empty reason.
				if (type < 4)
				{
					reasonNo = Class_Frm.dataLayer.GetReasonNo(selectNo, type);
				}
				else
				{
					if (this.txt_Reason.Visible)
					{
						reasonNo = this.txt_Reason.Text;
					}
					else
					{
						if (this.comboBox1.SelectedIndex < 0)
						{
							reasonNo = "";
						}
						else
						{
							reasonNo = Class_Frm.dataLayer.SearchShipArray(this.comboBox1.SelectedItem.ToString(), 1);
						}
					}
				}
				if (type == 4)
				{
					type = 2;
				}
				// searchType 0 fetches the item directly. searchType 1 matches it against the open
				// slip and passes the previous self_no, which is saved first so it can be put back
				// on failure.
				if (searchType == 0)
				{
					this.cf = Class_Frm.dataLayer.GetBCRData(Define.cConst.parts, itemId, id, isCheck);
				}
				if (searchType == 1)
				{
					savedSelfNo = cf.self_no;
					cf = Class_Frm.dataLayer.GetPDAOrderData(temptype - 1, itemId, this.txt_OrderNo.Text.Trim(), reasonNo, cf.self_no, isCheck);
				}
				// Error code 121 from a direct lookup is reported as zero book stock, which blocks
				// shipping or stocktaking of that item; the message appears only while
				// Define.Global.connect is true.
				if (cf != null && cf.errCode != null && cf.errCode.Trim() == Define.cConst.ERR_ZERO_DETAIL && searchType == 0)
				{
					this.canPrint = false;
					if (Define.Global.connect)
					{
						HTdevProj.Common.ErrorMsg("該当商品の理論在庫数がゼロのため、出庫/棚卸することができません。");
					}
					this.comboBox3.Focus();
				}
				else if (cf == null || (Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.self_no, 0, 2).Trim(), type, txt_Case, txt_ConNum) < 0 && searchType == 1) ||
					(Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.Lot1, 0, 2).Trim(), type, txt_Case, txt_ConNum) < 0 && searchType == 0))
				{
					// In slip mode a failed match rebuilds cf with the saved self_no, so the next
					// scan still sends the same warehouse part.
					if (searchType == 1)
					{
						if (cf == null)
						{
							cf = new Define.cStruct();
						}
						cf.self_no = savedSelfNo;
					}
					this.canPrint = false;
					if (Define.Global.connect)
					{
						HTdevProj.Common.ErrorMsg("指定部品は存在していません。");
					}
					this.comboBox3.Focus();
				}
				else
				{
					// Success locks the candidate list and leaves only 次へ (confirm) and 中断 (stop)
					// active until the record is finished.
					this.btn_Master.Visible = false;
					this.btn_Confirm.Enabled = true;
					this.comboBox3.Enabled = false;
					this.btn_Stop.Enabled = true;
					this.btn_End.Enabled = false;
					this.btn_Urgent.Enabled = false;
					this.btn_Next.Enabled = false;
					InsertMessage(cf, urgentConfirm, temptype);
					// div_no "1" shows the 予備 button, which lets DoSelectWare move the item
					// between warehouses.
					if (cf.div_no == "1")
					{
						this.btn_Sel.Visible = true;
					}
					else
					{
						this.btn_Sel.Visible = false;
					}
				}
			}

		}

		/// <summary>
		/// Handles keys in the item box. F4 and F5 print as in the other key handlers. Return looks
		/// up the scanned code and shows it; F1 searches by the typed number and switches to the
		/// candidate list.
		/// </summary>
		protected void DoItemNo(string id, int type, string keyCode)
		{
            string savedSelfNo = "";
			if (keyCode == "F4")
			{
				if (this.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
				}
				this.canPrint = false;
				this.txt_ItemNo.SelectAll();
				this.txt_ItemNo.Focus();
			}
			else if (keyCode == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else if (this.txt_ItemNo.Text.Length > 0)
			{
				// The reason index is saved now because DoSelectWare needs it after the combo may
				// have changed.
				if (this.comboBox1.Enabled)
				{
					selectNo = this.comboBox1.SelectedIndex;
				}
				else
				{
					selectNo = -1;
				}
				if (keyCode == Keys.Return.ToString())
				{
					int temptype = type;
					string itemcode;
					string temporder = this.txt_OrderNo.Text;
					string tempReason = this.txt_Reason.Text;
					if (type < 4)
					{
						reasonNo = Class_Frm.dataLayer.GetReasonNo(this.comboBox1.SelectedIndex, type);
					}
					else
					{
						if (this.txt_Reason.Visible)
						{
							reasonNo = this.txt_Reason.Text;
						}
						else
						{
							if (this.comboBox1.SelectedIndex < 0)
							{
								reasonNo = "";
							}
							else
							{
								reasonNo = Class_Frm.dataLayer.SearchShipArray(this.comboBox1.SelectedItem.ToString(), 1);
							}
						}
					}
					if (type == 4)
					{
						type = 2;
					}
					// A code that starts with "15" and has "10" at offset 8 carries a 10-character
					// prefix, which is dropped: "15ABCDEF10XYZ789" becomes "XYZ789".
					if (HTdevProj.Common.SubString(this.txt_ItemNo.Text, 0, 2) == "15" && HTdevProj.Common.SubString(this.txt_ItemNo.Text, 8, 2) == "10")
					{
						itemcode = HTdevProj.Common.SubString(this.txt_ItemNo.Text.Trim(), 10, HTdevProj.Common.GetStringLen(this.txt_ItemNo.Text.Trim()));
						this.txt_ItemNo.Text = itemcode;
					}
					// Pads a 12-character code to 13 characters before it is used as the item id.
					AddIWAIJ13(txt_ItemNo);
					itemId = this.txt_ItemNo.Text.Trim();
					mainShe = false;
					if (searchType == 0)
					{
						this.cf = Class_Frm.dataLayer.GetBCRData(Define.cConst.parts, itemId, id, isCheck);
					}
					// The previous self_no is saved so it can be restored into a rebuilt cf if the
					// slip match fails.
					if (searchType == 1)
					{
						savedSelfNo = cf.self_no;
						cf = Class_Frm.dataLayer.GetPDAOrderData(temptype - 1, itemId, this.txt_OrderNo.Text.Trim(), reasonNo, cf.self_no, isCheck);
					}
					// On either failure the slip number, and for type 4 the reason, are written
					// back from copies taken before the lookup, and the item box is cleared for a
					// rescan.
					if (cf != null && cf.errCode != null && cf.errCode.Trim() == Define.cConst.ERR_ZERO_DETAIL && searchType == 0)
					{
						this.canPrint = false;
						if (Define.Global.connect)
						{
							HTdevProj.Common.ErrorMsg("該当商品の理論在庫数がゼロのため、出庫/棚卸することができません。");
						}
						if (temptype == 4)
						{
							this.txt_Reason.Text = tempReason;
						}
						this.txt_OrderNo.Text = temporder;
						this.txt_ItemNo.Text = "";
						this.txt_ItemNo.Focus();
					}
					else if (cf == null || (Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.self_no, 0, 2).Trim(), type, txt_Case, txt_ConNum) < 0 && searchType == 1) ||
						(Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.Lot1, 0, 2).Trim(), type, txt_Case, txt_ConNum) < 0 && searchType == 0))
					{
						if (searchType == 1)
						{
							if (cf == null)
							{
								cf = new Define.cStruct();
							}
							cf.self_no = savedSelfNo;
						}
						this.canPrint = false;
						if (Define.Global.connect)
						{
							HTdevProj.Common.ErrorMsg("指定部品は存在していません。");
						}
						if (temptype == 4)
						{
							this.txt_Reason.Text = tempReason;
						}
						this.txt_OrderNo.Text = temporder;
						this.txt_ItemNo.Text = "";
						this.txt_ItemNo.Focus();
					}
					else
					{
						this.btn_Master.Visible = false;
						this.btn_Confirm.Enabled = true;
						this.txt_ItemNo.Enabled = false;
						this.btn_Stop.Enabled = true;
						this.btn_End.Enabled = false;
						this.btn_Urgent.Enabled = false;

						// Direct lookups use the urgent layout of InsertMessage and slip matches
						// use the slip layout, because the two record kinds keep stock and
						// location in different fields.
						InsertMessage(cf, !(searchType == 1), temptype);
						if (cf.div_no == "1")
						{
							this.btn_Sel.Visible = true;
						}
						else
						{
							this.btn_Sel.Visible = false;
						}
					}
				}
				else if (keyCode == "F1")
				{
					// CheckNumberString checks the typed text first. GetSearchData then fetches
					// candidates and CheckItemNumber loads them into comboBox3, which replaces the
					// item box so DoComBoItemNo handles the choice.
					if (HTdevProj.Common.CheckNumberString(this.txt_ItemNo.Text.Trim(), '#', '-'))
					{
						Define.cFrame tempframe1 = Class_Frm.dataLayer.GetSearchData(Define.cConst.PsearchItem, this.txt_ItemNo.Text.Trim());
						if (tempframe1 == null)
						{
							this.txt_ItemNo.Focus();
							this.txt_ItemNo.SelectAll();
						}
						else
						{
							if (!Class_Frm.dataLayer.CheckItemNumber(tempframe1, this.comboBox3))
							{
								this.txt_ItemNo.Focus();
								this.txt_ItemNo.SelectAll();
							}
							else
							{
								this.btn_Confirm.Enabled = false;
								this.txt_ItemNo.Visible = false;
								this.btn_Stop.Enabled = true;
								this.btn_End.Enabled = false;
								this.btn_Urgent.Enabled = false;
								this.btn_Next.Enabled = false;
								if (this.comboBox1.Visible)
								{
									this.comboBox1.Enabled = false;
								}
								this.comboBox3.Enabled = true;
								this.comboBox3.Visible = true;
								this.comboBox3.SelectedIndex = 0;
								this.comboBox3.Focus();
							}
						}
					}
					else
					{
						HTdevProj.Common.ErrorMsg("正しい数字を入力してください！");
						this.txt_ItemNo.Text = "";
						this.txt_ItemNo.Focus();
					}
				}
			}

		}

        /// <summary>
        /// Lays a fetched record onto panel2. Quantities arrive as integers scaled by 10^point of
        /// the type's setting and are divided back for display. ifUrgent selects which fields of
        /// cInput hold stock, location and units, since urgent and slip records carry them in
        /// different places. Afterwards it returns to page 0, focuses the first editable field and
        /// starts any verification step through ShowMultiLotFrame.
        /// </summary>
        private void InsertMessage(Define.cStruct cInput, bool ifUrgent, int type)
		{
			// tempType keeps 4 for the type 4 rules, while type becomes 2 for settings and page
			// slots.
			int tempType = type;
			DateTime tempTime = HTdevProj.Common.GetSystemTime();
			if (type == 4)
			{
				type = 2;
			}
			// Marks the record as open so GetStop reports it if the user aborts.
			isWorking = true;
			if (ifUrgent)
			{
				int lastYear = HTdevProj.Common.StringConvInt(cInput.data_no.Trim());
				HTdevProj.Common.StringConvInt(cInput.subNumber.Trim());
				
				double partRs = HTdevProj.Common.StringConvInt(cInput.part_rs.Trim());
				// A zero per-case size becomes 1 only while the txt_itemNum label is disabled.
				if ((partRs == 0) && !this.txt_itemNum.Enabled)
                {
					partRs = 1;
				}

				this.txt_LastYear.Text = lastYear.ToString();
				this.txt_ItemName.Text = cInput.part_name_div.Trim();
				// The actual quantity starts at zero with the type's decimals, so point 2 shows
				// "0.00".
				this.txt_ConNum.Text = 0.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());

				// part_rs is scaled by the decimal setting: with point 2, "1250" shows as "12.50"
				// per case.
				partRs = partRs / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
                this.txt_caseNo.Text  = partRs.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
				// Lot1 holds the location: the first 2 characters are the warehouse and the next
				// 10 are the shelf.
				this.txt_Ware.Text = HTdevProj.Common.SubString(cInput.Lot1, 0, 2).Trim();
				this.txt_Shelf.Text = HTdevProj.Common.SubString(cInput.Lot1, 2, 10).Trim();
				double stockNum;
				// Receiving reads stock from unit_weight and the other types from subNumber, both
				// scaled like the other quantities.
				if (type == 1)
				{
					stockNum = HTdevProj.Common.StringConvInt(cInput.unit_weight);
				}
				else
				{
					stockNum = HTdevProj.Common.StringConvInt(cInput.subNumber);
				}
				stockNum = stockNum / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
                this.txt_sum.Text = stockNum.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
				if (type == 1)
				{
					if (Class_Frm.dataLayer.systemParam[2 * (type - 1)].lotNo == "0")
					{
						this.txt_Lot.Text = "";
					}
					else
					{
						this.txt_Lot.Text = "";
					}
				}
				else
				{
					this.txt_Lot.Text = cInput.subLot.Trim();
				}
				if (type != 1)
				{
					this.txt_period.Text = cInput.period.Trim();
				}
				else
				{
					// For receiving, an empty period makes the box read-only. A value up to 99999
					// counts days added to the terminal clock and is shown as yyyyMMdd; a larger
					// value is shown as stored.
					if (cInput.period.Trim() == "")
					{
						this.txt_period.ReadOnly = true;
					}
					else
					{
						this.txt_period.ReadOnly = false;

						int periodInt = HTdevProj.Common.StringConvInt(cInput.period);
						if (periodInt > 99999)
						{
							this.txt_period.Text = cInput.period.Trim();
						}
						else
						{
							DateTime dt = tempTime.AddDays(HTdevProj.Common.StringConvInt(cInput.period));
							this.txt_period.Text = dt.ToString("yyyyMMdd");
						}
					}
				}
				this.txt_Reason.Visible = false;
				this.comboBox1.Visible = true;
				this.comboBox1.Enabled = false;
				this.txt_Case.Text = "0";
				// Urgent extra data goes into slot type*2, and 切替 is enabled only when GetPageNum
				// reports at least one page.
				Class_Frm.dataLayer.AddRandomData(cInput.data, type * 2);
				pageNum = Class_Frm.dataLayer.GetPageNum(type * 2);
				if (pageNum > 0)
				{
					this.btn_Next.Enabled = true;
				}
				// Unit codes sit at data_no offsets 4 and 8, 4 characters each. Their names label
				// both the instruction row and the actual row.
				string unitNo = HTdevProj.Common.SubString(cInput.data_no, 4, 4);
				string stockUnitNo = HTdevProj.Common.SubString(cInput.data_no, 8, 4);
				this.label10.Text = Class_Frm.dataLayer.GetUnitName(unitNo);
				this.label1.Text = Class_Frm.dataLayer.GetUnitName(stockUnitNo);
				this.label23.Text = this.label10.Text;
				this.label3.Text = this.label1.Text;
				this.lbl_done.Visible = false;
				this.lbl_all.Visible = false;
				this.lbl_seperate.Visible = false;
				this.label8.Visible = false;
			}
			else
			{
				int mul = 0;
				int caseInput = 0;
				double inputSumNum = 0;
				double caseNum = 0;
				double inputSumNum1 = 0;
				int partSumNum = 0;

				// mul is the instructed quantity (scale_no) and caseInput is the per-case size
				// (part_rs). partSumNum is the recorded result (his_num), or subNumber for type 4;
				// all are scaled integers.
				mul = HTdevProj.Common.StringConvInt(cInput.scale_no.Trim());
				caseInput = HTdevProj.Common.StringConvInt(cInput.part_rs.Trim());
				inputSumNum1 = HTdevProj.Common.StringConvDbl(cInput.data_no.Trim());
				if (tempType != 4)
				{
					partSumNum = HTdevProj.Common.StringConvInt(cInput.his_num.Trim());
				}
				else
				{
					partSumNum = HTdevProj.Common.StringConvInt(cInput.subNumber);
				}
				
				// inputSumNum keeps the instruction before it is split, for the layout without
				// case entry.
				inputSumNum = mul;

				// A zero per-case size becomes 1 only while the txt_itemNum label is disabled,
				// which avoids dividing by zero below.
				if ((caseInput == 0) && !this.txt_itemNum.Enabled)
				{
					caseInput = 1;
				}
				// caseNum keeps the per-case size, because caseInput is reused for the case count.
				caseNum = caseInput;
				// With case entry on, the instruction splits into whole cases and a loose
				// remainder: 250 units at 24 per case gives caseInput 10 and mul 10. partSumNum is
				// divided the same way.
				if ((caseInput > 0) && this.txt_Case.Enabled)
				{
					int temp;
					temp = mul / caseInput;
					partSumNum = partSumNum / caseInput;
					mul = mul % caseInput;
					caseInput = temp;
				}
				this.comboBox3.Visible = false;
				this.txt_ItemNo.Enabled = false;
				this.txt_ItemNo.Visible = true;
				// In a product run the slip box shows the product slip carried in LM2.
				if (isMaster)
				{
					this.txt_OrderNo.Text = cInput.LM2.Trim();
				}
				this.txt_ItemNo.Text = cInput.part_code.Trim();
				this.txt_ItemName.Text = cInput.part_name.Trim();
				this.txt_Case.Text = "0";
				this.txt_ConNum.Text = "0";
				string unitNo = HTdevProj.Common.SubString(cInput.unit_weight, 0, 4);
				string inputUnitNo = HTdevProj.Common.SubString(cInput.unit_weight, 4, 4);
				this.label10.Text = Class_Frm.dataLayer.GetUnitName(unitNo);
				this.label1.Text = Class_Frm.dataLayer.GetUnitName(inputUnitNo);
				this.label23.Text = this.label10.Text;
				this.label3.Text = this.label1.Text;
				// There are three layouts. Without case entry the whole instruction shows as loose
				// quantity. With cases but no loose entry only the case count shows. With both,
				// cases plus the scaled remainder show. For type 4 the recorded result is
				// preloaded into the box the user edits.
				if (!this.txt_Case.Enabled)
				{
					inputSumNum = inputSumNum / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
                    this.txt_itemNum.Text = inputSumNum.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
					this.txt_numInCase.Text = "0";
					if (tempType == 4)
					{
						this.txt_ConNum.Text = partSumNum.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
					}
				}
				else if (!this.txt_ConNum.Enabled)
				{
					// Cases only: the loose figure is a formatted zero, and type 4 preloads its
					// case result.
					int temp = 0;
					this.txt_itemNum.Text = temp.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
					temp = partSumNum;
					if (tempType == 4)
					{
						this.txt_Case.Text = temp.ToString();
					}
					temp = caseInput;
					this.txt_numInCase.Text = temp.ToString();
				}
				else
				{
					// The remainder is scaled: point 2 and mul 10 show "0.10".
					double temp = (mul) / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
                    this.txt_itemNum.Text = temp.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
					this.txt_numInCase.Text = caseInput.ToString();
				}

				// For types 1 to 3 the entry boxes start filled with the instructed case and loose
				// values.
				if (tempType == 1 || tempType == 2 || tempType == 3)
				{
					this.txt_Case.Text = this.txt_numInCase.Text;
					this.txt_ConNum.Text = this.txt_itemNum.Text;
				}
				
				// Shipping inspection locks both boxes, so the instructed values are confirmed
				// unchanged.
				if (tempType == 2 && isCheck)
				{
					this.txt_Case.Enabled = false;
					this.txt_ConNum.Enabled = false;
				}
				// Receiving shows stock from data_no and the other types from subNumber.
				if (type == 1)
				{
					inputSumNum1 = inputSumNum1 / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
                    this.txt_sum.Text = inputSumNum1.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
				}
				else
				{
					double tempNum = HTdevProj.Common.StringConvInt(cInput.subNumber.Trim()) / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
                    this.txt_sum.Text  = tempNum.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
				}
				caseNum = caseNum / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * (type - 1)].point);
                this.txt_caseNo.Text  = caseNum.ToString("F" + Class_Frm.dataLayer.systemParam[2 * (type - 1)].point.ToString());
				// Slip records carry the location in self_no (urgent ones use Lot1): the first 2
				// characters are the warehouse and the next 10 the shelf.
				this.txt_Ware.Text = HTdevProj.Common.SubString(cInput.self_no, 0, 2).Trim();
				this.txt_Shelf.Text = HTdevProj.Common.SubString(cInput.self_no, 2, 10).Trim();
				if (type == 1)
				{
					this.txt_Lot.Text = "";
				}
				else
				{
					this.txt_Lot.Text = cInput.subLot.Trim();
				}
				if (type != 1)
				{
					this.txt_period.Text = cInput.period.Trim();
				}
				else
				{
					if (cInput.period.Trim() == "")
					{
						this.txt_period.ReadOnly = true;
					}
					else
					{
						this.txt_period.ReadOnly = false;

						int periodInt = HTdevProj.Common.StringConvInt(cInput.period);
						if (periodInt > 99999)
						{
							this.txt_period.Text = cInput.period.Trim();
						}
						else
						{
							DateTime dt = tempTime.AddDays(HTdevProj.Common.StringConvInt(cInput.period));
							this.txt_period.Text = dt.ToString("yyyyMMdd");
						}
					}
				}
				if (tempType != 4)
				{
					this.txt_Reason.Visible = true;
					this.comboBox1.Visible = false;
				}
				// Shipping with isShip "1" looks up the reason from Lot2 in the ship list. The
				// other types except 4 look it up from Lot1, and fall back to 製品 in a product run
				// or 予約 otherwise.
				if (tempType == 2 && Class_Frm.dataLayer.systemParam[2 * (tempType - 1)].isShip == "1")
				{
					this.txt_Reason.Text = Class_Frm.dataLayer.SearchShipArray(cInput.Lot2, 0);
				}
				else if (tempType != 4)
				{
					this.txt_Reason.Text = Class_Frm.dataLayer.SearchArray(cInput.Lot1, type);
					if (this.txt_Reason.Text.Trim() == "")
					{
						if (isMaster)
						{
							this.txt_Reason.Text = "製品";
						}
						else
						{
							this.txt_Reason.Text = "予約";
						}
					}
				}
				if (type == 1)
				{
					if (Class_Frm.dataLayer.systemParam[2 * (type - 1)].lotNo == "0")
					{
						this.txt_Lot.Text = "";
					}
					else
					{
						this.txt_Lot.Text = "";
					}
				}
				Class_Frm.dataLayer.AddRandomData(cInput.data, type * 2 - 1);
				pageNum = Class_Frm.dataLayer.GetPageNum(type * 2 - 1);
				if (pageNum > 0)
				{
					this.btn_Next.Enabled = true;
				}
				this.lbl_done.Visible = true;
				this.lbl_all.Visible = true;
				this.lbl_seperate.Visible = true;
				this.label8.Visible = true;
				// The ▲▼ buttons and the index appear only for types 1 and 2, which
				// DoViewButtonFnV pages through.
				if (tempType == 1 || tempType == 2)
				{
					this.btn_Former.Visible = true;
					this.btn_Latter.Visible = true;
					this.lbl_indexNo.Visible = true;
					this.lbl_indexFix.Visible = true;
				}
				
				// LM1 is the record's position; DoViewButtonFnV sends it back to find the
				// neighbour.
				this.lbl_indexNo.Text = HTdevProj.Common.StringConvInt(cInput.LM1).ToString();
				if (tempType != 4)
				{
					// lbl_all is the total (emp_div) and lbl_done the remainder, total minus
					// space1: 10 and 3 show 7 / 10. GetNext counts the remainder down.
					int receiveNum = Convert.ToInt32(cInput.emp_div);
					this.lbl_all.Text = receiveNum.ToString();
					receiveNum = receiveNum - Convert.ToInt32(cInput.space1);
					this.lbl_done.Text = receiveNum.ToString();
				}
			}
			currentPage = 0;
			SetPage(currentPage, type - 1);
			// Receiving inspection goes straight to the quantity boxes, skipping lot, shelf and
			// period.
			if (type == 1 && isCheck)
			{
				if (this.txt_Case.Enabled)
				{
					this.txt_Case.Focus();
					this.txt_Case.SelectAll();
				}
				else if (this.txt_ConNum.Enabled)
				{
					this.txt_ConNum.Focus();
					this.txt_ConNum.SelectAll();
				}
			}
			else
			{
				// When SearchHWFreeOrMix returns 1 for the warehouse, receiving may edit the
				// shelf, and focus then goes to the first editable field in lot, shelf, period,
				// cases, quantity order.
				if (Class_Frm.dataLayer.SearchHWFreeOrMix(this.txt_Ware.Text, 0) == 1 && type == 1)
				{
					this.txt_Shelf.ReadOnly = false;
				}
				if ((!this.txt_Lot.ReadOnly) && type == 1)
				{
					this.txt_Lot.Focus();
					this.txt_Lot.SelectAll();
				}
				else if ((!this.txt_Shelf.ReadOnly) && type == 1)
				{
					this.txt_Shelf.Focus();
					this.txt_Shelf.SelectAll();
				}
				else if ((!this.txt_period.ReadOnly) && type == 1)
				{
					this.txt_period.Focus();
					this.txt_period.SelectAll();
				}
				else if (this.txt_Case.Enabled)
				{
					this.txt_Case.Focus();
					this.txt_Case.SelectAll();
				}
				else if (this.txt_ConNum.Enabled)
				{
					this.txt_ConNum.Focus();
					this.txt_ConNum.SelectAll();
				}
			}
			// Uses the original type, so type 4 gets its own verification step.
			ShowMultiLotFrame(tempType);
		}

		/// <summary>
		/// Moves on after a confirm. In slip mode it counts down the remaining lines. At zero it
		/// finishes the slip, reopens warehouse selection when selectWare is "1", or for type 4
		/// counts down destinations; otherwise it re-arms the item box. In direct mode it asks for
		/// the record after cf.self_no and shows it, finishing when none comes back.
		/// </summary>
		internal void GetNext(string id, int type)
		{
			int temptype = type;
			if (type == 4)
			{
				type = 2;
			}
			this.txt_Shelf.Visible = true;
			this.cmb_Shelf.Visible = false;
			string temporder = this.txt_OrderNo.Text;
			if (searchType == 1)
			{
				int orderNum;
				// Type 4 counts the lines of the current slip in lbl_OrderDone; the other types
				// count lbl_done.
				if (temptype == 4)
				{
					orderNum = HTdevProj.Common.StringConvInt(this.lbl_OrderDone.Text) - 1;
				}
				else
				{
					orderNum = HTdevProj.Common.StringConvInt(this.lbl_done.Text) - 1;
				}
				string tempReason = this.txt_Reason.Text;

				if (temptype == 4)
				{
					this.lbl_OrderDone.Text = orderNum.ToString();
				}
				else
				{
					this.lbl_done.Text = orderNum.ToString();
				}
				//左側の件数が0件になった場合
				if (orderNum == 0 && temptype != 4)
				{
					// For types 1 and 2 with selectWare "1", other warehouses may still hold lines
					// of this slip. If GetCheckLeaveData returns data, FSelectWare opens and its
					// choice returns through SetWareNo. id "0001" loads it with "0031", any other
					// id with "0032".
					if (type == 1 || type == 2)
					{
						if (Class_Frm.dataLayer.systemParam[(type - 1) * 2].selectWare == "1")
						{
							Define.cCheckOrderInfo tempOrderInfo = Class_Frm.dataLayer.GetCheckLeaveData(temporder, reasonNo, type.ToString());
							if (tempOrderInfo == null)
							{
								if (Define.Global.connect)
								{
									HTdevProj.Common.AlarmMsg("指定した伝票番号の作業が完了しました。");
								}
								GetStop(type.ToString());
								return;
							}
							// panel2 and panel3 stay disabled until SetWareNo re-enables them, so
							// only the selection form takes input.
							this.panel2.Enabled=false;
							this.panel3.Enabled=false;
							Class_Frm.FSelectWare.Show();
							if (id == Define.cConst.Pstock_in)
							{
								Class_Frm.FSelectWare.LoadIn(Define.cConst.Pstock_inB, type);
							}
							else
							{
								Class_Frm.FSelectWare.LoadIn(Define.cConst.Pstock_outB, type);
							}
						}
						else
						{
							HTdevProj.Common.AlarmMsg("指定した伝票番号の作業が完了しました。");
							GetStop(type.ToString());
							return;
						}
					}
					else
					{
						HTdevProj.Common.AlarmMsg("指定した伝票番号の作業が完了しました。");
						GetStop(type.ToString());
						return;
					}
				}
				else if (orderNum == 0 && temptype == 4)
				{
					// For type 4 a finished slip lowers the destination count in lbl_done. When
					// that reaches 0 the destination is closed through StopCheckProduct without
					// asking.
					this.lbl_done.Text = (HTdevProj.Common.StringConvInt(this.lbl_done.Text) - 1).ToString();
					if (this.lbl_done.Text == "0")
					{
						HTdevProj.Common.AlarmMsg("指定した出庫先の作業が完了しました。");
						StopCheckProduct(temptype,false);
					     return;
					}
				}
				this.btn_MendMix.Visible = false;
				this.btn_End.Visible = true;
				this.btn_End.Enabled = false;
				this.txt_OrderNo.Enabled = false;
				this.btn_Stop.Enabled = true;
				// isCheckBara, left by the last confirm, decides whether 緊急 stays available; it is
				// cleared just below.
				if (isCheckBara)
				{
					this.btn_Urgent.Enabled = true;
				}
				else
				{
					this.btn_Urgent.Enabled = false;
				}
				this.txt_Case.Enabled = false;
				this.txt_ConNum.Enabled = false;
				this.btn_Next.Enabled = false;
				this.btn_Confirm.Enabled = false;
				this.txt_ItemNo.Enabled = true;
				this.txt_Shelf.ReadOnly = true;
				HTdevProj.Common.ClearAllMsg(panel2);
				this.txt_caseNo.Text = "";
				this.txt_sum.Text = "";
				this.txt_numInCase.Text = "";
				this.txt_itemNum.Text  = "";

				this.txt_OrderNo.Text = temporder;
				if (temptype == 4)
				{
					this.txt_Reason.Text = tempReason;
				}
				this.comboBox2.Items.Clear();
				this.comboBox2.Enabled = false;
				isCheckBara = false;
				this.comboBox3.Visible = false;
				this.btn_Former.Visible = false;
				this.btn_Latter.Visible = false;
				this.lbl_indexNo.Visible = false;
				this.lbl_indexFix.Visible = false;
				this.txt_ItemNo.Visible = true;
				this.txt_ItemNo.Text = "";
				// A finished type 4 slip with destinations left hides the slip counters and
				// reopens the slip box for the next slip.
				if ((temptype == 4) && orderNum == 0)
				{
					this.lbl_OrderDone.Visible = false;
					this.lbl_OrderAll.Visible = false;
					this.lbl_OrderSeperate.Visible = false;
					this.label5.Visible = false;

					this.txt_ItemNo.Enabled = false;
					this.txt_OrderNo.Enabled = true;
					this.txt_OrderNo.Text = "";
					this.txt_OrderNo.Focus();
				}
				else
				{
					this.txt_ItemNo.Focus();
				}
			}
			else
			{
				// Direct mode asks for the record after the current self_no with the caller's id.
				this.cf = Class_Frm.dataLayer.GetBCRData(id, cf.self_no, "", isCheck);
				if (cf == null)
				{
					HTdevProj.Common.ClearAllMsg(panel2);

					this.txt_caseNo.Text = "";
					this.txt_sum.Text = "";
					this.txt_numInCase.Text = "";
					this.txt_itemNum.Text = "";

					if (Define.Global.connect)
					{
						// No next record ends the run. The completion message depends on the run
						// kind; a warehouse-selecting slip skips it here because it may continue
						// below.
						if (isMaster)
						{
							HTdevProj.Common.AlarmMsg("指定した製品の緊急出庫作業が完了しました。");
						}
						else if ((temptype != 1 && temptype != 2) || Class_Frm.dataLayer.systemParam[(temptype - 1) * 2].selectWare != "1")
						{
							HTdevProj.Common.AlarmMsg("指定した伝票番号の作業が完了しました。");
						}
					}
					this.lbl_done.Visible = false;
					this.lbl_all.Visible = false;
					this.lbl_seperate.Visible = false;
					this.label8.Visible = false;
					searchType = 0;
					if (isMaster)
					{
						GetStop(temptype.ToString());
					}
					else
					{
						GetStop(temptype.ToString());
						// After GetStop resets the screen, a warehouse-selecting slip restores its
						// number and reopens FSelectWare if GetCheckLeaveData still returns data.
						if ((temptype == 1 || temptype == 2) && Class_Frm.dataLayer.systemParam[(temptype - 1) * 2].selectWare == "1")
						{
							this.txt_OrderNo.Text = temporder;
							Define.cCheckOrderInfo tempOrderInfo = Class_Frm.dataLayer.GetCheckLeaveData(temporder, reasonNo, temptype.ToString());
							if (tempOrderInfo == null)
							{
                                if (Define.Global.connect)
                                {
                                    HTdevProj.Common.AlarmMsg("指定した伝票番号の作業が完了しました。");
                                }
								this.txt_OrderNo.Text = "";
								this.txt_OrderNo.Focus();
								return;
							}
							this.panel2.Enabled=false;
							this.panel3.Enabled=false;
							Class_Frm.FSelectWare.Show();
							if (id == Define.cConst.Pstock_in)
							{
								Class_Frm.FSelectWare.LoadIn(Define.cConst.Pstock_inB, temptype);
							}
							else
							{
								Class_Frm.FSelectWare.LoadIn(Define.cConst.Pstock_outB, temptype);
							}
						}
					}
				}
				else
				{
					// Another record exists, so it is shown in slip layout with confirm and stop
					// enabled.
					this.btn_End.Enabled = false;
					this.txt_OrderNo.Enabled = false;
					this.btn_Stop.Enabled = true;
					this.btn_Urgent.Enabled = false;
					this.btn_Confirm.Enabled = true;
					InsertMessage(cf, false, temptype);
				}
			}
		}

		/// <summary>
		/// Accepts a slip number. Types 1 to 3 fetch its first record with GetBCRData. A record
		/// with a part code is shown at once; a record without one means each item must be scanned.
		/// Type 4 checks the slip with GetCheckLeaveData, shows its line counts and waits for item
		/// scans.
		/// </summary>
		public void GetOrderNOProcess(string id, int type)
		{
			// Pads a 12-character slip code to 13 characters first.
			AddIWAIJ13(txt_OrderNo);
			string temporder = this.txt_OrderNo.Text.Trim();
			if (HTdevProj.Common.GetStringLen(temporder) > 0)
			{
				// cf.self_no carries the warehouse picked in SetWareNo, or "00" set by DoOrderNo.
				if (type < 4)
				{
					cf = Class_Frm.dataLayer.GetBCRData(id, temporder, cf.self_no, isCheck);
				}
				else
				{
					if (this.txt_Reason.Visible)
					{
						reasonNo = this.txt_Reason.Text;
					}
					else
					{
						if (this.comboBox1.Enabled == false)
						{
							reasonNo = "";
						}
						else
						{
							reasonNo = Class_Frm.dataLayer.SearchShipArray(this.comboBox1.SelectedItem.ToString(), 1);
						}
					}
					// Type 4 verifies the slip for the current reason before any item is scanned.
					Define.cCheckOrderInfo tempOrderInfo = Class_Frm.dataLayer.GetCheckLeaveData(temporder, reasonNo, "4");
					if (tempOrderInfo == null)
					{
						this.canPrint = false;
						if (Define.Global.connect)
						{
							HTdevProj.Common.ErrorMsg("指定した伝票に指示データがありません！");
						}
						this.txt_OrderNo.Text = "";
						this.txt_OrderNo.Focus();
						return;
					}
					else
					{
						this.lbl_OrderDone.Visible = true;
						this.lbl_OrderAll.Visible = true;
						this.lbl_OrderSeperate.Visible = true;
						this.label5.Visible = true;
						this.lbl_OrderAll.Text = HTdevProj.Common.StringConvInt(tempOrderInfo.sumNum).ToString();
						// Remaining lines are the total minus done: 12 and 5 show 7 / 12.
						this.lbl_OrderDone.Text = (HTdevProj.Common.StringConvInt(tempOrderInfo.sumNum) - HTdevProj.Common.StringConvInt(tempOrderInfo.doneNum)).ToString();
					}
					// Restores the case count saved for this reason, defaulting to "1".
					caseNo = Class_Frm.xmlSetting.GetAttribute("CASENUM", "ORDER"+reasonNo.ToString().Trim(), "1");
					this.txt_OrderNo.Enabled = false;
					this.txt_Reason.Enabled = false;
					this.comboBox1.Enabled = false;
					this.txt_ItemNo.Enabled = true;
					this.txt_ItemNo.Focus();
					this.btn_End.Enabled = false;
					this.btn_Urgent.Enabled = false;
					this.btn_Confirm.Enabled = false;
					this.btn_Stop.Enabled = true;
					this.btn_Next.Enabled = false;
					searchType = 1;
					return;
				}
				if (cf == null)
				{
					this.canPrint = false;
					if (Define.Global.connect)
					{
						HTdevProj.Common.ErrorMsg("指定した伝票に指示データがありません！");
					}
					if (type == 4)
					{
						this.txt_OrderNo.Text = "";
						this.txt_OrderNo.Focus();
					}
					else
					{
						GetBarcodePre(type);
					}
					
				}
				else
				{
					this.txt_OrderNo.Enabled = false;
					// A record with a part code is shown directly (searchType 0). An empty part
					// code means the slip was accepted but its items must be scanned (searchType
					// 1).
					if (HTdevProj.Common.GetStringLen(cf.part_code.Trim()) > 0)
					{
						// A negative result from SetCaseNum is reported as 通信エラー (communication
						// error), and the screen is reset.
						if (Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.self_no, 0, 2).Trim(), type, txt_Case, txt_ConNum) < 0)
						{
							this.canPrint = false;
							HTdevProj.Common.ErrorMsg("通信エラー！");
							GetBarcodePre(type);
							return;
						}
						this.btn_End.Enabled = false;
						this.btn_Urgent.Enabled = false;
						this.btn_Confirm.Enabled = true;
						this.btn_Stop.Enabled = true;
						this.btn_Next.Enabled = false;
						InsertMessage(cf, false, type);
						searchType = 0;
					}
					else
					{
						this.btn_End.Enabled = false;
						this.btn_Urgent.Enabled = false;
						this.btn_Confirm.Enabled = false;
						this.btn_Stop.Enabled = true;
						this.btn_Next.Enabled = false;
						this.txt_ItemNo.Enabled = true;
						this.txt_ItemNo.Focus();
						searchType = 1;
					}
				}
			}
			else
			{
				HTdevProj.Common.ErrorMsg("伝票番号を入力して下さい。");
				this.txt_OrderNo.Focus();
			}
		}

		/// <summary>
		/// Handles keys in the slip box. Return starts the slip, either through warehouse selection
		/// or directly through GetOrderNOProcess.
		/// </summary>
		protected void DoOrderNo(string id, int type, string keyCode)
		{
			// F4 sends the label left from the last confirm, at most once, and returns focus to
			// the slip box.
			if (keyCode == "F4")
			{
				if (this.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
				}
				this.canPrint = false;
				this.txt_OrderNo.SelectAll();
				this.txt_OrderNo.Focus();
			}
			else if (keyCode == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else if ((this.txt_OrderNo.Text.Length > 0)&& keyCode == Keys.Return.ToString())
			{

				// GetOrderNOProcess passes cf.self_no to the lookup, so cf must exist and start at
				// "00" when no warehouse was chosen.
				if (cf == null)
				{
					cf = new Define.cStruct();
				}
				cf.self_no = "00";

				// Types 1 and 2 with selectWare "1" check that the slip has data, then open
				// FSelectWare; the chosen warehouse comes back through SetWareNo.
				if ((type == 1 || type == 2) && Class_Frm.dataLayer.systemParam[(type - 1) * 2].selectWare == "1")
				{

					Define.cCheckOrderInfo tempOrderInfo = Class_Frm.dataLayer.GetCheckLeaveData(this.txt_OrderNo.Text, reasonNo, type.ToString());
					if (tempOrderInfo == null)
					{
						this.canPrint = false;
						if (Define.Global.connect)
						{
							HTdevProj.Common.ErrorMsg("指定した伝票に指示データがありません！");
						}
						this.txt_OrderNo.Text = "";
						this.txt_OrderNo.Focus();
					}
					else
					{
					Class_Frm.FSelectWare.Show();
					this.panel2.Enabled=false;
					this.panel3.Enabled=false;
					Class_Frm.FSelectWare.LoadIn(id, type);
					}
				}
				else
				{
					GetOrderNOProcess(id, type);
				}
			}
		}

		/// <summary>
		/// Switches between urgent and slip mode and restyles the screen. Urgent mode uses gold,
		/// turquoise or lime green for types 1 to 3, hides the instruction rows and asks for a
		/// reason and item. Slip mode restores the pale colours unless a product run is active,
		/// shows the instruction rows and asks for a slip. The 緊急 button is captioned with the mode
		/// it would switch to.
		/// </summary>
		internal void DoUrgentPress(int type)
		{
			// The flag is flipped first, so everything below describes the new mode.
			urgentConfirm = !urgentConfirm;
			this.btn_Confirm.Enabled = false;
			this.btn_Stop.Enabled = false;
			this.btn_End.Enabled = true;
			this.btn_Next.Enabled = false;
			currentPage = 0;
			SetPage(currentPage, type - 1);
			HTdevProj.Common.ClearAllMsg(panel2);
			this.txt_caseNo.Text = "";
			this.txt_sum.Text  = "";
			this.txt_numInCase.Text = "";
			this.txt_itemNum.Text  = "";
			this.btn_Next.Enabled = false;
			if (urgentConfirm)
			{
				switch (type)
				{
					case 1:
						this.panel1.BackColor = Color.Gold;
						if (this.isCheck)
						{
							this.label16.Text = "緊急検品";
						}
						else
						{
							this.label16.Text = "緊急入庫";
						}
						break;
					case 2:
						this.panel1.BackColor = Color.Turquoise;
						if (this.isCheck)
						{
							this.label16.Text = "緊急検品";
						}
						else
						{
							this.label16.Text = "緊急出庫";
						}
						break;
					case 3:
						this.panel1.BackColor = Color.LimeGreen;
						this.label16.Text = "緊急棚卸";
						break;
				}
				this.panel2.BackColor = this.panel1.BackColor;
				this.BackColor = this.panel1.BackColor;
				this.panel5.BackColor = this.panel1.BackColor;
				// The last-year usage row appears in urgent mode only for installations that
				// CheckVersion accepts.
				if (Class_Frm.dataLayer.CheckVersion("ISS"))
				{
					this.label12.Visible = true;
					this.txt_LastYear.Visible = true;
				}
				this.txt_numInCase.Visible = false;
				this.txt_itemNum.Visible = false;
				this.label1.Visible = false;
				this.label6.Visible = false;
				this.label10.Visible = false;
				this.txt_OrderNo.Enabled = false;
				this.txt_ItemNo.Enabled = true;
				this.txt_ItemNo.Visible = true;
				this.comboBox3.Visible = false;
				this.txt_Reason.Visible = false;
				this.comboBox1.Visible = true;
				if (type == 2)
				{
					this.btn_Master.Visible = false;
				}
				this.btn_Urgent.Text = "予約";
				this.comboBox1.Focus();
			}
			else
			{
				// A product run keeps its colours, title and button caption.
				if (!isMaster)
				{
					switch (type)
					{
						case 1:
							this.panel1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
							if (isCheck)
							{
								this.label16.Text = "入庫検品";
							}
							else
							{
								this.label16.Text = "予約入庫";
							}
							break;
						case 2:
							this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 255, 255);
							if (isCheck)
							{
								this.label16.Text = "出庫検品";
							}
							else
							{
								this.label16.Text = "予約出庫";
							}
							break;
						case 3:
							this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
							this.label16.Text = "予約棚卸";
							break;
					}
					this.panel2.BackColor = this.panel1.BackColor;
					this.BackColor = this.panel1.BackColor;
					this.panel5.BackColor = this.panel1.BackColor;
				}
				if (Class_Frm.dataLayer.CheckVersion("ISS"))
				{
					this.label12.Visible = false;
					this.txt_LastYear.Visible = false;
				}
				this.txt_numInCase.Visible = true;
				this.txt_itemNum.Visible = true;
				this.label1.Visible = true;
				this.label6.Visible = true;
				this.label10.Visible = true;
				this.txt_ItemNo.Enabled = false;
				this.txt_ItemNo.Visible = true;
				this.comboBox3.Visible = false;
				this.txt_OrderNo.Enabled = true;
				this.txt_Reason.Visible = true;
				this.comboBox1.Visible = false;
				mainShe = false;
				this.btn_Sel.Visible = false;
				this.btn_Sel.Text = "予備";
				this.btn_Master.Visible = false;
				if (!isMaster)
				{
					this.btn_Urgent.Text = "緊急";
				}
				this.txt_OrderNo.Focus();
			}
		}

		/// <summary>
		/// Abandons the current record and returns the screen to idle for the mode. In slip mode it
		/// reports an open record once through SendStop. In urgent mode it reports the record
		/// unless the candidate list is showing, after copying the urgent fields into the slots
		/// LM2, self_no and LM1.
		/// </summary>
		internal void GetStop(string type)
		{
			string tempType = type;
			// Type 4 resets with shipping's page slots; tempType keeps "4" for its own rules.
			if (type == "4")
			{
				type = "2";
			}
			this.canPrint = false;
			searchType = 0;
			this.currentPage = 0;
			SetPage(this.currentPage, HTdevProj.Common.StringConvInt(type) - 1);
			this.txt_Case.Enabled = false;
			this.txt_ConNum.Enabled = false;
			this.txt_Shelf.ReadOnly = true;
			this.txt_Shelf.Visible = true;
			if (type != "1")
			{
				this.txt_period.ReadOnly = true;
			}
			this.cmb_Shelf.Visible = false;
				comboBox2.Items.Clear();
				this.comboBox2.Enabled = false;
			this.txt_ItemNo.Visible = true;
			this.btn_MendMix.Visible = false;
			this.btn_End.Visible = true;
			if (!urgentConfirm)
			{
				// isWorking guards the report, so a second stop, or a stop after a confirm, sends
				// nothing.
				if (this.isWorking)
				{
					string stopType = tempType;
					// Inspection reports its own stop types: "1" becomes "5" and "2" becomes "6".
					if ((tempType == "1") && isCheck)
					{
						stopType = "5";
					}
					if ((tempType == "2") && isCheck)
					{
						stopType = "6";
					}
					Class_Frm.dataLayer.SendStop(stopType, cf, urgentConfirm);
					isWorking = false;
				}
				this.btn_End.Enabled = true;
				this.btn_Stop.Enabled = false;
				this.btn_Confirm.Enabled = false;
				// Type 4 saves a case count other than "1" under the reason's key so the slip can
				// resume later.
				if (tempType == "4")
				{
					if (caseNo != "1")
					{
						Class_Frm.xmlSetting.SetAttribute("CASENUM", "ORDER"+reasonNo.ToString().Trim(), caseNo);
					}
					this.btn_Urgent.Enabled = false;
					isCheckBara = false;
					this.txt_ItemNo.Enabled = false;
					this.txt_OrderNo.Enabled = true;
				}
				else
				{
					this.txt_ItemNo.Enabled = false;
					this.txt_OrderNo.Enabled = true;
					this.btn_Urgent.Enabled = true;
				}
				this.btn_Next.Enabled = false;
				this.comboBox3.Visible = false;
				HTdevProj.Common.ClearAllMsg(panel2);
				this.txt_caseNo.Text = "";
				this.txt_sum.Text = "";
				this.txt_numInCase.Text = "";
				this.txt_itemNum.Text = "";
				this.lbl_indexNo.Visible = false;
				this.lbl_indexFix.Visible = false;
				this.btn_Former.Visible = false;
				this.btn_Latter.Visible = false;
				this.lbl_done.Visible = false;
				this.lbl_all.Visible = false;
				this.lbl_seperate.Visible = false;
				this.label8.Visible = false;

				this.lbl_OrderDone.Visible = false;
				this.lbl_OrderAll.Visible = false;
				this.lbl_OrderSeperate.Visible = false;
				this.label5.Visible = false;
				this.btn_Master.Visible = false;
				if (tempType == "4")
				{
					this.txt_Reason.Enabled = true;
					this.comboBox1.Enabled = true;
					this.txt_Reason.Text = "";
					this.txt_Reason.Visible = true;
					this.comboBox1.Visible = false;
					this.txt_Reason.Focus();
				}
				else
				{
					this.txt_OrderNo.Focus();
				}

					// A product run ran in slip mode, so DoUrgentPress flips back to urgent mode
					// and the run flag is cleared.
					if (isMaster)
					{
						DoUrgentPress(2);
						urgentConfirm = true;
						isMaster = false;
					}
			}
			else
			{
				// The candidate list showing, or no record (予備 found none), means nothing is
				// reported.
				if (!comboBox3.Visible && cf != null)
				{
					cf.LM2 = cf.emp_div;
					cf.self_no = cf.Lot1;
					cf.LM1 = cf.space1;
					string stopType = tempType;
					if ((tempType == "1") && isCheck)
					{
						stopType = "5";
					}
					if ((tempType == "2") && isCheck)
					{
						stopType = "6";
					}

					Class_Frm.dataLayer.SendStop(stopType, cf, urgentConfirm);
				}
				this.comboBox3.Visible = false;
				this.btn_End.Enabled = true;
				this.txt_ItemNo.Visible = true;
				this.txt_ItemNo.Enabled = true;
				this.btn_Stop.Enabled = false;
				this.btn_Confirm.Enabled = false;
				this.btn_Urgent.Enabled = true;

				this.btn_Next.Enabled = false;
				mainShe = false;
				this.btn_Sel.Visible = false;
				if (tempType == "2")
				{
					this.btn_Master.Visible = false;
				}
				this.btn_Sel.Text = "予備";
				HTdevProj.Common.ClearAllMsg(panel2);
				this.txt_caseNo.Text = "";
				this.txt_sum.Text = "";
				this.txt_numInCase.Text = "";
				this.txt_itemNum.Text = "";
				this.comboBox1.Enabled = true;
				this.txt_ItemNo.Focus();
			}
		}

		/// <summary>
		/// Handles the 予備 button: it fetches the same item from the applied warehouse (mainShe
		/// false) or the main one (true). On success the caption names the other choice, mainShe
		/// flips and the record is shown in urgent layout.
		/// </summary>
		protected void DoSelectWare(string appWare, string mainWare, int type)
		{
			this.canPrint = false;
			reasonNo = Class_Frm.dataLayer.GetReasonNo(selectNo, type);
			// Both branches use request "0021" and differ only in the warehouse passed.
			if (!mainShe)
			{
				cf = Class_Frm.dataLayer.GetBCRData(Define.cConst.parts, itemId, appWare, isCheck);
			}
			else
			{
				cf = Class_Frm.dataLayer.GetBCRData(Define.cConst.parts, itemId, mainWare, isCheck);
			}
			// A missing record or a failed SetCaseNum is reported as no spare warehouse (予備倉庫),
			// and the panel is cleared.
			if (cf == null || Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.Lot1, 0, 2).Trim(), type, txt_Case, txt_ConNum) < 0)
			{
				if (Define.Global.connect)
				{
					HTdevProj.Common.ErrorMsg("指定の部品が予備倉庫を持っていません！");
				}
				HTdevProj.Common.ClearAllMsg(panel2);
				this.txt_caseNo.Text = "";
				this.txt_sum.Text = "";
				this.txt_numInCase.Text = "";
				this.txt_itemNum.Text = "";
				this.comboBox2.Items.Clear();
				this.comboBox2.Enabled = false;
				this.btn_Sel.Visible = false;
				return;
			}
			// The caption is set before mainShe flips, so it names the warehouse the next press
			// will query.
			if (!mainShe)
			{
				this.btn_Sel.Text = "稼動";
			}
			else
			{
				this.btn_Sel.Text = "予備";
			}
			mainShe = !mainShe;
			InsertMessage(cf, true, type);
		}
        /// <summary>
        /// With fulltype 0 it sends a whole-case finish through GetFullBaseData with "0018" and
        /// returns that result. Otherwise the typed quantity must be below the recorded result
        /// his_num. Confirm then runs with "0019" and diatype 3, and on success his_num becomes the
        /// difference: 10 − 4 = 6, stored as "00000006".
        /// </summary>
        protected int DoFullCasePress(int fulltype, string normalType)
		{
            string idCode;
            // The whole-case path skips every field check; GetFullBaseData gets cf, caseNo and
            // normalType.
            if (fulltype == 0)
            {
                idCode = Define.cConst.Pcheck_comFil;
                int tempInt = Class_Frm.dataLayer.GetFullBaseData(idCode, cf, caseNo, normalType);
                this.txt_ItemNo.Focus();
                return tempInt;
            }
            else
			{
				// A typed value equal to or above the result is rejected, and the box is reset to
				// the result.
				if (HTdevProj.Common.StringConvInt(cf.his_num) - HTdevProj.Common.StringConvInt(this.txt_ConNum.Text) <= 0)
				{
					HTdevProj.Common.ErrorMsg("実績より小さい数字を入力してください。");
					this.txt_ConNum.Text = HTdevProj.Common.StringConvInt(cf.his_num).ToString();
					this.txt_ConNum.Focus();
					this.txt_ConNum.SelectAll();
					return -1;
				}
                idCode = Define.cConst.Pcheck_sptFil;
                // The difference is taken before Confirm, which writes the case number into his_num.
                int ConNumTemp = HTdevProj.Common.StringConvInt(cf.his_num) - HTdevProj.Common.StringConvInt(this.txt_ConNum.Text);
                if (Confirm(idCode, null, 3,true) > 0)
				{
                    // "D8" keeps the 8-digit width of the his_num field.
                    cf.his_num = ConNumTemp.ToString("D8");
                    this.txt_ConNum.Text = ConNumTemp.ToString();
					this.txt_ConNum.Focus();
					this.txt_ConNum.SelectAll();
					return 1;
				}
				else
				{
					return -1;
				}
			}
		}
        /// <summary>
        /// Checks the entered counts, turns them into a scaled six-digit quantity, posts it and
        /// prepares the label. It returns 1 on success. It returns -1 after any failed check,
        /// refused prompt or failed send, with focus already on the field to fix. diatype is the
        /// zero-based type; Commontype and urgenttype are passed to SendHisData.
        /// </summary>
        protected int Confirm(string Commontype, string urgenttype, int diatype,bool isFullBase)
		{
			int temptype = diatype;
			// Index 3 uses shipping's settings (index 1), while temptype keeps 3 for the branches
			// that differ.
			if (diatype == 3)
			{
				diatype = 1;
			}
			// Returns to panel2 so the boxes it reads and focuses are visible.
			currentPage = 0;
			SetPage(currentPage, temptype);

			string itemNum;
			string tempNum;
			string tempcase;
			int inputCase;
			Define.cPrintParam tempPrintParam = new Define.cPrintParam();
			tempNum = this.txt_ConNum.Text;
			tempcase = this.txt_Case.Text;
			inputCase = HTdevProj.Common.StringConvInt(tempcase);

			// A typed shelf must pass CheckWareHouse; the combo shelf is not checked here.
			if (this.txt_Shelf.Visible)
			{
				if (!Class_Frm.dataLayer.CheckWareHouse(this.txt_Shelf.Text.Trim()))
				{
					HTdevProj.Common.ErrorMsg("正しい棚番を入力してください！");
					this.txt_Shelf.Focus();
					this.txt_Shelf.SelectAll();
					return -1;
				}
			}
			// Only receiving checks the date format of the period.
			if (diatype == 0 && !Class_Frm.dataLayer.CheckDate(this.txt_period.Text.Trim()))
			{
				HTdevProj.Common.ErrorMsg("正しい賞味期限を入力してください！");
				this.txt_period.Focus();
				this.txt_period.SelectAll();
				return -1;
			}
			// An expired period for receiving or shipping needs confirmation; a refusal returns
			// -1.
			if ((temptype == 0) || (temptype == 1))
			{
				if (!Class_Frm.dataLayer.CheckPeriod(this.txt_period.Text.Trim()))
				{
					if (!HTdevProj.Common.ConfirmMsg("賞味期限が切れましたが、確定してよろしいですか？"))
                    {
                        if (temptype == 0)
                        {
                            this.txt_period.Focus();
                            this.txt_period.SelectAll();
                        }
						return -1;
					}
				}
			}
			// The loose quantity must be a non-negative number.
			if (HTdevProj.Common.StringConvDbl(tempNum) < 0 || !HTdevProj.Common.CheckNumberString(tempNum.Trim()))
			{
				HTdevProj.Common.ErrorMsg("実績個数に正数を入力して下さい。");
				this.txt_ConNum.Focus();
				this.txt_ConNum.SelectAll();
				return -1;
			}

			// The scaled loose quantity may not exceed six digits: at point 2, 9999.99 gives
			// 999999 and passes, while 10000 gives 1000000 and is rejected.
			if (Convert.ToInt32(HTdevProj.Common.StringConvDbl(tempNum) * System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point)) > 999999)
			{
				HTdevProj.Common.ErrorMsg("実績個数に1000Kg以下の正数を入力して下さい。");
				this.txt_ConNum.Focus();
				this.txt_ConNum.SelectAll();
				return -1;
			}
			if ((HTdevProj.Common.StringConvInt(tempcase) < 0) || (!HTdevProj.Common.CheckNumberString(tempcase.Trim())))
			{
				HTdevProj.Common.ErrorMsg("実績ｹｰｽ数に正数を入力して下さい。");
				this.txt_Case.Focus();
				this.txt_Case.SelectAll();
				return -1;
			}
			// itemNum is the total in scaled units as six digits. Loose 3.5 plus 2 cases of 12.00
			// at point 2 is (3.5 + 24) × 100 = 2750, sent as "002750". An empty case box counts
			// the loose quantity alone.
			if (HTdevProj.Common.GetStringLen(tempcase.Trim()) == 0)
			{
				int tempInt = Convert.ToInt32(HTdevProj.Common.StringConvDbl(tempNum) * System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point));
				itemNum = tempInt.ToString("D6");
			}
			else
			{
				double tempDbl = (HTdevProj.Common.StringConvDbl(tempNum) + HTdevProj.Common.StringConvInt(tempcase) * HTdevProj.Common.StringConvDbl(this.txt_caseNo.Text));
				int tempInt = Convert.ToInt32(tempDbl * System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point));
				itemNum = tempInt.ToString("D6");
			}
			// Stock is scaled the same way so it compares directly with itemNum.
			int inputSumNum = Convert.ToInt32(HTdevProj.Common.StringConvDbl(this.txt_sum.Text) * System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point));
			// Shipping checks stock. Zero stock blocks a non-zero quantity in slip mode, and stock
			// below the quantity needs confirmation.
			if (temptype == 1)
			{
				if (!urgentConfirm && (inputSumNum == 0) && HTdevProj.Common.StringConvInt(itemNum) > 0)
				{
					HTdevProj.Common.ErrorMsg("該当商品の理論在庫数がゼロのため、出庫/棚卸することができません。");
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
					return -1;
				}
				// The refusal puts focus on the loose quantity when it is enabled, otherwise on
				// the case count.
				if (inputSumNum < HTdevProj.Common.StringConvInt(itemNum))
				{
					if (!HTdevProj.Common.ConfirmMsg("在庫数は入力された実績数より少ないですが、確定してよろしいですか？"))
					{
						if (this.txt_ConNum.Enabled)
						{
							this.txt_ConNum.Focus();
							this.txt_ConNum.SelectAll();
						}
						else
						{
							this.txt_Case.Focus();
							this.txt_Case.SelectAll();
						}
						return -1;
					}
				}
			}

			int sendResult = 0;
			Define.cStruct tempStruct;
			double tempDouble;
			
			string tempStr;
			// 無し means no lot, so the field is sent blank. Either way it is padded to 16
			// characters with a one-byte terminator added.
			if (this.txt_Lot.Text.Trim() == "無し")
			{
				tempStr = HTdevProj.Common.FormatString("", 16) + System.Text.Encoding.Default.GetString(new byte[] { (byte)10 }, 0, 1);
			}
			else
			{
				tempStr = HTdevProj.Common.FormatString(this.txt_Lot.Text, 16) + System.Text.Encoding.Default.GetString(new byte[] { (byte)10 }, 0, 1);
			}

			string tempLotStr = tempStr;
			// Urgent confirms build a fresh record from cf: urgent records keep the item code in
			// self_no and the name in part_name_div, so fields are moved into the slots the send
			// calls take.
			if (urgentConfirm)
			{
				tempStruct = new Define.cStruct();
				if (this.txt_Shelf.Visible)
				{
					tempStruct.self_no = this.txt_Ware.Text + this.txt_Shelf.Text.Trim();
				}
				else
				{
					tempStruct.self_no = this.txt_Ware.Text + this.cmb_Shelf.SelectedItem.ToString();
				}
				tempStruct.part_code = cf.self_no;
				tempStruct.part_no = cf.part_code;
				if (isCheck)
				{
					tempStruct.part_name_div = "1";
				}
				else
				{
					tempStruct.part_name_div = "0";
				}
				tempStruct.part_name = cf.part_name_div;
				// With isShip "1", shipping carries the reason in Lot2 (8 characters plus 20
				// blanks) and leaves Lot1 blank; otherwise the reason goes in Lot1.
				if (diatype == 1 && Class_Frm.dataLayer.systemParam[diatype * 2].isShip == "1")
				{
					tempStruct.Lot1 = HTdevProj.Common.FormatString("", 4);
				}
				else
				{
					tempStruct.Lot1 = HTdevProj.Common.FormatString(reasonNo, 4);
				}
				if (diatype == 1 && Class_Frm.dataLayer.systemParam[diatype * 2].isShip == "1")
				{
					tempStruct.Lot2 = HTdevProj.Common.FormatString(reasonNo, 8) + HTdevProj.Common.FormatString("", 20);
				}
				else
				{
					tempStruct.Lot2 = HTdevProj.Common.FormatString("", 28);
				}
				tempStruct.unit_weight = cf.part_name;
				tempStruct.inst_no = inputSumNum.ToString("D6");
				tempStruct.scale_no = "0";
				tempStruct.print_div = "0";
				tempStruct.stock_no = cf.unit_weight;
				tempStruct.data_no = "00000000";
				tempStruct.part_rs = "00";
				tempStruct.subLot = cf.emp_div;
				tempStruct.subNumber = cf.space1;
				tempStruct.LM2 = HTdevProj.Common.FormatString(Define.Global.workerID, 16);
				tempStruct.LM1 = HTdevProj.Common.FormatString("", 16);
				tempStruct.div_no = HTdevProj.Common.FormatString("", 6);
				tempStruct.period = this.txt_period.Text;
				tempStruct.emp_div = itemNum;
				tempStruct.space1 = "2";
				tempStruct.result_no = System.Text.Encoding.Default.GetString(new byte[] { (byte)32 }, 0, 1) + System.Text.Encoding.Default.GetString(new byte[] { (byte)10 }, 0, 1);
				int urgentnum = 1;
				// data_div joins the lot, the count "00000001" and the suffix "02"; slip confirms
				// use "01".
				tempStruct.data_div = HTdevProj.Common.FormatString(tempLotStr, 16) + urgentnum.ToString("D8") + "02";
				tempStruct.space2 = cf.data;
				// Stocktaking skips the order send. The other types send it unless inspecting; 112
				// and 111 come with messages that the shelf is not free or does not exist.
				if (diatype != 2)
				{
					sendResult = 0;
					if (!isCheck)
					{
						sendResult = Class_Frm.dataLayer.SendOrderData(tempStruct, temptype, urgentConfirm);
					}
					if (sendResult < 0)
					{
						return -1;
					}
					else if (sendResult == 112)
					{
						HTdevProj.Common.ErrorMsg("指定の棚番が空いてません！");
						if (this.txt_Shelf.Visible)
						{
							this.txt_Shelf.Focus();
							this.txt_Shelf.SelectAll();
						}
						else
						{
							this.cmb_Shelf.Focus();
						}
						return -1;
					}
					else if (sendResult == 111)
					{
						HTdevProj.Common.ErrorMsg("指定の棚番がありません！");
						if (this.txt_Shelf.Visible)
						{
							this.txt_Shelf.Focus();
							this.txt_Shelf.SelectAll();
						}
						else
						{
							this.cmb_Shelf.Focus();
						}
						return -1;
					}
					// After a successful order send, data_div is cut to the two-digit count for
					// the history send.
					tempStruct.data_div = urgentnum.ToString("D2");
				}
				else
				{
					tempStruct.data_div = HTdevProj.Common.FormatString(tempLotStr, 16);
				}
				// A negative history result marks the terminal as offline, so later errors skip
				// their messages.
				sendResult = Class_Frm.dataLayer.SendHisData(tempStruct, urgenttype);
				if (sendResult < 0)
				{
					Define.Global.connect = false;
					return -1;
				}
				else if (sendResult == 112)
				{
					HTdevProj.Common.ErrorMsg("指定の棚番が空いてません！");
					if (this.txt_Shelf.Visible)
					{
						this.txt_Shelf.Focus();
						this.txt_Shelf.SelectAll();
					}
					else
					{
						this.cmb_Shelf.Focus();
					}
					return -1;
				}
				else if (sendResult == 111)
				{
					HTdevProj.Common.ErrorMsg("指定の棚番がありません！");
					if (this.txt_Shelf.Visible)
					{
						this.txt_Shelf.Focus();
						this.txt_Shelf.SelectAll();
					}
					else
					{
						this.cmb_Shelf.Focus();
					}
					return -1;
				}
				printContent.clearAll();

				tempPrintParam.urgentConfirm = urgentConfirm;
				tempPrintParam.type = temptype;
				tempPrintParam.orderNum = this.txt_caseNo.Text;
				tempPrintParam.printNum = inputCase;
				tempPrintParam.ConNum = tempNum;
				tempPrintParam.lotNum = HTdevProj.Common.FormatString(tempLotStr, 16);
				tempPrintParam.shelfNo = HTdevProj.Common.SubString(tempStruct.self_no, 2, 10);
				// The label's shelf figure is stock plus the quantity for receiving, stock minus
				// it for shipping, and the quantity alone otherwise. Stock 5000 and itemNum 2750
				// at point 2 give 77.5 and 22.5.
				if (temptype == 0)
				{
					tempPrintParam.numInShelf = ((HTdevProj.Common.StringConvInt(HTdevProj.Common.SubString(tempStruct.stock_no,0,8)) + HTdevProj.Common.StringConvInt(itemNum)) / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point)).ToString();
				}
				else if (temptype == 1)
				{
					tempPrintParam.numInShelf = ((HTdevProj.Common.StringConvInt(HTdevProj.Common.SubString(tempStruct.stock_no,0,8)) - HTdevProj.Common.StringConvInt(itemNum)) / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point)).ToString();
				}
				else
				{
					tempPrintParam.numInShelf = (HTdevProj.Common.StringConvInt(itemNum) / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point)).ToString();
				}
				tempPrintParam.period = this.txt_period.Text.Trim();
				tempPrintParam.unit = this.label3.Text;
				tempPrintParam.cf = tempStruct;
				printContent.addItem(tempPrintParam);
				// Shipping inspection does not print at once; every other case sends the label
				// now.
				if ((temptype != 1) || !isCheck)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent, true, isCheck);
				}
				// Urgent confirms end here by resetting for the next item without leaving urgent
				// mode.
				SetUrgentConfirm(diatype,temptype);
				return 1;
			}
			// A quantity below the instruction (scale_no) needs confirmation.
			if (temptype == 0 || temptype == 1 || temptype == 2)
			{
				if (HTdevProj.Common.StringConvInt(cf.scale_no.Trim()) > HTdevProj.Common.StringConvInt(itemNum))
				{
					if (!HTdevProj.Common.ConfirmMsg("入力された実績数は指示数より少ないですが、確定してよろしいですか？"))
					{
						if (this.txt_ConNum.Enabled)
						{
							this.txt_ConNum.Focus();
							this.txt_ConNum.SelectAll();
						}
						else
						{
							this.txt_Case.Focus();
							this.txt_Case.SelectAll();
						}
						return -1;
					}
				}
			}
			if (isCheck)
			{
				cf.part_name_div = "1";
			}
			else
			{
				cf.part_name_div = "0";
			}
			// The entered results are written back into cf, which becomes the record sent below.
			if (this.txt_Shelf.Visible)
			{
				cf.self_no = this.txt_Ware.Text + this.txt_Shelf.Text.Trim();
			}
			else
			{
				cf.self_no = this.txt_Ware.Text + this.cmb_Shelf.SelectedItem.ToString();
			}
			cf.period = this.txt_period.Text;
			cf.emp_div = HTdevProj.Common.FormatString("", 6);
			cf.space1 = itemNum;
			// Index 3 stores caseNo as 8 digits plus 8 blanks when loose quantity was entered ("3"
			// becomes "00000003"), and zeros otherwise. isCheckBara records which case applied.
			if (temptype == 3)
			{
				isCheckBara = false;
				if (this.txt_ConNum.Enabled)
				{
					cf.his_num = HTdevProj.Common.StringConvInt(caseNo).ToString("D8") + HTdevProj.Common.FormatString("", 8);
					isCheckBara = true;
				}
				else
				{
					cf.his_num = "00000000" + HTdevProj.Common.FormatString("", 8);
				}
			}
			int tempnum = 1;
			// space2 joins the lot, the count and a suffix, "1" for index 3 and "01" for the
			// others.
			if (temptype == 3)
			{
				cf.space2 = HTdevProj.Common.FormatString(tempLotStr, 16) + tempnum.ToString("D8") + "1";
			}
			else
			{
				cf.space2 = HTdevProj.Common.FormatString(tempLotStr, 16) + tempnum.ToString("D8") + "01";
			}
			cf.div_no = HTdevProj.Common.FormatString(Define.Global.workerID, 32);
			// Stocktaking keeps only the lot in space2. The other types send order data first,
			// handling shelf codes 112 and 111 as above, then cut space2 to the count.
			if (temptype != 2)
			{
				sendResult = 0;
				if (!isCheck)
				{
					sendResult = Class_Frm.dataLayer.SendOrderData(cf, temptype, urgentConfirm);
				}
				if (sendResult < 0)
				{
					return -1;
				}
				else if (sendResult == 112)
				{
					HTdevProj.Common.ErrorMsg("指定の棚番が空いてません！");
					if (this.txt_Shelf.Visible)
					{
						this.txt_Shelf.Focus();
						this.txt_Shelf.SelectAll();
					}
					else
					{
						this.cmb_Shelf.Focus();
					}
					return -1;
				}
				else if (sendResult == 111)
				{
					HTdevProj.Common.ErrorMsg("指定の棚番がありません！");
					if (this.txt_Shelf.Visible)
					{
						this.txt_Shelf.Focus();
						this.txt_Shelf.SelectAll();
					}
					else
					{
						this.cmb_Shelf.Focus();
					}
					return -1;
				}
				cf.space2 = tempnum.ToString("D2");
			}
			else
			{
				cf.space2 = HTdevProj.Common.FormatString(tempLotStr, 16);
			}

			// A failed history send returns -1 with the entered values still in place.
			if (Class_Frm.dataLayer.SendHisData(cf, Commontype) < 0)
			{
				return -1;
			}
			// Labels are built only for receiving and shipping settings. Stock comes from the
			// first 8 characters of data_no and is adjusted as in the urgent path.
			if (diatype == 0 || diatype == 1)
			{
				printContent.clearAll();

				tempPrintParam.urgentConfirm = urgentConfirm;
				tempPrintParam.type = temptype;
				tempPrintParam.orderNum = this.txt_caseNo.Text;
				tempPrintParam.printNum = inputCase;
				tempPrintParam.period = this.txt_period.Text.Trim();
				tempPrintParam.ConNum = tempNum;
				tempPrintParam.lotNum = HTdevProj.Common.FormatString(tempLotStr, 16);
				tempPrintParam.shelfNo = HTdevProj.Common.SubString(cf.self_no, 2, 10);
				tempPrintParam.unit = this.label3.Text;
				if (diatype == 0)
				{
					tempDouble = (HTdevProj.Common.StringConvInt(HTdevProj.Common.SubString(cf.data_no,0,8)) + HTdevProj.Common.StringConvInt(itemNum)) / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point);
				}
				else
				{
					tempDouble = (HTdevProj.Common.StringConvInt(HTdevProj.Common.SubString(cf.data_no,0,8)) - HTdevProj.Common.StringConvInt(itemNum)) / System.Math.Pow(10, Class_Frm.dataLayer.systemParam[2 * diatype].point);
				}
				tempPrintParam.numInShelf = tempDouble.ToString();
				tempPrintParam.cf = cf;
				printContent.addItem(tempPrintParam);
			}
			// If no label was built, the previous printContent is sent again.
			if ((temptype != 1) || !isCheck)
			{
				Class_Frm.dataLayer.SendPrintFile(printContent, true, isCheck);
			}
			currentPage = 0;
			SetPage(currentPage, diatype);
			isWorking = false;
			// The matching isPrint setting "0" lets F4 send the label again once.
			if (diatype < 2)
			{
				if (Class_Frm.dataLayer.systemParam[diatype * 2].isPrint == "0")
				{
					canPrint = true;
				}
			}
			return 1;
		}

		/// <summary>
		/// Resets after an urgent confirm, keeping urgent mode. Entry boxes are locked, the panel
		/// is cleared, and the reason combo and item box are re-armed for the next item.
		/// </summary>
		internal void SetUrgentConfirm(int diatype,int temptype)
		{
			mainShe = false;
			this.txt_Case.Enabled = false;
			this.txt_ConNum.Enabled = false;
			this.txt_Shelf.ReadOnly = true;
			this.btn_Sel.Visible = false;
			this.btn_Confirm.Enabled = false;
			this.btn_Next.Enabled = false;
			this.btn_End.Visible = true;
			this.btn_MendMix.Visible = false;
			this.btn_Urgent.Enabled = true;
			this.btn_Stop.Enabled = false;
			this.btn_End.Enabled = true;
			this.btn_Sel.Text = "予備";
			this.comboBox3.Visible = false;
			currentPage = 0;
			SetPage(currentPage, diatype);
			HTdevProj.Common.ClearAllMsg(panel2);
			this.txt_caseNo.Text = "";
			this.txt_sum.Text = "";
			this.txt_numInCase.Text = "";
			this.txt_itemNum.Text = "";
			comboBox2.Items.Clear();
			this.comboBox2.Enabled = false;
			this.txt_ItemNo.Visible = true;
			this.txt_ItemNo.Enabled = true;
			this.comboBox1.Enabled = true;
			// On installations that CheckVersion accepts, shipping with isShip "0" returns the
			// reason combo to its first entry.
			if (Class_Frm.dataLayer.CheckVersion("ISS") && diatype == 1 && Class_Frm.dataLayer.systemParam[diatype * 2].isShip == "0")
			{
				this.comboBox1.SelectedIndex = 0;
			}
			isWorking = false;
			if (temptype == 1)
			{
				this.btn_Master.Visible = false;
			}
			this.txt_ItemNo.Focus();
			// Urgent print settings use the odd slot diatype*2 + 1.
			if (Class_Frm.dataLayer.systemParam[diatype * 2 + 1].isPrint == "0")
			{
				canPrint = true;
			}
		}
		/// <summary>
		/// Chooses the step after a record is shown. Receiving and shipping swap 終了 for 修正 when
		/// lots are on or the warehouse reports 1, and may open code verification. Stocktaking does
		/// so only in urgent mode. Type 4 opens the free-check dialog or verification.
		/// </summary>
		private void ShowMultiLotFrame(int type)
		{
			switch (type)
			{
				case 1:
					if (!isCheck)
					{
						// 修正 replaces 終了 in the same spot, so only one of them shows.
						if (Class_Frm.dataLayer.systemParam[(type - 1) * 2].lotNo == "1" ||
							Class_Frm.dataLayer.SearchHWFreeOrMix(this.txt_Ware.Text, 0) == 1)
						{
							this.btn_End.Visible = false;
							this.btn_MendMix.Visible = true;
						}
						if (!urgentConfirm)
						{
							CheckOrderNo(type);
						}
					}
					else
					{
						this.btn_End.Visible = true;
						this.btn_MendMix.Visible = false;
						CheckOrderNo(type);
					}
					break;
				case 2:
					if (!isCheck)
					{
						if (Class_Frm.dataLayer.systemParam[(type - 1) * 2].lotNo == "1" ||
							Class_Frm.dataLayer.SearchHWFreeOrMix(this.txt_Ware.Text, 0) == 1)
						{
							this.btn_End.Visible = false;
							this.btn_MendMix.Visible = true;
						}
						// In slip mode a shipping record with stock 0 disables 修正 and skips
						// verification.
						if (!urgentConfirm && HTdevProj.Common.StringConvDbl(this.txt_sum.Text) == 0)
						{
							this.btn_MendMix.Enabled = false;
							return;
						}
						else
						{
							this.btn_MendMix.Enabled = true;
						}	
						if (!urgentConfirm)
						{
							CheckOrderNo(type);
						}
					}
					else
					{
						this.btn_End.Visible = true;
						this.btn_MendMix.Visible = false;
						CheckOrderNo(type);
					}
					break;
				case 3:
					// In urgent stocktaking, 確定 stays disabled while 修正 is offered.
					if (urgentConfirm)
					{
						if (Class_Frm.dataLayer.systemParam[(type - 1) * 2].lotNo == "1" ||
							Class_Frm.dataLayer.SearchHWFreeOrMix(this.txt_Ware.Text, 0) == 1)
						{
							this.btn_End.Visible = false;
							this.btn_MendMix.Visible = true;
							this.btn_Confirm.Enabled = false;
						}
					}
					break;
				case 4:
					// With loose entry on, type 4 goes to FCheckFree with panel2 and panel3
					// disabled; otherwise it uses scan verification.
					if (this.txt_ConNum.Enabled)
					{
						Class_Frm.FCheckFree.Show();
						this.panel2.Enabled=false;
						this.panel3.Enabled=false;
						isCheckBara = true;
						Class_Frm.FCheckFree.SetDefaultNumber(4, cf);
					}
					else
					{
						CheckOrderNo(type);
					}
					break;
			}
		}
		/// <summary>
		/// Called when FSelectWare closes. It re-enables the panels, then with retType 3 puts the
		/// chosen warehouse code into cf.self_no and accepts the slip. Any other result reopens the
		/// slip box, with an error only for retType 1.
		/// </summary>
		public void SetWareNo(string id, int type, int wareNo, int retType)
		{
			this.panel2.Enabled=true;
			this.panel3.Enabled=true;
			Class_Frm.FSelectWare.Hide();
			// cf may be null when no record was fetched yet, so it is created before the warehouse
			// code is stored.
			if (retType == 3)
			{
				Define.cWareHouse tempware = new Define.cWareHouse();
				tempware = Class_Frm.dataLayer.GetWareHouse(wareNo);
				if (cf == null)
				{
					cf = new Define.cStruct();
				}
				cf.self_no = tempware.code;
				GetOrderNOProcess(id, type);
			}
			else
			{
				if (retType == 1 && Define.Global.connect)
				{
					HTdevProj.Common.ErrorMsg("指定した伝票に指示データがありません！");
				}
				this.txt_OrderNo.Enabled = true;
				this.txt_OrderNo.Text = "";
				this.txt_OrderNo.Focus();
			}
		}

		/// <summary>
		/// Opens code verification where the settings require it. Type 4 without loose entry uses
		/// panel6 (original code, then check code). Receiving inspection and stocktaking skip it,
		/// as do the other types when checkPro is "0" outside inspection. Everything else uses
		/// panel5.
		/// </summary>
		private void CheckOrderNo(int type)
		{
			if (type == 4)
			{
				// panel6 shows the expected and recorded cases and starts its scan count at 0.
				if (!this.txt_ConNum.Enabled)
				{
					this.panel2.Enabled = false;
					this.panel6.Location = new System.Drawing.Point(0, 128);
					this.panel6.Visible = true;
					this.panel6.BringToFront();
					this.txt_CheckIn.Text = this.txt_numInCase.Text;
					this.txt_CheckHis.Text = this.txt_Case.Text;
					this.lbl_checkNum.Text = "0";
					this.txt_CheckOut.Enabled = false;
					this.txt_OriCode.Focus();
					this.txt_OriCode.SelectAll();
				}
			}
			else if ((type == 1) && isCheck)
			{
			}
			else
			{
				// panel5's title depends on the direction, and only the code box is enabled until
				// CheckBarcode passes it.
				if (type == 3 || (Class_Frm.dataLayer.systemParam[(type - 1) * 2].checkPro == "0" && (!isCheck)))
				{
					//Do Nothing
				}
				else
				{
					this.panel2.Enabled = false;
					this.panel5.Location = new System.Drawing.Point(0, 180);
					this.panel5.Visible = true;
					this.panel5.BringToFront();
					if (type == 1)
					{
						this.label26.Text = "入庫照合";
					}
					else
					{
						this.label26.Text = "出庫照合";
					}
					this.txt_Check.Enabled = true;
					this.txt_LotCheck.Enabled = false;
					this.txt_Check.Focus();
					this.txt_Check.SelectAll();
				}
			}
		}

		/// <summary>
		/// Cycles the pages 0, 1, ..., pageNum, 0; with pageNum 2, three presses show 1, 2, 0.
		/// Returning to page 0 focuses the first editable field.
		/// </summary>
		protected void DoBtnNextClick(int type)
		{
			if (currentPage == pageNum)
			{
				currentPage = 0;
			}
			else
			{
				currentPage++;
			}
			SetPage(currentPage, type - 1);
			// Focus moves only on page 0, because the extra-data pages are read-only.
			if (currentPage == 0)
			{
				if (this.comboBox2.Visible)
				{
					if (this.comboBox2.Enabled)
					{
						this.comboBox2.Focus();
					}
					else if (this.txt_Case.Enabled)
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
				else
				{
					if ((!this.txt_Lot.ReadOnly) && this.txt_Lot.Enabled)
					{
						this.txt_Lot.Focus();
						this.txt_Lot.SelectAll();
					}
					else if (this.txt_Case.Enabled)
					{
						this.txt_Case.Focus();
						this.txt_Case.SelectAll();
					}
					else if (this.txt_ConNum.Enabled)
					{
						this.txt_ConNum.Focus();
						this.txt_ConNum.SelectAll();
					}
				}
			}
		}

		/// <summary>
		/// Compares a scanned code with the expected one. Codes of 15 or more characters that are
		/// not lots lose their first 10 characters first. A mismatch shows the scan and clears it;
		/// a match goes to InvisibleCheck.
		/// </summary>
		protected void CheckBarcode(string KeyCode, System.Windows.Forms.TextBox CheckTextBox, System.Windows.Forms.TextBox OriTextBox,bool NeedCheckLot,bool isLotNo)
		{
			if (KeyCode == "F4")
			{
				if(this.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
				}
				this.canPrint = false;
				CheckTextBox.Focus();
			}
			else if (KeyCode == Keys.Return.ToString())
			{
				AddIWAIJ13(CheckTextBox);
				string tempStr;
				// "1234567890ABCDE" becomes "ABCDE"; lot scans are compared whole.
				if ((HTdevProj.Common.GetStringLen(CheckTextBox.Text.Trim()) >= 15) && (!isLotNo))
				{
					tempStr = HTdevProj.Common.SubString(CheckTextBox.Text.Trim(), 10, HTdevProj.Common.GetStringLen(CheckTextBox.Text.Trim()));
				}
				else
				{
					tempStr = CheckTextBox.Text.Trim();
				}
				CheckTextBox.Text = tempStr;
				// The comparison is exact after trimming, so case and inner spaces count.
				if (tempStr != OriTextBox.Text.Trim())
				{
					HTdevProj.Common.ErrorMsg("読んだバーコード【" + CheckTextBox.Text.Trim() + "】は正しいコードと一致しません！");
					CheckTextBox.Text = "";
					CheckTextBox.Focus();
				}
				else
				{
					InvisibleCheck(NeedCheckLot);
				}
			}
		}

		/// <summary>
		/// After a passed scan, either closes panel5 and focuses the first editable field, or moves
		/// to the lot scan when NeedCheckLot is set.
		/// </summary>
		protected void InvisibleCheck(bool NeedCheckLot)
		{
			if (NeedCheckLot == false)
			{
				this.panel5.Visible = false;
				this.panel2.Enabled = true;
				this.txt_Check.Text = "";
				this.txt_LotCheck.Text = "";
				if ((!this.txt_Lot.ReadOnly) && (this.txt_Lot.Visible) && (this.txt_Lot.Enabled))
				{
					this.txt_Lot.Focus();
				}
				else if (this.comboBox2.Visible && this.comboBox2.Enabled)
				{
					this.comboBox2.Focus();
				}
				else if ((this.txt_Shelf.Enabled) && (this.txt_Shelf.Visible) && (!this.txt_Shelf.ReadOnly))
				{
					this.txt_Shelf.Focus();
				}
				else if (this.txt_Case.Enabled)
				{
					this.txt_Case.Focus();
					this.txt_Case.SelectAll();
				}
				else if (this.txt_ConNum.Enabled)
				{
					this.txt_ConNum.Focus();
					this.txt_ConNum.SelectAll();
				}
			}
			else
			{
				// The part box is locked so the part scan cannot be changed while the lot is
				// checked.
				this.txt_Check.Enabled = false;
				this.txt_LotCheck.Enabled = true;
				this.txt_LotCheck.Focus();
			}
		}

		/// <summary>
		/// When CheckVersion accepts its version string, a 12-character code gets a leading "0":
		/// "490123456789" becomes "0490123456789". Other lengths are left unchanged.
		/// </summary>
		protected void AddIWAIJ13(System.Windows.Forms.TextBox barcodeText)
		{
			if (Class_Frm.dataLayer.CheckVersion("IWAI") && HTdevProj.Common.GetStringLen(barcodeText.Text.Trim()) == 12)
			{
				barcodeText.Text = "0" + barcodeText.Text.Trim();
			}
		}

		/// <summary>
		/// Closes the current destination. With showMsg it asks first, and a refusal only stops the
		/// record. Otherwise it puts the slip and reason into cf, sends a whole-case finish and,
		/// once that went through, deletes the saved case count and resets the screen.
		/// </summary>
		protected void StopCheckProduct(int type, bool showMsg)
		{
			// A refusal goes through GetStop, which still saves the case count so the destination
			// can resume.
			if (showMsg)
			{
				if (!HTdevProj.Common.ConfirmMsg("指定した出庫先強制的に検品終了しますか？"))
				{

					GetStop(type.ToString());
					return;
				}
			}

			// A new cf starts with self_no "01" so the finish has a location code.
			if (cf == null)
			{
				cf = new Define.cStruct();
				cf.self_no = "01";
			}
			cf.LM2 = this.txt_OrderNo.Text.Trim();
			if (this.txt_Reason.Visible)
			{
				cf.Lot2 = this.txt_Reason.Text;
			}
			else
			{
				cf.Lot2 = Class_Frm.dataLayer.SearchShipArray(this.comboBox1.SelectedItem.ToString(), 1);
			}
            // A failed finish goes through GetStop, which keeps the saved case count.
            if (DoFullCasePress(0, "1") < 0)
            {
                GetStop(type.ToString());
                return;
            }
            Class_Frm.xmlSetting.RemoveAttribute("CASENUM", "ORDER" + reasonNo.ToString().Trim());
			caseNo = "1";
			GetStop(type.ToString());
		}

		/// <summary>
		/// Handles ▲ and ▼. It reports the open record as stopped, then GetViewData fetches the
		/// neighbour of the index shown in lbl_indexNo in the direction given by position. A
		/// failure resets the screen but keeps the slip and, for type 4, the reason.
		/// </summary>
		protected void DoViewButtonFnV(int type, string position)
		{
			int temptype =type;
			int i;
            string tempOrderNo = this.txt_OrderNo.Text.Trim();
            string tempReason = this.txt_Reason.Text;
			if (type == 4)
			{
				type = 2;
			}
			itemId = this.txt_ItemNo.Text.Trim();
			mainShe = false;
			reasonNo = Class_Frm.dataLayer.GetReasonNo(this.comboBox1.SelectedIndex, type);
			int stopType = temptype;
			// Inspection reports its stops as types 5 and 6, as GetStop does.
			if ((temptype == 1) && isCheck)
			{
				stopType = 5;
			}
			if ((temptype == 2) && isCheck)
			{
				stopType = 6;
			}
			// The neighbour is fetched only when the stop report succeeded.
			i = Class_Frm.dataLayer.SendStop(stopType.ToString(), cf, urgentConfirm);
			if (i > 0)
			{
				cf = Class_Frm.dataLayer.GetViewData(tempOrderNo, itemId, temptype, this.lbl_indexNo.Text.Trim(), position, cf.self_no, isCheck);
			}
			// A stop failure, no neighbour, or a failed SetCaseNum all give the same not-found
			// message.
			if (i <= 0 || cf == null || (Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.self_no, 0, 2).Trim(), type, txt_Case, txt_ConNum) < 0))
			{
				this.canPrint = false;
				if (Define.Global.connect)
				{
					HTdevProj.Common.ErrorMsg("指定した部品が存在していません！");
				}
				GetBarcodePre(type);
				this.txt_OrderNo.Text = tempOrderNo;
				if (temptype == 4)
				{
					this.txt_Reason.Text = tempReason;
				}
			}
			else
			{
				this.btn_Confirm.Enabled = true;
				this.txt_ItemNo.Enabled = false;
				this.btn_Stop.Enabled = true;
				this.btn_End.Enabled = false;
				this.btn_Urgent.Enabled = false;
				InsertMessage(cf, false, temptype);
				if (cf.div_no == "1")
				{
					this.btn_Sel.Visible = true;
				}
				else
				{
					this.btn_Sel.Visible = false;
				}
			}
		}

		/// <summary>
		/// Opens pnl_Master at the left edge with only the product code box active; the quantity
		/// and confirm controls unlock after a valid code.
		/// </summary>
		private void btn_Master_Click(object sender, EventArgs e)
		{
			this.panel2.Enabled = false;
			this.pnl_Master.Location = new System.Drawing.Point(0, 84);
			this.pnl_Master.Visible = true;
			this.btn_MasterYes.Enabled = false;
			this.btn_MasterCon.Enabled = false;
			this.txt_MasterNum.Enabled = false;
			this.txt_MasterCode.Enabled = true;
			this.txt_MasterCode.Focus();
		}

		/// <summary>
		/// Return looks up the product. An unknown code is cleared for a rescan; a known one fills
		/// the product fields and moves focus to the quantity box.
		/// </summary>
		private void txt_MasterCode_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode.ToString() == Keys.Return.ToString())
			{
				MasterItem = Class_Frm.dataLayer.GetMasterItem(this.txt_MasterCode.Text.Trim());
				if (MasterItem == null)
				{
					if (Define.Global.connect)
					{
						HTdevProj.Common.ErrorMsg("指定した製品が存在していません！");
					}
					this.txt_MasterCode.Text = "";
					this.txt_MasterCode.Focus();
					return;
				}
				else
				{
					this.panel2.Enabled = false;
					this.pnl_Master.Location = new System.Drawing.Point(0, 84);
					this.pnl_Master.Visible = true;
					this.txt_MasterCode.Enabled = false;
					this.txt_MasterNum.Enabled = true;
					this.btn_MasterYes.Enabled = true;
					this.btn_MasterCon.Enabled = true;
					this.txt_MasterCode.Text = MasterItem.MasterCode.Trim();
					this.txt_MasterType.Text = MasterItem.MasterType.Trim();
					this.txt_MasterName.Text = MasterItem.MasterName.Trim();
					this.txt_MSepName.Text = MasterItem.MasterSepName.Trim();
					this.txt_MasterNum.Focus();
				}
			}
		}

		/// <summary>
		/// Cancels the product entry. The panel returns to quantity mode and focus goes back to the
		/// item box.
		/// </summary>
		private void btn_MasterNo_Click(object sender, EventArgs e)
		{
			HTdevProj.Common.ClearAllMsg(this.pnl_Master);
			this.lbl_MasterOrd.Visible = false;
			this.cmb_Master.Visible = false;
			this.label32.Visible = true;
			this.txt_MasterNum.Visible = true;
			this.btn_MasterCon.Enabled = true;
			this.pnl_Master.Visible = false;
			this.panel2.Enabled = true;
			this.comboBox3.Visible = false;
			this.txt_ItemNo.Visible = true;
			this.txt_ItemNo.Text = "";
			this.txt_ItemNo.Focus();
		}

		/// <summary>
		/// Lists the product's slips in cmb_Master in place of the quantity box; 継続 is then
		/// disabled so the list is loaded once.
		/// </summary>
		private void btn_MasterCon_Click(object sender, EventArgs e)
		{
			// The result of GetMasterHis is cast to cFrame so CheckItemNumber can load it into the
			// combo.
			Define.cFrame tempframe1 = (Define.cFrame)Class_Frm.dataLayer.GetMasterHis(this.txt_MasterCode.Text, "0", "1");
			if (tempframe1 != null)
			{
				if (!Class_Frm.dataLayer.CheckItemNumber(tempframe1, this.cmb_Master))
				{
					this.txt_MasterNum.Focus();
					return;
				}
				this.lbl_MasterOrd.Visible = true;
				this.cmb_Master.Visible = true;
				this.label32.Visible = false;
				this.txt_MasterNum.Visible = false;
				this.btn_MasterCon.Enabled = false;
				this.cmb_Master.SelectedIndex = 0;
				this.cmb_Master.Focus();
			}
			else
			{
				if (Define.Global.connect)
				{
					HTdevProj.Common.ErrorMsg("指定した製品に部品がありません！");
				}
				this.txt_MasterNum.Focus();
				return;
			}
		}

		/// <summary>
		/// Both the button and any other caller go through btn_Master_Prepare.
		/// </summary>
		private void btn_MasterYes_Click(object sender, EventArgs e)
		{
			this.btn_Master_Prepare();
		}
		/// <summary>
		/// Starts a product-based pick. A typed quantity, which must be a non-negative number,
		/// fetches the parts record through GetMasterHis; a chosen slip fetches it through
		/// GetBCRData with "0032". A found record switches mode with isMaster set and is shown as
		/// shipping in slip layout.
		/// </summary>
		private void btn_Master_Prepare()
		{
			string temp = this.txt_MasterNum.Text;
			if (this.txt_MasterNum.Visible==true)
			{
				if (HTdevProj.Common.GetStringLen(temp.Trim()) == 0 || (HTdevProj.Common.StringConvInt(temp) < 0) || (!HTdevProj.Common.CheckNumberString(temp.Trim())))
				{
					HTdevProj.Common.ErrorMsg("実績個数に正数を入力して下さい。");
					this.txt_MasterNum.Text = "";
					this.txt_MasterNum.Focus();
					return;
				}
			}
			// The visible box decides the source, since 継続 hides the quantity box when it shows
			// the slip list.
			if (this.txt_MasterNum.Visible)
			{
				cf = (Define.cStruct)Class_Frm.dataLayer.GetMasterHis(this.txt_MasterCode.Text, temp.Trim(), "0");
			}
			else
			{
				cf = Class_Frm.dataLayer.GetBCRData(Define.cConst.Pstock_outB, this.cmb_Master.SelectedItem.ToString(), "", isCheck);
			}
			if (cf == null)
			{
				this.canPrint = false;
				if (Define.Global.connect)
				{
					HTdevProj.Common.ErrorMsg("指定した製品に部品がありません！");
				}

				HTdevProj.Common.ClearAllMsg(this.pnl_Master);
				this.lbl_MasterOrd.Visible = false;
				this.cmb_Master.Visible = false;
				this.label32.Visible = true;
				this.txt_MasterNum.Visible = true;
				this.btn_MasterCon.Enabled = true;
				this.pnl_Master.Visible = false;
				this.panel2.Enabled = true;
				
				GetBarcodePre(2);
				this.txt_ItemNo.Focus();

			}
			else
			{
				// SetCaseNum is run for shipping with the record's warehouse; a negative result
				// resets the screen.
				if (Class_Frm.dataLayer.SetCaseNum(HTdevProj.Common.SubString(cf.self_no, 0, 2).Trim(), 2, txt_Case, txt_ConNum) < 0)
				{
					this.canPrint = false;
					GetBarcodePre(2);
					return;
				}
				else
				{
					// isMaster is set before DoUrgentPress so the mode switch keeps the screen
					// colours and caption.
					isMaster = true;
					DoUrgentPress(2);
					HTdevProj.Common.ClearAllMsg(this.pnl_Master);
					this.lbl_MasterOrd.Visible = false;
					this.cmb_Master.Visible = false;
					this.label32.Visible = true;
					this.txt_MasterNum.Visible = true;
					this.btn_MasterCon.Enabled = true;
					this.txt_OrderNo.Enabled = false;
					this.pnl_Master.Visible = false;
					this.panel2.Enabled = true;
					this.btn_End.Enabled = false;
					this.btn_Urgent.Enabled = false;
					this.btn_Confirm.Enabled = true;
					this.btn_Stop.Enabled = true;
					this.btn_Next.Enabled = false;
					InsertMessage(cf, false, 2);
			}
			}
		}

		/// <summary>
		/// Only F5 and F4 are handled here: F5 reprints, and F4 sends the pending label once and
		/// returns to the code box.
		/// </summary>
		private void txt_Check_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else if (e.KeyCode.ToString() == "F4")
			{
				if (this.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
				}
				this.canPrint = false;
				this.txt_Check.Focus();
				this.txt_Check.SelectAll();
			}
		}

		/// <summary>
		/// Same printing keys as the code box, returning focus to the lot box.
		/// </summary>
		private void txt_LotCheck_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode.ToString() == "F5")
			{
				Class_Frm.dataLayer.rePrint();
			}
			else if (e.KeyCode.ToString() == "F4")
			{
				if (this.canPrint)
				{
					Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
				}
				this.canPrint = false;
				this.txt_LotCheck.Focus();
				this.txt_LotCheck.SelectAll();
			}
		}
	}
}
