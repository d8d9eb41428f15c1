/*
 * Records an opening in a member: the member key and the edge curves of its outline. MOpening is a
 * struct, so every copy shares the same EdgeList reference, and default(MOpening) has a null
 * EdgeList.
 */
using System;
using System.Collections.Generic;

namespace DALVITIX.DB
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public struct OpeningEdgeInfo
    {
        public EdgeShapetype ShapeType;
        public double[] Pos1;
        public double[] Pos2;
        public double RadiusMajor;
        public double RadiusMinor;
        public double[] Center;
        public double[] AxisX;
        public double[] Normal;
    }

    public struct MOpening : IComparable
    {
        public MOpening(int MemberKey, int EdgeCnt, List<OpeningEdgeInfo> EdgeList)
        {
            // 해석모델 부재 Key     
            this.MemberKey = MemberKey;
            // Edge 개수    
            this.EdgeCnt = EdgeCnt;
            // 해석모델 부재의 Edge Geometry 정보  
            this.EdgeList = EdgeList;
        }

        public int MemberKey;
        public int EdgeCnt;
        public List<OpeningEdgeInfo> EdgeList;

        public int CompareTo(object obj)
        {
            if (obj is MOpening)
                return this.MemberKey.CompareTo(((MOpening)obj).MemberKey);
            // Any argument that is not an MOpening goes to int.CompareTo(object). That call
            // returns 1 for null, compares by value for a boxed int, and throws ArgumentException
            // for anything else.
            return this.MemberKey.CompareTo(obj);
        }
    }
}
