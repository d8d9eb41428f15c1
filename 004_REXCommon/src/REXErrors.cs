/*
 * Translates error codes into display strings and log categories for REXLogger, which calls
 * GetMessage and GetCategory whenever an error code is logged. Both lookups scan one static table
 * by code, so supporting a new code takes an enum member plus a table row. A code without a row
 * gets the fallback results. Messages are prefixed with the code in hexadecimal, so the enum's hex
 * values are what appear in logs and dialogs.
 */
namespace REX.Common
{
    public class REXErrors
    {
        /// <summary>
        /// Codes are spaced in blocks, such as 0x03E8 onward and 0x07D0 onward. Format prints the
        /// value, not the name, so renumbering a member changes the text users see.
        /// </summary>
        public enum ErrorCode
        {
            eUNKNOWN            = 0x0,
            eIO_EXCEPTION       = 0x1,
            eMANAGER_NOT_FOUND  = 0x03E8,        
            eMANAGER_EXECUTE_FAIL = 0x03E9,
            eXML_PARSER_FATAL   =  0x05DC,
            eENGINE_CREATE_ASSEMBLY = 0x07D0,
            eENGINE_APP_INTERFACE = 0x07D1,
            eENGINE_LOAD_ENGINE = 0x07D2,
            eENGINE_LOAD_PREFERENCES = 0x07D3,
            eENGINE_LOAD_SYSTEM = 0x07D4,
            eENGINE_REG         = 0x07D5,
            eENGINE_REG_LANGUAGE = 0x07D6,
            eENGINE_LOAD_PRODUCT = 0x7D7,
            eENGINE_BAD_ENV = 0x7D8,
            ePREFS_LOAD_UNITS   =  0x07E4,
            ePREFS_NO_INT_UNITS = 0x07E5,
            eSERVICE_START_FAIL = 0x0BB8,
            eSERVICE_STOP_FAIL = 0x0BB9
        }

        /// <summary>
        /// One table row: the code, its message text and the category that GetCategory reports for
        /// it.
        /// </summary>
        private struct errMapStr
        {
            public ErrorCode ecode;
            public string msg;
            public REXLogger.LogCategory mode;

            /// <summary>
            /// Rows built with this constructor get the NORMAL category. LogToEventLog writes that
            /// as the event category unless the level is CRITICAL.
            /// </summary>
            public errMapStr(ErrorCode e, string m)
            {
                ecode = e;
                msg = m;
                mode = REXLogger.LogCategory.NORMAL;
            }

            public errMapStr(ErrorCode e, string m, REXLogger.LogCategory _mode)
            {
                ecode = e;
                msg = m;
                mode = _mode;
            }
        }

        /// <summary>
        /// Returns the first row whose code matches, so a duplicated code would always show the
        /// earlier message. An integer cast to ErrorCode with no row gives plain "UNKNOWN" with no
        /// hex prefix.
        /// </summary>
        public static string GetMessage(ErrorCode e)
        {
            foreach( errMapStr err in errMap )
            {
                if( err.ecode == e )
                    return format(err);
            }

            return "UNKNOWN";
        }

        /// <summary>
        /// Uses the same linear scan as GetMessage. Unmatched codes fall back to NORMAL, so by
        /// themselves they never raise the event category.
        /// </summary>
        public static REXLogger.LogCategory GetCategory(ErrorCode e)
        {
            foreach (errMapStr err in errMap)
            {
                if (err.ecode == e)
                    return err.mode;
            }

            return REXLogger.LogCategory.NORMAL;
        }

        /// <summary>
        /// Row order does not need to follow the enum, since both lookups search by code; here
        /// eENGINE_LOAD_PRODUCT precedes eENGINE_REG with no effect.
        /// </summary>
        private static errMapStr[] errMap = {
                                                new errMapStr(ErrorCode.eUNKNOWN, "Unknown error"),
                                                new errMapStr(ErrorCode.eIO_EXCEPTION, "Input/Output error"),
                                                new errMapStr(ErrorCode.eMANAGER_NOT_FOUND, "Revit Extensions manager binary has not been found"),
                                                new errMapStr(ErrorCode.eMANAGER_EXECUTE_FAIL, "Manager could not execute extension"),
                                                new errMapStr(ErrorCode.eXML_PARSER_FATAL, "XML Parser fatal error"),
                                                new errMapStr(ErrorCode.eENGINE_CREATE_ASSEMBLY, "Error create extension assembly class! (REXApplicationCaller.CreateAssemblyClass)", REXLogger.LogCategory.CRITICAL),
                                                new errMapStr(ErrorCode.eENGINE_APP_INTERFACE, "Extension assembly class does not implement IREXApplication! (REXApplicationCaller.LoadExtension)", REXLogger.LogCategory.CRITICAL),
                                                new errMapStr(ErrorCode.eENGINE_LOAD_ENGINE, "Error load engine! (REXEnvironment.LoadEngine)", REXLogger.LogCategory.CRITICAL),
                                                new errMapStr(ErrorCode.eENGINE_LOAD_PREFERENCES, "Error load preferences component! (REXEnvironment.LoadEngine)", REXLogger.LogCategory.CRITICAL),
                                                new errMapStr(ErrorCode.eENGINE_LOAD_SYSTEM, "Error load system component! (REXEnvironment.LoadEngine)", REXLogger.LogCategory.CRITICAL),
                                                new errMapStr(ErrorCode.eENGINE_LOAD_PRODUCT, "Error load product component! (REXEnvironment.LoadProduct)"),
                                                new errMapStr(ErrorCode.eENGINE_REG, "No engine registry key! (REXEnvironment.GetEngineKey)", REXLogger.LogCategory.CRITICAL), 
                                                new errMapStr(ErrorCode.eENGINE_REG_LANGUAGE, "No language registry value! (REXEnvironment.GetLanguage)"),
                                                new errMapStr(ErrorCode.eENGINE_BAD_ENV, "Access error on REXEnvironment!",REXLogger.LogCategory.CRITICAL),
                                                new errMapStr(ErrorCode.ePREFS_LOAD_UNITS, "Error loading units! (REXUnitEngine.LoadUnits)", REXLogger.LogCategory.CRITICAL), 
                                                new errMapStr(ErrorCode.ePREFS_NO_INT_UNITS, "Error loading interface units! REXUnitEngine.GetEngine",REXLogger.LogCategory.CRITICAL), 
                                                new errMapStr(ErrorCode.eSERVICE_START_FAIL, "Could not launch REX Service"),
                                                new errMapStr(ErrorCode.eSERVICE_STOP_FAIL, "Could not stop REX Service")
                                            };

        /// <summary>
        /// {0:X} writes uppercase hex with no 0x prefix or padding. For example,
        /// eENGINE_LOAD_ENGINE (0x07D2) becomes "7D2 : Error load engine!
        /// (REXEnvironment.LoadEngine)".
        /// </summary>
        private static string format(errMapStr err)
        {
            return string.Format("{0:X} : ", (int)err.ecode) + err.msg;
        }
    }
}
