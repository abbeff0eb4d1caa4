/*
 * Builds the main menu screen. At construction it reads a per-function flag string from
 * Define.Global.function and records each enabled function (ids 0–8) in MenuArray in ascending id
 * order. LoadIn then lays out the nine function buttons: a single wide column when at most five
 * functions are enabled, otherwise a two-column grid. Only when Define.Global.connect is true does
 * it show one labelled button per enabled function. Clicking a button or pressing Enter on it
 * passes the button's slot number to SelectButtonFunction, which looks up the function in that
 * slot and opens its screen through Class_Frm, hiding the menu.
 */
namespace PDAVII
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class Frm_Menu : System.Windows.Forms.Form
	{
		#region "Windows フォーム デザイナで生成されたコード "

		public Frm_Menu()
		{
			//  この呼び出しは Windows フォーム デザイナで必要です。
			InitializeComponent();
			// MenuArray must exist before InitFunArray, which clears and refills it.
			this.MenuArray = new Tool.ObjArray();
			// Slot order matters: funButton[i] is the button whose handlers call
			// SelectButtonFunction(i), so layout, labels and dispatch all agree on slot numbers.
			funButton = new Button[9];
			funButton[0] = btn_1;
			funButton[1] = btn_2;
			funButton[2] = btn_3;
			funButton[3] = btn_4;
			funButton[4] = btn_5;
			funButton[5] = btn_6;
			funButton[6] = btn_7;
			funButton[7] = btn_8;
			funButton[8] = btn_9;

			InitFunArray();
		}

		/// <summary>
		/// Builds only the designer controls; MenuArray and funButton stay null, so LoadIn and the
		/// button handlers need an instance made with the parameterless constructor.
		/// </summary>
		public Frm_Menu(bool bFlg)
		{
			InitializeComponent();
		}


		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );

		}
		#endregion

        private StatusBar sBar;
        private Panel panel3;
        private Label label2;
        internal Label lbl_User;
        private Button btnClose;
        /// <summary>
        /// Holds one cFunction per enabled function, in ascending id order with no gaps; entry i
        /// belongs to button slot i, not to function id i.
        /// </summary>
        public Tool.ObjArray MenuArray;
        private Button btn_5;
        private Button btn_6;
        private Button btn_8;

        /// <summary>
        /// ShowFunctionButton later overrides visibility, size, position and, when connected, text
        /// of the nine function buttons, so these designer values only matter before LoadIn runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.sBar = new System.Windows.Forms.StatusBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lbl_User = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_5 = new System.Windows.Forms.Button();
            this.btn_6 = new System.Windows.Forms.Button();
            this.btn_8 = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btn_1 = new System.Windows.Forms.Button();
            this.btn_2 = new System.Windows.Forms.Button();
            this.btn_7 = new System.Windows.Forms.Button();
            this.btn_3 = new System.Windows.Forms.Button();
            this.btn_4 = new System.Windows.Forms.Button();
            this.btn_9 = new System.Windows.Forms.Button();
            // 
            // sBar
            // 
            this.sBar.Location = new System.Drawing.Point(0, 328);
            this.sBar.Size = new System.Drawing.Size(256, 8);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel3.Controls.Add(this.lbl_User);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Size = new System.Drawing.Size(254, 24);
            // 
            // lbl_User
            // 
            this.lbl_User.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.lbl_User.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_User.Location = new System.Drawing.Point(163, 4);
            this.lbl_User.Size = new System.Drawing.Size(76, 16);
            this.lbl_User.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.SystemColors.Window;
            this.label2.Location = new System.Drawing.Point(2, 4);
            this.label2.Size = new System.Drawing.Size(200, 17);
            this.label2.Text = "ITMatex II (V1.32)";
            // 
            // btn_5
            // 
            this.btn_5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_5.Location = new System.Drawing.Point(5, 128);
            this.btn_5.Size = new System.Drawing.Size(112, 32);
            this.btn_5.Text = "棚卸作業";
            this.btn_5.Click += new System.EventHandler(this.btn_5_Click);
            this.btn_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_5_KeyDown);
            // 
            // btn_6
            // 
            this.btn_6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_6.Location = new System.Drawing.Point(124, 128);
            this.btn_6.Size = new System.Drawing.Size(112, 32);
            this.btn_6.Text = "出荷検品";
            this.btn_6.Click += new System.EventHandler(this.btn_6_Click);
            this.btn_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_6_KeyDown);
            // 
            // btn_8
            // 
            this.btn_8.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_8.Location = new System.Drawing.Point(124, 172);
            this.btn_8.Size = new System.Drawing.Size(112, 32);
            this.btn_8.Text = "倉庫移動";
            this.btn_8.Visible = false;
            this.btn_8.Click += new System.EventHandler(this.btn_8_Click);
            this.btn_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_8_KeyDown);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(64, 264);
            this.btnClose.Size = new System.Drawing.Size(112, 41);
            this.btnClose.Text = "システム終了";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnClose_KeyDown);
            // 
            // btn_1
            // 
            this.btn_1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_1.Location = new System.Drawing.Point(5, 40);
            this.btn_1.Size = new System.Drawing.Size(112, 32);
            this.btn_1.Text = "入庫作業";
            this.btn_1.Click += new System.EventHandler(this.btn_1_Click);
            this.btn_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_1_KeyDown);
            // 
            // btn_2
            // 
            this.btn_2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_2.Location = new System.Drawing.Point(124, 40);
            this.btn_2.Size = new System.Drawing.Size(112, 32);
            this.btn_2.Text = "出庫作業";
            this.btn_2.Click += new System.EventHandler(this.btn_2_Click);
            this.btn_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_2_KeyDown);
            // 
            // btn_7
            // 
            this.btn_7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_7.Location = new System.Drawing.Point(5, 172);
            this.btn_7.Size = new System.Drawing.Size(112, 32);
            this.btn_7.Text = "工程管理";
            this.btn_7.Click += new System.EventHandler(this.btn_7_Click);
            this.btn_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_7_KeyDown);
            // 
            // btn_3
            // 
            this.btn_3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_3.Location = new System.Drawing.Point(5, 84);
            this.btn_3.Size = new System.Drawing.Size(112, 32);
            this.btn_3.Text = "入庫作業";
            this.btn_3.Click += new System.EventHandler(this.btn_3_Click);
            this.btn_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_3_KeyDown);
            // 
            // btn_4
            // 
            this.btn_4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_4.Location = new System.Drawing.Point(124, 84);
            this.btn_4.Size = new System.Drawing.Size(112, 32);
            this.btn_4.Text = "入庫作業";
            this.btn_4.Click += new System.EventHandler(this.btn_4_Click);
            this.btn_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_4_KeyDown);
            // 
            // btn_9
            // 
            this.btn_9.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_9.Location = new System.Drawing.Point(5, 216);
            this.btn_9.Size = new System.Drawing.Size(112, 32);
            this.btn_9.Text = "投入検品";
            this.btn_9.Click += new System.EventHandler(this.btn_9_Click);
            this.btn_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btn_9_KeyDown);
            // 
            // Frm_Menu
            // 
            this.ClientSize = new System.Drawing.Size(256, 336);
            this.ControlBox = false;
            this.Controls.Add(this.btn_9);
            this.Controls.Add(this.btn_4);
            this.Controls.Add(this.btn_3);
            this.Controls.Add(this.btn_7);
            this.Controls.Add(this.btn_2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btn_5);
            this.Controls.Add(this.btn_6);
            this.Controls.Add(this.btn_8);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btn_1);
            this.Controls.Add(this.sBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Text = "IT-MATEXII";

        }

		public void LoadIn()
		{
			this.ShowFunctionButton();
		}

		private Button btn_1;
		private Button btn_2;
		private Button btn_7;
        private Button btn_3;
		private Button btn_4;
        private Button btn_9;
        private Button[] funButton;

		#region "イベント　
		/// <summary>
		/// Shows the login form before hiding FMenu, then calls SetDef on the login form.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			//ログイン画面へ
			Class_Frm.FLogin.Show();
			Class_Frm.FMenu.Hide();
			Class_Frm.FLogin.SetDef();
		}

		private void btnClose_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Compares key names, so only Enter acts like a click; other keys are ignored.
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				//ログイン画面へ
				Class_Frm.FLogin.Show();
				Class_Frm.FMenu.Hide();
				Class_Frm.FLogin.SetDef();
			}
		}

		private void btn_1_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(0);
		}
	
		private void btn_1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(0);
			}
		}

		private void btn_2_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(1);
		}
	
		private void btn_2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(1);
			}
		}

		private void btn_3_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(2);
		}
	
		private void btn_3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(2);
			}
		}

		private void btn_4_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(3);
		}
	
		private void btn_4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(3);
			}
		}

		private void btn_5_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(4);
		}
	
		private void btn_5_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(4);
			}
		}

		private void btn_6_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(5);
		}
	
		private void btn_6_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(5);
			}
		}

		private void btn_7_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(6);
		}
	
		private void btn_7_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(6);
			}
		}

		private void btn_8_Click(object sender, System.EventArgs e)
		{
			this.SelectButtonFunction(7);
		}
	
		private void btn_8_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.ToString() == Keys.Return.ToString())
			{
				this.SelectButtonFunction(7);
			}
		}

        private void btn_9_Click(object sender, System.EventArgs e)
        {
            this.SelectButtonFunction(8);
        }

        private void btn_9_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                this.SelectButtonFunction(8);
            }
        }
		#endregion

		/// <summary>
		/// 機能一覧を初期化
		/// </summary>
		private void InitFunArray()
		{
			// Runs only from the parameterless constructor here, so the enabled set is fixed when
			// the form is created; LoadIn only re-lays out the buttons.
			MenuArray.clearAll();
			for (int i = 0; i < 9; i++)
			{
                // Character i of the flag string decides function id i, and only the value 1
                // enables it. Example: with flags set only at positions 4 and 8, MenuArray gets
                // two entries, [0] = id 4 棚卸作業 and [1] = id 8 投入検品.
                int _fun = HTdevProj.Common.StringConvInt(HTdevProj.Common.SubString(Define.Global.function, i, 1));
                if (_fun == 1)
				{
					Define.cFunction sRec=new Define.cFunction();
					sRec.id = i;
					sRec.text = GetFunText(i);
					MenuArray.addItem(sRec);
				}
			}
		}

		/// <summary>
		/// 機能のテキストを返す
		/// </summary>
		/// <param name="funType">機能タイプ</param>
		/// <returns>機能テキスト</returns>
		private string GetFunText(int funType)
		{
			// The ids here match the cases in SelectButtonFunction; any other id gives an empty
			// label.
			switch(funType) 
			{
				case 0:
					return "入庫検品";
				case 1:
					return "入庫作業";
				case 2:
					return "出庫検品";
				case 3:
					return "出庫作業";
				case 4:
					return "棚卸作業";
				case 5:
					return "出荷検品";
				case 6:
					return "工程管理";
                case 7:
                    return "倉庫移動";
                case 8:
                    return "投入検品";
				default :
					return "";
			}
			
		}

		/// <summary>
		/// 機能ボタンを表示
		/// </summary>
		private void ShowFunctionButton()
		{
			//全部隠す
			for (int i = 0; i < 9; i++)
			{
				funButton[i].Visible = false;
			}

			// With five or fewer entries, slots 0–4 become one 192-pixel-wide column at x=24, with
			// y from 40 in steps of 44, so slot 4 sits at y=216 above the close button at y=264.
			// Slots 5–8 are not moved but stay hidden.
			if (MenuArray.Length <= 5)
			{
				funButton[0].Size = new System.Drawing.Size(192, 32);
				funButton[1].Size = new System.Drawing.Size(192, 32);
				funButton[2].Size = new System.Drawing.Size(192, 32);
				funButton[3].Size = new System.Drawing.Size(192, 32);
				funButton[4].Size = new System.Drawing.Size(192, 32);

				funButton[0].Location = new System.Drawing.Point(24, 40);
				funButton[1].Location = new System.Drawing.Point(24, 84);
				funButton[2].Location = new System.Drawing.Point(24, 128);
				funButton[3].Location = new System.Drawing.Point(24, 172);
				funButton[4].Location = new System.Drawing.Point(24, 216);
			}
			else
			{
				// With more than five entries, all nine slots go back to a two-column grid: left
				// x=5, right x=124, rows 44 pixels apart. Slot 8 sits alone on the left of the
				// fifth row.
				funButton[0].Size = new System.Drawing.Size(112, 32);
				funButton[1].Size = new System.Drawing.Size(112, 32);
				funButton[2].Size = new System.Drawing.Size(112, 32);
				funButton[3].Size = new System.Drawing.Size(112, 32);
				funButton[4].Size = new System.Drawing.Size(112, 32);
				funButton[5].Size = new System.Drawing.Size(112, 32);
				funButton[6].Size = new System.Drawing.Size(112, 32);
				funButton[7].Size = new System.Drawing.Size(112, 32);
                funButton[8].Size = new System.Drawing.Size(112, 32);
				funButton[0].Location = new System.Drawing.Point(5, 40);
				funButton[1].Location = new System.Drawing.Point(124, 40);
				funButton[2].Location = new System.Drawing.Point(5, 84);
				funButton[3].Location = new System.Drawing.Point(124, 84);
				funButton[4].Location = new System.Drawing.Point(5, 128);
				funButton[5].Location = new System.Drawing.Point(124, 128);
				funButton[6].Location = new System.Drawing.Point(5, 172);
				funButton[7].Location = new System.Drawing.Point(124, 172);
                funButton[8].Location = new System.Drawing.Point(5, 216);
			}
			// When not connected, every function button stays hidden from the loop above, leaving
			// only the close button on screen.
			if (Define.Global.connect)
			{
                // Slot i gets entry i, so buttons fill in order with no gaps whichever ids are
                // enabled.
                for (int i = 0; i < this.MenuArray.Length; i++)
                {
                    Define.cFunction sRec = (Define.cFunction)this.MenuArray.getItem(i);
                    funButton[i].Visible = true;
                    funButton[i].Text = sRec.text;
                }
			}
		}

		/// <summary>
		/// ボタンによる画面遷移
		/// </summary>
		/// <param name="index">indexNo</param>
		private void SelectButtonFunction(int index)
		{
			// Returns for a slot with no entry, for example index 3 when only two functions are
			// enabled.
			if(this.MenuArray.Length < index+1)
			{
				return;
			}
			Define.cFunction sRec = (Define.cFunction)this.MenuArray.getItem(index);
			// Switches on the function id stored in the slot, not on the slot number. In the
			// earlier example, slot 1 (btn_2) holds id 8 and opens FBatchCheck.
			switch(sRec.id)
			{
				// Ids 0 and 1 open the same FNyuuko form, and ids 2 and 3 the same FSyukko form.
				// LoadIn gets true for the 検品 entry and false for the 作業 entry. Each case calls
				// LoadIn before Show, then hides FMenu.
				case 0:
					// 入庫検品
					Class_Frm.FNyuuko.LoadIn(true);
					Class_Frm.FNyuuko.Show();
					Class_Frm.FMenu.Hide();
					break;
				case 1:
					// 入庫作業
					Class_Frm.FNyuuko.LoadIn(false);
					Class_Frm.FNyuuko.Show();
					Class_Frm.FMenu.Hide();
					break;
				case 2:
					// 出庫検品
					Class_Frm.FSyukko.LoadIn(true);
					Class_Frm.FSyukko.Show();
					Class_Frm.FMenu.Hide();
					break;
				case 3:
					// 出庫作業
					Class_Frm.FSyukko.LoadIn(false);
					Class_Frm.FSyukko.Show();
					Class_Frm.FMenu.Hide();
					break;
				case 4:
					// 棚卸作業
					Class_Frm.FPengXia.LoadIn();
					Class_Frm.FPengXia.Show();
					Class_Frm.FMenu.Hide();
					break;
				case 5:
					// 出荷検品
					Class_Frm.FCheck.LoadIn();
					Class_Frm.FCheck.Show();
					Class_Frm.FMenu.Hide();
					break;
				case 6:
					// 工程管理
					Class_Frm.FManage.LoadIn();
					Class_Frm.FManage.Show();
					Class_Frm.FMenu.Hide();
					break;
				case 7:
					// 倉庫移動
					Class_Frm.FWareMove.LoadIn();
					Class_Frm.FWareMove.Show();
					Class_Frm.FMenu.Hide();
					break;
                case 8:
                    // 投入検品
                    Class_Frm.FBatchCheck.LoadIn();
                    Class_Frm.FBatchCheck.Show();
                    Class_Frm.FMenu.Hide();
                    break;
				// InitFunArray only stores ids 0–8, so this branch does nothing for any entry it
				// creates.
				default :
					break;
			}
		}


	}
}
