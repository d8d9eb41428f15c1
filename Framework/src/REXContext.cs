using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The context handed from the engine to an extension: what runs it (Control), the product it runs in
    /// (Product), the extension's own data (Extension) and the engine's services (Engine, filled by
    /// REXEnvironment.LoadEngine).
    /// </summary>
    public class REXContext
    {
        public REXContextControl Control = new REXContextControl();
        public REXContextProduct Product = new REXContextProduct();
        public REXExtensionContext Extension = new REXExtensionContext();
        public REXContextEngine Engine = new REXContextEngine();

        /// <summary>
        /// Copies Source into Target: control, product and engine; the extension's name, references and
        /// result only when Extension is true (a context handed on to another extension leaves them).
        /// Dictionaries are copied, so adding to the target leaves the source as it was.
        /// </summary>
        public static void Set(ref REXContext Target, ref REXContext Source, bool Extension)
        {
            if (Target == null)
                Target = new REXContext();
            Target.Control = Source.Control.Copy();
            Target.Product = Source.Product.Copy();
            Target.Engine = Source.Engine.Copy();
            if (Extension)
            {
                Target.Extension.Name = Source.Extension.Name;
                Target.Extension.References = new Dictionary<string, object>(Source.Extension.References);
                Target.Extension.Result = Source.Extension.Result;
            }
        }

        /// <summary>
        /// Converts an older application context into a context. The older product's arrays become
        /// entries keyed by their index ("0", "1", ...).
        /// </summary>
        public static void Set(ref REXContext Target, ref REXApplicationContext Source)
        {
            if (Target == null)
                Target = new REXContext();
            Target.Control.Mode = Source.Mode;
            Target.Control.ControlMode = Source.ControlMode;
            Target.Control.Parent = Source.Parent;
            Target.Control.Language = Source.Language;
            Target.Control.CultureInfoName = Source.CultureInfoName;
            Target.Control.UnitsSystem = Source.UnitsSystem;
            Target.Product.Type = Source.Product.Type;
            Target.Product.VersionName = Source.Product.VersionName;
            Target.Product.Objects.Clear();
            Target.Product.Data.Clear();
            if (Source.Product.Objects != null)
                for (int i = 0; i < Source.Product.Objects.Length; i++)
                    Target.Product.Objects[i.ToString()] = Source.Product.Objects[i];
            if (Source.Product.Data != null)
                for (int i = 0; i < Source.Product.Data.Length; i++)
                    Target.Product.Data[i.ToString()] = Source.Product.Data[i];
            Target.Extension.Name = Source.ExtensionName;
            Target.Engine = Source.Engine.Copy();
        }

        /// <summary>
        /// Converts a context into the older application context: the product's objects and data become
        /// arrays in the order they were added.
        /// </summary>
        public static void Set(ref REXApplicationContext Target, ref REXContext Source)
        {
            if (Target == null)
                Target = new REXApplicationContext();
            Target.Mode = Source.Control.Mode;
            Target.ControlMode = Source.Control.ControlMode;
            Target.Parent = Source.Control.Parent;
            Target.Language = Source.Control.Language;
            Target.CultureInfoName = Source.Control.CultureInfoName;
            Target.UnitsSystem = Source.Control.UnitsSystem;
            Target.Product.Type = Source.Product.Type;
            Target.Product.VersionName = Source.Product.VersionName;
            Target.Product.Objects = Source.Product.Objects.Values.ToArray();
            Target.Product.Data = Source.Product.Data.Values.ToArray();
            Target.ExtensionName = Source.Extension.Name;
            Target.Engine = Source.Engine.Copy();
        }
    }

    /// <summary>
    /// What runs the extension: its mode, how it shows itself, the parent window, language, culture and
    /// system of units, and named references the engine fills (REX_Parent: the host's window handle).
    /// </summary>
    public class REXContextControl
    {
        public REXMode Mode = REXMode.rxModeStandAlone;
        public REXControlMode ControlMode = REXControlMode.Standard;
        public object Parent;
        public Dictionary<string, object> References = new Dictionary<string, object>();
        public int Language = 1;
        public string CultureInfoName = "";
        public REXUnitsSystemType UnitsSystem = REXUnitsSystemType.Metric;
        public string EngineVersion = "";

        internal REXContextControl Copy()
        {
            REXContextControl copy = (REXContextControl)MemberwiseClone();
            copy.References = new Dictionary<string, object>(References);
            return copy;
        }
    }

    /// <summary>
    /// The product (host) the extension runs in: its type, named data (texts) and objects, and its version.
    /// </summary>
    public class REXContextProduct
    {
        public REXInterfaceType Type = REXInterfaceType.IntNone;
        public Dictionary<string, string> Data = new Dictionary<string, string>();
        public Dictionary<string, object> Objects = new Dictionary<string, object>();
        public string VersionName = "";
        public Version Version;

        internal REXContextProduct Copy()
        {
            REXContextProduct copy = (REXContextProduct)MemberwiseClone();
            copy.Data = new Dictionary<string, string>(Data);
            copy.Objects = new Dictionary<string, object>(Objects);
            return copy;
        }
    }

    /// <summary>
    /// The extension's part of a context; References carries named objects between the extension and its
    /// caller, Result what its run left.
    /// </summary>
    public class REXExtensionContext
    {
        public string Name = "";
        public Dictionary<string, object> References = new Dictionary<string, object>();
        public REXResultType Result = REXResultType.Cancel;
    }

    /// <summary>
    /// The engine's services of a context, created by REXEnvironment.LoadEngine.
    /// </summary>
    public class REXContextEngine
    {
        public IREXSystem System;
        public IREXPreferences Preferences;
        public IREXUnits Units;
        public IREXManager Manager;

        internal REXContextEngine Copy()
        {
            return (REXContextEngine)MemberwiseClone();
        }
    }

    /// <summary>
    /// The older generation's application context; REXContext.Set converts it to and from a context.
    /// </summary>
    public class REXApplicationContext
    {
        public REXMode Mode = REXMode.rxModeStandAlone;
        public REXControlMode ControlMode = REXControlMode.Standard;
        public object Parent;
        public int Language = 1;
        public string CultureInfoName = "";
        public REXUnitsSystemType UnitsSystem = REXUnitsSystemType.Metric;
        public REXProduct Product = new REXProduct();
        public string ExtensionName = "";
        public REXContextEngine Engine = new REXContextEngine();
    }

    /// <summary>
    /// The older generation's product: objects and data as arrays.
    /// </summary>
    public class REXProduct
    {
        public REXInterfaceType Type = REXInterfaceType.IntNone;
        public string VersionName = "";
        public object[] Objects = new object[0];
        public string[] Data = new string[0];
    }
}
