/*
 * システム設定: shows the terminal number, server IP, port and time-out held in Define.Global.
 * 確認 stores the edited values back into Define.Global (Class_Frm.SaveSetting writes them to
 * APP.XML at exit) and returns to Class_Frm.FSet; 終了 returns without storing. 確認 refuses a
 * terminal number that is not two digits and a port or time-out that is not a positive whole number.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Define;

namespace PDAVII
{
	/// <summary>
	/// システム設定画面
	/// </summary>
	public class Frm_Sys : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblMacNo;
		private System.Windows.Forms.Label lblIP;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblTimeOut;
		private System.Windows.Forms.TextBox txtMacNo;
		private System.Windows.Forms.TextBox txtIP;
		private System.Windows.Forms.TextBox txtPort;
		private System.Windows.Forms.TextBox txtTimeOut;
		private System.Windows.Forms.Button btnMenu;
		private System.Windows.Forms.Button btnOK;

		public Frm_Sys()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.lblMacNo = new System.Windows.Forms.Label();
			this.lblIP = new System.Windows.Forms.Label();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblTimeOut = new System.Windows.Forms.Label();
			this.txtMacNo = new System.Windows.Forms.TextBox();
			this.txtIP = new System.Windows.Forms.TextBox();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.txtTimeOut = new System.Windows.Forms.TextBox();
			this.btnMenu = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Size = new System.Drawing.Size(240, 24);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.SystemColors.Window;
			this.label1.Location = new System.Drawing.Point(6, 6);
			this.label1.Size = new System.Drawing.Size(160, 17);
			this.label1.Text = "システム設定";
			// 
			// labels and boxes
			// 
			SetRow(this.lblMacNo, this.txtMacNo, "端末番号", 40, 2);
			SetRow(this.lblIP, this.txtIP, "サーバーIP", 88, 15);
			SetRow(this.lblPort, this.txtPort, "ポート", 136, 5);
			SetRow(this.lblTimeOut, this.txtTimeOut, "タイムアウト(秒)", 184, 3);
			// 
			// btnMenu
			// 
			this.btnMenu.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btnMenu.Location = new System.Drawing.Point(16, 256);
			this.btnMenu.Size = new System.Drawing.Size(64, 32);
			this.btnMenu.Text = "終了";
			this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btnOK.Location = new System.Drawing.Point(149, 256);
			this.btnOK.Size = new System.Drawing.Size(64, 32);
			this.btnOK.Text = "確認";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// Frm_Sys
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnMenu);
			this.Controls.Add(this.panel1);
			this.Text = "IT-MATEXII";
		}
		#endregion

		private void SetRow(Label label, TextBox box, string caption, int top, int maxLength)
		{
			label.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			label.Location = new System.Drawing.Point(16, top);
			label.Size = new System.Drawing.Size(200, 18);
			label.Text = caption;
			box.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			box.Location = new System.Drawing.Point(16, top + 20);
			box.Size = new System.Drawing.Size(200, 22);
			box.MaxLength = maxLength;
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		/// <summary>
		/// 現在の設定値を画面にセットする
		/// </summary>
		public void GetBase()
		{
			txtMacNo.Text = Global.smacNo;
			txtIP.Text = Global.serverIP;
			txtPort.Text = Global.serverPort;
			txtTimeOut.Text = Global.waitTime;
			txtMacNo.Focus();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Every frame carries the terminal number in two bytes; JwSocket converts the port and time-out to numbers.
			Func<TextBox, bool> positive = box => Regex.IsMatch(box.Text.Trim(), "^[0-9]+$") && HTdevProj.Common.StringConvInt(box.Text.Trim()) > 0;
			if (!Valid(txtMacNo, Regex.IsMatch(txtMacNo.Text, "^[0-9]{2}$"), "端末番号") || !Valid(txtPort, positive(txtPort), "ポート")
				|| !Valid(txtTimeOut, positive(txtTimeOut), "タイムアウト"))
				return;
			Global.smacNo = txtMacNo.Text;
			Global.serverIP = txtIP.Text.Trim();
			Global.serverPort = txtPort.Text.Trim();
			Global.waitTime = txtTimeOut.Text.Trim();
			btnMenu_Click(sender, e);
		}

		/// <summary>Refuses a value that is not ok with the screens' message and puts the focus on its box.</summary>
		private bool Valid(TextBox box, bool ok, string name)
		{
			if (!ok)
			{
				HTdevProj.Common.ErrorMsg("正しい" + name + "を入力してください！");
				box.Focus();
				box.SelectAll();
			}
			return ok;
		}

		private void btnMenu_Click(object sender, System.EventArgs e)
		{
			Class_Frm.FSet.Show();
			Class_Frm.FSys.Hide();
		}
	}
}
