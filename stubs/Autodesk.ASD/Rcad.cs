// Stand-in for the detailing host's .NET API (namespaces Autodesk.ASD, Autodesk.ASD.Root), written from its
// callers in 017_REXCommon (RCADAccess: REXRCADAccess, REXASDDotAccess; RCad/Units/REXUnitsControl:
// REXDotUnitsControl): the interfaces of the host's root object and of its remote access object as 017 reads
// them. 017 never creates these objects; it is handed them by the host, so there are no classes.
using Autodesk.ASD.Reinforcement;
using Autodesk.ASD.Root;

namespace Autodesk.ASD
{
    /// <summary>
    /// Preference values by section and key.
    /// </summary>
    public interface IRbctDotPreferencesData
    {
        int GetLongValue(string Section, string Key);
    }

    public interface IRbctDotUnitUtil
    {
        bool IsImperialUnitModeOn();
    }
}

namespace Autodesk.ASD.Root
{
    /// <summary>
    /// The host's applications (kinds of drawing): reinforcement, steel, formwork.
    /// </summary>
    public enum eRBCT_APPLICATION
    {
        CAD_UNKNOWN = 0,
        CAD_RBCR = 1,
        CAD_RBCS = 2,
        CAD_RBCX = 3,
    }

    /// <summary>
    /// The host's root object. IsCurDb... tell whether the current drawing is of that kind.
    /// </summary>
    public interface IRbctDotRcad
    {
        IRbctDotPreferencesData GetPreferencesData(eRBCT_APPLICATION App);
        IRbctDotUnitUtil GetUnitUtil(eRBCT_APPLICATION App);
        IRbcrDotJobSettings GetReinforcementJobSettings();
        bool IsCurDbRbcr();
        bool IsCurDbRbcs();
        bool IsCurDbRbcx();
    }

    /// <summary>
    /// The host's object reached over an IPC channel: its root object and its drawing program's application.
    /// </summary>
    public interface IRbctDotCad
    {
        object GetAutoCAD();
        IRbctDotRcad GetRcad();
    }
}
