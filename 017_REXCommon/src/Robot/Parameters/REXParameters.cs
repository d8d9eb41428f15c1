/*
 * Stores extension parameters on Robot model objects, which are identified by plain int ids,
 * through the "REX" schema of the Robot parameter server. Setup binds the application and resets
 * the cached schema. Initialize opens the schema lazily before each read or write, and
 * UnInitialize drops it so the next call reopens it. The selection methods scan the current Robot
 * selection and collect extension ids from each object's parameters and extension modules. The
 * save, load and check overrides delegate to the extension's System, so they need
 * Setup(REXExtension) to have set ThisExtension.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Common;

using RobotOM;

namespace REX.Common.Robot.Parameters
{
	public class REXParameters : REX.Common.Parameters.REXParametersControl2<RobotApplication, int>
	{
		//=====================================================================
		#region Class

		//=====================================================================
		#region Variables

		protected REXExtension ThisExtension;

		/// <summary>
		/// The cached server and schema; a null schema means Initialize must open it again.
		/// </summary>
		protected IRobotParamServer ExtParameters;
		protected IRobotParamSchema ExtParametersSchema;
		/// <summary>
		/// Setup stores -1 cast to this type, and every selection query passes it unchanged.
		/// </summary>
		protected IRobotObjectType ObjectTypes;

		#endregion

		//=====================================================================
		#region Methods

		//=============================================================
		#region General

		public virtual bool Setup(REXExtension Ext)
		{
			ThisExtension = Ext;
			// The application is taken with "as", so anything other than a RobotApplication
			// arrives as null and Setup returns false.
			return Setup(Ext.Robot.RobotApplication as RobotApplication, Ext.OnGetExtensionName);
		}
		public virtual void Cleanup()
		{
			UnInitialize();
		}

		//=============================================================
		#region Basic

		protected string GetElementParameter(int Element, REXParameter.ParameterType ParameterType)
		{
			// Returns null when the schema cannot be opened, when no parameter matches
			// ParameterType, or when the call throws; the exception is logged.
			if (!Initialize()) return null;
			string Value = null;
			try
			{
				REXParameter Parameter = FindParameter(ParameterType);
				if (Parameter != null)
				{
					ExtParametersSchema.GetParam(Element, Parameter.Name, out Value);
				}
				else return null;
			}
			catch (Exception e)
			{
				REXLogger.Set("");
				REXLogger.Log(REXLogger.Level.Error, "Robot.Parameters.GetElementParameter exception!:", e);
				return null;
			}
			return Value;
		}
		/// <summary>
		/// If no parameter matches ParameterType, the resulting exception is caught and logged, and
		/// false is returned. The ref string is passed through unchanged.
		/// </summary>
		protected bool SetElementParameter(int Element, REXParameter.ParameterType ParameterType, ref string Parameter)
		{
			if (!Initialize()) return false;
			try
			{
				ExtParametersSchema.SetParam(Element, FindParameter(ParameterType).Name, Parameter);
			}
			catch (Exception e)
			{
				REXLogger.Set("");
				REXLogger.Log(REXLogger.Level.Error, "Robot.Parameters.SetElementParameter exception!:", e);
				return false;
			}
			return true;
		}

		#endregion

		#endregion

		//=============================================================
		#region Initialization

		/// <summary>
		/// Name of the schema of the application's parameter server that holds the parameters of all extensions.
		/// </summary>
		private const string SchemaName = "REX";

		/// <summary>
		/// Opens the parameter server's schema of the project; true while a project is open.
		/// </summary>
		protected bool Initialize()
		{
			// The cached schema is reused without contacting the server again, but Valid still
			// checks for an open project on every call.
			if (!Valid()) return false;
			if (ExtParametersSchema != null) return true;
			try
			{
				ExtParameters = AppRef.ParamServer;
				ExtParametersSchema = ExtParameters.GetSchema(SchemaName);
			}
			catch (Exception e)
			{
				REXLogger.Set("");
				REXLogger.Log(REXLogger.Level.Error, "Robot.Parameters.Initialize exception!:", e);
				// Clearing both fields after a failure makes the next call try again from scratch.
				UnInitialize();
			}
			return ExtParametersSchema != null;
		}

		/// <summary>
		/// Releases the parameter server.
		/// </summary>
		protected void UnInitialize()
		{
			ExtParametersSchema = null;
			ExtParameters = null;
		}

		private void Project_OnClose(bool _is_modified)
		{
			UnInitialize();
		}

		#endregion

		//=============================================================
		#region Valid

		public override bool Setup(RobotApplication App, REX.Common.Parameters.DelegateGetExtensionName GetExtensionName)
		{
			// The application and delegate are stored even when App is null, so Valid() then
			// returns false.
			AppRef = App;
			this.GetExtensionName = GetExtensionName;
			if (App == null) return false;
			// Dropping any cached schema makes the next access reopen it for this application.
			UnInitialize();

			ObjectTypes = unchecked((IRobotObjectType)(-1));

			UseParameters();

			return true;
		}

		public override bool Valid()
		{
			if (AppRef == null) return false;
			// Parameters are only reachable while a project is open.
			if (AppRef.Project == null) return false;
			return true;
		}

		public override bool ValidParameter(int Element, REXParameter.ParameterType ParameterType)
		{
			// Only checks whether the Extensions parameter of Element has a value; ParameterType
			// is not consulted.
			if (GetElementParameter(Element, REXParameter.ParameterType.Extensions) == null) return false;
			return true;
		}

		#endregion

		//=============================================================
		#region Element

		public override int GetProjectElement()
		{
			// The project itself is addressed as element 0, and element ids and elements are the
			// same int.
			return 0;
		}

		public override int GetElement(int Id)
		{
			return Id;
		}
		public override int GetElementId(int Element)
		{
			return Element;
		}

		#endregion

		//=============================================================
		#region Selection

		public override bool Multiselection()
		{
			return Multiselection(true);
		}
		public override bool Multiselection(bool HostsOnly)
		{
			if (!Valid()) return false;
			// HostsOnly is not used; the result is true when more than one selected object matches
			// ObjectTypes.
			return (AppRef.Project.Structure.Selections.Get(ObjectTypes).Count > 1);
		}
		public override bool NoSelection()
		{
			if (!Valid()) return false;
			return (AppRef.Project.Structure.Selections.Get(ObjectTypes).Count == 0);
		}

		public override string GetExtensionIdFromSelection()
		{
			int HostElementRet = -1;
			return GetExtensionIdFromSelection(ref HostElementRet);
		}
		/// <summary>
		/// Tries the element in HostElementRet first when it is not -1, then scans the selection in
		/// order and returns the first non-empty id. HostElementRet is set to the element where
		/// that id was found.
		/// </summary>
		public override string GetExtensionIdFromSelection(ref int HostElementRet)
		{
			if (!Initialize()) return "";
			string ExtensionId = "";

			if (HostElementRet != -1)
			{
				ExtensionId = GetExtensionIdFromElement(HostElementRet, ref HostElementRet);
				if (ExtensionId != "" && ExtensionId != null) return ExtensionId;
			}

			RobotSelection Selection = AppRef.Project.Structure.Selections.Get(ObjectTypes);
			for (int i = 0; i < Selection.Count; i++)
			{
				ExtensionId = GetExtensionIdFromElement(Selection.Get(i), ref HostElementRet);
				if (ExtensionId != "" && ExtensionId != null) return ExtensionId;
			}
			return ExtensionId;
		}
		public override string GetExtensionIdFromElement(int Element, ref int HostElementRet)
		{
			return GetExtensionIdFromElement(Element, ref HostElementRet, true);
		}
		public override string GetExtensionIdFromElement(int Element, ref int HostElementRet, bool RecognizeHost)
		{
			if (!Initialize()) return "";
			string ExtensionId = "";

			int _Element = -1;
			// _Element always ends up equal to Element, so an Element of -1 returns "".
			// RecognizeHost is not used.
			if (_Element == -1) _Element = Element;

			if (_Element == -1) return ExtensionId;

			REXParameter.ParameterState ParamState = State(_Element, true);
			// Only these three states are read. A direct Extension parameter wins; otherwise the
			// first id from the element's collected list is used.
			if (ParamState == REXParameter.ParameterState.Ok || ParamState == REXParameter.ParameterState.Copied || ParamState == REXParameter.ParameterState.Other)
			{
				ExtensionId = GetValue(_Element, REXParameter.ParameterType.Extension);
				if (ExtensionId != "" && ExtensionId != null)
				{
					HostElementRet = _Element;
					return ExtensionId;
				}
				List<int> HostElementsRetList = new List<int>();
				List<string> ExtList = GetExtensionsIdFromElement(Element, ref HostElementsRetList);
				if (ExtList != null && ExtList.Count > 0)
				{
					HostElementRet = HostElementsRetList[0];
					return ExtList[0];
				}
			}
			return ExtensionId;
		}

		public override string[] GetExtensionsIdFromSelection()
		{
			int HostElementRet = -1;
			return GetExtensionsIdFromSelection(ref HostElementRet);
		}
		/// <summary>
		/// Ids are de-duplicated across the whole selection, keeping the first object that carries
		/// each one. Host ids are appended to HostElementsRet in the same order. When
		/// HostElementsRet is null, only the ids are returned.
		/// </summary>
		public override List<string> GetExtensionsListIdFromSelection(ref List<int> HostElementsRet)
		{
			if (!Initialize()) return null;
			List<string> ExtensionsList = new List<string>();

			RobotSelection Selection = AppRef.Project.Structure.Selections.Get(ObjectTypes);
			if (HostElementsRet != null && HostElementsRet.Count > 0)
			{
				for (int s = 0; s < Selection.Count; s++)
				{
					List<int> HostElementsRetList = new List<int>();
					List<string> ExtList = GetExtensionsIdFromElement(Selection.Get(s), ref HostElementsRetList);
					if (ExtList != null && ExtList.Count > 0)
					{
						for (int e = 0; e < ExtList.Count; e++)
						{
							if (!ExtensionsList.Contains(ExtList[e]))
							{
								ExtensionsList.Add(ExtList[e]);
								HostElementsRet.Add(HostElementsRetList[e]);
							}
						}
					}
				}
				return ExtensionsList;
			}
			else for (int s = 0; s < Selection.Count; s++)
				{
					List<int> HostElementsRet2 = new List<int>();
					List<string> ExtList = GetExtensionsIdFromElement(Selection.Get(s), ref HostElementsRet2);
					if (ExtList != null && ExtList.Count > 0)
					{
						for (int e = 0; e < ExtList.Count; e++)
						{
							if (!ExtensionsList.Contains(ExtList[e]))
							{
								ExtensionsList.Add(ExtList[e]);
								if (HostElementsRet != null) HostElementsRet.Add(HostElementsRet2[e]);
							}
						}
					}
				}
			return ExtensionsList;
		}

		public override List<string> GetExtensionsIdFromElement(int Element, ref List<int> HostElementsRet)
		{
			return GetExtensionsIdFromElement(Element, ref HostElementsRet, true);
		}
		public override List<string> GetExtensionsIdFromElement(int Element, ref List<int> HostElementsRet, bool RecognizeHost)
		{
			if (!Initialize()) return null;
			List<string> ExtList = new List<string>();
			string ExtensionId = "";

			int _Element = -1;

			if (_Element == -1) _Element = Element;

			if (_Element == -1) return null;

			// Makes two passes over the element, calling UseParameters with true and then with
			// false, and merges the results without duplicates.
			for (byte h = 0; h < 2; h++)
			{
				UseParameters(h == 0);
				REXParameter.ParameterState ParamState = State(_Element, true);
				if (ParamState == REXParameter.ParameterState.Ok || ParamState == REXParameter.ParameterState.Copied || ParamState == REXParameter.ParameterState.Other)
				{
					ExtensionId = GetValue(_Element, REXParameter.ParameterType.Extension);
					if (ExtensionId != "" && ExtensionId != null && !ExtList.Contains(ExtensionId))
					{
						ExtList.Add(ExtensionId);
						// HostElementsRet must not be null. It grows in step with ExtList, and
						// every entry here is _Element.
						HostElementsRet.Add(_Element);
					}
				}
				List<REX.Common.Parameters.REXExtensionModule> ExtModuleList = GetExtensions(_Element);
				if (ExtModuleList != null)
				{
					foreach (REX.Common.Parameters.REXExtensionModule ExtModule in ExtModuleList)
					{
						// Module names serve as extension ids; empty names are skipped.
						if (ExtModule.Name != "" && !ExtList.Contains(ExtModule.Name))
						{
							ExtList.Add(ExtModule.Name);
							HostElementsRet.Add(_Element);
						}
					}
				}
			}
			return ExtList;
		}

		#endregion

		//=============================================================
		#region Get/Set Parameters

		public override bool SetValue(int Element, REXParameter.ParameterType Type, ref string Value)
		{
			if (!Initialize()) return false;
			return SetElementParameter(Element, Type, ref Value);
		}
		public override string GetValue(int Element, REXParameter.ParameterType Type)
		{
			if (!Initialize()) return "";
			string Text = GetElementParameter(Element, Type);
			// Null becomes "", so callers only need to test for an empty string.
			if (Text == null) return "";
			return Text;
		}

		#endregion

		//=============================================================
		#region Save/Load

		public override bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
		{
			// ThisExtension is only set by Setup(REXExtension), so these delegates need that
			// overload to have run first.
			return ThisExtension.System.LoadFromStringEx(ref Strings, OperationType, DataModeSet);
		}
		public override bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
		{
			return ThisExtension.System.SaveToStringEx(ref Strings, OperationType, DataModeSet);
		}
		public override bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType)
		{
			return ThisExtension.System.LoadFromString(ref Strings, OperationType);
		}
		public override bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType)
		{
			return ThisExtension.System.SaveToString(ref Strings, OperationType);
		}
		public override bool OnCheckExtensionModuleData(ref string[] Strings, REXSystem.DataOperationType OperationType)
		{
			return ThisExtension.System.CheckExtensionModuleData(ref Strings, OperationType);
		}
		public override bool OnCheckExtensionModuleData(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
		{
			return ThisExtension.System.CheckExtensionModuleDataEx(ref Strings, OperationType, DataModeSet);
		}

		#endregion

		//=============================================================
		#region Binding

		public virtual void OnStartBinding(int Length)
		{
			// Shows the progress window for Length steps over the extension's window;
			// OnStepBinding advances it, and OnEndBinding resets the steps and hides it.
			ThisExtension.System.SystemBase.Tools.Progress.Show(ThisExtension.GetWindowForParent(), Length);
			ThisExtension.System.SystemBase.Tools.Progress.Header = ThisExtension.System.SystemBase.Resources.Text("REXInitialization");
			ThisExtension.System.SystemBase.Tools.Progress.Text = ThisExtension.System.SystemBase.Resources.Text("REXParametersBinding");
		}
		public virtual void OnStepBinding()
		{
			ThisExtension.System.SystemBase.Tools.Progress.Step();
		}
		public virtual void OnEndBinding()
		{
			ThisExtension.System.SystemBase.Tools.Progress.Steps = 0;
			ThisExtension.System.SystemBase.Tools.Progress.Hide();
		}

		#endregion

		#endregion

		public void TestSaveLoad()
		{
			// Element 0 is the project element, so this runs load, save, load and remove on the
			// project, then the host id and project-level calls.
			int Element = 0;
			LoadFromHost(Element, REXSystem.DataOperationType.All);
			SaveToHost(Element, REXSystem.DataOperationType.All);
			LoadFromHost(Element, REXSystem.DataOperationType.All);
			RemoveFromHost(Element);
			SetHostId(Element, Element);
			GetHostId(Element);
			GetExtensionsIdFromSelection();
			SaveToProject(REXSystem.DataOperationType.All);
			LoadFromProject(REXSystem.DataOperationType.All);
		}

		#endregion
	}
}
