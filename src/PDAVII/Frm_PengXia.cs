/*
 * Runs the unshelving screen on a handheld form by wiring button and key events to shared routines
 * inherited from BaseForm. Each routine is called with screen code 3 plus table or type codes. Key
 * handlers compare key names as strings and move focus through a fixed order: delivery combo, item
 * number, lot (txt_Lot or comboBox2), case field and count field. In several fields F5 calls
 * rePrint, and F4 resends printContent only while canPrint is set, then clears it. While
 * urgentConfirm is set, F1 swaps the lot input between text box and combo and fills txt_sum from
 * lotArray.
 */
#region using 引用...
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using HTdevProj;
using Define;
#endregion

namespace PDAVII
{
    /// <summary>
    /// 配送下架页面
    /// </summary>
    public class Frm_PengXia : BaseForm
    {
        /// <summary>
        /// Starts with the lot as a read-only text box and the lot combo hidden and disabled, so no
        /// lot can be typed or picked until a confirm in urgent mode or the F1 toggle changes these
        /// flags.
        /// </summary>
        public Frm_PengXia()
        {
            // Handlers are attached here and not by the designer method, so the constructor must
            // call this before the form receives any input.
            InitializeComponentEx();
            this.comboBox2.Visible = false;
            this.txt_Lot.Visible = true;
            this.txt_period.ReadOnly = true;
            this.comboBox2.Enabled = false;
            this.txt_Lot.ReadOnly = true;
        }
        
        #region 系统代码
        /// <summary>
        /// Adds no cleanup of its own and leaves all disposal to BaseForm.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponentEx()
        {
            // Each subscription uses +=, so calling InitializeComponentEx a second time would
            // attach every handler again and run each one twice per event.
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            this.btn_Urgent.Click += new System.EventHandler(this.btn_Urgent_Click);
            this.btn_End.Click += new System.EventHandler(this.btn_End_Click);
            // Overwrites the caption of label16 with a fixed text for this screen.
            this.label16.Text = "予約棚卸";
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            this.comboBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox2_KeyDown);
            this.comboBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox3_KeyDown);
            this.btn_Sel.Click += new System.EventHandler(this.btn_Sel_Click);
            this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
            this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            this.txt_Lot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Lot_KeyDown);
            this.txt_ItemNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ItemNo_KeyDown);
            this.txt_OrderNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_OrderNo_KeyDown);
            this.btn_MendMix.Click += new System.EventHandler(this.btn_MendMix_Click);

            #region 界面风格

            //内容panel
            panel1.BackColor = Color.FromArgb(128, 255, 128);//浅绿色

            //按钮panel
            panel2.BackColor = Color.FromArgb(128, 255, 128);//浅绿色

            //主画面
            this.BackColor = Color.FromArgb(128, 255, 128);//浅绿色


            //标头panel
            panel5.BackColor = Color.FromArgb(128, 255, 128);//浅绿色
            #endregion

        }
        #endregion
        #endregion
        #region 自定义方法
        /// <summary>
        /// 当form激活时加载下架页面
        /// </summary>
        public void LoadIn()
        {
            // SelectedIndex is set only when SetComboBox returns a positive value, because setting
            // index 0 on an empty ComboBox throws ArgumentOutOfRangeException.
            if (Class_Frm.dataLayer.SetComboBox(this.comboBox1, 2, 0) > 0)
            {
                this.comboBox1.SelectedIndex = 0;
            }
            // The barcode prefix and the screen names are loaded with the same screen code 3 used
            // by every other call in this form.
            GetBarcodePre(3);

            //界面名称
            ChangeName(3);
            //其他功能名称
            Class_Frm.FMixWare.ChangeName();
        }

        #endregion
        #region 控件事件
        private void btn_Sel_Click(object sender, System.EventArgs e)
        {
            // Passes the two code strings and screen code 3 unchanged to the inherited search
            // routine.
            DoSelectWare("32", "31", 3);
        }
        /// <summary>
        /// 查询有效库存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Stop_Click(object sender, System.EventArgs e)
        {
            // Unlike the other calls, the screen code is passed here as the string "3", not the
            // integer 3.
            GetStop("3");
        }
        
        private void btn_End_Click(object sender, System.EventArgs e)
        {
            // Clears canPrint before leaving, so F4 in any field resends nothing until canPrint is
            // set again.
            canPrint = false;
            Class_Frm.FMenu.Show();
            Class_Frm.FPengXia.Hide();
        }
        /// <summary>
        /// 紧急配送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Urgent_Click(object sender, System.EventArgs e)
        {
            DoUrgentPress(3);
        }
        /// <summary>
        /// 下一笔
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Next_Click(object sender, System.EventArgs e)
        {
            DoBtnNextClick(3);
        }
        /// <summary>
        /// 处方单号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_OrderNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The key name is passed as a string, so the shared routine has to compare names such
            // as "Return" and not Keys values.
            DoOrderNo(cConst.PinventB, 3, e.KeyCode.ToString());
        }
        /// <summary>
        /// 药品代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_ItemNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Uses the same code "31" and screen 3 as the combo-based item number entry below.
            DoItemNo("31", 3, e.KeyCode.ToString());
        }

        /// <summary>
        /// 药品代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            DoComBoItemNo("31", 3, e.KeyCode.ToString());
        }

        /// <summary>
        /// 确认键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Confirm_Click(object sender, System.EventArgs e)
        {
            // Nothing else happens unless Confirm returns a positive value. In normal mode the
            // next record is loaded. In urgent mode the screen stays on the record and the lot
            // text box is swapped for the combo.
            if (Confirm(cConst.Pinvent_data, cConst.emPinvent_data, 2, false) > 0)
            {
                if (!urgentConfirm)
                    GetNext(cConst.Pinvent, 3);
                else
                {
                    //打包货号选择框显示
                    if (this.txt_Lot.Visible == true)
                    {
                        this.txt_Lot.ReadOnly = true;
                        this.txt_Lot.Visible = false;
                        this.comboBox2.Visible = true;
                    }
                }
            }
        }
        /// <summary>
        /// 送药单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F5 calls rePrint, F4 resends the last print content, and Return or left Shift moves
            // on to the item number field.
            if (e.KeyCode.ToString() == "F5")//补印
            {
                Class_Frm.dataLayer.rePrint();
            }
            else
                if (e.KeyCode.ToString() == "F4")//重印
                {
                    // canPrint is cleared whether or not a print was sent, so F4 resends
                    // printContent at most once each time canPrint is set.
                    if (canPrint)
                        Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
                    canPrint = false;
                    this.comboBox1.Focus();
                }
                else
                    if ((e.KeyCode.ToString() == Keys.Return.ToString()) || (e.KeyCode.ToString() == "LShiftKey"))
                    {
                        this.txt_ItemNo.Focus();
                        this.txt_ItemNo.SelectAll();
                    }
        }

        /// <summary>
        /// 货号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F1 works only in urgent mode. It replaces the combo with an editable, emptied
            // txt_Lot and recomputes txt_sum.
            if ((e.KeyCode.ToString() == "F1") && urgentConfirm)//输入货号
            {
                this.txt_Lot.Focus();
                this.comboBox2.Visible = false;
                this.txt_Lot.Visible = true;
                this.txt_Lot.ReadOnly = false;
                this.txt_Lot.Enabled = true;
                this.txt_Lot.Text = "";
                int i;
                string str = "0";
                // txt_Lot.Text was just set to "", so the search matches only a lot whose trimmed
                // id is empty. If none matches, i ends equal to lotArray.Length.
                for (i = 0; i < lotArray.Length; i++)
                {
                    cMasterData mData = (cMasterData)lotArray.getItem(i);
                    if (this.txt_Lot.Text.Trim() == mData.id.Trim())
                    {
                        str = mData.name.Trim();
                        break;
                    }
                }
                // i below Length means the loop broke on a match. For example, name "1250" with
                // point 2 gives 1250 / 10^2 = 12.5, which is shown as "12.50" by format "F2".
                if (i < lotArray.Length)
                {
                    double lotSum;
                    lotSum = Common.StringConvDbl(str) / Math.Pow(10, Class_Frm.dataLayer.systemParam[4].point);
                    this.txt_sum.Text = lotSum.ToString("F" + Class_Frm.dataLayer.systemParam[4].point.ToString());
                }
                else
                {
                    // With no match the sum shows zero with the same number of decimals, for
                    // example "0.00" when point is 2.
                    int lotSum = 0;
                    this.txt_sum.Text = lotSum.ToString("F" + Class_Frm.dataLayer.systemParam[4].point.ToString());
                }
            }
            else
                if (e.KeyCode.ToString() == "F5")//补印
                {
                    Class_Frm.dataLayer.rePrint();
                }
                else
                    if (e.KeyCode.ToString() == "F4")//重印
                    {
                        if (canPrint)
                            Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
                        canPrint = false;
                        this.comboBox2.Focus();
                    }
                    else
                        if (e.KeyCode.ToString() == Keys.Return.ToString())
                        {
                            if (this.txt_Case.Enabled)
                            {
                                this.txt_Case.Focus();
                                this.txt_Case.SelectAll();
                            }
                            else
                            {
                                this.txt_ConNum.Focus();
                                this.txt_ConNum.SelectAll();
                            }
                        }
        }
        /// <summary>
        /// 货号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Lot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F1 in urgent mode switches back from typed entry to the combo, but only if txt_Lot
            // is currently editable. A second F1 while it is read-only does nothing.
            if ((e.KeyCode.ToString() == "F1") && urgentConfirm)//选择货号
            {
                if (this.txt_Lot.ReadOnly == false)
                {
                    this.comboBox2.Focus();
                    this.txt_Lot.Visible = false;
                    this.comboBox2.Visible = true;
                    this.txt_Lot.ReadOnly = true;
                    this.comboBox2.Enabled = true;
                    // The sum is recomputed only when the lotNo setting equals "1". The combo's
                    // SelectedIndex is used as the position in lotArray, and an empty name yields
                    // 0. For example, "300" with point 1 gives 30.0.
                    if (Class_Frm.dataLayer.systemParam[4].lotNo == "1")
                    {
                        double lotSum;
                        cMasterData mData = (cMasterData)lotArray.getItem(this.comboBox2.SelectedIndex);
                        string lotDetailValStr = mData.name;
                        if (lotDetailValStr == "")
                            lotSum = 0;
                        else
                            lotSum = Common.StringConvDbl(lotDetailValStr) / Math.Pow(10, Class_Frm.dataLayer.systemParam[4].point);
                        this.txt_sum.Text = lotSum.ToString("F" + Class_Frm.dataLayer.systemParam[4].point.ToString());
                    }
                }
            }
                else
                    if (e.KeyCode.ToString() == "F5")//补印
                    {
                        Class_Frm.dataLayer.rePrint();
                    }
                    else
                        if (e.KeyCode.ToString() == "LShiftKey")
                        {
                            // Left Shift in the lot field is passed to ReadInWrongPlace together
                            // with this text box.
                            Class_Frm.dataLayer.ReadInWrongPlace(this.txt_Lot);
                        }
                    // This check stands outside the else chain above, so Return or Down always
                    // moves focus on: to the case field if it is enabled, else to the count field.
                    if ((e.KeyCode.ToString() == Keys.Return.ToString()) || (e.KeyCode.ToString() == "Down"))
                        if (this.txt_Case.Enabled)
                        {
                            this.txt_Case.Focus();
                            this.txt_Case.SelectAll();
                        }
                        else
                        {
                            this.txt_ConNum.Focus();
                            this.txt_ConNum.SelectAll();
                        }
        }
        private void btn_MendMix_Click(object sender, System.EventArgs e)
        {
            // Panels 1 to 3 are disabled while the mix window is open, so this form accepts no
            // input in the meantime. The urgent flag, cf and this form are handed to
            // SetDefaultNumber with screen code 3.
            Class_Frm.FMixWare.Show();
            this.panel1.Enabled = false;
            this.panel2.Enabled = false;
            this.panel3.Enabled = false;
            Class_Frm.FMixWare.SetDefaultNumber(3, urgentConfirm, cf, this);
        }
        
        /// <summary>
        /// 药品完整性选择单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Left Shift, F5 and F4 are exclusive. The Up, Right and Return checks after them are
            // separate if statements and are tested on every key.
            if (e.KeyCode.ToString() == "LShiftKey")
            {
               Class_Frm.dataLayer.ReadInWrongPlace(this.txt_Case);
            }
            else
                if (e.KeyCode.ToString() =="F5")//补印
                {
                    Class_Frm.dataLayer.rePrint();
                }
                else
                    if (e.KeyCode.ToString() == "F4")//重印
                    {
                        if (canPrint)
                            Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
                        canPrint = false;
                        this.txt_Case.SelectAll();
                        this.txt_Case.Focus();
                    }
            // Up goes to the lot combo when it is shown and enabled, else to txt_Lot when it is
            // editable and visible. Otherwise focus stays here.
            if (e.KeyCode.ToString() == "Up")
                if (this.comboBox2.Enabled && this.comboBox2.Visible)
                {
                    this.comboBox2.Focus();
                }
                else
                    if (this.txt_Lot.ReadOnly == false && this.txt_Lot.Visible)
                    {
                        this.txt_Lot.Focus();
                        this.txt_Lot.SelectAll();
                    }
            // Right moves to the count field only when it is enabled.
            if (e.KeyCode.ToString() == "Right" && this.txt_ConNum.Enabled)
            {
                this.txt_ConNum.Focus();
                this.txt_ConNum.SelectAll();
            }
            // Return goes forward to the count field. If that is disabled, it wraps back to an
            // editable, visible lot text box.
            if (e.KeyCode.ToString() == Keys.Return.ToString())
                if (this.txt_ConNum.Enabled)
                {
                    this.txt_ConNum.Focus();
                    this.txt_ConNum.SelectAll();
                }
                else
                {
                    if (this.txt_Lot.ReadOnly == false && this.txt_Lot.Visible)
                    {
                        this.txt_Lot.Focus();
                        this.txt_Lot.SelectAll();
                    }
                }
        }
        /// <summary>
        /// 药品件数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Follows the same Shift, F5 and F4 pattern as the case field, with its own focus
            // moves after it.
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                Class_Frm.dataLayer.ReadInWrongPlace(this.txt_ConNum);
            }
            else
                if (e.KeyCode.ToString() == "F5")//补印
                {
                    Class_Frm.dataLayer.rePrint();
                }
                else
                    if (e.KeyCode.ToString() == "F4")//重印
                    {
                        if (canPrint)
                            Class_Frm.dataLayer.SendPrintFile(printContent, false, isCheck);
                        canPrint = false;
                        this.txt_ConNum.SelectAll();
                        this.txt_ConNum.Focus();
                    }
            // Unlike the case field, Up here skips the lot combo and goes only to an editable,
            // visible txt_Lot.
            if (e.KeyCode.ToString() == "Up")
                if (this.txt_Lot.ReadOnly == false && this.txt_Lot.Visible)
                {
                    this.txt_Lot.Focus();
                    this.txt_Lot.SelectAll();
                }
            // Left goes back to the case field only when it is enabled.
            if ((e.KeyCode.ToString() == "Left") && (this.txt_Case.Enabled))
            {
                this.txt_Case.Focus();
                this.txt_Case.SelectAll();
            }
            // Return wraps back to an editable lot text box first, else to the case field. If
            // neither is available, focus stays on the count field.
            if (e.KeyCode.ToString() == Keys.Return.ToString())
                if (this.txt_Lot.ReadOnly == false && this.txt_Lot.Visible)
                {
                    this.txt_Lot.Focus();
                    this.txt_Lot.SelectAll();
                }
                else
                    if (this.txt_Case.Enabled)
                    {
                        this.txt_Case.Focus();
                        this.txt_Case.SelectAll();
                    }
        }
        #endregion  
    }
}
