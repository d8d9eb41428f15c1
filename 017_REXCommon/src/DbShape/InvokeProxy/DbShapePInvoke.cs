/*
 * Late-bound wrappers for a bar-shape COM object model: each call is forwarded by method name with
 * its arguments, and the result is cast to the declared type. ROBarShapeDbAccess, built on the
 * ROBarShapeDbAccessClass proxy, calls through Obj and hands out bars, a bar editor and stamp
 * data. The editor's GetData and the access object's GetStampData return RbctData, whose
 * GetAttribute returns RbctAttribute with typed getters and setters keyed by name and short index.
 * Every method here that returns a wrapper creates a new one and stores the raw COM result in its
 * Object property, so wrappers share only the underlying COM objects.
 */
using System;

namespace REX.Common.DbShape.InvokeProxy
{
    /// <summary>
    /// Direct casts on the COM results mean a result of any other type throws InvalidCastException
    /// instead of being converted.
    /// </summary>
    public class RbctAttribute : COMObject
    {
        /// <summary>
        /// Declared new, so it hides the GetLongValue inherited from COMObject; a call through a
        /// COMObject reference reaches the base version instead.
        /// </summary>
        public new int GetLongValue(string vName, short idx)
        {
            return (int)Invoke("GetLongValue", vName, idx);
        }
        public int GetObjectIdValue(string vName, short idx)
        {
            return (int)Invoke("GetObjectIdValue", vName, idx);
        }
        public double GetDoubleValue(string vName, short idx)
        {
            return (double)Invoke("GetDoubleValue", vName, idx);
        }
        public object GetPoint2dValue(string vName, short idx)
        {
            return Invoke("GetPoint2dValue", vName, idx);
        }
        public object GetPoint3dValue(string vName, short idx)
        {
            return Invoke("GetPoint3dValue", vName, idx);
        }
        /// <summary>
        /// Wraps whatever COM returned in a fresh RbctData, so a null result still yields a
        /// wrapper.
        /// </summary>
        public RbctData GetDataPointerValue(string vName, short idx)
        {
            RbctData Data = new RbctData();
            Data.Object = Invoke("GetDataPointerValue", vName, idx);

            return Data;
        }
        public string GetStringValue(string vName, short idx)
        {
            return (string)Invoke("GetStringValue", vName, idx);
        }
        public object GetMatrix3dValue(string vName, short idx)
        {
            return Invoke("GetMatrix3dValue", vName, idx);
        }
        /// <summary>
        /// Setters pass the value between name and index, in the COM argument order, and return the
        /// COM int result.
        /// </summary>
        public int SetLongValue(string vName, int value, short idx)
        {
            return (int)Invoke("SetLongValue", vName, value, idx);
        }
        public int SetObjectIdValue(string vName, int value, short idx)
        {
            return (int)Invoke("SetObjectIdValue", vName, value, idx);
        }
        public int SetDoubleValue(string vName, double value, short idx)
        {
            return (int)Invoke("SetDoubleValue", vName, value, idx);
        }
        public int SetPoint2dValue(string vName, object value, short idx)
        {
            return (int)Invoke("SetPoint2dValue", vName, value, idx);
        }
        public int SetPoint3dValue(string vName, object value, short idx)
        {
            return (int)Invoke("SetPoint3dValue", vName, value, idx);
        }
        /// <summary>
        /// Only the wrapped COM object is passed on, so pValue must already hold one, for instance
        /// from GetDataPointerValue.
        /// </summary>
        public int SetDataPointerValue(string vName, RbctData pValue, short idx)
        {
            return (int)Invoke("SetDataPointerValue", vName, pValue.Object, idx);
        }
        public int SetStringValue(string vName, string value, short idx)
        {
            return (int)Invoke("SetStringValue", vName, value, idx);
        }
        public int SetMatrix3dValue(string vName, object value, short idx)
        {
            return (int)Invoke("SetMatrix3dValue", vName, value, idx);
        }
        public short GetParameterNumber(string aName)
        {
            return (short)Invoke("GetParameterNumber", aName);
        }
        public int SetParameterNumber(string aName, short idx)
        {
            return (int)Invoke("SetParameterNumber", aName, idx);
        }
    }

    public class RbctData : COMObject
    {
        public string GetName()
        {
            return (string)Invoke("GetName");
        }
        /// <summary>
        /// Each call returns a new RbctAttribute wrapping the COM attribute for aName at index idx.
        /// </summary>
        public RbctAttribute GetAttribute(string aName, short idx)
        {
            RbctAttribute Attribute = new RbctAttribute();
            Attribute.Object = Invoke("GetAttribute", aName, idx);

            return Attribute;
        }
        public short GetAttributeNumber(string aName)
        {
            return (short)Invoke("GetAttributeNumber", aName);
        }
        public int SetAttributeNumber(string aName, short idx)
        {
            return (int)Invoke("SetAttributeNumber", aName, idx);
        }
    }

    public class ROBarEditor : COMObject
    {
        /// <summary>
        /// forWrite is passed as an int. The wrapper keeps no open state, so pairing Open with
        /// Close is left to the caller.
        /// </summary>
        public int Open(int id, int forWrite)
        {
            return (int)Invoke("Open", id, forWrite);
        }
        /// <summary>
        /// Hides the inherited GetData and wraps the COM result in a new RbctData.
        /// </summary>
        public new RbctData GetData()
        {
            RbctData dats = new RbctData();
            dats.Object = Invoke("GetData");

            return dats;
        }
        public int RefreshObject()
        {
            return (int)Invoke("RefreshObject");
        }
        public void Close() 
        { 
            Invoke("Close");
        }
    }

    /// <summary>
    /// Calls go through the proxy's Obj rather than COMObject.Invoke; the COM object itself is
    /// created by the base constructor.
    /// </summary>
    public class ROBarShapeDbAccess : ROBarShapeDbAccessClass
    {
        public void ResetAcDbDatabase()
        {
            Obj.Invoke("ResetAcDbDatabase");
        }
        public string GetWorkingUnits()
        {
            return (string)Obj.Invoke("GetWorkingUnits");
        }
        public void SetShapeDatabase(string shapeDbName)
        {
            Obj.Invoke("SetShapeDatabase", shapeDbName);
        }
        public int GetShapeSize()
        {
            return (int)Obj.Invoke("GetShapeSize");
        }
        public string GetShapeName(int idx)
        {
            return (string)Obj.Invoke("GetShapeName", idx);
        }
        public int CreateShapeBar(string shapeName)
        {
            return (int)Obj.Invoke("CreateShapeBar", shapeName);
        }
        public int CreateBar()
        {
            return (int)Obj.Invoke("CreateBar");
        }

        /// <summary>
        /// This overload and the SetBarShapeTo overload below pass 0 for acceptNullParams.
        /// </summary>
        public int SetBarShape(int barId)
        {
            return (int)Obj.Invoke("SetBarShape", barId, (int)0);
        }
        public int SetBarShapeTo(int barId, string shapeName)
        {
            return (int)Obj.Invoke("SetBarShapeTo", barId, shapeName, (int)0);
        }

        public int SetBarShape(int barId, int acceptNullParams)
        {
            return (int)Obj.Invoke("SetBarShape", barId, acceptNullParams);
        }
        public int SetBarShapeTo(int barId, string shapeName, int acceptNullParams)
        {
            return (int)Obj.Invoke("SetBarShapeTo", barId, shapeName, acceptNullParams);
        }
        public int CloneBar(int sourceId)
        {
            return (int)Obj.Invoke("CloneBar", sourceId);
        }
        public void ReleaseBar(int sourceId)
        {
            Obj.Invoke("ReleaseBar", sourceId);
        }

        public ROBarEditor CreateBarEditor()
        {
            ROBarEditor edt = new ROBarEditor();
            edt.Object = Obj.Invoke("CreateBarEditor");

            return edt;
        }
        /// <summary>
        /// The COM result is unboxed straight to IntPtr.
        /// </summary>
        public IntPtr CreateBarBmp(string shapeName)
        {
            return (IntPtr)Obj.Invoke("CreateBarBmp", shapeName);
        }
        public void DrawStamp(int barId, int wndHandle)
        {
            Obj.Invoke("DrawStamp", barId, wndHandle);
        }
        public RbctData GetStampData(int barId, int x, int y)
        {
            RbctData dats = new RbctData();
            dats.Object = Obj.Invoke("GetStampData", barId, x, y);

            return dats;
        }
        
        public double GetHookGabaritDiff(int barId, int hookIdx)
        {
            return (double)Obj.Invoke("GetHookGabaritDiff", barId, hookIdx);
        }
        /// <summary>
        /// Convert.ToInt64 accepts any numeric COM result type here, unlike the direct casts used
        /// elsewhere.
        /// </summary>
        public Int64 GetLastStatus()
        {
            return Convert.ToInt64(Obj.Invoke("GetLastStatus"));
        }
    }
}
