// Stand-in for the CAD host's API (Autodesk.Revit.DB): the enumerations, with the members the files use.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter
    {
        INVALID = -1,
        FAMILY_STRUCT_MATERIAL_TYPE = -1001000,
        REBAR_ELEM_BAR_TYPE,
        REBAR_ELEM_HOOK_START_TYPE,
        REBAR_ELEM_HOOK_END_TYPE,
        REBAR_ELEM_HOOK_START_ROTATION,
        REBAR_ELEM_HOOK_END_ROTATION,
        REBAR_SHAPE_HOOK_ANGLE,
        STRUCTURAL_MATERIAL_PARAM,
        STRUCTURAL_BEND_DIR_ANGLE,
        STRUCTURAL_BEAM_END0_ELEVATION,
        STRUCTURAL_BEAM_END1_ELEVATION,
        Y_JUSTIFICATION,
        Z_JUSTIFICATION,
        YZ_JUSTIFICATION,
        Y_OFFSET_VALUE,
        Z_OFFSET_VALUE,
        CLEAR_COVER_TOP,
        CLEAR_COVER_BOTTOM,
        CLEAR_COVER_OTHER,
        CLEAR_COVER_EXTERIOR,
        CLEAR_COVER_INTERIOR,
        DATUM_TEXT,
        LEVEL_ELEV,
        LEVEL_PARAM,
        FAMILY_BASE_LEVEL_PARAM,
        FAMILY_BASE_LEVEL_OFFSET_PARAM,
        FAMILY_TOP_LEVEL_PARAM,
        FAMILY_TOP_LEVEL_OFFSET_PARAM,
        INSTANCE_REFERENCE_LEVEL_PARAM,
        FLOOR_HEIGHTABOVELEVEL_PARAM,
        WALL_BASE_CONSTRAINT,
        WALL_HEIGHT_TYPE,
        WALL_USER_HEIGHT_PARAM,
        WALL_KEY_REF_PARAM,
        FORCE_UNIT,
        VIEW_DETAIL_LEVEL,
        WINDOW_WIDTH,
        WINDOW_HEIGHT,
        SCHEDULE_BASE_LEVEL_PARAM,
        STRUCTURAL_MATERIAL_TYPE = FAMILY_STRUCT_MATERIAL_TYPE,
        // The values of a property set's structural asset (see PropertySetElement).
        STRUCTURAL_ASSET_CLASS = -1150464,
        STRUCTURAL_ASSET_BEHAVIOR = -1140322,
        STRUCTURAL_ASSET_YOUNG_MODULUS = -1140401,
        STRUCTURAL_ASSET_POISSON_RATIO = -1140412,
        STRUCTURAL_ASSET_SHEAR_MODULUS = -1140413,
        STRUCTURAL_ASSET_THERMAL_EXPANSION = -1140415,
        STRUCTURAL_ASSET_DENSITY = -1152313,
        STRUCTURAL_ASSET_YIELD_STRESS = -1140318,
        STRUCTURAL_ASSET_TENSILE_STRENGTH = -1140319,
        STRUCTURAL_ASSET_CONCRETE_COMPRESSION = -1140314,
    }

    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Levels = -2000240,
        OST_Grids,
        OST_Materials,
        OST_Walls,
        OST_WallsStructure,
        OST_WallsSubstrate,
        OST_WallsInsulation,
        OST_WallsFinish1,
        OST_WallsFinish2,
        OST_WallsMembrane,
        OST_Floors,
        OST_StructuralColumns,
        OST_StructuralFraming,
        OST_StructuralFoundation,
        OST_Rebar,
        OST_AnalyticalNodes,
        OST_FloorAnalytical,
        OST_FoundationSlabAnalytical,
        OST_ProjectInformation,
        OST_Windows,
        OST_Doors,
    }

    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_MATERIALS = -5000000,
        PG_CONSTRUCTION = -5000006,
        PG_GENERAL = -5000093,
    }

    public enum ParameterType
    {
        Invalid,
        Text,
        Integer,
        Number,
        Length,
        Material,
        Area,
        Volume,
        Angle,
        Force,
        LinearForce,
        AreaForce,
        Moment,
        MomentOfInertia,
        MassPerUnitLength,
    }

    public enum StructuralAssetClass
    {
        Undefined = -1,
        Basic,
        Generic,
        Metal,
        Concrete,
        Wood,
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum YJustification { Left, Center, Origin, Right }

    public enum ZJustification { Top, Center, Origin, Bottom }

    public enum StructuralMaterialType
    {
        Undefined,
        Steel,
        Concrete,
        Wood,
        Other,
        PrecastConcrete,
    }
}
