/*
 * Gathers what the terminal's screens share: Windows CE native calls, four-digit text codes for
 * screens and data messages, serial framing bytes, fixed record lengths, directory and
 * label-format names, and field-name tables. Plain record classes carry serial and master data,
 * almost all as strings. Global holds session state in static fields that any caller can read and
 * write without an instance. Log.WriteLog appends timestamped lines to one file per weekday under
 * \ITMATEXII\ITMatex-Log. It clears that file on the first write of a new day and stores that
 * day's key in the XML settings, so seven files rotate.
 */
using System;
using System.Text;
using System.Windows.Forms;
using HTdevProj;
using System.Runtime.InteropServices;
using System.IO;

namespace Define
{
    /// <summary>
    /// Declares entry points in coredll.dll, the core system library on Windows CE. Being abstract
    /// with only static members, it cannot be instantiated, and callers use COREAPI.Name directly.
    /// </summary>
    public abstract class COREAPI
    {
        /// <summary>
        /// SetLocalTime and GetLocalTime take the SystemTime by ref, so the native side reads or
        /// fills the caller's structure in place. SystemTime's field layout must match the native
        /// SYSTEMTIME for this to work.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern int SetLocalTime(ref SystemTime Time);
        [DllImport("coredll.dll")]
        public static extern void GetLocalTime(ref SystemTime Time);
        /// <summary>
        /// Turns off the input method editor for the given thread id.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern int ImmDisableIME(uint idThread);
        /// <summary>
        /// The handle comes back as int, and the flags are ints where the native API takes BOOL,
        /// with zero meaning false. When the named mutex already exists, the native call still
        /// returns a handle and GetLastError then reports ERROR_ALREADY_EXISTS.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern int CreateMutex(int lpMutexAttributes, int bInitialOwner, string lpName);
        [DllImport("coredll.dll")]
        public static extern bool ReleaseMutex(int hMutex);
        /// <summary>
        /// Returns the last native error on the calling thread, so it must run straight after the
        /// call it reports on. Any other native call in between can overwrite the value.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern int GetLastError();
    }

    /// <summary>
    /// The native SYSTEMTIME layout that SetLocalTime and GetLocalTime fill in place.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;

        public static DateTime ToDateTime(SystemTime time)
        {
            return new DateTime(time.wYear, time.wMonth, time.wDay, time.wHour, time.wMinute, time.wSecond, time.wMilliseconds);
        }

        public void FromDateTime(DateTime time)
        {
            wYear = (ushort)time.Year;
            wMonth = (ushort)time.Month;
            wDayOfWeek = (ushort)time.DayOfWeek;
            wDay = (ushort)time.Day;
            wHour = (ushort)time.Hour;
            wMinute = (ushort)time.Minute;
            wSecond = (ushort)time.Second;
            wMilliseconds = (ushort)time.Millisecond;
        }
    }

    /// <summary>
    /// Constant holder that cannot be instantiated. The codes below are strings, so comparisons are
    /// by exact text and leading zeros are part of the value: "0001" and "1" differ.
    /// </summary>
    public abstract class cConst {
        public const string Version_Std = "STD";
        public const string Version_Iss = "ISS";
        public const string Version_Torlador = "TORLADOR";
        //各画面标记
        public const string Pstock_in = "0001";
        public const string Pstock_out = "0002";
        public const string Prandom_in = "0003";
        public const string Prandom_out = "0004";
        public const string Pinvent = "0005";
        public const string Prandom_check = "0008";
        public const string PsearchItem = "0009";
        public const string Pstockin_data = "0011";
        public const string emPstockin_data = "0012";
        public const string Pstockout_data = "0013";
        public const string emPstockout_data = "0014";
        public const string Pinvent_data = "0015";
        public const string emPinvent_data = "0016";
        public const string Pcheck_data = "0017";
        public const string Pcheck_comFil = "0018";
        public const string Pcheck_sptFil = "0019";
        public const string RresearchItem = "0020";
        public const string parts = "0021";
        public const string Preason_in = "0022";
        public const string Psupplier_in = "0023";
        public const string Pleave_in = "0024";
        public const string Punit_in = "0025";
        public const string Pwarehouse_in = "0026";
        public const string PIDcheck_in = "0027";
        public const string Pstock_inB = "0031";
        public const string Pstock_outB = "0032";
        public const string Pshow_inList = "0033";
        public const string Pshow_outList = "0034";
        public const string PinventB = "0035";
        public const string PmasterB = "0041";
        public const string PmasterHis = "0042";
        public const string PLotHis = "0043";
        public const string PMixHis = "0044";
        public const string PLotDetail = "0045";
        public const string PCheckLotDetail = "0047";
        public const string PAskWorkProcess = "0048";
        public const string PSendWorkProcess = "0049";
        public const string Psystem = "0050";
        public const string Pstop = "0051";
        public const string Pcheck_order = "0052";
        public const string Plabel_name = "0053";
        public const string PMaster_info = "0054";
        public const string PCheckLotHis = "0060";
        public const string PWareMove = "0061";
        public const string time = "0091";
 
        /// <summary>
        /// Second group of codes, all starting with 1. Source order is not numeric order:
        /// stockin_dataN is 1049 while stockin_data is 1041, and no_data at 1069 sits among the
        /// 106x codes.
        /// </summary>
        public const string RmasterB = "1031";
        public const string RmasterOrd = "1032";
        public const string stockin_dataN = "1049";
        public const string stockin_data = "1041";
        public const string stockout_dataN = "1048";
        public const string stockout_data = "1042";
        public const string RCheckLotDetail = "1044";
        public const string invent_dataN = "1047";
        public const string invent_data = "1045";
        public const string RLotDetail = "1046";
        public const string Rstockin_data = "1051";
        public const string Rstockout_data = "1053";
        public const string Rinvent_data = "1055";
        public const string RAskWorkProcess = "1058";
        public const string RSendWorkProcess = "1059";
        public const string emparts_data = "1061";
        public const string reason_data = "1062";
        public const string supplier_data = "1063";
        public const string leave_data = "1064";
        public const string unit_data = "1065";
        public const string warehouse_data = "1066";
        public const string IDcheck_data = "1067";
        public const string Rsystem = "1070";
        public const string Rstop = "1071";
        public const string Rcheck_order = "1072";
        public const string Rlabel_name = "1073";
        public const string RMaster_info = "1074";
        public const string no_data = "1069";
        

        public const string timeans = "1096";

        public const string LMstatus = "1099";
        
        //串口返回标志
        public const int STX = 0x02;
        public const int ETX = 0x03;

        //各参数定义
        public const int PACKAGE_LEN = 1024;
        public const string BASE_TXT_LEN = "0030";
        public const string BASE_ORDER_LEN = "0032";
        /// <summary>
        /// HISTORY_DATA_LEN and HISTORY_DATA_LENEM are equal but separate constants, so either can
        /// change without the other.
        /// </summary>
        public const int HISTORY_DATA_LEN = 254;
        public const int HISTORY_DATA_LENEM = 254;
        public const int MIX_LOT_LEN = 162;
        public const int CHECK_LOT_LEN = 161;
        public const int LOT_DETAIL_LEN = 118;//主要用在移库指示
        public const int LOT_CHECK_LEN = 92;
        public const int WARE_MOVE_HIS = 120;
        public const int pageItemNum = 6;

        //INI参数定义
        public const string ITMATEXSET = "SETTING";    //设定值定义名称
        public const string CHECK_CASENUM = "CASENUM";   //值域定义名称
        public const string ITMATEXSPEC = "009";        //厚様値
        public const string BARCODE_START = "&";
        /// <summary>
        /// ORISTRING pairs index by index with TRANSTRING_IN and TRANSTRING_OUT; all three hold 44
        /// entries, so position 0 "Class_Code" maps to the first label of both. Adding, removing or
        /// reordering a name in one array shifts every later pairing unless the others change the
        /// same way.
        /// </summary>
        public static string[] ORISTRING = 
        {"Class_Code","Dept_Code","DC250","Price","Tare","Item_Memo1","Item_Memo2","Item_Memo3","Item_Memo4","Item_Memo5"
         ,"Person_Name","PostNo","Address","Tel","Fax","InNum","OutNum"
         ,"FirstInDate","LastInDate","LastOutDate","CheckDate","CalNum","Total_Memo1","Total_Memo2","Total_Memo3","Total_Memo4"
         ,"OrderDate","Supply_Code","GroupNo","Put_Memo1","Put_Memo2","Put_Memo3"
         ,"Put_Memo4","Other","Item_ClassName","Item_DeptName","TrackFlag","DeleteFlag","CheckFlag","Unit_Code","Length"
         ,"Height","Width","Supply_Name"
        };
        /// <summary>
        /// Differs from TRANSTRING_OUT only at indices 26, 27, 29 to 32 and 43. These line up with
        /// OrderDate, Supply_Code, Put_Memo1 to Put_Memo4 and Supply_Name, where the inbound
        /// wording replaces the outbound wording.
        /// </summary>
        public static string[] TRANSTRING_IN = { 
             "部品所属分類コード","部品所属部門コード","DC-250部品コード","単価","風袋量","部品備考1","部品備考2","部品備考3","部品備考4","部品備考5"
            ,"担当者名","郵便番号","住所","電話番号","FAX番号","今月入庫総数","今月出庫総数"
            ,"最初入庫日","最終入庫日","最終出庫日","最終棚卸日","引当在庫総数"
            ,"棚備考1","棚備考2","棚備考3","棚備考4","入庫予定日","仕入先コード","グループ番号"
            ,"入庫指示備考1","入庫指示備考2","入庫指示備考3","入庫指示備考4","棚番号8桁","部品所属分類名"
            ,"部品所属部門名称","追跡区分","刪除区分","棚卸区分","単位コード","長さ","高さ","幅","仕入先名"
        };
        /// <summary>
        /// Keep its length and order identical to ORISTRING so index lookups stay aligned.
        /// </summary>
        public static string[] TRANSTRING_OUT = { 
            "部品所属分類コード","部品所属部門コード","DC-250部品コード","単価","風袋量","部品備考1","部品備考2","部品備考3","部品備考4","部品備考5"
            ,"担当者名","郵便番号","住所","電話番号","FAX番号","今月入庫総数","今月出庫総数"
            ,"最初入庫日","最終入庫日","最終出庫日","最終棚卸日","引当在庫総数"
            ,"棚備考1","棚備考2","棚備考3","棚備考4","出庫予定日","出庫先コード","グループ番号"
            ,"出庫指示備考1","出庫指示備考2","出庫指示備考3","出庫指示備考4","棚番号8桁","部品所属分類名"
            ,"部品所属部門名称","追跡区分","刪除区分","棚卸区分","単位コード","長さ","高さ","幅","出庫先名"
        };

        /// <summary>
        /// Paths are rooted with a leading backslash and no drive letter, as Windows CE uses one
        /// rooted file system. They have no trailing backslash, so a separator is needed before
        /// appending a file name.
        /// </summary>
        public const string PRINTDIR = "\\ITMATEXII\\data";                   //ルートディレクトリ
        public const string FMTDIR = "\\ITMATEXII\\Fmt";                      //フォーマットディレクトリ
        public const string TEMPPRINT = "\\ITMATEXII\\tmpPrt";                //临时印刷文件目录
        public const string TESTFILE = "Test";
        public const string PRTFILEEXTENSIONNAME = ".csv";                //印刷ファイル拡張子
        public const string IN_FORMAT = "_@NY.GSF";                          //入庫ラベルファイル
        public const string URIN_FORMAT = "_@EN.GSF";                          //入庫ラベルファイル
        public const string OUT_FORMAT = "_@SH.GSF";                          //出庫ラベルファイル
        public const string UROUT_FORMAT = "_@ES.GSF";                          //出庫ラベルファイル
        public const string REMAIN_FORMAT = "_@ZS.GSF";                       //在庫ラベルファイル
        public const string MANAGE_FORMAT = "_@MG.GSF";                       //管理票ラベルファイル
        /// <summary>
        /// PRINT_EXTEND carries its leading dot, like PRTFILEEXTENSIONNAME, so names join by plain
        /// concatenation: PRINT_TEMPCASE_FILE + PRINT_EXTEND gives tempcase.tmp.
        /// </summary>
        public const string PRINT_TEMPCASE_FILE = "tempcase";
        public const string PRINT_TEMPSGL_FILE = "tempsingle";
        public const string PRINT_EXTEND = ".tmp";

        /// <summary>
        /// Matches the native error code for an already existing named object; compare it with
        /// COREAPI.GetLastError right after CreateMutex.
        /// </summary>
        public const int ERROR_ALREADY_EXISTS = 183;
        //返却コード
        public const int OK = 1;
        public const int NG = -1;

        /// <summary>
        /// Though written in hex, these are 1, 2 and 3, and NUMBER equals ROMAN | KANJI. They work
        /// as distinct values compared by equality, not as combinable bit flags.
        /// </summary>
        public const int ROMAN = 0x1;
        public const int KANJI = 0x2;
        public const int NUMBER = 0x3;

        /// <summary>
        /// A three-character string, unlike the four-digit message codes.
        /// </summary>
        public const string ERR_ZERO_DETAIL = "121";
    }

    /// <summary>
    /// Gives every derived record an ID string. The class is abstract, so only derived records are
    /// created.
    /// </summary>
    public abstract class baseStruct
    {
        public string ID;
    }
    
    //串口发送数据包结构
    public class cFrame : baseStruct
    {
        /// <summary>
        /// Length is an int and the other fields are strings; nothing here ties Length to sData, so
        /// whoever fills the frame sets both.
        /// </summary>
        public string sMacNo;
        public string sID;
        public int Length;
        public string sData;
    }
    
    //串口数据结构体
    public class cStruct : baseStruct
    {        
        /// <summary>
        /// Every field is a string, including numeric-looking ones such as true_weight and
        /// unit_weight, so arithmetic needs a parse. Unset fields stay null, not empty.
        /// </summary>
        public string self_no;
        public string part_code;
        public string part_no;
        public string part_name_div;
        public string part_name;
        public string Lot1;
        public string Lot2;
        public string his_num;
        public string unit_weight;
        public string inst_no;
        public string scale_no;
        public string print_div;
        public string stock_no;
        public string data_no;
        public string part_rs;
        public string true_weight;
        public string LM1;
        public string LM2;
        public string div_no;
        public string period;
        public string emp_div;
        public string space1;
        public string result_no;
        public string subLot;
        public string subNumber;
        public string data_div;
        public string space2;//空格
        public string data;
        public string errCode;
    }

    //各台秤数据结构体
    public class cStructEm : baseStruct
    {
        public string part_code;
        public string part_no;
        public string part_name_div;
        public string part_name;
        public string unit_weight;
        public string self_no;
        public string partitions_no;
        public string invent_no;
        public string base_invent_no;
        public string stockout_no;
        public string stockin_no;
        public string tare;
        public string Setpoint1;
        public string Setpoint2;
        public string scale_no;
        public string sketch_no;
        public string price;
        public string shelves_div;		//1=1个棚;2=2个棚
        public string shelves1;
        public string shelves2;
        public string space;//空格
    }

    //时间用串口数据
    public class cTime : baseStruct
    {
        public string mac_no;
        public string date;
        public string space;
    }

    //标签输入用串口数据
    public class cStructBCR : baseStruct
    {
        public string mac_no;
        public string date;
        public string div;
        public string space;
        public string res1;
        public string wareNO;
    }


    public class cStructData : baseStruct
    {
        public string mac_no;
        public string date;
        public string space;
    }

    //在数据库中的一个码名称变换结果
    public class cMasterItem : baseStruct
    {
        public string MasterCode;	//编号
        public string MasterType;   //用途
        public string MasterName;	//原始码名称
        public string MasterSepCode; //N连标签
        public string MasterSepName; //N连标签解析后名称
    }

    public class cMasterCon : baseStruct
    {
        public string mac_no;
        public string dataNum;
        public string dataContent;
    }

    //仕掛り品质マスタ
    public class cMasterData
    {
        public string id;            //ID
        public string name;          //名前
    }

    /// <summary>
    /// Adds nothing to cMasterData and only gives id/name pairs a distinct type.
    /// </summary>
    public class cUnit : cMasterData
    {

    }
    //需要随机码输入的部分数据
    public class cRandomData
    {
        public string name;
        public int Length;
        public string data;
    }
    //用户信息
    public class cUser 
    {
        public string userID;       //用户编号
        public string userName;     //用户名称
        public string password;     //登录密码
        public string priority;     //权限
    }

    public class cSystemParam
    {           
        /// <summary>
        /// isPrint, isShip and ifLog are strings, not bools, so checks compare text. maxPtNum and
        /// point are ints that stay 0 until set.
        /// </summary>
        public string lotNo;
        public string checkPro;
        public string isPrint;
        public string isShip;
        public string ifLog;
        public int maxPtNum;
        public string version;
        public string remainedPrint;
        public string selectWare;
        public int point;
    }

    public class cWareHouse
    {
        /// <summary>
        /// freeLocal, fifo and mix default to 0. checkOrderInfo stays null until assigned, so check
        /// it before reading sumNum or doneNum.
        /// </summary>
        public string code;
        public string name;
        public string orderType;
        public string caseType;
        public int freeLocal;
        public int fifo;
        public int mix;
        public cCheckOrderInfo checkOrderInfo;
    }

    public class cPrintParam
    {
        //标签格式
        public bool urgentConfirm;
        /// <summary>
        /// type and printNum default to 0 and urgentConfirm to false. cf holds a whole cStruct
        /// record and is null until assigned.
        /// </summary>
        public int type;

        public string orderNum;
        public int printNum;

        public string ConNum;
        public string lotNum;
        public string shelfNo;
        public string numInShelf;
        public string period;
        public string unit;

        public cStruct cf;
    }

    //Pulic class cSaveFreeData 为无序列表 主要记录基本仓无序列表入库时的信息   入库时插入
    public class cSaveFreeData
    {
        public string lotNo;

        public string wareNo;
        public string caseNo;
        public string baraNo;
        public string inShelfNum;
        public string period;
        /// <summary>
        /// itemNum is a double while the other quantities here are strings; indexNo defaults to 0.
        /// </summary>
        public double itemNum;

        public int indexNo;
    }

    //Pulic class cSaveMixData 为混合批次列表 主要记录混合仓批次信息   入库时插入
    public class cSaveMixData
    {
        public int index;
        public string lotNo;
        public string houseNo;
        public string wareNo;
        public string preNumber;
        public string caseNo;
        public string baraNo;
        public double itemNum;
        public string period;
        public string inputDate;
        public string inShelfNum;
        
    }

    public class cMixLotData
    {
        public string houseNo;
        public string wareNo;
        public string itemName;
        public string numInCase;
        /// <summary>
        /// Null until a Tool.ObjArray is assigned.
        /// </summary>
        public Tool.ObjArray LotArray;
    }

    public class cLotDetailData
    {
        public string lotNo;
        public string preNumber;
        public string caseNo;
        public string baraNo;
        public double itemNum;
        public string inputDate;
        public string period;
    }

    public class cCheckOrderInfo : baseStruct
    {
        /// <summary>
        /// Counts are kept as strings, so compare them only after parsing; as text "10" sorts
        /// before "9".
        /// </summary>
        public string sumNum;
        public string doneNum;
    }

    public class cFunction
    {
        public int id;
        public string text;
    }

    public class cProcessInfo : baseStruct
    {
        public string orderNo;
        public string itemCode;
        public string itemName;
        public string rev;
        /// <summary>
        /// Counters start at zero explicitly; no other record field in these classes has an
        /// initializer.
        /// </summary>
        public int sumLine = 0;
        public int doneLine = 0;
        public int unitLine = 0;
    }

    /// <summary>
    /// One copy per process, shared by every caller. Strings start null and connect starts false,
    /// and nothing here resets them, so values persist until overwritten.
    /// </summary>
    public abstract class Global
    {
        //sub version
        public const string SubVersion = "0.1";
        //端末ID
        public static string smacNo;
        //服务器IP
        public static string serverIP;
        //服务端口
        public static string serverPort;
        //硬件等待时间
        public static string waitTime;
        //连网标志
        public static bool connect;
        //当前操作用户
        public static string workerID;
        public static string workerName;
        public static string priority;
        public static string function;
    }

    public class Log
    {
        /// <summary>
        /// WriteLog is static and needs no instance.
        /// </summary>
        public Log()
        {}
        /// <summary>
        /// Appends one line, made of the current time's text, a tab, logContent and CRLF, to a file
        /// named after the weekday. When today's key differs from WRITETIME, that weekday's file is
        /// deleted first, so each file holds only one day.
        /// </summary>
        public static void WriteLog(string logContent)
        {
            // Null content writes nothing and skips the rotation check.
            if (logContent == null)
            {
                return;
            }
            DateTime currentDate;
            FileStream fsm = null;
            // One time value feeds the day key, the weekday file name and the line's timestamp, so
            // all three agree.
            currentDate = Common.GetSystemTime();
            string currentDateStr = currentDate.ToString();
            // The DayOfWeek name, such as Monday, is the file name with no extension, which gives
            // at most seven files.
            string currentWeek = currentDate.DayOfWeek.ToString();
            // Builds the day key from two two-character slices at offsets 5 and 8 of the date
            // text. Which fields they hit depends on the format DateTime.ToString produces under
            // the device's culture.
            currentDateStr = Common.SubString(currentDateStr, 5, 2) + Common.SubString(currentDateStr, 8, 2);
            string writetime = PDAVII.Class_Frm.xmlSetting.GetAttribute(cConst.ITMATEXSET, "WRITETIME", "");
            string writelog = currentDate.ToString();
            // Folder creation, file deletion and the settings update all run outside the try, so
            // their exceptions reach the caller.
            if (!Directory.Exists(@"\ITMATEXII\ITMatex-Log"))
            {
                Directory.CreateDirectory(@"\ITMATEXII\ITMatex-Log");
            }
            // Example: WRITETIME holds last Monday's key and today is Monday. The keys differ, so
            // last week's Monday file is deleted and today's key is stored; later writes today
            // match and just append.
            if (writetime != currentDateStr)
            {
                if (File.Exists(@"\ITMATEXII\ITMatex-Log\" + currentWeek))
                {
                    File.Delete(@"\ITMATEXII\ITMatex-Log\" + currentWeek);
                }
                PDAVII.Class_Frm.xmlSetting.SetAttribute(cConst.ITMATEXSET, "WRITETIME", currentDateStr);
            }
            try
            {
                // FileMode.Append creates the file if missing and writes at its end.
                fsm = new System.IO.FileStream(@"\ITMATEXII\ITMatex-Log\" + currentWeek, System.IO.FileMode.Append);
                writelog += "\t" + logContent + "\r\n";
                // Encoding.Default uses the device's ANSI code page, so the log's bytes depend on
                // that setting.
                byte[] log = System.Text.Encoding.Default.GetBytes(writelog);
                fsm.Write(log, 0, Common.GetStringLen(writelog));
            }
            catch
            { }
            finally
            {
                // Close runs even when opening or writing failed. Errors from open, write and
                // close are all discarded, so a failed write loses its line without notice.
                try
                {
                    if (fsm != null)
                    {
                        fsm.Close();
                    }

                }
                catch
                { }
            }
        }
    }
}
