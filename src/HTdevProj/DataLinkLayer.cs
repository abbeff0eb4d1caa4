/*
 * Sits between the handheld screens and the server link: each request method fills the pack header
 * with SetpackHead, runs one exchange through DoOneEvent or a paging loop, and turns the reply
 * into a structure with SeparateDataBlock. Replies that carry master lists go through InsertArray,
 * which parses fixed-width records into the cached buffers: reason buckets, warehouses, units,
 * workers, per-work system parameters, extra print fields and label names. The lookup and binding
 * methods only read those caches, so GetListData must have loaded the matching list before they
 * are used. The print methods write Shift-JIS label files as a format-name line plus one CSV data
 * line, build each in a temporary file, copy it into the data folder, and record the temporary
 * path in tempFileArray so that rePrint can copy it again and ClearAllLabel can delete it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using HTdevProj;
using PDAVII;
using Define;
using Tool;

namespace HTdevProj
{
    /// <summary>
    /// Holds every cache the screens share, so one instance must be used for both loading and
    /// lookup; in InsertArray the version check reads systemParam through Class_Frm.dataLayer
    /// instead of this instance.
    /// </summary>
    public class DataLinkLayer: PackLayer
    {
        //バッファ
        private ObjArray[] objArr;

        //マスタ出荷理由
        public ObjArray masterArr;

        //システムバッファ
        private ObjArray[] sysArray;

        //作業者バッファ
        private ObjArray IDArray;

        //単位バッファ
        private ObjArray UnitArray;

        //テンポラリファイルバッファ
        private ObjArray tempFileArray;

        //システムパラレータ
        public cSystemParam[] systemParam;

        //名称テーブル
        public string[] labelName;

        //マスタリーブ数
        private int leaveNum;

        //インスタンス
        public DataLinkLayer()
        {
            // objArr holds three reason buckets; InsertArray sorts each record by the first
            // character of its id, '1' into bucket 0, '2' into bucket 1 and any other character
            // into bucket 2.
            objArr = new ObjArray[3];
            UnitArray = new ObjArray();
            for (int i = 0; i < 3; i++) { objArr[i] = new ObjArray(); }

            masterArr = new ObjArray();

            // sysArray has one list of extra print-field definitions (cRandomData) per work number
            // 1 to 6, stored at work number minus one.
            sysArray = new ObjArray[6];
            for (int i = 0; i < 6; i++) { sysArray[i] = new ObjArray(); }

            IDArray = new ObjArray();

            tempFileArray = new ObjArray();

            // systemParam is indexed the same way; SendPrintFile and PrintLabel also index it by
            // the label number 2 * type + urgent flag, so both uses share these six slots.
            systemParam = new cSystemParam[6];
            for (int i = 0; i < 6; i++) { systemParam[i] = new cSystemParam(); }

            // InsertArray fills only labelName[0] to [21]; slots 22 to 32 stay null, and so does
            // every slot until a label-name frame has been parsed.
            labelName = new string[33];

            // leaveNum counts master entries stored so far and is sent back as the start offset of
            // the next page when GetListData loads the Pleave_in list.
            leaveNum = 0;
        }

        /// <summary>
        /// サーバ時間をPDAにSetする
        /// </summary>
        public void SyncTime()
        {
            // Stays unset when the reply is null; the method then returns without touching the
            // clock.
            cTime timeStruct;
            //システムタイムを確認する
            cFrame revFrame = this.DoOneEvent(cConst.time);

            if (revFrame == null)
                return;

            // The cast requires SeparateDataBlock to return a cTime for a time reply; any other
            // object type would throw here.
            timeStruct = (cTime)SeparateDataBlock(revFrame);
            
            if (timeStruct != null)
            {
                // Only the date member of the reply is applied to the device clock.
                Common.SetSystemTime(timeStruct.date);
            }
        }

        ///<summary>
        /// 出庫データを送信する
        ///</summary>
        public int SendStop(string type, cStruct sendStruct, bool isUrgent)
        {
            // Nothing is sent for a null structure; -1 is the same failure code used when the
            // exchange fails.
            if (sendStruct == null)
                return -1;

            // SetStopHead fills the header from the structure and the urgent flag; it must run
            // before DoOneEvent, which sends that header.
            SetStopHead(type, sendStruct, isUrgent);
            cFrame revFrame = this.DoOneEvent(cConst.Pstop);

            if (revFrame == null)
                return -1;

            // Success needs the specific Rstop acknowledgement; a status frame or any other reply
            // ID counts as failure even though an answer came back.
            if (revFrame.sID != cConst.Rstop)
                return -1;

            return 1;
        }

        /// <summary>
        /// テーブールの情報を読み込む(仕様用)
        /// </summary>
        public cMasterItem GetMasterItem(string itemCode)
        {
            // A null code returns null without contacting the server, the same result as a failed
            // exchange.
            if (itemCode == null)
                return null;

            //packヘッダーのセット
            SetpackHead(itemCode, "", "", "", "");

            //一つを送れる
            cFrame revFrame = this.DoOneEvent(cConst.PmasterB);
            if (revFrame == null)
                return null;

            // Only the item code goes in the header; the four other fields are sent empty.
            return (cMasterItem)SeparateDataBlock(revFrame);
        }

        /// <summary>
        /// テーブールの情報を読み込む(出荷数)
        /// </summary>
        public baseStruct GetMasterHis(string itemCode, string masterNum, string mstHisType)
        {
            // The header carries the item code, the logged-in worker from Global.workerID, the
            // history type and the master number, in that order.
            if (itemCode == null)
                return null;

            SetpackHead(itemCode, Global.workerID, mstHisType, masterNum, "");
            cFrame revFrame = this.DoOneEvent(cConst.PmasterHis);

            if (revFrame == null)
                return null;

            // For history type "1" the raw reply frame is returned without separation, so callers
            // must check which of the two object types they received.
            if (mstHisType == "1")
            {
                return revFrame;
            }
            else
            {
                // Every other history type is separated and cast to cStruct.
                return (cStruct)SeparateDataBlock(revFrame);
            }
        }

        ///<summary>
        /// 入出庫完成データを送信する
        ///</summary>
        public int GetFullBaseData(string idcode, cStruct sStruct , string caseNo, string normalType)
        {
            // The header is built from the structure: LM2, the first two characters of self_no,
            // Lot2 fitted to 8 characters with normalType appended, and the case number. sStruct
            // is read without a null test, so it must be non-null.
            SetpackHead(sStruct.LM2, Common.SubString(sStruct.self_no, 0, 2), Common.FormatString(sStruct.Lot2 , 8) + normalType, caseNo, "");
            cFrame revFrame = this.DoOneEvent(idcode);

            // Only a null reply fails; unlike SendStop the reply ID is not checked, so any answer
            // counts as 1.
            if (revFrame == null)
                return -1;

            return 1;
        }

        /// <summary>
        /// 出荷完了チェックデータを取得する
        /// </summary>
        public cCheckOrderInfo GetCheckLeaveData(string OrderNo, string ShipNo, string type)
        {
            //Packヘッダーをセットする
            SetpackHead(OrderNo, type, ShipNo, "", "");

            // The header order here is order number, type, shipment number, unlike the parameter
            // order of the method.
            cFrame revFrame = this.DoOneEvent(cConst.Pcheck_order);
            if (revFrame == null)
                return null;

            // A null reply gives null; otherwise the separated block is cast to cCheckOrderInfo.
            return (cCheckOrderInfo)SeparateDataBlock(revFrame);
        }

        /// <summary>
        /// 仕様/入出庫/出荷/検数データを読み込む
        /// </summary>
        public cStruct GetPDAOrderData(int type, string ItemNo, string OrderNo, string ShipMentNo, string shelfNo , bool isCheck)
        {
            //送信したいデータ
            cStruct csStruct;

            //受信したデータ
            cFrame revFrame;

            //IDの取得
            string strID = "";
            string checkstr;
            // The check flag travels as the single character "1" or "0" in the fifth header field.
            if (isCheck)
                checkstr = "1";
            else
                checkstr = "0";

            // Only types 0, 1 and 3 choose an ID; type 2 or any other value leaves strID empty,
            // and the request is still sent with that empty ID.
            switch (type)
            {
                case 0:
                    strID = cConst.Prandom_in;
                    break;
                case 1:
                    strID = cConst.Prandom_out;
                    break;
                case 3:
                    strID = cConst.Prandom_check;
                    break;
            }

            //packヘッダーのセット
            SetpackHead(ItemNo, OrderNo, ShipMentNo, shelfNo, checkstr);

            //ソケット送信
            revFrame = this.DoOneEvent(strID);

            // A failed exchange gives null, and so does a null block from SeparateDataBlock.
            if (revFrame == null)
                return null;

            //送信データブロック
            csStruct = (cStruct)SeparateDataBlock(revFrame);

            // The result is the cast reply block; its fields depend on which of the three request
            // IDs was sent.
            return csStruct;
        }

        /// <summary>
        /// 検索データを抽出する
        /// </summary>
        public cFrame GetSearchData(string idcode, string searchStr)
        {
            //packヘッダーのセット
            SetpackHead(searchStr, "", "", "", "");

            //受信したデータ
            return this.DoOneEvent(idcode);
        }

        /// <summary>
        /// バーコード読込されたデータを抽出する
        /// </summary>
        public cStruct GetBCRData(string idcode, string sendData, string type, bool isCheck)
        {
            //送信したいデータ
            cStruct csStruct;

            //受信したデータ
            cFrame revFrame;

            // Same "1"/"0" flag as GetPDAOrderData, but here it goes in the third header field
            // after the scanned data and the type.
            string checkstr;
            if (isCheck)
                checkstr = "1";
            else
                checkstr = "0";

            //packヘッダーのセット
            SetpackHead(sendData, type, checkstr, "", "");

            //ソケット送信
            revFrame = this.DoOneEvent(idcode);

            // The request ID comes from the caller, so one method serves every barcode lookup and
            // the reply is cast to cStruct whatever ID was used.
            if (revFrame == null)
                return null;

            //送信データブロック
            csStruct = (cStruct)SeparateDataBlock(revFrame);
            
            return csStruct;
        }

        /// <summary>
        /// 出荷仮データをPDAにバインドする
        /// </summary>
        public cStruct GetViewData(string orderNo, string itemNo, int type, string indexNo , string position , string wareNo , bool isCheck)
        {
            //得られたIDコード文字列
            string idCode;

            //送信したいデータ
            cStruct csStruct;
            cFrame revFrame;

            // The fifth header field combines the warehouse number fitted to 2 characters by
            // Common.FormatString with the check flag, giving three characters such as warehouse
            // plus "1".
            string checkstr;
            if (isCheck)
                checkstr = Common.FormatString(wareNo, 2) + "1";
            else
                checkstr = Common.FormatString(wareNo, 2) + "0";

            // Only type 1 (Pshow_inList) and type 2 (Pshow_outList) are accepted; any other type
            // returns null before anything is sent.
            if (type == 1)
            {
                idCode = cConst.Pshow_inList;
            }
            else if (type == 2)
            {
                idCode = cConst.Pshow_outList;
            }
            else
                return null;

            //packヘッダーのセット
            SetpackHead(orderNo, itemNo, indexNo, position , checkstr);

            //送信
            revFrame = this.DoOneEvent(idCode);

            // A null reply returns null; otherwise the block is separated into a cStruct for the
            // caller.
            if (revFrame == null)
                return null;

            //送信データブロック
            csStruct = (cStruct)SeparateDataBlock(revFrame);
            // The returned structure comes straight from SeparateDataBlock; nothing here validates
            // its fields.
            return csStruct;
        }

        /// <summary>
        /// 個数のデータをチェックしてセットする
        /// </summary>
        public int SetCheckLot(string idcode, ObjArray MixArray, cStruct cf)
        {
            // Pages through the server list: each round sends cf with a resume key in space2,
            // parses the reply into MixArray and stops once a page comes back short.
            cFrame revFrame;
            bool ifMore = true;
            // The array is emptied first so the result holds only this run's rows and the first
            // key is the all-zero start key.
            MixArray.clearAll();
            while (ifMore)
            {
                if (MixArray.Length == 0)
                {
                    // An empty array asks from the start with the key "00000000".
                    cf.space2 = "00000000";
                }
                else
                {
                    cSaveMixData sendMix = new cSaveMixData();
                    // Later rounds resume after the last stored row by sending its index as 8
                    // digits, so index 123 becomes "00000123".
                    sendMix = (cSaveMixData)MixArray.getItem(MixArray.Length - 1);
                    cf.space2 = sendMix.index.ToString("D8");
                }

                //送信データの準備
                SendString = MakeDataBlock(cf, idcode);

                //送信する
                if (SendSockData(true))
                    Global.connect = true;
                else
                {
                    // Global.connect records the link state for the rest of the program; a send
                    // failure ends the loop with -1.
                    Global.connect = false;
                    return -1;
                }

                //リターンデーターの受信
                revFrame = ReceiveSockData(true);

                // A status frame means the server rejected the request; rows already added to
                // MixArray stay there.
                if (revFrame == null || revFrame.sID == cConst.LMstatus)
                    return -1;

                //バッファに入れる
                int retInt = InsertArray(revFrame, MixArray);

                // A reply with 0 to 14 rows is the last page, and the total collected so far is
                // returned; for example pages of 15, 15 and 7 rows return 37. Only a count in that
                // range ends the loop with a result.
                if (retInt >= 0 && retInt < 15)
                    return MixArray.Length;
            }

            // After a return inside the loop this line is reached only if ifMore changes, which
            // the loop body never does.
            return -1;
        }

        /// <summary>
        /// 個数のデータをチェックしてセットする
        /// </summary>
        public int SetMixLot(string idcode, ObjArray MixArray, cStruct cf)
        {
            // Same paging scheme as SetCheckLot, but the resume key is the composite of the last
            // row that InsertArray stored in LastMixData.
            cFrame revFrame;
            bool ifMore = true;
            // Clearing first makes the first round send the start key built from zeros and
            // padding.
            MixArray.clearAll();
            int tmpi = 0;

            while (ifMore)
            {
                if (MixArray.Length == 0)
                {
                    // The start key has four fixed-width parts: ten zero digits, 16 characters of
                    // padding, eight zero digits and 24 characters of padding, 58 characters in
                    // all.
                    cf.space2 = tmpi.ToString("D10") + Common.FormatString("", 16) + tmpi.ToString("D8") + Common.FormatString("", 24);
                }
                else
                {

                    // Resume key from the last parsed row: 10-character warehouse number, lot
                    // number fitted to 16, item count cut to an int and written as 8 digits (12.0
                    // becomes "00000012"), and input date fitted to 24.
                    cf.space2 = LastMixData.wareNo + Common.FormatString(LastMixData.lotNo, 16) + ((int)LastMixData.itemNum).ToString("D8") + Common.FormatString(LastMixData.inputDate, 24);
                }

                //送信データの準備
                SendString = MakeDataBlock(cf, idcode);

                //送信する
                if (SendSockData(true))
                    Global.connect = true;
                else
                {
                    // Same failure handling as SetCheckLot: the link flag is cleared and -1
                    // returned.
                    Global.connect = false;
                    return -1;
                }

                //リターンデーターの受信
                revFrame = ReceiveSockData(true);

                // A null reply or a status frame stops paging with -1.
                if (revFrame == null || revFrame.sID == cConst.LMstatus)
                    return -1;

                //バッファに入れる
                int retInt = InsertArray(revFrame, MixArray);

                // This list uses a page size of 10: a reply with 0 to 9 rows ends the loop and
                // returns the number of grouped entries in MixArray, which can be smaller than the
                // number of rows because rows are grouped by warehouse number.
                if (retInt >= 0 && retInt < 10)
                    return MixArray.Length;
            }
            return -1;
        }

        /// <summary>
        /// PDAリストデータを読み込む
        /// </summary>
        public void GetListData(string idcode, string type)
        {
            // type is the work number as text, "1" to "6", so its random-field list is emptied
            // before the reload appends to it; a null type leaves every list alone.
            if (type != null)
                sysArray[Common.StringConvInt(type) - 1].clearAll();

            //バッファに情報を読み込む
            switch (idcode)
            {
                //品目
                case cConst.Preason_in:
                    objArr[0].clearAll();
                    objArr[1].clearAll();
                    objArr[2].clearAll();
                    break;
                //倉庫
                case cConst.Pwarehouse_in:
                    warehouseArr.clearAll();
                    break;
                //マスタ
                case cConst.Pleave_in:
                    // The leave list also resets the paging offset so the first request starts at
                    // 0.
                    masterArr.clearAll();
                    leaveNum = 0;
                    break;
                //単位
                case cConst.Punit_in:
                    UnitArray.clearAll();
                    break;
            }

            //packヘッダーのセット
            if (idcode != cConst.Pleave_in)
            {
                // Every list except the leave list arrives in one reply, requested with the work
                // number as the only header field.
                SetpackHead(type, "", "", "", "");
                cFrame revFrame = this.DoOneEvent(idcode);

                if (revFrame == null)
                    return;

                // The parse result is not used; a rejected or malformed reply just leaves the
                // cleared cache empty.
                InsertArray(revFrame, null);
            }
            else
            {
                // The leave list arrives in pages: each request sends the current leaveNum, and
                // InsertArray raises it by the number of stored entries, so after a first page of
                // 20 entries the next header is "20".
                bool getMore = true;

                while (getMore)
                {
                    //packヘッダーのセット
                    SetpackHead(leaveNum.ToString(), "", "", "", "");

                    cFrame revFrame = this.DoOneEvent(idcode);

                    // A failed exchange stops loading; the pages already parsed remain in
                    // masterArr.
                    if (revFrame == null)
                        return;

                    if (revFrame != null)
                    {
                        // Leave and supplier frames are parsed and another page is requested; any
                        // other reply ID ends the loop.
                        if (revFrame.sID == cConst.leave_data || revFrame.sID == cConst.supplier_data)
                        {
                            InsertArray(revFrame, null);
                            continue;
                        }
                    }
                    // Reached for any reply that is not a data page, which marks the end of the
                    // list.
                    getMore = false;
                }
            }
        }

        /// <summary>
        /// システム情報のItem個数を返す
        /// </summary>
        public int SystemItemNum(int type)
        {
            // Uses a zero-based type from 0 to 5, unlike GetPageNum and AddRandomData, which take
            // 1 to 6; values outside the range give 0.
            if (type > 5 || type < 0)
                return 0;

            // The count is the number of field definitions parsed from the system frame for that
            // work number.
            return sysArray[type].Length;
        }

        /// <summary>
        /// システムリストのページ数を求める
        /// </summary>
        public int GetPageNum(int type)
        {
            // type is one-based here, 1 to 6, and mapped to sysArray[type - 1].
            if (type > 6 || type < 1)
                return 0;

            // An empty list has no pages, so 0 is returned instead of 1.
            if (sysArray[type - 1].Length == 0)
                return 0;

            //ページ数を返す
            int reVal = sysArray[type - 1].Length / cConst.pageItemNum;

            if (sysArray[type - 1].Length % cConst.pageItemNum > 0)
                reVal++;

            return reVal;
        }

        /// <summary>
        /// システムリストの６項目情報を得る
        /// </summary>
        public cRandomData GetRandomData(int type, int current, int item)
        {
            // type is zero-based, current is a one-based page and item a zero-based slot on that
            // page; with a page size of 6, page 2 slot 3 reads item (2 - 1) * 6 + 3 = 9. No range
            // check is made.
            return ((cRandomData)sysArray[type].getItem((current - 1) * cConst.pageItemNum + item));
        }

        /// <summary>
        /// ランダム情報を配列に入れる
        /// </summary>
        public void AddRandomData(string randomData, int type)
        {
            // A null string leaves all field values as they were.
            if (randomData == null)
                return;

            // type is the one-based work number; values outside 1 to 6 are ignored.
            if (type < 1 || type > 6)
                return;

            int j, ptr;
            cRandomData sData;

            //バッファから読み込む
            ptr = 0;
            // The string is cut into consecutive pieces sized by each definition's Length in list
            // order; with lengths 4 and 2, "ABCD12" sets the values "ABCD" and "12".
            for (j = 0; j < sysArray[type - 1].Length; j++)
            {
                sData = ((cRandomData)sysArray[type - 1].getItem(j));
                // A string shorter than the total length gives the later fields whatever
                // Common.SubString returns for an out-of-range cut.
                sData.data = Common.SubString(randomData, ptr, sData.Length);
                ptr += sData.Length;
            }
        }

        /// <summary>
        /// コンボボックスに倉庫情報をバインドする
        /// </summary>
        public int SetWareNo(ComboBox wareBox, int freeLocal, int mix)
        {
            // The box is emptied first, so it shows only the warehouses added by this call.
            wareBox.Items.Clear();

            for (int i = 0; i < warehouseArr.Length; i++)
            {
                cWareHouse wareStruct = (cWareHouse)warehouseArr.getItem(i);

                // A negative freeLocal or mix disables filtering and lists every warehouse code.
                if (freeLocal < 0 || mix < 0)
                {
                    wareBox.Items.Add(wareStruct.code.Trim());
                }
                else if (wareStruct.freeLocal == freeLocal && mix >= 0 && wareStruct.mix == mix)
                {
                        wareBox.Items.Add(wareStruct.code.Trim());
                }
            }
            // The return is the number of warehouses in the cache, not the number of items added
            // to the box.
            return warehouseArr.Length;
        }

        /// <summary>
        /// テキストボックスに倉庫情報をバインドする
        /// </summary>
        public int SetWareText(TextBox wareBox, Label wareName, int wareNum)
        {
            // wareNum is a one-based position; a number past the end clears the name label and
            // returns -1 without touching the code box.
            if (warehouseArr.Length < wareNum)
            {
                wareName.Text = "";
                return -1;
            }

            // Position wareNum maps to index wareNum - 1, so 1 shows the first warehouse.
            cWareHouse wareStruct = (cWareHouse)warehouseArr.getItem(wareNum - 1);
            wareName.Text = wareStruct.name;
            wareBox.Text = wareStruct.code;

            // On success the same position is returned to the caller.
            return wareNum;
        }

        /// <summary>
        /// コードで倉庫情報を検索する
        /// </summary>
        public String SearchWareHouse(string wareNo, int type)
        {
            // Only the stored code is trimmed, so wareNo must already be trimmed to match.
            for (int i = 0; i < warehouseArr.Length; i++)
            {
                cWareHouse wareStruct = (cWareHouse)warehouseArr.getItem(i);

                if (wareStruct.code.Trim() == wareNo)
                {
                    // type selects the field: 1 caseType, 2 name, 3 freeLocal as text, 4 mix as
                    // text; a match with any other type keeps scanning and ends with null.
                    if (type == 1)
                    {
                        return wareStruct.caseType;
                    }
                    else if (type == 2)
                    {
                        return wareStruct.name;
                    }
                    else if (type == 3)
                    {
                        return wareStruct.freeLocal.ToString();
                    }
                    else if (type == 4)
                    {
                        return wareStruct.mix.ToString();
                    }
                }
            }
            // null means no warehouse code matched or the type was outside 1 to 4.
            return null;
        }

        /// <summary>
        /// コードで倉庫フリーロケーションと混載を検索する
        /// </summary>
        public int SearchHWFreeOrMix(string wareNo, int type)
        {
            // Same trimmed-code match as SearchWareHouse but returns the numeric flag itself.
            for (int i = 0; i < warehouseArr.Length; i++)
            {
                cWareHouse wareStruct = (cWareHouse)warehouseArr.getItem(i);

                if (wareStruct.code.Trim() == wareNo)
                {
                    // type 0 returns freeLocal and type 1 returns mix; any other type returns 0.
                    if (type == 0)
                    {
                        return wareStruct.freeLocal;
                    }
                    else if(type == 1)
                    {
                        return wareStruct.mix;
                    }
                    else
                        return 0;
                }
            }
            // A missing warehouse also returns 0, so callers cannot tell it from a zero flag.
            return 0;
        }

        /// <summary>
        /// バージョン情報をチェックする
        /// </summary>
        public bool CheckVersion(string versString)
        {
            // Reads the version of work number 1 only; before any system frame arrives it is null
            // and the result is false.
            if (systemParam[0].version == null)
                return false;

            // The stored version is trimmed and compared exactly with the argument.
            if (systemParam[0].version.Trim() == versString)
                return true;

            return false;
        }

        /// <summary>
        /// 倉庫のクリスタル出力をチェックする
        /// </summary>
        public bool CheckWareHouse(string wareHouse)
        {
            // Returns true for any warehouse name; the argument is not read.
            return true;
        }

        /// <summary>
        /// データを受信して、各バッファにデータを挿入する
        /// </summary>
        public int InsertArray(cFrame revFrame, ObjArray SetArray)
        {
            // Parses one reply by frame ID into the matching cache and returns 1 on success, -1 on
            // a short or inconsistent frame, or the row count for the two lot-detail frames.
            int i, j, k, leng;
            int tmpi = 0;

            // A null frame is rejected before its ID is read.
            if (revFrame == null)
                return -1;

            //システム情報を格納
            if (revFrame.sID == cConst.Rsystem)
            {
                // sData layout: single flags at offsets 2 and 4 to 7, the work number at 3, a
                // 4-digit maximum print count at 8, a 4-character version at 12, flags at 16 and
                // 17, a digit at 18, and field definitions from offset 20.
                tmpi = 0;

                //長さが足りなければ無視する
                if (Common.GetStringLen(revFrame.sData) < 19)
                    return -1;

                //作業No
                tmpi = Common.StringConvInt(Common.SubString(revFrame.sData, 3, 1));

                //発行Noが可変なら無視
                if (tmpi < 1 || tmpi > 6)
                    return -1;

                systemParam[tmpi - 1].lotNo = Common.SubString(revFrame.sData, 2, 1);
                systemParam[tmpi - 1].checkPro = Common.SubString(revFrame.sData, 4, 1);
                systemParam[tmpi - 1].isPrint = Common.SubString(revFrame.sData, 5, 1);
                systemParam[tmpi - 1].isShip = Common.SubString(revFrame.sData, 6, 1);
                systemParam[tmpi - 1].ifLog = Common.SubString(revFrame.sData, 7, 1);
                // The maximum print count later caps the count written into each label file by
                // PrintLabel.
                systemParam[tmpi - 1].maxPtNum = Common.StringConvInt(Common.SubString(revFrame.sData, 8, 4));
                systemParam[tmpi - 1].version = Common.SubString(revFrame.sData, 12, 4);
                systemParam[tmpi - 1].remainedPrint = Common.SubString(revFrame.sData, 16, 1);
                systemParam[tmpi - 1].selectWare = Common.SubString(revFrame.sData, 17, 1);
                systemParam[tmpi - 1].point = Common.StringConvInt(Common.SubString(revFrame.sData, 18, 1));

                //ランダム情報をパースする
                if (Common.GetStringLen(revFrame.sData) > 20)
                {

                    // Up to 990 characters of "name:length" lines separated by newlines are read.
                    string[] tstr1 = Common.SubString(revFrame.sData, 20, 990).Split(new char[] { '\n' });

                    // The loop stops before the last split element, which is the text after the
                    // final newline, so "LOT:10\nDATE:8\n" splits into three elements and yields
                    // two definitions; a definition without a closing newline is dropped.
                    for (i = 0; i < tstr1.GetUpperBound(0); i++)
                    {
                        string[] tstr2 = tstr1[i].Split(new char[] { ':' });

                        // A line without a colon is skipped.
                        if (tstr2.GetUpperBound(0) >= 1)
                        {
                            // The value starts empty and is filled later by AddRandomData, using
                            // the length given here.
                            cRandomData iItem = new cRandomData();
                            iItem.name = tstr2[0];
                            iItem.data = "";
                            leng = Common.StringConvInt(tstr2[1]);
                            iItem.Length = leng;

                            // Definitions are appended, so GetListData must have emptied this list
                            // for a reload to avoid duplicates.
                            sysArray[tmpi - 1].addItem(iItem);
                        }
                    }
                }
            }
            //倉庫情報を格納
            else if (revFrame.sID == cConst.warehouse_data)
            {
                // Warehouse, unit, leave and reason frames share one layout: a 2-digit record
                // count, then records each ended by a newline.
                leng = Common.GetStringLen(revFrame.sData);

                if(leng < 2)
                    return -1;

                tmpi = Common.StringConvInt(Common.SubString(revFrame.sData, 0, 2));

                // A count of 0, or a count field that StringConvInt turns into 0, rejects the
                // frame.
                if(tmpi == 0)
                    return -1;

                string[] tstr1 = Common.SubString(revFrame.sData, 2, leng - 2).Split(new char[] { '\n' });

                // The count must equal the number of newline-terminated records: "02" followed by
                // two records each ending in a newline splits into three elements with upper bound
                // 2, which matches.
                if (tmpi != tstr1.GetUpperBound(0))
                    return -1;

                for (i = 0; i < tstr1.GetUpperBound(0); i++)
                {
                    cWareHouse whstruct = new cWareHouse();

                    // Records shorter than 31 characters are skipped silently, so the cache can
                    // hold fewer entries than the count says.
                    if (Common.GetStringLen(tstr1[i]) >= 31)
                    {
                        // Record layout: code 4, name 20, order type 2, case type 2, then single
                        // digits for free location, fifo and mix at offsets 28 to 30.
                        whstruct.code = Common.SubString(tstr1[i], 0, 4);
                        whstruct.name = Common.SubString(tstr1[i], 4, 20);
                        whstruct.orderType = Common.SubString(tstr1[i], 24, 2);
                        // The two-character case type is read again by SetCaseNum, one character
                        // or the pair depending on the work type.
                        whstruct.caseType = Common.SubString(tstr1[i], 26, 2);
                        whstruct.freeLocal = Common.StringConvInt(Common.SubString(tstr1[i], 28, 1));
                        whstruct.fifo = Common.StringConvInt(Common.SubString(tstr1[i], 29, 1));
                        whstruct.mix = Common.StringConvInt(Common.SubString(tstr1[i], 30, 1));

                        warehouseArr.addItem(whstruct);
                    }
                }

            }
            //単位情報を格納
            else if (revFrame.sID == cConst.unit_data)
            {
                // Unit frames use the shared count-and-records layout.
                leng = Common.GetStringLen(revFrame.sData);

                if (leng < 2)
                    return -1;

                tmpi = Common.StringConvInt(Common.SubString(revFrame.sData, 0, 2));

                if (tmpi == 0)
                    return -1;

                string[] tstr1 = Common.SubString(revFrame.sData, 2, leng - 2).Split(new char[] { '\n' });

                if (tmpi != tstr1.GetUpperBound(0))
                    return -1;

                for (i = 0; i < tstr1.GetUpperBound(0); i++)
                {
                    cUnit iItem = new cUnit();

                    // Unit records need 14 characters: a 4-character id and a 10-character name.
                    if (Common.GetStringLen(tstr1[i]) >= 14)
                    {
                        iItem.id = Common.SubString(tstr1[i], 0, 4);
                        iItem.name = Common.SubString(tstr1[i], 4, 10);
                        UnitArray.addItem(iItem);
                    }

                }
            }
            else if (revFrame.sID == cConst.leave_data)
            {
                //出荷理由を格納
                leng = Common.GetStringLen(revFrame.sData);

                // Leave frames use the shared layout and are delivered one page at a time by
                // GetListData.
                if (leng < 2)
                    return -1;

                tmpi = Common.StringConvInt(Common.SubString(revFrame.sData, 0, 2));

                if (tmpi == 0)
                    return -1;

                string[] tstr1 = Common.SubString(revFrame.sData, 2, leng - 2).Split(new char[] { '\n' });

                if (tmpi != tstr1.GetUpperBound(0))
                    return -1;

                for (i = 0; i < tstr1.GetUpperBound(0); i++)
                {
                    cMasterData iItem = new cMasterData();

                    // Each record needs an 8-character id; the rest of the line, of any length, is
                    // the name.
                    if (Common.GetStringLen(tstr1[i]) >= 8)
                    {
                        iItem.id = Common.SubString(tstr1[i], 0, 8);
                        iItem.name = Common.SubString(tstr1[i], 8, Common.GetStringLen(tstr1[i]) - 8);

                        masterArr.addItem(iItem);
                        // Counting only stored entries keeps leaveNum equal to masterArr's length,
                        // which GetListData sends as the next page offset.
                        leaveNum++;
                    }
                }
            }
            //作業者情報を格納
            else if (revFrame.sID == cConst.IDcheck_data)
            {
                // Worker frames use the count-and-records layout but accept a count of 0.
                leng = Common.GetStringLen(revFrame.sData);

                if (leng < 2)
                    return -1;

                tmpi = Common.StringConvInt(Common.SubString(revFrame.sData, 0, 2));

                string[] tstr1 = Common.SubString(revFrame.sData, 2, leng - 2).Split(new char[] { '\n' });

                // The same count-versus-newline check as the other lists applies.
                if (tstr1.GetUpperBound(0) != tmpi)
                    return -1;

                for (i = 0; i < tstr1.GetUpperBound(0); i++)
                {
                    cUser iItem = new cUser();

                    // Record layout: user ID 16, user name 12, password 10, priority 1; records
                    // are not length-checked here.
                    iItem.userID = Common.SubString(tstr1[i], 0, 16);
                    iItem.userName = Common.SubString(tstr1[i], 16, 12);
                    iItem.password = Common.SubString(tstr1[i], 28, 10);
                    iItem.priority = Common.SubString(tstr1[i], 38, 1);

                    // Entries are appended and GetListData never empties IDArray, so their order
                    // is the order in which frames were parsed.
                    IDArray.addItem(iItem);
                }
            }
            //表示文字列情報を格納
            else if (revFrame.sID == cConst.Rlabel_name)
            {
                leng = Common.GetStringLen(revFrame.sData);

                // Only a 2-character minimum is checked before reading the label names.
                if (leng < 2)
                    return -1;

                // Twenty-two names of 16 characters each follow a 2-character prefix, so name i
                // starts at 2 + 16 * i; i = 3 starts at offset 50. Each name is trimmed.
                for (i = 0; i < 22; i++)
                    labelName[i] = Common.SubString(revFrame.sData, 2 + 16 * i, 16).Trim();
            }
            //引当データを格納
            else if (revFrame.sID == cConst.RCheckLotDetail)
            {
                // The header is 52 characters: the warehouse number at 48 and a 2-digit row count
                // at 50, with rows after it.
                leng = Common.GetStringLen(revFrame.sData);

                // SetArray is written to below, so the caller must pass a non-null array for this
                // frame ID.
                if (leng < 52)
                    return -1;

                int iNumSendData = Common.StringConvInt(Common.SubString(revFrame.sData, 50, 2));

                string[] tstr1 = Common.SubString(revFrame.sData, 52, leng - 52).Split(new char[] { '\n' });

                // The row count must equal the number of newline-terminated rows, as in the list
                // frames.
                if (tstr1.GetUpperBound(0) != iNumSendData)
                    return -1;

                string houseNo = Common.SubString(revFrame.sData, 48, 2);

                //構成要素の文字行を解析
                for (i = 0; i < iNumSendData; i++)
                {
                    cSaveMixData iItem = new cSaveMixData();

                    iItem.houseNo = houseNo ;
                    // Row layout: warehouse number 10, lot 16, period 16, quantity 6 read as a
                    // double, and an 8-digit index that SetCheckLot sends back as its resume key.
                    iItem.wareNo = Common.SubString(tstr1[i], 0, 10) ;
                    iItem.lotNo = Common.SubString(tstr1[i], 10, 16) ;
                    iItem.period = Common.SubString(tstr1[i], 26, 16) ;
                    iItem.itemNum = Common.StringConvDbl(Common.SubString(tstr1[i], 42, 6));
                    iItem.index = Common.StringConvInt(Common.SubString(tstr1[i], 48, 8));
                    SetArray.addItem(iItem);
                }

                // The row count, not 1, is returned so SetCheckLot can tell a full page from the
                // last one.
                return iNumSendData;
            }
            //引当明細データを格納
            else if (revFrame.sID == cConst.RLotDetail)
            {
                // This header reaches offset 116: item name at 48 for 56 characters, number per
                // case at 104 for 8, warehouse at 112 for 2 and row count at 114 for 2.
                leng = Common.GetStringLen(revFrame.sData);

                if (leng < 114)
                    return -1;

                int iNumSendData = Common.StringConvInt(Common.SubString(revFrame.sData, 114, 2));

                string[] tstr1 = Common.SubString(revFrame.sData, 116, leng - 52).Split(new char[] { '\n' });

                // The row count must equal the number of newline-terminated rows.
                if (tstr1.GetUpperBound(0) != iNumSendData)
                    return -1;

                string houseno = Common.SubString(revFrame.sData, 112, 2);
                string ItemName = Common.SubString(revFrame.sData, 48, 56);
                string numInCase = Common.SubString(revFrame.sData, 104, 8);

                //構成要素の文字行を解析
                for (i = 0; i < iNumSendData; i++)
                {
                    // Row layout: warehouse number 10, lot 16, quantity 8, input date 24, period
                    // 16.
                    string wareno = Common.SubString(tstr1[i], 0, 10);

                    cLotDetailData lotItem = new cLotDetailData();

                    lotItem.lotNo = Common.SubString(tstr1[i], 10 , 16);
                    lotItem.itemNum = Common.StringConvDbl(Common.SubString(tstr1[i], 26, 8));
                    lotItem.inputDate = Common.SubString(tstr1[i], 34 , 24);
                    lotItem.period = Common.SubString(tstr1[i], 58, 16);

                    // Rows are grouped by warehouse number: a matching entry already in SetArray
                    // receives the lot in its LotArray.
                    for (j = 0; j < SetArray.Length; j++)
                    {
                        cMixLotData mixItem = new cMixLotData();
                        mixItem = (cMixLotData)SetArray.getItem(j);

                        if (wareno == mixItem.wareNo)
                        {
                            mixItem.LotArray.addItem(lotItem);
                            break;
                        }
                    }

                    // j equals SetArray.Length only when no entry matched, so a new group is
                    // created with the header fields and this first lot.
                    if (j == SetArray.Length)
                    {
                        cMixLotData iItem = new cMixLotData();

                        iItem.houseNo = houseno;
                        iItem.itemName = ItemName;
                        iItem.numInCase = numInCase;
                        iItem.wareNo = Common.SubString(tstr1[i], 0, 10);
                        iItem.LotArray = new ObjArray();
                        iItem.LotArray.addItem(lotItem);

                        SetArray.addItem(iItem);
                    }
                }

                // The last row is copied into LastMixData so SetMixLot can build its resume key
                // from it; an empty page leaves the previous value in place.
                if (iNumSendData > 0)
                {
                    LastMixData.houseNo = houseno;
                    LastMixData.wareNo = Common.SubString(tstr1[iNumSendData - 1], 0, 10);
                    LastMixData.lotNo = Common.SubString(tstr1[iNumSendData - 1], 10, 16);
                    // Unlike the lot entries, which keep the quantity as a double, the saved
                    // quantity goes through StringConvInt.
                    LastMixData.itemNum = Common.StringConvInt(Common.SubString(tstr1[iNumSendData - 1], 26, 8));
                    LastMixData.inputDate = Common.SubString(tstr1[iNumSendData - 1], 34 , 24);
                    LastMixData.period = Common.SubString(tstr1[iNumSendData - 1], 58, 16);

                }

                // The row count is returned so SetMixLot can detect a page of fewer than 10 rows.
                return iNumSendData;
            }
            else if (revFrame.sID != cConst.LMstatus)
            {
                // Any other ID that is not a status frame is treated as a reason list, which needs
                // at least the 2-character count.
                leng = Common.GetStringLen(revFrame.sData);

                if (leng < 2)
                    return -1;

                // The ID's numeric distance from reason_data must be 0 to 4; an ID two above
                // reason_data gives j = 2 and is accepted, while supplier frames or others outside
                // that range return -1.
                j = Common.StringConvInt(revFrame.sID) - Common.StringConvInt(cConst.reason_data);

                if (j >= 5 || j < 0)
                    return -1;

                tmpi = Common.StringConvInt(Common.SubString(revFrame.sData, 0, 2));

                if (tmpi == 0)
                    return -1;

                string[] tstr1 = Common.SubString(revFrame.sData, 2, leng - 2).Split(new char[] { '\n' });

                // The same count-versus-newline check as the other lists applies.
                if (tmpi != tstr1.GetUpperBound(0))
                    return -1;

                for (i = 0; i < tstr1.GetUpperBound(0); i++)
                {
                    cMasterData mdata = new cMasterData();

                    // Each record needs a 4-character id, with the rest of the line as the name.
                    if (Common.GetStringLen(tstr1[i]) >= 4)
                    {
                        mdata.id = Common.SubString(tstr1[i], 0, 4);
                        mdata.name = Common.SubString(tstr1[i], 4, Common.GetStringLen(tstr1[i]) - 4);
                        int tmp = 0;

                        // The first character of the id picks the bucket: "1" to objArr[0], "2" to
                        // objArr[1], anything else to objArr[2].
                        if (Common.SubString(mdata.id, 0, 1) == "1")
                            tmp = 0;
                        else if (Common.SubString(mdata.id, 0, 1) == "2")
                            tmp = 1;
                        else
                            tmp = 2;

                        objArr[tmp].addItem(mdata);
                    }
                }

                // When the version reads "ISS", ids starting "12" are removed from bucket 0 after
                // each reason frame.
                if (Class_Frm.dataLayer.CheckVersion("ISS"))
                {
                    for (i = 0; i < objArr[0].Length; i ++)
                    {
                        cMasterData tmpstruct = (cMasterData)objArr[0].getItem(i);
                        if (Common.SubString(tmpstruct.id, 0, 2) == "12")
                        {
                            // Deleting at i and then decrementing makes the next pass look at the
                            // element that moved into slot i, so adjacent matches are not skipped.
                            objArr[0].deleteItem(i--);
                        }
                    }
                }
            }
            // Every list branch that reaches here succeeded; a status frame also falls through to
            // 1 without being parsed.
            return 1;
        }

        /// <summary>
        /// コンボボックスに～名情報をバインドする
        /// </summary>
        public string GetUnitName(string unitCode)
        {
            // An empty string is the result when no unit id matches.
            string reString = "";
            cUnit unitStruct = new cUnit();

            for (int i = 0; i < UnitArray.Length; i++)
            {
                unitStruct = (cUnit)UnitArray.getItem(i);

                // Both ids are trimmed before comparing, so padded codes still match; the name is
                // returned trimmed.
                if (unitCode.Trim() == unitStruct.id.Trim())
                    return unitStruct.name.Trim();

            }
            return reString;
        }

        /// <summary>
        /// コードで理由抽出をする
        /// </summary>
        public String GetReasonNo(int order, int type)
        {
            // order is a zero-based index; type 1 to 3 selects the reason bucket, and a negative
            // order or a type above 3 gives "".
            if (order < 0 || type > 3)
                return "";

            //出荷理由情報なら出荷理由の配列に入ってるデータを使う
            if (systemParam[2 * (type - 1)].isShip == "0" || type != 2)
            {
                // An order past the end of the bucket gives "" instead of an error.
                if (order >= objArr[type - 1].Length)
                    return "";

                cMasterData mstr = (cMasterData)objArr[type - 1].getItem(order);
                return mstr.id;
            }
            //受払理由情報ならマスター配列に入ってるデータを使う
            else
            {
                // In master mode the index is checked against masterArr instead.
                if (order >= masterArr.Length)
                    return "";

                cMasterData mstr = (cMasterData)masterArr.getItem(order);
                return mstr.id;
            }
        }

        /// <summary>
        /// コードで出荷理由の情報を検索する
        /// </summary>
        public String SearchShipArray(string code, int type)
        {
            // An empty code or an empty master list returns "" without scanning.
            if (Common.GetStringLen(code) == 0)
                return "";

            if (masterArr.Length == 0)
                return "";

            // type 0 maps an id to its name, type 1 a name to its id, and type 2 checks that an id
            // exists; both sides are trimmed in each mode.
            if (type == 0)
            {
                //先倉庫コードを配列に検索する
                for (int i = 0; i < masterArr.Length; i++)
                {
                    cMasterData masterstr = (cMasterData)masterArr.getItem(i);

                    if (masterstr.id.Trim().Equals(code.Trim()))
                        return masterstr.name;
                }
                return "";
            }
            else if (type == 1)
            {
                //先倉庫コードを配列に検索する
                for (int i = 0; i < masterArr.Length; i++)
                {
                    cMasterData masterstr = (cMasterData)masterArr.getItem(i);

                    if (masterstr.name.Trim().Equals(code.Trim()))
                        return masterstr.id;
                }
                return "";
            }
            else if (type == 2)
            {
                // マスターコードを検索する

                for (int i = 0; i < masterArr.Length; i++)
                {
                    cMasterData masterstr = (cMasterData)masterArr.getItem(i);

                    if (masterstr.id.Trim().Equals(code.Trim()))
                        return masterstr.id;
                }

                // Existence mode returns null when nothing matches, unlike the "" of the other
                // modes, so callers can tell "not found" apart.
                return null;
            }
            // Any other type gives "".
            return "";
        }

        /// <summary>
        /// コードで他の情報を検索する
        /// </summary>
        public String SearchArray(string code, int type)
        {
            // type is one-based, 1 to 3, mapping to objArr[type - 1]; an empty code or a type
            // above 3 gives "".
            if (Common.GetStringLen(code) == 0 || type > 3)
                return "";

            if (objArr[type - 1].Length == 0)
                return "";

            //先倉庫コードを配列に検索する
            for (int i = 0; i < objArr[type - 1].Length; i++)
            {
                cMasterData masterstr = (cMasterData)objArr[type - 1].getItem(i);

                // Unlike SearchShipArray the ids are compared without trimming, so the code must
                // match the stored id exactly.
                if (masterstr.id.Equals(code))
                    return masterstr.name;
            }

            return "";
        }

        /// <summary>
        /// コードで作業者情報を検索する
        /// </summary>
        public String SearchWorkerName(int index, string password)
        {
            // index is a position in IDArray, the same order SetComboBox uses for the worker box,
            // so a selected index maps straight to its worker.
            if (IDArray.Length == 0 || IDArray.Length <= index)
                return null;

            cUser uStruct = (cUser)IDArray.getItem(index);

            // Only the stored password is trimmed before the exact comparison.
            if (uStruct.password.Trim() == password)
            {
                // A match also sets Global.priority from the worker record; a failed match leaves
                // it unchanged.
                Global.priority = uStruct.priority;
                return uStruct.userName;
            }

            return null;
        }

        /// <summary>
        /// コンボボックスに出荷理由情報をバインドする
        /// </summary>
        public int SetComboBox(ComboBox cmbBox , int type , int arrtype)
        {
            //データをクリアする
            cmbBox.Items.Clear();

            // type is zero-based here, 0 to 2, indexing objArr directly; the box is emptied even
            // when the type is rejected.
            if (type > 2)
                return 0;

            if(arrtype == 0)
            {
                //マスター受払かつ出荷あり
                if (type == 1 && systemParam[2 * type].isShip == "1")
                {
                    for (int i = 0; i < masterArr.Length; i++)
                    {
                        cMasterData masterStruct = (cMasterData)masterArr.getItem(i);
                        cmbBox.Items.Add(masterStruct.name);
                    }
                    // The count returned equals the number of names added.
                    return masterArr.Length;
                }

                for (int i = 0; i < objArr[type].Length; i++)
                {
                    cMasterData masterStruct = (cMasterData)objArr[type].getItem(i);
                    cmbBox.Items.Add(masterStruct.name);
                }
                return objArr[type].Length;
            }
            else if (arrtype == 1)
            {
                // arrtype 1 lists worker user IDs in IDArray order, which SearchWorkerName relies
                // on.
                for (int i = 0; i < IDArray.Length; i++)
                {
                    cUser idStruct = (cUser)IDArray.getItem(i);
                    cmbBox.Items.Add(idStruct.userID);
                }
                return IDArray.Length;
            }

            // Any other arrtype leaves the box empty and returns 0.
            return 0;

        }

        /// <summary>
        /// 名称の変更をする
        /// </summary>
        public string ChangeName(string engString, int type)
        {
            int index;
            cConst.ORISTRING.GetUpperBound(0);
            labelName.GetUpperBound(0);

            // Finds the position of the trimmed text in ORISTRING; when nothing matches, index
            // ends one past the last element.
            for (index = 0; index <= cConst.ORISTRING.GetUpperBound(0); index++)
            {
                if (cConst.ORISTRING[index].Equals(engString.Trim()))
                    break;

            }

            // Some positions take their text from the server label names: 5 to 9 read labelName[9]
            // to [13], 28 reads labelName[4], and 29 to 32 read labelName[14] to [17] for types 1
            // and 2 or labelName[18] to [21] for types 3 and 4.
            if (index <= labelName.GetUpperBound(0))
            {
                switch (index)
                {
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        // The label entry is returned as stored, which is null until a label-name
                        // frame has been parsed.
                        return labelName[index + 4];
                    case 28:
                        return labelName[4];

                    case 29:
                    case 30:
                    case 31:
                    case 32:
                        if (type == 1 || type == 2)
                            return labelName[index - 15];
                        else if (type == 3 || type == 4)
                            return labelName[index - 11];
                        // Positions 29 to 32 with any other type fall through to the translation
                        // tables below.
                        break;

                }
            }

            // Types 1, 2, 5 and 6 use the incoming table and all other types the outgoing table; a
            // text not found or past the table's end comes back unchanged.
            if (type == 1 || type == 2 || type == 5 || type == 6)
            {
                if (index <= cConst.ORISTRING.GetUpperBound(0) && index <= cConst.TRANSTRING_IN.GetUpperBound(0))
                    return cConst.TRANSTRING_IN[index];
                else
                    return engString;
            }
            else
            {
                if (index <= cConst.ORISTRING.GetUpperBound(0) && index <= cConst.TRANSTRING_OUT.GetUpperBound(0))
                    return cConst.TRANSTRING_OUT[index];
                else
                    return engString;
            }
        }

        /// <summary>
        /// PC印刷メニュー
        /// </summary>
        public void TestPrintFile(int formatType)
        {
            string formatFile;
            string outputFile = "";
            string sFilePath;

            // formatType picks the format file name written on the first line; any value other
            // than 1 to 3 takes the default.
            switch (formatType)
            {
                case 1:
                    formatFile = "_@NY.GSF";
                    break;
                case 2:
                    formatFile = "_@EN.GSF";
                    break;
                case 3:
                    formatFile = "_@SH.GSF";
                    break;
                default:
                    formatFile = "_@ES.GSF";
                    break;
            }

            //データを格納するディレクトリの確認
            if (!Directory.Exists(@"\ITMATEXII\data"))
            {
                Directory.CreateDirectory(@"\ITMATEXII\data");
            }

            DateTime currTime = Common.GetSystemTime();

            // The time stamp is month, day, hour, minute, second with two digits each and no year,
            // so two runs in the same second use the same file name.
            string stime = currTime.Month.ToString("D2") + currTime.Day.ToString("D2") + currTime.Hour.ToString("D2") + currTime.Minute.ToString("D2") + currTime.Second.ToString("D2");
     
            
            //送るファイルの格納場所とファイル名
            sFilePath = @"\ITMATEXII\data\";
            sFilePath = sFilePath + "Test" + stime + ".csv";

            // An older file of the same name is removed first; if that fails the method returns
            // without writing anything.
            try
            {
                //印刷ファイルたぶんのデータを流してる
                if (File.Exists(sFilePath))
                    File.Delete(sFilePath);
            }
            catch
            {
                return;
            }

            // Types 1 and 3 build 34 test columns and types 2 and 4 build 29; any other type
            // leaves the data empty, so the line holds only the trailing print count.
            switch (formatType)
            {
                case 1:
                case 3:
                    outputFile =
                    Common.FormatPrintString(ShowTestString(cConst.NUMBER, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.ROMAN, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.ROMAN, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 12), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 12), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.ROMAN, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 50), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 50), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.ROMAN, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 2), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 2), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 6), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 6), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0);
                    break;

                case 2:
                case 4:

                    outputFile =

					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 12), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 12), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.ROMAN, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 50), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 50), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.ROMAN, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 16), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 2), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 2), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 6), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 6), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.NUMBER, 8), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0) + "," +
					Common.FormatPrintString(ShowTestString(cConst.KANJI, 32), 0);
                    break;
            }

			// The last column is the print count, fixed at 1 for a test print.
			outputFile = outputFile + ",'1'";

            StreamWriter sw = null;
            try
            {
                // The label file is two Shift-JIS lines, format name then data; write errors are
                // swallowed, so a failure leaves no file or a partial one.
                sw = new StreamWriter(sFilePath, false, System.Text.Encoding.GetEncoding("shift-jis"));
                sw.WriteLine(formatFile);
                sw.WriteLine(outputFile);
            }
            catch
            {
            }
            finally
            {
                // The writer is closed whether or not a write failed.
                if (sw != null)
                {
                    try
                    {
                        sw.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 指定された長さの文字を作成する
        /// </summary>
        public static string ShowTestString(int type , int strlen)
        {
            // Builds a sample string of exactly strlen characters by repeating the chosen
            // alphabet.
            int loopCount1, remain, ii;
            string returnStr = "";

            string baseStr = "";

            switch (type)
            {
                case cConst.ROMAN:
                    baseStr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

                    break;
                case cConst.KANJI:
                    baseStr = "あいうえお";

                    break;
                case cConst.NUMBER:
                    baseStr = "1234567890";

                    break;
            }
            // The base length is the divisor for the repeat count below.
            int curStrLeng = Common .GetStringLen(baseStr);

            // Zero or a negative length returns an empty string.
            if (strlen > 0)
            {
                // Whole copies plus a leading slice for the remainder: ROMAN with 30 gives one
                // full alphabet and "ABCD"; NUMBER with 16 gives "1234567890" and "123456".
                loopCount1 = strlen / curStrLeng;
                remain = strlen % curStrLeng;

                for (ii = 0; ii < loopCount1; ii++)
                    returnStr += baseStr;

                returnStr += Common.SubString(baseStr, 0, remain);
            }
            return returnStr;
        }

        /// <summary>
        /// 印刷ファイルを作成して、所定のフォルダに送信する
        /// </summary>
        public int SendPrintFile(ObjArray PrintArray, bool autoPrint , bool isCheck)
        {
            // Prints one set of labels for each entry of PrintArray; 1 means done or cancelled, -1
            // means the print-mode setting refused the request.
            cStruct cf ;
            bool urgentConfirm;
            int type;
            string orderNum;
            int printNum;
            string ConNum;
            string lotNum;
            string shelfNo;
            string formatFile, tempFile;
            string numInShelf;
            string sFilePath;
            string period = "";
            string unit;
            bool remainedPrint;

            // Each entry carries its own structure, counts and label texts, copied into locals for
            // this pass.
            for (int index1 = 0; index1 < PrintArray.Length; index1++)
            {
                cPrintParam printParam = (cPrintParam)PrintArray.getItem(index1);
                cf = printParam.cf;
                urgentConfirm = printParam.urgentConfirm;
                type = printParam.type;
                orderNum = printParam.orderNum;
                printNum = printParam.printNum;
                ConNum = printParam.ConNum;
                lotNum = printParam.lotNum;
                shelfNo = printParam.shelfNo;
                numInShelf = printParam.numInShelf;
                period = printParam.period;
                unit = printParam.unit;

                remainedPrint = false;

                // Types 2 and 3 end the whole run with 1, so entries after one of them are not
                // printed while earlier ones are.
                if (type == 2 || type == 3)
                    return 1;

                int tmpi;

                //紙番
                if (urgentConfirm)
                    tmpi = 2 * type + 1;
                else
                    tmpi = 2 * type;

                // Label numbers 0 to 3 each have a format file; 4 and higher use the same file as
                // 0.
                switch (tmpi)
                {
                    case 0:
                        formatFile = "_@NY.GSF";
                        break;
                    case 1:
                        formatFile = "_@EN.GSF";
                        break;
                    case 2:
                        formatFile = "_@SH.GSF";
                        break;
                    case 3:
                        formatFile = "_@ES.GSF";
                        break;
                    case 4:
                        formatFile = "_@NY.GSF";
                        break;
                    default:
                        formatFile = "_@NY.GSF";
                        break;
                }

                //PC印刷ならば品目の後期印刷のチェックは不要
                if (type != 0 || !isCheck)
                {
                    // isPrint "1" allows only automatic printing and "0" only manual printing; a
                    // request in the other mode returns -1 at the first entry that hits it.
                    if (systemParam[tmpi].isPrint == "1" && !autoPrint || systemParam[tmpi].isPrint == "0" && autoPrint)
                        return -1;

                    // Type 1 prints the extra remain label when the slot's remainedPrint flag is
                    // "1".
                    if (type == 1 && systemParam[tmpi].remainedPrint == "1")
                        remainedPrint = true;

                    //ラベル発行を最初の一回目に確認する
                    if (index1 == 0 && !autoPrint)
                    {
                        //ラベル発行確認
                        if (!Common.ConfirmMsg("ラベルを発行します、よろしいですか？"))
                            return 1;

                        //テンポラリファイルが残ったら消す
                        ClearAllLabel(tempFileArray);
                    }
                    else if (autoPrint && index1 == 0)
                        //テンポラリファイルが残ったら消す
                        ClearAllLabel(tempFileArray);
                }

                //テンポラリファイルが残ったら消す
                if (index1 == 0)
                    ClearAllLabel(tempFileArray);

                //データを格納するディレクトリの確認
                if (!Directory.Exists(@"\ITMATEXII\data"))
                {
                    Directory.CreateDirectory(@"\ITMATEXII\data");
                }

                if (!Directory.Exists(@"\ITMATEXII\tmpPrt"))
                    Directory.CreateDirectory(@"\ITMATEXII\tmpPrt");

                // One time stamp per entry names both output files.
                DateTime currTime = Common.GetSystemTime();

                string stime = currTime.Month.ToString("D2") + currTime.Day.ToString("D2") + currTime.Hour.ToString("D2") + currTime.Minute.ToString("D2") + currTime.Second.ToString("D2");

                //作成したファイルの格納場所とファイル名
                tempFile = @"\ITMATEXII\data\";
                // Case and single labels get "-C" and "-S" plus the entry index; PrintLabel adds
                // ".csv", so entry 0 at stamp S writes "S-C0.csv" and "S-S0.csv".
                tempFile = tempFile + stime + "-C" + index1.ToString();

                //送るファイルの格納場所とファイル名
                sFilePath = @"\ITMATEXII\data\";
                sFilePath = sFilePath + stime + "-S" + index1.ToString();

                // Temporary copies go in tmpPrt under fixed names per entry index; PrintLabel adds
                // ".tmp".
                string tempFileN = "\\ITMATEXII\\tmpPrt\\" + "tempcase" + index1.ToString();

                string printFileN = "\\ITMATEXII\\tmpPrt\\" + "tempsingle" + index1.ToString();

                // A case label is printed when printNum is positive, with the order number as the
                // label count text and printNum copies.
                if (printNum > 0)
                    PrintLabel(tempFileN, tempFile, cf, urgentConfirm, formatFile, orderNum, printNum, orderNum, lotNum, shelfNo, numInShelf, tmpi , remainedPrint , period , unit);

                // A single label is printed when ConNum is positive, with ConNum as the count text
                // and one copy.
                if (Common.StringConvDbl(ConNum) > 0)
                    PrintLabel(printFileN, sFilePath, cf, urgentConfirm, formatFile, ConNum, 1, orderNum, lotNum, shelfNo, numInShelf, tmpi , remainedPrint , period , unit);
            }
            // Reached after every entry was processed without an early return.
            return 1;
        }

        /// <summary>
        /// 印刷ファイルを作成して、所定のフォルダに送信する(入庫用)
        /// </summary>
        public void PrintLabelEx(cPrintParam ptParam)
        {
            //テンポラリファイルが残ったら消す
            ClearAllLabel(tempFileArray);

            StreamWriter sw = null;
            DateTime currTime = Common.GetSystemTime();
            string shelfPrint4 = "";
            string sFile1, sFile2, formatFile, outputFile;

            // An 8-character period in YYYYMMDD form is printed as "YYYY.MM.DD"; any other length
            // prints an empty field.
            if (Common.GetStringLen(ptParam.period) == 8)
            {
                shelfPrint4 = Common.SubString(ptParam.period, 0, 4) + "." + Common.SubString(ptParam.period, 4, 2) + "." + Common.SubString(ptParam.period, 6, 2);
            }

            // Built from "15", the six characters of the period from offset 2 fitted to 6, "10"
            // and the trimmed number per shelf; a period of YYYYMMDD and a count of 12 give
            // "15YYMMDD1012".
            string wExpirationDate = "15" + Common.FormatString(Common.SubString(ptParam.period, 2, 6), 6) + "10" + ptParam.numInShelf.Trim();
            string stime = currTime.Month.ToString("D2") + currTime.Day.ToString("D2") + currTime.Hour.ToString("D2") + currTime.Minute.ToString("D2") + currTime.Second.ToString("D2");

            // This label always uses the single format file named here.
            formatFile = "_@MG.GSF";

            outputFile =
            Common.FormatPrintString(ptParam.numInShelf, 0) + "," +
            Common.FormatPrintString(ptParam.orderNum, 0) + "," +
            Common.FormatPrintString(ptParam.lotNum, 0) + "," +
            Common.FormatPrintString(ptParam.lotNum, 0) + "," +
            Common.FormatPrintString(wExpirationDate, 0) + "," +
            Common.FormatPrintString(shelfPrint4, 0) + "," +
            Common.FormatPrintString(ptParam.ConNum, 0) + "," +
            Common.FormatPrintString(ptParam.unit, 0) + "," +
            Common.FormatPrintString(ptParam.shelfNo, 0) + "," +
            Common.FormatPrintString(ptParam.printNum.ToString(), 0);

            //送るファイルの格納場所とファイル名
            sFile1 = "\\ITMATEXII\\tmpPrt\\" + stime + ".tmp";

            //送るファイルの格納場所とファイル名
            sFile2 = "\\ITMATEXII\\data\\" + stime + ".csv";

            if (!Directory.Exists(@"\ITMATEXII\data"))
                Directory.CreateDirectory(@"\ITMATEXII\data");

            if (!Directory.Exists(@"\ITMATEXII\tmpPrt"))
                Directory.CreateDirectory(@"\ITMATEXII\tmpPrt");

            // If either old file cannot be deleted the method returns without writing.
            try
            {
                //印刷ファイルたぶんのデータを流してる
                if (File.Exists(sFile1))
                    File.Delete(sFile1);

                if (File.Exists(sFile2))
                    File.Delete(sFile2);
            }
            catch
            {
                return;
            }

            try
            {
                // Same two-line Shift-JIS layout as the other labels; write errors are swallowed.
                sw = new StreamWriter(sFile1, false, System.Text.Encoding.GetEncoding("shift-jis"));
                sw.WriteLine(formatFile);
                sw.WriteLine(outputFile);
            }
            catch
            {
            }
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        sw.Close();
                    }
                    catch
                    {
                    }
                }
            }

            // The label is copied into the data folder only if the temporary file was written.
            if (File.Exists(sFile1))
                File.Copy(sFile1, sFile2, true);

			// The temporary path is recorded so rePrint can copy it again and ClearAllLabel can
			// delete it.
			tempFileArray.addItem(sFile1);
        }

        /// <summary>
        /// 実際のラベル発行の処理
        /// </summary>
        public int PrintLabel(string tempFile, string fmtFile, cStruct sendSt, bool isUrgent, string formatName, string sumNum, int printNum, string caseNo, string lotNum, string shelfNo, string numInShelf, int sendtype, bool printRemain , string period , string unit)
        {
            // Writes the main label and, when printRemain is set, a remain label; 0 means an old
            // file could not be deleted and 1 that the files were written.
            cRandomData iStruct;

            DateTime currTime = Common.GetSystemTime();

            string tmpstr = "";

            StreamWriter sw = null;

            // The printed lot number is six characters of the period from offset 2, fitted to 6,
            // followed by the trimmed part code.
            string newLotNo = Common.FormatString(Common.SubString(period, 2, 6), 6) + sendSt.part_code.Trim();

			// The first column is the current date as yy.MM.dd; the remain label starts with the
			// same text.
			tmpstr = Common.SubString(currTime.Year.ToString(), 2, 2) + "." + currTime.Month.ToString("D2") + "." + currTime.Day.ToString("D2");

			tmpstr = Common.FormatPrintString(tmpstr, 0);

            string sFile;

            // Every value is written twice as a pair of columns; urgent labels start with the
            // reason name looked up in bucket 0 from BaseForm.reasonNo, while normal labels start
            // with LM2 and the Lot1 name and add the scale number.
            if (isUrgent)
            {
                sFile = tmpstr;

                
                sFile += "," + Common.FormatPrintString(SearchArray(BaseForm.reasonNo, 1), 0) + //品目3 出荷理由名
                        "," + Common.FormatPrintString(SearchArray(BaseForm.reasonNo, 1), 0) +  //品目3 出荷理由名

                        "," + Common.FormatPrintString(sendSt.part_code, 0) + //品目1 品目コード
                        "," + Common.FormatPrintString(sendSt.part_code, 0) + //品目1 品目コード
                        "," + Common.FormatPrintString(newLotNo, 0) + //品目1 品目コード
                        "," + Common.FormatPrintString(newLotNo, 0) + //品目1 品目コード
                        "," + Common.FormatPrintString(sendSt.part_name, 0) + //品目1
                        "," + Common.FormatPrintString(sendSt.part_name, 0) + //品目1

                        "," + Common.FormatPrintString(Common.SubString(lotNum, 0, 16), 0) +  //品目3 ←出荷指示No
                        "," + Common.FormatPrintString(Common.SubString(lotNum, 0, 16), 0) +  //品目3 ←出荷指示No
                        "," + Common.FormatPrintString(Common.SubString(sendSt.self_no, 0, 2), 0) +// 倉庫(欄広げた)
                        "," + Common.FormatPrintString(Common.SubString(sendSt.self_no, 0, 2), 0) +// 倉庫(欄広げた)
                        "," + Common.FormatPrintString(Common.SubString(shelfNo, 0, 10), 0) +  //品目3 ←出庫指図番号
                        "," + Common.FormatPrintString(Common.SubString(shelfNo, 0, 10), 0) +  //品目3 ←出庫指図番号
                        "," + Common.FormatPrintString(caseNo, 0) + //品目16 ←ケース番号
                        "," + Common.FormatPrintString(caseNo, 0) + //品目16 ←ケース番号
                        "," + Common.FormatPrintString(numInShelf, 0) + //品目2 ←入数
                        "," + Common.FormatPrintString(numInShelf, 0) + //品目2 ←入数
                        "," + Common.FormatPrintString(sumNum, 0) + //品目2 ケース数
                        "," + Common.FormatPrintString(sumNum, 0); //品目2 ケース数

                //左1 ,左2 ,ライン No（ 品目33 ）         
                //右1 ,右2 ,ライン No（ 品目33 ）
            }
            else
            {
                // Normal labels have one pair of columns more than urgent ones because of the
                // scale number.
                sFile = tmpstr;

                    sFile += "," + Common.FormatPrintString(sendSt.LM2, 0) + //品目1 LM2
                        "," + Common.FormatPrintString(sendSt.LM2, 0) + //品目1 LM2
                        "," + Common.FormatPrintString(SearchArray(sendSt.Lot1, 1), 0) + //品目1 ロット1名
                        "," + Common.FormatPrintString(SearchArray(sendSt.Lot1, 1), 0) + //品目1 ロット1名
                        "," + Common.FormatPrintString(sendSt.part_code, 0) + //品目1 品目コード
                        "," + Common.FormatPrintString(sendSt.part_code, 0) + //品目1 品目コード
                        "," + Common.FormatPrintString(sendSt.part_name, 0) + //品目1
                        "," + Common.FormatPrintString(sendSt.part_name, 0) + //品目1

                        "," + Common.FormatPrintString(Common.SubString(lotNum, 0, 16), 0) +  //品目3 ←出荷指示No
                        "," + Common.FormatPrintString(Common.SubString(lotNum, 0, 16), 0) +  //品目3 ←出荷指示No

                        "," + Common.FormatPrintString(Common.SubString(sendSt.self_no, 0, 2), 0) +// 倉庫(欄広げた)
                        "," + Common.FormatPrintString(Common.SubString(sendSt.self_no, 0, 2), 0) +// 倉庫(欄広げた)

                        "," + Common.FormatPrintString(Common.SubString(shelfNo, 0, 10), 0) +  //品目3 ←出庫指図番号
                        "," + Common.FormatPrintString(Common.SubString(shelfNo, 0, 10), 0) +  //品目3 ←出庫指図番号
                        "," + Common.FormatPrintString(caseNo, 0) + //品目16 ←ケース番号
                        "," + Common.FormatPrintString(caseNo, 0) + //品目16 ←ケース番号
                        "," + Common.FormatPrintString(numInShelf, 0) + //品目2 ←入数
                        "," + Common.FormatPrintString(numInShelf, 0) + //品目2 ←入数
                        "," + Common.FormatPrintString(sendSt.scale_no, 0) + //品目29 ←はかりNo
                        "," + Common.FormatPrintString(sendSt.scale_no, 0) + //品目29 ←はかりNo
                        "," + Common.FormatPrintString(sumNum, 0) + //品目2 ケース数
                        "," + Common.FormatPrintString(sumNum, 0); //品目2 ケース数

                //左1 ,左2 ,ライン No（ 品目33 ）         
                //右1 ,右2 ,ライン No（ 品目33 ）
            }

            int i;

            // The extra print fields of the label number's sysArray slot are appended as value
            // pairs to both the main and the remain line.
            for (i = 0; i < sysArray[sendtype].Length; i++)
            {
                iStruct = ((cRandomData)sysArray[sendtype].getItem(i));

                sFile += "," + Common.FormatPrintString(iStruct.data, 0) +
                         "," + Common.FormatPrintString(iStruct.data, 0);

                tmpstr += "," + Common.FormatPrintString(iStruct.data, 0) +
                         "," + Common.FormatPrintString(iStruct.data, 0);
            }

            //空白文字列を補う
            for (; i < 5; i++)
            {
                sFile += ",'',''";
                tmpstr += ",'',''";
            }


            // The copy count is capped by the slot's maxPtNum: printNum 10 with maxPtNum 4 writes
            // '4'.
            if (systemParam[sendtype].maxPtNum >= printNum)
            {
                sFile += ",'" + printNum.ToString() + "'";
            }
            else
            {
                sFile += ",'" + systemParam[sendtype].maxPtNum.ToString() + "'";
            }	
            
            //送るファイルの格納場所とファイル名
            string sFile1 = tempFile + ".tmp";

            //送るファイルの格納場所とファイル名
            string sFile2 = fmtFile + ".csv";

            // Old files are removed first; if that fails nothing is written and 0 is returned.
            try
            {
                //印刷ファイルたぶんのデータを流してる
                if (File.Exists(sFile1))
                    File.Delete(sFile1);

                //印刷ファイルたぶんのデータを流してる
                if (File.Exists(sFile2))
                    File.Delete(sFile2);
            }
            catch
            {
                return 0;
            }

            try 
            {
                // Format name, then the data line, in Shift-JIS; write errors are swallowed.
                sw = new StreamWriter(sFile1, false, System.Text.Encoding.GetEncoding("shift-jis"));
                sw.WriteLine(formatName);
                sw.WriteLine(sFile);
            }
            catch
            {
            }
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        sw.Close();
                    }
                    catch
                    {
                    }
                }
            }

            // The destination copy is made only if the temporary file exists.
            if (File.Exists(sFile1))
                File.Copy(sFile1, sFile2, true);

            // Recorded for rePrint and ClearAllLabel.
            tempFileArray.addItem(sFile1);
            
            // The remain label uses its own names with "remain" appended and carries only the date
            // and the extra fields, with no copy count.
            if (printRemain)
            {
                string remainFile = tempFile + "remain.tmp";

                //送るファイルの格納場所とファイル名
                string sFile3 = fmtFile + "remain.csv";

                try
                {
                    //印刷ファイルたぶんのデータを流してる
                    if (File.Exists(remainFile))
                        File.Delete(remainFile);

                    //印刷ファイルたぶんのデータを流してる
                    if (File.Exists(sFile3))
                        File.Delete(sFile3);
                }
                catch
                {
                    // A failed delete here returns 0 although the main label was already written.
                    return 0;
                }
                try
                {
                    sw = new StreamWriter(remainFile, false, System.Text.Encoding.GetEncoding("shift-jis"));
                    // The remain label always uses this fixed format file name.
                    sw.WriteLine("_@ZS.GSF");
                    sw.WriteLine(tmpstr);
                }
                catch
                {
                }
                finally
                {
                    if (sw != null)
                    {
                        try
                        {
                            sw.Close();
                        }
                        catch
                        {
                        }
                    }
                }

                // Copied and recorded exactly like the main label.
                if (File.Exists(remainFile))
                    File.Copy(remainFile, sFile3, true);

                tempFileArray.addItem(remainFile);

            }

            return 1;
        }

        /// <summary>
        /// バーコード印刷フラグを取得する
        /// </summary>
        public bool IfNeedLogIn(int type)
        {
            // 品目の中有り
            if (systemParam[type - 1].ifLog == "1")
            {
                // type is the one-based work number; true only when that slot's ifLog flag is "1".
                return true;
            }

            return false;
        }

        /// <summary>
        /// 一時ファイルを全部の削除する
        /// </summary>
        public void ClearAllLabel(ObjArray tempFileA)
        {
            // Deletes every listed file that still exists, then empties the list so the same paths
            // are not deleted twice.
            for (int i = 0; i < tempFileA.Length; i++)
            {
                if (File.Exists((string)tempFileA.getItem(i)))
                    File.Delete((string)tempFileA.getItem(i));
            }

            tempFileA.clearAll();
        }

        /// <summary>
        /// 再印刷をする
        /// </summary>
        public void rePrint()
        {
            // Copies each recorded temporary label into the data folder again; the list is kept,
            // so reprinting can be repeated.
            for (int i = 0; i < tempFileArray.Length; i++)
            {
                DateTime currTime = Common.GetSystemTime();

                // The stamp is taken again for each file, and the loop index is appended so files
                // written in the same second still get distinct names.
                string stime = currTime.Month.ToString("D2") + currTime.Day.ToString("D2") + currTime.Hour.ToString("D2") + currTime.Minute.ToString("D2") + currTime.Second.ToString("D2");

                string sFile1 = @"\ITMATEXII\data\";
                sFile1 = sFile1 + stime + i.ToString() + ".csv";

                // Errors are swallowed per file, so one failed copy does not stop the others.
                try
                {
                    //印刷ファイルたぶんのデータを流してる
                    if (File.Exists(sFile1))
                        File.Delete(sFile1);

                    //印刷ファイルたぶんのデータを流してる
                    if (File.Exists((string)tempFileArray.getItem(i)))
                        File.Copy((string)tempFileArray.getItem(i), sFile1, true);
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// 混載にケース数を設定する
        /// </summary>
        public int SetCaseNum(string wareHouse, int dotype , TextBox textCase , TextBox textBara)
        {
            // Work type 4 reads the case setting the same way as type 2.
            if (dotype == 4)
                dotype = 2;

            // The warehouse's case-type field decides which quantity boxes are enabled; an unknown
            // warehouse returns -1 and leaves the boxes unchanged.
            String caseType = SearchWareHouse(wareHouse, 1);

            if (caseType == null)
                return -1;

            int caseNumDo;

            // Type 1 reads the first character of the case type and type 2 the characters from
            // offset 1; type 3 forces 0 and any other type 1.
            switch (dotype)
            {
                case 1:
                    caseNumDo = Common.StringConvInt(Common.SubString(caseType, 0, 1));
                    break;
                case 2:
                    caseNumDo = Common.StringConvInt(Common.SubString(caseType, 1, 2));
                    break;
                case 3:
                    caseNumDo = 0;
                    break;
                default:
                    caseNumDo = 1;
                    break;
            }

            // 0 enables only the loose box and clears the case box, 1 enables both, and any other
            // value enables only the case box and clears textBara; a case type beginning "1" with
            // type 1 enables both.
            switch (caseNumDo)
            {
                case 0:
                    textCase.Enabled = false;
                    textCase.Text = "";
                    textBara.Enabled = true;
                    break;
                case 1:
                    textCase.Enabled = true;
                    textBara.Enabled = true;
                    break;
                default:
                    textCase.Enabled = true;
                    textBara.Enabled = false;
                    textBara.Text = "";
                    break;
            }
            return 1;

        }

        /// <summary>
        /// ラベルのテキストを変更する
        /// </summary>
        public void ChangeName(Label lbl_Input, int type)
        {
            // type is one-based into labelName; a type past the end or an empty name leaves the
            // label text unchanged.
            if (type - 1 > labelName.GetUpperBound(0) || Common.GetStringLen(labelName[type - 1]) == 0)
                return;

            lbl_Input.Text = labelName[type - 1];
            // For type 3 the label text gets "名" appended.
            if (type == 3)
                lbl_Input.Text = lbl_Input.Text + "名";

        }


        /// <summary>
        /// 品目のロット送信完了データを受信して、コンボボックスにロットをパースする
        /// </summary>
        public bool CheckItemNumber(cFrame revFrame, ComboBox itemNumBox)
        {
            // A status frame means the code was not found; an error is shown and false returned.
            if (revFrame.sID == cConst.LMstatus)
            {
                Common.ErrorMsg("指定したコードが存在していません！");
                return false;
            }

            string strRevData = revFrame.sData;

            // The box is cleared before the count is checked, so a failed check leaves it empty.
            itemNumBox.Items.Clear();

            // The count sits at offsets 2 to 3; 0 means no match and a negative value is reported
            // as more than 60.
            int tmpi = Common.StringConvInt(Common.SubString(strRevData, 2, 2));

            if (tmpi == 0)
            {
                Common.ErrorMsg("指定したコードが存在していません！");
                return false;
            }
            if (tmpi < 0)
            {
                Common.ErrorMsg("指定したコードが６０個を超えます！");
                return false;
            }

            // Only the first line of the reply is parsed.
            string[] tmpstr1 = strRevData.Split(new char[] { '\n' });

            //データ長さをチェックする
            int tmpi1 = Common.GetStringLen(tmpstr1[0]);

            // At least 20 characters are needed: 4 of header and one 16-character code.
            if (tmpi1 < 20)
                return false;

            // Codes of 16 characters are read from offset 4 while any character remains: a
            // 36-character line yields codes at 4 and 20, and stops at 36.
            for (int i = 0; (4 + i) < tmpi1; i += 16)
            {
                itemNumBox.Items.Add(Common.SubString(tmpstr1[0], 4 + i, 16));
            }

            // The number of codes added is not compared with the count read above.
            return true;
        }

        /// <summary>
        /// バーコード読込された時には、コントロールが使われなかに警告する
        /// </summary>
        internal void ReadInWrongPlace(Control con)
        {
            // A scan into a text box is accepted silently only when the version reads "ISS"; in
            // every other case the error is shown, a text box is cleared and the control gets
            // focus again.
            if (CheckVersion("ISS") == false || !(con is TextBox))
            {
                Common.ErrorMsg("バーコードスキャナーによる入力はできません！");

                if (con is TextBox)
                    con.Text = "";
                con.Focus();
            }
        }

        /// <summary>
        /// 棚卸チェックデータを受け取る
        /// </summary>
        public cCheckOrderInfo SetCheckOrderInfo(string idCode, string masterCode)
        {            
            // A null code returns null without sending; the request ID comes from the caller.
            if (masterCode == null)
                return null;

            //packヘッダーのセット
            SetpackHead(masterCode, "", "", "", "");

            cFrame revFrame = this.DoOneEvent(idCode);

            if (revFrame == null)
                return null;

            // The reply block is cast to cCheckOrderInfo, the same type GetCheckLeaveData returns.
            return (cCheckOrderInfo)SeparateDataBlock(revFrame);
        }

        /// <summary>
        /// 倉庫情報を取得する
        /// </summary>
        public cWareHouse GetWareHouse(int no)
        {
            // no is a zero-based index; an index past the end returns null.
            if (no < warehouseArr.Length)
                return ((cWareHouse)warehouseArr.getItem(no));

            return null;
        }

        /// <summary>
        /// 指図番号から作業情報を取得する
        /// </summary>
        public cProcessInfo GetProcessInfo(string orderNo)
        {
            // The header carries the order number and the logged-in worker from Global.workerID.
            SetpackHead(orderNo, Global.workerID, "", "", "");
            cFrame revFrame = this.DoOneEvent(cConst.PAskWorkProcess);

            if (revFrame == null)
                return null;

            // A null reply gives null; otherwise the block is cast to cProcessInfo.
            return (cProcessInfo)SeparateDataBlock(revFrame);
        }

        /// <summary>
        /// 指図番号から作業情報を取得する
        /// </summary>
        public int SendProcessInfo(string orderNo, string inputNo)
        {
            // The scanned input must hold at least the 8-character order code; shorter input shows
            // an error and returns -1 without sending.
            if (Common.GetStringLen(inputNo) < 8)
            {
                Common.ErrorMsg("正しいコードを入力してください！");
                return -1;
            }

            // The first 8 characters are the order code and the next 16 the lot code.
            string tmpOrderCode = Common.SubString(inputNo, 0, 8);
            string tmpLotCode = Common.SubString(inputNo, 8, 16);

           cFrame revFrame;

            SetpackHead(orderNo, tmpOrderCode,tmpLotCode, "", "");
            revFrame = this.DoOneEvent(cConst.PSendWorkProcess);

            if (revFrame == null)
                return -1;

            // A status frame means the server rejected the input.
            if (revFrame.sID == cConst.LMstatus)
                return -1;

            // The result is the 2-digit number at the start of the reply data.
            return Common.StringConvInt(Common.SubString(revFrame.sData, 0, 2));
        }
        /// <summary>
        /// Validates an optional date in YYYYMMDD form: empty is accepted, any other length than 8
        /// fails, and the year must be 1900 to 3000.
        /// </summary>
        public bool CheckDate(string DateStr)
        {
            int YY, MM, DD;

            if (Common.GetStringLen(DateStr) == 0) return true;
            if (Common.GetStringLen(DateStr) != 8) return false;

            YY = Common.StringConvInt(Common.SubString(DateStr, 0, 4));
            MM = Common.StringConvInt(Common.SubString(DateStr, 4, 2));
            DD = Common.StringConvInt(Common.SubString(DateStr, 6, 2));

            // The year and month ranges are checked before the day so the month switch below only
            // sees 1 to 12.
            if (YY < 1900 || YY > 3000 || MM < 1 || MM > 12)
            {
                return false;
            }

            //月によって入力チェック
            switch (MM)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:

                    // These months allow days 1 to 31.
                    if (DD < 1 || DD > 31)
                    {
                        return false;
                    }

                    break;
                case 2:

                    //うるう年の判定
                    if ((YY % 4 == 0 && YY % 100 != 0) || YY % 400 == 0)
                    {
                        if (DD < 1 || DD > 29)
                        {
                            return false;
                        }
                    }

                    else if (DD < 1 || DD > 28)
                    {
                        return false;
                    }
                    break;
                default:
                    // The remaining months, 4, 6, 9 and 11, allow days 1 to 30.
                    if (DD < 1 || DD > 30)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// 入力された日付がシステム日付より小さいをチェック
        /// </summary>
        public bool CheckPeriod(string DateStr)
        {
            // Empty input passes, other lengths than 8 fail, and an 8-character date fails only
            // when it is before the current system date; it does not check that the date exists,
            // which is CheckDate's job.
            int YY, MM, DD;
            DateTime datetime;

            if (Common.GetStringLen(DateStr) == 0) return true;
            if (Common.GetStringLen(DateStr) != 8) return false;

            YY = Common.StringConvInt(Common.SubString(DateStr, 0, 4));
            MM = Common.StringConvInt(Common.SubString(DateStr, 4, 2));
            DD = Common.StringConvInt(Common.SubString(DateStr, 6, 2));

            datetime = Common.GetSystemTime();
            // The parts are compared in order of year, then month, then day, so today's date
            // passes and a date one day earlier in the same month fails.
            if(YY < datetime.Year)
                return false;
            if(YY == datetime.Year && MM < datetime.Month)
                return false;
            if (YY == datetime.Year && MM == datetime.Month && DD < datetime.Day)
                return false;
            
            return true;
        }
    }
}
