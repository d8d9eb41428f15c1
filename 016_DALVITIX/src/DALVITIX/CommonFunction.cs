/*
 * Static helpers for the mapping code. Is2DMember tells whether a geometry member type is a slab,
 * a wall or one of three footing kinds. ForeachParam walks an element's parameter collections.
 */
namespace DALVITIX
{
	static public class CommonFunction
	{

		/// <summary>
		/// Every member type not listed, including any added later to the enum, returns false.
		/// </summary>
		public static bool Is2DMember(DALVITIX.DB.GeometryMemberType memberType)
		{
			switch (memberType)
			{
				case DALVITIX.DB.GeometryMemberType.SLAB:
				case DALVITIX.DB.GeometryMemberType.WALL:
				case DALVITIX.DB.GeometryMemberType.FOOTING_ISO:
				case DALVITIX.DB.GeometryMemberType.FOOTING_STRIP:
				case DALVITIX.DB.GeometryMemberType.FOOTING_MAT:

					return true;
				default:
					return false;
			}
		}

        /// <summary>
        /// Visits each parameter in Parameters and then in ParametersMap, reading each one's
        /// BuiltInParameter through an InternalDefinition cast. The result is always true.
        /// </summary>
        public static bool ForeachParam(Autodesk.Revit.DB.Element element)
	    {
            /* 값 설정을 위해서 인스턴스 파라미터보다 Parameter Map에 있는 파라미터들을 순회하는게 효과적이다. */
		    foreach (Autodesk.Revit.DB.Parameter param in element.Parameters)
		    {
			    switch (((Autodesk.Revit.DB.InternalDefinition)param.Definition).BuiltInParameter)
			    {
			
			    }
		    }
		
		    foreach (Autodesk.Revit.DB.Parameter param in element.ParametersMap)
		    {
			
			    // BuiltInParameter : Parameter의 이름이 왜지 모르는 남겨둔 BuiltInParameter : 보통 내부 Parameter로 보임.
			    // Implicit Parameter에 존재함.
			    switch (((Autodesk.Revit.DB.InternalDefinition)param.Definition).BuiltInParameter)
			    {
				
			    }
						
	
		    }
		    return true;
	    }

	}
}
