/*
 * Stores named extension data on host elements through a generic parameters control. Each element
 * carries a list of extension modules, kept as a tagged string, and a shared character buffer
 * spread over up to ten buffer values. Each module owns the slice of that buffer that begins at
 * Start and runs for Size characters. Saving cuts a module's old slice out, shifts later modules
 * down, appends the new text and writes buffer and list back; loading reads the slice and hands it
 * to overridable string hooks. When InternalStream is set, the hooks are bypassed and raw stream
 * bytes are stored instead, and several host-level calls fall back from the parameter set chosen
 * by UseParameters() to the one chosen by UseParameters(true).
 */
using System.Collections.Generic;

namespace REX.Common.Parameters
{
    /// <summary>
    /// Adds the module-and-buffer storage to REXParametersControl. The virtual On* hooks are where
    /// a derived class turns its data into strings and back, and their default versions accept
    /// everything by returning true.
    /// </summary>
    public class REXParametersControl2<TApplication, TElement> : REXParametersControl<TApplication, TElement>
    {
        /// <summary>
        /// Set only while the stream-based SaveToHost and LoadFromHost overloads run, and reset to
        /// null afterwards. While it is non-null, the internal string hooks write from or read into
        /// this stream instead of calling OnSaveToString or OnLoadFromString.
        /// </summary>
        private System.IO.Stream InternalStream;
        /// <summary>
        /// Set by LoadFromHost when data was found only after switching to UseParameters(true); the
        /// next successful SaveToHost then removes the entry from that set. It is cleared at the
        /// start of each LoadFromHost with a Header argument, so that call must come before the
        /// save for the clean-up to run.
        /// </summary>
        bool RemoveCompatible;

        public REXParametersControl2() : base()
        {

        }

        /// <summary>
        /// Called instead of the loading hooks when LoadFromElement is asked only to check the
        /// header; the default accepts any data.
        /// </summary>
        public virtual bool OnCheckExtensionModuleData(ref string[] Strings, REXSystem.DataOperationType OperationType,
                                                       REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }
        /// <summary>
        /// Receives the module's stored text. For any slice shorter than the chunk limit this array
        /// holds one string, the whole slice joined back together, whatever split OnSaveToString
        /// produced.
        /// </summary>
        public virtual bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType,
                                             REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }
        /// <summary>
        /// Fills Strings with the data to store. SaveToBuffer accepts at most five strings and
        /// stops at the first empty one, so text after an empty entry is not stored.
        /// </summary>
        public virtual bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType,
                                           REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }

        /// <summary>
        /// Runs only when SaveData is true and after the buffer, Id, version and module list were
        /// written; its result is combined into the save result.
        /// </summary>
        public virtual bool OnSaveContext(TElement element, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }

        /// <summary>
        /// Runs only after the slice was decoded successfully; a false result makes LoadFromElement
        /// return false.
        /// </summary>
        public virtual bool OnLoadContext(TElement element, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }

        public virtual bool OnInternalLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType,
                                                     REXExtensionData.DataMode DataModeSet)
        {
            // With a stream attached, REXSerialization turns the stored text back into bytes,
            // which are written into the stream at its current position. True is returned even
            // when no reader could be created.
            if (InternalStream != null)
            {
                System.IO.BinaryReader reader = REXSerialization.CreateBinaryReader(ref Strings);
                if (reader != null)
                {
                    byte[] buffer = reader.ReadBytes((int)reader.BaseStream.Length);
                    InternalStream.Write(buffer, 0, buffer.Length);
                }
                return true;
            }

            // Without a stream, the derived class decodes the text.
            return OnLoadFromString(ref Strings, OperationType, DataModeSet);
        }
        public virtual bool OnInternalSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType,
                                                   REXExtensionData.DataMode DataModeSet)
        {
            // With a stream attached, its contents are written into Strings through a BinaryWriter
            // by REXSerialization, in place of the derived class's own data.
            if (InternalStream != null)
            {
                System.IO.BinaryWriter writer = new System.IO.BinaryWriter(InternalStream);
                return REXSerialization.SaveToString(ref Strings, writer);
            }

            return OnSaveToString(ref Strings, OperationType, DataModeSet);
        }

        /// <summary>
        /// The project variants act on the element from GetProjectElement in ModeProject and return
        /// false when Valid() fails.
        /// </summary>
        public virtual bool SaveToProject(REXSystem.DataOperationType OperationType)
        {
            if (!Valid()) return false;
            return SaveToElement(GetProjectElement(), OperationType, REXExtensionData.DataMode.ModeProject);
        }
        public virtual bool LoadFromProject(REXSystem.DataOperationType OperationType)
        {
            if (!Valid()) return false;
            return LoadFromElement(GetProjectElement(), OperationType, REXExtensionData.DataMode.ModeProject);
        }
        public virtual bool RemoveFromProject(REXSystem.DataOperationType OperationType)
        {
            if (!Valid()) return false;
            return RemoveFromElement(GetProjectElement());
        }


        /// <summary>
        ///	Remove extension from element.
        /// </summary>
        ///
        /// <param name="element"> Host element</param>
        /// <param name="name"> Name of extension</param>
        /// <returns> true, if OK </returns>
        public virtual bool RemoveFromHost(TElement element, string name)
        {
            // Swaps InternalExtensionName for the given name during the removal, then restores the
            // previous value.
            string temp = InternalExtensionName;
            InternalExtensionName = name;
            bool toreturn = RemoveFromElement(element);
            InternalExtensionName = temp;
            return toreturn;

        }

        /// <summary>
        /// Loads a named entry into a memory stream through the stream overload and deserializes it
        /// with BinaryFormatter; null is returned when the load fails.
        /// </summary>
        public virtual object LoadFromHost(TElement element, string name)
        {
            using (System.IO.MemoryStream Stream = new System.IO.MemoryStream())
            {
                if (LoadFromHost(element, name, Stream))
                {
                    System.IO.MemoryStream Memory = (System.IO.MemoryStream)Stream;
                    System.Runtime.Serialization.Formatters.Binary.
                    BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // Writing the loaded bytes leaves the position at the end of the stream, so it
                    // is rewound before deserializing.
                    Memory.Seek(0, System.IO.SeekOrigin.Begin);
                    return formatter.Deserialize(Memory);
                }
                return null;
            }
        }

        /// <summary>
        /// Serializes the object with BinaryFormatter into a memory stream, rewinds it to the start
        /// and stores it under the given name; a null object gives false.
        /// </summary>
        public virtual bool SaveToHost(TElement element, string name, object obj)
        {
            if (obj == null) return false;
            using (System.IO.MemoryStream Stream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.
                BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(Stream, obj);
                Stream.Seek(0, System.IO.SeekOrigin.Begin);
                return SaveToHost(element, name, Stream);
            }
        }
        public virtual bool SaveToHost(TElement Element, string Name, System.IO.Stream Data)
        {
            // Attaches the stream so OnInternalSaveToString stores its bytes, and swaps the
            // extension name for the call. Both are restored afterwards, and the save uses
            // DataOperationType.All in ModeObject.
            InternalStream = Data;
            string temp = InternalExtensionName;
            InternalExtensionName = Name;
            bool ret = SaveToElement(Element, REXSystem.DataOperationType.All, REXExtensionData.DataMode.ModeObject);
            InternalExtensionName = temp;
            InternalStream = null;
            return ret;
        }

        /// <summary>
        /// SaveData defaults to true, so the buffer is rewritten.
        /// </summary>
        public override bool SaveToHost(TElement Element, REXSystem.DataOperationType OperationType)
        {
            return SaveToHost(Element, OperationType, true);
        }
        public override bool SaveToHost(TElement Element, REXSystem.DataOperationType OperationType, bool SaveData)
        {
            if (Element == null) return false;
            // Elements without an Extensions parameter use the base class storage.
            if (!ValidParameter(Element, REXParameter.ParameterType.Extensions))
            {
                return base.SaveToHost(Element, OperationType, SaveData);
            }
            UseParameters(true);
            // If the UseParameters(true) set still names this extension in its Extension value,
            // that value is blanked before the module-based save.
            if (GetValue(Element, REXParameter.ParameterType.Extension) == ExtensionName)
            {
                string empty = "";

                SetValue(Element, REXParameter.ParameterType.Extension, ref empty);
            }
            UseParameters();
            // The save itself goes to the set chosen by UseParameters().
            bool toReturn = SaveToElement(Element, OperationType, REXExtensionData.
                                                                  DataMode.ModeObject, SaveData);
            // After a load that succeeded only under UseParameters(true), the entry is removed
            // from that set, so the data remains only in the default set.
            if (toReturn && RemoveCompatible)
            {
                UseParameters(true);
                RemoveFromElement(Element);
                UseParameters();
            }
            return toReturn;

        }
        public virtual bool LoadFromHost(TElement Element, string Name, System.IO.Stream Data)
        {
            InternalStream = Data;
            string temp = InternalExtensionName;
            InternalExtensionName = Name;
            bool ret = LoadFromElement(Element, REXSystem.DataOperationType.All, REXExtensionData.DataMode.ModeObject);
            InternalExtensionName = temp;
            InternalStream = null;
            return ret;
        }

        /// <summary>
        /// Header defaults to false, so the full data is loaded rather than only checked.
        /// </summary>
        public override bool LoadFromHost(TElement Element, REXSystem.DataOperationType OperationType)
        {
            return LoadFromHost(Element, OperationType, false);
        }
        public override bool LoadFromHost(TElement Element, REXSystem.DataOperationType OperationType, bool Header)
        {
            // Reset first so a flag left from an earlier element can't cause a removal on the next
            // save; it stays false on every early return.
            RemoveCompatible = false;
            if (Element == null) return false;
            if (!ValidParameter(Element, REXParameter.ParameterType.Extensions))
            {
                return base.LoadFromHost(Element, OperationType, Header);
            }
            UseParameters(true);
            // When the UseParameters(true) set names this extension directly, the base loader
            // reads it with DataOperationType.Data whatever operation was requested, and the
            // default set is selected again before returning.
            if (GetValue(Element, REXParameter.ParameterType.Extension) == ExtensionName)
            {
                bool val = base.LoadFromHost(Element, REXSystem.DataOperationType.Data, Header);
                UseParameters();
                return val;

            }
            UseParameters();
            // Otherwise the module store in the default set is tried first.
            bool toReturn = LoadFromElement(Element, OperationType, REXExtensionData.DataMode.ModeObject, Header);
            // A failed attempt is retried under UseParameters(true), and success there marks the
            // entry for removal on the next SaveToHost.
            if (!toReturn)
            {
                try
                {
                    UseParameters(true);
                    toReturn = LoadFromElement(Element, OperationType, REXExtensionData.DataMode.ModeObject, Header);
                    if (toReturn) RemoveCompatible = true;
                }
                catch (System.Exception ex)
                {
                    // Selects the default set again before the exception leaves, so the control is
                    // not left on UseParameters(true).
                    UseParameters();
                    throw ex;
                }

                UseParameters();
            }
            return toReturn;

        }

        /// <summary>
        /// Returns false for a null element or one without an Extensions parameter.
        /// </summary>
        public virtual bool RemoveFromHost(TElement Element)
        {
            if (Element == null) return false;
            if (!ValidParameter(Element, REXParameter.ParameterType.Extensions))
            {
                return false;
            }

            bool toreturn = true;
            UseParameters(true);
            // When the UseParameters(true) set names this extension directly, its Extension and Id
            // values and the five data values indexed 0 to 4 are blanked, and true is returned.
            if (GetValue(Element, REXParameter.ParameterType.Extension) == ExtensionName)
            {
                string empty = "";

                SetValue(Element, REXParameter.ParameterType.Extension, ref empty);
                SetValue(Element, REXParameter.ParameterType.Id, ref empty);
                for (int n = 0; n < 5; ++n)
                {
                    SetValueData(Element, ref empty, n);
                }
            }
            else
            {
                // Otherwise the module entry is removed from the default set first, and from the
                // UseParameters(true) set only if that failed.
                UseParameters();
                toreturn = RemoveFromElement(Element);
                if (!toreturn)
                {
                    UseParameters(true);
                    toreturn = RemoveFromElement(Element);
                }
            }
            // Every path that reaches here leaves the default set selected.
            UseParameters();
            return toreturn;

        }


        public override bool SetHostId(TElement HostElement, TElement Element)
        {
            if ((HostElement == null) || (Element == null)) return false;
            // Elements that name this extension directly, or that lack an Extensions parameter,
            // keep the host id through the base class.
            if (GetValue(Element, REXParameter.ParameterType.Extension) == ExtensionName)
            {
                return base.SetHostId(HostElement, Element);
            }

            if (!ValidParameter(Element, REXParameter.ParameterType.Extensions))
            {
                return base.SetHostId(HostElement, Element);
            }
            System.Collections.Generic.List<REXExtensionModule> Extensions = GetExtensions(Element);
            REXExtensionModule Module = null;
            for (int n = 0; n < Extensions.Count; ++n)
            {
                if (Extensions[n].Name == ExtensionName)
                {
                    Module = Extensions[n];
                    break;
                }
            }
            // A missing module is created with Start and Size of -1, so it carries a host id but
            // no data slice; LoadFromElement returns false for it until a save gives it one.
            if (Module == null)
            {
                Module = new REXExtensionModule();
                Module.Name = ExtensionName;
                Module.Size = -1;
                Module.Start = -1;
                Extensions.Add(Module);
            }
            // Stores the host element's id from GetElementId. The buffer is not touched; only the
            // module list is rewritten.
            Module.Id = GetElementId(HostElement);
            return SetExtensions(Element, ref Extensions);

        }

        public override int GetHostId(TElement Element)
        {
            if (Element == null) return -1;
            // Without an Extensions parameter, a base id other than -1 is returned. Otherwise the
            // id comes from this extension's module, or -1 if there is none.
            if (!ValidParameter(Element, REXParameter.ParameterType.Extensions))
            {
                int id = base.GetHostId(Element);
                if (id != -1) return id;
            }
            REXExtensionModule Module = GetExtensionModule(Element, ExtensionName);
            if (Module != null)
            {
                return Module.Id;
            }
            return -1;

        }

        public override REXParameter.ParameterState State(TElement Element)
        {
            UseParameters();
            REXParameter.ParameterState toReturn = base.State(Element);
            // ErrorIdParam in the default set leads to a second check under UseParameters(true);
            // the later result is returned and the default set is selected again.
            if (toReturn == REXParameter.ParameterState.ErrorIdParam)
            {
                UseParameters(true);
                toReturn = base.State(Element);
                UseParameters();
            }
            return toReturn;
        }



        /// <summary>
        /// Joins buffer values 0 to 9 in order, stopping at the first null or empty value; values
        /// 'ab', 'cd', '' give the buffer 'abcd'. Buffer is always assigned a new list.
        /// </summary>
        private void GetBuffer(TElement Element, ref List<char> Buffer)
        {
            Buffer = new List<char>();
            for (int n = 0; n < 10; ++n)
            {
                string Value = GetValueBuffer(Element, n);
                if (Value == null) break;
                if (Value == "") break;
                List<char> charValue = new List<char>(Value);
                Buffer.AddRange(charValue);

            }

        }
        /// <summary>
        /// Writes the buffer back across the ten buffer values, checking each value by reading it
        /// back.
        /// </summary>
        private bool SetBuffer(TElement Element, ref List<char> Buffer)
        {
            bool toReturn = true;
            char[] charValue = Buffer.ToArray();
            List<string> strBuffer = new List<string>();
            int maxlenght = 0x7FFFFFFE; // 2^31-1 - 1
            // The buffer is cut into chunks of maxlenght characters. A buffer below that size
            // becomes one chunk, and an empty buffer becomes one empty string.
            if (charValue.Length > maxlenght)
            {
                int n = 0;
                for (; n + maxlenght < charValue.Length; n += maxlenght)
                {
                    strBuffer.Add(new string(charValue, n, maxlenght));
                }
                if (n < charValue.Length)
                {
                    strBuffer.Add(new string(charValue, n, charValue.Length - n));
                }
            }
            else
            {
                strBuffer.Add(new string(charValue));
            }



            // Values are written only when there are one to nine chunks; otherwise nothing is
            // written and true is returned.
            if (strBuffer.Count > 0 && strBuffer.Count < 10)
            {
                string empty = "";

                for (int n = 0; n < 10; ++n)
                {
                    empty = "";
                    if (n < strBuffer.Count)
                    {
                        empty = strBuffer[n];

                    }
                    // All ten slots are written, unused ones with an empty string, so leftover
                    // text from a longer earlier buffer is cleared. A slot that reads back
                    // different from what was written ends the loop with false.
                    SetValueBuffer(Element, ref empty, n);
                    if (GetValueBuffer(Element, n) != empty)
                    {
                        toReturn = false;
                        break;
                    }
                }
            }

            return toReturn;

        }


        private bool SaveToBuffer(ref System.Collections.Generic.List<char> Buffer, REXSystem.DataOperationType Operation,
                                  REXExtensionData.DataMode DataModeSet)
        {
            string[] Strings = new string[1];
            // Starts with a one-element array that the hook may replace. More than five strings
            // count as failure, and then nothing is appended.
            bool saved = OnInternalSaveToString(ref Strings, Operation, DataModeSet) && Strings.Length <= 5;
            if (saved)
            {
                if (Strings.Length > 0)
                {
                    string empty = "";
                    for (int n = 0; n < 5; ++n)
                    {
                        empty = "";
                        if (n < Strings.Length)
                        {
                            empty = Strings[n];

                        }
                        // Stops at the first empty string; with Strings {'ab', '', 'cd'} only 'ab'
                        // reaches the buffer.
                        if (empty == "") break;

                        List<char> charValue = new List<char>(empty);
                        Buffer.AddRange(charValue);
                    }
                }
            }
            return saved;
        }

        /// <summary>
        /// Header defaults to false.
        /// </summary>
        private bool LoadFromBuffer(ref System.Collections.Generic.List<char> Buffer, REXSystem.DataOperationType Operation,
                                  REXExtensionData.DataMode DataModeSet)
        {
            return LoadFromBuffer(ref Buffer, Operation, DataModeSet, false);
        }
        private bool LoadFromBuffer(ref System.Collections.Generic.List<char> Buffer, REXSystem.DataOperationType Operation,
                                    REXExtensionData.DataMode DataModeSet, bool Header)
        {
            // Rebuilds strings from the slice with the same chunking as SetBuffer, so a slice
            // below maxlenght arrives as a single string.
            char[] charValue = Buffer.ToArray();
            List<string> strBuffer = new List<string>();
            int maxlenght = 0x7FFFFFFE; // 2^31-1 - 1
            if (charValue.Length > maxlenght)
            {
                int n = 0;
                for (; n + maxlenght < charValue.Length; n += maxlenght)
                {
                    strBuffer.Add(new string(charValue, n, maxlenght));
                }
                if (n < charValue.Length)
                {
                    strBuffer.Add(new string(charValue, n, charValue.Length - n));
                }
            }
            else
            {
                strBuffer.Add(new string(charValue));
            }
            string[] Strings = strBuffer.ToArray();
            // With Header set, only OnCheckExtensionModuleData sees the data; otherwise
            // OnInternalLoadFromString decodes it.
            if (Header)
            {
                return OnCheckExtensionModuleData(ref Strings, Operation, DataModeSet);
            }
            return OnInternalLoadFromString(ref Strings, Operation, DataModeSet);

        }


        /// <summary>
        /// Removes this extension's module and its slice. Returns false when the element is null or
        /// has no module of that name.
        /// </summary>
        protected bool RemoveFromElement(TElement Element)
        {
            if (Element == null) return false;
            List<REXExtensionModule> Extensions = GetExtensions(Element);
            REXExtensionModule Module = null;
            for (int n = 0; n < Extensions.Count; ++n)
            {
                if (Extensions[n].Name == ExtensionName)
                {
                    Module = Extensions[n];
                    break;
                }
            }
            if (Module == null) return false;
            System.Collections.Generic.List<char> Buffer = null;
            GetBuffer(Element, ref Buffer);
            if (Buffer == null) return false;
            if (Module.Start != -1)
            {
                // Example: modules A (Start 0, Size 10), B (Start 10, Size 5) and C (Start 15,
                // Size 8). Removing B deletes characters 10 to 14 and moves C to Start 10, while
                // A, which starts before B, is unchanged.
                Buffer.RemoveRange(Module.Start, Module.Size);
                for (int n = 0; n < Extensions.Count; ++n)
                {
                    if (Module.Equals(Extensions[n])) continue;
                    if (Extensions[n].Start > Module.Start)
                    {
                        Extensions[n].Start -= Module.Size;
                    }

                }
                Module.Start = -1;
                Module.Size = -1;
            }
            Extensions.Remove(Module);
            // The buffer is written before the module list, so a failed buffer write returns false
            // without the list being changed on the element.
            if (!SetBuffer(Element, ref Buffer)) return false;
            // Id is refreshed to the element's own id.
            string newValue = GetElementId(Element).ToString();
            SetValue(Element, REXParameter.ParameterType.Id, ref newValue);

            return SetExtensions(Element, ref Extensions);

        }
        /// <summary>
        /// SaveData defaults to true.
        /// </summary>
        protected bool SaveToElement(TElement Element, REXSystem.DataOperationType Operation,
                                     REXExtensionData.DataMode DataModeSet)
        {
            return SaveToElement(Element, Operation, DataModeSet, true);
        }

        protected bool SaveToElement(TElement Element, REXSystem.DataOperationType Operation,
                                     REXExtensionData.DataMode DataModeSet, bool SaveData)
        {
            if (Element == null) return false;
            List<REXExtensionModule> Extensions = GetExtensions(Element);
            REXExtensionModule Module = null;
            for (int n = 0; n < Extensions.Count; ++n)
            {
                if (Extensions[n].Name == ExtensionName)
                {
                    Module = Extensions[n];
                    break;
                }
            }
            // An unknown name gets a new module appended to the list.
            if (Module == null)
            {
                Module = new REXExtensionModule();
                Module.Name = ExtensionName;
                Module.Size = -1;
                Module.Start = -1;
                Extensions.Add(Module);
            }
            // With SaveData false, only Id, version and module list are written, and OnSaveContext
            // is skipped.
            if (SaveData)
            {
                List<char> Buffer = null;
                GetBuffer(Element, ref Buffer);
                if (Buffer == null) return false;

                // The old slice is cut out and later modules are shifted back, as in
                // RemoveFromElement, so the new data can be appended at the end.
                if (Module.Start != -1)
                {
                    Buffer.RemoveRange(Module.Start, Module.Size);
                    for (int n = 0; n < Extensions.Count; ++n)
                    {
                        if (Module.Equals(Extensions[n])) continue;
                        if (Extensions[n].Start > Module.Start)
                        {
                            Extensions[n].Start -= Module.Size;
                        }

                    }
                    Module.Start = -1;
                    Module.Size = -1;
                }
                if (Module.Start == -1)
                {
                    // The new slice starts at the current end. With A (0,10), B (10,5) and C
                    // (15,8), resaving B first shrinks the buffer to 18 characters and moves C to
                    // Start 10, then B gets Start 18.
                    Module.Start = Buffer.Count;
                }

                if (!SaveToBuffer(ref Buffer, Operation, DataModeSet)) return false;
                if (Module.Size == -1)
                {
                    // Size is the number of characters SaveToBuffer appended; if it added 7, B
                    // ends with Size 7, covering characters 18 to 24.
                    Module.Size = (Buffer.Count - Module.Start);
                }

                // A failed write returns false before Id, version or module list change.
                if (!SetBuffer(Element, ref Buffer)) return false;
            }

            string valueId = GetElementId(Element).ToString();

            SetValue(Element, REXParameter.ParameterType.Id, ref valueId);

            // Records the version as the dedicated version name followed by '.5'; LoadFromElement
            // parses the part after the first dot back into VersionLoaded.
            string Version = (REXConst.ENG_DedicatedVersionName + "." + 5.ToString());
            SetValue(Element, REXParameter.ParameterType.Parameters, ref Version);
            bool result = SetExtensions(Element, ref Extensions);
            // OnSaveContext runs only when the module list was written and data was saved.
            if (result & SaveData)
            {
                result &= OnSaveContext(Element, Operation, DataModeSet);
            }
            return result;

        }

        protected bool LoadFromElement(TElement Element, REXSystem.DataOperationType Operation,
                                       REXExtensionData.DataMode DataModeSet)
        {
            return LoadFromElement(Element, Operation, DataModeSet, false);
        }

        protected bool LoadFromElement(TElement Element, REXSystem.DataOperationType Operation,
                                       REXExtensionData.DataMode DataModeSet, bool Header)
        {
            if (Element == null) return false;
            // Calls base.State directly, so unlike the State override there is no retry under
            // UseParameters(true); only the Ok and Copied states go on.
            REXParameter.ParameterState toReturn = base.State(Element);
            if (toReturn != REXParameter.ParameterState.Ok &&
                toReturn != REXParameter.ParameterState.Copied) return false;


            REXExtensionModule Module = GetExtensionModule(Element, ExtensionName);
            // An element without this extension's module counts as loaded, and OnLoadContext is
            // not called.
            if (Module == null) return true;
            string Version = GetValue(Element, REXParameter.ParameterType.Parameters);
            if (Version != null)
            {
                if (Version != "")
                {
                    // For a value such as 'X.5' the split gives 'X' and '5', so VersionLoaded
                    // becomes 5. A non-numeric second part sets it to 0 through TryParse, and a
                    // null or empty value leaves it unchanged.
                    string[] Arg = Version.Split(new char[] { '.' });
                    if (Arg != null && Arg.Length > 1)
                    {
                        int.TryParse(Arg[1], out VersionLoaded);
                    }
                }
            }

            System.Collections.Generic.List<char> Buffer = null;
            GetBuffer(Element, ref Buffer);
            if (Buffer == null) return false;

            List<char> charValue = null;
            if (Module.Start != -1)
            {
                charValue = Buffer.GetRange(Module.Start, Module.Size);
            }


            // A module with Start -1, such as one created only by SetHostId, has no slice, and the
            // load fails.
            if (charValue == null) return false;

            // Only this module's slice, Size characters from Start, is passed on for decoding.
            bool result = LoadFromBuffer(ref charValue, Operation, DataModeSet, Header);
            if (result)
            {
                result &= OnLoadContext(Element, Operation, DataModeSet);
            }
            return result;

        }




    }

    /// <summary>
    /// Base struct for extension module data
    /// </summary>
    public class REXExtensionModule
    {
        /// <summary>
        ///	NAme of Extension module.
        /// </summary>
        public string Name;

        /// <summary>
        ///	Size of entry.
        /// </summary>
        public int Size;

        /// <summary>
        ///	Start position of entry in Buffer.
        /// </summary>
        public int Start;

        /// <summary>
        /// Holds the host element's id, written by SetHostId and read by GetHostId; -1 when unset.
        /// </summary>
        public int Id;

        /// <summary>
        /// Separators in the serialized module list: TAG_DATA goes between the four fields of one
        /// module, and TAG_MODULE goes between modules.
        /// </summary>
        public const string TAG_MODULE = "<module>";
        public const string TAG_DATA = "<data>";

        /// <summary>
        ///	Initializes a new instance of the REXExtensionModule class.
        /// </summary>
        public REXExtensionModule()
        {
            // -1 marks a module without a data slice or host id.
            Size = -1;
            Start = -1;
            Id = -1;
        }

        /// <summary>
        /// Returns the first module with the given name from a serialized list, or null.
        /// </summary>
        protected REXExtensionModule GetExtensionModule(string Extensions, string Name)
        {
            List<REXExtensionModule> extensions = GetExtensions(Extensions);
            for (int n = 0; n < extensions.Count; ++n)
            {
                if (extensions[n].Name == Name)
                {
                    return extensions[n];
                }
            }

            return null;

        }
        public static System.Collections.Generic.List<REXExtensionModule> GetExtensions(string Extensions)
        {
            System.Collections.Generic.List<REXExtensionModule> toReturn = new System.Collections.Generic.List<REXExtensionModule>();
            if (Extensions != null)
            {
                if (Extensions != "")
                {
                    string[] split = new string[] { TAG_MODULE };
                    // Null or empty text gives an empty list. For example,
                    // 'A<data>0<data>10<data>7<module>B<data>10<data>5<data>-1' yields A (Start 0,
                    // Size 10, Id 7) and B (Start 10, Size 5, Id -1).
                    string[] modules = Extensions.Split(split, System.StringSplitOptions.None);
                    foreach (string module in modules)
                    {
                        REXExtensionModule Module = new REXExtensionModule();
                        split = new string[] { TAG_DATA };
                        string[] values = module.Split(split, System.StringSplitOptions.None);

                        // Fields are read by position: name, Start, Size, Id. A module with fewer
                        // than four fields throws IndexOutOfRangeException, and a non-numeric
                        // field makes Convert.ToInt32 throw FormatException.
                        Module.Name = values[0];
                        Module.Start = System.Convert.ToInt32(values[1]);
                        Module.Size = System.Convert.ToInt32(values[2]);
                        Module.Id = System.Convert.ToInt32(values[3]);

                        toReturn.Add(Module);
                    }
                }
            }
            return toReturn;
        }


        public static string BuildExtensions(ref System.Collections.Generic.List<REXExtensionModule> Extensions)
        {
            string toReturn = "";
            foreach (REXExtensionModule Module in Extensions)
            {
                // Writes each module as name, Start, Size and Id joined by TAG_DATA; an empty list
                // gives an empty string.
                toReturn = toReturn + Module.Name + TAG_DATA;
                toReturn = toReturn + Module.Start.ToString() + TAG_DATA;
                toReturn = toReturn + Module.Size.ToString() + TAG_DATA;
                toReturn = toReturn + Module.Id.ToString();
                // TAG_MODULE follows every module except the last list entry, compared by
                // reference through Equals, so the text has no trailing separator.
                if (!Module.Equals(Extensions[Extensions.Count - 1])) toReturn = toReturn + TAG_MODULE;
            }
            return toReturn;

        }

    }
}
