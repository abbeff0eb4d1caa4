/*
 * Runs the login screen. The constructor fills the combo box through dataLayer.SetComboBox and
 * disables the box when nothing was added. Pressing Enter in the combo box moves focus to the ID
 * box. Pressing Enter in the ID box, or clicking the button, runs CheckLogin. A valid ID sets
 * Global.workerID and Global.workerName, loads lists through InitData, fills and shows the menu
 * form, hides this form and then applies user attributes. Three taps on the small picture ask
 * whether to close the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HTdevProj;
using Define;


using Class_Frm = PDAVII.Class_Frm;

namespace PDAVII
{
	/// <summary>
	/// ログイン画面
	/// </summary>
	public class Frm_Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox txtSaGyouMei;
		private System.Windows.Forms.Button btnNyuuRyoku;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		public bool fl;
		private System.Windows.Forms.PictureBox pictureBox2;
		public bool fl_Ok = false;

		/// <summary>
		/// Counts taps on pictureBox2. CheckLogin, SetDef and a declined exit prompt all set it
		/// back to 0.
		/// </summary>
		private int clickTime;
		public Frm_Login()
		{
			InitializeComponent();

            clickTime = 0;

			// SetComboBox returns a count. When it is 0 or less, the combo box is disabled, and
			// CheckLogin then rejects every ID except the special settings code.
			if (Class_Frm.dataLayer.SetComboBox(comboBox1, 0, 1) > 0)
			{
				comboBox1.SelectedIndex = 0;
			}
			else
			{
				comboBox1.Enabled = false;
			}
            
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Frm_Login));
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnNyuuRyoku = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.txtSaGyouMei = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Controls.Add(this.btnNyuuRyoku);
            this.panel2.Controls.Add(this.comboBox1);
            this.panel2.Controls.Add(this.txtSaGyouMei);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Size = new System.Drawing.Size(442, 320);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(204, 299);
            this.pictureBox2.Size = new System.Drawing.Size(37, 20);
            this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseDown);
            // 
            // btnNyuuRyoku
            // 
            this.btnNyuuRyoku.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnNyuuRyoku.Location = new System.Drawing.Point(72, 228);
            this.btnNyuuRyoku.Size = new System.Drawing.Size(78, 32);
            this.btnNyuuRyoku.Text = "ログイン";
            this.btnNyuuRyoku.Click += new System.EventHandler(this.btnNyuuRyoku_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.comboBox1.Location = new System.Drawing.Point(21, 120);
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Size = new System.Drawing.Size(196, 23);
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            // 
            // txtSaGyouMei
            // 
            this.txtSaGyouMei.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.txtSaGyouMei.Location = new System.Drawing.Point(21, 183);
            this.txtSaGyouMei.MaxLength = 16;
            this.txtSaGyouMei.PasswordChar = '*';
            this.txtSaGyouMei.Size = new System.Drawing.Size(192, 22);
            this.txtSaGyouMei.Text = "";
            this.txtSaGyouMei.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSaGyouMei_KeyDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Size = new System.Drawing.Size(273, 320);
            // 
            // Frm_Login
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ClientSize = new System.Drawing.Size(245, 327);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Text = "IT-MATEXII";

		}
		#endregion
        
		/// <summary>
		/// 工場選択フォーカス制御
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void comboBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            // Compares key names as strings, so only the Return key passes.
            if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                txtSaGyouMei.Focus();
                txtSaGyouMei.SelectAll();
            }
		}		

		/// <summary>
		/// ユーザーＩＤ入力フォーカス制御
		/// </summary>
		/// <param name="sender">対象</param>
		/// <param name="e">イベント</param>
		private void txtSaGyouMei_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                CheckLogin();
            }
		}

		/// <summary>
		/// 画面初期値をセットする
		/// </summary>
		public void StartStatus()
		{
			if (comboBox1.Enabled)
			{
				comboBox1.SelectedIndex = 0;
				comboBox1.Focus();
			}
		}

		/// <summary>
		/// ログインボタンダウン
		/// </summary>
		private void btnNyuuRyoku_Click(object sender, System.EventArgs e)
		{
			CheckLogin();
		}

		private void pictureBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			clickTime++;
			// The prompt appears once clickTime reaches 3. Declining resets the count, so three
			// more taps are needed to ask again.
			if(clickTime >= 3)
			{
				if(Common.ConfirmMsg("【IT-MATEXII】を終了します、よろしいですか？"))
				{
					Class_Frm.CloseApp();
				}
				else
				{
					clickTime = 0;
				}
			}
		}

		/// <summary>
		/// Prepares the form for reuse by resetting the tap count and clearing the ID. Focus goes
		/// to the combo box only when it is enabled.
		/// </summary>
		public void SetDef()
		{
            clickTime = 0;

			txtSaGyouMei.Text = "";

			if (comboBox1.Enabled)
			{
				comboBox1.Focus();
			}
			else
			{
				txtSaGyouMei.Focus();
				txtSaGyouMei.SelectAll();
			}
		}

		/// <summary>
		/// ログインチェック
		/// </summary>
		private void CheckLogin()
		{
            clickTime = 0;
            // Entering cConst.ITMATEXSPEC opens the settings form directly. It skips the combo box
            // check and the worker lookup.
            if (txtSaGyouMei.Text == cConst.ITMATEXSPEC)
			{
                //システム設定へ移行
                Class_Frm.FSet.Show();
				Class_Frm.FLogin.Hide();

			}
			else
			{
                // ユーザーＩＤが存在した時のみ、メニュー画面へ移行する
                if (comboBox1.Enabled && (Common.GetStringLen(txtSaGyouMei.Text.Trim()) > 0))
                {
                    // workerID is assigned before the lookup, so it keeps the selected item even
                    // when the lookup fails.
                    Global.workerID = comboBox1.SelectedItem.ToString();
                    Global.workerName = Class_Frm.dataLayer.SearchWorkerName(comboBox1.SelectedIndex, txtSaGyouMei.Text.Trim());
                    // A null name means no match, and control falls through to the error message
                    // below.
                    if (Global.workerName != null)
                    {
                        // 内部データ作成
                        InitData();
                        //Menu へデータセット
                        Class_Frm.FMenu.LoadIn();
                        //次画面へ移行
                        Class_Frm.FMenu.Show();
                        Class_Frm.FLogin.Hide();
                        //権限セット
                        Class_Frm.SetUserAttr();
                        // Returning here keeps the success path from reaching the error message.
                        return;
                    }
                }
                HTdevProj.Common.ErrorMsg("指定したユーザーＩＤが存在していません");
                txtSaGyouMei.Focus();
                txtSaGyouMei.SelectAll();
            }
        }
        
        /// <summary>
        /// 在庫ＤＢの参照
        /// </summary>
        private void InitData()
        {
            // SyncTime is called whether or not Global.connect is true. The list fetches after it
            // run only when connected.
            Class_Frm.dataLayer.SyncTime();
            if (Global.connect)
            {
                // The Psystem list is fetched once for each key from "1" to "6". The other lists
                // are fetched with a null key.
                Class_Frm.dataLayer.GetListData(cConst.Psystem, "1");
                Class_Frm.dataLayer.GetListData(cConst.Psystem, "2");
                Class_Frm.dataLayer.GetListData(cConst.Psystem, "3");
                Class_Frm.dataLayer.GetListData(cConst.Psystem, "4");
                Class_Frm.dataLayer.GetListData(cConst.Psystem, "5");
                Class_Frm.dataLayer.GetListData(cConst.Psystem, "6");

                Class_Frm.dataLayer.GetListData(cConst.Pleave_in, null);
                Class_Frm.dataLayer.GetListData(cConst.Plabel_name, null);
                Class_Frm.dataLayer.GetListData(cConst.Preason_in, null);
                Class_Frm.dataLayer.GetListData(cConst.Punit_in, null);
                Class_Frm.dataLayer.GetListData(cConst.Pwarehouse_in, null);
            }
        }
	}
}
