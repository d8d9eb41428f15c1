using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.REX.Framework;

namespace REX.Common
{
    public static class REXController
    {
        #region Private fileds
        private static IREXLocalCommon localCommon;
        #endregion


        #region Public Static Methods

        public static void SetRunContext(ref REXContext Context, string Name)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefRunContext))
                Context.Extension.References[REXConst.ENG_SystemRefRunContext] = Name;
            else
                Context.Extension.References.Add(REXConst.ENG_SystemRefRunContext, Name);
        }

        /// <summary>
        /// Set run context from the product context. API interface only.
        /// </summary>
        /// <param name="Context">REX context</param>
        public static void SetAPIRunContext(ref REXContext Context)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefRunContext))
                Context.Extension.References[REXConst.ENG_SystemRefRunContext] = Context.Product.Type.ToString();
            else
                Context.Extension.References.Add(REXConst.ENG_SystemRefRunContext, Context.Product.Type.ToString());
        }

        /// <summary>
        /// Get template path from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Template path</returns>
        public static string GetTemplatePath(ref REXContext Context)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefTemplatePath))
                return ((string)Context.Extension.References[REXConst.ENG_SystemRefTemplatePath]);
            else
                return "";
        }

        /// <summary>
        /// Set parent object reference for alligning windows
        /// </summary>
        /// <remarks>
        /// System.Windows.Forms.IWin32Window
        /// System.Windows.IWin32Window
        /// System.Windows.Window
        /// System.Windows.Forms.NativeWindow
        /// System.Windows.Forms.Control
        /// </remarks>
        /// <param name="ParentWindow">Allowed parent objects</param>
        public static void SetParent(REXContext Context, object ParentWindow)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefParent))
                Context.Extension.References[REXConst.ENG_SystemRefParent] = ParentWindow;
            else
                Context.Extension.References.Add(REXConst.ENG_SystemRefParent, ParentWindow);
        }

        /// <summary>
        /// Set parent object reference for alligning windows
        /// </summary>
        /// <remarks>
        /// System.Windows.Forms.IWin32Window
        /// System.Windows.IWin32Window
        /// System.Windows.Window
        /// System.Windows.Forms.NativeWindow
        /// System.Windows.Forms.Control
        /// </remarks>
        /// <param name="ParentWindow">Allowed parent objects</param>
        public static void SetParentCurrent(REXContext Context, object ParentWindow)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefParentCurrent))
                Context.Extension.References[REXConst.ENG_SystemRefParentCurrent] = ParentWindow;
            else
                Context.Extension.References.Add(REXConst.ENG_SystemRefParentCurrent, ParentWindow);
        }

        /// <summary>
        /// Set parent object reference for alligning windows
        /// </summary>
        /// <remarks>
        /// System.Windows.Forms.IWin32Window
        /// System.Windows.IWin32Window
        /// System.Windows.Window
        /// System.Windows.Forms.NativeWindow
        /// System.Windows.Forms.Control
        /// </remarks>
        /// <param name="ParentWindow">Allowed parent objects</param>
        public static void SetParent(REXContext Context, IntPtr ParentWindow)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefParent))
                Context.Extension.References[REXConst.ENG_SystemRefParent] = ParentWindow;
            else
                Context.Extension.References.Add(REXConst.ENG_SystemRefParent, ParentWindow);
        }

        /// <summary>
        /// Set parent object reference for alligning windows
        /// </summary>
        /// <remarks>
        /// System.Windows.Forms.IWin32Window
        /// System.Windows.IWin32Window
        /// System.Windows.Window
        /// System.Windows.Forms.NativeWindow
        /// System.Windows.Forms.Control
        /// </remarks>
        /// <param name="ParentWindow">Allowed parent objects</param>
        public static void SetParentCurrent(REXContext Context, IntPtr ParentWindow)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefParentCurrent))
                Context.Extension.References[REXConst.ENG_SystemRefParentCurrent] = ParentWindow;
            else
                Context.Extension.References.Add(REXConst.ENG_SystemRefParentCurrent, ParentWindow);
        }

        /// <summary>
        /// Set template path to the context. API interface only
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="TemplatePath">Template path</param>
        public static void SetTemplatePath(ref REXContext Context, string TemplatePath)
        {
            if (Context.Extension.References.ContainsKey(REXConst.ENG_SystemRefTemplatePath))
                Context.Extension.References[REXConst.ENG_SystemRefTemplatePath] = TemplatePath;
            else
                Context.Extension.References.Add(REXConst.ENG_SystemRefTemplatePath, TemplatePath);
        }

        /// <summary>
        /// Get product name from teh product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Product name</returns>
        public static string GetProductName(ref REXContext Context)
        {
            string Result = "";
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductDataName))
                Result = Context.Product.Data[REXConst.REX_ProductDataName];

            if (Result == "")
                Result = Context.Product.Type.ToString();

            return Result;
        }

        /// <summary>
        /// Set product name for running
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="ProductName">Product name</param>
        public static void SetProductName(ref REXContext Context, string ProductName)
        {
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductDataName))
                Context.Product.Data[REXConst.REX_ProductDataName] = ProductName;
            else
                Context.Product.Data.Add(REXConst.REX_ProductDataName, ProductName);
        }
        
        /// <summary>
        /// Get product subname from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Product subname</returns>
        public static string GetProductSubName(ref REXContext Context)
        {
            string Result = "";
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductDataSubName))
                Result = Context.Product.Data[REXConst.REX_ProductDataSubName];
            
            return Result;
        }

        /// <summary>
        /// Set product subname for running
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="ProductSubName">Product name</param>
        public static void SetProductSubName(ref REXContext Context, string ProductSubName)
        {
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductDataSubName))
                Context.Product.Data[REXConst.REX_ProductDataSubName] = ProductSubName;
            else
                Context.Product.Data.Add(REXConst.REX_ProductDataSubName, ProductSubName);
        }

        /// <summary>
        /// Get product subname default from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Product subname default</returns>
        public static string GetProductSubNameDefault(ref REXContext Context)
        {
            string Result = "";
            
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductDataSubNameDefault))
                Result = Context.Product.Data[REXConst.REX_ProductDataSubNameDefault];

            return Result;
        }

        /// <summary>
        /// Set product subname default for running
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="ProductSubNameDefault">Product subname default</param>
        public static void SetProductSubNameDefault(ref REXContext Context, string ProductSubNameDefault)
        {
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductDataSubNameDefault))
                Context.Product.Data[REXConst.REX_ProductDataSubNameDefault] = ProductSubNameDefault;
            else
                Context.Product.Data.Add(REXConst.REX_ProductDataSubNameDefault, ProductSubNameDefault);
        }

        /// <summary>
        /// Get product version name from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Product version name</returns>
        public static string GetProductVersionName(ref REXContext Context)
        {
            return Context.Product.VersionName;
        }


        /// <summary>
        /// Set product version name context
        /// </summary>
        /// <param name="Context">REX Context</param>
        /// <param name="ProductVersionName">Product version name</param>
        public static void SetProductVersionName(ref REXContext Context, string ProductVersionName)
        {
            Context.Product.VersionName = ProductVersionName;
        }

        /// <summary>
        /// Get product version from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Product version</returns>
        public static string GetProductVersion(ref REXContext Context)
        {
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductVersion))
                return Context.Product.Data[REXConst.REX_ProductVersion];
            else
                return "";
        }

        /// <summary>
        /// Set product version for running
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="ProductVersion">Product version</param>
        public static void SetProductVersion(ref REXContext Context, string ProductVersion)
        {
            if (Context.Product.Data.ContainsKey(REXConst.REX_ProductVersion))
                Context.Product.Data[REXConst.REX_ProductVersion] = ProductVersion;
            else
                Context.Product.Data.Add(REXConst.REX_ProductVersion, ProductVersion);
        }

        /// <summary>
        /// Get product URL from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Product URL</returns>
        public static string GetProductURL(ref REXContext Context)
        {
            return GetProductData(ref Context, REXConst.REX_ProductDataURL);
        }
        /// <summary>
        /// Set product URL for running
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="URL">Product URL</param>
        public static void SetProductURL(ref REXContext Context, string URL)
        {
            SetProductData(ref Context, REXConst.REX_ProductDataURL, URL);
        }

        /// <summary>
        /// Get product feedback URL from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <returns>Product URL</returns>
        public static string GetProductFeedbackURL(ref REXContext Context)
        {
            return GetProductData(ref Context, REXConst.REX_ProductDataFeedbackURL);
        }
        /// <summary>
        /// Set product feedback URL for running
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="URL">Product URL</param>
        public static void SetProductFeedbackURL(ref REXContext Context, string URL)
        {
            SetProductData(ref Context, REXConst.REX_ProductDataFeedbackURL, URL);
        }

        /// <summary>
        /// Get product specific data value from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="DataName">Data name</param>
        /// <returns>Current data value</returns>
        public static string GetProductData(ref REXContext Context, string DataName)
        {
            string Name = GetProductName(ref Context);
            string SubName = GetProductSubName(ref Context);
            string DataReturn = "";
            List<string> DataTitles = new List<string>();

            if (SubName == "" && Context.Product.Data.ContainsKey(REXConst.REX_ProductDataSubNameDefault))
                SubName = Context.Product.Data[REXConst.REX_ProductDataSubNameDefault];

            if (SubName != "")
            {
                DataTitles.Add(DataName + "." + SubName);
                if (Name != "")
                    DataTitles.Add(DataName + "." + Name + "." + SubName);
            }

            if (Name != "")
                DataTitles.Add(DataName + "." + Name);

            DataTitles.Add(DataName);

            foreach (string Title in DataTitles)
            {
                if (Context.Product.Data.ContainsKey(Title))
                    DataReturn = Context.Product.Data[Title];
                if (!string.IsNullOrEmpty(DataReturn))
                    break;
            }

            return DataReturn;
        }

        /// <summary>
        /// Product data named by their constants
        /// </summary>
        public enum ProductDataType
        {
            REX_ProductSupportAbout
        }

        /// <summary>
        /// Get product specific data value from the product context.
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="DataType">Data name</param>
        /// <returns>Current data value</returns>
        public static string GetProductData(REXContext Context, ProductDataType DataType)
        {
            return GetProductData(ref Context, DataType.ToString());
        }

        /// <summary>
        /// Set product specific data value for runtime
        /// </summary>
        /// <param name="Context">REX context</param>
        /// <param name="DataName">Data name</param>
        /// <param name="DataValue">Data value</param>
        public static void SetProductData(ref REXContext Context, string DataName, string DataValue)
        {
            string Name = GetProductName(ref Context);
            string SubName = GetProductSubName(ref Context);

            if (Name != "")
                DataName = DataName + "." + Name;

            if (SubName != "")
                DataName = DataName + "." + SubName;

            if (Context.Product.Data.ContainsKey(DataName))
                Context.Product.Data[DataName] = DataValue;
            else
                Context.Product.Data.Add(DataName, DataValue);
        }

        /// <summary>
        /// Get product specific bitmap's full path
        /// </summary>
        /// <param name="Context">REX informations context</param>
        /// <param name="Env">REX environment</param>
        /// <param name="IntType">Product interface</param>
        /// <param name="Small">Small icon designator</param>
        /// <returns></returns>
        public static string GetProductBitmapFullPath(REXContext Context, REXEnvironment Env, REXInterfaceType IntType, bool Small)
        {
            REXContext ContextInt;
            if ((Context.Product.Type != IntType) && (IntType != REXInterfaceType.IntNone) && (IntType != REXInterfaceType.IntFramework))
            {
                ContextInt = new REXContext();
                ContextInt.Product.Type = IntType;
                Env.LoadProduct(ref ContextInt);
            }
            else
            {
                ContextInt = Context;
            }

            string BitmapPath = GetProductData(ref ContextInt, Small ? REXConst.REX_ProductDataBitmap_16 : REXConst.REX_ProductDataBitmap_32);
            if (!string.IsNullOrEmpty(BitmapPath))
            {
                string BitmapDir = Env.GetPath(REXEnvironment.PathType.IntProducts, ContextInt.Product.Type.ToString());
                string ThePath = System.IO.Path.Combine(BitmapDir, BitmapPath);
                if (System.IO.File.Exists(ThePath))
                    return ThePath;
            }

            return null;
        }

        /// <summary>
        /// Get product specific bitmap's full path
        /// </summary>
        /// <param name="Context">REX informations context</param>
        /// <param name="Env">REX environment</param>
        /// <param name="Small">Small icon designator</param>
        /// <returns></returns>
        public static string GetProductBitmapFullPath(REXContext Context, REXEnvironment Env, bool Small)
        {
            return GetProductBitmapFullPath(Context, Env, Context.Product.Type, Small);
        }

        /// <summary>
        /// Query for the Application to get API objects
        /// </summary>
        /// <param name="App">Application interface</param>
        /// <returns>API object or null</returns>
        public static object QueryAPIObject(IREXApplication2 App)
        {
            try
            {
                if (App == null)
                    return null;

                REXCommand Command = new REXCommand(REXCommandType.IntQuery, REXConst.RunContext.QueryAPIInterface);
                object objResult = App.Command(ref Command);
                if (objResult != null)
                    return objResult;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Command run main document synchronization
        /// </summary>
        /// <param name="App">Application interface</param>
        /// <returns>Signal if command is handled</returns>
        public static object CommandRun(IREXApplication2 App)
        {
            try
            {
                if (App == null)
                    return null;

                REXCommand Command = new REXCommand(REXCommandType.IntRun);
                return App.Command(ref Command);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Get REX Common functional services
        /// </summary>
        /// <param name="context">REX context</param>
        /// <returns>Instance</returns>
        public static IREXLocalCommon GetREXLocalCommon(ref REXContext context)
        {
            if (localCommon == null)
            {
                try
                {
                    string verName = GetProductVersionName(ref context);
                    localCommon = Autodesk.REX.Framework.REXAssemblies.Resolve(null, new ResolveEventArgs("REX.Foundation, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"), verName, System.Reflection.Assembly.GetExecutingAssembly())
                        .CreateInstance("REX.Common.REXLocalCommon") as Autodesk.REX.Framework.IREXLocalCommon;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("REXLocalCommon could not be created: " + ex);
                }
            }
            return localCommon;
        }
        #endregion
    }
}
