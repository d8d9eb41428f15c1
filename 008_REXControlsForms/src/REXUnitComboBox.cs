/*
 * Adds unit-aware members to the REXComboBox drop-down: the unit type, the power and the unit
 * engine, plus getters and setters for the value and its range limits, either as stored values or
 * through a REXInterfaceType. No member keeps state of its own. Each one casts the inherited
 * EditControlEngine to REXEditControlEngine<Color> and calls the member of the same name, so the
 * box adds no parsing, conversion or caching. Both families of methods act on that one engine
 * object.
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
    /// Represets ComboBox REX unit
    /// </summary>
    [System.ComponentModel.ToolboxItem(true), ToolboxBitmap(typeof(REXUnitComboBox), "REXUnitComboBox.Icon.bmp")]
    public class REXUnitComboBox : REXComboBox
    {
        #region Public Properties

        /// <summary>
        /// REX unit type determining value type and unit symbols in the field automaticly.
        /// </summary>
        public EUnitType UnitType
        {
            // The cast is repeated on every access instead of being kept in a field, so it always
            // reaches whatever engine the base control holds at that moment. If that object is not
            // a REXEditControlEngine<Color>, the cast throws InvalidCastException. If it is null,
            // the member access throws NullReferenceException.
            get { return ((REXEditControlEngine<Color>)EditControlEngine).UnitType; }
            set { ((REXEditControlEngine<Color>)EditControlEngine).UnitType = value; }
        }

        /// <summary>
        /// Gets the power of the unit, zero if invalid
        /// </summary>
        public double Power
        {
            // Reads and writes go straight to the engine, so the combo box keeps no copy of the
            // power that could fall out of step with it.
            get { return ((REXEditControlEngine<Color>)EditControlEngine).Power; }
            set { ((REXEditControlEngine<Color>)EditControlEngine).Power = value; }
        }

        /// <summary>
        /// Unit engine used for recalculating of the values.
        /// </summary>
        public Autodesk.REX.Framework.IREXUnits UnitEngine
        {
            // The unit engine is stored in the edit engine, not in the combo box. Every value and
            // range member below goes through that same edit engine.
            get { return ((REXEditControlEngine<Color>)EditControlEngine).UnitEngine; }
            set { ((REXEditControlEngine<Color>)EditControlEngine).UnitEngine = value; }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Internal database setvalue
        /// </summary>
        /// <param name="value"></param>
        public void SetDataBaseValue(double value)
        {
            ((REXEditControlEngine<Color>)EditControlEngine).SetDataBaseValue(value);
        }

        /// <summary>
        /// Internal database complex set value
        /// </summary>
        /// <param name="values"></param>
        public void SetComplexDataBaseValue(List<double> values)
        {
            ((REXEditControlEngine<Color>)EditControlEngine).SetComplexDataBaseValue(values);
        }

        /// <summary>
        /// Internal database getvalue
        /// </summary>
        /// <returns></returns>
        public double GetDataBaseValue()
        {
            // Pairs with SetDataBaseValue above, and both call the same engine object. The combo
            // box itself does no conversion or caching between the two.
            return ((REXEditControlEngine<Color>)EditControlEngine).GetDataBaseValue();
        }

        /// <summary>
        /// Internal database complex get value
        /// </summary>
        /// <returns></returns>
        public List<double> GetComplexDataBaseValue()
        {
            // The list comes back from the engine as it is. This method neither copies nor filters
            // it.
            return ((REXEditControlEngine<Color>)EditControlEngine).GetComplexDataBaseValue();
        }

        /// <summary>
        /// Interface database value for max range
        /// </summary>
        /// <param name="value"></param>
        public void SetBaseMaxValue(double value)
        {
            ((REXEditControlEngine<Color>)EditControlEngine).SetBaseMaxValue(value);
        }

        /// <summary>
        /// Interface database value for min range
        /// </summary>
        /// <param name="value"></param>
        public void SetBaseMinValue(double value)
        {
            ((REXEditControlEngine<Color>)EditControlEngine).SetBaseMinValue(value);
        }

        /// <summary>
        /// Interface database getvalue for max range
        /// </summary>
        /// <returns></returns>
        public double GetBaseMaxValue()
        {
            // Counterpart of SetBaseMaxValue. The limit is read from the engine on each call, not
            // from a value remembered by the combo box.
            return ((REXEditControlEngine<Color>)EditControlEngine).GetBaseMaxValue();
        }

        /// <summary>
        /// Interface database getvalue for min range
        /// </summary>
        /// <returns></returns>
        public double GetBaseMinValue()
        {
            // Counterpart of SetBaseMinValue. The minimum and the maximum are forwarded
            // independently, and the box never compares them with each other.
            return ((REXEditControlEngine<Color>)EditControlEngine).GetBaseMinValue();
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
            ((REXEditControlEngine<Color>)EditControlEngine).SetDataInterfaceValue(value, interfaceType);
        }

        /// <summary>
        /// Set complex value in interface type units
        /// </summary>
        /// <param name="values"></param>
        /// <param name="interfaceType"></param>
        public void SetComplexDataInterfaceValue(List<double> values, REXInterfaceType interfaceType)
        {
            ((REXEditControlEngine<Color>)EditControlEngine).SetComplexDataInterfaceValue(values, interfaceType);
        }

        /// <summary>
        /// Get the value in interface type units
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public double GetDataInterfaceValue(REXInterfaceType interfaceType)
        {
            // The interfaceType argument is passed to the engine unchanged. The combo box does no
            // unit conversion of its own.
            return ((REXEditControlEngine<Color>)EditControlEngine).GetDataInterfaceValue(interfaceType);
        }

        /// <summary>
        /// Get complex value in interface type units
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public List<double> GetComplexDataInterfaceValue(REXInterfaceType interfaceType)
        {
            // Same forwarding as the single-value getter, with the same interfaceType passed
            // through. The list is returned without being copied here.
            return ((REXEditControlEngine<Color>)EditControlEngine).GetComplexDataInterfaceValue(interfaceType);
        }

        /// <summary>
        /// Set the maxrange value in interface type units
        /// </summary>
        /// <param name="value"></param>
        /// <param name="interfaceType"></param>
        public void SetInterfaceMaxValue(double value, REXInterfaceType interfaceType)
        {
            ((REXEditControlEngine<Color>)EditControlEngine).SetInterfaceMaxValue(value, interfaceType);
        }

        /// <summary>
        /// Set the minrange value in interface type units
        /// </summary>
        /// <param name="value"></param>
        /// <param name="interfaceType"></param>
        public void SetInterfaceMinValue(double value, REXInterfaceType interfaceType)
        {
            ((REXEditControlEngine<Color>)EditControlEngine).SetInterfaceMinValue(value, interfaceType);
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
            return ((REXEditControlEngine<Color>)EditControlEngine).GetInterfaceMaxValue(interfaceType);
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
            return ((REXEditControlEngine<Color>)EditControlEngine).GetInterfaceMinValue(interfaceType);
        }
        #endregion
    }
}
