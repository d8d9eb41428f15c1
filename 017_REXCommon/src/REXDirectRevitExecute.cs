/*
 * Runs a REX application inside Revit from several entry points: as Revit's external command, from
 * updater data, or directly against a document with chosen elements. The lighter overloads build
 * or reuse an ExternalCommandData and hand over to the seven-argument Execute. That overload fills
 * a REXContext, loads the engine, creates and shows the application held in AppRef, and maps the
 * extension's result to a Revit Result. The document-based overload swaps the user's selection for
 * the given elements for the length of the run and then puts the original selection back, because
 * elements reach the run only through the selection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace REX.Common
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around the command, so any model
    /// change made during the run must open its own.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class REXDirectRevitExecute : IExternalCommand
    {
        private REXApplication AppRef;

        public REXDirectRevitExecute(REXApplication application)
        {
            this.AppRef = application;
        }

        public Result Execute( UpdaterData updaterData )
        {
            var document = updaterData.GetDocument( );
            // GetUninitializedObject builds the command data without running a constructor, so its
            // fields stay zeroed apart from Application, which is set next.
            var commandData = (ExternalCommandData) FormatterServices.GetUninitializedObject(typeof(ExternalCommandData));
            var application = new UIApplication( document.Application );
            commandData.Application = application;
            string message = "";
            var objects = new Dictionary<string, object>( );
            // The updater data reaches the run under the key UpdaterData, which the main overload
            // copies into context.Product.Objects.
            objects.Add( "UpdaterData", updaterData );
            return this.Execute(commandData, ref message , new ElementSet() , Autodesk.REX.Framework.REXMode.API, Autodesk.REX.Framework.REXControlMode.API, "OperationUpdate",objects);
        }

        public Result Execute( Document doc, string runContext, List<Element> elements )
        {
            return this.Execute( doc, Autodesk.REX.Framework.REXMode.API, Autodesk.REX.Framework.REXControlMode.API, runContext, elements );
        }

        public Result Execute(Document doc, Autodesk.REX.Framework.REXMode mode, Autodesk.REX.Framework.REXControlMode controlMode, string runContext, List<Element> elements )
        {
            var commandData = (ExternalCommandData)FormatterServices.GetUninitializedObject(typeof(ExternalCommandData));
            var application = new UIApplication(doc.Application);
            commandData.Application = application;
            string message = "";
            var eSet = new ElementSet();
            var originSelectedElements = new List<Element>( );
            // The current selection is recorded so it can be restored after the run; ids whose
            // GetElement lookup returns null are dropped.
            UIDocument uiDoc = new UIDocument(doc);
            foreach (ElementId id in uiDoc.Selection.GetElementIds())
            {
                Element elem = uiDoc.Document.GetElement(id);
                if (elem != null)
                {
                    originSelectedElements.Add(elem);
                }
            }
            List<ElementId> elemIds = new List<ElementId>();
            // With null elements the selection is left as it is, so the run sees whatever was
            // already selected.
            if (elements != null)
            {
                elements.ForEach(o => { elemIds.Add(o.Id); });
                uiDoc.Selection.SetElementIds(elemIds);
            }

            // The elements travel only through the selection, and the ElementSet passed on is
            // empty. The main overload catches its own exceptions, so the restore below still runs
            // when the run fails.
            var status = this.Execute(commandData, ref message, eSet , mode, controlMode, runContext, null);
            elemIds.Clear( );
            originSelectedElements.ForEach( o => { elemIds.Add( o.Id ); } );
            uiDoc.Selection.SetElementIds( elemIds );
            return status;
        }

        /// <summary>
        /// Entry point Revit calls for the external command: API modes, an empty run context and no
        /// extra objects.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return this.Execute(commandData, ref message, elements, Autodesk.REX.Framework.REXMode.API, Autodesk.REX.Framework.REXControlMode.API, "", null);
        }

        /// <summary>
        /// Zostanie ustawiony RunContext poprzez metod SetRunContext, po za tym zostanie na tym obiekcie wykonana metoda 
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <param name="mode"></param>
        /// /// <param name="controlMode"></param>
        /// <param name="runContext"></param>
        /// <param name="objects"></param>
        /// <returns></returns>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements, Autodesk.REX.Framework.REXMode mode, Autodesk.REX.Framework.REXControlMode controlMode, string runContext, Dictionary<string, object> objects)
        {
            try
            {
                Autodesk.REX.Framework.REXContext context = new Autodesk.REX.Framework.REXContext();
                context.Control.Mode = mode;
                context.Control.ControlMode = controlMode;
                var revitDirectCommandAccess = new REXDirectRevitAccess();
                revitDirectCommandAccess.PresetContext(ref commandData, ref message, ref elements, ref context);

                if (objects != null)
                {
                    foreach (var o in objects.Keys )
                    {
                        context.Product.Objects.Add( o, objects[o] );
                    }
                }
                context.Control.Parent = null;
                // Parent stays null unless the engine publishes a REX_Parent handle. A null or
                // empty run context skips both SetRunContext and the REX_RunContext reference.
                if (string.IsNullOrEmpty(runContext) == false)
                {
                    REXController.SetRunContext(ref context, runContext);
                    // An existing REX_RunContext entry is overwritten and a missing one is added,
                    // so the reference always holds this call's run context.
                    if (context.Extension.References.ContainsKey("REX_RunContext"))
                    {
                        context.Extension.References["REX_RunContext"] = runContext;
                    }
                    else
                    {
                        context.Extension.References.Add("REX_RunContext", runContext);
                    }
                }

                Autodesk.REX.Framework.REXEnvironment Environment = new Autodesk.REX.Framework.REXEnvironment(REXConst.ENG_DedicatedVersionName);
                if (Environment.LoadEngine(ref context))
                {
                    object p;
                    // REX_Parent is unboxed to IntPtr, so it must hold a boxed IntPtr; any other
                    // value throws, and the call then ends in the catch as Failed.
                    if ( context.Control.References.TryGetValue( "REX_Parent" , out p ) )
                    {
                        context.Control.Parent = new HWnd( ( IntPtr )p );
                    }


                    if (AppRef.Create(ref context))
                    {
                        AppRef.Show();
                    }
                }

                // OK and OKNoMessage both count as success and Cancel as cancelled. Any other
                // value, including whatever Result holds when LoadEngine returns false, becomes
                // Failed.
                if (context.Extension.Result == Autodesk.REX.Framework.REXResultType.OK || context.Extension.Result == Autodesk.REX.Framework.REXResultType.OKNoMessage )
                {
                    return Result.Succeeded;
                }
                else if (context.Extension.Result == Autodesk.REX.Framework.REXResultType.Cancel)
                {
                    return Result.Cancelled;
                }
                return Result.Failed;

            }
            catch (Exception ex)
            {
                // Any exception is passed back to Revit through the message argument, together
                // with a Failed result.
                message = ex.Message;
                return Result.Failed;
            }


        }

    }
}
