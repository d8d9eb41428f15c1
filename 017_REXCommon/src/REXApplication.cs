using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.REX.Framework;
using Autodesk.Common;
using System.Threading;

namespace REX.Common
{
	/// <summary>
	/// Class for control between External and Internal extesion
	/// </summary>
	public abstract class REXApplication : IREXApplication4, IREXThisExtension
	{
		private REXContext ContextRef;
		private REXApplicationContext AppContextRef;

		/// <summary>
		/// Get version
		/// </summary>
		/// <param name="Version">Version type (version, date, release,...)</param>
		/// <returns></returns>
		public abstract string GetVersion(REXVersionType Version);

		/// <summary>
		/// Get REX sub-system text
		/// </summary>
		/// <param name="Name">Name of string (identified in English)</param>
		/// <returns>Text for requested string</returns>
		public abstract string GetText(string Name);

		/// <summary>
		/// Constructor
		/// </summary>
		public REXApplication()
		{
			try
			{
				AppContextRef = null;
				ContextRef = null;
				Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                REXSharedAssemblies.Initialize();
			}
			catch (Exception ex)
			{
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "REXApplication construct critical error." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
			}
		}

		/// <summary>
		/// Handles thread exceptions that occur on the main GUI thread.
		/// </summary>
		/// <param name="sender">Event information.</param>
		/// <param name="e">Event information.</param>
		private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			REXLogger.Set("Engine");
			REXLogger.Log(REXLogger.Level.Critical, "Unhandled exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, e.Exception, true);
			TryHideProgress();
		}

        internal void SetStandardContext()
        {
            string runContext = this.ThisExtension.ExtensionContext.Control.RunContext;
            if (runContext == "RCad")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.RCad;
            }
            else if (runContext == "Robot")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.Robot;
            }
            else if (runContext == "ESOP")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.ESOP;
            }
            else if (runContext == "CBSPro")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.CBS;
            }
            else if (runContext == "Revit")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.Revit;
            }
            else if (runContext == "OperationClear")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.OperationClear;
            }
            else if (runContext == "OperationUpdate")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.OperationUpdate;
            }
            else if (runContext == "OperationEditTemplate")
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.OperationEditTemplate;
            }
            else if (runContext != "" && runContext != null)
            {
                this.ThisExtension.ExtensionContext.Control.StandardRunContext = REXExtensionContext.REXStandardRunContext.Other;
            }

            if (this.ThisExtension.ExtensionContext.Control.RunContext == this.ThisExtension.Context.Product.Type.ToString())
            {
                this.ThisExtension.ExtensionContext.Control.APIContext = true;
            }
            else
            {
                this.ThisExtension.ExtensionContext.Control.APIContext = false;
            }

            //UserInterface reset
            if (this.ThisExtension.ExtensionContext.Control.Flags.UserInterface == false)
            {
                if (this.ThisExtension.ExtensionContext.Control.StandardRunContext == REXExtensionContext.REXStandardRunContext.None
                    || (this.ThisExtension.ExtensionContext.Control.StandardRunContext != REXExtensionContext.REXStandardRunContext.OperationClear
                    && this.ThisExtension.ExtensionContext.Control.APIContext == false
                    && this.ThisExtension.ExtensionContext.Control.StandardRunContext != REXExtensionContext.REXStandardRunContext.OperationUpdate))
                {
                    this.ThisExtension.ExtensionContext.Control.UserInterface = true;
                }
                else
                {
                    this.ThisExtension.ExtensionContext.Control.UserInterface = false;
                }
                this.ThisExtension.ExtensionContext.Control.Flags.UserInterface = false;
            }
        }

		internal void SetExtensionContextData()
		{
			string modDesc = this.ThisExtension.OnGetText("REX_ModuleDescription");
			if (modDesc == "" || modDesc == null)
			{
				modDesc = this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.Description);
			}

			if (this.ThisContext.Extension.References.ContainsKey("REX_ModuleDescription"))
			{
				this.ThisContext.Extension.References["REX_ModuleDescription"] = modDesc;
			}
			else
			{
				this.ThisContext.Extension.References.Add("REX_ModuleDescription", modDesc);
			}

			if (this.ThisContext.Extension.References.ContainsKey("REX_RunContext"))
			{
				this.ThisExtension.ExtensionContext.Control.RunContext = (string)this.ThisContext.Extension.References["REX_RunContext"];
			}
			else
			{
				this.ThisExtension.ExtensionContext.Control.RunContext = String.Empty;
			}

			if (this.ThisContext.Extension.References.ContainsKey("REX_VerifySelection"))
			{
				this.ThisExtension.ExtensionContext.Control.VerifySelection = (bool)this.ThisContext.Extension.References["REX_VerifySelection"];
			}
			else
			{
				this.ThisExtension.ExtensionContext.Control.VerifySelection = false;
			}

			if (this.ThisContext.Extension.References.ContainsKey("REX_NoUI"))
			{
				this.ThisExtension.ExtensionContext.Control.NoUI = (bool)this.ThisContext.Extension.References["REX_NoUI"];
			}
			else
			{
				this.ThisExtension.ExtensionContext.Control.NoUI = false;
			}

			this.SetStandardContext();
		}

		/// <summary>
		/// Initializes and activates an extension
		/// </summary>
		/// <param name="AppContext">Application context variable</param>
		/// <returns>Returns true on success</returns>
		public virtual bool Modal(ref REXContext AppContext)
		{
			try
			{
				if (this.Create(ref AppContext) == false)
				{
					Application.ThreadException -= Application_ThreadException;
					return false;
				}
				return this.Show();
			}
			catch (Exception ex)
			{
				Application.ThreadException -= Application_ThreadException;
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "Modal method exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
				return false;
			}
		}

		/// <summary>
		/// Restore culture info in current thread
		/// </summary>
		public void RestoreCultureInfo()
		{
			AResourcesControlCultureManager.Get(ThisContext.Control.CultureInfoName);
		}

		/// <summary>
		/// Handels REX Engine sequences that are new for a specific REX Engine version 
		/// </summary>
		/// <param name="Sequence">Sequence name</param>
		private void NewEngineSequence(string Sequence)
		{
			//REX Engine is initialized (REXAccessibility.VerifyEngineVersion invoked)
			if (Sequence == "ResourcesGet")
			{
				if (ThisContext.Product.Data.ContainsKey("REX_Language"))
				{
					ThisContext.Control.CultureInfoName = ThisContext.Product.Data["REX_Language"];
				}

				AResourcesControlCultureManager.CurrentThreadCultureSet(ThisContext.Control.CultureInfoName);

                // Run-Time Switch Language
                AResourcesControlCultureManager.ReGet(ThisContext.Control.CultureInfoName);
			}
			//Various - after REXEnvironment is initialized
			else if (Sequence == "ResourcesStatus")
			{
				//Retrieving loaded resource status
				bool ShowMessage = true;
				object RegValueShowMessage1 = ThisExtension.GetREXEnvironment().GetRegistryData("ShowLanguageResourcesException");
				if (RegValueShowMessage1 == null)
				{
					//Default first message value
					ThisExtension.GetREXEnvironment().SetRegistryData("ShowLanguageResourcesException", 1);
				}
				else
				{
					if (RegValueShowMessage1 is int)
					{
						ShowMessage = ((int)RegValueShowMessage1 == 1);
					}
					if (ShowMessage == false)
					{
						//Retrieving global message show value
						object RegValueShowMessageG = ThisExtension.GetREXEnvironment().GetRegistryData("MonitorAllExceptions");
						if (RegValueShowMessageG != null && RegValueShowMessageG is int)
						{
							ShowMessage = ((int)RegValueShowMessageG == 1);
						}
					}
				}

				//Logging
				if (ShowMessage == true)
				{
					if (ThisContext.Control.CultureInfoName != "en-US")
					{
						REXLogger.Log(REXLogger.Level.Exception, String.Format("Language resources" + " ({0}) is not loaded." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ThisContext.Control.CultureInfoName));
					}
				}
			}
		}

		/// <summary>
		/// On create first event
		/// </summary>
		/// <returns></returns>
		public virtual bool OnCreate()
		{
			return true;
		}

		/// <summary>
		/// Check validity
		/// </summary>
		public virtual bool CheckValidity()
		{
			bool? Override = ThisExtension.OnCheckValidity();
			if (Override.HasValue == true)
			{
				return Override.Value;
			}

			DateTime? Validity = REXVersionControl.ENG_Validity;
			if (Validity.HasValue == true)
			{
                if (DateTime.Now.Date >= Validity.Value.Date)
				{
					string Message = ThisExtension.System.SystemMessage(REXSystem.SystemMesageType.Validity);
					if (String.IsNullOrEmpty(Message) == true)
					{
						Message = "The Beta version of Extensions {1} has expired on {0}";
					}
					Message = String.Format(Message, Validity.Value.Date.ToShortDateString(), REXVersionControl.ENG_DedicatedVersionName);
					MessageBox.Show(ThisExtension.GetWindowForParent(), Message, ThisExtension.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Creates an extension
		/// </summary>
		/// <param name="AppContext">Application context variable</param>
		/// <returns>Returns true on success</returns>
        public bool Create(REXContext AppContext)
        {
            return Create(ref AppContext);
        }

		/// <summary>
		/// Initializes and activates an extension
		/// </summary>
		/// <param name="AppContext">Application context variable</param>
		/// <returns>Returns true on success</returns>
        public bool Modal(REXContext AppContext)
        {
            return Modal(ref AppContext);
        }

		/// <summary>
		/// tor get the object that controls a specific service in an application
		/// </summary>
		/// <returns>Returns an object that controls a specific service in an application</returns>
		public virtual object GetService()
		{
			return null;
		}

		/// <summary>
		/// Access to extension unique identifier
		/// </summary>
		/// <returns></returns>
		public virtual Guid GetUniqueId()
		{
			return Guid.Empty;
		}

		/// <summary>
		/// Creates an extension
		/// </summary>
		/// <param name="AppContext">Application context variable</param>
		/// <returns>Returns true on success</returns>
		public virtual bool Create(ref REXContext AppContext)
		{
            try
			{
				Cursor.Current = Cursors.WaitCursor;

				if (ThisContext != null)
				{
					if (ThisContext.Control.ControlMode != REXControlMode.Standard)
					{
						return true;
					}
				}
				if (OnCreate() == false)
				{
					return false;
				}

				//Base assembly for resorces
                AResourcesControlCultureManager.MainAssembly = this.GetType().Assembly;

				//Context set
				ContextRef = AppContext;
				if (ThisContext.Extension.Name == null || ThisContext.Extension.Name == "") 
				{
					REXLogger.Log(REXLogger.Level.Info, "Name of Extension is not set." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name);
					ThisContext.Extension.Name = this.GetType().Assembly.GetName().Name;
				}

				// Verify the Engine accessibility
				if (ThisContext.Engine.System == null) 
				{
					REXLogger.Log(REXLogger.Level.Critical, "REX Engine is not loaded." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name);
					Cursor.Current = Cursors.Default;
					return false;
				}
				
				//Init extension
				this.ThisExtension.Initialize();

				//Verify version
				List<string> ControlVersions = new List<string>();
				bool EngineVersionValid = REXAccessibility.VerifyEngineVersion(this, AppContext, ref ControlVersions, false);
				if (EngineVersionValid == true)
				{
					NewEngineSequence("ResourcesGet");
				}
				else
				{
					AResourcesControlCultureManager.Get((long)ThisContext.Control.Language);
				}

				//Read settings
				ThisExtension.GetSettings().LoadSettings();

				//Set valid from settings
				if (ThisExtension.GetSettings().Languages.Valid == true)
				{
					this.ThisExtension.ExtensionContext.Control.LanguagesSupport = ThisExtension.GetSettings().Languages.Supported;
				}
				if (ThisExtension.GetSettings().UserInterface.Valid == true)
				{
					if (this.ThisExtension.ExtensionContext.Control.Flags.UserInterface == false)
					{
						this.ThisExtension.ExtensionContext.Control.UserInterface = ThisExtension.GetSettings().UserInterface.Supported;
					}
				}

				//Set control mode if is set in settings
				REXExtensionSettingsContext ResultRunContextData = ThisExtension.GetSettings().FindContext(ThisContext.Product.Type.ToString());
				if (ResultRunContextData != null)
				{
					if (ResultRunContextData.ReadStatus.ControlMode == true)
					{
						ThisContext.Control.ControlMode = ResultRunContextData.ControlMode;
					}
				}

				//Check resource status after settings are loaded
				if (ThisExtension.ExtensionContext.Control.LanguagesSupport == true && ((Autodesk.Common.AResourcesControl.Manager)AResourcesControlCultureManager.Get()).Loaded() == false)
				{
					if (EngineVersionValid == true)
					{
						NewEngineSequence("ResourcesStatus");
					}
				}

				if (EngineVersionValid == false)
				{
					//Report if lower
					REXAccessibility.VerifyEngineVersion(this, AppContext, ref ControlVersions, true);
					return false;
				}

				//Extension verification
				if (ThisExtension == null)
				{
					REXLogger.Log(REXLogger.Level.Critical, "Method ThisExtension has not implemented." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name);
					return false;
				}

				//Context input data
				SetExtensionContextData();

				//Validity check
				if (CheckValidity() == false)
				{
					return false;
				}

				//Call extension created method
				if (ThisExtension.Create() == false)
				{
					if (ThisContext.Engine.System.Errors.Is == true)
					{
						Cursor.Current = Cursors.Default;
						return false;
					}
					REXLogger.Log(REXLogger.Level.Critical, "Method ThisExtension.Create() failed." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name);
					Cursor.Current = Cursors.Default;
					return false;
				}

				//Product verification
				if (REXAccessibility.VerifyMainContext(this, AppContext, true) == false)
				{
					return false;
				}

				if (this.ThisExtension.ExtensionContext.Control.LevelType == REXExtensionContext.REXLevelType.RSA)
				{
					if (this.ThisExtension.System.Level == REXLevel.Low)
					{
						REXLogger.Log(REXLogger.Level.Exception, "Method ThisExtension.Create() RSA level low." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name);
						return false;
					}
				}

				//Form verification
				if (ThisExtension.ExtensionContext.Control.UserInterface == true)
				{
					if (ThisExtension.GetForm() == null)
					{
						REXLogger.Log(REXLogger.Level.Critical, "Method GetForm() is not implemented." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name);
					}
					Icon TempIcon = ThisExtension.GetIcon();
					if (TempIcon != null)
					{
						ThisExtension.GetForm().Icon = TempIcon;
					}

#region Control
					if (ThisContext.Control.ControlMode == REXControlMode.Control)
					{
						if (ThisExtension.GetControl() == null)
						{
							REXLogger.Log(REXLogger.Level.Critical, "Method GetControl() is not implemented." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name);
						}
						ThisExtension.Setup();
					}
#endregion
				}
				Cursor.Current = Cursors.Default;

				return true;
            }
			catch (Exception ex)
			{
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "Create method exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
                Cursor.Current = Cursors.Default;
				TryHideProgress();
                return false;
            }
		}

		/// <summary>
		/// Initializes and activates an extension
		/// </summary>
		/// <param name="AppContext">Application context variable</param>
		/// <returns>Returns true on success</returns>
		public bool Modal(ref REXApplicationContext AppContext)
        {
			REXContext Context = new REXContext();
			REXContext.Set(ref Context, ref AppContext);
			return Modal(ref Context);
        }

		/// <summary>
		/// Creates an extension
		/// </summary>
		/// <param name="AppContext">Application context variable</param>
		/// <returns>Returns true on success</returns>
		public bool Create(ref REXApplicationContext AppContext)
        {
			REXContext Context = new REXContext();
			REXContext.Set(ref Context, ref AppContext);
			return Create(ref Context);
        }

		/// <summary>
		/// Show the extension user interface
		/// </summary>
		/// <returns>Returns true on success</returns>
		public virtual bool Show()
        {
            try
            {
				//*First used in REXExtension_Start for service and no UI extensions.

				//Verify extension
				if (ThisExtension == null)
				{
					return false;
				}

				//Verify UI implementation
                if (ThisExtension.GetForm() == null && ThisExtension.ExtensionContext.Control.UserInterface == true)
                {
					return false;
				}

				//Control mode is not shown
				if (ThisContext.Control.ControlMode == REXControlMode.Control)
				{
					return false;
				}

				//Extension setup
				ThisExtension.Setup();

				//*First used in Activate in other cases.
				bool Result = false;

				//Form verification
				if (ThisExtension.ExtensionContext.Control.UserInterface == true)
				{
					//Form modal execution
					if (ThisContext.Control.ControlMode == REXControlMode.Standard)
					{
						//Modal dialog
						Result = (ThisExtension.GetForm().ShowDialog(ThisExtension.GetWindowForParent()) == DialogResult.OK ? true : false);
						if (!Result) ThisContext.Extension.Result = REXResultType.Cancel;
						//Result = true when errors are reported
						if (ThisExtension.System.SystemBase.Errors.Is == true)
						{
							Result = true;
						}
						//Interactive Command check
						else if (ThisExtension.ExtensionContext.Control.InteractiveCommand == true)
						{
							ThisExtension.ExtensionContext.Control.InteractiveCommand = false;
							REXCommand CmdStructs = new REXCommand(REXCommandType.User, "REX_InteractiveCommandCall");
							if ((bool)ThisExtension.Command(ref CmdStructs) == true)
							{
								this.Show();
							}
						}
		            }
		            else
		            {
						//Run in some other operation mode
						ThisExtension.GetForm().Show(ThisExtension.GetWindowForParent());
		 				Result = true;
					}
				}
				else
				{
					//Forcing the skiping of UI - context is preset in create.
					Result = true;
					ThisExtension.Run();
                }

				Cursor.Current = Cursors.Default;
				Application.ThreadException -= Application_ThreadException;

				return Result;
			}
			catch (Exception ex)
			{
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "Show method exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
				Cursor.Current = Cursors.Default;
				Application.ThreadException -= Application_ThreadException;
				TryHideProgress();
				return false;
			}
		}

		/// <summary>
		/// Hides an extension from view
		/// </summary>
		public virtual void Close()
		{
			try
			{
				//* First used in REXExtension_Close .

				if (this.ThisExtension == null)
				{
					return;
				}
				if (ThisExtension.GetForm() == null)
				{
					return;
				}
				if (ThisContext.Control.ControlMode == REXControlMode.Control)
				{
					return;
				}

				if (ThisContext.Control.ControlMode == REXControlMode.Hide)
				{
					ThisExtension.GetForm().Hide();
				}
				else
				{
					//Close regular window
					ThisExtension.GetForm().Close();

					//Dispose all controls
					ThisExtension.Layout.DisposeControls();
				}

				AResourcesControlCultureManager.CurrentThreadCultureRestore();
			}
			catch (Exception ex)
			{
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "Close method exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
			}
			Application.ThreadException -= Application_ThreadException;
		}

		/// <summary>
		/// Control returning a reference to a control (Control).
		/// </summary>
		/// <returns>Returns false on unseccess</returns>
		public virtual object Control()
        {
            try
            {		
				//*First used in REXExtension_Start .

				//Verify objects
                if (this.ThisExtension == null || this.ThisExtension.GetControl() == null || this.ThisContext.Control.ControlMode != REXControlMode.Control)
                {
                    return null;
                }
                return this.ThisExtension.GetControl();
            }
			catch (Exception ex)
			{
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "Control method exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
				return null;
			}
		}

		/// <summary>
		/// Triggers an event in a broker or a module
		/// </summary>
        /// <param name="EventStruct">Event structure</param>
		/// <returns>Returns true on success</returns>
		public virtual object Event(ref REXEvent EventStruct)
        {
            try
            {
				if (ThisExtension == null)
				{
					return null;
				}

				//First used in REXBrokerExtension_Event
                return ThisExtension.Event(ref EventStruct);
            }
			catch (Exception ex)
			{
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "Event method exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
				return null;
			}
		}

		/// <summary>
		/// Used to send a request for a command to an extension
		/// </summary>
		/// <param name="CommandStruct">Command structure</param>
		/// <returns>Returns true on success</returns>
		public virtual object Command(ref REXCommand CommandStruct)
        {
            try 
			{
				if (ThisExtension == null)
				{
					return null;
				}

				//First used in prodexe
				object CommandResult = ThisExtension.Command(ref CommandStruct);
				if (CommandStruct.CommandObject != null)
				{
					if (CommandStruct.CommandObject.GetType().Equals(typeof(String)) == true &&
						(string)CommandStruct.CommandObject == "UserInterface")
					{
						if (CommandResult == null)
						{
							if (this.ThisExtension.ExtensionContext.Control.Flags.UserInterface == false)
							{
								this.ThisExtension.ExtensionContext.Control.UserInterface = true;
								this.ThisExtension.ExtensionContext.Control.Flags.UserInterface = false;
							}
							return true;
						}

						if (CommandResult.GetType().Equals(typeof(Boolean)) == true)
						{
							this.ThisExtension.ExtensionContext.Control.UserInterface = (bool)CommandResult;
						}
					}
				}
				return CommandResult;
            }
			catch (Exception ex)
			{
				REXLogger.Set(String.Empty);
				REXLogger.Log(REXLogger.Level.Critical, "Command method exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
				return null;
			}
		}

		/// <summary>
		/// Property sets or returns the visibility of an extension.
		/// </summary>
		public virtual bool Visible
		{
			get 
			{
				try 
				{
					//First used in prodexe in trgExe

					//Verify objects
					if (this.ThisExtension == null || this.ThisExtension.GetForm() == null || this.ThisContext.Control.ControlMode == REXControlMode.Control)
					{
						return false;
					}

					//Result
					return this.ThisExtension.GetForm().Visible;
				}
				catch (Exception ex)
				{
					REXLogger.Set(String.Empty);
					REXLogger.Log(REXLogger.Level.Critical, "Visible property get exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
					return false;
				}
			}
			set 
			{
				try 
				{
					//none in prodexe

					//Verify objects
					if (this.ThisExtension == null || this.ThisExtension.GetForm() == null || this.ThisContext.Control.ControlMode == REXControlMode.Control)
					{
						return;
					}

					//Set visibility
					this.ThisExtension.GetForm().Visible = value;
				}
				catch (Exception ex)
				{
					REXLogger.Set(String.Empty);
					REXLogger.Log(REXLogger.Level.Critical, "Visible property set exception." + " \nAssembly name: " + this.GetType().Assembly.GetName().Name, ex);
				}
			}
		}

		/// <summary>
		/// Extension pointer
		/// </summary>
		/// <returns></returns>
		public virtual REXExtension GetExtension()
        {
            return null;
        }

		/// <summary>
		/// Pointer to REXExtension class object that uses this interface
		/// </summary>
		public REXExtension ThisExtension
		{
			get { return GetExtension(); }
			set { throw new NotSupportedException(); }
		}

		// <summary>
		/// Access pointer to actual REXApplication application object
		/// </summary>
		public REXApplication ThisApplication
		{
			get { return this; }
		}

		// <summary>
		/// Access pointer to actual REXContext application context object
		/// </summary>
		public REXContext ThisContext
		{
			get { return ContextRef; }
		}

		/// <summary>
		/// Application context data
		/// </summary>
		public REXApplicationContext Context
		{
			get
			{
				//Conversion
				if (this.AppContextRef == null)
				{
					if (ThisContext != null)
					{
						AppContextRef = new REXApplicationContext();
						REXContext.Set(ref AppContextRef, ref ContextRef);
					}
				}

				//Result
				return this.AppContextRef;
			}
		}

		/// <summary>
		/// Application context data
		/// </summary>
		public REXContext Context2
		{
			get
			{
				//Conversion
				if (this.ContextRef == null)
				{
					if (AppContextRef != null)
					{
						ContextRef = new REXContext();
						REXContext.Set(ref ContextRef, ref AppContextRef);
					}
				}

				//Result
				return this.ContextRef;
			}
		}

		/// <summary>
		/// Information about the product and its environment
		/// </summary>
		public REXProduct ContextProduct
		{
			get { return Context.Product; }
		}

		/// <summary>
		/// Information about the product and its environment
		/// </summary>
		public REXContextProduct ContextProduct2
		{
			get { return Context2.Product; }
		}

		/// <summary>
		/// Try to hide progress windows executed by an extension
		/// </summary>
		private void TryHideProgress()
		{
			try
			{
				if (ThisContext.Engine.System != null)
				{
					ThisContext.Engine.System.Tools.Progress.Hide();
					ThisContext.Engine.System.Tools.ProgressTask.Hide();
				}
			}
			catch
			{
			}
		}
	}
}
