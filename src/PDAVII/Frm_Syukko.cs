/*
 * Runs the outbound-work screen of a handheld terminal. It derives from BaseForm, takes its
 * controls, state flags and work helpers from there, and mostly wires events to those helpers with
 * the argument 2. LoadIn is the entry call that sets the mode title and fills the instruction
 * list. After that, the scan fields hand focus to one another on Return and the arrow keys,
 * skipping fields that are disabled or read-only. Every input field shares the same F5 reprint and
 * F4 one-shot print handling, guarded by the shared canPrint flag that F4 and btn_End clear.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDAVII
{
    /// <summary>
    /// isCheck, urgentConfirm, isMaster, canPrint, printContent, lotArray and cf are used here
    /// without being declared in this class, so they come from BaseForm and are shared with its
    /// helper methods.
    /// </summary>
    public class Frm_Syukko : PDAVII.BaseForm
    {
        public Frm_Syukko()
        {
            // Runs first so the handlers, colours and default title are attached before the lot
            // controls are set below.
            this.InitializeComponentEx();
            // Lot entry is locked when the form is built: the lot box is visible but read-only and
            // the lot combo is disabled, and nothing in this class makes txt_Lot or txt_period
            // writable again.
            this.txt_Lot.Visible = true;
            this.comboBox2.Enabled = false;
            this.txt_Lot.ReadOnly = true;
            this.txt_period.ReadOnly = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates no controls; it only adds event handlers, background colours and the default
        /// title to the BaseForm controls. comboBox2 gets both a KeyDown and a SelectedIndexChanged
        /// handler, so choosing a lot also refreshes the quantity box.
        /// </summary>
        private void InitializeComponentEx()
        {
            // 
            // btn_Stop
            // 
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            // 
            // btn_Urgent
            // 
            this.btn_Urgent.Click += new System.EventHandler(this.btn_Urgent_Click);
            // 
            // btn_End
            //
            this.btn_End.Click += new System.EventHandler(this.btn_End_Click);
            //
            // btn_Skip
            //
            this.btn_Skip.Click += new System.EventHandler(this.btn_Skip_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            //
            // pnl_Master
            //
            this.pnl_Master.BackColor = System.Drawing.Color.Turquoise;

            // 
            // txt_Shelf
            // 
            this.txt_Shelf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Shelf_KeyDown);
            // 
            // comboBox2
            // 
            this.comboBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox2_KeyDown);
            // 
            // comboBox1
            // 
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            // 
            // comboBox3
            // 
            this.comboBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox3_KeyDown);
            // 
            // btn_Sel
            // 
            this.btn_Sel.Click += new System.EventHandler(this.btn_Sel_Click);
            // 
            // txt_ConNum
            // 
            this.txt_ConNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ConNum_KeyDown);
            // 
            // btn_Next
            // 
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // txt_Case
            // 
            this.txt_Case.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Case_KeyDown);
            // 
            // txt_ItemNo
            // 
            this.txt_ItemNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_ItemNo_KeyDown);
            // 
            // txt_OrderNo
            // 
            this.txt_OrderNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_OrderNo_KeyDown);
            // 
            // btn_Former
            // 
            this.btn_Former.Click += new System.EventHandler(this.btn_Former_Click);
            // 
            // btn_Latter
            // 
            this.btn_Latter.Click += new System.EventHandler(this.btn_Latter_Click);
            // 
            // Frm_Syukko
            //
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            //
            // txt_Check
            //
            this.txt_Check.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Check_KeyDown);
            //
            // txt_LotCheck
            //
            this.txt_LotCheck.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LotCheck_KeyDown);
            //
            // btn_MendMix
            //
            this.btn_MendMix.Click += new System.EventHandler(this.btn_MendMix_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.Text = "予約出庫";
        }
        #endregion

        /// <summary>
        /// 確認検品の時に使用
        /// </summary>
        /// <param name="isCheck"></param>
        public void LoadIn(bool isCheck)
        {
            // Stored first because every F4 handler later passes isCheck to SendPrintFile.
            // Inspection outranks the urgent flag: with isCheck true the title is inspection even
            // when urgentConfirm is true.
            this.isCheck = isCheck;
            //検品の場合
            if (isCheck)
            {
                //画面を出庫検品モードにする
                this.label16.Text = "出庫検品";
            }
            //緊急が解除されていて、検品でない場合
            else if (urgentConfirm == false)
            {
                //画面を予約出庫モードにする
                this.label16.Text = "予約出庫";
            }
            else
            {
                //画面を緊急出庫モードにする
                this.label16.Text = "緊急出庫";
            }

            //保管指示No.のデータを取得る
            //空なら、処理を継続する
            if (Class_Frm.dataLayer.SetComboBox(comboBox1, 1, 0) > 0)
            {
                // The first instruction is selected only when SetComboBox reports at least one
                // entry, because setting SelectedIndex to 0 on an empty ComboBox throws
                // ArgumentOutOfRangeException; an empty list leaves the box blank and loading goes
                // on.
                this.comboBox1.SelectedIndex = 0;
            }

            //プリンタのボタンの状態を設定する
            this.GetBarcodePre(2);

            //ボタンの上書きを行う
            this.ChangeName(2);

            //混在状態を更新する
            Class_Frm.FMixWare.ChangeName();
        }
        //出庫可能品表示関数
        private void btn_Sel_Click(object sender, System.EventArgs e)
        {
            //出庫作業フォーム選択・出庫可製品出力処理
            DoSelectWare("22", "21", 2);
        }

        /// <summary>
        /// With isMaster true the stop is confirmed first; with isMaster false GetStop("2") runs at
        /// once with no prompt.
        /// </summary>
        private void btn_Stop_Click(object sender, System.EventArgs e)
        {
            //在庫訂正済み+緊急のモード
            if (isMaster)
            {

                //データの削除の確認のメッセージを返す
                //削除を許可
                if (HTdevProj.Common.ConfirmMsg("指定した製品強制的に緊急出庫終了しますか？"))
                {
                    //中止処理
                    this.GetStop("2");
                }
                //削除を拒否
                //現在の作業中のテキストボックスに入力カーソルを合わせる
                else
                {
                    // When the stop is declined, focus returns to the case box if it is enabled,
                    // otherwise to txt_ConNum, with its text selected so the next scan replaces
                    // it.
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
            //繰り返し無し
            else
            {
                //中止処理
                this.GetStop("2");
            }
        }
        /// <summary>
        /// 緊急検品終了処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_End_Click(object sender, System.EventArgs e)
        {
            // Cleared before leaving so that a pending label cannot be sent by an F4 press after
            // the screen is shown again; the form is only hidden, so its other state stays as it
            // was.
            canPrint = false;

            //メニュー画面を開く
            Class_Frm.FMenu.Show();


            //作業画面を申刻
            Class_Frm.FSyukko.Hide();

        }
        /// <summary>
        /// 緊急ボタン押下時の処理を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Urgent_Click(object sender, System.EventArgs e)
        {
            // The lot list is emptied and locked before DoUrgentPress runs, so lots loaded for the
            // previous item are not offered in urgent mode.
            comboBox2.Items.Clear();
            this.comboBox2.Enabled = false;

            //緊急ボタン押下処理
            this.DoUrgentPress(2);
        }
        //ｵｰﾀﾞNo.が入力された時の処理
        private void txt_OrderNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Every key press is forwarded by its KeyCode name, not only Return, together with a
            // code string and 2; the helper decides what the key means.
            this.DoOrderNo(Define.cConst.Pstock_outB, 2, e.KeyCode.ToString());
        }

        //品目が入力された時の処理
        private void txt_ItemNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Same pattern as the order box, with code "21" for the typed item number.
            this.DoItemNo("21", 2, e.KeyCode.ToString());
        }

        //ｺﾝﾎﾞを選択した時
        private void comboBox3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Uses the same "21" code as the item box, but goes through the combo-box variant of
            // the helper.
            this.DoComBoItemNo("21", 2, e.KeyCode.ToString());
        }

        private void btn_Confirm_Click(object sender, System.EventArgs e)
        {
            //検品が成功している場合
            //緊急ではない場合
            //次の棚を送る
            if (this.Confirm(Define.cConst.Pstockout_data, Define.cConst.emPstockout_data, 1, false) > 0 && urgentConfirm == false)
            {
                // GetNext runs only when Confirm returns a positive count and the screen is not in
                // urgent mode. When urgent mode is on, or when Confirm returns zero or less, the
                // screen stays on the current entry.
                this.GetNext(Define.cConst.Pstock_out, 2);
            }
        }

        private void comboBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //テキストボックス入力が出来ない時

            if (e.KeyCode.ToString() == Keys.Return.ToString() |
                e.KeyCode.ToString() == "LShiftKey")
            {
                // Return or LShiftKey moves focus to the item box; both tests are evaluated by the
                // non-short-circuit | but neither has a side effect.
                this.txt_ItemNo.Focus();
                this.txt_ItemNo.SelectAll();
            }

            if (e.KeyCode.ToString() == "F5")
            {
                //背負い型printerのみ
                Class_Frm.dataLayer.rePrint();
                // F5 calls rePrint and returns without moving focus, the same in every input field
                // of this screen.
                return;
            }

            if (e.KeyCode.ToString() == "F4")
            {
                if (canPrint)
                {
                    // printContent is sent only while canPrint is true, and canPrint is then
                    // cleared in every case, so one label goes out at most once. A second F4 does
                    // nothing until canPrint is set true again.
                    Class_Frm.dataLayer.SendPrintFile(this.printContent, false, isCheck);
                }
                canPrint = false;
                this.comboBox1.Focus();
                return;
            }
        }

        private void comboBox2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                // LShiftKey hands this combo to ReadInWrongPlace. Unlike the case and txt_ConNum
                // handlers it does not return, but no later test matches LShiftKey, so nothing
                // else runs.
                Class_Frm.dataLayer.ReadInWrongPlace(this.comboBox2);
            }

            if (e.KeyCode.ToString() == "F5")
            {
                //背負い型printerのみ
                Class_Frm.dataLayer.rePrint();
                return;
            }

            if (e.KeyCode.ToString() == "F4")
            {
                if (canPrint)
                {
                    Class_Frm.dataLayer.SendPrintFile(this.printContent, false, isCheck);
                }
                canPrint = false;
                this.comboBox2.Focus();
                return;
            }

            if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                // Return moves to the first enabled box in the order shelf, case, txt_ConNum;
                // txt_ConNum is the fallback and is not tested.
                if (txt_Shelf.Enabled)
                {
                    this.txt_Shelf.Focus();
                    this.txt_Shelf.SelectAll();
                    return;
                }
                if (txt_Case.Enabled)
                {
                    this.txt_Case.Focus();
                    this.txt_Case.SelectAll();
                    return;
                }

                this.txt_ConNum.Focus();
                this.txt_ConNum.SelectAll();
                return;
            }
        }

        private void txt_Shelf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                // Same LShiftKey handling as the lot combo: no return, and no later branch
                // matches.
                Class_Frm.dataLayer.ReadInWrongPlace(this.txt_Shelf);
            }

            if (e.KeyCode.ToString() == "F5")
            {
                //背負い型printerのみ
                Class_Frm.dataLayer.rePrint();
                return;
            }

            if (e.KeyCode.ToString() == "F4")
            {
                if (canPrint)
                {
                    Class_Frm.dataLayer.SendPrintFile(this.printContent, false, isCheck);
                }
                canPrint = false;
                this.txt_Shelf.Focus();
                return;
            }

            if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                // Return and Down behave alike: to the case box when it is enabled, otherwise to
                // txt_ConNum.
                if (txt_Case.Enabled)
                {
                    this.txt_Case.Focus();
                    this.txt_Case.SelectAll();
                    return;
                }

                this.txt_ConNum.Focus();
                this.txt_ConNum.SelectAll();
                return;
            }

            if (e.KeyCode.ToString() == "Up")
            {
                // Up goes back to the lot combo only when it is enabled; otherwise the key does
                // nothing here.
                if (this.comboBox2.Enabled)
                {
                    this.comboBox2.Focus();
                    return;
                }
            }
            else if (e.KeyCode.ToString() == "Down")
            {
                if (txt_Case.Enabled)
                {
                    this.txt_Case.Focus();
                    this.txt_Case.SelectAll();
                    return;
                }

                this.txt_ConNum.Focus();
                this.txt_ConNum.SelectAll();
                return;
            }
        }

        private void txt_Case_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //ラベル読み込みの場合、何もしない
            //ラベルを読めないと即エラー
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                // Here LShiftKey returns right after ReadInWrongPlace, so no other branch can run.
                Class_Frm.dataLayer.ReadInWrongPlace(this.txt_Case);
                return;
            }

            if (e.KeyCode.ToString() == "F5")
            {
                //背負い型printerのみ
                Class_Frm.dataLayer.rePrint();
                return;
            }

            if (e.KeyCode.ToString() == "F4")
            {
                if (canPrint)
                {
                    Class_Frm.dataLayer.SendPrintFile(this.printContent, false, isCheck);
                }
                canPrint = false;
                // SelectAll is called before Focus here, the reverse of the other fields; the text
                // ends up selected either way.
                this.txt_Case.SelectAll();
                this.txt_Case.Focus();
                return;
            }

            //右キーを押された場合
            if (e.KeyCode.ToString() == "Right")
            {
                //製造Noボックスに、入力カーソルを合わせる
                if (this.txt_ConNum.Enabled)
                {
                    // Right moves only to an enabled txt_ConNum; otherwise focus stays in the case
                    // box.
                    this.txt_ConNum.Focus();
                    this.txt_ConNum.SelectAll();
                    return;
                }
                return;
            }

            //矢印キーを押された時場合（上）
            if (e.KeyCode.ToString() == "Up")
            {
                //棚
                //フレコンの場合は入力できないため、棚にカーソルはあたらない
                if (this.txt_Shelf.ReadOnly == false)
                {
                    // Up tests the shelf box by ReadOnly rather than Enabled and falls back to an
                    // enabled lot combo; if neither qualifies, focus stays.
                    this.txt_Shelf.Focus();
                    this.txt_Shelf.SelectAll();
                    return;
                }

                //ロット
                if (this.comboBox2.Enabled)
                {
                    this.comboBox2.Focus();
                    return;
                }

                return;
            }
            //Enterキーが押された時
            else if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                //製造Noボックスに、入力カーソルを合わせる
                if (this.txt_ConNum.Enabled)
                {
                    // Return prefers txt_ConNum, then a writable shelf box, then the lot combo;
                    // when none qualifies, the final return leaves focus where it is.
                    this.txt_ConNum.Focus();
                    this.txt_ConNum.SelectAll();
                    return;
                }

                //棚
                //フレコンの場合は入力できないため、棚にカーソルはあたらない
                if (this.txt_Shelf.ReadOnly == false)
                {
                    this.txt_Shelf.Focus();
                    this.txt_Shelf.SelectAll();
                    return;
                }

                //ロット
                if (this.comboBox2.Enabled)
                {
                    this.comboBox2.Focus();
                    return;
                }

                return;
            }
        }
        private void btn_Next_Click(object sender, System.EventArgs e)
        {
            // Passes 2, like every other helper call on this form.
            this.DoBtnNextClick(2);
        }

        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //ロット選択に入力があれば
            if (Class_Frm.dataLayer.systemParam[2].lotNo == "1")
            {
                // The combo's SelectedIndex is used directly as the lotArray index, so the combo
                // items must stay in the same order as lotArray.
                Define.cMasterData indexLot = (Define.cMasterData)lotArray.getItem(comboBox2.SelectedIndex);

                string wk_LotSum = indexLot.name;
                double wk_Sum;

                if (wk_LotSum == "")
                {
                    // An empty name skips the conversion and shows zero in the same number of
                    // decimals.
                    wk_Sum = 0;
                }
                else
                {
                    //数量が入力されていた場合
                    //369データ数量を重量に変換する
                    wk_Sum = HTdevProj.Common.StringConvDbl(wk_LotSum) / Math.Pow(10, Class_Frm.dataLayer.systemParam[0].point);
                }

                // The name holds the quantity as an integer scaled by 10 to the power of
                // systemParam[0].point, and the same point sets the decimals shown. With point 2,
                // "12345" becomes 123.45 and is shown as "123.45", and an empty name shows "0.00".
                this.txt_sum.Text = wk_Sum.ToString("F" + Class_Frm.dataLayer.systemParam[0].point.ToString());
            }
        }

        private void txt_ConNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //ラベル読み込みの場合、何もしない
            //ラベルを読めないと即エラー
            if (e.KeyCode.ToString() == "LShiftKey")
            {
                // LShiftKey returns right after ReadInWrongPlace, as in the case box.
                Class_Frm.dataLayer.ReadInWrongPlace(this.txt_ConNum);
                return;
            }

            if (e.KeyCode.ToString() == "F5")
            {
                //背負い型printerのみ
                Class_Frm.dataLayer.rePrint();
                return;
            }

            if (e.KeyCode.ToString() == "F4")
            {
                if (canPrint)
                {
                    Class_Frm.dataLayer.SendPrintFile(this.printContent, false, isCheck);
                }
                canPrint = false;
                this.txt_ConNum.SelectAll();
                this.txt_ConNum.Focus();
                return;
            }

            //左キーが押された場合
            if (e.KeyCode.ToString() == "Left")
            {
                //ケース数
                if (this.txt_Case.Enabled)
                {
                    // Left moves only to an enabled case box; otherwise focus stays here.
                    this.txt_Case.Focus();
                    this.txt_Case.SelectAll();
                    return;
                }
                return;
            }

            //矢印キーを押された時場合（上）
            if (e.KeyCode.ToString() == "Up")
            {
                //棚
                //フレコンの場合は入力できないため、棚にカーソルはあたらない
                if (this.txt_Shelf.ReadOnly == false)
                {
                    // Up uses the same order as in the case box: a writable shelf box first, then
                    // an enabled lot combo.
                    this.txt_Shelf.Focus();
                    this.txt_Shelf.SelectAll();
                    return;
                }

                //ロット
                if (this.comboBox2.Enabled)
                {
                    this.comboBox2.Focus();
                    return;
                }

                return;
            }
            //Enterキーが押された時
            else if (e.KeyCode.ToString() == Keys.Return.ToString())
            {
                //ロット
                //検品画面では、ハンディで入力するためできない
                if (this.comboBox2.Enabled)
                {
                    // Return uses a different order from the case box: lot combo first, then a
                    // writable shelf box, then the case box.
                    this.comboBox2.Focus();
                    return;
                }

                //棚
                //フレコンの場合は入力できないため、棚にカーソルはあたらない
                if (this.txt_Shelf.ReadOnly == false)
                {
                    this.txt_Shelf.Focus();
                    this.txt_Shelf.SelectAll();
                    return;
                }

                //ケース数
                if (this.txt_Case.Enabled)
                {
                    this.txt_Case.Focus();
                    this.txt_Case.SelectAll();
                    return;
                }

                // With no other target, focus stays here and the text is selected again so the
                // next scan overwrites it.
                this.txt_ConNum.Focus();
                this.txt_ConNum.SelectAll();
            }
        }

        private void btn_Former_Click(object sender, System.EventArgs e)
        {
            // Both view buttons call DoViewButtonFnV with 2; they differ only in the string "0" or
            // "1".
            this.DoViewButtonFnV(2, "0");
        }

        private void btn_Latter_Click(object sender, System.EventArgs e)
        {
            this.DoViewButtonFnV(2, "1");
        }

        private void btn_Skip_Click(object sender, System.EventArgs e)
        {
            // Skip passes false to InvisibleCheck and does nothing else.
            this.InvisibleCheck(false);
        }

        private void txt_Check_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bool needCheckLot = false;
            // needCheckLot is true only when checkPro is exactly "2"; any other value, including an
            // empty one, leaves it false.
            if (Class_Frm.dataLayer.systemParam[2].checkPro == "2") { needCheckLot = true; }

            // Checks the scan in txt_Check against txt_ItemNo with the last flag false. The lot
            // check below compares txt_LotCheck with txt_Lot, with needCheckLot fixed at false and the
            // last flag true.
            this.CheckBarcode(e.KeyCode.ToString(), this.txt_Check, this.txt_ItemNo, needCheckLot, false);
        }

        private void txt_LotCheck_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.CheckBarcode(e.KeyCode.ToString(), this.txt_LotCheck, this.txt_Lot, false, true);
        }

        private void btn_MendMix_Click(object sender, System.EventArgs e)
        {
            Class_Frm.FMixWare.Show();
            // panel2 and panel3 are disabled after the fix screen is shown, so this form's inputs
            // cannot be used while that screen is open.
            this.panel2.Enabled = false;
            this.panel3.Enabled = false;
            // Passes 2, the current urgentConfirm value, cf and this form, so the fix screen gets
            // the current mode and a reference back to this form.
            Class_Frm.FMixWare.SetDefaultNumber(2, this.urgentConfirm, cf, this);
        }
    }
}
