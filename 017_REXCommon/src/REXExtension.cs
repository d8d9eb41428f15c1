using System;

using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Drawing;

using ROHTMLLib;
using Autodesk.REX.Framework;
using REX.Common.Forms;

namespace REX.Common
{
	/// <summary>
	/// Main REX extension.
	/// </summary>
	public class REXExtension: IREXExtension4
	{
		private REXLayout					LayoutRef					= null;
		private REXUI							UIRef							= null;
		private REXSystem					SystemRef					= null;
		private REXApplication		ApplicationRef		= null;
		private REXData						DataRef						= null;
		private REXResults				ResultsRef				= null;
    
		private	REXExtensionContext	ExtensionContextRef	= new REXExtensionContext();

		//  Access classes
		private	bool								CanCloseVal			= true;
		private REXAccess						AccessRef				= null;

		//  Settings
		private	REXExtensionSettings	ExtensionSettingsRef= null;
		private Autodesk.REX.Framework.REXEnvironment				EnvRef					= null;

		private bool								Closed					= false;

		private REXDFM							DFMRef						= null;
    
		private REX.Common.ROHTML.XHTMLDocumentClass DocumentClassRef			= null;
		//*******************
		//*** Constructor ***
		//*******************
		#region Constructor
		/// <summary>
		/// Constructor of extension. 
		/// </summary>
		/// <param name="App">Instance of REXApplication.</param>
		public REXExtension(REXApplication App)
		{
			ApplicationRef=App;

			AccessRef=new REXAccess(App);

			CanCloseVal=true;
			SetupDone=false;
		}
		#endregion
		//***************
		//*** Methods ***
		//***************
		#region Methods
		/// <summary>
		/// Set context.
		/// </summary>
		public void SetContext()
		{
			OnSetContext(ThisContext);
		}
		/// <summary>
		/// Initialize extension.
		/// </summary>
		public void Initialize()
		{
			MainAccess.Initialize();
		}

		/// <summary>
		/// Create extension.
		/// </summary>
		public virtual bool Create()
		{
			Closed=false;

			SystemRef=new REXSystem(this);
			UIRef=new REXUI();
			LayoutRef=new REXLayout(UIRef);

			Boolean Result=OnInitialize();
			if (!Result) return false;

			UIRef.MainForm=GetForm();
			UIRef.MainControl=GetControl();

			DataRef=GetData();
			ResultsRef=GetResults();

			DataRef.SetDefaults();
			ResultsRef.SetDefaults();

			SystemRef.SystemBase.Errors.ErrorsEventHandler+=new Autodesk.REX.Framework.REXErrorsEventHandler(ErrorHandler);
			SystemRef.SystemBase.Errors.Clear();
			SystemRef.SystemBase.Errors.Context=REXErrorContext.rxErrContextCreate;

			OnCreate();
			if (!System.SystemBase.Errors.Is)
			{
				OnCreateDialogs();
				if (!System.SystemBase.Errors.Is) return true;
			}

			if (System.SystemBase.Errors.Is)
			{
				if (ExtensionContext.Control.ShowErrorsDialog)
				{
					System.SystemBase.Errors.Show(true,GetWindowForParent());
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fills GUI dialog with default commands.
		/// </summary>
		public virtual void SetupDefaultCommands()
		{
			if (ThisContext.Control.Mode==Autodesk.REX.Framework.REXMode.rxModeProgram)
			{
				UI.HideCommand("ToolStripMenuItemClose");
				UI.HideCommand("ToolStripSeparatorAPrint");
			}
			else
			{
				UI.HideCommand("ToolStripButtonCalc");
				UI.HideCommand("ToolStripButtonCalcDropDown");
				UI.HideCommand("ToolStripSeparatorAC");
			}

			if (REXController.GetProductData(ThisContext,REXController.ProductDataType.REX_ProductSupportAbout)=="")
			{
				UI.HideAboutControls();
			}
		}

		/// <summary>
		/// Fills GUI dialog with commands.
		/// </summary>
		public virtual void SetupCommands()
		{
			if (ThisContext.Control.Mode==REXMode.rxModeProgram)
			{
				Layout.ConstOptions|=32;

				SystemRef.SystemBase.Tools.Progress.ConnectExternal(UI.GetStatusProgress(),UI.GetStatusHeaderLabel(),UI.GetStatusLabel());
				SystemRef.SystemBase.Tools.ProgressTask.ConnectExternal(UI.GetStatusProgress(),UI.GetStatusHeaderLabel(),UI.GetStatusLabel());
			}

			SetupCommandsEnumBased();
		}

		private void SetupCommandsEnumBased()
		{
			if (Layout.CommandsOptionsByEnum==REXUI.CommandOptions.None) return;
      
			foreach (REXUI.CommandOptions v in Enum.GetValues(typeof(REXUI.CommandOptions)))
			{
				if ((Layout.CommandsOptions&(long)v)==0)
				{
					UI.HideCommand(v);
				}
				else
				{
					UI.ShowCommand(v);
				}
			}

			this.SetSeparatorsVisibility();
		}

		private void SetSeparatorsVisibility()
		{
			//Main toolbar
			Boolean FileVisible=!UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuFileOpen);
			FileVisible=(FileVisible || !UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuFileSave));
			FileVisible=(FileVisible || !UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuFileSaveAs));
			Boolean DevVisible=(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuFilePrint)) || (!UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuFileClose));
			if (!FileVisible || !DevVisible)
			{
				UI.HideCommand("ToolStripSeparatorBPrint");
			}
			if (!(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuFilePrint) && !UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuFileClose)))
			{
				UI.HideCommand("ToolStripSeparatorAPrint");
			}
			Boolean HelpVisible=(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuHelpRun)) &&
				(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolMenuHelpAbout));
			if (!HelpVisible)
			{
				UI.HideCommand("toolStripSeparator13");
			}


			//Main menu
			FileVisible=(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuFileOpen)) ||
				(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuFileSave)) ||
				(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuFileSaveAs));
			DevVisible=(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuFilePrint)) ||
				(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuFileClose));
			if (!FileVisible || !DevVisible)
			{
				UI.HideCommand("toolStripSeparator7");
			}
			if (!(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuFilePrint) && !UI.FindHiddenCommand(REXUI.CommandOptions.MenuFileClose)))
			{
				UI.HideCommand("toolStripSeparator8");
			}
			HelpVisible=(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuHelpRun)) &&
				(!UI.FindHiddenCommand(REXUI.CommandOptions.MenuHelpAbout));
			if (!HelpVisible)
			{
				UI.HideCommand("toolStripSeparator9");
			}


			//Calculation bar
			FileVisible=(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolBarOpen)) ||
				(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolBarSave));
			Boolean CalcVisible=(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolBarCalculate)) ||
				(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolBarHelp));
			if (!FileVisible || !CalcVisible)
			{
				UI.HideCommand("ToolStripSeparatorBC");
			}
			if (!(!UI.FindHiddenCommand(REXUI.CommandOptions.ToolBarCalculate) && !UI.FindHiddenCommand(REXUI.CommandOptions.ToolBarHelp)))
			{
				UI.HideCommand("ToolStripSeparatorAC");
			}
		}

		/// <summary>
		/// Adds commands which are not part of standard commands.
		/// </summary>
		public virtual void AddCommands()
		{
			//***************************
			//*** Regional settings ***
			//***************************
			if (ExtensionContext.Control.RegionalSettingsSupport)
			{
				String DName=(String)((IREXRegionalSettings)SystemRef.RegionalSettings.RegionalSettingsBase).GetData("CommandDescription");
				Image DImage=(Image)((IREXRegionalSettings)SystemRef.RegionalSettings.RegionalSettingsBase).GetData("CommandImage");

				ToolStripItem AButton=REXUISupport.AddToolStripItem(UI.GetToolBar(),"ToolStripButtonSave","ToolStripButtonRS",
					DName,DImage,true,true,ToolStripItemDisplayStyle.Image,UI.HideCommands);
				AButton.Click+=new EventHandler(RegionalSettings_Click);

				ToolStripItem AMenu=REXUISupport.AddToolStripItem(UI.GetMenuBar(),"ToolStripMenuItemSaveAs","ToolStripMenuItemRS",
					DName,DImage,true,true,ToolStripItemDisplayStyle.ImageAndText,UI.HideCommands);
				AMenu.Click+=new EventHandler(RegionalSettings_Click);

				ToolStripItem AMenuButton=REXUISupport.AddToolStripItem((ToolStrip)UI.GetMenu(),"MenuItemSaveAs","MenuItemRS",
					DName,DImage,true,true,ToolStripItemDisplayStyle.ImageAndText,UI.HideCommands);
				AMenuButton.Click+=new EventHandler(RegionalSettings_Click);
			}
		}

		private void RegionalSettings_Click(object sender, EventArgs e)
		{
			REXRegionalSettingsFormEventHandler ASettings=new REXRegionalSettingsFormEventHandler(this.RegionalSettingsForm_Event);

			this.System.RegionalSettings.Form.Event+=ASettings;
			this.System.RegionalSettings.Form.ShowDialog(this.GetWindowForParent());
			this.System.RegionalSettings.Form.Event-=ASettings;
		}

		private void RegionalSettingsForm_Event(object sender, REXRegionalSettingsFormEventArgs e)
		{
			if (e.DialogResult==REXDialogResult.rxDialogResultOK)
			{
				MainAccess.Event(REXAccess.REXAccessEvent.SaveRegionalSettings);
				this.OnRegionalSettingsChanged();
			}
		}

		private bool SetupDone=false;

    
		/// <summary>
		/// Setup extension.
		/// </summary>
		public virtual void Setup()
		{
			if (SetupDone) return;
			if (!ExtensionContext.Control.UserInterface) return;

			global::System.Windows.Forms.Cursor.Current=Cursors.WaitCursor;
			if (ThisContext.Control.ControlMode!=Autodesk.REX.Framework.REXControlMode.rxCtrlStandAloneManaged) UI.SetupForm(GetControl());
			SetupDefaultCommands();
			OnCreateLayout();
			SetupCommands();
			UI.PreSetupControl();
			Layout.Setup();
			OnLoadJournalingData();

			OnSetDialogs();

			if (ExtensionContext.Control.StandardRunContext==REXExtensionContext.REXStandardRunContext.OperationEditTemplate)
			{
				OnLoadTemplate();
			}

			AddCommands();
      
			SetupDone=true;
			global::System.Windows.Forms.Cursor.Current=Cursors.Default;
		}

    
		/// <summary>
		/// Get reference to results.
		/// </summary>
		/// <returns></returns>
		public virtual REXResults GetResults()
		{
			return null;
		}

		/// <summary>
		/// Get reference to data.
		/// </summary>
		/// <returns></returns>
		public virtual REXData GetData()
		{
			return null;
		}

		/// <summary>
		/// Get reference to extension settings
		/// </summary>
		public virtual REXExtensionSettings GetSettings()
		{
			if (ExtensionSettingsRef==null)
			{
				ExtensionSettingsRef=new REXExtensionSettings(this);
			}

			return ExtensionSettingsRef;
		}

		/// <summary>
		/// Environment settings
		/// </summary>
		public virtual Autodesk.REX.Framework.REXEnvironment GetREXEnvironment()
		{
			if (EnvRef==null)
			{
				EnvRef=new Autodesk.REX.Framework.REXEnvironment(REXConst.ENG_DedicatedVersionName);
			}

			return EnvRef;
		}

		
		/// <summary>
		/// Get REX caption.
		/// </summary>
		/// <returns>REX caption.</returns>
		public virtual String GetCaption()
		{
			return System.GetCaption(null);
		}

		/// <summary>
		/// Get REX caption.
		/// </summary>
		/// <param name="AdditionalText">Additional caption text.</param>
		/// <returns>REX caption.</returns>
		public virtual String GetCaption(String AdditionalText)
		{
			return System.GetCaption(AdditionalText);
		}

		/// <summary>
		/// Get REX icon.
		/// </summary>
		/// <returns>REX icon.</returns>
		public virtual Icon GetIcon()
		{
			Boolean HasSubscription=false;
			Icon AIcon=null;
			REXExtensionSettingsContext ASettingsContext=this.GetSettings().FindContext(this.Context.Product.Type.ToString());
			if (ASettingsContext!=null) HasSubscription=ASettingsContext.CheckOption(REXExtensionSettingsContext.OptionList.Subscription);
			if (HasSubscription) AIcon=this.Context.Engine.System.Resources.EngineIcon("SubscriptionIcon") as Icon;
			if (AIcon==null)
			{
				AIcon=this.Context.Engine.System.Resources.EngineIcon(OnGetExtensionName(REXExtensionNameContext.Icon)) as Icon;
				if (AIcon==null)
				{
					if (REXAccessibility.IsExternalModule(OnGetExtensionName(REXExtensionNameContext.Icon)))
					{
						AIcon=this.Context.Engine.System.Resources.EngineIcon() as Icon;
					} 
					else
					{
						AIcon=this.Context.Engine.System.Resources.EngineIcon("SubscriptionIcon") as Icon;
					}
				}
			}
			return AIcon;
		}
    
		/// <summary>
		/// Get reference to GUI.
		/// </summary>
		/// <returns>Reference to GUI dialog.</returns>
		public virtual REXExtensionForm GetForm()
		{
			return null;
		}
    
		/// <summary>
		/// Get reference to GUI.
		/// </summary>
		/// <returns>Reference to GUI dialog.</returns>
		public virtual REXExtensionControl GetControl()
		{
			return null;
		}

		/// <summary>
		/// Get reference to API.
		/// </summary>
		/// <returns>Reference to API (if API is available).</returns>
		public virtual Object GetAPI()
		{
			return null;
		}


    
		/// <summary>
		/// Get extension event.
		/// </summary>
		/// <param name="EventStruct">Custom event structure.</param>
		/// <returns>Custom event structure.</returns>
		public virtual Object Event(ref REXEvent EventStruct)
		{
			if (EventStruct.Event==REXEventType.rxEvtConfigFileChanged) OnPreferencesChanged();

			return OnEvent(ref EventStruct);
		}

		/// <summary>
		/// Get status.
		/// </summary>
		/// <returns>Status.</returns>
		public virtual Object Status()
		{
			if (Context.Control.Mode==REXMode.rxModeStandAlone)
			{
				if (Context.Control.ControlMode==REXControlMode.rxCtrlStandAloneDlg || Context.Control.ControlMode==REXControlMode.rxCtrlStandAloneDlgModeless)
				{
					if (GetForm()!=null)
					{
						if (GetForm().Visible) return REXStatusType.rxStatusShown;
						if (GetForm().DialogResult!=DialogResult.None) return REXStatusType.rxStatusClosedOK;
						return REXStatusType.rxStatusClosedCancel;
					}
					else
					{
						return  REXStatusType.rxStatusNotAvailable;
					}
				} 

				if (GetControl()!=null)
				{
					if (GetControl().Visible) return REXStatusType.rxStatusShown;
					return REXStatusType.rxStatusClosedCancel;
				}
				else
				{
					return  REXStatusType.rxStatusNotAvailable;
				}
			}

			return REXStatusType.rxStatusNotAvailable;
		}

		/// <summary>
		/// General command calling.  
		/// </summary>
		/// <param name="CommandStruct">Custom command structure.</param>
		/// <returns>Custom command structure.</returns>
		public virtual Object Command(ref REXCommand CommandStruct)
		{
			//*************
			//*** Help ***
			//*************
			if (CommandStruct.Command==REXCommandType.rxCommHelpAbout)
			{
				System.About();
			}
			else if (CommandStruct.Command==REXCommandType.rxCommHelpHelp)
			{
				System.Help();
			}

				//**************************************
				//*** Query command's context command ***
				//**************************************
			else if (CommandStruct.Command==REXCommandType.rxCommGetContext)
			{
				return Status();
			}

				//*************
				//*** Close ***
				//*************
			else if (CommandStruct.Command==REXCommandType.rxCommFileClose)
			{
				if (OnCanClose(REXCanCloseType.Close))
				{
					if (!Closed)
					{
						OnClose();
						Closed=true;
					}

					if (CommandStruct.CommandObject==null) 
					{
						ThisApplication.Close();
					}
					else if (!(bool)CommandStruct.CommandObject)
					{
						ThisApplication.Close();
					}

					if (CommandStruct.CommandObject!=null && (bool)CommandStruct.CommandObject && Context.Control.ControlMode!=REXControlMode.rxCtrlStandAloneDlgModeless)				
					{
						ThisApplication.Close();
						return false;
					}

					return true;
				}
				
				GetForm().DialogResult=DialogResult.None;
				return false;
			}

				//***********************
				//*** Run calculation ***
				//***********************
			else if (CommandStruct.Command==REXCommandType.rxCommRun)
			{
				Run();
			}

				//************************************************
				//*** Run calculation and close the dialog box ***
				//************************************************
			else if (CommandStruct.Command==REXCommandType.rxCommRunClose)
			{
				Run();
				Close(DialogResult.OK,ExtensionContext.Control.ForceHideManager);
			}

				//************************
				//*** Run calculation  ***
				//************************
			else if (CommandStruct.Command==REXCommandType.rxCommRunQuery)
			{
				if (CommandStruct.CommandObject!=null && CommandStruct.CommandObject.GetType()==typeof(String))
				{
					ExtensionContext.Control.RunContext=(String)CommandStruct.CommandObject;
					ThisApplication.SetStandardContext();
				}
        
				return Run();
			}
      
			
			if (CommandStruct.Command==REXCommandType.rxCommGetInterface)
			{
				if (CommandStruct.CommandObject.GetType().Equals(typeof(System.String)))
				{
					//***************
					//*** Get API ***
					//***************
					if ((String)CommandStruct.CommandObject=="APIInterface")
					{
						return GetAPI();
					}

						//*********************
						//*** Interactive query
						//*********************
					if ((String)CommandStruct.CommandObject=="REX_InteractiveCommandQuery")
					{
						ExtensionContext.Control.InteractiveCommand=true;
						GetForm().Close();	
					}


				}
			}
			
			if (CommandStruct.Command==REXCommandType.rxCommLinkAppClose)
			{
				if (CommandStruct.CommandObject!=null && CommandStruct.CommandObject.ToString()=="ModelessDestroy")
				{
					ThisContext.Control.ControlMode=Autodesk.REX.Framework.REXControlMode.rxCtrlStandAloneDlgModeless;
					GetForm().Close();
					return true;
				}
			}

			return OnCommand(ref CommandStruct);
		}



		/// <summary>
		/// Runs calculation dialog. 
		/// </summary>
		/// <returns>Result value: is calculation OK.</returns>
		public virtual bool Run()
		{
			System.SystemBase.Errors.Clear();
			SystemRef.SystemBase.Errors.Context=REXErrorContext.rxErrContextRun;

			if (ExtensionContext.Control.UserInterface) Setup();

			if (ExtensionContext.Control.StandardRunContext==REXExtensionContext.REXStandardRunContext.OperationUpdate)
			{
				bool Implemented=false;

				bool Result=OnUpdate(out Implemented);

				if (!Implemented)
					ThisContext.Extension.Result=REXResultType.rxResNotAvailable;
				else if(Result)
					ThisContext.Extension.Result=REXResultType.rxResSavedUpdated;
				else
					ThisContext.Extension.Result=REXResultType.rxResSaved;
				
				return true;
			}
			else
			{
			OnSetData();
			OnSaveJournalingData();

			if (OnCanRun())
				if (!System.SystemBase.Errors.Is)
				{
					SystemRef.SystemBase.Errors.Context=REXErrorContext.rxErrContextRunProcess;

					if (ExtensionContext.Control.StandardRunContext==REXExtensionContext.REXStandardRunContext.OperationClear)
					{
						bool Implemented=false;

						bool Result=OnClear(out Implemented);

						if (!Implemented)
							ThisContext.Extension.Result=REXResultType.rxResNotAvailable;
						else if(Result)
							ThisContext.Extension.Result=REXResultType.rxResSavedUpdated;
						else
							ThisContext.Extension.Result=REXResultType.rxResSaved;
					}
					else if (ExtensionContext.Control.StandardRunContext==REXExtensionContext.REXStandardRunContext.OperationEditTemplate)					
					{
						OnSaveTemplate();					
					}
					else
					{
						OnRun();
						if (!System.SystemBase.Errors.Is)
							ThisContext.Extension.Result=REXResultType.OK;
					}

				}

			if (System.SystemBase.Errors.Is)
				if (ExtensionContext.Control.ShowErrorsDialog)
				{
					System.SystemBase.Errors.Show(OnCanClose(REXCanCloseType.Check),GetWindowForParent());
				}


			OnShowResults();
			
			if (System.SystemBase.Errors.Is)
			{
				CanCloseVal=false;
      
				return false;
			}
			}

			return true;
		}

		/// <summary>
		/// Runs question dialog, when user not change layout of form.
		/// </summary>
		public virtual bool RunQuestion(string Caption,string Text)
		{
			CanCloseVal=true;

			if (System.SystemBase.Errors.Is)
			{
				if (MessageBox.Show(GetWindowForParent(),Text,Caption,MessageBoxButtons.YesNo)==DialogResult.Yes)
				{
					System.SystemBase.Errors.Clear();
					CanCloseVal=true;
				}
				else
				{
					CanCloseVal=false;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Close form. 
		/// </summary>
		public virtual void Close()
		{
			Close(DialogResult.OK,true);
		}
    
		/// <summary>
		/// Close form. 
		/// </summary>
		public virtual void Close(DialogResult Result, bool HideManager)
		{
			ExtensionContext.Control.ForceHideManager=HideManager;

			if (OnCanClose(REXCanCloseType.OK))
			{
				if (!Closed)
				{
					OnClose();
					Closed=true;
				}

				ThisApplication.Close();
				GetForm().DialogResult=Result;
			}
			else
			{
				GetForm().DialogResult=DialogResult.None;
			}
		}

		/// <summary>
		/// Sets create fail.
		/// </summary>
		/// <param name="Error">Error text.</param>
		public virtual void SetCreateFail(String Error)
		{
			System.SystemBase.Errors.Clear();
			System.SystemBase.Errors.AddError("REXE1",Error,null,REXErrorLevel.rxErrorCritical);

			if (Error==null || Error=="")
			{
				ExtensionContext.Control.ShowErrorsDialog=false;
			}
		}

		/// <summary>
		/// Sets create fail.
		/// </summary>
		public virtual void SetCreateFail()
		{
			SetCreateFail("");
		}

		/// <summary>
		/// Set property CanClose (form can be closed ().
		/// </summary>
		/// <param name="CanClose">If true then form can be closed.</param>
		public virtual void SetCanClose(Boolean CanClose)
		{
			CanCloseVal=CanClose;
		}

		/// <summary>
		/// Gets windows handle for seting a dialog parent
		/// </summary>
		public virtual System.Windows.Forms.IWin32Window GetWindowForParent()
		{
			if (ThisContext.Control.ControlMode==REXControlMode.rxCtrlStandAloneManaged)
			{					
				if (ThisContext.Control.Parent!=null && ThisContext.Control.Parent is System.Windows.Forms.IWin32Window)
				{
					return ThisContext.Control.Parent as System.Windows.Forms.IWin32Window;
				}
				else
				{
					System.Diagnostics.Process AProcess=global::System.Diagnostics.Process.GetCurrentProcess();					
					return global::System.Windows.Forms.Control.FromHandle(AProcess.MainWindowHandle);
				}

			}
			else
			{
				if (GetForm()!=null && GetForm().Visible)
				{
					return GetForm();
				}
				else
				{
					return REXLibrary.GetMainWindowForParent(ThisContext);
				}
			}
		}
		/// <summary>
		/// Gets windows handle to the topmost reX form (but not the reX form itself)
		/// </summary>
		public virtual System.Windows.Forms.IWin32Window GetTopWindowForParent()
		{
			if (global::System.Windows.Forms.Form.ActiveForm!=null)
			{
				if (global::System.Windows.Forms.Form.ActiveForm.FormBorderStyle!=global::System.Windows.Forms.FormBorderStyle.None &&
					global::System.Windows.Forms.Form.ActiveForm.FormBorderStyle!=global::System.Windows.Forms.FormBorderStyle.FixedToolWindow &&
					global::System.Windows.Forms.Form.ActiveForm.FormBorderStyle!=global::System.Windows.Forms.FormBorderStyle.SizableToolWindow)
				{
					return global::System.Windows.Forms.Form.ActiveForm;
				}
				else
				{				
					return GetWindowForParent();
				}
			}
			else
			{
				return GetWindowForParent();
			}
		}
    
		/// <summary>
		/// Shows messagebox in order to allow using regional languages
		/// </summary>
		public DialogResult ShowMessageBox(String text)
		{
			return ShowMessageBox(GetTopWindowForParent(),text);
		}
		/// <summary>
		/// Shows messagebox in order to allow using regional languages
		/// </summary>
		public DialogResult ShowMessageBox(System.Windows.Forms.IWin32Window owner,String text)
		{
			return ShowMessageBox(owner,text,MessageBoxButtons.OK);
		}
		/// <summary>
		/// Shows messagebox in order to allow using regional languages
		/// </summary>
		public DialogResult ShowMessageBox(String text,MessageBoxButtons buttons)
		{
			return ShowMessageBox(GetTopWindowForParent(),text,buttons);
		}
		/// <summary>
		/// Shows messagebox in order to allow using regional languages
		/// </summary>
		public DialogResult ShowMessageBox(System.Windows.Forms.IWin32Window owner,String text,MessageBoxButtons buttons)
		{
			if (ExtensionContext.Control.NoUI)
			{
				if (buttons==MessageBoxButtons.YesNo || buttons==MessageBoxButtons.YesNoCancel)
					return DialogResult.No;
				else
					return DialogResult.None;
			}

			return MessageBox.Show(owner,text,GetCaption(),buttons);
		}
    
		/// <summary>
		/// Returns an new not-initialized IXHTMLDocument, or an existing one
		/// </summary>
		public IXHTMLDocument ROHTMLDocument()
		{
            try
            {
                if (DocumentClassRef == null)
                {
                    DocumentClassRef = new REX.Common.ROHTML.XHTMLDocumentClass();
                    HTML.ROHTMLAccess.NewDocument(DocumentClassRef.Object);
                    DocumentClassRef.Interface.Language = (short)this.ThisContext.Control.Language;
                    return DocumentClassRef.Interface;
                }
                else
                {
                    return DocumentClassRef.Interface;
                }
            }
            catch
            {
                //Couldn't create - this dll is not registered correctly
                DocumentClassRef = null;
                return null;
            }
		}
		/// <summary>
		/// Releases - must be called from Run() if OnCreateDialogs has been called
		/// </summary>
		public void ROHTMLReleaseDocument()
		{			
			if (DocumentClassRef!=null)
			{
				DocumentClassRef.Release();
                DocumentClassRef = null;
			}
		}
		#endregion
		//*************
		//*** Event ***
		//*************
		#region Event
		/// <summary>
		/// This method is called, when context has been set.
		/// </summary>
		/// <param name="context">Instance of context.</param>
		public virtual void OnSetContext(Autodesk.REX.Framework.REXContext context)
		{
		}

		/// <summary>
		/// This method is called, when extension initialize.
		/// </summary>
		public virtual bool OnInitialize()
		{
			AccessRef.Create();

			return true;
		}

		/// <summary>
		/// This method is called, when extension create.
		/// </summary>
		public virtual void OnCreate()
		{
		}

		/// <summary>
		/// This method is called, when extension create for creation all dialogs.
		/// </summary>
		public virtual void OnCreateDialogs()
		{
			
		}

		/// <summary>
		/// This method is called, when control create layout.
		/// </summary>
		public virtual void OnCreateLayout()
		{
		}

		/// <summary>
		/// This method is called, when program want to run extension. When extension is not module,
		/// there is not need to call OnCanRun.
		/// </summary>
		public virtual bool OnCanRun()
		{
			return true;
		}
    
		/// <summary>
		/// This method is called, when program want to run extension. 
		/// </summary>
		public virtual void OnRun()
		{
		}

		/// <summary>
		/// This method is called, when need update all dialogs.
		/// </summary>
		public virtual void OnUpdateDialogs()
		{
		}
    
		/// <summary>
		/// This method is called, when need set all dilalogs.
		/// </summary>
		public virtual void OnSetDialogs()
		{
		}

		/// <summary>
		/// This method is called, when need set data from dialog.
		/// </summary>
		public virtual void OnSetData()
		{
		}

		/// <summary>
		/// This method is called, when need show results.
		/// </summary>
		public virtual void OnShowResults()
		{
		}

		/// <summary>
		/// This method is called, when need load program data from REX environments.
		/// </summary>
		public virtual void OnLoadJournalingData()
		{
			MainAccess.Event(REXAccess.REXAccessEvent.LoadJournalingData);
		}

		/// <summary>
		/// This method is called, when need save program data to REX environments.
		/// </summary>
		public virtual void OnSaveJournalingData()
		{
			MainAccess.Event(REXAccess.REXAccessEvent.SaveJournalingData);
		}

		/// <summary>
		/// This method is called, when need get extension name by context.
		/// </summary>
		/// <param name="nameContext"></param>
		public virtual String OnGetExtensionName(REXExtensionNameContext nameContext)
		{
			if (String.Compare(this.GetType().Assembly.GetName().Name,this.ThisContext.Extension.Name,true)!=0)
			{
				REXLogger.Set("");
				REXLogger.Log(REXLogger.Level.Error,
					"Assembly name differs from the ThisContext.Extension.Name. \n"+
					"Assembly name: "+this.GetType().Assembly.GetName().Name+" / ThisContext.Extension.Name: "+this.ThisContext.Extension.Name);
			}
		
			if (nameContext == REXExtensionNameContext.UniqueId)
				return ThisApplication.GetUniqueId().ToString();
			
			return ThisContext.Extension.Name;
		}

		/// <summary>
		/// This method is called, when program want to know if layout item can be activated.
		/// </summary>
		public virtual bool OnCanActivateLayout(REXLayoutItem LItem)
		{
			return true;
		}

		/// <summary>
		/// This method is called, when program want to activate layout item.
		/// </summary>
		public virtual void OnActivateLayout(REXLayoutItem LItem, bool Activate)
		{
		}

		/// <summary>
		/// On error selected
		/// </summary>
		public virtual void OnErrorSelected(REXErrorsEventArgs e)
		{
		}
    
		/// <summary>
		/// This method is called, when program want to close dialog.
		/// </summary>
		public virtual Boolean OnCanClose()
		{
			return OnCanClose(REXCanCloseType.Check);
		}
    
		/// <summary>
		/// This method is called, when program want to close dialog.
		/// </summary>
		public virtual Boolean OnCanClose(REXCanCloseType Type)
		{
			if (Type==REXCanCloseType.Check) return true;
			
			if (!CanCloseVal)
			{
				if (Type!=REXCanCloseType.Check)
				{
					CanCloseVal=true;
				}

				return false;
			}

			return CanCloseVal;
		}

		/// <summary>
		/// This method is called, when program close dialog.
		/// </summary>
		public virtual void OnClose()
		{
			if (Context.Control.ControlMode==REXControlMode.rxCtrlStandAloneDlgModeless && !ExtensionContext.Control.InteractiveCommand)
				AccessRef.Destroy();
			else
				AccessRef.Detach();

			if (ExtensionContext.Control.ForceHideManager)
			{
				System.SystemBase.Errors.AddError("ManagerCommand_Hide","ManagerCommand_Hide",null);
				ExtensionContext.Control.ShowErrorsDialog=false;
			}
		}
    
		/// <summary>
		/// This method is called, when preferences change either from Microstation's Default preferences or from the Rex Main Manager
		/// </summary>
		public virtual void OnPreferencesChanged()
		{
			MainAccess.Update();
		}
		/// <summary>
		/// This method is called, when regional settings change from the Rex Main Manager
		/// </summary>
		public virtual void OnRegionalSettingsChanged()
		{
		}
    
		/// <summary>
		/// This method is called, when program need custom command structure.
		/// </summary>
		/// <param name="CommandStruct">Custom command structure.</param>
		/// <returns>Custom command structure.</returns>
		public virtual Object OnCommand(ref REXCommand CommandStruct)
		{
			return null;
		}

		/// <summary>
		/// This method is called, when program need custom event structure.
		/// </summary>
		/// <param name="EventStruct">Custom event structure.</param>
		/// <returns>Custom event structure.</returns>
		public virtual Object OnEvent(ref REXEvent EventStruct)
		{
			return null;
		}

		/// <summary>
		/// This method is called, when program need text by name.
		/// </summary>
		/// <param name="Name">Name of text.</param>
		public virtual String OnGetText(String Name)
		{
			return "";
		}

		/// <summary>
		/// This method is called, when data has been saved.
		/// </summary>
		/// <param name="Result">Result of saving.</param>
		public virtual void OnDataSaved(bool Result)
		{
		}

		/// <summary>
		/// This method is called, when data is going to be saved.
		/// </summary>
		public virtual bool OnDataSave()
		{
			return true;
		}

		/// <summary>
		/// This method is called, when data has been loaded.
		/// </summary>
		/// <param name="Result">Result of loading.</param>
		public virtual void OnDataLoaded(bool Result)
		{
		}

		/// <summary>
		/// This method is called, when data is going to be loaded.
		/// </summary>
		public virtual bool OnDataLoad()
		{
			return true;
		}

		/// <summary>
		/// This method is called, when program want to clear results of extension.
		/// </summary>
		/// <param name="Implemented">True, if operation is implemented.</param>
		public virtual bool OnClear(out bool Implemented)
		{
			Implemented=false;
			return false;
		}

		/// <summary>
		/// This method is called, when program want to update results of extension.
		/// </summary>
		/// <param name="Implemented">True, if operation is implemented.</param>
		public virtual bool OnUpdate(out bool Implemented)
		{
			Implemented=false;
			return false;
		}

		/// <summary>
		/// This method is called, when template has to be loaded.
		/// </summary>
		public virtual bool OnLoadTemplate()
		{
			String TemplatePath="";
			Dictionary<String,Object> References=(Dictionary<String,Object>)Context.Extension.References;

			if (References.ContainsKey("REX_TemplatePath"))
			{
				TemplatePath=(String)References["REX_TemplatePath"];
			}

			if (TemplatePath!="")
			{
				return SystemRef.LoadFromFile(TemplatePath);
			}

			return true;
		}

		/// <summary>
		/// This method is called, when template has to be saved.
		/// </summary>
		public virtual bool OnSaveTemplate()
		{
			String TemplatePath="";
			Dictionary<String,Object> References=(Dictionary<String,Object>)Context.Extension.References;

			if (References.ContainsKey("REX_TemplatePath"))
			{
				TemplatePath=(String)References["REX_TemplatePath"];
			}

			if (TemplatePath!="")
			{
				return SystemRef.SaveToFile(TemplatePath,REXSystem.DataOperationType.All);
			}

			TemplatePath=SystemRef.SaveToTempFile();

			if (References.ContainsKey("REX_TemplatePath"))
			{
				References["REX_TemplatePath"]=TemplatePath;
			}
			else
			{
				References.Add("REX_TemplatePath",TemplatePath);
			}

			return true;
		}

		/// <summary>
		/// This method is called, when program want to check validity of extension.
		/// </summary>
		public virtual bool? OnCheckValidity()
		{
			if (REXAccessibility.IsExternalModule(ThisContext.Extension.Name))
			{
				return true;
			}

			if (ThisProduct!=Autodesk.REX.Framework.REXInterfaceType.rxIntRobot)
			{
				return true;
			}

			return null;
		}
    
		#endregion

		//**************************
		//*** Public properties ***
		//**************************
		#region Public_properties
		/// <summary>
		/// The extension itself.
		/// </summary>
		public REXExtension ThisExtension
		{
			get { return this; }
			set { }
		}

		/// <summary>
		/// Return reference to the aplication.
		/// </summary>
		public REXApplication ThisApplication
		{
			get
			{
				return ApplicationRef;
			}
		}

		/// <summary>
		///	Context of the calculation, e.g. ThisContext.Control.Mode.
		/// </summary>
		public REXContext ThisContext
		{
			get
			{
				if (ThisApplication!=null)
					return ThisApplication.Context2;

				return null;
			}
		}

		/// <summary>
		/// Interface type, e.g. ThisProduct==REXInterfaceType.rxIntAutoCAD2000.
		/// </summary>
		public Autodesk.REX.Framework.REXInterfaceType ThisProduct
		{
			get
			{
				if (ThisContext!=null)
					return ThisContext.Product.Type;				

				return Autodesk.REX.Framework.REXInterfaceType.rxUnknown;
			}
		}

		/// <summary>
		/// Returns standard run context
		/// </summary>
		public REXExtensionContext.REXStandardRunContext ThisRunContext
		{
			get
			{
				return ExtensionContext.Control.StandardRunContext;
			}
		}

		/// <summary>
		/// Returns reference to user interface
		/// </summary>
		public REXUI UI
		{
			get
			{
				return UIRef;
			}
		}

		/// <summary>
		/// Returns reference to layout
		/// </summary>
		public REXLayout Layout
		{
			get
			{
				return LayoutRef;
			}
		}

		/// <summary>
		/// Returns reference to system
		/// </summary>
		public REXSystem System
		{
			get
			{
				if (SystemRef==null)
				{
					SystemRef= new REXSystem(this);
				}
				return SystemRef;
			}
		}

		/// <summary>
		/// Returns reference to preferences of system
		/// </summary>
		public REXPreferences Preferences
		{
			get
			{
				return SystemRef.Preferences;
			}
		}

		/// <summary>
		/// Returns reference to system units
		/// </summary>
		public REXUnits Units
		{
			get
			{
				return SystemRef.Units;
			}
		}

		/// <summary>
		/// Returns reference to extension context
		/// </summary>
		public REXExtensionContext ExtensionContext
		{
			get
			{
				return ExtensionContextRef;
			}
		}

		/// <summary>
		/// Returns reference to context
		/// </summary>
		public REXContext Context
		{
			get
			{
				return ThisApplication.Context2;
			}
		}

		/// <summary>
		/// Returns reference to progress object
		/// </summary>
		public Autodesk.REX.Framework.IREXProgress Progress
		{
			get {return SystemRef.SystemBase.Tools.Progress;}
		}

		/// <summary>
		/// Access for setting type of communication between connection points
		/// </summary>
		public REXAccess MainAccess
		{
			get {return AccessRef;}
		}

		/// <summary>
		/// Returns reference to Civil 3D access
		/// </summary>
		public REXCivil3DAccess Civil3D
		{
			get {return AccessRef.Access("Civil3D") as REXCivil3DAccess;}
		}

		/// <summary>
		/// Returns reference to Inventor access
		/// </summary>
		public REXInventorAccess Inventor
		{
			get {return AccessRef.Access("Inventor") as REXInventorAccess;}
		}

		/// <summary>
		/// Returns reference to RCAD access
		/// </summary>
		public REXASDAccess RCAD
		{
			get {return AccessRef.Access("ASD") as REXASDAccess;}
		}

		/// <summary>
		/// Returns reference to ASD access
		/// </summary>
		public REXASDAccess ASD
		{
			get {return AccessRef.Access("ASD") as REXASDAccess;}
		}

		/// <summary>
		/// Returns reference to Revit access
		/// </summary>
		public REXRevitAccess Revit
		{
			get {return AccessRef.Access("Revit") as REXRevitAccess;}
		}

		/// <summary>
		/// Returns reference to Robot access
		/// </summary>
		public REXRobotAccess Robot
		{
			get {return AccessRef.Access("Robot") as REXRobotAccess;}
		}

		/// <summary>
		/// Returns reference to drawing facilities
		/// </summary>
		public REXDFM DFM
		{
			get
			{
				if (DFMRef==null)
				{
					DFMRef=new REXDFM(this);
				}
				return DFMRef;
			}
		}
		#endregion

		#region Event_handlers
		/// <summary>
		/// Occurs when error is selected
		/// </summary>
		private void ErrorHandler(object sender, Autodesk.REX.Framework.REXErrorsEventArgs e)
		{
			OnErrorSelected(e);
		}
		#endregion
	}
}
