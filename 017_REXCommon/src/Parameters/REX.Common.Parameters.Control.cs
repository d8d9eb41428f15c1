/*
 * Stores an extension's operational data on host elements, reads it back, and lets one element
 * point at another through the Id slot. Subclasses supply the content through three hooks, which
 * here do nothing and report success. SaveToHost asks OnSaveToString for up to five strings,
 * writes them into the Data..Data4 slots, then stamps the element's own id and the extension name.
 * LoadFromHost accepts an element only in the Ok or Copied state with a matching Extension slot,
 * collects the leading non-empty Data slots and hands them to OnLoadFromString, or to
 * OnCheckExtensionModuleData when only a header check is wanted. ClearHost blanks every slot in
 * both parameter sets, and SetHostId, GetHostId and GetHost reuse the Id slot to link an element
 * to a host.
 */
using System.Collections.Generic;
using REX.Common.Parameters;

/// Module: REX.Common.Parameters
/// File: REX.Common.Parameters.Control.cs
namespace REX.Common.Parameters
{
    public class REXParametersControl<TApplication, TElement> : REXParameters<TApplication, TElement>
    {
        /// <summary>
        /// Load operational parameters of element extension from string.
        /// </summary>
        /// <param name="Strings">Extensions parameters as strings.</param>
        /// <returns>Load result.</returns>
        public virtual bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            // Strings holds the leading non-empty Data slots that LoadFromHost collected, one to
            // five entries; returning false makes that load fail.
            return true;
        }

        /// <summary>
        /// Save operational parameters of element extension as string.
        /// </summary>
        /// <param name="Strings">Extensions parameters as strings.</param>
        /// <returns>Save result.</returns>
        public virtual bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            // SaveToHost passes a one-element array holding null; the hook may replace it with one
            // to five strings, since any other length fails the save.
            return true;
        }

        /// <summary>
        /// Check operational parameters of element extension read from string.
        /// </summary>
        /// <param name="Strings">Extensions parameters as strings.</param>
        /// <returns>Check result.</returns>
        public virtual bool OnCheckExtensionModuleData(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            // Called instead of OnLoadFromString when LoadFromHost runs with Header set, so stored
            // data can be validated without being loaded.
            return true;
        }

        /// <summary>
        /// Saves with the Data operation type and writes the data slots.
        /// </summary>
        public virtual bool SaveToHost(TElement Element)
        {
            return SaveToHost(Element, REXSystem.DataOperationType.Data);
        }

        public virtual bool SaveToHost(TElement Element, REXSystem.DataOperationType OperationType)
        {
            return SaveToHost(Element, OperationType, true);
        }

        /// <summary>
        /// Save operational parameters to host element.
        /// </summary>
        /// <param name="Element">Host element.</param>
        /// <returns>Save result.</returns>
        public virtual bool SaveToHost(TElement Element, REXSystem.DataOperationType OperationType, bool SaveData)
        {
            // A null element fails at once, before any slot is written or any error is logged.
            if (Element == null)
            {
                return false;
            }

            bool Result = true;
            // With SaveData false only the Id and Extension stamps below are written, and the Data
            // slots keep their content.
            if (SaveData)
            {
                // Starts with one null entry, so a hook that leaves it alone hands a single null
                // string to the write loop.
                string[] Strings = new string[1];

                Result = OnSaveToString(ref Strings, OperationType);

                // Five is the number of Data slots; an empty array or more than five strings fails
                // the save without writing any slot.
                if (Result && Strings.Length != 0 && Strings.Length <= 5)
                {
                    string Value = string.Empty;
                    Result = true;

                    // All five slots are written on every save and shorter input is padded with
                    // empty strings, e.g. two strings fill slots 0 and 1 and blank slots 2 to 4,
                    // so values from an earlier, longer save do not linger.
                    for (int i = 0; i < 5; i++)
                    {
                        Value = string.Empty;
                        if (i < Strings.Length)
                        {
                            Value = Strings[i];
                        }

                        SetValueData(Element, ref Value, i);
                        // Each slot is read back and the loop stops at the first mismatch, so a
                        // host that rejects or alters a value fails the save and later slots keep
                        // their old content.
                        if (GetValueData(Element, i) != Value)
                        {
                            Result = false;
                            break;
                        }
                    }
                }
                else
                {
                    Result = false;
                }
            }

            if (Result)
            {
                // Stamping the element's own id makes State report Ok for this element and Copied
                // if the same parameters later appear on an element with another id.
                string Value = GetElementId(Element).ToString();
                SetValue(Element, REXParameter.ParameterType.Id, ref Value);

                Value = ExtensionName;
                SetValue(Element, REXParameter.ParameterType.Extension, ref Value);
            }

            if (!Result)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.Error, "Error on setting REX parameters!");
            }

            return Result;
        }

        /// <summary>
        /// Loads with the Data type through OnLoadFromString rather than the header check.
        /// </summary>
        public virtual bool LoadFromHost(TElement Element)
        {
            return LoadFromHost(Element, false);
        }

        public virtual bool LoadFromHost(TElement Element, bool Header)
        {
            return LoadFromHost(Element, REXSystem.DataOperationType.Data, Header);
        }

        public virtual bool LoadFromHost(TElement Element, REXSystem.DataOperationType OperationType)
        {
            return LoadFromHost(Element, OperationType, false);
        }

        /// <summary>
        /// Load operational parameters from host element.
        /// </summary>
        /// <param name="Element">Host element.</param>
        /// <returns>Load result.</returns>
        public virtual bool LoadFromHost(TElement Element, REXSystem.DataOperationType OperationType, bool Header)
        {
            if (Element == null)
            {
                return false;
            }

            // Only Ok and Copied are loaded; Missing (empty Id) and Other (data of another
            // extension) return false.
            REXParameter.ParameterState State = (REXParameter.ParameterState)this.State(Element);
            if (State == REXParameter.ParameterState.Ok || State == REXParameter.ParameterState.Copied)
            {
                // Here the Extension slot itself must name this extension; a matching entry in the
                // Extensions list, which State also accepts, is not enough.
                if (GetValue(Element, REXParameter.ParameterType.Extension) == ExtensionName)
                {
                    List<string> lStrings = new List<string>();

                    // Collects slots from Data upward and stops at the first null or empty one, so
                    // stored values "a", "b", "", "x" yield only "a" and "b".
                    for (int i = 0; i < 5; i++)
                    {
                        string lString = GetValueData(Element, i);

                        if (string.IsNullOrEmpty(lString))
                        {
                            break;
                        }
                        lStrings.Add(lString);
                    }
                    string[] mStrings = lStrings.ToArray();
                    // No stored strings counts as a successful load, and neither hook runs.
                    if (mStrings.Length != 0)
                    {
                        if (Header)
                        {
                            return OnCheckExtensionModuleData(ref mStrings, REXSystem.DataOperationType.Data);
                        }
                        return OnLoadFromString(ref mStrings, REXSystem.DataOperationType.Data);
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public virtual bool CheckExtensionModuleData(TElement Element)
        {
            return CheckExtensionModuleData(Element, REXSystem.DataOperationType.Data);
        }

        public virtual bool CheckExtensionModuleData(TElement Element, REXSystem.DataOperationType OperationType)
        {
            // Runs the load path in header mode, so the result comes from
            // OnCheckExtensionModuleData.
            return LoadFromHost(Element, REXSystem.DataOperationType.Data, true);
        }

        /// <summary>
        /// Clear operational parameters from host element.
        /// </summary>
        /// <param name="Element">Host element.</param>
        /// <returns>Clear result.</returns>
        public virtual bool ClearHost(TElement Element)
        {
            if (Element == null)
            {
                return false;
            }

            // Pass 0 clears the compatible set and pass 1 the current set, which leaves the
            // current set active afterwards.
            for (byte i = 0; i < 2; i++)
            {
                UseParameters(i == 0);

                // One empty string is reused for every slot written in this pass.
                string mValue = string.Empty;

                for (int j = 0; j < 5; j++)
                    SetValueData(Element, ref mValue, j);

                for (int j = 0; j < 10; j++)
                    SetValueBuffer(Element, ref mValue, j);

                SetValue(Element, REXParameter.ParameterType.Id, ref mValue);
                SetValue(Element, REXParameter.ParameterType.Extension, ref mValue);
                SetValue(Element, REXParameter.ParameterType.Group, ref mValue);
                SetValue(Element, REXParameter.ParameterType.New, ref mValue);
                SetValue(Element, REXParameter.ParameterType.Position, ref mValue);
                SetValue(Element, REXParameter.ParameterType.Extensions, ref mValue);
                SetValue(Element, REXParameter.ParameterType.Parameters, ref mValue);
                SetValue(Element, REXParameter.ParameterType.Tag, ref mValue);
                SetValue(Element, REXParameter.ParameterType.ViewId, ref mValue);
            }
            return true;
        }

        /// <summary>
        /// Set host element ID (to element parameters).
        /// </summary>
        /// <param name="HostElement">Host element - <paramref name="Element"/> will be host.</param>
        /// <param name="Element">Element reseived host id.</param>
        /// <returns>Load result.</returns>
        public virtual bool SetHostId(TElement HostElement, TElement Element)
        {
            if (HostElement == null || Element == null)
            {
                return false;
            }

            // The result of the Extension write is not checked; the method returns the result of
            // the Id write.
            string Value = ExtensionName;
            SetValue(Element, REXParameter.ParameterType.Extension, ref Value);

            // Storing the host's id instead of Element's own makes State report Copied for
            // Element, a state LoadFromHost still accepts.
            Value = GetElementId(HostElement).ToString();
            return SetValue(Element, REXParameter.ParameterType.Id, ref Value);

        }

        /// <summary>
        /// Get host element ID (from element parameters).
        /// </summary>
        /// <param name="Element">Element with host id.</param>
        /// <returns>Host ID.</returns>
        public virtual int GetHostId(TElement Element)
        {
            if (Element == null)
            {
                return -1;
            }

            // A stored Id that is empty or not an integer gives -1, e.g. "17" gives 17 but ""
            // gives -1.
            string Value = GetValue(Element, REXParameter.ParameterType.Id);
            int Id = -1;
            if (int.TryParse(Value, out Id))
            {
                return Id;
            }

            return -1;
        }

        /// <summary>
        /// Get host element (from element parameters).
        /// </summary>
        /// <param name="Element">Element with host link.</param>
        /// <returns>Host element.</returns>
        public virtual TElement GetHost(TElement Element)
        {
            if (Element == null)
            {
                return default(TElement);
            }
            // -1 means no parsable host id, and then the default element is returned without
            // looking anything up.
            int HostId = GetHostId(Element);
            if (HostId != -1)
            {
                return GetElement(HostId);
            }

            return default(TElement);
        }

    }
}
