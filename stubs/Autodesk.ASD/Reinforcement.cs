// Stand-in for the detailing host's .NET API (namespace Autodesk.ASD.Reinforcement), written from its callers
// in 017_REXCommon (RCad/Units/REXUnitsControl: REXDotUnitsControl): the units of the reinforcement job, as
// attributes whose parameters 017 reads. Interfaces only; the host hands them.
namespace Autodesk.ASD.Reinforcement
{
    /// <summary>
    /// Unit attributes of a reinforcement job.
    /// </summary>
    public enum eRBCR_ATT
    {
        RBCR_ATT_WORK = 0,
    }

    /// <summary>
    /// Parameters of a unit attribute: its unit's name, its display type and its precision.
    /// </summary>
    public enum eRBCR_PAR
    {
        RBCR_PAR_NAME = 0,
        RBCR_PAR_TYPE = 1,
        RBCR_PAR_PREC = 2,
    }

    public interface IRbcrDotJobSettings
    {
        IRbcrDotUnits Units { get; }
    }

    public interface IRbcrDotUnits
    {
        IRbcrDotAttribute GetAttribute(eRBCR_ATT Attribute, int Index);
    }

    public interface IRbcrDotAttribute
    {
        string GetStringValue(eRBCR_PAR Parameter, int Index);
        int GetLongValue(eRBCR_PAR Parameter, int Index);
    }
}
