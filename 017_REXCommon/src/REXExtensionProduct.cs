/*
 * Default implementation of the IREXExtension hooks for a product. Each hook is virtual and only
 * returns a neutral value, so a product class overrides just the hooks it needs. Boolean checks
 * default to true, text to the empty string and command and event handlers to null, while OnClear
 * reports itself as not implemented. None of the hooks calls another, so overriding one never
 * changes what the others do.
 */
namespace REX.Common
{
    using System;
    using Autodesk.REX.Framework;

    //-------------------------------------------------------------------------------------
    public class REXExtensionProduct : REXExtensionObject, IREXExtension
    //-------------------------------------------------------------------------------------
    {
        // --------------------------
        public REXExtensionProduct( REXExtension Extension ) : base( Extension )
        // --------------------------
        {
        }
        // --------------------------
        public virtual void OnCreate( )
        // --------------------------
        {
        }
        // --------------------------
        public virtual void OnRun()
        // --------------------------
        {
        }
        // --------------------------
        public virtual bool OnClear( out bool Implemented )
        // --------------------------
        {
            // Reports the clear as not provided. An override must assign Implemented on every
            // path, as out parameters require.
            Implemented = false;
            return false;
        }
        // --------------------------
        public virtual bool OnInitialize()
        // --------------------------
        {
            // Returns true, so a product without an override reports successful initialization.
            return true;
        }

        // --------------------------
        public virtual void OnCreateDialogs()
        // --------------------------
        {
        }
        // --------------------------
        public virtual void OnCreateLayout()
        // --------------------------
        {
        }
        // --------------------------
        public virtual void OnSetDialogs()
        // --------------------------
        {
        }

        // --------------------------
        public virtual void OnSetData()
        // --------------------------
        {
        }
        // --------------------------
        public virtual void OnShowResults()
        // --------------------------
        {
        }

        // --------------------------
        public virtual void OnActivateLayout( REXLayoutItem LItem, bool Activate )
        // --------------------------
        {
        }
        // --------------------------
        public virtual void OnErrorSelected(Autodesk.REX.Framework.REXErrorsEventArgs e)
        // --------------------------
        {
        }
        // --------------------------
        public virtual bool OnCanRun()
        // --------------------------
        {
            // OnCanRun and both OnCanClose overloads default to true. The overload taking
            // REXCanCloseType does not call the parameterless one, so a product that overrides
            // only one still gets true from the other.
            return true;
        }
        // --------------------------
        public virtual bool OnCanClose()
        // --------------------------
        {
            return true;
        }
        // --------------------------
        public virtual bool OnCanClose( REXCanCloseType Type )
        // --------------------------
        {
            return true;
        }
        // --------------------------
        public virtual void OnClose(  )
        // --------------------------
        {
        }
        // --------------------------
        public virtual void OnPreferencesChanged()
        // --------------------------
        {
        }
        // --------------------------
        public virtual string OnGetText( string Name )
        // --------------------------
        {
            // Returns the empty string for every name, so a product that supplies text must
            // override this.
            return "";
        }
        // --------------------------
        public virtual object OnCommand( ref Autodesk.REX.Framework.REXCommand CommandStruct )
        // --------------------------
        {
            // Null is the default result for commands and events alike.
            return null;
        }
        // --------------------------
        public virtual object OnEvent( ref Autodesk.REX.Framework.REXEvent EventStruct )
        // --------------------------
        {
            return null;
        }
        // --------------------------
        public virtual void OnUpdateDialogs()
        // --------------------------
        {
        }

        // --------------------------
        public virtual bool OnDataLoad()
        // --------------------------
        {
            // Load and save hooks default to true; OnDataLoaded and OnDataSaved receive a Result
            // flag and ignore it unless overridden.
            return true;
        }
        // --------------------------
        public virtual void OnDataLoaded( bool Result )
        // --------------------------
        {
        }
        // --------------------------
        public virtual bool OnDataSave()
        // --------------------------
        {
            return true;
        }
        // --------------------------
        public virtual void OnDataSaved( bool Result )
        // --------------------------
        {
        }
        // --------------------------
        public virtual bool OnLoadTemplate()
        // --------------------------
        {
            // Template hooks also return true by default.
            return true;
        }
        // --------------------------
        public virtual bool OnSaveTemplate()
        // --------------------------
        {
            return true;
        }

    }
    //-------------------------------------------------------------------------------------
}
