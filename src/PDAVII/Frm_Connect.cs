/*
 * 通信エラー dialog that PackLayer opens when sends (kind 1) or receives (kind 2) keep failing.
 * 再試行 repeats Class_Frm.dataLayer.SendData() or ReceiveData() until one succeeds; the frame
 * received is handed back to the caller. 中止 leaves Global.connect false and returns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Define;

namespace PDAVII
{
	/// <summary>
	/// 通信エラー画面
	/// </summary>
	public class Frm_Connect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Button btnRetry;
		private System.Windows.Forms.Button btnCancel;

		private int kind;
		private cFrame result;

		public Frm_Connect()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.btnRetry = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			// 
			// lblMsg
			// 
			this.lblMsg.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.lblMsg.Location = new System.Drawing.Point(12, 16);
			this.lblMsg.Size = new System.Drawing.Size(160, 40);
			this.lblMsg.Text = "通信エラー";
			// 
			// btnRetry
			// 
			this.btnRetry.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btnRetry.Location = new System.Drawing.Point(12, 64);
			this.btnRetry.Size = new System.Drawing.Size(72, 32);
			this.btnRetry.Text = "再試行";
			this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
			this.btnCancel.Location = new System.Drawing.Point(100, 64);
			this.btnCancel.Size = new System.Drawing.Size(72, 32);
			this.btnCancel.Text = "中止";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Frm_Connect
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ClientSize = new System.Drawing.Size(184, 108);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnRetry);
			this.Controls.Add(this.lblMsg);
			this.Location = new System.Drawing.Point(28, 100);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "通信エラー";
		}
		#endregion

		/// <summary>
		/// 通信エラーを表示し、再試行か中止を待つ
		/// </summary>
		/// <param name="type">1 = 送信エラー, 2 = 受信エラー</param>
		/// <returns>受信したフレーム（中止、送信時は null）</returns>
		public cFrame ConnectError(int type)
		{
			// Any type other than 1 takes the receive branch in btnRetry_Click, not only 2.
			kind = type;
			// Cleared so that a reused dialog never hands back the frame of an earlier call.
			result = null;
			// Blocks until a button handler sets DialogResult.
			ShowDialog();
			return result;
		}

		private void btnRetry_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			bool done;
			if (kind == 1)
			{
				done = Class_Frm.dataLayer.SendData();
			}
			else
			{
				result = Class_Frm.dataLayer.ReceiveData();
				// ReceiveData signals failure with null, so the returned frame itself decides
				// success.
				done = result != null;
			}
			Cursor.Current = Cursors.Default;
			// A failed attempt leaves DialogResult unset, so the dialog stays open for another
			// 再試行.
			if (done)
			{
				Global.connect = true;
				DialogResult = DialogResult.OK;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Callers see the failure through Global.connect as well as through the null return.
			Global.connect = false;
			result = null;
			DialogResult = DialogResult.Cancel;
		}
	}
}
