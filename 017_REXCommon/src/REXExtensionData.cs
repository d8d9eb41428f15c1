/*
 * Base class for an extension's persisted data and results. It writes and reads a versioned
 * header, then the payload supplied by subclass overrides, and records the outcome in Status. The
 * binary path is Save and Load: unless NoHeader is set they call SaveHeader or LoadHeader, then
 * OnSave or OnLoad with the raw writer or reader, then a length-prefixed block produced through
 * BinaryFormatter by the stream overloads. A second path copies the same metadata to and from a
 * REXStorageExtensionHeader object. Mode holds the requested DataMode only while an operation runs
 * and returns to ModeNone afterwards. The loaded versions, dates, run context and regional
 * settings stay readable through properties.
 */
namespace REX.Common
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    using Autodesk.REX.Framework;

    //==================================================================================================
    public class REXExtensionData : REXExtensionObject
    //==================================================================================================
    {
        //--------------------------------------
        public enum DataType
        //--------------------------------------
        {
            /// <summary>
            /// Data makes SaveHeader write, and LoadHeader expect, the dates, product type, run
            /// contexts, regional settings and extension name after the two version ints; Results
            /// writes only the two ints.
            /// </summary>
            Data,
            Results,
        }

        //--------------------------------------
        public enum OperationStatus
        //--------------------------------------
        {
            /// <summary>
            /// Load and save in this class set OK at the start, Error on an exception, BadExtension
            /// when the stored extension name differs, and NewExtension when a stored version is
            /// newer than this code's.
            /// </summary>
            OperationStatusOK,
            OperationStatusError,
            OperationStatusErrorData,
            OperationStatusBadExtension,
            OperationStatusNewExtension,
            OperationStatusDiffrentGeometry,
            OperationStatusDiffrentParams,
        }

        //--------------------------------------
        public enum DataMode
        //--------------------------------------
        {
            /// <summary>
            /// Mode takes the caller's value while a load or save runs and goes back to ModeNone
            /// when it finishes or fails.
            /// </summary>
            ModeNone,
            ModeFile,
            ModeObject,
            ModeProject,
            ModeJournaling
        }

        //--------------------------------------
        protected Autodesk.REX.Framework.REXInterfaceType LoadedProductType;
        /// <summary>
        /// The Loaded fields receive values read from a header and are exposed through ProductType,
        /// RunContext and StandardRunContext.
        /// </summary>
        protected string LoadedRunContext;
        protected REXExtensionContext.REXStandardRunContext LoadedStandardRunContext;

        /// <summary>
        /// Payload version of the subclass's data, written into the header; it stays 0 unless a
        /// subclass sets it. LoadHeader rejects a greater stored version only when isEx holds.
        /// </summary>
        protected long VersionCurrent;
        /// <summary>
        /// Sign bit of the 32-bit version word, marking headers that carry an internal layout
        /// version. For example, version 3 is written as (int)0x80000003; on load the bit is
        /// detected and masked off, and VersionLoaded becomes 3 again. A word without the bit is
        /// read as a header that holds only the version.
        /// </summary>
        private long InternalVersionMarker = unchecked((long)0x80000000);
        protected long VersionLoaded; // Wersja danych wczytywana z pliku
        protected OperationStatus LastOperationStatus;
        /// <summary>
        /// Header layout version this code writes (6). LoadHeader rejects greater stored values and
        /// uses smaller ones to decide which fields to read.
        /// </summary>
        private long InternalVersionCurrent;
        /// <summary>
        /// Stays 0 when an unmarked header is read into a new object, which makes Load skip the
        /// length-prefixed block; otherwise it keeps the value from an earlier load.
        /// </summary>
        private long InternalVersionLoaded; // Wersja danych wczytywana z pliku
        protected DataMode ModeVal; // Tryb pracy z danymi
        protected DataType DataTypeVal;
        protected System.DateTime DateTimeLoaded; // Data i czas wczytywany z pliku
        private string RegionalSettingsLoadedXML;
        private Autodesk.REX.Framework.IREXRegionalSettings RegionalSettingsLoaded;
        /// <summary>
        /// True once a creation time has been fixed. The first save stamps DateTimeCreation with
        /// the current time and sets this flag, so later saves keep that time.
        /// </summary>
        protected bool DataSerialized;
        protected System.DateTime DateTimeCreation; // Data i czas wczytywany z pliku

        //--------------------------------------
        public REXExtensionData( REXExtension Ext ) : base( Ext )
        //--------------------------------------
        {
            // Domyœlny status danych
            this.DateTimeLoaded = System.DateTime.Now;
            // Until a header is loaded, DateTimeData and DateTimeDataCreation report the
            // construction time, and CompareData then compares those times.
            this.DateTimeCreation = System.DateTime.Now;

            // Domyœlny status operacji
            this.LastOperationStatus = OperationStatus.OperationStatusOK;

            // Domyœlny status danych
            this.ModeVal = DataMode.ModeNone;
            this.InternalVersionCurrent = 6;
            this.InternalVersionLoaded = 0;
        }
        //--------------------------------------
        public void SetDefaults( )
        //--------------------------------------
        {
            // Passes the engine's current units system to the OnSetDefaults override; it
            // dereferences ThisContext.Engine.Units, so the context must already hold an engine.
            OnSetDefaults( ThisContext.Engine.Units.UnitsSystem );
        }
        //--------------------------------------
        public bool LoadHeader( ref System.IO.BinaryReader Data, DataMode DataModeSet )
        //--------------------------------------
        {
            // Header load with the extension-module check off, so the result reflects only format,
            // name and version outcomes.
            return LoadHeader(ref Data, DataModeSet, false);
        }
        //--------------------------------------
        public bool LoadHeader( ref System.IO.BinaryReader Data, DataMode DataModeSet, bool CheckExtensionsModuleData )
        //--------------------------------------
        {
            // Tryb pracy z danymi
            this.Mode = DataModeSet;

            // Domyœlny status operacji
            this.LastOperationStatus = OperationStatus.OperationStatusOK;

            // --------------------------
            if ( Data == null )
            // --------------------------
            {
                // A null reader returns false with Status still OK and Mode cleared.
                this.Mode = DataMode.ModeNone;
                return false;
            }
            // --------------------------

            // --------------------------
            try
            // --------------------------
            {
                // isEx is true when the running extension's name equals this data's serialization
                // name. It limits the payload-version check below and, for unmarked headers, the
                // module-data check.
                bool isEx = (ThisContext.Extension.Name == ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization));

                // The first int is the version word. Read into a long it is sign-extended, so a
                // marked word is negative and the mask test below still finds the bit.
                this.VersionLoaded = Data.ReadInt32( );


                if ((this.VersionLoaded & InternalVersionMarker) != 0)
                {
                    string name;
                    // Both sides are cast to int, so ~ yields 0x7FFFFFFF and clears only the
                    // marker bit; a marked 0x80000003 gives 3.
                    this.VersionLoaded = (int)this.VersionLoaded & ~(int)InternalVersionMarker;

                    this.InternalVersionLoaded = Data.ReadInt32();
                    // Layouts above 4 store all metadata in one fixed order that matches
                    // SaveHeader. For Results data nothing beyond the two ints is stored, so
                    // nothing more is read.
                    if (this.InternalVersionLoaded > 4)
                    {
                        // Data i czas zapisu
                        if (this.DataTypeVal == DataType.Data)
                        {
                            DateTimeLoaded = DateTime.FromBinary(Data.ReadInt64()).ToLocalTime();
                            DataSerialized = Data.ReadBoolean();
                            this.DateTimeCreation = System.DateTime.FromBinary(Data.ReadInt64()).ToLocalTime();
                            LoadedProductType = (REXInterfaceType)Data.ReadInt32();
                            LoadedStandardRunContext = (REXExtensionContext.REXStandardRunContext)Data.ReadInt32();
                            LoadedRunContext = Data.ReadString();
                            RegionalSettingsLoaded = null;
                            RegionalSettingsLoadedXML = null;
                            // The regional settings XML is present only when the stored flag is
                            // true; the settings object itself is built later, on first use of
                            // LoadedRegionalSettings.
                            if (Data.ReadBoolean())
                            {
                                RegionalSettingsLoadedXML = Data.ReadString();
                            }
                            // Identyfikator programu z którego pochodzi zapis
                            name = Data.ReadString();
                            // The stored extension name must equal this extension's serialization
                            // name; otherwise the load stops with BadExtension before any payload
                            // is read.
                            if (ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization) != name)
                            {
                                // Inny program
                                this.LastOperationStatus = OperationStatus.OperationStatusBadExtension;

                                // Tryb pracy z danymi
                                this.Mode = DataMode.ModeNone;

                                //--------------------------
                                return false;
                                //--------------------------
                            }
                            // Layout 6 adds the isEx flag that SaveHeader writes last. With
                            // CheckExtensionsModuleData the call returns here, giving that flag
                            // for layout 6 and above and true for layout 5, without reaching the
                            // version checks further down.
                            if (InternalVersionLoaded > 5)
                            {
                                bool UpdExt = Data.ReadBoolean();
                                if (CheckExtensionsModuleData == true)
                                    return UpdExt;
                            }
                            else
                            {
                                if (CheckExtensionsModuleData == true)
                                    return true;
                            }

                        }
                    }
                    else
                    {
                        // Layouts 0 to 4 store the save time always, the serialized flag and
                        // creation time from layout 3, product type and run contexts from layout
                        // 4, and then the extension name; they never store regional settings.
                        long loadedDateTimeLoaded = Data.ReadInt64( );
                        this.DateTimeLoaded = System.DateTime.FromBinary( loadedDateTimeLoaded ).ToLocalTime( );
                        if ( this.InternalVersionLoaded > 2 )
                        {
                            this.DataSerialized = Data.ReadBoolean( );
                            loadedDateTimeLoaded = Data.ReadInt64( );
                            this.DateTimeCreation = System.DateTime.FromBinary( loadedDateTimeLoaded ).ToLocalTime( );
                        }
                        if ( this.InternalVersionLoaded > 3 )
                        {
                            this.LoadedProductType = ( REXInterfaceType )Data.ReadInt32( );
                            this.LoadedStandardRunContext = ( REXExtensionContext.REXStandardRunContext )Data.ReadInt32( );
                            this.LoadedRunContext = Data.ReadString( );
                        }
                        // Identyfikator programu z którego pochodzi zapis
                        name = Data.ReadString( );
                        if ( ThisExtension.OnGetExtensionName( REXExtensionNameContext.DataSerialization ) != name )
                        {
                            // Inny program
                            this.LastOperationStatus = OperationStatus.OperationStatusBadExtension;

                            // Tryb pracy z danymi
                            this.Mode = DataMode.ModeNone;

                            //--------------------------
                            return false;
                            //--------------------------
                        }
                    }

                    // A stored layout greater than InternalVersionCurrent is refused with
                    // NewExtension.
                    if ( this.InternalVersionLoaded > this.InternalVersionCurrent )
                    {
                        this.LastOperationStatus = OperationStatus.OperationStatusNewExtension;

                        // Tryb pracy z danymi
                        this.Mode = DataMode.ModeNone;

                        //--------------------------
                        return false;
                        //--------------------------
                    }
                }
                else
                {
                    // An unmarked header holds only the version. With the module-data check on, it
                    // passes only for the running extension.
                    if (CheckExtensionsModuleData == true && isEx == false)
                        return false;
                }

              
                // The payload version is compared only when isEx holds, so data for another
                // extension loads whatever its version. For example, stored 4 against
                // VersionCurrent 3 gives NewExtension.
                if ( (isEx == true && this.VersionLoaded > this.VersionCurrent) )
                {
                    this.LastOperationStatus = OperationStatus.OperationStatusNewExtension;

                    // Tryb pracy z danymi
                    this.Mode = DataMode.ModeNone;

                    //--------------------------
                    return false;
                    //--------------------------
                }

                // Tryb pracy z danymi
                this.Mode = DataMode.ModeNone;

                //--------------------------
                return true;
                //--------------------------
            }
            // --------------------------
            catch ( System.Exception e)
            // --------------------------
            {
                // A read past the end of the stream, or any other failure, lands here: it is
                // logged with the assembly name and reported as Error.
                REXLogger.Set( "" );
                REXLogger.Log( REXLogger.Level.Exception, "Load exception. \nAssembly name: " + this.GetType( ).Assembly.GetName( ).Name, e );
                this.LastOperationStatus = OperationStatus.OperationStatusError;

                // Tryb pracy z danymi
                this.Mode = DataMode.ModeNone;

                //--------------------------
                return false;
                //--------------------------
            }
            // --------------------------
        }
        //--------------------------------------
        public bool SaveHeader( ref System.IO.BinaryWriter Data, DataMode  DataModeSet )
        //--------------------------------------
        {
            // Tryb pracy z danymi
            this.Mode = DataModeSet;

            // Domyœlny status operacji
            this.LastOperationStatus = OperationStatus.OperationStatusOK;

            // --------------------------
            if ( Data == null )
            // --------------------------
            {
                this.Mode = DataMode.ModeNone;
                return false;
            }
            // --------------------------

            // --------------------------
            try
            // --------------------------
            {

                // isEx is written as the last header field, so LoadHeader with
                // CheckExtensionsModuleData can return it.
                bool isEx = (ThisContext.Extension.Name == ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization));
                // Writes the version word with the marker bit set, then the layout version;
                // Results data stops after these two ints.
                Data.Write( (int) (this.VersionCurrent | InternalVersionMarker) );
                Data.Write( ( int )this.InternalVersionCurrent );
                if ( this.DataTypeVal == DataType.Data )
                {
                    // Times are stored as ToBinary of UTC values, and LoadHeader restores them
                    // with FromBinary followed by ToLocalTime.
                    Data.Write( System.DateTime.Now.ToUniversalTime( ).ToBinary( ) );
                    // The slot that LoadHeader reads into DataSerialized is always written as
                    // true, because the creation time is fixed just below.
                    Data.Write( true );
                    // Dacie i czas zapisu
                    if ( this.DataSerialized == false )
                        this.DateTimeCreation = DateTime.Now;

                    Data.Write( this.DateTimeCreation.ToUniversalTime( ).ToBinary( ) );
                    this.DataSerialized = true;

                    // Product type and standard run context are written as ints, so their enum
                    // numbers must stay stable for stored data to read back the same.
                    Data.Write( ( int )ThisContext.Product.Type );
                    Data.Write( ( int )ThisExtension.ExtensionContext.Control.StandardRunContext );
                    Data.Write( ThisExtension.ExtensionContext.Control.RunContext );
                    // The support flag is written before the XML, so LoadHeader knows whether a
                    // string follows.
                    Data.Write( ThisExtension.ExtensionContext.Control.RegionalSettingsSupport );
                    if ( ThisExtension.ExtensionContext.Control.RegionalSettingsSupport == true )
                    {
                        string regionalSettingsXml = "";
                        IREXRegionalSettings RegionalSettings = ( IREXRegionalSettings )ThisExtension.System.RegionalSettings.RegionalSettingsBase;
                        RegionalSettings.Save( ref regionalSettingsXml );
                        Data.Write( regionalSettingsXml );
                    }
                    // Identyfikator produktu z którego pochodzi zapis
                    Data.Write( ThisExtension.OnGetExtensionName( REXExtensionNameContext.DataSerialization ) );
                    Data.Write(isEx);
                }

                // Sukces
                return true;
                // --------------------------
            }
            // --------------------------
            catch ( System.Exception e )
            // --------------------------
            {
                REXLogger.Set( "" );
                REXLogger.Log( REXLogger.Level.Exception, "Save exception. \nAssembly name: " + this.GetType( ).Assembly.GetName( ).Name, e );
                this.LastOperationStatus = OperationStatus.OperationStatusError;

                // Tryb pracy z danymi
                this.Mode = DataMode.ModeNone;

                //--------------------------
                return false;
            }
        }

        /// <summary>
        /// Maps null or empty to the empty string, so the header's string fields never receive
        /// null.
        /// </summary>
        private string S( string s )
        {
          if (!string.IsNullOrEmpty(s))
           return s;
          else
           return "";
        }
        //--------------------------------------
        public void SaveHeader(REX.Common.Revit.Storage.REXStorageExtensionHeader header )
        {
            // Storage-header variant of SaveHeader. It fills properties on the header object
            // instead of writing a stream, storing dates as OLE automation dates of UTC times.
            header.Version = (int)this.VersionCurrent;
            header.DateTimeSave = DateTime.Now.ToUniversalTime().ToOADate();
            if ( this.DataSerialized == false )
            {
                this.DateTimeCreation = DateTime.Now.ToUniversalTime( );
                this.DataSerialized = true;
            }

            // EnableDynamicUpdate travels only through this header object; the binary header has
            // no slot for it.
            header.EnableDynamicUpdate = this.EnableDynamicUpdate;
            header.DataSerialized = this.DataSerialized;
            header.DateTimeCreation = this.DateTimeCreation.ToUniversalTime().ToOADate();
            header.InternalVersion = ( int )InternalVersionCurrent;
            header.InterfaceType = ( int )ThisContext.Product.Type;
            header.Name = this.S(this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization));
            header.Guid = this.S(this.ThisApplication.GetUniqueId().ToString());
            header.RunContext = S(ThisExtension.ExtensionContext.Control.RunContext);
            header.StandardRunContext = ( int )ThisExtension.ExtensionContext.Control.StandardRunContext;
            header.IsRegionalSettings = ThisExtension.ExtensionContext.Control.RegionalSettingsSupport;
            if ( ThisExtension.ExtensionContext.Control.RegionalSettingsSupport )
            {
                string regionalSettingsXml = "";
                IREXRegionalSettings regionalSettings = ( IREXRegionalSettings )ThisExtension.System.RegionalSettings.RegionalSettingsBase;
                regionalSettings.Save( ref regionalSettingsXml );
                header.RegionalSettingsXML = S(regionalSettingsXml);
            }
        }
        //--------------------------------------
        public void LoadHeader( REX.Common.Revit.Storage.REXStorageExtensionHeader header)
          //--------------------------------------
        {
            // FromOADate returns a time of unspecified kind, which ToLocalTime treats as UTC, so
            // the UTC values written by the storage SaveHeader come back as local time.
            this.DateTimeLoaded = DateTime.FromOADate( header.DateTimeSave ).ToLocalTime();
            this.VersionLoaded = header.Version;
            this.InternalVersionLoaded = header.InternalVersion;
            this.DataSerialized = header.DataSerialized;
            this.EnableDynamicUpdate = header.EnableDynamicUpdate;
            this.DateTimeCreation = DateTime.FromOADate( header.DateTimeCreation ).ToLocalTime();
            this.LoadedProductType = (REXInterfaceType)header.InterfaceType;
            // Name and Guid are assigned to the header from this extension rather than read from
            // it, and this path makes no name or version check.
            header.Name = ThisExtension.OnGetExtensionName( REXExtensionNameContext.DataSerialization );
            header.Guid = ThisApplication.GetUniqueId().ToString();
            this.LoadedRunContext = header.RunContext;
            this.LoadedStandardRunContext = ( REXExtensionContext.REXStandardRunContext )header.StandardRunContext;
            // The cached regional settings are dropped so that the next LoadedRegionalSettings
            // read parses the newly loaded XML.
            this.RegionalSettingsLoaded = null;
            this.RegionalSettingsLoadedXML = null;
            if ( header.IsRegionalSettings )
            {
                this.RegionalSettingsLoadedXML = header.RegionalSettingsXML;
            }
        }

        //--------------------------------------
        public bool Save(ref System.IO.BinaryWriter Data, DataMode DataModeSet)
        //--------------------------------------
        {
            // NoHeader skips the header. Load must use the same setting, or it will read payload
            // bytes as header fields.
            if (this.NoHeader != true)
            {
                if (!SaveHeader(ref Data, DataModeSet)) return false;
            }

            // Tryb pracy z danymi
            this.Mode = DataModeSet;

            // Domyœlny status operacji
            this.LastOperationStatus = OperationStatus.OperationStatusOK;
            // --------------------------
            try
            // --------------------------
            {
                // After the header comes whatever the writer override emits, then an Int64 byte
                // count and that many bytes from the formatter override. The &= runs both
                // overrides even when the first fails, and the result is false if either returned
                // false.
                bool status = OnSave(ref Data);
                System.Runtime.Serialization.IFormatter formatter = new BinaryFormatter();
                System.IO.Stream stream = new MemoryStream();
                status &= OnSave(ref stream, ref formatter);
                // The count is written even when it is 0, because Load reads it whenever NoHeader
                // is set or the header layout is above 1.
                Data.Write(stream.Length);
                // Zapis danych serializacji
                if (stream.Length > 0)
                {
                    // GetBuffer can return an array larger than the data, so only Length bytes are
                    // written.
                    Data.Write(((MemoryStream)stream).GetBuffer(), 0, (int)stream.Length);
                }
                // Tryb pracy z danymi
                this.Mode = DataMode.ModeNone;

                //--------------------------
                return status;
                // --------------------------
            }
            // --------------------------
            catch (System.Exception e)
            // --------------------------
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.Exception, "Save exception. \nAssembly name: " + GetType().Assembly.GetName().Name, e);
                this.LastOperationStatus = OperationStatus.OperationStatusError;

                // Tryb pracy z danymi
                this.Mode = DataMode.ModeNone;

                //--------------------------
                return false;
            }
        }


        //--------------------------------------
        public bool Load(ref System.IO.BinaryReader Data, DataMode DataModeSet)
        //--------------------------------------
        {
            if (this.NoHeader != true)
            {
                // Wczytuje nag³ówek
                if (!LoadHeader(ref Data, DataModeSet))
                    return false;
            }

           // Tryb pracy z danymi
           Mode = DataModeSet;

           // Domyœlny status operacji
           LastOperationStatus = OperationStatus.OperationStatusOK;

            // --------------------------
            try
            // --------------------------
            {
                // LoadHeader has already reset Mode to ModeNone and the lines above set it again,
                // so the overrides see the requested mode. The reader override runs first,
                // matching the order in which Save wrote.
                bool status = OnLoad(ref Data);
                // Layouts 0 and 1 carry no formatter block; with NoHeader the block is always
                // expected.
                if (this.NoHeader == true || this.InternalVersionLoaded > 1)
                {
                    long count = Data.ReadInt64();
                    if (count > 0)
                    {
                        // If the stream holds fewer than count bytes, ReadBytes returns a shorter
                        // array and the MemoryStream constructor throws, so the load ends in the
                        // catch with Error.
                        byte[] buffer = Data.ReadBytes((int)count);
                        System.Runtime.Serialization.IFormatter formatter = new BinaryFormatter();
                        System.IO.Stream stream = new MemoryStream(buffer, 0, (int)count);
                        status &= OnLoad(ref stream, ref formatter);
                    }
                }
                // Tryb pracy z danymi
                Mode = DataMode.ModeNone;

                //--------------------------
                return status;
                // --------------------------
            }
            // --------------------------
            catch (System.Exception e)
            // --------------------------
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.Exception, "Load exception. \nAssembly name: " + GetType().Assembly.GetName().Name, e);
                this.LastOperationStatus = OperationStatus.OperationStatusError;

                // Tryb pracy z danymi
                this.Mode = DataMode.ModeNone;

                //--------------------------
                return false;
                //--------------------------

            }
            // --------------------------
        }

        //////////////
        // COMMANDS START
        //////////////


        //--------------------------------------
        protected virtual void OnSetDefaults( Autodesk.REX.Framework.REXUnitsSystemType UnitsSystem ) {}
        //--------------------------------------
        protected virtual bool OnSave( ref System.IO.BinaryWriter Data )
        //--------------------------------------
        {
            // The base overrides do nothing and report success, so a subclass overrides only the
            // pairs it uses; each reader override must consume exactly what its writer counterpart
            // wrote.
            return true;
        }
        //--------------------------------------
        protected virtual bool OnLoad( ref System.IO.BinaryReader Data )
        //--------------------------------------
        {
            return true;
        }

        //--------------------------------------
        protected virtual bool OnSave( ref System.IO.Stream DataStream , ref System.Runtime.Serialization.IFormatter  DataFormater )
        //--------------------------------------
        {
            // Whatever is written to DataStream becomes the length-prefixed block; writing nothing
            // stores a count of 0.
            return true;
        }
        //--------------------------------------
        protected virtual bool OnLoad( ref System.IO.Stream DataStream , ref System.Runtime.Serialization.IFormatter  DataFormater )
        //--------------------------------------
        {
            return true;
        }

        //////////////
        // COMMANDS END
        //////////////

        // --------------------------
        public OperationStatus Status
        // --------------------------
        {
            get { return this.LastOperationStatus; }
            set { this.LastOperationStatus = value; }
        }
        //--------------------------------------
        public int CompareData( REXExtensionData Data )
        //--------------------------------------
        {
            // Compares stored save times only.
            return CompareData(Data, true);
        }
        //--------------------------------------
        public int CompareData( REXExtensionData Data, bool CompareOnlyDateTime )
        //--------------------------------------
        {
            // Returns 1 when the other data is newer, -1 when this is newer and 0 when they are
            // equal; versions decide first when included. For example, this saved at 10:00 and the
            // other at 11:00 gives 1.
            if (CompareOnlyDateTime == false)
            {
                if ( this.VersionData < Data.VersionData )
                    return 1;
                else if ( this.VersionData > Data.VersionData )
                    return -1;
            }
            if ( this.DateTimeData < Data.DateTimeData )
                return 1;
            else if ( this.DateTimeData > Data.DateTimeData )
                return -1;

            return 0;
        }
        // --------------------------
        public DataMode Mode
        // --------------------------
        {
            get { return this.ModeVal; }
            set { this.ModeVal = value; }
        }
        // --------------------------
        public long Version
        // --------------------------
        {
            // Version is the code's payload version; VersionData is the one read from the last
            // header, or 0 if none was read.
            get { return this.VersionCurrent; }
        }
        // --------------------------
        public long VersionData
        // --------------------------
        {
            get { return this.VersionLoaded; }
        }


        // --------------------------
        public System.DateTime DateTimeData
        // --------------------------
        {
            get { return this.DateTimeLoaded; }
        }

        // --------------------------
        public System.DateTime DateTimeDataCreation
        // --------------------------
        {
            get { return this.DateTimeCreation; }
        }


        // --------------------------
        public Autodesk.REX.Framework.IREXRegionalSettings LoadedRegionalSettings
        // --------------------------
        {
            get
            {
                // Built lazily from the stored XML and then cached; it stays null when the loaded
                // header had no regional settings.
                if ( RegionalSettingsLoaded == null )
                {
                    if ( string.IsNullOrEmpty( RegionalSettingsLoadedXML) == false )
                    {
                        RegionalSettingsLoaded = ( ( IREXRegionalSettings )ThisExtension.System.RegionalSettings.RegionalSettingsBase ).NewInstance;
                        RegionalSettingsLoaded.Load( ref RegionalSettingsLoadedXML );
                    }
                }

                return RegionalSettingsLoaded;
            }
        }

        // --------------------------
        public Autodesk.REX.Framework.REXInterfaceType ProductType
        // --------------------------
        {
            get { return this.LoadedProductType; }
        }

        // --------------------------
        public string RunContext
        // --------------------------
        {
            get { return this.LoadedRunContext; }
        }

        // --------------------------
        public REXExtensionContext.REXStandardRunContext StandardRunContext
        // --------------------------
        {
            get { return this.LoadedStandardRunContext; }
        }

        /// <summary>
        /// Jeœli true to nei odczytuje nag³ówka 
        /// </summary>
        /// <value>The no header.</value>
        public bool NoHeader { get; set; }

        /// <summary>
        /// Jeœli true to potrzebne jest aktualizowanie 
        /// </summary>
        /// <value>The enable dynamic update.</value>
        public bool EnableDynamicUpdate { get; set; }
    }
    ///////////////////////////////////////////////////////////////////////////////////////
}
