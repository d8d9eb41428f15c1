using System;
using System.Reflection;
using REX.Common.HTML;
using System.Runtime.InteropServices;

namespace REX.Common.HTML
{
    /// <summary>
    /// Main HTML API endpoint. The following action are supported:
    /// - New object creation (Activator.CreateInstance)
    /// - Document access (ROHTML.Access)
    /// - Document release (Marshal::ReleaseComObject)
    /// </summary>
    public class ROHTMLAccess
    {
        /// <summary>
        /// Create 
        /// </summary>
        /// <param name="ROHTMLType"></param>
        public static object NewDocument(Type ROHTMLType)
        {
            if (ROHTMLType == null)
            {
                return null;
            }
            object ROHTMLDocument = null;
            try
            {
                //  Create the document object
                if (ROHTMLType != null)
                {
                    ROHTMLDocument = Activator.CreateInstance(ROHTMLType);
                }
            }
            catch
            {
                ROHTMLDocument = null;
            }

            if (ROHTMLDocument != null)
            {
                //  Verifying passed credentials
                ROHTML.Access("SDK", "<ACCESS_CODE>", ROHTMLDocument);
            }
            return ROHTMLDocument;
        }

        /// <summary>
        /// Create HTML access credentials for already instantiated HTML object
        /// </summary>
        /// <param name="ROHTMLDocument"></param>
        public static object NewDocument(object ROHTMLDocument)
        {
            //  Verifying passed credentials
            ROHTML.Access("SDK", "<ACCESS_CODE>", ROHTMLDocument);
            return ROHTMLDocument;    
        }

        /// <summary>
        /// Releases the document object
        /// </summary>
        /// <param name="ROHTMLDocument"></param>
        public static void ReleaseDocument(ref object ROHTMLDocument)
        {
            if (ROHTMLDocument != null)
            {
                //  Release ROHTMLDocument
                if (System.Runtime.InteropServices.Marshal.IsComObject(ROHTMLDocument))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(ROHTMLDocument);
                ROHTMLDocument = null;
            }
        }
    }

    /// <summary>
    /// Grants access to HTML documents
    /// </summary>
    internal class ROHTML
    {
        #region API
        /// <summary>
        /// Access to Robot API with Access Code
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Code"></param>
        /// <param name="ROHTMLDoc"></param>
        public static void Access(string Name, string Code, object ROHTMLDoc)
        {
            if (Name == "SDK" || Name == "RobotSI")
            {
                //  The code should be as unique as possible!
                if (Code == "<ACCESS_CODE>" )
                {
                    
                    Access (ROHTMLDoc);
                }
            }
        }

        /// <summary>
        /// Requests the access data from the document and sets the computed access code
        /// </summary>
        /// <param name="ROHTMLDoc"></param>
        public static void Access(object ROHTMLDoc )
        {
            //
            //  Get Access request data
            int key_idx = 0;
            string seed = "";

            object[] getAccessCodeParams = new object[2];
            getAccessCodeParams[0] = key_idx;
            getAccessCodeParams[1] = seed;

            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;

            ParameterModifier[] pmArray = { pm };

            ROHTMLDoc.GetType().InvokeMember("GetAccessCode",
                                                    BindingFlags.InvokeMethod,
                                                    null,
                                                    ROHTMLDoc,
                                                    getAccessCodeParams,
                                                    pmArray,
                                                    null,
                                                    null);
            //
            //  Prepare access code
            CipherGen obj = new CipherGen();

            string accessCode = obj.Hash((int)getAccessCodeParams[0],
                                            (string)     getAccessCodeParams[1]);

            //
            //  Set access code explicitly
            object[] paramet = new object[1];
            paramet[0] = accessCode;

            ROHTMLDoc.GetType().InvokeMember("SetAccessCode",
                                                    BindingFlags.InvokeMethod,
                                                    null,
                                                    ROHTMLDoc,
                                                    paramet);
        }
        #endregion

    }
}
