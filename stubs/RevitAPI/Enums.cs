// Stand-in for the CAD host's API (Autodesk.Revit.DB): the enumerations, with the members the files use.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter
    {
        INVALID = -1,
        FAMILY_STRUCT_MATERIAL_TYPE = -1001000,
        REBAR_ELEM_BAR_TYPE,
        STRUCTURAL_ASSET_CLASS,
        STRUCTURAL_MATERIAL_PARAM,
    }

    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Levels = -2000240,
        OST_Grids,
        OST_Materials,
        OST_Walls,
        OST_Floors,
        OST_StructuralColumns,
        OST_StructuralFraming,
        OST_Rebar,
    }

    public enum ParameterType
    {
        Invalid,
        Text,
        Integer,
        Number,
        Length,
        Material,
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
    public enum StructuralMaterialType
    {
        Undefined,
        Steel,
        Concrete,
        Wood,
        Other,
    }
}
