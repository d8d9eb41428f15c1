/*
 * Keeps the named parameter slots that hold extension data on host elements, together with the
 * lookups built on them. There are two slot lists, a compatible set and a current set, and the
 * Parameters field points at whichever one UseParameters last selected. FindParameter, ParameterId
 * and GetParameterName read through that field, so callers must switch sets before using them. The
 * indexed Data and Buffer helpers, the State classification and the version checks all go through
 * GetValue and SetValue, which throw in this class like the other host operations until a subclass
 * overrides them. ExtensionName decides which extension the stored data belongs to.
 */
using System;
using System.Collections.Generic;
using REX.Common.Parameters;

/// Module: REX.Common.Parameters
/// File: REX.Common.Parameters.cs
namespace REX.Common.Parameters
{
    public class REXParameters<TApplication, TElement> : REXAbstractParameters<TApplication, TElement>
    {
        /// <summary>
        /// Appended as the last component of the stored parameters version, after the dedicated
        /// version name and a dot.
        /// </summary>
        public const int VersionCurrent = 5;

        /// <summary>
        /// Fallback source of the extension name, asked with the DataSerialization context when no
        /// name was set explicitly.
        /// </summary>
        protected DelegateGetExtensionName GetExtensionName;
        /// <summary>
        /// Set by SetExtensionName and cleared to null by ResetExtensionName; when non-empty it
        /// wins over the delegate.
        /// </summary>
        protected string InternalExtensionName;

        public REXParameters()
        {
            // Both lists exist before UseParameters runs, so Parameters points at a real list
            // while each set is filled.
            ParametersCompatible = new List<REXParameter>();
            ParametersCurrent = new List<REXParameter>();
            // The compatible set gets 22 slots: Id, Extension, five Data slots, Group, Position,
            // Extensions, ten Buffer slots, Tag and ViewId.
            UseParameters(true);
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Id));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Extension));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Data));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Data1));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Data2));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Data3));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Data4));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Group));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Position));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Extensions));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer1));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer2));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer3));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer4));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer5));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer6));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer7));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer8));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer9));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Tag));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.ViewId));
            // The current set gets 17 slots: it adds Parameters, keeps Id, Group, Position,
            // Extensions, the ten Buffer slots, Tag and ViewId, and has no Extension or Data
            // slots; the constructor leaves this set active.
            UseParameters(false);
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Parameters));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Id));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Group));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Position));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Extensions));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer1));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer2));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer3));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer4));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer5));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer6));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer7));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer8));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Buffer9));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.Tag));
            Parameters.Add(new REXParameter(REXParameter.ParameterType.ViewId));
        }

        protected TApplication AppRef;

        /// <summary>
        /// Active slot list, always one of the two below; this is shared state, so switching it
        /// affects every later lookup on this instance.
        /// </summary>
        protected List<REXParameter> Parameters;
        protected List<REXParameter> ParametersCompatible;
        protected List<REXParameter> ParametersCurrent;

        /// <summary>
        /// Empty when neither an explicit name nor a delegate is available, and State then compares
        /// stored Extension values against the empty string.
        /// </summary>
        protected string ExtensionName
        {
            get
            {
                // Priority ExtensionName property
                if (!string.IsNullOrEmpty(InternalExtensionName))
                    return InternalExtensionName;

                // Priority for operation data serialization
                if (GetExtensionName != null)
                    return GetExtensionName(REXExtensionNameContext.DataSerialization);

                return String.Empty;
            }
        }

        public void SetExtensionName(string ExtensionName)
        {
            this.InternalExtensionName = ExtensionName;
        }

        public void ResetExtensionName()
        {
            this.InternalExtensionName = null;
        }

        /// <summary>
        /// Linear search of the active set that returns the first slot of the type or null, e.g.
        /// Data is found only while the compatible set is active.
        /// </summary>
        public REXParameter FindParameter(REXParameter.ParameterType Type)
        {
            foreach (REXParameter lParameter in Parameters)
            {
                if (lParameter.Type == Type)
                {
                    return lParameter;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the active set by slot Guid and returns null if there is no match.
        /// </summary>
        public REXParameter FindParameter(Guid Id)
        {
            foreach (REXParameter lParameter in Parameters)
            {
                if (lParameter.Id == Id)
                {
                    return lParameter;
                }
            }
            return null;
        }

        /// <summary>
        /// Without an argument the current set is selected.
        /// </summary>
        public void UseParameters()
        {
            UseParameters(false);
        }

        public void UseParameters(bool Compatible)
        {
            if (Compatible)
            {
                Parameters = ParametersCompatible;
            }
            else
            {
                Parameters = ParametersCurrent;
            }
        }

        /// <summary>
        /// New always yields a fresh Guid, and so does any type missing from the active set, so
        /// repeated calls for such a type never return the same id.
        /// </summary>
        public Guid ParameterId(REXParameter.ParameterType Type)
        {
            if (Type == REXParameter.ParameterType.New)
                return Guid.NewGuid();

            foreach (REXParameter lParameter in Parameters)
            {
                if (lParameter.Type == Type)
                {
                    return lParameter.Id;
                }
            }
            return Guid.NewGuid();
        }

        /// <summary>
        /// The active set is recognised by reference: any list other than the current one counts as
        /// the compatible set.
        /// </summary>
        protected string GetParameterName(string Name)
        {
            if (Parameters == ParametersCurrent)
            {
                return GetParameterName(Name, REXConst.ENG_DedicatedVersionName);
            }
            else
            {
                return GetParameterName(Name, REXConst.ENG_DedicatedCompatibileVersionName);
            }
        }

        /// <summary>
        /// Only whether the version name is empty or null matters, not its content, e.g. Name "Id"
        /// becomes "Extensions.Id" or "REX_Id".
        /// </summary>
        private string GetParameterName(string Name, string VersionName)
        {
            if (VersionName != "" && VersionName != null)
            {
                return "Extensions." + Name;
            }
            else
            {
                return "REX_" + Name;
            }
        }

        /// <summary>
        /// Maps index 0..9 onto Buffer..Buffer9; any other index writes nothing and returns false.
        /// </summary>
        public bool SetValueBuffer(TElement Element, ref string Value, int i)
        {
            switch (i)
            {
                case 0: return SetValue(Element, REXParameter.ParameterType.Buffer, ref Value);
                case 1: return SetValue(Element, REXParameter.ParameterType.Buffer1, ref Value);
                case 2: return SetValue(Element, REXParameter.ParameterType.Buffer2, ref Value);
                case 3: return SetValue(Element, REXParameter.ParameterType.Buffer3, ref Value);
                case 4: return SetValue(Element, REXParameter.ParameterType.Buffer4, ref Value);
                case 5: return SetValue(Element, REXParameter.ParameterType.Buffer5, ref Value);
                case 6: return SetValue(Element, REXParameter.ParameterType.Buffer6, ref Value);
                case 7: return SetValue(Element, REXParameter.ParameterType.Buffer7, ref Value);
                case 8: return SetValue(Element, REXParameter.ParameterType.Buffer8, ref Value);
                case 9: return SetValue(Element, REXParameter.ParameterType.Buffer9, ref Value);

                default: return false;
            }
        }

        /// <summary>
        /// Reads Buffer..Buffer9 for index 0..9; an out-of-range index returns an empty string
        /// instead of throwing.
        /// </summary>
        public string GetValueBuffer(TElement Element, int i)
        {
            switch (i)
            {
                case 0: return GetValue(Element, REXParameter.ParameterType.Buffer);
                case 1: return GetValue(Element, REXParameter.ParameterType.Buffer1);
                case 2: return GetValue(Element, REXParameter.ParameterType.Buffer2);
                case 3: return GetValue(Element, REXParameter.ParameterType.Buffer3);
                case 4: return GetValue(Element, REXParameter.ParameterType.Buffer4);
                case 5: return GetValue(Element, REXParameter.ParameterType.Buffer5);
                case 6: return GetValue(Element, REXParameter.ParameterType.Buffer6);
                case 7: return GetValue(Element, REXParameter.ParameterType.Buffer7);
                case 8: return GetValue(Element, REXParameter.ParameterType.Buffer8);
                case 9: return GetValue(Element, REXParameter.ParameterType.Buffer9);

                default: return "";
            }
        }

        /// <summary>
        /// Index 0..4 maps to Data..Data4, which are listed only in the compatible set; other
        /// indexes return false without writing.
        /// </summary>
        public bool SetValueData(TElement Element, ref string Value, int i)
        {
            switch (i)
            {
                case 0: return SetValue(Element, REXParameter.ParameterType.Data, ref Value);
                case 1: return SetValue(Element, REXParameter.ParameterType.Data1, ref Value);
                case 2: return SetValue(Element, REXParameter.ParameterType.Data2, ref Value);
                case 3: return SetValue(Element, REXParameter.ParameterType.Data3, ref Value);
                case 4: return SetValue(Element, REXParameter.ParameterType.Data4, ref Value);

                default: return false;
            }
        }

        /// <summary>
        /// An index outside 0..4 gives an empty string, which LoadFromHost treats as the end of the
        /// data.
        /// </summary>
        public string GetValueData(TElement Element, int i)
        {
            switch (i)
            {
                case 0: return GetValue(Element, REXParameter.ParameterType.Data);
                case 1: return GetValue(Element, REXParameter.ParameterType.Data1);
                case 2: return GetValue(Element, REXParameter.ParameterType.Data2);
                case 3: return GetValue(Element, REXParameter.ParameterType.Data3);
                case 4: return GetValue(Element, REXParameter.ParameterType.Data4);

                default: return "";
            }
        }

        /// <summary>
        /// An empty Id gives Missing; the data belongs to this extension when the Extension slot
        /// equals ExtensionName or the Extensions list holds a module of that name, and then a
        /// stored Id equal to the element's own id gives Ok while a different one gives Copied,
        /// e.g. element 42 storing "42" is Ok and storing "17" is Copied; anything else is Other.
        /// </summary>
        public REXParameter.ParameterState State(TElement Element, bool Base)
        {
            string lId = GetValue(Element, REXParameter.ParameterType.Id);
            if (string.IsNullOrEmpty(lId))
            {
                return REXParameter.ParameterState.Missing;
            }

            // The Extension slot is compared first, and the Extensions list is parsed only when
            // that comparison fails.
            if (GetValue(Element, REXParameter.ParameterType.Extension) == ExtensionName || GetExtensionModule(Element, ExtensionName) != null)
            {
                if (lId != GetElementId(Element).ToString())
                {
                    return REXParameter.ParameterState.Copied;
                }
                return REXParameter.ParameterState.Ok;
            }
            return REXParameter.ParameterState.Other;
        }

        /// <summary>
        /// Virtual entry point used by LoadFromHost; it delegates to the two-argument overload.
        /// </summary>
        public virtual REXParameter.ParameterState State(TElement Element)
        {
            return State(Element, true);
        }

        /// <summary>
        /// Setup and the host operations below throw when called on this class, so the methods that
        /// use them work only in a subclass that overrides them.
        /// </summary>
        public override bool Setup(TApplication App, DelegateGetExtensionName GetExtensionName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Exists(TApplication App)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool ValidParameter(TElement Element, REXParameter.ParameterType ParameterType)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Valid()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override TElement GetProjectElement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override TElement GetElement(int Id)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override int GetElementId(TElement Element)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Multiselection()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Multiselection(bool HostsOnly)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Asks for the extension id without host recognition and reports true for any non-empty
        /// id; it relies on an overridden GetExtensionIdFromElement.
        /// </summary>
        public override bool IsExtensionsData(TElement Element)
        {
            TElement lHostElement = default(TElement);
            if (string.IsNullOrEmpty(GetExtensionIdFromElement(Element, ref lHostElement, false)))
            {
                return false;
            }
            return true;
        }

        public override bool NoSelection()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string GetExtensionIdFromSelection()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string GetExtensionIdFromSelection(ref TElement HostElementRet)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override String GetExtensionIdFromElement(TElement Element, ref TElement HostElementRet)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override String GetExtensionIdFromElement(TElement Element, ref TElement HostElementRet, Boolean RecognizeHost)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string[] GetExtensionsIdFromSelection()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override List<string> GetExtensionsListIdFromSelection(ref List<TElement> HostElementsRet)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override List<string> GetExtensionsIdFromElement(TElement Element, ref List<TElement> HostElementsRet)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override List<string> GetExtensionsIdFromElement(TElement Element, ref List<TElement> HostElementsRet, Boolean RecognizeHost)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Every slot read and write in this class goes through these two methods, including State
        /// and the version helpers.
        /// </summary>
        public override bool SetValue(TElement Element, REXParameter.ParameterType Type, ref string Value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string GetValue(TElement Element, REXParameter.ParameterType Type)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Array form of the single-host overload below.
        /// </summary>
        public string[] GetExtensionsIdFromSelection(ref TElement HostElementRet)
        {
            return GetExtensionsListIdFromSelection(ref HostElementRet).ToArray();
        }

        /// <summary>
        /// Wraps the single host in a list for the list-based overload and copies the first entry
        /// back; when the list comes back empty, HostElementRet keeps its incoming value, and a
        /// null incoming host starts the list empty.
        /// </summary>
        public List<string> GetExtensionsListIdFromSelection(ref TElement HostElementRet)
        {
            List<TElement> lHostElementRet = new List<TElement>();
            if (HostElementRet != null)
                lHostElementRet.Add(HostElementRet);
            List<string> re = this.GetExtensionsListIdFromSelection(ref lHostElementRet);
            if (lHostElementRet.Count > 0)
            {
                HostElementRet = lHostElementRet[0];
            }
            return re;
        }

        /// <summary>
        /// Returns the first module whose name matches exactly, or null when the Extensions slot
        /// lists no such module.
        /// </summary>
        protected REXExtensionModule GetExtensionModule(TElement Element, String Name)
        {
            List<REXExtensionModule> lExtensions = GetExtensions(Element);
            for (int i = 0; i < lExtensions.Count; i++)
            {
                if (lExtensions[i].Name == Name)
                {
                    return lExtensions[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Parses the element's Extensions slot with REXExtensionModule.
        /// </summary>
        protected List<REXExtensionModule> GetExtensions(TElement Element)
        {
            return REXExtensionModule.GetExtensions(GetValue(Element, REXParameter.ParameterType.Extensions));
        }

        /// <summary>
        /// Serialises the list with REXExtensionModule.BuildExtensions and stores the text in the
        /// Extensions slot; the result is that of the write.
        /// </summary>
        protected bool SetExtensions(TElement Element, ref List<REXExtensionModule> Extensions)
        {
            string mExtensions = REXExtensionModule.BuildExtensions(ref Extensions);
            return SetValue(Element, REXParameter.ParameterType.Extensions, ref mExtensions);
        }

        #region RexParametersVerion

        public int VersionLoaded = 1;

        protected Dictionary<int, Dictionary<REXParameter.ParameterType, string>> UpdateParametersCache;

        /// <summary>
        /// Compares the stored version with the dedicated version name plus VersionCurrent using
        /// System.Version, which compares component by component as numbers, so "2.10" counts as
        /// newer than "2.5"; an empty stored version always means an update is due.
        /// </summary>
        protected bool MustUpdate()
        {
            string version = LoadParametersVersion();
            if (string.IsNullOrEmpty(version))
            {
                return true;
            }

            // System.Version throws on a string that is not two to four numeric components, so
            // both the stored value and the built one must have that form.
            System.Version newVersion = new System.Version(REXConst.ENG_DedicatedVersionName + "." + VersionCurrent.ToString());
            if (new System.Version(version) < newVersion)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the current version string to the Parameters slot of the project element; nothing
        /// is written when Valid fails or there is no project element.
        /// </summary>
        protected void SaveParametersVersion()
        {
            if (!Valid())
            {
                return;
            }

            TElement lElement = GetProjectElement();
            if (lElement != null)
            {
                string version = REXConst.ENG_DedicatedVersionName + "." + VersionCurrent.ToString();
                SetValue(lElement, REXParameter.ParameterType.Parameters, ref version);
            }
        }

        /// <summary>
        /// When Valid fails, the current version is returned, so MustUpdate reports no update; a
        /// missing project element or an empty stored value falls back to "1.0", which is what
        /// MustUpdate then compares.
        /// </summary>
        protected string LoadParametersVersion()
        {
            if (!Valid())
            {
                return REXConst.ENG_DedicatedVersionName + "." + VersionCurrent.ToString();
            }

            TElement lElement = GetProjectElement();
            if (lElement != null)
            {
                string version = GetValue(lElement, REXParameter.ParameterType.Parameters);
                if (!string.IsNullOrEmpty(version))
                {
                    return version;
                }
            }
            return "1.0";
        }

        #endregion
    }
}
