/*
 * Settings menu that switches to the system setup, test print or feature option screens, or back
 * to login. Each button shows the target form held in Class_Frm and hides the shared FSet
 * instance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using HTdevProj;

namespace PDAVII {
	/// <summary>
	/// frmSet の概要の説明です。
	/// </summary>
	public class Frm_Set : System.Windows.Forms.Form {
		private System.Windows.Forms.Button btnMenu;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnShiyo;
		private System.Windows.Forms.Button btnSys;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnTestPrint;

		public Frm_Set() {
			//
			// Windows フォーム設計での設計サポートを初期化します。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            this.btnShiyo = new System.Windows.Forms.Button();
            this.btnSys = new System.Windows.Forms.Button();
            this.btnMenu = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnTestPrint = new System.Windows.Forms.Button();
            this.btnShiyo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btnShiyo.Location = new System.Drawing.Point(16, 152);
            this.btnShiyo.Size = new System.Drawing.Size(200, 32);
            this.btnShiyo.Text = "機能設定";
            this.btnShiyo.Click += new System.EventHandler(this.btnShiyo_Click);
            this.btnSys.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btnSys.Location = new System.Drawing.Point(16, 40);
            this.btnSys.Size = new System.Drawing.Size(200, 32);
            this.btnSys.Text = "システム設定";
            this.btnSys.Click += new System.EventHandler(this.btnSys_Click);
            this.btnMenu.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnMenu.Location = new System.Drawing.Point(16, 256);
            this.btnMenu.Size = new System.Drawing.Size(64, 32);
            this.btnMenu.Text = "終了";
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            this.btnPrint.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnPrint.Location = new System.Drawing.Point(149, 256);
            this.btnPrint.Size = new System.Drawing.Size(64, 32);
            this.btnPrint.Text = "印刷";
            this.btnPrint.Visible = false;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.Window;
            this.label1.Location = new System.Drawing.Point(6, 6);
            this.label1.Size = new System.Drawing.Size(160, 17);
            this.label1.Text = "スペック設定";
            this.panel1.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Size = new System.Drawing.Size(240, 24);
            this.btnTestPrint.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btnTestPrint.Location = new System.Drawing.Point(16, 96);
            this.btnTestPrint.Size = new System.Drawing.Size(200, 32);
            this.btnTestPrint.Text = "テスト印字";
            this.btnTestPrint.Click += new System.EventHandler(this.btnTestPrint_Click);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnTestPrint);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.btnSys);
            this.Controls.Add(this.btnShiyo);
            this.MinimizeBox = false;
            this.Text = "IT-MATEXII";
        }
		#endregion

		private void btnSys_Click(object sender, System.EventArgs e) {

			Class_Frm.FSys.Show();
			Class_Frm.FSet.Hide();
			Class_Frm.FSys.GetBase();
			
		}

		private void btnMenu_Click(object sender, System.EventArgs e) {
			// Returning to login also calls SetDef, the same call the startup screen makes after
			// it shows login.
			Class_Frm.FLogin.Show();
			Class_Frm.FSet.Hide();
			Class_Frm.FLogin.SetDef();
		}

		private void btnTestPrint_Click(object sender, System.EventArgs e)
		{
		
			Class_Frm.FtestPrint.Show();
			Class_Frm.FSet.Hide();
		} 

		private void btnShiyo_Click(object sender, System.EventArgs e) {

			// InitForm runs before Show every time the option screen is opened from here.
			Class_Frm.FSelectFun.InitForm();
			Class_Frm.FSelectFun.Show();
			Class_Frm.FSet.Hide();

		} 



	}
}
