/*
 * Static helpers for a Windows Forms program. String length, cutting and padding are measured in
 * bytes of Encoding.Default, so a character that encodes to several bytes counts several times.
 * Number parsing returns 0 on any failure. FormatNumber, FormatString and SetSystemTime are built
 * on GetStringLen, SubString and StringConvInt. The rest reads and sets the local clock through
 * Define.COREAPI and wraps error, warning and yes/no message boxes.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace HTdevProj
{
    public abstract class Common
    {
        /// <summary>
        /// Returns the byte count of str under Encoding.Default, not its character count; null
        /// gives 0.
        /// </summary>
        public static int GetStringLen(string str)
        {
            if (str == null)
            {
                return 0;
            }

            byte[] bytes = Encoding.Default.GetBytes(str);

            return bytes.GetLength(0);

        }

        /// <summary>
        /// Index and len are byte offsets. For "ABCDE" with index 3 and len 5, len is clipped to 2
        /// and the result is "DE". An empty string fails every index check and returns "".
        /// </summary>
        public static string SubString(string str, int index, int len)
        {
            if (str == null)
            {
                return "";
            }

            string strRet;

            byte[] bytesTemp = Encoding.Default.GetBytes(str); 

            int strLenTemp = Common.GetStringLen(str);

            //check index legal
            if (index < bytesTemp.GetLowerBound(0) || index > bytesTemp.GetUpperBound(0))
            {
                return "";
            }

            //check len legal
            if (index + len > strLenTemp)
            {
                // Clip len so the slice never runs past the last byte.
                len = strLenTemp - index;
            }

            // A negative len makes GetString throw, which lands here and yields "".
            try
            {
                strRet = System.Text.Encoding.Default.GetString(bytesTemp, index, len);
            }
            catch
            {
                strRet = "";
            }
            return strRet;

        }

        /// <summary>
        /// Wraps the value in single quotes. Type 0 keeps it as trimmed text; any other type parses
        /// it as an int, so "12x" becomes '0'.
        /// </summary>
        public static string FormatPrintString(string oriString, int type)
        {
            if (oriString == null)
            {
                if (type == 0)
                {
                    return "''";
                }
                return "'0'"; 
            }

            if (type == 0)
            {
                return "'" + oriString.Trim() + "'";
            }

            return "'" + Common.StringConvInt(oriString).ToString() + "'";
        }

        /// <summary>
        /// Zero-pads to at least len digits: "42" with len 5 gives "00042". Unparsable input
        /// formats as zeros.
        /// </summary>
        public static string FormatInt(string str, int len)
        {
            int intValue = Common.StringConvInt(str);
            string strFormat = "D" + len.ToString();
            return intValue.ToString(strFormat);
        }
        
        /// <summary>
        /// Here len is the number of decimal places: "3.14159" with len 2 gives "3.14" in the
        /// current culture's format.
        /// </summary>
        public static string FormatDouble(string str, int len)
        {
            double dblValue = Common.StringConvDbl(str);
            string strFormat = "F" + len.ToString();
            return dblValue.ToString(strFormat);
        }
                

        /// <summary>
        /// Right-aligns in a field of len bytes. For len 5, "42" becomes "   42"; for len 4,
        /// "123456" keeps its leftmost bytes, "1234".
        /// </summary>
        public static string FormatNumber(string str, int len) 
        {
            string strRet = "";
            string strTemp;

            int strLenTemp = Common.GetStringLen(str);
            if (strLenTemp < len)
            {
                int blankLen = len - strLenTemp;
                strTemp = new string(' ', blankLen);
                strRet = strTemp + str;
            }
            else if (strLenTemp > len)
            {
                strRet = Common.SubString(str, 0, len);
            }
            else
            {
                strRet = str;
            }

            return strRet;
        }

        /// <summary>
        /// Left-aligns in a field of len bytes by padding spaces after str, or truncating from the
        /// right like FormatNumber.
        /// </summary>
        public static string FormatString(string str, int len)
        {
            string strRet = "";
            string strTemp;

            int strLenTemp = Common.GetStringLen(str);

            if (strLenTemp < len)
            {
                int blankLen = len - strLenTemp;
                strTemp = new string(' ', blankLen);
                strRet = str + strTemp;

            }
            else if (strLenTemp > len)
            {
                strRet = Common.SubString(str, 0, len);
            }
            else
            {
                strRet = str;
            }

            return strRet;

        }

        /// <summary>
        /// Fills a Define.SystemTime through GetLocalTime and converts it to a DateTime.
        /// </summary>
        public static DateTime GetSystemTime()
        {
            Define.SystemTime objSystemTime = new Define.SystemTime();

            //get system time
            Define.COREAPI.GetLocalTime(ref objSystemTime);

            //transform to DateTime struct
            return Define.SystemTime.ToDateTime(objSystemTime);
        }

        /// <summary>
        /// Reads the first 12 bytes of date as four-digit year, then two-digit month, day, hour and
        /// minute; seconds are set to 0.
        /// </summary>
        public static void SetSystemTime(string date)
        {
            DateTime systemTime;
            int year, month, day, hour, minute;
            Define.SystemTime objSystemTime = new Define.SystemTime();
            
            //for long time error
            if (Common.GetStringLen(date) < 12)
            {
                return;
            }

            year = Common.StringConvInt(Common.SubString(date, 0, 4));
            month = Common.StringConvInt(Common.SubString(date, 4, 2));
            day = Common.StringConvInt(Common.SubString(date, 6, 2));
            hour = Common.StringConvInt(Common.SubString(date, 8, 2));
            minute = Common.StringConvInt(Common.SubString(date, 10, 2));

            // Fields that fail to parse become 0, and a month or day of 0 makes this constructor
            // throw.
            systemTime = new DateTime(year, month, day, hour, minute, 0, 0);

            //DateTime structure transform to SYSTEMTIME structure
            objSystemTime.FromDateTime(systemTime);

            //set system time
            Define.COREAPI.SetLocalTime(ref objSystemTime);        
        }

        /// <summary>
        /// Clears only TextBoxes that are direct children of the panel; TextBoxes inside nested
        /// containers keep their text.
        /// </summary>
        public static void ClearAllMsg(Panel clPanel)
        {
            foreach (Control msgControl in clPanel.Controls)
            {
                if ((msgControl as TextBox) != null)
                {
                    msgControl.Text = "";
                }
            }
       
        }

        /// <summary>
        /// Any conversion failure, such as bad format or overflow, returns 0, so it can't be told
        /// apart from a real 0. Parsing follows the current culture.
        /// </summary>
        public static double StringConvDbl(string oriString)
        {
            double retValue = 0;
            try
            {
                retValue = Convert.ToDouble(oriString);
            }
            catch
            {
                //error, return 0
                retValue = 0;
            }
            return retValue;
        }

        /// <summary>
        /// Same as StringConvDbl for Int32. Decimal text such as "1.5" fails and returns 0.
        /// </summary>
        public static int StringConvInt(string oriString)
        {
            int retValue = 0;
            try
            {
                retValue = Convert.ToInt32(oriString);
            }
            catch
            {
                //error, return 0
                retValue = 0;
            }
            return retValue;
        }

        /// <summary>
        /// True only if every byte is an ASCII digit or '.'. So "-1" is rejected, while "1.2.3" and
        /// the empty string are accepted.
        /// </summary>
        public static bool CheckNumberString(string oriString)
        {
            if (oriString == null)
            {
                return false;
            }

            byte[] bytes = Encoding.Default.GetBytes(oriString);

            for (int loop = 0; loop <= bytes.GetUpperBound(0); loop++)
            {
                if (bytes[loop] < 48 || bytes[loop] > 57)
                {
                    //is '.'?
                    if (bytes[loop] != 0x2e)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each byte equal to oriChar is first replaced by subChar. Digits, '.' and subChar then
        /// pass, so oriChar itself is effectively accepted.
        /// </summary>
        public static bool CheckNumberString(string oriString, char oriChar, char subChar)
        {
            if (oriString == null)
            {
                return false;
            }

            byte[] bytes = Encoding.Default.GetBytes(oriString);

            for (int loop = 0; loop <= bytes.GetUpperBound(0); loop++)
            {
                if (bytes[loop] == oriChar)
                {
                    bytes[loop] = (byte)subChar;
                }

                if (bytes[loop] < 48 || bytes[loop] > 57)
                {
                    //is '.'?
                    if ((bytes[loop] != 0x2e) && (bytes[loop] != (byte)subChar))
                    {
                        return false;
                    }
                }
            }

            return true;
        }



        public static int MIN(int A, int B)
        {
            if (A <= B)
            {
                return A;
            }

            return B;
        }

        public static int MAX(int A, int B)
        {
            if (A <= B)
            {
                return B;
            }

            return A;
        }

        /// <summary>
        /// With !(A &gt; B), any comparison with NaN returns A.
        /// </summary>
        public static double MIN(double A, double B)
        {
            if (!(A > B))
            {
                return A;
            }
            return B;
        }

        /// <summary>
        /// With !(A &gt; B), any comparison with NaN returns B, so MAX(NaN, 1) is 1 but MAX(1, NaN)
        /// is NaN.
        /// </summary>
        public static double MAX(double A, double B)
        {
            if (!(A > B))
            {
                return B;
            }
            return A;
        }

        public static void ErrorMsg(String msgContent)
        {
            MessageBox.Show(msgContent, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        public static void AlarmMsg(String msgContent)
        {
            MessageBox.Show(msgContent, "アラーム", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The default button is No, so pressing Enter declines; only Yes returns true.
        /// </summary>
        public static bool ConfirmMsg(String msgContent)
        {
            DialogResult ret= MessageBox.Show(msgContent, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (ret == DialogResult.Yes)
            {
                return true;
            }

            return false;
        }

    }
}
