using Autodesk.ASD.Reinforcement;
using Autodesk.REX.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace REX.Common
{
    /// <summary>
    /// Implements tools for serialization
    /// </summary>
    public class REXSerializationHelper
    {
        /// <summary>
        /// This method is called when data is saved. Must be overridden in client code.
        /// </summary>
        /// <param name="Data">Binary writer object</param>
        public virtual bool OnSave(ref BinaryWriter Data, REXSystem.DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }

        /// <summary>
        /// This method is called when data is loaded. Must be overridden in client code
        /// </summary>
        /// <param name="Data">Binary reader object</param>
        public virtual bool OnLoad(ref BinaryReader Data, REXSystem.DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }

        /// <summary>
        /// Saves data to a string extended  (tokenized) format
        /// </summary>
        /// <param name="ToString">The string in which the data should be saved (extended) </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool SaveToStringEx(ref string[] ToString, REXSystem.DataOperationType Operation)
        {
            return this.SaveToStringEx(ref ToString, Operation, REXExtensionData.DataMode.ModeObject);
        }

        /// <summary>
        /// Saves data to a string extended (tokenized) format
        /// </summary>
        /// <param name="ToString">The string in which the data should be saved (extended) </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool SaveToStringEx(ref string[] ToString, REXSystem.DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            BinaryWriter Data = REXSerialization.CreateBinaryWriter();
            bool result = this.OnSave(ref Data, Operation, DataModeSet);
            REXSerialization.SaveToString(ref ToString, Data);
            Data.Close();
            return result;
        }

        /// <summary>
        /// Loads the data from extended (tokenized) string format
        /// </summary>
        /// <param name="FromString">The string in which the data is saved (extended) </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool LoadFromStringEx(ref string[] FromString, REXSystem.DataOperationType Operation)
        {
            return this.LoadFromStringEx(ref FromString, Operation, REXExtensionData.DataMode.ModeObject);
        }

        /// <summary>
        /// Loads the data from extended (tokenized) string format
        /// </summary>
        /// <param name="FromString">The string in which the data is saved (extended) </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool LoadFromStringEx(ref string[] FromString, REXSystem.DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            BinaryReader Data = REXSerialization.CreateBinaryReader(ref FromString);
            if (Data == null)
                return false;
            bool result = this.OnLoad(ref Data, Operation, DataModeSet);
            Data.Close();


            return result;
        }

        /// <summary>
        /// Saves data to a string format divided on 2147483646 chars long segments.
        /// </summary>
        /// <param name="ToString">The string in which the data should be saved</param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool SaveToString(ref string[] ToString, REXSystem.DataOperationType Operation)
        {
            return this.SaveToString(ref ToString, Operation, REXExtensionData.DataMode.ModeObject);
        }

        /// <summary>
        /// Saves data to a string format divided on 2147483646 chars long segments.
        /// </summary>
        /// <param name="ToString">The string in which the data should be saved</param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool SaveToString(ref string[] ToString, REXSystem.DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            MemoryStream Stream = new MemoryStream();
            BinaryWriter Data = new BinaryWriter(Stream);
            bool result = this.OnSave(ref Data, Operation, DataModeSet);

            List<string> DataStrings = new List<string>();
            if (result)
            {
                // Converts binary data from input stream to output stream in Base64 format
                char[] output = new Base64Encoder(Stream.ToArray()).GetEncoded();
                if (output.Length > 2147483646)
                {
                    // Must divide string on parts
                    const int nMax = 2147483646;
                    int i;
                    for (i = 0; i + nMax < output.Length; i += nMax)
                    {
                        DataStrings.Add(new string(output, i, nMax));
                    }
                    if (i < output.Length)
                    {
                        DataStrings.Add(new string(output, i, output.Length - i));
                    }
                }
                else
                {
                    DataStrings.Add(new string(output));
                }
            }

            ToString = DataStrings.ToArray();
            Data.Close();
            return result;
        }

        /// <summary>
        /// Loads the data from a string format which is divided on 2147483646 chars long segments.
        /// </summary>
        /// <param name="FromString">The string in which the data is saved</param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool LoadFromString(ref string[] FromString, REXSystem.DataOperationType Operation)
        {
            return this.LoadFromString(ref FromString, Operation, REXExtensionData.DataMode.ModeObject);
        }

        /// <summary>
        /// Loads the data from a string format which is divided on 2147483646 chars long segments.
        /// </summary>
        /// <param name="FromString">The string in which the data is saved</param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool LoadFromString(ref string[] FromString, REXSystem.DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            int dataStringLen = 0;
            for (int i = 0; i < FromString.Length; i++)
            {
                dataStringLen += FromString[i].Length;
            }
            List<char> dataString = new List<char>();
            for (int i = 0; i < FromString.Length; i++)
            {
                List<char> tmpString = new List<char>(FromString[i]);
                dataString.AddRange(tmpString);
            }

            BinaryReader Data = new BinaryReader(new MemoryStream(new Base64Decoder(dataString.ToArray()).GetDecoded()));
            bool result = this.OnLoad(ref Data, Operation, DataModeSet);
            Data.Close();


            return result;
        }
    }
}

namespace REX.Common
{
    /// <summary>
    /// Data and results file management features are used in Save, SaveAs and Load commands and
    /// analogue procedures (in the Extension documents messages system settings, etc).
    /// Client code should not use properties values of this class.
    /// </summary>
    public class REXSystem : REXExtensionObject
    {
        /// <summary>
        /// Defines operation data type
        /// </summary>
        /// <remarks>
        /// If we want to perform operation on data and results simultaneusly, then we must use value REXSystem.DataOperationType.All
        /// </remarks>
        public enum DataOperationType
        {
            Data = 0,

            Results = 1,

            All = 2
        }


        /// <summary>
        /// Defines the extension offset used in the data identification number: offset * 256 + extension mask.
        /// </summary>
        private const long IDOffset = 0;

        /// <summary>
        /// Defines the data mask: 1
        /// </summary>
        private long IDMask { get; } = 1;

        /// Defines the data string separator: "<@#SEP#@>"
        private const string StringDataSeparator = "<@#SEP#@>";

        /// <summary>
        /// Free REX library version, less capabilities, shared development
        /// </summary>
        public const int FreeVersion = 1;

        /// <summary>
        /// Calculates data identification number for extension
        /// </summary>
        /// <param name="offset">Extension offset</param>
        /// <param name="id">Extension mask</param>
        private long Ext4RevitId(long offset, long id) =>
            (offset * 256L) + id;

        /// <summary>
        /// Gets extension identification string <b>Internal Framework method</b>
        /// </summary>
        private string ID => this.Ext4RevitId(IDOffset, this.IDMask).ToString();

        /// <summary>
        /// Reference to REXUnits class.
        /// </summary>
        private REXUnits UnitsRef;

        private REXRegionalSettings RegionalSettingsRef;

        /// <summary>
        /// Reference to REXPreferences class.
        /// </summary>
        private REXPreferences PreferencesRef;

        /// <summary>
        /// Reference to REXManager class.
        /// </summary>
        private REXManager ManagerRef;

        /// <summary>
        /// Get the interface, REX API Framework object to retreive the extension level, language and REX root path.
        /// </summary>
        /// <remarks>
        /// This property must not be used by client code. Responsibility for its content resides in REX Team.
        /// Use it on your own responsibility.
        /// </remarks>
        private IREXSystem SystemObject;

        private string FullPathData;

        private Stack<MemoryStream> DataStack;

        /// <summary>
        /// Constructor. <b>Internal Framework method</b>
        /// </summary>
        /// <param name="Ext">Client (super) class</param>
        public REXSystem(REXExtension Ext) : base(Ext)
        {
            this.UnitsRef = new REXUnits(Ext);
            this.RegionalSettingsRef = new REXRegionalSettings(Ext);
            this.PreferencesRef = new REXPreferences(Ext);
            this.ManagerRef = new REXManager(Ext);

            this.UnitsRef.UnitsBase = Ext.ThisApplication.Context2.Engine.Units;
            this.PreferencesRef.PreferencesBase = Ext.ThisApplication.Context2.Engine.Preferences;
            this.ManagerRef.ManagerBase = Ext.ThisApplication.Context2.Engine.Manager;
            this.RegionalSettingsRef.RegionalSettingsBase = (IREXRegionalSettings2)this.PreferencesRef.PreferencesBase2.RegionalSettings;
            this.SystemObject = Ext.ThisApplication.Context2.Engine.System;

            this.FullPathData = "";
        }

        /// <summary>
        /// Gets the kind of extension for current execution.
        /// </summary>
        public REXLevel Level
        {
            get
            {
                if (this.SystemObject != null)
                {
                    if (this.ThisExtension.ExtensionContext.Control.LevelType == REXExtensionContext.REXLevelType.Extension)
                    {
                        return this.SystemObject.Modules.Level(this.ID + '\t' + this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.Level));
                    }

                    if (this.ThisExtension.ExtensionContext.Control.LevelType == REXExtensionContext.REXLevelType.RSA)
                    {
                        return this.LevelRSA;
                    }
                }

                return REXLevel.LevelNone;
            }
        }

        /// <summary>
        /// Gets the kind of RSA extension for purpose of Level property.
        /// </summary>
        public REXLevel LevelRSA
        {
            get
            {
                if (this.SystemObject != null)
                {
                    return this.SystemObject.Modules.Level("@" + '\t' + this.ID + '\t');
                }

                return REXLevel.LevelNone;
            }
        }

        /// <summary>
        /// Removes temporary data files from REX data folder:
        /// </summary>
        /// <remarks>
        /// In data folder, all files with extension *.*.rxd
        /// are checked and deleted, since in this case extension name is meaningless.
        /// </remarks>
        public void RemoveTempFiles()
        {
            // Check if exists another temporary file
            REXEnvironment Environment = new REXEnvironment(REXConst.ENG_DedicatedVersionName);

            string[] FilesWithTmp = Directory.GetFiles(Environment.GetUserLocation(), "*.*.rxd");
            if (FilesWithTmp != null)
            {
                foreach (string FullPath in FilesWithTmp)
                {
                    if (File.Exists(FullPath))
                    {
                        File.Delete(FullPath);
                    }
                }
            }
        }

        public string SaveToTempFile()
        {
            string result = this.FullPathData;
            string dataPath = result;

            REXEnvironment Environment = new REXEnvironment(REXConst.ENG_DedicatedVersionName);

            if (result != "" && this.SaveToFile(result))
            {
                return result;
            }
            else
            {
                int i = 0;
                result = Environment.GetUserLocation() + @"\" + this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.FileName) + "." + i + ".rxd";
                while (File.Exists(result))
                {
                    result = Environment.GetUserLocation() + @"\" + this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.FileName) + "." + i + ".rxd";
                    i += 1;
                }
                if (this.SaveToFile(result, REXSystem.DataOperationType.All) == false)
                {
                    result = ("");
                }
            }

            this.FullPathData = dataPath;

            return result;
        }

        /// <summary>
        /// Saves extension data and results to the provided file path or to the default file path selected by the user.
        /// </summary>
        /// <param name="Select">
        /// True - lets the user to browse the file system to select a valid target folder and file name.
        /// False - defines the current folder as an output path with default file name.
        /// </param>
        public bool SaveToFile(bool Select) => this.SaveToFile(Select, false);

        public bool SaveToFile(bool Select, bool SelectIfNoFile)
        {
            string FullPath = "";

            if (SelectIfNoFile)
            {
                if (this.FullPathData == "")
                {
                    Select = true;
                }
                else
                {
                    FullPath = this.FullPathData;
                    Select = false;
                }
            }

            REXEnvironment Environment = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            if (Select)
            {
                SaveFileDialog REXSaveFileDialog = new SaveFileDialog();


                REXSaveFileDialog.Filter = this.SystemObject.Resources.Text("REXFileFilter");
                REXSaveFileDialog.InitialDirectory = Environment.GetDocumentsLocation();
                REXSaveFileDialog.FileName = this.ThisExtension.OnGetText("REX_ModuleDescription");

                int i = 1;
                while (File.Exists(Path.Combine(REXSaveFileDialog.InitialDirectory, REXSaveFileDialog.FileName + ".rxd")))
                {
                    REXSaveFileDialog.FileName = this.ThisExtension.OnGetText("REX_ModuleDescription") + " " + i.ToString();
                    i += 1;
                }


                if (REXSaveFileDialog.ShowDialog(this.ThisExtension.GetControl()) == DialogResult.OK)
                {
                    FullPath = REXSaveFileDialog.FileName;

                    string RecentDataPath = Path.GetDirectoryName(FullPath);
                    if (RecentDataPath.EndsWith(@"\"))
                    {
                        RecentDataPath = RecentDataPath.Remove(RecentDataPath.Length - 1);
                    }
                    Environment.SetDocumentsLocation(RecentDataPath);
                }
                else
                {
                    return false;
                }
            }
            else if (FullPath == "")
            {
                FullPath = Environment.GetUserLocation() + @"\" + this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.FileName) + ".rxd";
            }

            bool result = this.SaveToFile(FullPath);

            if (this.ThisContext.Control.ControlMode != REXControlMode.RCM_Hosted && result && Select && FullPath != "" && FullPath != null)
            {
                string CaptionUser = this.ThisExtension.GetForm().Text;
                int iCaptionUser = CaptionUser.IndexOf(" - [");
                if (iCaptionUser > 0)
                {
                    CaptionUser = CaptionUser.Substring(0, iCaptionUser);
                }
                CaptionUser = CaptionUser + " - [" + Path.GetFileName(FullPath) + "]";
                this.ThisExtension.GetForm().Text = CaptionUser;
            }

            return result;
        }


        /// <summary>
        /// Opens extension data and results from the provided file path or from the default file path selected by the user.
        /// </summary>
        /// <param name="Select">
        /// True - lets the user to browse the file system to select a valid target folder and file name.
        /// False - defines the current folder as an output path with default file name.
        /// </param>
        public bool LoadFromFile(bool Select)
        {
            REXEnvironment Environment = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            string FullPath;
            if (Select)
            {
                OpenFileDialog REXOpenFileDialog = new OpenFileDialog();
                REXOpenFileDialog.Filter = this.SystemObject.Resources.Text("REXFileFilter");
                REXOpenFileDialog.InitialDirectory = Environment.GetDocumentsLocation();

                if (REXOpenFileDialog.ShowDialog(this.ThisExtension.GetControl()) == DialogResult.OK)
                {
                    FullPath = REXOpenFileDialog.FileName;

                    string RecentDataPath = Path.GetDirectoryName(FullPath);
                    if (RecentDataPath.EndsWith(@"\"))
                    {
                        RecentDataPath = RecentDataPath.Remove(RecentDataPath.Length - 1);
                    }

                    Environment.SetDocumentsLocation(RecentDataPath);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                FullPath = Environment.GetUserLocation() + @"\" + this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.FileName) + ".rxd";
            }

            return this.LoadFromFile(FullPath);
        }

        /// <summary>
        /// Saves data and results to the file with provided full path
        /// </summary>
        /// <param name="FullPath">Destination file full path</param>
        public bool SaveToFile(string FullPath) => this.SaveToFile(FullPath, REXSystem.DataOperationType.All);

        /// <summary>
        /// Saves data to the file with provided full path
        /// </summary>
        /// <param name="FullPath">Destination file full path</param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool SaveToFile(string FullPath, DataOperationType Operation)
        {
            if (FullPath == "")
            {
                return false;
            }

            if (this.ThisExtension.OnDataSave() == false)
            {
                return false;
            }

            BinaryWriter outFile = null;

            try
            {
                outFile = new BinaryWriter(File.Open(FullPath, FileMode.Create));
            }
            catch (Exception ex)
            {
                this.ThisExtension.ShowMessageBox(ex.Message);
                return false;
            }

            bool result = true;

            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().Save(ref outFile, REXExtensionData.DataMode.ModeFile);
            }

            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().Save(ref outFile, REXExtensionData.DataMode.ModeFile);
                }
            }

            outFile.Close();
            if (result)
            {
                this.FullPathData = FullPath;
            }

            this.ThisExtension.OnDataSaved(result);

            return result;
        }

        /// <summary>
        /// Loads data from the file with provided full path
        /// </summary>
        /// <param name="FullPath">Source file full path</param>
        public bool LoadFromFile(string FullPath) => this.LoadFromFile(FullPath, REXSystem.DataOperationType.All);

        public bool LoadFromFile(string FullPath, DataOperationType Operation)
        {
            if (FullPath == "")
            {
                return false;
            }


            if (!File.Exists(FullPath))
            {
                return false;
            }

            if (this.ThisExtension.OnDataLoad() == false)
            {
                return false;
            }

            BinaryReader inFile = new BinaryReader(File.Open(FullPath, FileMode.Open, FileAccess.Read));
            bool result = true;

            try
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
                {
                    result = this.ThisExtension.GetData().Load(ref inFile, REXExtensionData.DataMode.ModeFile);
                }

                if (result)
                {
                    if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                    {
                        result = this.ThisExtension.GetResults().Load(ref inFile, REXExtensionData.DataMode.ModeFile);
                    }
                }
            }
            finally
            {
                inFile.Close();
            }

            this.ThisExtension.OnDataLoaded(result);

            return result;
        }

        /// <summary>
        /// Merges two string arrays (AddString to the end of ToString).
        /// Extends ToString if necessary.
        /// </summary>
        /// <param name="AddString">The string to be appended to ToString.</param>
        /// <param name="ToString">The string to which AddString should be appended.</param>
        public bool MergeStrings(ref string[] AddString, ref string[] ToString)
        {
            if (AddString.Length == 0)
            {
                return false;
            }

            const int stringMaxLength = 2147483646;

            List<string> toStrings = new List<string>();
            int nSpace;

            if (ToString != null)
            {
                foreach (string strToString in ToString)
                {
                    if (strToString == "")
                    {
                        break;
                    }

                    toStrings.Add(strToString);
                }
            }

            if (toStrings.Count == 0)
            {
                toStrings.Add("");
            }

            nSpace = 0;
            for (int iAdd = 0; iAdd < AddString.Length; iAdd++)
            {
                if (toStrings[toStrings.Count - 1].Length < stringMaxLength - (iAdd == 0 ? StringDataSeparator.Length : 0))
                {
                    nSpace = stringMaxLength - toStrings[toStrings.Count - 1].Length - (iAdd == 0 ? StringDataSeparator.Length : 0);
                    if (AddString[iAdd].Length < nSpace)
                    {
                        toStrings[toStrings.Count - 1] = toStrings[toStrings.Count - 1] + (iAdd == 0 ? StringDataSeparator : "") + AddString[iAdd];
                    }
                    else
                    {
                        toStrings[toStrings.Count - 1] = toStrings[toStrings.Count - 1] + (iAdd == 0 ? StringDataSeparator : "") + AddString[iAdd].Substring(0, nSpace);
                        iAdd = iAdd - 1;
                    }
                }
                else
                {
                    if (iAdd == 0)
                    {
                        nSpace = stringMaxLength - StringDataSeparator.Length;
                        toStrings.Add(StringDataSeparator + AddString[iAdd].Substring(0, AddString[iAdd].Length - StringDataSeparator.Length));
                    }
                    else
                    {
                        toStrings.Add(AddString[iAdd].Substring(nSpace, AddString[iAdd].Length - nSpace));
                    }
                }
            }

            ToString = toStrings.ToArray();

            return true;
        }

        /// <summary>
        ///  Saves data to extended (tokenized) string format
        /// </summary>
        /// <param name="ToString">Destination string: ToString formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool SaveToStringEx(ref string[] ToString, DataOperationType Operation) => this.SaveToStringEx(ref ToString, Operation, REXExtensionData.DataMode.ModeObject);

        /// <summary>
        ///  Saves data to extended (tokenized) string format
        /// </summary>
        /// <param name="ToString">Destination string: ToString formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        /// <remarks>
        /// This method is used for serialization methods testing.
        /// </remarks>
        public bool SaveToStringEx(ref string[] ToString, DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            BinaryWriter Data = REXSerialization.CreateBinaryWriter();
            bool result = true;
            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().Save(ref Data, DataModeSet);
            }

            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().Save(ref Data, DataModeSet);
                }
            }


            REXSerialization.SaveToString(ref ToString, Data);
            Data.Close();
            return result;
        }

        /// <summary>
        /// Loads data from extended (tokenized) string format
        /// </summary>
        /// <param name="FromString">Source string: ToString formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool LoadFromStringEx(ref string[] FromString, DataOperationType Operation) => this.LoadFromStringEx(ref FromString, Operation, REXExtensionData.DataMode.ModeObject);

        /// <summary>
        /// Loads data from extended (tokenized) string format
        /// </summary>
        /// <param name="FromString">Source string: ToString formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        /// <remarks>
        /// This method is used for serialization methods testing.
        /// </remarks>
        public bool LoadFromStringEx(ref string[] FromString, DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            BinaryReader Data = REXSerialization.CreateBinaryReader(ref FromString);

            if (Data == null)
                return false;

            bool result = true;

            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().Load(ref Data, DataModeSet);
            }
            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().Load(ref Data, DataModeSet);
                }
            }

            Data.Close();

            return result;
        }


        /// <summary>
        /// Loads container header providing basic validation of data and results object
        /// </summary>
        /// <param name="FromString">Source string: ToString formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool CheckExtensionModuleDataEx(ref string[] FromString, DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            BinaryReader Data = REXSerialization.CreateBinaryReader(ref FromString);

            if (Data == null)
                return false;

            bool result = true;

            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().LoadHeader(ref Data, DataModeSet, true);

            }
            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().LoadHeader(ref Data, DataModeSet, true);
                }
            }
            Data.Close();

            return result;
        }

        /// <summary>
        /// Saves data to a string format divided on 2147483646 chars long segments;
        /// Provides compatibility with ReX7.0 and higher.
        /// </summary>
        /// <param name="ToString">Destination string formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool SaveToString(ref string[] ToString, DataOperationType Operation) => this.SaveToString(ref ToString, Operation, REXExtensionData.DataMode.ModeObject);

        /// <summary>
        /// Saves data to a string format divided on 2147483646 chars long segments;
        /// Provides compatibility with ReX7.0 and higher.
        /// </summary>
        /// <param name="ToString">Destination string formatted as follows:
        /// Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool SaveToString(ref string[] ToString, DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            MemoryStream Stream = new MemoryStream();
            BinaryWriter Data = new BinaryWriter(Stream);
            bool result = true;
            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().Save(ref Data, DataModeSet);
            }

            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().Save(ref Data, DataModeSet);
                }
            }


            List<string> DataStrings = new List<string>();
            if (result)
            {
                // Converts binary data from input stream to output stream in Base64 format
                char[] output = new Base64Encoder(Stream.ToArray()).GetEncoded();
                if (output.Length > 2147483646)
                {
                    //' must divide string on parts
                    const int nMax = 2147483646;
                    int i;
                    for (i = 0; i + nMax < output.Length; i += nMax)
                    {
                        DataStrings.Add(new string(output, i, nMax));
                    }
                    if (i < output.Length)
                    {
                        DataStrings.Add(new string(output, i, output.Length - i));
                    }
                }
                else
                {
                    DataStrings.Add(new string(output));
                }
            }

            ToString = DataStrings.ToArray();
            Data.Close();
            return result;
        }

        /// <summary>
        /// Loads data from a string format which is divided on 2147483646 chars long segments;
        /// Provides compatibility with ReX7.0 and higher.
        /// </summary>
        /// <param name="FromString">Destination string formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool LoadFromString(ref string[] FromString, DataOperationType Operation) => this.LoadFromString(ref FromString, Operation, REXExtensionData.DataMode.ModeObject);

        /// <summary>
        /// Loads data from a string format which is divided on 2147483646 chars long segments;
        /// Provides compatibility with ReX7.0 and higher.
        /// </summary>
        /// <param name="FromString">Destination string formatted as follows:
        ///  Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool LoadFromString(ref string[] FromString, DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            int dataStringLen = 0;
            for (int i = 0; i < FromString.Length; i++)
            {
                dataStringLen += FromString[i].Length;
            }
            List<char> dataString = new List<char>();
            for (int i = 0; i < FromString.Length; i++)
            {
                List<char> tmpString = new List<char>(FromString[i]);
                dataString.AddRange(tmpString);
            }

            BinaryReader Data = new BinaryReader(new MemoryStream(new Base64Decoder(dataString.ToArray()).GetDecoded()));

            bool result = true;
            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().Load(ref Data, DataModeSet);
            }

            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().Load(ref Data, DataModeSet);
                }
            }

            Data.Close();

            return result;
        }



        ///<summary>
        ///Provides the container header validity check (i.e. return value) in model space and current sheet.
        /// Provides compatibility with ReX7.0 and higher.
        ///</summary>
        ///<param name="FromString">Source string: ToString formatted as follows:
        /// Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        public bool CheckExtensionModuleData(ref string[] FromString, DataOperationType Operation)
        {
            return this.CheckExtensionModuleData(ref FromString, Operation, REXExtensionData.DataMode.ModeObject);
        }

        ///<summary>
        ///Provides the container header validity check in required environment (passed DataModeSet value), i.e. return value).
        /// Provides compatibility with ReX7.0 and higher.
        ///</summary>
        ///<param name="FromString">Source string: ToString formatted as follows:
        /// Data object sting <@#SEP#@> Results object sting
        /// </param>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool CheckExtensionModuleData(ref string[] FromString, DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            int dataStringLen = 0;
            for (int i = 0; i < FromString.Length; i++)
            {
                dataStringLen += FromString[i].Length;
            }
            List<char> dataString = new List<char>();
            for (int i = 0; i < FromString.Length; i++)
            {
                List<char> tmpString = new List<char>(FromString[i]);
                dataString.AddRange(tmpString);
            }

            BinaryReader Data = new BinaryReader(new MemoryStream(new Base64Decoder(dataString.ToArray()).GetDecoded()));

            bool result = true;
            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().LoadHeader(ref Data, DataModeSet, true);
            }

            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().LoadHeader(ref Data, DataModeSet, true);
                }
            }

            Data.Close();

            return result;
        }


        /// <summary>
        /// Push extension data to data stack
        /// </summary>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool DataStackPush(DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            MemoryStream DataMemoryStream = new MemoryStream();
            BinaryWriter DataBinaryWriter = new BinaryWriter(DataMemoryStream);
            bool result = true;

            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().Save(ref DataBinaryWriter, DataModeSet);
            }

            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().Save(ref DataBinaryWriter, DataModeSet);
                }
            }

            DataBinaryWriter.Close();

            if (this.DataStack == null)
            {
                this.DataStack = new Stack<MemoryStream>();
            }

            this.DataStack.Push(DataMemoryStream);

            return result;
        }



        /// <summary>
        /// Pull extension data from data stack
        /// </summary>
        /// <param name="Operation">Defines if data or results object should be processed</param>
        /// <param name="DataModeSet">Overridden data mode initialization</param>
        public bool DataStackPop(DataOperationType Operation, REXExtensionData.DataMode DataModeSet)
        {
            if (this.DataStack == null)
            {
                return false;
            }

            if (this.DataStack.Count == 0)
            {
                return false;
            }

            BinaryReader DataBinaryReader = new BinaryReader(new MemoryStream(this.DataStack.Pop().GetBuffer()));
            DataBinaryReader.BaseStream.Seek(0, SeekOrigin.Begin);

            if (DataBinaryReader == null)
            {
                return false;
            }

            bool result = true;
            if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Data)
            {
                result = this.ThisExtension.GetData().Load(ref DataBinaryReader, DataModeSet);
            }
            if (result)
            {
                if (Operation == DataOperationType.All || Operation == REXSystem.DataOperationType.Results)
                {
                    result = this.ThisExtension.GetResults().Load(ref DataBinaryReader, DataModeSet);
                }
            }
            DataBinaryReader.Close();

            return result;
        }

        /// <summary>
        ///  Clears data stack
        /// </summary>
        public void DataStackClear()
        {
            if (this.DataStack == null)
            {
                return;
            }

            this.DataStack.Clear();
        }


        /// <summary>
        /// REX system message types
        /// </summary>
        public enum SystemMesageType
        {
            NewerExtensionData = 0,
            Validity = 1
        }



        /// <summary>
        /// Gets a localized system message for provided type.
        /// </summary>
        /// <param name="Message">System message type.</param>
        public string SystemMessage(SystemMesageType Message)
        {
            // . 0 - Newer extension version
            if (Message == SystemMesageType.NewerExtensionData)
            {
                return this.SystemObject.Resources.Text("REXMessageNewerExtensionData");
            }
            else if (Message == SystemMesageType.Validity)
            {
                return this.SystemObject.Resources.Text("REXMessageValidity");
            }
            return "";
        }

        /// <summary>
        /// Opens REX extension level specific help if provided in REX online.
        ///</summary>
        public void Help() => this.Help(-1);

        /// <summary>
        /// Opens REX extension level specific help at a provided context (for future use) if provided in REX online.
        ///</summary>
        public void Help(long Context)
        {
            if (this.SystemObject == null)
            {
                return;
            }

            this.SystemObject.Modules.Help(this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.Help), Context);
        }


        /// <summary>
        /// Opens REX extension level specific about window.
        ///</summary>
        public void About()
        {
            if (this.SystemObject == null)
            {
                return;
            }

            string AboutDescription = this.ThisExtension.OnGetText("REX_ModuleDescription");

            if (AboutDescription == "" || AboutDescription == null)
            {
                AboutDescription = this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.About);
            }

            string AboutLevel = this.ThisExtension.System.Level.ToString();
            if (this.IDMask == FreeVersion)
            {
                AboutLevel = "LevelFree";
            }

            string AboutString = this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.About);
            AboutString = AboutString + '\t' + AboutLevel + '\t' + AboutDescription;

            AboutString = AboutString + '\t' + REXVersionSupport.GetAssemblyVersion(this.ThisExtension.GetType());

            // window handle of parent form:
            IWin32Window Parent = this.ThisExtension.GetWindowForParent();
            if (Parent != null)
            {
                AboutString = AboutString + '\t' + Parent.Handle.ToString();
            }

            if (this.ThisExtension.ExtensionContext.Control.StandardOwner != REXExtensionContext.REXStandardOwner.None)
            {
                if (this.ThisExtension.ExtensionContext.Control.StandardOwner == REXExtensionContext.REXStandardOwner.RSA)
                {
                    AboutString += '\t';
                }
                else if (this.ThisExtension.ExtensionContext.Control.StandardOwner == REXExtensionContext.REXStandardOwner.Other)
                {
                    if (!string.IsNullOrEmpty(this.ThisExtension.ExtensionContext.Control.Owner))
                    {
                        AboutString = AboutString + '\t' + this.ThisExtension.ExtensionContext.Control.Owner;
                    }
                }
            }

            this.SystemObject.Modules.About(AboutString);
        }

        /// <summary>
        /// Gets REX user folder location.
        /// </summary>
        /// <returns>Location of REX user folder</returns>
        public string UserFolder() => new REXEnvironment(REXConst.ENG_DedicatedVersionName).GetUserLocation();


        /// <summary>
        /// Gets the window caption for current execution level.
        /// </summary>
        /// <returns>String - window caption for current execution level.</returns>
        public string GetCaption(string Caption)
        {
            string captionTemp = this.ThisExtension.OnGetText("REX_ModuleDescription");
            if (captionTemp == "" || captionTemp == null)
            {
                captionTemp = this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.Name);
            }

            string captionUser = "";
            if (this.IDMask != 1 && (int)this.Level != 300)
            {
                captionUser = this.SystemBase.Resources.Text("REXLevelLow");
            }

            string captionLevel = "";

            if (Caption != null && Caption != "")
            {
                captionLevel = captionTemp + " - " + Caption;
            }
            else
            {
                captionLevel = captionTemp;
            }

            if (captionUser != "")
            {
                captionLevel = captionLevel + " (" + captionUser + ")";
            }

            return captionLevel;
        }

        /// <summary>
        /// Sets caption to window (Form) according to extension level (and optional user defined caption).
        ///</summary>
        public void SetCaption() => this.SetCaption("");

        /// <summary>
        /// Sets caption to window (Form) according to extension level (and optional user defined caption).
        ///</summary>
        public void SetCaption(string Caption)
        {
            if (this.ThisExtension.GetForm() != null)
            {
                this.ThisExtension.GetForm().Text = this.GetCaption(Caption);
            }
        }

        /// <summary>
        /// Sets full caption to window (Form). Exception from rule, since no information is inserted on extension level.
        ///</summary>
        public void SetCaptionFull(string Caption)
        {
            if (this.ThisExtension.GetForm() != null)
            {
                this.ThisExtension.GetForm().Text = Caption;
            }
        }


        /// <summary>
        /// Gets REXUnits class
        /// </summary>
        /// <remarks>
        /// This property provides support for extended set od engine format properties.
        /// </remarks>
        public REXUnits Units => this.UnitsRef;

        /// <summary>
        /// Gets reference to REXPreferences class.
        /// </summary>
        public REXPreferences Preferences => this.PreferencesRef;

        public REXManager Manager => this.ManagerRef;

        public REXRegionalSettings RegionalSettings => this.RegionalSettingsRef;


        /// <summary>
        /// Gets the interface, REX API Framework object to retreive the extension level, language and REX root path.
        /// </summary>
        /// <remarks>
        /// This property must not be used by client code. Responsibility for its content resides in REX Team.
        /// Use it on your own responsibility.
        /// </remarks>
        public IREXSystem SystemBase => this.SystemObject;

        public IREXSystemErrors3 Errors => (IREXSystemErrors3)this.SystemObject.Errors;

        /// <summary>
        /// Gets IREXProgress object in order to retreive progress bar status command buffer. Command buffer in
        /// not thread safe, which currently is  used in RSA extension, Reinforced Validator and REX Reports
        /// where is used multithreading report generation. In this case progress resides on main thread.
        /// </summary>
        /// <remarks>
        /// Client side responsibility to check for the thread where Extension workspace resides.
        /// </remarks>
        public IREXProgress Progress => this.SystemObject.Tools.Progress;

        /// <summary>
        /// Gets IREXProgress object in order to retreive progress bar status command buffer. Command buffer in
        /// not thread safe, which currently is  used in RSA extension, Reinforced Validator and REX Reports
        /// where is used multithreading report generation. In this case progress resides on main thread.
        /// </summary>
        /// <remarks>
        /// Client side responsibility to check for the thread where Extension workspace resides.
        /// </remarks>
        public IREXProgress ProgressTask => this.SystemObject.Tools.ProgressTask;
    }
}



namespace REX.Common
{

	/// <summary>
	/// Regional settings data.
	/// </summary>
	public class REXRegionalSettings : REXExtensionObject
	{
		
        /// <summary>
        /// Reference to the regional settings interface.
        /// </summary>
        private IREXRegionalSettings2 RegionalSettingsRef;
		
        /// <summary>
        /// Standard constructor. <b>Internal Framework method</b>
        /// </summary>
        /// <param name="Ext">REXExtension (super) class (parent object)</param>
		public REXRegionalSettings(REXExtension Ext) : base(Ext)
		{}

		public REXCatalogues Catalogues
		{
			get
			{
				return RegionalSettingsBase.Catalogues;
			}
		}

		public REXRegional Regional
		{
			get
			{
				return RegionalSettingsBase.Selected;
			}
		}

		public IREXRegionalSettingsForm Form
		{
			get
			{
				return RegionalSettingsBase.Form;
			}
		}

		public IREXRegionalSettings2 RegionalSettingsBase
		{
			get
			{
				return this.RegionalSettingsRef;
			}
			set
			{
				RegionalSettingsRef = value;
			}
		}
	}
}
