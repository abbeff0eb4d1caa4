/*
 * Runs the app as a single instance, loads connection settings from an XML file, shows the start
 * form, and on close writes the settings back and exits. Main takes a named mutex first. It then
 * creates the settings folder and APP.XML through Tool.XMLFile and copies the values into
 * Define.Global before any form runs. The static form fields let screens reach one another, and
 * SetUserAttr needs FMenu to be set first. CloseApp saves Define.Global back into the same
 * XMLFile, which writes to disk only when disposed, then releases the mutex.
 */
using System;
using System.Windows.Forms;

namespace PDAVII
{
	public class Class_Frm
    {
		public static Frm_Login FLogin;
		public static Frm_Menu  FMenu;
		public static Frm_Nyuuko  FNyuuko;
		public static Frm_Syukko  FSyukko;
		public static Frm_PengXia  FPengXia;
		public static Frm_Check  FCheck;
		public static Frm_Set FSet;
		public static Frm_Sys FSys;
        public static Frm_TestPrint FtestPrint;
        public static Frm_FreeLocal FFreeLocal;
        public static Frm_MixWare FMixWare;
        public static Frm_CheckFree FCheckFree;
        public static Frm_WareMove FWareMove;
        public static Frm_SelectWare FSelectWare;
        public static Frm_Connect FConnect;
        public static Frm_Manage FManage;
        public static HTdevProj.DataLinkLayer dataLayer;
        public static Frm_SelectFun FSelectFun;
        public static Frm_BatchCheck FBatchCheck;

		/// <summary>
		/// Handle from CreateMutex; 0 means the call failed. It is released when the app closes or
		/// when start-up stops early.
		/// </summary>
		private static int hMutex = 0; // 多重起動判定用Mutex

		public static Tool.XMLFile xmlSetting ;

        public Class_Frm()
		{
            
		}
		private static void Main() 
		{
			// 多重起動チェック
            hMutex = Define.COREAPI.CreateMutex(0, 1, "IT-MATEXII");
            if (hMutex == 0)
			    return;
			// A second launch finds the mutex already existing, shows the message and returns
			// without running any form.
			if(Define.COREAPI.GetLastError() == Define.cConst.ERROR_ALREADY_EXISTS)
			{
				HTdevProj.Common.ErrorMsg("【IT-MATEX II】が起動しました。");
				//閉じるよと
                Define.COREAPI.ReleaseMutex(hMutex);
				return;
			}
			Define.COREAPI.ImmDisableIME(0);

			// setting ファイル作成
			if(!System.IO.Directory.Exists("\\ITMATEXII"))
			{
				System.IO.Directory.CreateDirectory("\\ITMATEXII");
			}
			// setting 読み込み
			xmlSetting = new Tool.XMLFile("\\ITMATEXII\\APP.XML","ITMATEXII");
			LoadSetting();

			try
			{
                System.Windows.Forms.Application.Run(new Frm_Start());			
			}
			catch(Exception ex)
			{
				Define.Log.WriteLog("Main:" + ex.ToString());
				HTdevProj.Common.ErrorMsg("Main:" + ex.ToString());
				//閉じるよと
                Define.COREAPI.ReleaseMutex(hMutex);
			}
		}
		internal static void CloseApp()
		{
			//暂存数据文件
			try
			{
				if (System.IO.Directory.Exists("\\ITMATEXII\\tmpPrt"))
				{
					System.IO.Directory.Delete("\\ITMATEXII\\tmpPrt", true);
				}
			}
			catch
			{
			}
			//save the setting
			SaveSetting();
			// SaveSetting must run before this line, because Dispose is what writes the in-memory
			// document to APP.XML.
			xmlSetting.Dispose();
			//閉じるよと
			Define.COREAPI.ReleaseMutex(hMutex);
            System.Windows.Forms.Application.Exit();
		}
		internal static void SetUserAttr()
		{
			FMenu.lbl_User.Text = Define.Global.workerName.Trim();
		}
		private static void LoadSetting()
		{
			// Each value comes from the SETTING section. A missing key or an unparsable file
			// yields the default here, e.g. TIMEOUT "5", which the socket code treats as seconds.
			Define.Global.smacNo      = xmlSetting.GetAttribute("SETTING", "MACNO","01");
			Define.Global.serverIP    = xmlSetting.GetAttribute("SETTING", "IP", "192.168.0.240");
            Define.Global.serverPort = xmlSetting.GetAttribute("SETTING", "PORT", "12001");
            Define.Global.waitTime    = xmlSetting.GetAttribute("SETTING", "TIMEOUT","5");
            Define.Global.function    = xmlSetting.GetAttribute("SETTING", "FUNCTION", "111111111");
        }
        private static void SaveSetting()
		{

            xmlSetting.SetAttribute("SETTING", "MACNO", Define.Global.smacNo);
            // serverIP is rewritten and saved only when it has four dot-separated parts; otherwise
            // the IP stored in the file is left unchanged.
            if (ChangeIP())
            {
                xmlSetting.SetAttribute("SETTING", "IP", Define.Global.serverIP);
            }
            xmlSetting.SetAttribute("SETTING", "PORT", Define.Global.serverPort);
            xmlSetting.SetAttribute("SETTING", "TIMEOUT",Define.Global.waitTime);
            xmlSetting.SetAttribute("SETTING", "FUNCTION", Define.Global.function);
        }
        private static bool ChangeIP()
        {
            //SERVER IP
            string SerIP = Define.Global.serverIP;

            int len;
            len = SerIP.Split('.').GetUpperBound(0);
            if (len != 3)
            {
                return false;
            }
            string[] SerIP10 = SerIP.Split('.');
            int nIP;
            // Rebuilt from the parts below, so Global ends up holding the same form that gets
            // saved.
            Define.Global.serverIP = "";

            // Covers parts 0 to 2, each passed through StringConvInt and followed by a dot; part 3
            // is appended after the loop without a dot.
            for (int i = 0; i < SerIP10.GetUpperBound(0); i++)
            {
                nIP = HTdevProj.Common.StringConvInt(SerIP10[i]);
                Define.Global.serverIP = Define.Global.serverIP + nIP.ToString() + ".";
            }
            nIP = HTdevProj.Common.StringConvInt(SerIP10[3]);
            Define.Global.serverIP += nIP.ToString();

            return true;
        }
	}
}
