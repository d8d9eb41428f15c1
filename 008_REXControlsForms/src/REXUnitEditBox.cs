/*
 * Extends REXEditBox with unit-aware members: the unit type, the power and the unit engine, plus
 * getters and setters for the value and its range limits, either as stored values or through a
 * REXInterfaceType. Every member reaches the inherited EditControlEngine and calls the member of
 * the same name. The box keeps no state of its own, so every read returns what the engine
 * currently holds. EditControlEngine is already typed as REXEditControlEngine<Color> in
 * REXEditBox, so no cast is needed here. The member list mirrors REXUnitComboBox.
 */
using Autodesk.REX.Framework;
using REX.Controls.Common;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace REX.Controls.Forms
{
    /// <summary>
    /// Represets Textbox REX unit
    /// </summary>
    [System.ComponentModel.ToolboxItem(true), ToolboxBitmap(typeof(REXUnitEditBox), "REXUnitEditBox.Icon.bmp")]

    public class REXUnitEditBox : REXEditBox
    {
        #region Public Properties

        /// <summary>
        /// REX unit type determining value type and unit symbols in the field automaticly.
        /// </summary>
        public EUnitType UnitType
        {
            // Read through base.EditControlEngine on every access. After SetEditControlEngine
            // swaps the engine, this property reports the new engine's unit type.
            get { return base.EditControlEngine.UnitType; }
            set { base.EditControlEngine.UnitType = value; }
        }

        /// <summary>
        /// Gets the power of the unit, zero if invalid
        /// </summary>
        public double Power
        {
            // Not cached; the power lives only in the engine.
            get { return base.EditControlEngine.Power; }
            set { base.EditControlEngine.Power = value; }
        }

        /// <summary>
        /// Unit engine used for recalculating of the values.
        /// </summary>
        public Autodesk.REX.Framework.IREXUnits UnitEngine
        {
            // The unit engine is stored in the edit engine. Every value and range member below
            // goes through that same edit engine.
            get { return base.EditControlEngine.UnitEngine; }
            set { base.EditControlEngine.UnitEngine = value; }
        }
        #endregion
        #region Public Functions

        /// <summary>
        /// Internal database setvalue
        /// </summary>
        /// <param name="value"></param>
        public void SetDataBaseValue(double value)
        {
            // Goes straight to the engine with a number. Unlike the Text setter, no string is
            // parsed in the box.
            base.EditControlEngine.SetDataBaseValue(value);
        }

        /// <summary>
        /// Internal database complex set value
        /// </summary>
        /// <param name="values"></param>
        public void SetComplexDataBaseValue(List<double> values)
        {
            // The list is handed on as given. The box neither copies nor checks it.
            base.EditControlEngine.SetComplexDataBaseValue(values);
        }

        /// <summary>
        /// Internal database getvalue
        /// </summary>
        /// <returns></returns>
        public double GetDataBaseValue()
        {
            // Counterpart of SetDataBaseValue; both act on the same engine object.
            return base.EditControlEngine.GetDataBaseValue();
        }

        /// <summary>
        /// Internal database complex get value
        /// </summary>
        /// <returns></returns>
        public List<double> GetComplexDataBaseValue()
        {
            // Returns the engine's list without copying it here.
            return base.EditControlEngine.GetComplexDataBaseValue();
        }

        /// <summary>
        /// Interface database value for max range
        /// </summary>
        /// <param name="value"></param>
        public void SetBaseMaxValue(double value)
        {
            // The minimum and the maximum are forwarded independently. The box never checks that
            // the minimum stays below the maximum.
            base.EditControlEngine.SetBaseMaxValue(value);
        }

        /// <summary>
        /// Interface database value for min range
        /// </summary>
        /// <param name="value"></param>
        public void SetBaseMinValue(double value)
        {
            base.EditControlEngine.SetBaseMinValue(value);
        }

        /// <summary>
        /// Interface database getvalue for max range
        /// </summary>
        /// <returns></returns>
        public double GetBaseMaxValue()
        {
            // Reads the limit from the engine on every call, not from a value remembered by the
            // box.
            return base.EditControlEngine.GetBaseMaxValue();
        }

        /// <summary>
        /// Interface database getvalue for min range
        /// </summary>
        /// <returns></returns>
        public double GetBaseMinValue()
        {
            return base.EditControlEngine.GetBaseMinValue();
        }
        #endregion

        #region Public Functions for interface REXInterfaceType

        /// <summary>
        /// Set the value in interface type units
        /// </summary>
        /// <param name="value"></param>
        /// <param name="interfaceType"> interfface type </param>
        public void SetDataInterfaceValue(double value, REXInterfaceType interfaceType)
        {
            // The interfaceType argument is passed on unchanged, and no conversion is done in the
            // box.
            base.EditControlEngine.SetDataInterfaceValue(value, interfaceType);
        }

        /// <summary>
        /// Set complex value in interface type units
        /// </summary>
        /// <param name="values"></param>
        /// <param name="interfaceType"></param>
        public void SetComplexDataInterfaceValue(List<double> values, REXInterfaceType interfaceType)
        {
            base.EditControlEngine.SetComplexDataInterfaceValue(values, interfaceType);
        }

        /// <summary>
        /// Get the value in interface type units
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public double GetDataInterfaceValue(REXInterfaceType interfaceType)
        {
            // Reads back through the same engine and interfaceType argument that the setter above
            // uses.
            return base.EditControlEngine.GetDataInterfaceValue(interfaceType);
        }

        /// <summary>
        /// Get complex value in interface type units
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public List<double> GetComplexDataInterfaceValue(REXInterfaceType interfaceType)
        {
            return base.EditControlEngine.GetComplexDataInterfaceValue(interfaceType);
        }
        
        /// <summary>
        /// Set the maxrange value in interface type units
        /// </summary>
        /// <param name="value"></param>
        /// <param name="interfaceType"></param>
        public void SetInterfaceMaxValue(double value, REXInterfaceType interfaceType)
        {
            // Forwarded with the interfaceType argument unchanged, like the value setters above.
            base.EditControlEngine.SetInterfaceMaxValue(value, interfaceType);
        }

        /// <summary>
        /// Set the minrange value in interface type units
        /// </summary>
        /// <param name="value"></param>
        /// <param name="interfaceType"></param>
        public void SetInterfaceMinValue(double value, REXInterfaceType interfaceType)
        {
            base.EditControlEngine.SetInterfaceMinValue(value, interfaceType);
        }

        /// <summary>
        /// Get the maxrange value in interface type units
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public double GetInterfaceMaxValue(REXInterfaceType interfaceType)
        {
            // Reads the limit back through the same engine and interfaceType argument that
            // SetInterfaceMaxValue uses.
            return base.EditControlEngine.GetInterfaceMaxValue(interfaceType);
        }

        /// <summary>
        /// Get the minrange value in interface type units
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public double GetInterfaceMinValue(REXInterfaceType interfaceType)
        {
            // Reads the limit back through the same engine and interfaceType argument that
            // SetInterfaceMinValue uses.
            return base.EditControlEngine.GetInterfaceMinValue(interfaceType);
        }
        #endregion
    }
}
