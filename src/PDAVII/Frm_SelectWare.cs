/*
 * Lists the warehouses whose order counts are not yet finished and hands the chosen one back to
 * the screen that opened the picker. LoadIn stores the caller's id and type, colours the form and
 * calls InsertListBox. InsertListBox rebuilds both the list rows and wareArrList, so that row n
 * maps to a warehouse index. Enter or the hidden ok button return that mapped index with mode 3,
 * cancel returns with mode 2, and an empty list returns at once with mode 1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HTdevProj;


namespace PDAVII {
	/// <summary>
	/// frmSelectWare の概要の説明です。
	/// </summary>
	public class Frm_SelectWare : System.Windows.Forms.Form {

		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Label lbl_1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox1;

		/// <summary>
		/// Set by LoadIn; 1 sends every result to FNyuuko, any other value sends it to FSyukko.
		/// </summary>
		private int type;
		internal System.Windows.Forms.Panel panel3;
        protected System.Windows.Forms.Label label13;
        protected System.Windows.Forms.Label label14;
        protected System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button1;
        private string id;

        /// <summary>
        /// Warehouse indices kept in the same order as the list rows, so the selected row position
        /// looks up the index into dataLayer.warehouseArr.
        /// </summary>
        private Tool.ObjArray wareArrList;

		public Frm_SelectWare() {
			//
			// Windows フォーム設計での設計サポートを初期化します。
			//
			InitializeComponent();
            wareArrList = new Tool.ObjArray();
		
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}


		#region Windows フォーム デザイナで生成されたコード 
		private void InitializeComponent() {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.listBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25F, System.Drawing.FontStyle.Regular);
            this.listBox1.Location = new System.Drawing.Point(8, 48);
            this.listBox1.Size = new System.Drawing.Size(222, 92);
            this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);

            this.btn_Cancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.btn_Cancel.Location = new System.Drawing.Point(88, 150);
            this.btn_Cancel.Size = new System.Drawing.Size(64, 32);
            this.btn_Cancel.Text = "中断";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);

            this.lbl_1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.lbl_1.Location = new System.Drawing.Point(6, 32);
            this.lbl_1.Size = new System.Drawing.Size(35, 16);
            this.lbl_1.Text = "倉庫";

            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(47, 32);
            this.label1.Size = new System.Drawing.Size(61, 16);
            this.label1.Text = "指示件数";

            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(175, 32);
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.Text = "残余数";

            this.panel3.BackColor = System.Drawing.SystemColors.Desktop;
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Size = new System.Drawing.Size(240, 24);

            this.label13.ForeColor = System.Drawing.SystemColors.Window;
            this.label13.Location = new System.Drawing.Point(416, 8);
            this.label13.Size = new System.Drawing.Size(160, 16);

            this.label14.ForeColor = System.Drawing.SystemColors.Window;
            this.label14.Location = new System.Drawing.Point(240, 4);
            this.label14.Size = new System.Drawing.Size(160, 16);

            this.label16.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.label16.ForeColor = System.Drawing.SystemColors.Window;
            this.label16.Location = new System.Drawing.Point(6, 6);
            this.label16.Size = new System.Drawing.Size(74, 17);
            this.label16.Text = "倉庫選択";

            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(111, 32);
            this.label3.Size = new System.Drawing.Size(61, 16);
            this.label3.Text = "完了件数";

            this.button1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(12, 153);
            this.button1.Size = new System.Drawing.Size(64, 32);
            this.button1.Text = "ok";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ClientSize = new System.Drawing.Size(240, 190);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.listBox1);
            this.Location = new System.Drawing.Point(0, 124);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "IT-MATEXII";

        }
		#endregion

		private void btn_Cancel_Click(object sender, System.EventArgs e) {
			if( type == 1){
				Class_Frm.FNyuuko.SetWareNo(id,type,listBox1.SelectedIndex,2 );
			}else{
				Class_Frm.FSyukko.SetWareNo(id,type,listBox1.SelectedIndex,2 );
			}
		}

		public void LoadIn( string id,int type ) {

            this.id = id;
			this.type = type;
			listBox1.Items.Clear();
			listBox1.Enabled =true;

			if( type == 1){
				BackColor = Color.FromArgb( 255,255,128);
			}else{
				BackColor = Color.FromArgb( 128,255,255);
			}

			InsertListBox(listBox1);
			// InsertListBox disables the list when no warehouse has work left, so the caller is
			// told at once with mode 1 and a SelectedIndex of -1, and the picker never waits for a
			// key.
			if( !listBox1.Enabled ) {
				if( type== 1 ){
					Class_Frm.FNyuuko.SetWareNo(id,type,listBox1.SelectedIndex,1 );
				}else{
					Class_Frm.FSyukko.SetWareNo(id,type,listBox1.SelectedIndex,1 );
				}
			}else{
				listBox1.Focus();			
			}

		}

		private void InsertListBox(System.Windows.Forms.ListBox wareListBox ) {

			int iSumWareCount,iFixWareCount,iRemainWareCount;

			Define.cWareHouse temp = new Define.cWareHouse();
			string sSelList;
			wareArrList.clearAll();

			for( int i = 0 ; i < Class_Frm.dataLayer.warehouseArr.Length ; i++ ){
			
				temp= Class_Frm.dataLayer.GetWareHouse(i);
				iSumWareCount = Common.StringConvInt(temp.checkOrderInfo.sumNum );
				iFixWareCount = Common.StringConvInt(temp.checkOrderInfo.doneNum); //確定済みの数
				// A warehouse gets a row only when its total and done counts differ; e.g. 12 and 5
				// give a row showing 7 remaining, while 12 and 12 are skipped.
				if( iSumWareCount != iFixWareCount ){ //指示件数と確定済みが同じでなかったら

					iRemainWareCount = iSumWareCount - iFixWareCount; //残余数

					wareArrList.addItem(i);
					sSelList = Common.FormatString(temp.code.Trim(),4) + Common.FormatNumber(iSumWareCount.ToString(),7) + Common.FormatNumber(iFixWareCount.ToString(),8) + Common.FormatNumber(iRemainWareCount.ToString(),6);
					wareListBox.Items.Add( sSelList );
				}
			}
			if( wareListBox.Items.Count > 0 ){
				wareListBox.SelectedIndex = 0;
			}else{
				wareListBox.Enabled = false;
			}

		}

		private void listBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {		
			// Enter maps the selected row through wareArrList and hands back the warehouse index
			// with mode 3; F5 asks dataLayer to reprint.
			if( e.KeyCode.ToString().Equals(Keys.Return.ToString()) ){
				if( type == 1){
                    Class_Frm.FNyuuko.SetWareNo(id, type, (int)wareArrList.getItem(listBox1.SelectedIndex) , 3);
				}else{
                    Class_Frm.FSyukko.SetWareNo(id, type, (int)wareArrList.getItem(listBox1.SelectedIndex), 3);
				}
				return;
			}
			if( e.KeyCode.ToString().Equals("F5") ) {
				Class_Frm.dataLayer.rePrint();
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if( type == 1){
                Class_Frm.FNyuuko.SetWareNo(id, type, (int)wareArrList.getItem(listBox1.SelectedIndex), 3);

			}else{
                Class_Frm.FSyukko.SetWareNo(id, type, (int)wareArrList.getItem(listBox1.SelectedIndex), 3);
			}
		}
	
	}
}
