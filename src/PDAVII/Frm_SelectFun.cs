/*
 * Shows nine checkboxes, each tied to one character of Define.Global.function, a string of '1' and
 * '0' flags. InitForm sets each box from its character. Confirm builds a new flag string in the
 * same order. Only if that string differs and the user agrees does it replace the global, clear
 * the menu list and add one item per ticked box. Both buttons show the settings form and hide this
 * one instead of closing it, so box states stay until InitForm reloads them from the global.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
//端末側の処理
namespace PDAVII
{
	public class Frm_SelectFun : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.CheckBox chk_1;
		private System.Windows.Forms.CheckBox chk_2;
		private System.Windows.Forms.CheckBox chk_3;
		private System.Windows.Forms.CheckBox chk_4;
		private System.Windows.Forms.CheckBox chk_5;
		private System.Windows.Forms.CheckBox chk_6;
		private System.Windows.Forms.CheckBox chk_7;
		private System.Windows.Forms.CheckBox chk_8;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chk_9;
		/// <summary>
		/// Array index equals the flag position and the menu item id, so its order must match chk_1
		/// through chk_9.
		/// </summary>
		private CheckBox[] tempBox;

		//---------------------------------------------------------------
		// strMethodName： 初期化
		// 　機能説明：画面初期化
		//---------------------------------------------------------------		
		public Frm_SelectFun()
		{
			InitializeComponent();
			// The size 9 matches the loop bounds in InitForm and btnUpdate_Click; adding a
			// function means changing all of them together.
			tempBox = new CheckBox[9];
			tempBox[0] = this.chk_1;
			tempBox[1] = this.chk_2;
			tempBox[2] = this.chk_3;
			tempBox[3] = this.chk_4;
			tempBox[4] = this.chk_5;
			tempBox[5] = this.chk_6;
			tempBox[6] = this.chk_7;
			tempBox[7] = this.chk_8;
			tempBox[8] = this.chk_9;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out a borderless 240x320 screen: two columns of boxes at x 16 and 128, rows 42
		/// pixels apart from y 40, buttons along the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.chk_1 = new System.Windows.Forms.CheckBox();
			this.chk_2 = new System.Windows.Forms.CheckBox();
			this.chk_3 = new System.Windows.Forms.CheckBox();
			this.chk_4 = new System.Windows.Forms.CheckBox();
			this.chk_5 = new System.Windows.Forms.CheckBox();
			this.chk_6 = new System.Windows.Forms.CheckBox();
			this.chk_7 = new System.Windows.Forms.CheckBox();
			this.chk_8 = new System.Windows.Forms.CheckBox();
			this.chk_9 = new System.Windows.Forms.CheckBox();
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
			this.label1.Text = "操作選択";
			// 
			// btnUpdate
			// 
			this.btnUpdate.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
			this.btnUpdate.Location = new System.Drawing.Point(16, 272);
			this.btnUpdate.Size = new System.Drawing.Size(64, 32);
			this.btnUpdate.Text = "確認";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnStop
			// 
			this.btnStop.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btnStop.Location = new System.Drawing.Point(160, 272);
			this.btnStop.Size = new System.Drawing.Size(64, 32);
			this.btnStop.Text = "中止";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// chk_1
			// 
			this.chk_1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_1.Location = new System.Drawing.Point(16, 40);
			this.chk_1.Size = new System.Drawing.Size(104, 24);
			this.chk_1.Text = "入庫検品";
			// 
			// chk_2
			// 
			this.chk_2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_2.Location = new System.Drawing.Point(128, 40);
			this.chk_2.Size = new System.Drawing.Size(104, 24);
			this.chk_2.Text = "入庫作業";
			// 
			// chk_3
			// 
			this.chk_3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_3.Location = new System.Drawing.Point(16, 82);
			this.chk_3.Size = new System.Drawing.Size(104, 24);
			this.chk_3.Text = "出庫検品";
			// 
			// chk_4
			// 
			this.chk_4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_4.Location = new System.Drawing.Point(128, 82);
			this.chk_4.Size = new System.Drawing.Size(104, 24);
			this.chk_4.Text = "出庫作業";
			// 
			// chk_5
			// 
			this.chk_5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_5.Location = new System.Drawing.Point(16, 124);
			this.chk_5.Size = new System.Drawing.Size(104, 24);
			this.chk_5.Text = "棚卸作業";
			// 
			// chk_6
			// 
			this.chk_6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_6.Location = new System.Drawing.Point(128, 124);
			this.chk_6.Size = new System.Drawing.Size(96, 24);
			this.chk_6.Text = "出荷検品";
			// 
			// chk_7
			// 
			this.chk_7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_7.Location = new System.Drawing.Point(16, 166);
			this.chk_7.Size = new System.Drawing.Size(104, 24);
			this.chk_7.Text = "工程管理";
			// 
			// chk_8
			// 
			this.chk_8.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_8.Location = new System.Drawing.Point(128, 166);
			this.chk_8.Size = new System.Drawing.Size(104, 24);
			this.chk_8.Text = "倉庫移動";
			// 
			// chk_9
			// 
			this.chk_9.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.chk_9.Location = new System.Drawing.Point(16, 208);
			this.chk_9.Size = new System.Drawing.Size(104, 24);
			this.chk_9.Text = "投入検品";
			// 
			// Frm_SelectFun
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.chk_9);
			this.Controls.Add(this.chk_8);
			this.Controls.Add(this.chk_7);
			this.Controls.Add(this.chk_6);
			this.Controls.Add(this.chk_5);
			this.Controls.Add(this.chk_4);
			this.Controls.Add(this.chk_3);
			this.Controls.Add(this.chk_2);
			this.Controls.Add(this.chk_1);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.panel1);
			this.Text = "IT-MATEXII";

		}
		//---------------------------------------------------------------
		// strMethodName： 初期化
		// 　機能説明：画面初期化
		//---------------------------------------------------------------		
		public void InitForm()
		{
			//全処理数ループ
			for(int cnt=0;cnt<9;cnt++)
			{
				//処理選択を数値に
				int intWork = HTdevProj.Common.StringConvInt(HTdevProj.Common.SubString(Define.Global.function,cnt,1));
				//選択なら
				if(intWork == 1)
				{
					//チェック選択
					tempBox[cnt].Checked = true;
				}
				else
				{
					//チェック解除
					tempBox[cnt].Checked = false;
				}
			}
		}
		//---------------------------------------------------------------
		// strMethodName： 確認ボタン押下時
		// 　機能説明：設定した操作をメニュー画面にセットする
		//---------------------------------------------------------------		
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			//処理選択ワーク
			string strWork = "";

			//全処理数ループ
			for(int cnt=0;cnt<9;cnt++)
			{
				//選択されているか
				if(tempBox[cnt].Checked == true)
				{
					//文字列の最後に１をセット
					strWork = strWork + "1";
				}
				else
				{
					//文字列の最後に０をセット
					strWork = strWork + "0";
				}
			}
			//変更を確認
			if(strWork != Define.Global.function)
			{
				//確認メッセージ表示
				if(HTdevProj.Common.ConfirmMsg("設定を確定してもよろしいですか？")==true)
				{
					//ワーク変数を処理選択に移す
					Define.Global.function = strWork;

					//全クリア
					Class_Frm.FMenu.MenuArray.clearAll();

                    //9回処理
                    for (int cnt = 0; cnt < 9; cnt++)
                    {
                        //処理がされているかチェック
                        int intWork = HTdevProj.Common.StringConvInt(HTdevProj.Common.SubString(Define.Global.function, cnt, 1));
                        //処理があるなら
                        if (intWork == 1)
                        {
                            //処理セット
                            Define.cFunction mFunc = new Define.cFunction();
                            // The id is the 0-based flag position: flags "101000000" give items
                            // with id 0 and id 2.
                            mFunc.id = cnt;
                            // The menu label is taken from the checkbox caption, so changing a
                            // caption also renames the menu entry.
                            mFunc.text = tempBox[cnt].Text;
                            Class_Frm.FMenu.MenuArray.addItem(mFunc);
                        }
                    }
				}
			}
			//設定画面表示
			Class_Frm.FSet.Show();
			//閉じる
			this.Hide();
		}
		//---------------------------------------------------------------
		// strMethodName： 中止ボタン押下時
		// 　機能説明：確認なしで閉じる
		//---------------------------------------------------------------		
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			//設定画面表示
			Class_Frm.FSet.Show();
			//閉じる
			this.Hide();
		}
	}
}
