/*
 * Reads extension settings from settings.xml files and keeps the results as a list of context
 * entries plus a few control flags. LoadContextSettings reads up to four folders in a fixed order:
 * the Configuration folder beside this assembly, then the engine, user and system module paths for
 * the context. Reading stops at the first folder that fails. Later files overwrite single flags,
 * but their context entries are appended. Parsing walks ROXML, then settings, then control, and
 * passes every other node to the virtual OnParse so derived classes can handle their own sections.
 * Architecture and operating-system checks can mark a context unsupported while it is built.
 */
namespace REX.Common
{
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using Autodesk.REX;
using Autodesk.REX.Framework;
using REXXMLHelper = REX.Common.XML.REXXML;

/// <summary>
/// One context element from settings.xml. Most fields hold raw attribute strings; Supported,
/// Parameters, ControlMode and ReadStatus are derived by ParseSettingsControl.
/// </summary>
public class REXExtensionSettingsContext
{
	public string Name;
	public string SubName;
	public string MinVersion;
	//
	public string Options				= "";
	public bool Supported				= false;
	public string Languages				= "";
	public string Architecture			= "";
	public string OperatingSystem			= "";
	//
	public string Style				= "REX.Default.dll";
	/// <summary>
	/// Style and StyleName keep these defaults unless the element has a non-empty style or xaml
	/// attribute.
	/// </summary>
	public string StyleName				= "REXStyles.xaml";
	//
	public enum OptionList : int
	{
		/// <summary>
		/// CheckOption searches only for the enum name, so these numeric values play no part in
		/// matching.
		/// </summary>
		None						= 0x01	,
		Subscription				= 0x02
	}

	/// <summary>
	/// Records which optional attributes were present, so callers can tell a default ControlMode or
	/// Parameters value from one read from the file.
	/// </summary>
	public class REXReadStatus
	{
		public bool ControlMode			= false;
		public bool Parameters			= false;
	}
	public REXReadStatus ReadStatus = new REXReadStatus();

	public REXControlMode ControlMode	= 0;
	public bool Parameters				= false;

	//
	public bool CheckOption(OptionList Option)
	{
		// The test is a case-insensitive substring search, not a token match: Options
		// "Subscription;x" matches Subscription. Null or empty Options match nothing.
		if (this.Options == null || this.Options == "") return(false);
		return(this.Options.ToLower().IndexOf(Option.ToString().ToLower()) >= 0);
	}

	public bool CheckLanguage(string Language)
	{
		// Same substring test as CheckOption: Languages "enu;deu" matches "DEU". A null Language
		// argument throws.
		if (this.Languages == null || this.Languages == "") return (false);
		return (this.Languages.ToLower().IndexOf(Language.ToString().ToLower()) >= 0);
	}
}
//
public class REXExtensionSettingsLanguages
{
	/// <summary>
	/// Valid becomes true once a languages element has been read; until then Supported keeps its
	/// default of true.
	/// </summary>
	public bool Valid					= false;
	public bool Supported				= true;
}
//
public class REXExtensionSettingsUserInterface
{
	public bool Valid					= false;
	public bool Supported				= true;
}
//
public class REXExtensionBaseSettings
{
	private REXEnvironment EnvRef		= null;
	private REXContext CtxRef			= null;

	// Languages 
	public REXExtensionSettingsLanguages Languages = new REXExtensionSettingsLanguages();

	// User Interface
	public REXExtensionSettingsUserInterface UserInterface = new REXExtensionSettingsUserInterface();
	/// <summary>
	/// Contexts from every loaded file are appended here. FindContext returns the first match, so
	/// for duplicate names the earliest file loaded wins.
	/// </summary>
	private List<REXExtensionSettingsContext> Contexts = new List<REXExtensionSettingsContext>( );

	public REXExtensionBaseSettings( REXContext Ctx )
	{
		CtxRef = Ctx;
		// The environment is built for the product's version name, which decides the engine, user
		// and system module paths searched later.
		EnvRef = new REXEnvironment(Ctx.Product.VersionName);
	}

	public virtual bool LoadSettings()
	{
		// Settings are looked up under the extension's own name.
		return( LoadContextSettings(CtxRef.Extension.Name) );
	}

	public virtual bool LoadContextSettings(string CtxName)
	{
		// The && chain stops at the first folder that fails, so later folders are not read after
		// an error. A folder without settings.xml counts as success.
		return (
			LoadSettings(Path.Combine(Path.GetDirectoryName(this.GetType().Assembly.Location), "Configuration")) 
			&& LoadSettings(EnvRef.GetModulePath(REXEnvironment.PathType.Engine, CtxName))
			&& LoadSettings(EnvRef.GetModulePath(REXEnvironment.PathType.User, CtxName))
			&& LoadSettings(EnvRef.GetModulePath(REXEnvironment.PathType.System, CtxName))
			);
	}

	// Load Settings File
	public bool LoadSettings(string Folder)
	{
		try
		{
			string Path = Folder;
			// An empty folder name is treated as a failure, which also stops the remaining folders
			// in LoadContextSettings.
			if( Path == "" ) return(false);

			// Load System Preferences
			string FullPath = Path + "\\settings.xml";
			// A missing file is not an error, so absent configuration layers are simply skipped.
			if( System.IO.File.Exists(FullPath) )
			{
				if( ! LoadSettingsXML(FullPath) ) return( false );
			}

			return( true );
		}		
		catch(Exception Ex)
		{
			// XmlException is handled inside LoadSettingsXML. Other exceptions, such as I/O errors
			// or a malformed version in os.disable, land here and fail the load.
			REXLogger.Log("Load settings xml data exception!", Ex);
			return( false );
		}
	}
	public REXExtensionSettingsContext FindContext(string Name)
	{
		// Names are compared ignoring case by lower-casing both sides.
		foreach (REXExtensionSettingsContext Ctx in Contexts)
			if (Ctx.Name.ToLower() == Name.ToLower())
				return (Ctx);
		return (null);
	}

	public REXExtensionSettingsContext FindContext(string Name, string SubName)
	{
		// Name and SubName must both match, ignoring case.
		foreach (REXExtensionSettingsContext Ctx in Contexts)
			if (Ctx.Name.ToLower() == Name.ToLower() && Ctx.SubName.ToLower() == SubName.ToLower())
				return (Ctx);
		return (null);
	}

	// Getter Methods
	public REXEnvironment GetREXEnvironment { get { return( this.EnvRef ); } }

	// Store XML handlung local by each derived settings
	public virtual bool OnParse(XmlNode Node) { return( true ); }

	// Store Control Updater settings in its own property
	public bool Updater { get; set; }

	// Store Control visibility settings in its own property
	public string Visibility { get; set; }

	// PRIVATE MEMBER METHODS
	// ======================		
	protected bool LoadSettingsXML(string FullPath)
	{
		// A failure under ROXML returns false at once. OnParse results for other top-level nodes
		// are combined instead, so every node is still visited and a single false makes the
		// overall result false.
		bool bResult = true;
		try
		{
			XmlDocument xmlDocument = new XmlDocument();
			// A null resolver stops the document from fetching external DTDs or entities while it
			// loads.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(FullPath);
			if (xmlDocument.HasChildNodes == true)
			{
				for (int i = 0; i < xmlDocument.ChildNodes.Count; i++)
				{
					if (xmlDocument.ChildNodes[i].Name == "ROXML")
					{
						if (!this.ParseSettingsXMLROXML(xmlDocument.ChildNodes[i]))
							return (false);
					}
					else bResult &= OnParse(xmlDocument.ChildNodes[i]);
				}
			}
		}
		catch(XmlException Ex)
		{
			REXLogger.Set("Engine");
			REXLogger.Log("Parse settings xml data exception!", Ex);
			return( false );
		}
		return( bResult );
	}
	
	private bool ParseSettingsXMLROXML(XmlNode Node)
	{
		bool bResult = true;
		if( Node.HasChildNodes == true )
		{
			for (int i = 0; i < Node.ChildNodes.Count; i++)
			{
				// Only settings children are parsed here; every other child, including comment
				// nodes, is offered to OnParse.
				if (Node.ChildNodes[i].Name == "settings")
				{
					if (!this.ParseSettingsXMLSettings(Node.ChildNodes[i])) return(false);
				} else bResult &= OnParse(Node.ChildNodes[i]);
			}
		}
		return( bResult );		
	}
	
	private bool ParseSettingsXMLSettings(XmlNode Node)
	{
		bool bResult = true;
		if( Node.HasChildNodes == true )
		{
			for (int i = 0; i < Node.ChildNodes.Count; i++)
			{
				// Only control children are parsed here; the rest go to OnParse, with the same
				// combining rule as the levels above.
				if (Node.ChildNodes[i].Name == "control")
				{
					if (!this.ParseSettingsControl(Node.ChildNodes[i])) return(false);
				} else bResult &= OnParse(Node.ChildNodes[i]);
			}
		}
		return( bResult );		
	}
	
	/// <summary>
	/// osDisable is a semicolon-separated list of entries of the form "operator version
	/// [architecture]". The method returns false as soon as the running OS version satisfies an
	/// entry and, if a third field is given, the process architecture equals it; otherwise it
	/// returns true. For example, "&lt; 6.2" on OS version 6.1.7601 disables the context.
	/// </summary>
	public bool CheckOperatingSystem(string osDisable)
	{
		if (!string.IsNullOrEmpty(osDisable))
		{
			var operatingSystems = osDisable.Split(new char[] { ';' });
			foreach (string operatingSystem in operatingSystems)
			{
				if (!string.IsNullOrEmpty(operatingSystem))
				{
					var operatingVersion = operatingSystem.Split(new char[] { ' ' });
					var osVersion = Environment.OSVersion.Version;
					var osArchitecture = "";
					var osOperator = "=";

					if (operatingVersion.Length > 0) osOperator = operatingVersion[0];
					// An entry with only an operator has no version to compare and is skipped.
					if (operatingVersion.Length <= 1) continue;
					// An unparsable version throws here. The exception is not caught until
					// LoadSettings, which logs it and fails the load.
					osVersion = new Version(operatingVersion[1]);
					if (operatingVersion.Length > 2) osArchitecture = operatingVersion[2];
					bool osCheck = false;

					// Any operator other than these five never matches, so that entry has no
					// effect.
					if (osOperator == "=" && Environment.OSVersion.Version == osVersion) osCheck = true;
					if (osOperator == "<" && Environment.OSVersion.Version <  osVersion) osCheck = true;
					if (osOperator == ">" && Environment.OSVersion.Version >  osVersion) osCheck = true;
					if (osOperator == "<=" && Environment.OSVersion.Version <= osVersion) osCheck = true;
					if (osOperator == ">=" && Environment.OSVersion.Version >= osVersion) osCheck = true;

					if (osCheck)
					{
						if (!string.IsNullOrEmpty(osArchitecture))
						{
							if (REXLibrary.GetProcessArchitecture() == osArchitecture)
								return false;
						}
						else return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Fills the flags and context entries from one control element. Element names languages,
	/// userinterface and context are matched case-sensitively, while visibility and updater ignore
	/// case. Each repeated element overwrites the flags, while each context element adds a new
	/// entry.
	/// </summary>
	private bool ParseSettingsControl(XmlNode Node)
	{
		if( Node.HasChildNodes == true )
		{
			for (int i = 0; i < Node.ChildNodes.Count; i++)
			{
				// Supported Languages
				if (Node.ChildNodes[i].Name == "languages")
				{
					Languages.Supported = REXXMLHelper.GetAttributeAsBool(Node.ChildNodes[i], "supported");
					Languages.Valid = true;
				}
				// Supported User Interfacen
				if (Node.ChildNodes[i].Name == "userinterface")
				{
					UserInterface.Supported = REXXMLHelper.GetAttributeAsBool(Node.ChildNodes[i], "supported");
					UserInterface.Valid = true;
				}
				if (Node.ChildNodes[i].Name.ToLower() == "visibility")
				{
					Visibility = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "contexts");
				}
				if (Node.ChildNodes[i].Name.ToLower() == "updater")
				{
					Updater = REXXMLHelper.GetAttributeAsBool(Node.ChildNodes[i], "supported");
				}
				if (Node.ChildNodes[i].Name == "context")
				{
					REXExtensionSettingsContext Ctx = new REXExtensionSettingsContext();
					Ctx.Name = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "name");
					Ctx.SubName = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "subname");
					Ctx.MinVersion = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "version");
					Ctx.Options = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "optionlist");
					Ctx.Supported = REXXMLHelper.GetAttributeAsBool(Node.ChildNodes[i], "supported");
					Ctx.Languages = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "languages");
					Ctx.Architecture = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "architecture");
					Ctx.OperatingSystem = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "os.disable");

					if (REXXMLHelper.IsAttribute(Node.ChildNodes[i], "style"))
					{
						string Value = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "style");
						if (!string.IsNullOrEmpty(Value)) Ctx.Style = Value;
					}
					if (REXXMLHelper.IsAttribute(Node.ChildNodes[i], "xaml"))
					{
						string Value = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "xaml");
						if (!string.IsNullOrEmpty(Value)) Ctx.StyleName = Value;
					}

					// A missing parameters attribute means true. Only when the attribute is
					// present is ReadStatus.Parameters set and its value read.
					if (!REXXMLHelper.IsAttribute(Node.ChildNodes[i], "parameters"))
						Ctx.Parameters = true;
					else
					{
						Ctx.ReadStatus.Parameters = true;
						Ctx.Parameters = REXXMLHelper.GetAttributeAsBool(Node.ChildNodes[i], "parameters");
					}
					
					// An empty Architecture allows any process architecture. A mismatch clears
					// Supported first, so the OS check runs only for contexts that are still
					// supported.
					if (Ctx.Architecture != "" && REXLibrary.GetProcessArchitecture() != Ctx.Architecture)
						Ctx.Supported = false;
					if (Ctx.Supported == true)
						Ctx.Supported = CheckOperatingSystem(Ctx.OperatingSystem);

					// With a form attribute, the mode is Modal unless the value is exactly
					// "non-modal" or "control". Without one, ControlMode keeps its default and
					// ReadStatus.ControlMode stays false.
					if (REXXMLHelper.IsAttribute(Node.ChildNodes[i], "form"))
					{
						Ctx.ReadStatus.ControlMode = true;
						string Form = REXXMLHelper.GetAttributeAsString(Node.ChildNodes[i], "form");
						Ctx.ControlMode = REXControlMode.Modal;
						if (Form == "non-modal") Ctx.ControlMode = REXControlMode.NonModal;
						if (Form == "control") Ctx.ControlMode = REXControlMode.Control;
					}
					Contexts.Add( Ctx );
				}
			}
		}
		return( true );		
	}
}
}
