/*
 * Splash screen that builds the data layer and every application form once, moving a progress bar
 * as it goes, then leaves login showing. The constructor arms a 1 ms timer, so the load runs on
 * the first tick from the message loop rather than inside the constructor. The tick switches the
 * timer off first, so the load happens only once. InitFrame fills the shared Class_Frm fields that
 * the screens use to reach each other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using HTdevProj;

namespace PDAVII
{
	/// <summary>
	/// frmStart の概要の説明です。
	/// </summary>
	public class Frm_Start : System.Windows.Forms.Form {

		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer1;

		public Frm_Start() {

			//
			// Windows フォーム設計での設計サポートを初期化します。
			//
			InitializeComponent();
			progressBar1.Value = 0;
			timer1.Enabled = true;
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}


		#region Windows フォーム デザイナで生成されたコード 

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>

		private void InitializeComponent() {
            this.timer1 = new System.Windows.Forms.Timer();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1.Interval = 1;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.progressBar1.BackColor = System.Drawing.Color.LightGray;
            this.progressBar1.Location = new System.Drawing.Point(24, 26);
            this.progressBar1.Maximum = 130;
            this.progressBar1.Size = new System.Drawing.Size(140, 14);
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(24, 8);
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.Text = "【IT-MATEXII】起動中...";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(184, 48);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Location = new System.Drawing.Point(28, 135);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "IT-MATEXII";

        }
		#endregion

		private void timer1_Tick( Object Sender, System.EventArgs e ) {
			
			timer1.Enabled = false;
			LoadDefaultData( );
			Hide();
		}

		//初期データ取得
		private void LoadDefaultData( ) {

			InitFrame();
			Class_Frm.FMenu.Hide();
			Class_Frm.FLogin.Show();
			Class_Frm.FLogin.SetDef();
			
		}

		public void SetProgressValue( int iValue ) {
			// Clamps at Maximum 130. The thirteen steps of 10 in InitFrame reach it exactly: at
			// 120, adding 10 is not below 130, so Value is set to 130.
			if( progressBar1.Value + iValue < progressBar1.Maximum ) {
				progressBar1.Value += iValue;
			}else{
				progressBar1.Value = progressBar1.Maximum;
			}
		}
					
		//フレームの初期化
		private void InitFrame() {

			SetProgressValue(10);
			Class_Frm.dataLayer = new DataLinkLayer();
			// The list fetch runs only when Define.Global.connect is set; without it the forms are
			// still built.
			if( Define.Global.connect ) {
				Class_Frm.dataLayer.GetListData(Define.cConst.PIDcheck_in,null );
			}
			SetProgressValue(10);
			Class_Frm.FLogin = new Frm_Login();
			SetProgressValue(10);
			Class_Frm.FMenu = new Frm_Menu();
			Class_Frm.FNyuuko = new Frm_Nyuuko();
			SetProgressValue(10);
			Class_Frm.FPengXia = new Frm_PengXia();
			Class_Frm.FSyukko = new Frm_Syukko();
			SetProgressValue(10);
			Class_Frm.FCheck = new Frm_Check();
			Class_Frm.FSet = new Frm_Set();
			SetProgressValue(10);
			Class_Frm.FSys = new Frm_Sys();
			Class_Frm.FtestPrint = new Frm_TestPrint();
			SetProgressValue(10);
			Class_Frm.FFreeLocal = new Frm_FreeLocal();
			Class_Frm.FConnect = new Frm_Connect();
			SetProgressValue(10);
			Class_Frm.FMixWare = new Frm_MixWare();
			SetProgressValue(10);
			Class_Frm.FCheckFree = new Frm_CheckFree();
			SetProgressValue(10);
			Class_Frm.FWareMove = new Frm_WareMove();
			Class_Frm.FSelectWare = new Frm_SelectWare();
			SetProgressValue(10);
			Class_Frm.FManage = new Frm_Manage();
			SetProgressValue(10);
			Class_Frm.FSelectFun = new Frm_SelectFun();
			SetProgressValue(10);
			Class_Frm.FBatchCheck = new Frm_BatchCheck();
			
			// When CheckVersion returns true, the three screens get DoUrgentPress with 1, 2 and 3
			// before they are hidden.
			if( Class_Frm.dataLayer.CheckVersion("ISS")) {
				Class_Frm.FNyuuko.DoUrgentPress( 1 );
				Class_Frm.FSyukko.DoUrgentPress( 2 );
				Class_Frm.FPengXia.DoUrgentPress( 3 );
			}

			Class_Frm.FNyuuko.Hide();
			Class_Frm.FPengXia.Hide();
			Class_Frm.FSet.Hide();
			Class_Frm.FSys.Hide();
			Class_Frm.FSyukko.Hide();
			Class_Frm.FCheck.Hide();
			Class_Frm.FtestPrint.Hide();
			Class_Frm.FFreeLocal.Hide();
			Class_Frm.FMixWare.Hide();

			// With no connection the splash hides itself and shows the error, yet LoadDefaultData
			// still goes on to show login.
			if( !Define.Global.connect ) {
				Hide();
				Common.ErrorMsg("通信エラー！");
			}

		}

 
	}
}
