/*
 * Steps an operator through the lots of one item in turn. For each lot the operator enters an
 * actual weight, and the form sends that lot's record; after the last lot it sends one merged
 * total and hands control back to the main check form. SetDefaultNumber must run first, because it
 * sets cf and type, loads MixWareArray and shows the first lot. Each confirm click sends the
 * current lot, adds its weight to sumI and counts lbl_done down to pick the next lot. Cancel
 * re-enables the main form and calls GetStop.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Define;

using Controls = System.Windows.Forms.Control;
using Common = HTdevProj.Common;

namespace PDAVII
{
	public class Frm_CheckFree : Form
	{
		private System.Windows.Forms.Panel panel10;

		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Panel pnl_Free;
		private System.Windows.Forms.Button btn_FreeConfirm;
		protected System.Windows.Forms.Button btn_FreeCancel;
		protected System.Windows.Forms.Label lbl_seperate;
		protected System.Windows.Forms.Label lbl_done;
		protected System.Windows.Forms.Label lbl_all;
		private System.Windows.Forms.Label label1;

		// Working data
		private Tool.ObjArray MixWareArray;
		/// <summary>
		/// Zero-based index of the lot on screen, recomputed from the remaining count after each
		/// confirm.
		/// </summary>
		private int ShowNo = 0;
		/// <summary>
		/// Job type given by SetDefaultNumber; SendOrderData receives type - 1.
		/// </summary>
		private int type = 0;
		private Define.cStruct cf;

		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.Label txt_preNum;
		protected System.Windows.Forms.TextBox txt_period;
		protected System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox txt_ConNum;
		private System.Windows.Forms.TextBox txt_Ware;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox txt_Shelf;
		private System.Windows.Forms.TextBox txt_Lot;
		private System.Windows.Forms.Label lbl_InLotNo;
		/// <summary>
		/// Running total of confirmed weights in display units, reset by SetDefaultNumber and
		/// scaled to an integer after the last lot.
		/// </summary>
		private double sumI;

		public Frm_CheckFree()
		{
			InitializeComponent();
			MixWareArray = new Tool.ObjArray();

			ShowNo = 0;
			type = 0;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.panel10 = new System.Windows.Forms.Panel();
			this.lbl_seperate = new System.Windows.Forms.Label();
			this.lbl_done = new System.Windows.Forms.Label();
			this.lbl_all = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.pnl_Free = new System.Windows.Forms.Panel();
			this.txt_period = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txt_preNum = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.txt_ConNum = new System.Windows.Forms.TextBox();
			this.txt_Ware = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.txt_Shelf = new System.Windows.Forms.TextBox();
			this.txt_Lot = new System.Windows.Forms.TextBox();
			this.lbl_InLotNo = new System.Windows.Forms.Label();
			this.btn_FreeConfirm = new System.Windows.Forms.Button();
			this.btn_FreeCancel = new System.Windows.Forms.Button();

			this.panel10.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel10.Controls.Add(this.lbl_seperate);
			this.panel10.Controls.Add(this.lbl_done);
			this.panel10.Controls.Add(this.lbl_all);
			this.panel10.Controls.Add(this.label41);
			this.panel10.Size = new System.Drawing.Size(240, 24);

			this.lbl_seperate.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_seperate.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_seperate.Location = new System.Drawing.Point(37, 4);
			this.lbl_seperate.Size = new System.Drawing.Size(9, 16);
			this.lbl_seperate.Text = "/";

			this.lbl_done.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_done.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_done.Location = new System.Drawing.Point(5, 4);
			this.lbl_done.Size = new System.Drawing.Size(32, 16);
			this.lbl_done.Text = "333";
			this.lbl_done.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			this.lbl_all.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_all.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_all.Location = new System.Drawing.Point(45, 4);
			this.lbl_all.Size = new System.Drawing.Size(32, 16);
			this.lbl_all.Text = "333";

			this.label41.ForeColor = System.Drawing.SystemColors.Window;
			this.label41.Location = new System.Drawing.Point(240, 4);
			this.label41.Size = new System.Drawing.Size(160, 16);
			
			this.pnl_Free.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.pnl_Free.Controls.Add(this.txt_period);
			this.pnl_Free.Controls.Add(this.label11);
			this.pnl_Free.Controls.Add(this.txt_preNum);
			this.pnl_Free.Controls.Add(this.label7);
			this.pnl_Free.Controls.Add(this.label6);
			this.pnl_Free.Controls.Add(this.label1);
			this.pnl_Free.Controls.Add(this.label35);
			this.pnl_Free.Controls.Add(this.txt_ConNum);
			this.pnl_Free.Controls.Add(this.txt_Ware);
			this.pnl_Free.Controls.Add(this.label20);
			this.pnl_Free.Controls.Add(this.txt_Shelf);
			this.pnl_Free.Controls.Add(this.txt_Lot);
			this.pnl_Free.Controls.Add(this.lbl_InLotNo);
			this.pnl_Free.Location = new System.Drawing.Point(0, 24);
			this.pnl_Free.Size = new System.Drawing.Size(240, 296);
			
			this.txt_period.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_period.Location = new System.Drawing.Point(72, 53);
			this.txt_period.MaxLength = 16;
			this.txt_period.ReadOnly = true;
			this.txt_period.Size = new System.Drawing.Size(96, 22);
			this.txt_period.Text = "2888/88/88";
			
			this.label11.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label11.Location = new System.Drawing.Point(6, 56);
			this.label11.Size = new System.Drawing.Size(60, 16);
			this.label11.Text = "消費期限";
			
			this.txt_preNum.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_preNum.Location = new System.Drawing.Point(72, 78);
			this.txt_preNum.Size = new System.Drawing.Size(64, 16);
			this.txt_preNum.Text = "label11";
			
			this.label7.Location = new System.Drawing.Point(8, 104);
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.Text = "実績数";
			
			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label6.Location = new System.Drawing.Point(6, 80);
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.Text = "出庫数";
			
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(136, 80);
			this.label1.Size = new System.Drawing.Size(20, 16);
			this.label1.Text = "g";
			
			this.label35.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label35.Location = new System.Drawing.Point(136, 105);
			this.label35.Size = new System.Drawing.Size(20, 16);
			this.label35.Text = "g";
			
			this.txt_ConNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.txt_ConNum.Location = new System.Drawing.Point(72, 98);
			this.txt_ConNum.MaxLength = 6;
			this.txt_ConNum.Size = new System.Drawing.Size(60, 23);
			this.txt_ConNum.Text = "";
			this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
			
			this.txt_Ware.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Ware.Location = new System.Drawing.Point(72, 28);
			this.txt_Ware.ReadOnly = true;
			this.txt_Ware.Size = new System.Drawing.Size(24, 22);
			this.txt_Ware.Text = "";
			
			this.label20.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label20.Location = new System.Drawing.Point(6, 32);
			this.label20.Size = new System.Drawing.Size(34, 16);
			this.label20.Text = "棚番";
			
			this.txt_Shelf.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Shelf.Location = new System.Drawing.Point(98, 28);
			this.txt_Shelf.MaxLength = 10;
			this.txt_Shelf.ReadOnly = true;
			this.txt_Shelf.Size = new System.Drawing.Size(95, 22);
			this.txt_Shelf.Text = "";
			
			this.txt_Lot.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_Lot.Location = new System.Drawing.Point(72, 4);
			this.txt_Lot.MaxLength = 16;
			this.txt_Lot.ReadOnly = true;
			this.txt_Lot.Size = new System.Drawing.Size(96, 22);
			this.txt_Lot.Text = "";
			
			this.lbl_InLotNo.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_InLotNo.Location = new System.Drawing.Point(6, 8);
			this.lbl_InLotNo.Size = new System.Drawing.Size(56, 16);
			this.lbl_InLotNo.Text = "ロットNo";
			
			this.btn_FreeConfirm.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_FreeConfirm.Location = new System.Drawing.Point(49, 148);
			this.btn_FreeConfirm.Size = new System.Drawing.Size(40, 40);
			this.btn_FreeConfirm.Text = "確認";
			this.btn_FreeConfirm.Click += new System.EventHandler(this.btn_FreeConfirm_Click);
			
			this.btn_FreeCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_FreeCancel.Location = new System.Drawing.Point(152, 148);
			this.btn_FreeCancel.Size = new System.Drawing.Size(40, 40);
			this.btn_FreeCancel.Text = "中断";
			this.btn_FreeCancel.Click += new System.EventHandler(this.btn_FreeCancel_Click);
			
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ClientSize = new System.Drawing.Size(240, 190);
			this.ControlBox = false;
			this.Controls.Add(this.btn_FreeConfirm);
			this.Controls.Add(this.btn_FreeCancel);
			this.Controls.Add(this.pnl_Free);
			this.Controls.Add(this.panel10);
			this.Location = new System.Drawing.Point(0, 124);
			this.MaximizeBox = false;
			this.Text = "IT-MATEXII";
		}

		#region "frmCheck Class Method

		// Change Job's Name
		public void ChangeName()
		{
			Class_Frm.dataLayer.ChangeName(lbl_InLotNo, 8);
		}

		// Set default value to show
		internal void SetDefaultNumber(int type, cStruct cf)
		{
			// Keeps cf and type for the confirm click, and resets sumI so a new run never carries
			// an earlier total.
			this.cf = cf;
			this.type = type;
			Common.ClearAllMsg(pnl_Free);
			txt_preNum.Text = "";
			sumI = 0;

			// Get lot list of sender from DB
			if (Class_Frm.dataLayer.SetCheckLot(cConst.PCheckLotDetail, MixWareArray, cf) > 0)
			{
				cSaveMixData Data0 = new cSaveMixData();

				// Display first item
				ShowNo = 0;
				Data0 = ((cSaveMixData)MixWareArray.getItem(ShowNo));
				txt_Lot.Text = Data0.lotNo;
				txt_Ware.Text = Data0.houseNo;
				txt_Shelf.Text = Data0.wareNo;
				txt_period.Text = Data0.period;
				// itemNum holds an integer with implied decimals; with point 3, an itemNum of 1500
				// shows as 1.500.
				double iNum = Common.StringConvDbl(Data0.itemNum.ToString())
					/ Math.Pow(10, Class_Frm.dataLayer.systemParam[2].point);
				txt_preNum.Text = iNum.ToString("F" + Class_Frm.dataLayer.systemParam[2].point.ToString());
				txt_ConNum.Text = iNum.ToString("F" + Class_Frm.dataLayer.systemParam[2].point.ToString());
				btn_FreeConfirm.Enabled = true;

				// Display progress bar
				lbl_done.Text = MixWareArray.Length.ToString();
				// lbl_done starts equal to the lot count and counts down as lots are confirmed, so
				// it holds the lots still to confirm.
				lbl_all.Text = MixWareArray.Length.ToString();
			}
			else
			{
				lbl_done.Text = "0";
				lbl_all.Text = "0";
				// With no lots, confirm is disabled and cancel is the only way back.
				btn_FreeConfirm.Enabled = false;
			}

			// Turn to first number input textbox of Soute number
			txt_ConNum.Focus();
			txt_ConNum.SelectAll();
		}

		// Check Number textbox's KeyDown Event Handle function
		private void txt_ConNum_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Debug func
			if (e.KeyCode.ToString() == "LShiftKey")
			{
				Class_Frm.dataLayer.ReadInWrongPlace(txt_ConNum);
				return;
			}

			if (e.KeyCode.ToString() == "F5")
			{
				// Re-print
				Class_Frm.dataLayer.rePrint();
				return;
			}
			
			if (e.KeyCode.ToString() == "F4")
			{
				// Print when can print
				if (Class_Frm.FCheck.canPrint)
				{
					// canPrint is cleared after any F4 press, whether or not anything was sent.
					Class_Frm.dataLayer.SendPrintFile(Class_Frm.FCheck.printContent, false, false);
				}
				
				// Can't print when is printed
				Class_Frm.FCheck.canPrint = false;
			}
		}

		private void btn_FreeCancel_Click(System.Object sender, System.EventArgs e)
		{
			// Display main form
			Class_Frm.FCheck.Show();
			Class_Frm.FCheck.panel1.Enabled = true;
			Class_Frm.FCheck.panel2.Enabled = true;
			Class_Frm.FCheck.panel3.Enabled = true;
			this.Hide();

			// Stop
			Class_Frm.FCheck.GetStop("4");
		}

		// Check Confirm button's click event handle function for click
		private void btn_FreeConfirm_Click(System.Object sender, System.EventArgs e)
		{
			// Check number input
			string sNum = txt_ConNum.Text;
			// Rejects negative or non-numeric input and keeps focus on the box for another try.
			if (Common.StringConvDbl(sNum) < 0 || !Common.CheckNumberString(sNum.Trim()))
			{
				Common.ErrorMsg("実績個数に正数を入力して下さい。");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}

			// The scaled value must fit six digits; with point 3, an entry of 1000.001 scales to
			// 1000001 and is refused.
			if (Convert.ToInt32(Common.StringConvDbl(sNum) *
				Math.Pow(10, Class_Frm.dataLayer.systemParam[0].point)) > 999999)
			{
				Common.ErrorMsg("実績個数に1000Kg以下の正数を入力して下さい。");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}

			cf.self_no = txt_Ware.Text + txt_Shelf.Text.Trim();
			cf.emp_div = Common.FormatString("", 6);
			int iNum = Convert.ToInt32(Common.StringConvDbl(txt_ConNum.Text) *
				Math.Pow(10, Class_Frm.dataLayer.systemParam[2].point));
			// With point 3, an entry of 1.5 becomes 1500 and then "001500".
			cf.space1 = iNum.ToString("D6");
			cf.period = txt_period.Text;

			// The history number comes from the main form's case number when the input box is
			// enabled, and is zeros otherwise.
			if (txt_ConNum.Enabled == true)
			{
				int iCount = Common.StringConvInt(Class_Frm.FCheck.caseNo);
				cf.his_num = iCount.ToString("D8") + Common.FormatString("", 8);
			}
			else
			{
				cf.his_num = "00000000" + Common.FormatString("", 8);
			}
			cf.div_no = Common.FormatString(Global.workerID, 32);

			// For every lot
			int iLot = ShowNo + 1;
			// Padded lot number, then the one-based lot position in eight digits (ShowNo 0 gives
			// "00000001"), then "1".
			cf.space2 = Common.FormatString(txt_Lot.Text, 16) + iLot.ToString("D8") + "1";
			int iRet = Class_Frm.dataLayer.SendOrderData(cf, type - 1, false);
			// On a negative result it leaves quietly. On a positive one it shows an error, and
			// since lot_num is not yet decremented, the same lot stays up for retry.
			if (iRet < 0)
			{
				return;
			}
			else if (iRet > 0)
			{
				Common.ErrorMsg("検品失敗！");
				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
				return;
			}

			// Add up all number
			sumI += Common.StringConvDbl(txt_ConNum.Text);

			// Every lot confirm
			int lot_num = Common.StringConvInt(lbl_done.Text);
			lot_num--;

			// For last lot
			if (lot_num == 0)
			{
				// *** Lot Merge
				sumI *= Math.Pow(10, Class_Frm.dataLayer.systemParam[2].point);
				// Two lots of 1.5 and 2.25 with point 3 give 3750, sent as "003750"; space2 then
				// carries the lot count in two digits.
				cf.space1 = Convert.ToInt32(sumI).ToString("D6");
				cf.space2 = MixWareArray.Length.ToString("D2");

				// If sending the total fails, the form stays on screen without returning to the
				// main form.
				if (Class_Frm.dataLayer.SendHisData(cf, cConst.Pcheck_data) < 0)
				{
					return;
				}

				// Main form enable
				Class_Frm.FCheck.Show();
				Class_Frm.FCheck.panel1.Enabled = true;
				Class_Frm.FCheck.panel2.Enabled = true;
				Class_Frm.FCheck.panel3.Enabled = true;
				this.Hide();
				// isWorking is cleared before GetNext moves the main form on to the next ship
				// check.
				Class_Frm.FCheck.isWorking = false;
				Class_Frm.FCheck.GetNext(null, (int)processIndex.shipCheck);
			}
			else
			{
				// Move to next
				ShowNo = MixWareArray.Length - lot_num;
				cSaveMixData Data0 = new cSaveMixData();

				// Display next item
				Data0 = ((cSaveMixData)MixWareArray.getItem(ShowNo));
				txt_Lot.Text = Data0.lotNo;
				txt_Ware.Text = Data0.houseNo;
				txt_Shelf.Text = Data0.wareNo;
				txt_period.Text = Data0.period;
				double iNum2 = Common.StringConvDbl(Data0.itemNum.ToString())
					/ Math.Pow(10, Class_Frm.dataLayer.systemParam[2].point);

				// Change progress bar
				txt_preNum.Text = iNum2.ToString();
				txt_ConNum.Text = iNum2.ToString();
				lbl_done.Text = lot_num.ToString();

				txt_ConNum.Focus();
				txt_ConNum.SelectAll();
			}
		}
		#endregion
	}
}
