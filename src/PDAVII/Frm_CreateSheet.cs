/*
 * A handheld screen for creating production orders, with its own control layout and event
 * handlers. LoadIn resets it so that only the product-code field is enabled. Pressing Enter on a
 * product code looks up a cCreateOrder and lets SetCaseNum decide which quantity fields are used,
 * and InsertMsg then shows the product data and unlocks lot and quantity entry. Confirm turns the
 * cases and pieces into one quantity, asks GetMasterHis for a slip number, writes the print file
 * and offers to pass that slip to FSyukko. F5 in any entry field calls rePrint. CreateInfo is the
 * state the handlers share, and Confirm relies on a successful lookup because the button is only
 * enabled by InsertMsg.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Define;
using HTdevProj;

namespace PDAVII
{
	/// <summary>
	///説明： 生産指示作成
	/// </summary>
	public class Frm_CreateSheet : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Button btn_End;
		protected System.Windows.Forms.Button btn_Stop;
		protected System.Windows.Forms.Button btn_Confirm;
		protected System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.TextBox txt_ItemName;
		protected System.Windows.Forms.Label lbl_ItemName;
		protected System.Windows.Forms.Panel panel3;
		public System.Windows.Forms.Label lbl_User;
		protected System.Windows.Forms.Label label13;
		protected System.Windows.Forms.Label label14;
		protected System.Windows.Forms.TextBox txt_sum;
		protected System.Windows.Forms.Label label9;
		protected System.Windows.Forms.TextBox txt_caseNo;
		protected System.Windows.Forms.Label label4;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.TextBox txt_Lot;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.TextBox txt_ConNum;
		protected System.Windows.Forms.TextBox txt_Case;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label label23;
		protected System.Windows.Forms.TextBox txt_ItemCode;
		protected System.Windows.Forms.Label label16;
		protected System.Windows.Forms.TextBox txt_BaseWare;
        /// <summary>
        /// The product from the most recent lookup. A failed lookup overwrites it with null, but
        /// Confirm stays disabled until a lookup succeeds.
        /// </summary>
        private cCreateOrder CreateInfo;
		public Frm_CreateSheet()
		{
			InitializeComponent();
		}

		
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		// 注意: 以下的方法声明是窗体设计器必需的
		// 可以使用窗体设计器修改它。
		// 不要使用代码编辑器修改它。
		private void InitializeComponent()
		{
			this.btn_End = new System.Windows.Forms.Button();
			this.btn_Stop = new System.Windows.Forms.Button();
			this.btn_Confirm = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.txt_ConNum = new System.Windows.Forms.TextBox();
			this.txt_Case = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_sum = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txt_caseNo = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txt_Lot = new System.Windows.Forms.TextBox();
			this.txt_BaseWare = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_ItemCode = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txt_ItemName = new System.Windows.Forms.TextBox();
			this.lbl_ItemName = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lbl_User = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();

			this.btn_End.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_End.Location = new System.Drawing.Point(184, 272);
			this.btn_End.Size = new System.Drawing.Size(40, 40);
			this.btn_End.Text = "終了";
			this.btn_End.Click += new System.EventHandler(this.btn_End_Click);

			this.btn_Stop.Enabled = false;
			this.btn_Stop.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Stop.Location = new System.Drawing.Point(96, 272);
			this.btn_Stop.Size = new System.Drawing.Size(40, 40);
			this.btn_Stop.Text = "中断";
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);

			this.btn_Confirm.Enabled = false;
			this.btn_Confirm.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Confirm.Location = new System.Drawing.Point(16, 272);
			this.btn_Confirm.Size = new System.Drawing.Size(40, 40);
			this.btn_Confirm.Text = "確認";
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);

			this.panel2.BackColor = System.Drawing.Color.Moccasin;
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.txt_ConNum);
			this.panel2.Controls.Add(this.txt_Case);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.label23);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txt_sum);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.txt_caseNo);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.txt_Lot);
			this.panel2.Controls.Add(this.txt_BaseWare);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txt_ItemCode);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.txt_ItemName);
			this.panel2.Controls.Add(this.lbl_ItemName);
			this.panel2.Location = new System.Drawing.Point(0, 25);
			this.panel2.Size = new System.Drawing.Size(240, 248);

			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(216, 215);
			this.label1.Size = new System.Drawing.Size(20, 16);
			this.label1.Text = "個";

			this.txt_ConNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_ConNum.Location = new System.Drawing.Point(151, 207);
			this.txt_ConNum.MaxLength = 6;
			this.txt_ConNum.Size = new System.Drawing.Size(60, 23);
			this.txt_ConNum.Text = "";
            this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);

			this.txt_Case.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_Case.Location = new System.Drawing.Point(53, 207);
			this.txt_Case.MaxLength = 6;
			this.txt_Case.Size = new System.Drawing.Size(60, 23);
			this.txt_Case.Text = "";
            this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);

			this.label7.Location = new System.Drawing.Point(4, 214);
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.Text = "予定数";

			this.label23.Location = new System.Drawing.Point(114, 215);
			this.label23.Size = new System.Drawing.Size(40, 16);
			this.label23.Text = "ケース";

			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(4, 148);
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.Text = "基準在庫";

			this.txt_sum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_sum.Location = new System.Drawing.Point(64, 108);
			this.txt_sum.ReadOnly = true;
			this.txt_sum.Size = new System.Drawing.Size(80, 22);
			this.txt_sum.Text = "";

			this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label9.Location = new System.Drawing.Point(4, 115);
			this.label9.Size = new System.Drawing.Size(45, 16);
			this.label9.Text = "在庫数";

            this.txt_caseNo.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_caseNo.Location = new System.Drawing.Point(64, 78);
			this.txt_caseNo.ReadOnly = true;
			this.txt_caseNo.Size = new System.Drawing.Size(80, 22);
			this.txt_caseNo.Text = "";

			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(4, 82);
			this.label4.Size = new System.Drawing.Size(36, 16);
			this.label4.Text = "入数";

			this.txt_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Lot.Location = new System.Drawing.Point(64, 174);
			this.txt_Lot.MaxLength = 16;
			this.txt_Lot.Size = new System.Drawing.Size(168, 22);
			this.txt_Lot.Text = "";
            this.txt_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Lot_KeyDown);

			this.txt_BaseWare.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_BaseWare.Location = new System.Drawing.Point(64, 141);
			this.txt_BaseWare.ReadOnly = true;
			this.txt_BaseWare.Size = new System.Drawing.Size(80, 22);
			this.txt_BaseWare.Text = "";

			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(4, 181);
			this.label2.Size = new System.Drawing.Size(52, 16);
			this.label2.Text = "ロットNo";

			this.txt_ItemCode.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemCode.Location = new System.Drawing.Point(64, 8);
			this.txt_ItemCode.MaxLength = 32;
			this.txt_ItemCode.Size = new System.Drawing.Size(168, 22);
			this.txt_ItemCode.Text = "";
            this.txt_ItemCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ItemCode_KeyDown);

			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label6.Location = new System.Drawing.Point(4, 16);
			this.label6.Size = new System.Drawing.Size(68, 16);
			this.label6.Text = "製品コード";

			this.txt_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemName.Location = new System.Drawing.Point(64, 42);
			this.txt_ItemName.MaxLength = 32;
			this.txt_ItemName.ReadOnly = true;
			this.txt_ItemName.Size = new System.Drawing.Size(168, 22);
			this.txt_ItemName.Text = "";

			this.lbl_ItemName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_ItemName.Location = new System.Drawing.Point(4, 49);
			this.lbl_ItemName.Size = new System.Drawing.Size(48, 16);
			this.lbl_ItemName.Text = "製品名";

			this.panel3.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel3.Controls.Add(this.lbl_User);
			this.panel3.Controls.Add(this.label13);
			this.panel3.Controls.Add(this.label14);
			this.panel3.Controls.Add(this.label16);
			this.panel3.Size = new System.Drawing.Size(240, 24);

			this.lbl_User.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_User.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_User.Location = new System.Drawing.Point(200, 6);
			this.lbl_User.Size = new System.Drawing.Size(40, 16);
			this.lbl_User.Text = "admi";

			this.label13.ForeColor = System.Drawing.SystemColors.Window;
			this.label13.Location = new System.Drawing.Point(416, 8);
			this.label13.Size = new System.Drawing.Size(160, 16);

			this.label14.ForeColor = System.Drawing.SystemColors.Window;
			this.label14.Location = new System.Drawing.Point(240, 4);
			this.label14.Size = new System.Drawing.Size(160, 16);

			this.label16.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label16.ForeColor = System.Drawing.SystemColors.Window;
			this.label16.Location = new System.Drawing.Point(6, 6);
			this.label16.Size = new System.Drawing.Size(114, 16);
			this.label16.Text = "生産指示作成";

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.Moccasin;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.btn_End);
			this.Controls.Add(this.btn_Stop);
			this.Controls.Add(this.btn_Confirm);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Text = "IT-MATEXII";
		}
		#endregion
		#region 初期数据加载
		/// <summary>
		/// Called by Stop and after the FSyukko hand-off is declined. It drops the entry state,
		/// clears panel2 and puts focus back on the product code.
		/// </summary>
		public void LoadIn()
		{
			//按键控制
			this.btn_Confirm.Enabled = false;	//确认按键
			this.btn_Stop.Enabled = false;		//中断按键
			this.btn_End.Enabled = true;		//终了按键
			HTdevProj.Common.ClearAllMsg(this.panel2);
            // Both quantity fields and their labels are shown again, because the product-code
            // handler may have hidden them for the previous product.
            this.txt_Case.Visible = true;
            this.label23.Visible = true;
            this.txt_ConNum.Visible = true;
            this.label1.Visible = true;
            this.txt_Lot.Enabled = false;
            this.txt_Case.Enabled = false;
            this.txt_ConNum.Enabled = false;
            this.txt_ItemCode.Enabled = true;

			this.txt_ItemCode.Focus();
		}

		#endregion
		#region 显示数据
		/// <summary>
		/// Switches the form from lookup mode to entry mode. The product code is locked so
		/// CreateInfo cannot change until Stop or Confirm resets the form.
		/// </summary>
		private void InsertMsg()
		{
			this.btn_Confirm.Enabled = true;	//确认按键
			this.btn_Stop.Enabled = true;		//中断按键
			this.btn_End.Enabled = false;		//终了按键
            
            this.txt_ItemCode.Enabled = false;

            this.txt_ItemName.Text = CreateInfo.proName.Trim();
            this.txt_caseNo.Text = CreateInfo.inCase.ToString();
            this.txt_sum.Text = CreateInfo.inWare.ToString();
            this.txt_BaseWare.Text = CreateInfo.stdInWare.ToString();

            this.txt_Lot.Enabled = true;
            // The product-code handler made Visible match the Enabled state left by SetCaseNum, so
            // this copies that choice back after the fields were enabled.
            this.txt_Case.Enabled = this.txt_Case.Visible;
            this.txt_ConNum.Enabled = this.txt_ConNum.Visible;
            this.txt_Lot.Focus();

		}

		#endregion
		#region btn_End_Click 终了
		/// <summary>
		/// The form is hidden, not closed, so the same instance can be shown again later.
		/// </summary>
		private void btn_End_Click(object sender, System.EventArgs e)
		{
			Class_Frm.FMenu.Show();
			this.Hide();
		}

		#endregion
		#region txt_ItemCode_KeyDown 制品コード
		private void txt_ItemCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			// F5 reprints and returns before any Enter handling.
			if(e.KeyCode.ToString()=="F5")
			{
                Class_Frm.dataLayer.rePrint();
				return;
			}


            // Enter on a blank product code is ignored.
            if (e.KeyCode.ToString() == "Return" && this.txt_ItemCode.Text.Trim() != "")
            {
                CreateInfo = Class_Frm.dataLayer.GetMasterItem(this.txt_ItemCode.Text.Trim());
                    
                    
                if (CreateInfo == null)
                {
                    HTdevProj.Common.ErrorMsg("指定した製品コードがありません！");
                    this.txt_ItemCode.Focus();
                    this.txt_ItemCode.SelectAll();
                    return;
                }
                // A record with a blank proCode is treated the same as no record: an error, then
                // the code is selected again for rescanning.
                if (CreateInfo.proCode.Trim() == "")
                {
                    HTdevProj.Common.ErrorMsg("指定した製品コードがありません！");
                    this.txt_ItemCode.Focus();
                    this.txt_ItemCode.SelectAll();
                    return;
                }

                // Passes the first two characters of ware, trimmed, together with both quantity
                // fields. The Enabled state those fields have afterwards decides what is shown.
                Class_Frm.dataLayer.SetCaseNum(Common.SubString(CreateInfo.ware, 0, 2).Trim(), 2, txt_Case, txt_ConNum);

                // A disabled field is hidden along with its label, so the Visible checks in the
                // focus handlers skip it.
                if (this.txt_Case.Enabled == false)
                {
                    this.txt_Case.Visible = false;
                    this.label23.Visible = false;
                }
                else
                {
                    this.txt_Case.Visible = true;
                    this.label23.Visible = true;
                }
                if (this.txt_ConNum.Enabled == false)
                {
                    this.txt_ConNum.Visible = false;
                    this.label1.Visible = false;
                }
                else
                {
                    this.txt_ConNum.Visible = true;
                    this.label1.Visible = true;
                }
                
                
                InsertMsg();


            }
		}

		#endregion
		#region txt_Lot_KeyDown
		private void txt_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			if(e.KeyCode.ToString()=="F5")
			{
                Class_Frm.dataLayer.rePrint();
				return;
			}

            // Enter or Down moves to the case count if it is visible, otherwise to the piece
            // count.
            if (e.KeyCode.ToString() == "Return" || e.KeyCode.ToString()=="Down")
			{
                if (this.txt_Case.Visible == true)
                {
                    this.txt_Case.Focus();
                    this.txt_Case.SelectAll();
                }
                else
                {
                    this.txt_ConNum.Focus();
                    this.txt_ConNum.SelectAll();
                }

				return ;
			}
		}
		#endregion
		#region txt_Case_KeyDown
		private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString()=="F5")
			{
                Class_Frm.dataLayer.rePrint();
				return;
			}

            // Moves on to the piece count when it is enabled, otherwise goes back to the lot
            // field, so focus cycles through the fields.
            if (e.KeyCode.ToString() == "Return" || e.KeyCode.ToString() == "Right")
			{
                if (this.txt_ConNum.Enabled == true)
                {
                    this.txt_ConNum.Focus();
                    this.txt_ConNum.SelectAll();
                }
                else
                {
                    this.txt_Lot.Focus();
                    this.txt_Lot.SelectAll();
               
                }
				return;
			}

			if (e.KeyCode.ToString() == "Up")
			{

                this.txt_Lot.Focus();
                this.txt_Lot.SelectAll();
				return;
			}

		}
		#endregion
		#region txt_ConNum_KeyDown
		private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString()=="F5")
			{
                Class_Frm.dataLayer.rePrint();
				return;
			}

			// Enter and Up both lead back to the lot field, and Left goes to the case count.
			if (e.KeyCode.ToString() == "Return"  || e.KeyCode.ToString() == "Up")
			{

                this.txt_Lot.Focus();
                this.txt_Lot.SelectAll();
				return;
			}

			if (e.KeyCode.ToString() == "Left")
			{

                this.txt_Case.Focus();
                this.txt_Case.SelectAll();
				return;
			}
		}
		#endregion
		#region btn_Stop_Click
		/// <summary>
		/// Stops the order: the typed values are discarded and the form returns to product-code
		/// entry.
		/// </summary>
		private void btn_Stop_Click(object sender, System.EventArgs e)
		{
			LoadIn();
		}
		#endregion
        #region btn_Confirm_Click
		private void btn_Confirm_Click(object sender, System.EventArgs e)
		{


			
            int iCase = Common.StringConvInt(txt_Case.Text);
            int iCon = Common.StringConvInt(this.txt_ConNum.Text);
            // A zero count is allowed in either field, but not in both.
            if (iCase == 0 && iCon == 0)
			{
				HTdevProj.Common.ErrorMsg("製品予定数を入力してください！");
                this.txt_ConNum.Focus();
                this.txt_ConNum.SelectAll();
	return;
			}

            // For example, with inCase 12, 3 cases and 5 pieces give 3*12+5 = 41, sent below as
            // "00000041".
            int iOrder = (iCase * CreateInfo.inCase + iCon);


            string strResult = Class_Frm.dataLayer.GetMasterHis(CreateInfo.proCode, this.txt_Lot.Text.Trim(), iOrder.ToString("D8"));

            // An empty result means the order was not created. Nothing is stored or printed, and
            // focus returns to the lot.
            if (strResult == "")
            {
                HTdevProj.Common.ErrorMsg("生産指示作成エラー！");
                this.txt_Lot.Focus();
                this.txt_Lot.SelectAll();
                return;

            }
            // The lot and quantity are saved only after a slip number exists, so the print file
            // gets the values that were accepted.
            CreateInfo.lotNo = this.txt_Lot.Text.Trim();
            CreateInfo.hisNum = iOrder;

            Class_Frm.dataLayer.SendOrderPrintFile(strResult, CreateInfo);
			
			
            // On Yes, FSyukko is reset, marked urgent and given the slip number, then DoOrderNo
            // runs as if Return had been pressed. This form is hidden without a reset.
            if (HTdevProj.Common.ConfirmMsg("今伝票「" + strResult + "」の部品を出庫しますか？"))
			{
				Class_Frm.FSyukko.urgentConfirm=true;
				Class_Frm.FSyukko.LoadIn();
				Class_Frm.FSyukko.DoUrgentPress(2);
				Class_Frm.FSyukko.txt_OrderNo.Text = strResult;
				Class_Frm.FSyukko.DoOrderNo(cConst.Pstock_outB,2,"Return");
				Class_Frm.FSyukko.Show();
				this.Hide();
			}
			else
			{
                // On No, only the form is reset. The slip and print file already produced stay in
                // place.
                LoadIn();
			}
			


 		}


		#endregion
	}
}
