/*
 * Sends test labels: each of four buttons calls TestPrintFile with a fixed number from 1 to 4, and
 * the end button returns to Class_Frm.FSet. Both forms are shared instances held in Class_Frm that
 * are shown or hidden, never created here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace PDAVII
{
	/// <summary>
	/// Frm_TestPrint の概要の説明です。
	/// </summary>
	public class Frm_TestPrint : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.Button btn_NY;
        private System.Windows.Forms.Button btn_EN;
        private System.Windows.Forms.Button btn_SH;
		private System.Windows.Forms.Button btn_ES;
		private System.Windows.Forms.Label label1;

		public Frm_TestPrint()
		{
			//
			// Windows フォーム デザイナ サポートに必要です
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnMenu = new System.Windows.Forms.Button();
            this.btn_NY = new System.Windows.Forms.Button();
            this.btn_EN = new System.Windows.Forms.Button();
            this.btn_SH = new System.Windows.Forms.Button();
            this.btn_ES = new System.Windows.Forms.Button();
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
            this.label1.Text = "テスト印字";
            // 
            // btnMenu
            // 
            this.btnMenu.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnMenu.Location = new System.Drawing.Point(16, 256);
            this.btnMenu.Size = new System.Drawing.Size(64, 32);
            this.btnMenu.Text = "終了";
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // btn_NY
            // 
            this.btn_NY.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_NY.Location = new System.Drawing.Point(16, 40);
            this.btn_NY.Size = new System.Drawing.Size(200, 32);
            this.btn_NY.Text = "予約入庫テスト";
            this.btn_NY.Click += new System.EventHandler(this.btn_NY_Click);
            // 
            // btn_EN
            // 
            this.btn_EN.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_EN.Location = new System.Drawing.Point(16, 88);
            this.btn_EN.Size = new System.Drawing.Size(200, 32);
            this.btn_EN.Text = "緊急入庫テスト";
            this.btn_EN.Click += new System.EventHandler(this.btn_EN_Click);
            // 
            // btn_SH
            // 
            this.btn_SH.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_SH.Location = new System.Drawing.Point(16, 136);
            this.btn_SH.Size = new System.Drawing.Size(200, 32);
            this.btn_SH.Text = "予約出庫テスト";
            this.btn_SH.Click += new System.EventHandler(this.btn_SH_Click);
            // 
            // btn_ES
            // 
            this.btn_ES.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_ES.Location = new System.Drawing.Point(16, 184);
            this.btn_ES.Size = new System.Drawing.Size(200, 32);
            this.btn_ES.Text = "緊急出庫テスト";
            this.btn_ES.Click += new System.EventHandler(this.btn_ES_Click);
            // 
            // Frm_TestPrint
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btn_ES);
            this.Controls.Add(this.btn_SH);
            this.Controls.Add(this.btn_EN);
            this.Controls.Add(this.btn_NY);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.panel1);
            this.Text = "IT-MATEXII";
        }
		#endregion

		private void btnMenu_Click(object sender, System.EventArgs e)
		{
            // Shows FSet before hiding this form; the form is only hidden, so it can be shown
            // again.
            Class_Frm.FSet.Show();
			Class_Frm.FtestPrint.Hide();
		}

        private void btn_NY_Click(object sender, System.EventArgs e)
        {
            // The numbers follow the buttons from top to bottom: 1 for btn_NY, then 2, 3 and 4 for
            // btn_EN, btn_SH and btn_ES.
            Class_Frm.dataLayer.TestPrintFile(1);
        }

        private void btn_EN_Click(object sender, System.EventArgs e)
        {
            Class_Frm.dataLayer.TestPrintFile(2);
        }

        private void btn_SH_Click(object sender, System.EventArgs e)
        {
            Class_Frm.dataLayer.TestPrintFile(3);
        }

        private void btn_ES_Click(object sender, System.EventArgs e)
        {
            Class_Frm.dataLayer.TestPrintFile(4);
        }
    }
}
