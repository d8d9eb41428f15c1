// Stand-in for the civil host's COM interop (namespace Autodesk.AECC.Interop.Land), written from its callers
// in 017_REXCommon (Civil3DAccess, Civil3D/Units/REXUnitsControl): a drawing's settings as 017 reads them (the
// drawing units, how plotted text shows). Interfaces only; the host hands them.
namespace Autodesk.AECC.Interop.Land
{
    /// <summary>
    /// Units of a drawing.
    /// </summary>
    public enum AeccDrawingUnitType
    {
        AeccDrawingUnitTypeFoot = 1,
        AeccDrawingUnitTypeInch = 2,
    }

    /// <summary>
    /// How text shows when plotted.
    /// </summary>
    public enum AeccPlottedTextDisplayType
    {
        aePlotText_Reference = 0,
    }

    /// <summary>
    /// The settings of a drawing: general ones and the drawing's own.
    /// </summary>
    public interface AeccSettingsRoot
    {
        AeccSettingsGeneral GeneralSettings { get; }
        AeccSettingsDrawing DrawingSettings { get; }
    }

    public interface AeccSettingsGeneral
    {
        AeccSettingsAmbient AmbientSettings { get; }
    }

    /// <summary>
    /// Ambient settings. Those of the drawing settings also have a property per kind of quantity, with its
    /// Unit and Precision (each with a Value), which 017 reads by name.
    /// </summary>
    public interface AeccSettingsAmbient
    {
        AeccSettingsAmbientGeneral GeneralSettings { get; }
    }

    public interface AeccSettingsAmbientGeneral
    {
        AeccSettingsPlottedTextDisplay PlottedTextDisplay { get; }
    }

    public interface AeccSettingsPlottedTextDisplay
    {
        AeccPlottedTextDisplayType Value { get; }
    }

    public interface AeccSettingsDrawing
    {
        AeccSettingsAmbient AmbientSettings { get; }
        AeccSettingsUnitZone UnitZoneSettings { get; }
    }

    public interface AeccSettingsUnitZone
    {
        AeccDrawingUnitType DrawingUnits { get; }
    }
}
