/*
 * Holds one analysis-model member: its key and name, element and member categories, section and
 * material keys, three local axis vectors and the edge curves that outline its shape. EdgeInfo
 * describes one edge, and which of its fields are meaningful depends on ShapeType. Members sort by
 * Key through CompareTo.
 */
using System;
using System.Collections.Generic;

namespace DALVITIX.DB
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public struct EdgeInfo
    {
        public EdgeShapetype ShapeType;
        public int Vertices;
        public double RadiusMajor;
        public double RadiusMinor;
        public double[] Pos1;
        public double[] Pos2;
        public double[] Center;
        public double[] Normal;
        public double[] RefDir;
    }

    public class MGeometryMember : IComparable
    {
        public MGeometryMember()
        {
        }

        /// <summary>
        /// Stores each argument as given. The arrays and EdgeList are kept by reference, not
        /// copied, so later changes the caller makes to them show through in this member.
        /// </summary>
        public MGeometryMember(int Key, string Name, ElementType type, GeometryMemberType memberType, 
                                int PropKey, int MatlKey, double[] LocalVectorX, double[] LocalVectorY, double[] LocalVectorZ,
                                int ShapeDim, int EdgeCnt, List<EdgeInfo> EdgeList)
        {
            // 해석모델 부재 Key     
            this.Key         = Key;        
            // 해석모델 부재 Name    
            this.Name        = Name;
            // 해석모델 부재 유형
            this.type        = type;
            // 해석모델 부재 유형
            this.memberType = memberType;

            // 해석모델 부재별 단면 Prop키
            this.PropKey     = PropKey;
            // 해석모델 부재별 재료 Matl키
            this.MatlKey = MatlKey;

            // Global Coord X
            this.LocalVectorX = LocalVectorX;
            // Global Coord Y        
            this.LocalVectorY = LocalVectorY;
            // Global Coord Z        
            this.LocalVectorZ = LocalVectorZ;

            // 부재 모양의 차원
            this.ShapeDim     = ShapeDim;
            // Edge 개수
            this.EdgeCnt      = EdgeCnt;
            // 해석모델 부재의 Edge Geometry 정보 
            this.EdgeList     = EdgeList;
        }

        public int Key;
        public string Name;

        public ElementType type;
        public GeometryMemberType memberType;

        public int PropKey;
        public int MatlKey;

        public double[] LocalVectorX;
        public double[] LocalVectorY;
        public double[] LocalVectorZ;

        public int ShapeDim;

        /// <summary>
        /// EdgeCnt is an independent value. This class never checks it against EdgeList.Count or
        /// keeps the two in step.
        /// </summary>
        public int EdgeCnt;
        public List<EdgeInfo> EdgeList;

        // Implementation of IComparable.CompareTo
        public int CompareTo(object obj)
        {
            // The as cast yields null for a null argument or any object of another type. Both
            // cases therefore end in ApplicationException rather than an ordering.
            MGeometryMember aMGeometryMember = obj as MGeometryMember;
            if (aMGeometryMember == null)
                throw (new ApplicationException());

            return this.Key.CompareTo(aMGeometryMember.Key);
        }
    }
}
