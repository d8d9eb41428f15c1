// Stand-in for the detailing host's COM server (RBCTCOMSERVERLib), written from its callers in 017_REXCommon
// (RCADAccess: REXASDCOMAccess; RCad/Units/REXUnitsControl: REXCOMUnitsControl): the interfaces of the host's
// root object as 017 reads them (preferences, unit mode, which kind of drawing is current, the units of the
// reinforcement job). 017 never creates these objects; it is handed them by the host, so there are no classes.
namespace RBCTCOMSERVERLib
{
    /// <summary>
    /// The host's applications (kinds of drawing): reinforcement, steel, formwork.
    /// </summary>
    public enum ERbctAppplication
    {
        CAD_UNKNOWN = 0,
        CAD_RBCR = 1,
        CAD_RBCS = 2,
        CAD_RBCX = 3,
    }

    /// <summary>
    /// The host's root object. IsCurDb... answer 1 when the current drawing is of that kind, else 0.
    /// </summary>
    public interface IRbctRcad
    {
        IRbctPreferencesData GetPreferencesData(ERbctAppplication App);
        IRbctUnitUtil GetUnitUtil(ERbctAppplication App);
        IRbctJobSettings GetReinforcementJobSettings();
        int IsCurDbRbcr();
        int IsCurDbRbcs();
        int IsCurDbRbcx();
    }

    public interface RbctRcad : IRbctRcad
    {
    }

    /// <summary>
    /// Preference values by section and key.
    /// </summary>
    public interface IRbctPreferencesData
    {
        int GetLongValue(string Section, string Key);
    }

    /// <summary>
    /// IsImperialUnitModeOn answers 1 when the application works in imperial units, else 0.
    /// </summary>
    public interface IRbctUnitUtil
    {
        int IsImperialUnitModeOn();
    }

    public interface IRbctJobSettings
    {
        IRbctUnits Units { get; }
    }

    /// <summary>
    /// The unit attributes of a job by name (e.g. RBCR_ATT_WORK).
    /// </summary>
    public interface IRbctUnits
    {
        IRbctAttribute GetAttribute(string Name, int Index);
    }

    /// <summary>
    /// A unit attribute's parameters by name (e.g. RBCR_PAR_NAME, RBCR_PAR_TYPE, RBCR_PAR_PREC).
    /// </summary>
    public interface IRbctAttribute
    {
        string GetStringValue(string Parameter);
        int GetLongValue(string Parameter);
    }
}
