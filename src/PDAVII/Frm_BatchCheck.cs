/*
 * Runs a two-stage scan loop for checking a production slip. Pressing Return in the slip box
 * fetches process data through the data layer into ProcessInfo. If the slip is found and has an
 * order number, InsertMsg shows it and moves input to the material box. Each Return there sends
 * the slip and the material code, and only a zero result adds to doneLine; reaching sumLine sends
 * the screen back to slip entry through LoadIn. Stop also returns to slip entry, and End shows the
 * menu and hides this form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDAVII
{
	/// <summary>
	/// 工程検品。
	/// </summary>
	public class Frm_BatchCheck : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Panel panel3;
		public System.Windows.Forms.Label lbl_User;
		protected System.Windows.Forms.Label label13;
		protected System.Windows.Forms.Label label14;
		protected System.Windows.Forms.Button btn_End;
		protected System.Windows.Forms.Button btn_Stop;
		protected System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.TextBox txt_OrderNo;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.TextBox txt_ItemName;
		protected System.Windows.Forms.Label lbl_ItemName;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.TextBox txt_ItemNo;
		protected System.Windows.Forms.Label lbl_ItemNo;
		protected System.Windows.Forms.TextBox txt_FinNum;
		protected System.Windows.Forms.TextBox txt_SumNum;
		protected System.Windows.Forms.TextBox txt_ProCode;
		protected System.Windows.Forms.Label label16;

		/// <summary>
		/// Assigned only by the slip lookup and null until then; the material handler and InsertMsg
		/// read it, so the material box must stay read-only until a lookup succeeds.
		/// </summary>
		private Define.cProcessInfo ProcessInfo;

		public Frm_BatchCheck()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
		/// コード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			//
			// Frm_BatchCheck.cs
			//
			panel3					= new System.Windows.Forms.Panel();
			lbl_User				= new System.Windows.Forms.Label();
			label13					= new System.Windows.Forms.Label();
			label14					= new System.Windows.Forms.Label();
			label16					= new System.Windows.Forms.Label();
			btn_End					= new System.Windows.Forms.Button();
			btn_Stop				= new System.Windows.Forms.Button();
			panel2					= new System.Windows.Forms.Panel();
			txt_ProCode				= new System.Windows.Forms.TextBox();
			txt_FinNum				= new System.Windows.Forms.TextBox();
			label2					= new System.Windows.Forms.Label();
			txt_SumNum				= new System.Windows.Forms.TextBox();
			txt_OrderNo				= new System.Windows.Forms.TextBox();
			label6					= new System.Windows.Forms.Label();
			txt_ItemName			= new System.Windows.Forms.TextBox();
			lbl_ItemName			= new System.Windows.Forms.Label();
			label1					= new System.Windows.Forms.Label();
			label7					= new System.Windows.Forms.Label();
			txt_ItemNo				= new System.Windows.Forms.TextBox();
			lbl_ItemNo				= new System.Windows.Forms.Label();
			
			//
			// panel3
			//
			this.panel3.BackColor	= System.Drawing.SystemColors.Desktop;
			this.panel3.Controls.AddRange
				(new System.Windows.Forms.Control[] {	this.lbl_User,
														this.label13,
														this.label14,
														this.label16});
			this.panel3.Size		= new System.Drawing.Size(240,24);
			//
			// lbl_User
			//
			this.lbl_User.Font				    = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.lbl_User.ForeColor				= System.Drawing.SystemColors.Window;
			this.lbl_User.Location				= new System.Drawing.Point(200,6);
			this.lbl_User.Size					= new System.Drawing.Size(40,16);
			this.lbl_User.Text					= "admi";
			//
			// label13
			//
			this.label13.ForeColor				= System.Drawing.SystemColors.Window;
			this.label13.Location				= new System.Drawing.Point(416,8);
			this.label13.Size					= new System.Drawing.Size(160,16);
			//
			// label14
			//
			this.label14.ForeColor				= System.Drawing.SystemColors.Window;
			this.label14.Location				= new System.Drawing.Point(240,4);
			this.label14.Size					= new System.Drawing.Size(160,16);
			//
			// label16
			//
			this.label16.Font					= new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label16.ForeColor				= System.Drawing.SystemColors.Window;
			this.label16.Location				= new System.Drawing.Point(6,6);
			this.label16.Size					= new System.Drawing.Size(74,17);
			this.label16.Text					= "投入検品";
			//
			// btn_End
			//
			this.btn_End.Font					= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_End.Location				= new System.Drawing.Point(144,274);
			this.btn_End.Size					= new System.Drawing.Size(40,40);
			this.btn_End.Text					= "終了";
			this.btn_End.Click					+= new System.EventHandler(btn_End_Click);
			//
			// btn_Stop
			//
			this.btn_Stop.Enabled				= false;
			this.btn_Stop.Font					= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btn_Stop.Location				= new System.Drawing.Point(56,274);
			this.btn_Stop.Size					= new System.Drawing.Size(40,40);
			this.btn_Stop.Text					= "中断";
			this.btn_Stop.Click					+= new System.EventHandler(btn_Stop_Click);
			//
			// panel2
			//
			this.panel2.BackColor				= System.Drawing.Color.PaleGreen;
			this.panel2.Controls.AddRange
				(new System.Windows.Forms.Control[] {	this.txt_ProCode,
														this.txt_FinNum,
														this.label2,
														this.txt_SumNum,
														this.txt_OrderNo,
														this.label6,
														this.txt_ItemName,
														this.lbl_ItemName,
														this.label1,
														this.label7,
														this.txt_ItemNo,							
														this.lbl_ItemNo });
			this.panel2.Location				= new System.Drawing.Point(0,25);
			this.panel2.Size					= new System.Drawing.Size(240,248);
			//
			// txt_ProCode
			//
			this.txt_ProCode.Font				= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.txt_ProCode.Location			= new System.Drawing.Point(64,202);
			this.txt_ProCode.MaxLength			= 64;
			this.txt_ProCode.ReadOnly			= true;
			this.txt_ProCode.Size				= new System.Drawing.Size(168,20);
			this.txt_ProCode.Text				= "23445";
			this.txt_ProCode.KeyDown			+= new System.Windows.Forms.KeyEventHandler(this.txt_ProCode_KeyDown);
			//
			// txt_FinNum
			//
			this.txt_FinNum.Font				= new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_FinNum.Location			= new System.Drawing.Point(64,162);
			this.txt_FinNum.ReadOnly			= true;
			this.txt_FinNum.Size				= new System.Drawing.Size(64,22);
			this.txt_FinNum.Text				= "";
			//
			// label2
			//
			this.label2.Font					= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label2.Location				= new System.Drawing.Point(4,168);
			this.label2.Size					= new System.Drawing.Size(52,16);
			this.label2.Text						= "完了数";
			//
			// txt_SumNum
			//
			this.txt_SumNum.Font				= new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_SumNum.Location			= new System.Drawing.Point(64,123);
			this.txt_SumNum.ReadOnly			= true;
			this.txt_SumNum.Size				= new System.Drawing.Size(64,22);
			this.txt_SumNum.Text				= "2008/08/09";
			//
			// txt_OrderNo
			//
			this.txt_OrderNo.Font				= new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_OrderNo.Location			= new System.Drawing.Point(80,10);
			this.txt_OrderNo.Size				= new System.Drawing.Size(152,22);
			this.txt_OrderNo.Text				= "";
			this.txt_OrderNo.KeyDown			+= new System.Windows.Forms.KeyEventHandler(this.txt_OrderNo_KeyDown);
			//
			// label6
			//
			this.label6.Font					= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label6.Location				= new System.Drawing.Point(4,16);
			this.label6.Size					= new System.Drawing.Size(68,16);
			this.label6.Text					= "伝票番号";
			//
			// txt_ItemName
			//
			this.txt_ItemName.Font				= new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemName.Location			= new System.Drawing.Point(64,87);
			this.txt_ItemName.MaxLength			= 20;
			this.txt_ItemName.ReadOnly			= true;
			this.txt_ItemName.Size				= new System.Drawing.Size(168,22);
			this.txt_ItemName.Text				= "";
			//
			// lbl_ItemName
			//
			this.lbl_ItemName.Font				= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_ItemName.Location			= new System.Drawing.Point(4,92);
			this.lbl_ItemName.Size				= new System.Drawing.Size(48,16);
			this.lbl_ItemName.Text				= "製品名";
			//
			// label1
			//
			this.label1.Font					= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.label1.Location				= new System.Drawing.Point(4,206);
			this.label1.Size					= new System.Drawing.Size(64,16);
			this.label1.Text					= "原料コード";
			//
			// label7
			//
			this.label7.Location				= new System.Drawing.Point(4,130);
			this.label7.Size					= new System.Drawing.Size(48,16);
			this.label7.Text					= "総行数";
			//
			// txt_ItemNo
			//
			this.txt_ItemNo.Font				= new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.txt_ItemNo.Location			= new System.Drawing.Point(80,50);
			this.txt_ItemNo.MaxLength			= 16;
			this.txt_ItemNo.ReadOnly			= true;
			this.txt_ItemNo.Size				= new System.Drawing.Size(152,22);
			this.txt_ItemNo.Text				= "23445";
			//
			// lbl_ItemNo
			//
			this.lbl_ItemNo.Font				= new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular);
			this.lbl_ItemNo.Location			= new System.Drawing.Point(4,54);
			this.lbl_ItemNo.Size				= new System.Drawing.Size(72,16);
			this.lbl_ItemNo.Text				= "製品コード";
			//
			// Frm_BatchCheck
			//
			this.FormBorderStyle	= System.Windows.Forms.FormBorderStyle.None;
			this.BackColor			= System.Drawing.Color.PaleGreen;
			this.ClientSize			= new System.Drawing.Size(240,320);
			this.ControlBox			= false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {	this.panel2,
																		this.btn_End,
																		this.btn_Stop,
																		this.panel3});
			this.Text				= "Frm_BatchCheck";
			
		}
		#endregion
		
		/// <summary>
		/// Slip-entry stage: End is usable only here, and Stop is disabled because no slip is
		/// loaded.
		/// </summary>
		public void LoadIn()
		{
			btn_Stop.Enabled	= false;
			btn_End.Enabled		= true;
			
			HTdevProj.Common.ClearAllMsg( panel2 );
			txt_ProCode.ReadOnly	= true;
			txt_OrderNo.ReadOnly	= false;
			txt_OrderNo.Focus();
		}

		/// <summary>
		/// Material-scan stage: End is disabled, so leaving the form while a slip is loaded
		/// requires Stop first.
		/// </summary>
		private void InsertMsg()
		{
			btn_Stop.Enabled	= true;
			btn_End.Enabled		= false;
			
			txt_OrderNo.ReadOnly = true;
			txt_ItemNo.Text		= ProcessInfo.itemCode.Trim();
			txt_ItemName.Text	= ProcessInfo.itemName.Trim();
			txt_SumNum.Text		= ProcessInfo.sumLine.ToString();
			txt_FinNum.Text		= ProcessInfo.doneLine.ToString();
			txt_ProCode.ReadOnly= false;
			txt_ProCode.Focus();
		}

		private void btn_Stop_Click(object sender, System.EventArgs e)
		{
			//中止ボタン
			LoadIn();
		}

		private void btn_End_Click(object sender, System.EventArgs e)
		{
			//終了ボタン
			Class_Frm.FMenu.Show();
			// Hides rather than closes, so this instance and its fields stay alive.
			this.Hide();
		}

		private void txt_ProCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//原料コード
			if( e.KeyCode.ToString() != Keys.Return.ToString() || txt_ProCode.Text.Trim() == "" )
				return;
			
			//ハンディ実績書き込み
			int result	= Class_Frm.dataLayer.SendProcessInfo( ProcessInfo.orderNo,		//伝票番号
																txt_ProCode.Text.Trim()	//原料コード
																);
			// Only result 0 counts; for 1, 2 or any other value doneLine is unchanged and the code
			// stays selected for rescanning.
			switch( result )
			{
				case 0: //成功
					ProcessInfo.doneLine ++;
					txt_FinNum.Text	= ProcessInfo.doneLine.ToString();
					break;
				case 1:
					HTdevProj.Common.ErrorMsg( "前のバッチに検品していない原料があります！" );
					txt_ProCode.Focus();
					txt_ProCode.SelectAll();
					return;
				case 2:
					HTdevProj.Common.ErrorMsg( "原料コードが間違っています！" );
					txt_ProCode.Focus();
					txt_ProCode.SelectAll();
					return;
				default :
					HTdevProj.Common.ErrorMsg( "検品結果異常!" );
					txt_ProCode.Focus();
					txt_ProCode.SelectAll();
					return;
			}

			//判断
			if( ProcessInfo.doneLine >= ProcessInfo.sumLine )
			{
				// With sumLine 3, the third success makes doneLine 3, so the message shows and
				// LoadIn resets to slip entry; a sumLine of 0 finishes on the first success.
				HTdevProj.Common.AlarmMsg( "指定した伝票番号の作業が完了しました。" );
				LoadIn();
				return;
			}

			//原料コード
			txt_ProCode.Text= "";
			txt_ProCode.Focus();
		}

		private void txt_OrderNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//製番
			if( e.KeyCode.ToString() != Keys.Return.ToString() || txt_OrderNo.Text.Trim() == "" )
				return;
			//スペックデータをとる
			ProcessInfo	= Class_Frm.dataLayer.GetProcessInfo( txt_OrderNo.Text.Trim() );
			// A null lookup clears the slip box and shows no message from this handler.
			if( ProcessInfo == null )
			{
				txt_OrderNo.Text= "";
				txt_OrderNo.Focus();
				return;
			}
			//指示済みかどうか
			if( ProcessInfo.orderNo.Trim() == "" )
			{
				// ProcessInfo keeps the returned object here, but the material box stays
				// read-only, so no code can be sent for it.
				HTdevProj.Common.ErrorMsg( "指定した伝票に指示データがありません！" );
				txt_OrderNo.Focus();
				txt_OrderNo.SelectAll();
				return;
			}
			//表示
			InsertMsg();
		}
	}
}
