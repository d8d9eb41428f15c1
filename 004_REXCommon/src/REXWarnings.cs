/*
 * Translates warning codes into display strings for REXLogger's warning overloads by scanning a
 * fixed table. Unlike REXErrors it carries no category, so warnings always log as NORMAL.
 */
using REX.Common;

namespace REX.Common
{
    public class REXWarnings
    {
        public enum WarningCode
        {
            eUNKNOWN = 0x0,
            eTREE_ADD_NODE = 0x3E8,
            eLIST_ADD_NODE = 0x3E9,
            eFILE_NOT_FOUND = 0x07D0,
            eENGINE_PRODUCT_NOINFO = 0x0BB8
        }

        public struct errMapStr
        {
            public WarningCode ecode;
            public string msg;

            public errMapStr(WarningCode e, string m)
            {
                ecode = e;
                msg = m;
            }
        }

        /// <summary>
        /// The first matching row wins. A cast integer with no row gives plain "UNKNOWN".
        /// </summary>
        public static string GetMessage(WarningCode e)
        {
            foreach (errMapStr err in errMap)
            {
                if (err.ecode == e)
                    return format(err);
            }

            return "UNKNOWN";
        }

        private static errMapStr[] errMap = new errMapStr[]
		{
			new errMapStr(WarningCode.eUNKNOWN, "Unknown error"), 
			new errMapStr(WarningCode.eTREE_ADD_NODE, "Cannot add item to tree"), 
			new errMapStr(WarningCode.eLIST_ADD_NODE, "Cannot add item to list"), 
			new errMapStr(WarningCode.eFILE_NOT_FOUND, "File has not been found"), 
			new errMapStr(WarningCode.eENGINE_PRODUCT_NOINFO, "No REX product information!")
		};

        /// <summary>
        /// Adds the same hex code prefix as REXErrors. For example, eFILE_NOT_FOUND (0x07D0) gives
        /// "7D0 : File has not been found".
        /// </summary>
        private static string format(errMapStr err)
        {
            return string.Format("{0:X} : ", (int)err.ecode) + err.msg;
        }
    }
}
