/*
 * Builds and parses the text frames exchanged with a server over a JwSocket, and wraps them in
 * send-then-receive transactions. Outgoing frames start with cConst.STX, Global.smacNo and a
 * one-digit SeqNo, then a length field, a four-character command id and a body, and end with
 * cConst.ETX. The length counts the id plus the body. Callers fill packHead through SetpackHead or
 * SetStopHead; SendCmdData then picks CombineFix or CombineBCR, while the record senders use
 * MakeDataBlock. Replies pass through Analyze into a cFrame, and SeparateDataBlock turns its data
 * into typed records, with Global.connect carrying the link state across all of these methods.
 */
using System;
using System.Text;
using PDAVII;
using static PDAVII.Class_Frm;
using Define;
using Tool;

namespace HTdevProj
{
	public abstract class PackLayer:Common
	{
		/// <summary>
		/// Connection opened in the constructor and used for all socket input and output in this
		/// class.
		/// </summary>
		protected JwSocket sock;
		/// <summary>
		/// Header whose fields CombineBCR reads for each command that SendCmdData does not build as
		/// a fixed frame. SetpackHead or SetStopHead must fill it beforehand, and CombineBCR's
		/// parts branch may rewrite its space field.
		/// </summary>
		public cStructBCR  packHead;
		protected cSaveMixData LastMixData;
		/// <summary>
		/// Warehouse list whose entries get per-warehouse counts written when an Rcheck_order reply
		/// is separated.
		/// </summary>
		public ObjArray warehouseArr;

		/// <summary>
		/// Last frame built for sending. ReceiveData sends it again when a reply is missing or
		/// unparsable, so it must stay unchanged between a send and its receive.
		/// </summary>
		public string SendString;
		/// <summary>
		/// Sequence number written as one digit into each built frame. SendData advances it after a
		/// successful send and wraps 10 back to 1, so it runs 0, 1, …, 9, 1, …, and 0 appears only
		/// until the first successful send.
		/// </summary>
		public int		 SeqNo;

		public PackLayer()
		{
			SeqNo=0;
			//socket初始化请写在这里
			Global.connect = true ;
			// Global.connect is set true first and cleared only if JwConnect fails. The header and
			// array objects are created either way, so frames can still be built without a link.
			sock=new JwSocket();
			if(!sock.JwConnect(Global.serverIP,Global.serverPort))
			{
				Global.connect = false;
			}
			packHead = new cStructBCR();
			LastMixData = new cSaveMixData();
			warehouseArr = new ObjArray();
		}
		/// <summary>
		/// Closes the socket only when the shared Global.connect flag is true at finalization, so a
		/// flag cleared by any failed send or receive means no close call is made.
		/// </summary>
		~PackLayer()
		{
			if(Global.connect)
				sock.JwCloseSocket(false);
		}
		/// <summary>
		/// 设置指令帧头
		/// </summary>
		public void SetpackHead(string strData,string type
			,string reasonNo,string caseNo,string wareNo)
		{
			if(packHead == null)
				return;
			// mac_no always takes Global.smacNo. The other arguments land in fields whose meaning
			// depends on which CombineBCR branch reads them: type goes to space, reasonNo to div,
			// caseNo to res1 and wareNo to wareNO.
			packHead.mac_no = Global.smacNo;
			packHead.date = strData;
			packHead.space = type;
			packHead.div = reasonNo;
			packHead.res1 = caseNo;
			packHead.wareNO = wareNo;
		}
		/// <summary>
		/// 组合固定长度指令帧
		/// </summary>
		public string CombineFix(string sid)
		{
			string str = "";
			// With a two-character machine number, the body after the id is mid plus 24 spaces,
			// i.e. 26 characters, the same body size as the BASE_TXT_LEN branches of CombineBCR.
			string mid = Global.smacNo;

			Byte[] stx=new Byte[1];
			Byte[] etx=new Byte[1];
			stx[0] = cConst.STX;
			etx[0] = cConst.ETX;
			
			// STX and ETX are single bytes turned into one-character strings. SeqNo.ToString("D1")
			// yields a single digit while SeqNo stays within 0..9.
			str = System.Text.Encoding.Default.GetString(stx,0,1) + Global.smacNo + SeqNo.ToString("D1");
			str += cConst.BASE_TXT_LEN + sid + mid + new String(' ',24);
			str += System.Text.Encoding.Default.GetString(etx,0,1);

			return str;
		}
		/// <summary>
		/// 组合可变长度指令帧
		/// </summary>
		public string  CombineBCR(baseStruct cf, string idcode)
		{
			// A null header yields an empty string instead of a frame.
			if(cf == null)
				return "";
            
			string str = "";
			string mid = Global.smacNo;
			Byte[] stx=new Byte[1];
			Byte[] etx=new Byte[1];
			stx[0] = cConst.STX;
			etx[0] = cConst.ETX;

			// The prefix is written once. The id checks below are separate ifs, and when none
			// matches, the result is only STX, machine number, sequence digit and ETX, with no
			// length or id.
			str = System.Text.Encoding.ASCII.GetString(stx,0,1) + Global.smacNo + SeqNo.ToString("D1");
			//构建数据块信息
			if (idcode == cConst.Pstock_in || idcode == cConst.Pstock_out)
			{
				// Each branch appends a length field, the id and a body of fixed-width fields
				// padded by FormatString. In the BASE_TXT_LEN branches the body totals 26
				// characters; here it is 2+16+2+1+5.
				cStructBCR s = (cStructBCR)cf;
				str += cConst.BASE_TXT_LEN + idcode + FormatString(s.mac_no,2) + new String(' ',16) + FormatString(s.date,2)
					+ FormatString(s.div,1) + new String(' ',5);
			}
			if (idcode == cConst.Pstock_inB)
			{
				cStructBCR s = (cStructBCR)cf;
                // BASE_ORDER_LEN branches carry a 28-character body: 2+16+2+1+7.
                str += cConst.BASE_ORDER_LEN + idcode + FormatString(s.mac_no, 2) + FormatString(s.date, 16)
					+ FormatString(s.space,2) + FormatString(s.div,1) + new String(' ',7);
			}
			if (idcode == cConst.Pstock_outB)
			{
				cStructBCR s = (cStructBCR)cf;
				str += cConst.BASE_ORDER_LEN + idcode + FormatString(s.mac_no,2) + FormatString(s.date,16)
					+ FormatString(s.space,2) + FormatString(s.div,1) + new String(' ',7);
			}
			if (idcode == cConst.PinventB)
            {
                cStructBCR s = (cStructBCR)cf;
                str += cConst.BASE_TXT_LEN + idcode + FormatString(s.mac_no, 2) + FormatString(s.date, 16)
                    + new String(' ', 8);
            }
            if (idcode == cConst.parts)
            {
                cStructBCR s = (cStructBCR)cf;
                // When space begins with "1" or "2" and div is "1", space is rewritten to "4" or
                // "5" on the object passed in. With packHead, that change persists for later
                // frames, and only one character of space is sent.
                if (SubString(s.space, 0, 1) == "1" && s.div == "1")
                {
                    s.space = "4";
                }
                if (SubString(s.space, 0, 1) == "2" && s.div == "1")
                {
                    s.space = "5";
                }
                str += cConst.BASE_TXT_LEN + idcode + FormatString(s.mac_no, 2) + FormatString(s.date, 16)
                     + FormatString(s.space, 1) + new String(' ', 7);
            }

            if (idcode == cConst.Psystem)
            {
                cStructBCR s = (cStructBCR)cf;
                // The body is 2+1+23 = 26 characters, with date cut to a one-character slot.
                str += cConst.BASE_TXT_LEN + idcode + FormatString(s.mac_no, 2) + FormatString(s.date, 1)
                    + new String(' ', 23);
            }
            if (idcode == cConst.Pstop)
            {
                if (idcode == cConst.Pstop)
                {
                    cStructBCR s = (cStructBCR)cf;
                    // The literal "0032" is 4 for the id plus a 28-character body: machine 2,
                    // mac_no 16, date 2, six characters of div taken from offset 2, then space and
                    // res1 at one each. SetStopHead fills exactly these fields.
                    str += "0032" + idcode + FormatString(mid, 2) + FormatString(s.mac_no, 16) 
                        + FormatString(s.date, 2) + SubString(s.div, 2, 6) 
                        + FormatString(s.space, 1) + FormatString(s.res1, 1);
                }
            }
			if (idcode == cConst.Prandom_in || idcode == cConst.Prandom_out)
			{
				cStructBCR s = (cStructBCR)cf;
				// In this and the later literal lengths, the value is the id's 4 characters plus
				// the body width. For "0046" here the body is 2+16+16+2+1+5 = 42.
				str += "0046" + idcode + FormatString(mid,2) + FormatString(s.space,16) + FormatString(s.date,16)
                    + FormatString(s.res1, 2) + FormatString(s.wareNO, 1) + new String(' ', 5);
			}
			if (idcode == cConst.Prandom_check)
			{
				cStructBCR s = (cStructBCR)cf;
				// "0050" is a body of 2+16+16+8+4 = 46 plus 4 for the id.
				str += "0050" + idcode + FormatString(mid,2) + FormatString(s.space,16)+ FormatString(s.date,16) 
                    + FormatString(s.div,8)+ new String(' ',4);
			}
			if (idcode == cConst.Pcheck_comFil)
			{
				cStructBCR s = (cStructBCR)cf;
				// space and res1 go through FormatInt at widths 2 and 6. The body 2+16+2+6+9+7 =
				// 42 matches "0046".
				str += "0046" + idcode + FormatString(mid,2) + FormatString(s.date,16) + FormatInt(s.space,2)
                    + FormatInt(s.res1,6) + FormatString(s.div,9) + new String(' ',7);
			}
			if(idcode == cConst.Pleave_in)
			{
				cStructBCR s = (cStructBCR)cf;
				// date goes through FormatInt at width 4, giving a body of 2+4+20 = 26.
				str += cConst.BASE_TXT_LEN + idcode + FormatString(mid,2) + FormatInt(s.date,4) + new String(' ',20);
			}
            if (idcode == cConst.Pcheck_order)
			{
				cStructBCR s = (cStructBCR)cf;
                // "0038" is a body of 2+16+8+1+7 = 34 plus 4.
                str += "0038" + idcode + FormatString(mid, 2) + FormatString(s.date, 16) + FormatString(s.div, 8)
                    + FormatString(s.space, 1) + new String(' ', 7);
			}
			if (idcode == cConst.PsearchItem)
			{
				cStructBCR s = (cStructBCR)cf;
				str += cConst.BASE_TXT_LEN + idcode + FormatString(mid,2) + FormatString(s.date,16) + new String(' ',8);
			}
			if (idcode == cConst.Pshow_inList || idcode == cConst.Pshow_outList)
			{
				cStructBCR s = (cStructBCR)cf;
                // "0054" is a body of 2+16+16+8+1+3+4 = 50 plus 4. div and res1 are formatted
                // through FormatInt.
                str += "0054" + idcode + FormatString(mid, 2) + FormatString(s.date, 16) + FormatString(s.space, 16)
                    + FormatInt(s.div, 8) + FormatInt(s.res1, 1) + FormatString(s.wareNO, 3) + new String(' ', 4);
			}
			if (idcode == cConst.PmasterB)
			{
				cStructBCR s = (cStructBCR)cf;
				str += cConst.BASE_TXT_LEN + idcode + FormatString(mid,2) + FormatString(s.date,16) + new String(' ',8);
            }
            if (idcode == cConst.PmasterHis)
			{
				cStructBCR s = (cStructBCR)cf;
                // "0052" is a body of 2+16+16+1+6+7 = 48 plus 4.
                str += "0052" + idcode + FormatString(mid, 2) + FormatString(s.date, 16) + FormatString(s.space, 16)
                     + FormatInt(s.div, 1) + FormatInt(s.res1, 6) + new String(' ', 7);
			}
            if (idcode == cConst.PMaster_info)
			{
				cStructBCR s = (cStructBCR)cf;
				// The body is 2+8+16 = 26, with date limited to an 8-character slot here instead
				// of 16.
				str += cConst.BASE_TXT_LEN + idcode + FormatString(mid,2) + FormatString(s.date,8) + new String(' ',16);
			}
            if (idcode == cConst.PAskWorkProcess)
			{
				cStructBCR s = (cStructBCR)cf;
				// "0046" is a body of 2+16+16+8 = 42 plus 4.
				str += "0046" + idcode + FormatString(mid,2) + FormatString(s.date,16) + FormatString(s.space,16)
					 + new String(' ',8);
			}
            if (idcode == cConst.PSendWorkProcess)
			{
				cStructBCR s = (cStructBCR)cf;
                // "0070" is a body of 2+16+8+16+16+8 = 66 plus 4. The worker id comes from
                // Global.workerID instead of the header.
                str += "0070" + idcode + FormatString(mid, 2) + FormatString(s.date, 16) + FormatString(s.space, 8)
                    + FormatString(s.div, 16) + FormatString(Global.workerID, 16) + new String(' ', 8);
			}
			// ETX closes the frame whether or not any branch matched.
			str += System.Text.Encoding.Default.GetString(etx,0,1);
			return str;
		}
		/// <summary>
		/// 解析指令帧
		/// </summary>
		public cFrame Analyze(string str)
		{
			// The layout read below is: 0 STX, 1–2 machine, 3 sequence digit, 4–7 length, 8–11 id,
			// data from 12. Strings shorter than 11 characters are rejected before any slicing.
			if(str == null || GetStringLen(str) < 11)
				return null;
			string stx = SubString(str,0,1);
			string sl = SubString(str,4,4);
			int cl = StringConvInt(sl);
			// ETX is expected at length+8, since 8 header characters precede the id and the length
			// counts the id plus the data. For example, length "0030" puts the data at 12..37 (26
			// characters) and ETX at 38.
			cl += 8;
			string etx = SubString(str,cl,1);
			Byte[] bstx=System.Text.Encoding.Default.GetBytes(stx);
			Byte[] betx=System.Text.Encoding.Default.GetBytes(etx);
			// The betx.Length check covers an empty slice at the ETX position. Any mismatch of
			// either marker returns null.
			if(bstx[0] != cConst.STX || betx.Length == 0 || betx[0] !=cConst.ETX)
				return null;
			string id = SubString(str,8,4);
			string smacno = SubString(str,1,2);
			string l = SubString(str,4,4);
			int length = StringConvInt(l);
			string sdata = "";
            cFrame cfrm = new cFrame();
			// Short-reply ids take exactly 26 data characters from offset 12, whatever the length
			// field says, provided the string reaches 37 characters.
			if (id == cConst.timeans || id == cConst.stockin_dataN || id == cConst.LMstatus
                || id == cConst.stockout_dataN || id == cConst.invent_dataN)
			{
				if(GetStringLen(str) < 37)
					return null;
				sdata = SubString(str,12,26);
			}
            else if (id == cConst.stockin_data || id == cConst.stockout_data || id == cConst.invent_data)
			{
				if(GetStringLen(str) < 262)
					return null;
				sdata = SubString(str,12,length-4);
			}
            else if (id == cConst.emparts_data)
			{
				if(GetStringLen(str) < 244)
					return null;
				sdata = SubString(str,12,length-4);
			}
            else if (id == cConst.no_data)
			{
				if(GetStringLen(str) < 14)
					return null;
				sdata = SubString(str,14,3);
			}
            else if (id == cConst.RresearchItem)
			{
				if(GetStringLen(str) < 15)
					return null;
				sdata = SubString(str, 12, length- 4);
			}
            else
			{
				// For any other id, the length is read again; it must be at least 4 and the string
				// at least length+6 long, and the data is length-4 characters from offset 12.
				smacno = SubString(str,1,2);
				l = SubString(str,4,4);
				int l2 = StringConvInt(l);
				if(GetStringLen(str) < l2+6 || l2 < 4)
					return null;
				sdata = SubString(str,12,l2-4);
			}

			cfrm.sMacNo = smacno;
			cfrm.sID = id;
			// Length holds the parsed length field, which includes the id, not the size of sData.
			cfrm.Length = StringConvInt(l);
			cfrm.sData = sdata;
			return cfrm;
		}
		/// <summary>
		/// 构建指令内容数据块
		/// </summary>
		public string MakeDataBlock(baseStruct cf,string Id)
		{
			string str = "";
			string str1 = "";
			string length = "";
			int    leng = 0;
			// An Id that matches no branch leaves length and str1 empty, so the frame is just STX,
			// machine, sequence digit, Id and ETX.
			if(cf == null)
				return "";

            if (Id == cConst.Pstockin_data || Id == cConst.Pstockout_data
                || Id == cConst.Pinvent_data || Id == cConst.Pcheck_data || Id == cConst.Pcheck_sptFil)
            {
                // The padded part of this body is 254 characters: 121 from self_no through Lot1,
                // 52 from Lot2 through data_no, and 81 from part_rs through data_div. space2 and
                // data are appended unpadded.
                cStruct scf = (cStruct)cf;
                string xiangyingCode1 = FormatString(scf.self_no, 12);
                string xiangyingCode2 = FormatString(scf.part_code, 16);
                string partNo = FormatString(scf.part_no, 32);
                string printDiv = FormatString(scf.part_name_div, 1);
                string partName = FormatString(scf.part_name, 56);
                string lot1 = FormatString(scf.Lot1, 4);
                str1 = xiangyingCode1 + xiangyingCode2 + partNo + printDiv
                    + partName + lot1;
                string lot2 = FormatString(scf.Lot2, 8);
                string qty = FormatString(scf.his_num, 8);
                string unitWeight = FormatString(scf.unit_weight, 12);
                string instNo = FormatString(scf.inst_no, 8);
                string scaleNo = FormatString(scf.scale_no, 6);
                string happenDiv = FormatString(scf.print_div, 1);
                string ckNo = FormatString(scf.stock_no, 1);
                string bomHappenNo = FormatString(scf.data_no, 8);
                str1 = str1 + lot2 + qty + unitWeight + instNo +
                    scaleNo + happenDiv + ckNo + bomHappenNo;
                string grossWeight = FormatString(scf.part_rs, 8);
                string realWeight = FormatString(scf.true_weight, 2);
                string hisDiv1 = FormatString(scf.LM1, 8);
                string containerCode = FormatString(scf.LM2, 16);
                string dataCtrlDiv = FormatString(scf.div_no, 16);
                string period = FormatString(scf.period, 16);
                string emp_div = FormatString(scf.emp_div, 6);
                string emp1 = FormatString(scf.space1, 6);
                string emp2 = FormatString(scf.result_no, 1);
                string empLot = FormatString(scf.data_div, 2);
                string emp3 = scf.space2;
                string data = scf.data;
                str1 = str1 + grossWeight + realWeight + hisDiv1 + containerCode
                    + dataCtrlDiv + period + emp_div + emp1 + emp2 + empLot + emp3 + data;
                // The base of 258 is 254 plus 4 for the id, and the real lengths of space2 and
                // data are added. For example, 10 and 100 characters give 368, written as "0368".
                leng = 258 + GetStringLen(emp3) + GetStringLen(data);
                length = leng.ToString("D4");
            }
            if (Id == cConst.emPstockin_data || Id == cConst.emPstockout_data || Id == cConst.emPinvent_data)
            {
                // This layout fills the same cStruct fields at other widths and positions (Lot2
                // 28, stock_no 8, with subNumber and subLot added). Its padded part still totals
                // 121+60+73 = 254, so the same 258 base applies, with data_div and space2
                // unpadded.
                cStruct scf = (cStruct)cf;
                string xiangyingCode1 = FormatString(scf.self_no, 12);
                string xiangyingCode2 = FormatString(scf.part_code, 16);
                string partNo = FormatString(scf.part_no, 32);
                string printDiv = FormatString(scf.part_name_div, 1);
                string partName = FormatString(scf.part_name, 56);
                string lot1 = FormatString(scf.Lot1, 4);
                str1 = xiangyingCode1 + xiangyingCode2 + partNo + printDiv
                    + partName + lot1;
                string lot2 = FormatString(scf.Lot2, 28);
                string unitWeight = FormatString(scf.unit_weight, 8);
                string instNo = FormatString(scf.inst_no, 6);
                string scaleNo = FormatString(scf.scale_no, 1);
                string happenDiv = FormatString(scf.print_div, 1);
                string ckNo = FormatString(scf.stock_no, 8);
                string bomHappenNo = FormatString(scf.data_no, 8);
                str1 = str1 + lot2 + unitWeight + instNo +
                    scaleNo + happenDiv + ckNo + bomHappenNo;
                string grossWeight = FormatString(scf.part_rs, 2);
                string subNo = FormatString(scf.subNumber, 8);
                string subLot = FormatString(scf.subLot, 16);
                string containerCode = FormatString(scf.LM2, 16);
                string dataCtrlDiv = FormatString(scf.period, 16);
                string emp_div = FormatString(scf.div_no, 6);
                string emp1 = FormatString(scf.emp_div, 6);
                string emp2 = FormatString(scf.space1, 1);
                string emp3 = FormatString(scf.result_no, 2);
                string data = scf.data_div;
                string data2 = scf.space2;
                str1 = str1 + grossWeight + subNo + subLot + containerCode
                    + dataCtrlDiv + emp_div + emp1 + emp2 + emp3 + data + data2;
                leng = 258 + GetStringLen(data) + GetStringLen(data2);
                length = leng.ToString("D4");
            }
            if (Id == cConst.PLotHis || Id == cConst.PMixHis)
            {
                // The body starts with Global.smacNo, and space2 is sliced into a 16-character
                // time, an 8-character lot and two one-character flags. The fields total 160, so
                // 166 equals 160 plus 4 for the id plus 2, which matches only a two-character
                // machine number.
                cStruct s = (cStruct)cf;
                string partCode = FormatString(s.part_code, 16);
                string partNo = FormatString(s.part_no, 32);
                string containerCode = FormatString(s.LM2, 16);
                string hisDiv = FormatString(s.LM1, 8);
                string xiangyingCode = FormatString(s.self_no, 12);
                string sumTime = SubString(s.space2, 0, 16);
                string lot1 = SubString(s.space2, 16, 8);
                string jscl = SubString(s.space2, 24, 1);
                string flag = SubString(s.space2, 25, 1);
                string dataCtrlDiv = FormatString(s.div_no, 16);
                string period = FormatString(s.period, 16);
                string lot_h = FormatString(s.Lot1, 4);
                string brNo = FormatString(s.space1, 6);
                str1 = Global.smacNo + partCode + partNo + containerCode + hisDiv +
                    xiangyingCode + sumTime;
                str1 = str1 + lot1 + jscl + flag + dataCtrlDiv + period + lot_h + brNo + FormatString("", 8);
                leng = 166;
                length = leng.ToString("D4");
            }
            if (Id == cConst.PCheckLotHis)
            {
                // Compared with PLotHis, period moves ahead of lot1, the second flag is dropped
                // and emp_div is the literal "0000". The fields total 159, so 165 = 159 + 4 + 2.
                cStruct s = (cStruct)cf;
                string partCode = FormatString(s.part_code, 16);
                string partNo = FormatString(s.part_no, 32);
                string containerCode = FormatString(s.LM2, 16);
                string hisDiv = FormatString(s.LM1, 8);
                string xiangyingCode = FormatString(s.self_no, 12);
                string sumTime = SubString(s.space2, 0, 16);
                string period = FormatString(s.period, 16);
                string lot1 = SubString(s.space2, 16, 8);
                string jscl = SubString(s.space2, 24, 1);
                string dataCtrlDiv = FormatString(s.div_no, 16);
                string emp_div = "0000";
                string brNo = FormatString(s.space1, 6);
                str1 = Global.smacNo + partCode + partNo + containerCode + hisDiv +
                    xiangyingCode + sumTime + period + lot1;
                str1 = str1 + jscl + dataCtrlDiv + emp_div + brNo + FormatString("", 8);
                leng = 165;
                length = leng.ToString("D4");
            }
            if (Id == cConst.PLotDetail)
            {
                // space2 is sliced at offsets 0, 10, 26 and 34 into pieces of 10, 16, 8 and 24.
                // The fields total 116, plus 6 for id and machine number gives 122.
                cStruct s = (cStruct)cf;
                string str_partCode = FormatString(s.part_code, 16);
                string str_part_no = FormatString(s.part_no, 32);
                string str_self_no = FormatString(s.self_no, 2);
                string sumTime = SubString(s.space2, 0, 10);
                string lot1 = SubString(s.space2, 10, 16);
                string lot2 = SubString(s.space2, 26, 8);
                string emp1 = SubString(s.space2, 34, 24);
                str1 = Global.smacNo + str_partCode + str_part_no + str_self_no + sumTime;
                str1 = str1 + lot1 + lot2 + emp1 + FormatString("", 8);
                leng = 122;
                length = leng.ToString("D4");
            }
            if (Id == cConst.PCheckLotDetail)
            {
                // The fields are 16+32+2+8+16+8+8 = 90, plus 6 for id and machine number gives 96.
                cStruct s = (cStruct)cf;
                string str_partCode = FormatString(s.part_code, 16);
                string str_part_no = FormatString(s.part_no, 32);
                string str_self_no = FormatString(s.self_no, 2);
                string jhjlsl = FormatString(s.LM1, 8);
                string jhjlsj = FormatString(s.LM2, 16);
                string emp1 = FormatString(s.space2, 8);
                str1 = Global.smacNo + str_partCode + str_part_no + str_self_no + jhjlsl;
                str1 = str1 + jhjlsj + emp1 + FormatString("", 8);
                leng = 96;
                length = leng.ToString("D4");
            }
            if (Id == cConst.PWareMove)
            {
                // The fields are 16+32+2+10+2+10+16+16+6+8 = 118, plus 6 for id and machine number
                // gives 124.
                cStruct s = (cStruct)cf;
                string str_partCode = FormatString(s.part_code, 16);
                string str_part_no = FormatString(s.part_no, 32);
                string infodiv = FormatString(s.part_name_div, 2);
                string infoName = FormatString(s.part_name, 10);
                string lot1 = FormatString(s.Lot1, 2);
                string lot2 = FormatString(s.Lot2, 10);
                string dw = FormatString(s.unit_weight, 16);
                string sxq = FormatString(s.period, 16);
                string brID = FormatString(s.inst_no, 6);
                str1 = Global.smacNo + str_partCode + str_part_no + infodiv + infoName;
                str1 = str1 + lot1 + lot2 + dw + sxq + brID + FormatString("", 8);
                leng = 124;
                length = leng.ToString("D4");
            }
            Byte[] stx=new Byte[1];
			Byte[] etx=new Byte[1];
			stx[0] = cConst.STX;
			etx[0] = cConst.ETX;
			// Unlike CombineBCR, the length here comes from the branch. The sequence digit is the
			// current SeqNo, which SendData advances only after this frame goes out.
			str = System.Text.Encoding.Default.GetString(stx,0,1) + Global.smacNo + 
                SeqNo.ToString("D1") + length + Id + str1 + System.Text.Encoding.Default.GetString(etx,0,1);
            
			return str;
		}
		/// <summary>
		/// 分解接收的指令
		/// </summary>
		public baseStruct SeparateDataBlock(cFrame cfrm)
		{
			// A record is returned only for a recognised id with enough data; every other case
			// returns null.
			if(cfrm == null)
				return null;
			string str = cfrm.sData;
			int length = GetStringLen(str);

            if (cfrm.sID == cConst.stockin_data || cfrm.sID == cConst.stockout_data || cfrm.sID == cConst.invent_data)
            {
                // Fields are cut at fixed offsets in sData. subLot and subNumber occupy 252..275,
                // and the rest from 278 goes into data.
                if (length < cConst.HISTORY_DATA_LEN)
                    return null;
                cStruct scf1 = new cStruct();
                scf1.ID = cfrm.sID;
                scf1.self_no = SubString(str, 0, 12);
                scf1.part_code = SubString(str, 12, 16);
                scf1.part_no = SubString(str, 28, 32);
                scf1.part_name_div = SubString(str, 60, 1);
                scf1.part_name = SubString(str, 61, 56);
                scf1.Lot1 = SubString(str, 117, 4);
                scf1.Lot2 = SubString(str, 121, 12);
                scf1.his_num = SubString(str, 133, 8);
                scf1.unit_weight = SubString(str, 141, 8);
                scf1.inst_no = SubString(str, 149, 8);
                scf1.scale_no = SubString(str, 157, 6);
                scf1.print_div = SubString(str, 163, 1);
                scf1.stock_no = SubString(str, 164, 1);
                scf1.data_no = SubString(str, 165, 8);
                scf1.part_rs = SubString(str, 173, 8);
                scf1.true_weight = SubString(str, 181, 2);
                scf1.LM1 = SubString(str, 183, 8);
                scf1.LM2 = SubString(str, 191, 16);
                scf1.div_no = SubString(str, 207, 16);
                scf1.period = SubString(str, 223, 16);
                scf1.emp_div = SubString(str, 239, 6);
                scf1.space1 = SubString(str, 245, 6);
                scf1.result_no = SubString(str, 251, 1);
                scf1.subLot = SubString(str, 252, 16);
                scf1.subNumber = SubString(str, 268, 8);
                scf1.data_div = SubString(str, 276, 2);
                scf1.data = SubString(str, 278, 745);
                return scf1;
            }
            // This id uses a different offset table for the same cStruct fields; for example,
            // self_no takes 16 characters and part_no only one. Code reading these fields must
            // know which id produced the record.
            if (cfrm.sID == cConst.emparts_data)
            {
                if (length < 260)
                    return null;
                cStruct cs = new cStruct();
                cs.ID = cfrm.sID;
                cs.self_no = SubString(str, 0, 16);
                cs.part_code = SubString(str, 16, 32);
                cs.part_no = SubString(str, 48, 1);
                cs.part_name_div = SubString(str, 49, 56);
                cs.part_name = SubString(str, 105, 8);
                cs.Lot1 = SubString(str, 113, 12);
                cs.Lot2 = SubString(str, 125, 1);
                cs.unit_weight = SubString(str, 126, 8);
                cs.inst_no = SubString(str, 134, 8);
                cs.scale_no = SubString(str, 142, 8);
                cs.print_div = SubString(str, 150, 4);
                cs.stock_no = SubString(str, 154, 8);
                cs.data_no = SubString(str, 162, 12);
                cs.part_rs = SubString(str, 174, 8);
                cs.true_weight = SubString(str, 182, 1);
                cs.LM1 = SubString(str, 183, 2);
                cs.LM2 = SubString(str, 185, 9);
                cs.div_no = SubString(str, 194, 1);
                cs.emp_div = SubString(str, 195, 16);
                cs.space1 = SubString(str, 211, 8);
                cs.period = SubString(str, 219, 16);
                cs.subLot = SubString(str, 235, 16);
                cs.subNumber = SubString(str, 251, 8);
                cs.data_div = SubString(str, 259, 1);
                cs.data = SubString(str, 260, 772);
                return cs;
            }
            if (cfrm.sID == cConst.no_data)
            {
                if (length < 3)
                    return null;
                // Only errCode is set on this record.
                cStruct cs = new cStruct();
                cs.errCode = SubString(str, 0, 3);
                return cs;
            }
            if (cfrm.sID == cConst.timeans)
            {
                // Requires exactly 26 characters, which is what Analyze extracts for timeans: 2
                // for machine, 12 for date and 12 for space.
                if (GetStringLen(str) != 26)
                    return null;
                cTime time = new cTime();
                time.mac_no = SubString(str, 0, 2);
                time.date = SubString(str, 2, 12);
                time.space = SubString(str, 14, 12);
                return time;
            }
            if (cfrm.sID == cConst.RmasterB)
            {
                // RmasterB and RmasterOrd parse the same layout. Only 142 of the 174 required
                // characters are read.
                if (length < 174)
                    return null;
                cMasterItem item = new cMasterItem();
                item.MasterCode = SubString(str, 0, 16);
                item.MasterType = SubString(str, 16, 32);
                item.MasterName = SubString(str, 48, 50);
                item.MasterSepCode = SubString(str, 98, 4);
                item.MasterSepName = SubString(str, 102, 40);
                return item;
            }
            if (cfrm.sID == cConst.RmasterOrd)
            {
                if (length < 174)
                    return null;
                cMasterItem item = new cMasterItem();
                item.MasterCode = SubString(str, 0, 16);
                item.MasterType = SubString(str, 16, 32);
                item.MasterName = SubString(str, 48, 50);
                item.MasterSepCode = SubString(str, 98, 4);
                item.MasterSepName = SubString(str, 102, 40);
                return item;
            }
            if (cfrm.sID == cConst.RMaster_info || cfrm.sID == cConst.Rcheck_order)
            {
                // Both ids need 26 characters. The totals are read from offsets 2..7 and 8..13.
                if (length < 26)
                    return null;
                cCheckOrderInfo item = new cCheckOrderInfo();
                item.sumNum = SubString(str, 2, 6);
                item.doneNum = SubString(str, 8, 6);
                if (cfrm.sID == cConst.Rcheck_order)
                {
                    // For Rcheck_order, warehouse i reads its pair from 14+12i and 20+12i; for
                    // example, i=1 reads 26 and 32. The number of pairs follows
                    // warehouseArr.Length, not the data length.
                    for (int i = 0; i < warehouseArr.Length; i++)
                    {
                        cWareHouse w = new cWareHouse();
                        w = (cWareHouse)warehouseArr.getItem(i);
                        w.checkOrderInfo = new cCheckOrderInfo();
                        w.checkOrderInfo.sumNum = SubString(str, 14 + i * 12, 6);
                        w.checkOrderInfo.doneNum = SubString(str, 20 + i * 12, 6);
                    }
                }
                return item;
            }
            if (cfrm.sID == cConst.RAskWorkProcess)
            {
                // 106 is 98 + 8, the end of rev. The three line counts are converted to int, while
                // the other fields stay strings.
                if (length < 106)
                    return null;
                cProcessInfo item = new cProcessInfo();
                item.orderNo = SubString(str, 0, 16);
                item.itemCode = SubString(str, 16, 16);
                item.itemName = SubString(str, 32, 48);
                item.sumLine = StringConvInt(SubString(str, 80, 6));
                item.doneLine = StringConvInt(SubString(str, 86, 6));
                item.unitLine = StringConvInt(SubString(str, 92, 6));
                item.rev = SubString(str, 98, 8);
                return item;
            }
			return null;
		}
		/// <summary>
		/// 处理一次完整的接发事务(无location,not acl)
		/// <param name="idcode">命令代码</param>
		/// </summary>
		public cFrame DoOneEvent(string idcode)
		{
			// Returns null without receiving when the send fails. A null reply also clears
			// Global.connect.
			cFrame cfrm = null;
			if(!SendCmdData(idcode))
				return cfrm;
			cfrm = ReceiveCmdData(idcode);
			if(cfrm == null)
			{
				Global.connect = false;
			}
			return cfrm;
		}
		/// <summary>
		/// 发送指令
		/// </summary>
		public bool SendCmdData(string id)
		{
            // These ids use the fixed frame and ignore packHead. All others are built from
            // packHead, so it must be set first.
            if (id == cConst.Pinvent || id == cConst.time
                || id == cConst.Preason_in || id == cConst.Psupplier_in
                || id == cConst.Punit_in || id == cConst.Pwarehouse_in
                || id == cConst.PIDcheck_in
                || id == cConst.Plabel_name)
				SendString = CombineFix(id);
			else
				SendString = CombineBCR(packHead,id);
			
			// time and PIDcheck_in skip the FConnect.ConnectError call after failed send attempts.
			bool needRetry = true;
            if (id == cConst.time || id == cConst.PIDcheck_in)
				needRetry = false;
            if (SendSockData(needRetry))
                Global.connect = true;
            else
                Global.connect = false;

			return Global.connect;
		}
		/// <summary>
		/// 接收指令
		/// </summary>
		public cFrame ReceiveCmdData(string id)
		{
			// The same two ids also skip FConnect.ConnectError when receiving fails.
			bool needRetry = true;
            if (id == cConst.PIDcheck_in || id == cConst.time)
			{
				needRetry = false;
			}
			cFrame cfrm = ReceiveSockData(needRetry);
			if(cfrm == null)
			{
				Global.connect = false;
			}
			return cfrm;
		}
		/// <summary>
		/// 发送收发库指令
		/// </summary>
		/// <returns>返回码</returns>
		public int  SendWareMoveData(cStruct cf,string idcode)
		{
            // Returns -1 when sending fails, 0 when no frame arrives or the reply id is LMstatus,
            // and otherwise the code from CheckFreeLocalData.
            this.SendString = this.MakeDataBlock(cf, idcode);
            if (this.SendSockData(true))
            {
                Global.connect = true;
            }
            else
            {
                Global.connect = false;
                return -1;
            }
            cFrame cfrm = this.ReceiveSockData(true);
            if (cfrm == null || cfrm.sID == cConst.LMstatus)
                return 0;
            return this.CheckFreeLocalData(cfrm.sData);
		}
		/// <summary>
		/// 发送零件请求信息
		/// </summary>
		public int  SendOrderData(cStruct scf,int idType,bool isUrgent)
		{
			string idcode;
			// Maps idType 0, 1 and 3 to PLotHis, PMixHis and PCheckLotHis. Any other value,
			// including 2, returns -1 before anything is sent.
			switch(idType)
			{
				case 0:
					idcode = cConst.PLotHis;
					break;
				case 1:
					idcode = cConst.PMixHis;
					break;
                case 3:
                    idcode = cConst.PCheckLotHis;
                    break;
                default:
                    return -1;
            }
            cStruct cf1 = new cStruct();
            // Urgent requests copy selected fields into a fresh cStruct under the names
            // MakeDataBlock reads: subLot to LM2, subNumber to LM1, LM2 to div_no, and emp_div to
            // space1. data_div goes to space2, which MakeDataBlock slices into time, lot and
            // flags.
            if (isUrgent)
            {
                cf1.part_code = scf.part_code;
                cf1.part_no = scf.part_no;
                cf1.Lot1 = scf.Lot1;
                cf1.LM2 = scf.subLot;
                cf1.LM1 = scf.subNumber;
                cf1.div_no = scf.LM2;
                cf1.self_no = scf.self_no;
                cf1.space2 = scf.data_div;
                cf1.space1 = scf.emp_div;
                cf1.period = scf.period;
            }
            else
            {
                // Non-urgent requests send the caller's object unchanged.
                cf1 = scf;
            }

            SendString = MakeDataBlock(cf1, idcode);
            if (SendSockData(true))
            {
                Global.connect = true;
            }
            else
            {
                Global.connect = false;
                return -1;
            }
            cFrame cfrm = ReceiveSockData(true);
            // Unlike SendWareMoveData, a missing reply or LMstatus returns -1 here. Only an
            // Rstockin_data reply yields a status code; any other reply gives 0.
            if (cfrm == null || cfrm.sID == cConst.LMstatus)
                return -1;
            if (cfrm.sID == cConst.Rstockin_data)
                return CheckFreeLocalData(cfrm.sData);
            else
                return 0;
		}
		/// <summary>
		/// 发送历史数据
		/// </summary>
        public int SendHisData(cStruct scf, string idcode)
        {
            // Only these history and em record ids are accepted. Any other id returns -1 without
            // sending.
            if (idcode == cConst.Pstockin_data || idcode == cConst.emPstockin_data
                || idcode == cConst.Pstockout_data || idcode == cConst.emPstockout_data
                || idcode == cConst.Pinvent_data || idcode == cConst.emPinvent_data 
                || idcode == cConst.Pcheck_data || idcode == cConst.Pcheck_sptFil)
            {
                SendString = MakeDataBlock(scf, idcode);
                if (SendSockData(true))
                {
                    Global.connect = true;
                }
                else
                {
                    Global.connect = false;
                    return -1;
                }
                cFrame cfrm = ReceiveSockData(true);
                if (cfrm == null || cfrm.sID == cConst.LMstatus)
                    return -1;

                return CheckFreeLocalData(cfrm.sData);
            }
            return -1;
        }
		/// <summary>
		/// 查询空闲本地状态，返回状态码
		/// </summary>
		private int CheckFreeLocalData(string revData)
		{
			// Converts three characters at data offset 2 to an integer. For example, data
			// "01003..." gives "003", which returns 3.
			return StringConvInt(SubString(revData,2,3));
		}
		/// <summary>
		/// 设置中止指令帧头
		/// </summary>
		public void SetStopHead(string type,cStruct sendStruct,bool isUrgent)
		{
			// Fills packHead for CombineBCR's Pstop branch. LM2 lands in the 16-character mac_no
			// slot, the first two characters of self_no go to date, and LM1 goes to div (of which
			// characters 2..7 are sent). type goes to space, and res1 is "2" when urgent,
			// otherwise "1".
			packHead.mac_no = sendStruct.LM2;
			packHead.date = SubString(sendStruct.self_no,0,2);
			packHead.div = sendStruct.LM1;
			packHead.space = type;
			if(isUrgent)
				packHead.res1 = "2";
			else
				packHead.res1 = "1";
		}
		/// <summary>
		/// 发送socke数据
		/// </summary>
		public  bool SendSockData(bool needRetry)
		{
			int i=0;
			// Tries SendData up to three times, and each try overwrites Global.connect with its
			// result.
			for(i=0;i<3;i++)
			{
				Global.connect = SendData();
				if(Global.connect)
					return true;
			}
			// After three failures, needRetry decides whether FConnect.ConnectError(1) is called.
			// The return value is Global.connect as it then stands.
			if(needRetry)
                FConnect.ConnectError(1);
			return Global.connect;
		}
        /// <summary>
        /// 发送数据
        /// </summary>
        public bool SendData()
        {
            // A positive return from JwSend counts as success, and only then does SeqNo advance.
            // Retries resend the same SendString unchanged.
            int t = sock.JwSend(SendString, GetStringLen(SendString), Global.waitTime);
            if (t > 0)
            {
                SeqNo++;
                if (SeqNo > 9)
                    SeqNo = 1;
                Global.connect = true;
                return true;
            }

            return false;
        }
        /// <summary>
        /// 接收socke数据
        /// </summary>
        public cFrame ReceiveSockData(bool needRetry)
		{
			cFrame cframe = null;

            // The first receive does not resend. A frame that Analyze accepts is returned at once.
            string revdata = sock.JwReceive(cConst.PACKAGE_LEN, Global.waitTime);
			if(GetStringLen(revdata) >= 0)
			{
					cframe = Analyze(revdata);
					if(cframe != null)
					return cframe;
			}

			int i=0;
			// Up to two further tries follow, each resending SendString through ReceiveData.
			for(i=0;  i<2;i++)
			{
				cframe = ReceiveData();
				if(cframe != null)
					return cframe;
			}
			// With needRetry, the frame returned by FConnect.ConnectError(2) becomes the result;
			// without it, the result is null.
			if(needRetry)
                cframe = FConnect.ConnectError(2);
			return cframe;
		}
        /// <summary>
        /// 接收数据
        /// </summary>
        public cFrame ReceiveData()
        {
            string revdata;
            cFrame cfrm;

            // Resends SendString without touching SeqNo, so the repeat carries the same sequence
            // digit as the original. It then waits for up to cConst.PACKAGE_LEN characters.
            int t = sock.JwSend(SendString, GetStringLen(SendString), Global.waitTime);
            if (t > 0)
            {
                revdata = sock.JwReceive(cConst.PACKAGE_LEN, Global.waitTime);

                // A failed send, an empty receive or a frame Analyze rejects each give null.
                if (GetStringLen(revdata) == 0)
                {
                    return null;
                }
                cfrm = Analyze(revdata);
                if (cfrm == null)
                {
                    return null;
                }
                return cfrm;
            }
            return null;
        }
	}
}
