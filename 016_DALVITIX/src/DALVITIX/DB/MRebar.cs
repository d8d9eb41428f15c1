/*
 * Holds the reinforcement of one member: three cover values and a list of RebarInfo bar sets. Each
 * set carries its style, bar type, diameter, hook data at both ends, optional group spacing and
 * the edge curves of its shape. MgtCompareRebar builds these from JSON, and MRebar sorts by
 * MemberKey.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace DALVITIX.DB
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public struct RebarEdgeInfo
    {
        public EdgeShapetype ShapeType;
        public double[] Pos1;
        public double[] Pos2;
        public double RadiusMajor;
        public double RadiusMinor;
        public double[] Center;
        public double[] RefDir;
        public double[] Normal;
    }

    public enum Rebar_Style
    {
        Rebar_Style_Standard = 0,
        /// <summary>
        /// Has the implicit value 1. MgtCompareRebar picks this style only when the JSON style text
        /// is exactly "Stirrup/Tie".
        /// </summary>
        Rebar_Style_Stirrup_Tie
    }

    public struct RebarInfo
    {
        public Rebar_Style rebarStyle;
        public string barType;
        public string rebarFamily;
        public double dia;
        public int hookTypeCoorI;
        public double hookStartAngleCoorI;
        public int hookTypeCoorJ;
        public double hookStartAngleCoorJ;
        public double[] normal;
        /// <summary>
        /// MgtCompareRebar fills spacing, groupLength and the two hoop flags only when isUseGroup
        /// is true. Otherwise they keep their defaults of 0 and false.
        /// </summary>
        public bool isUseGroup;
        public bool isIncludeFirstHoop;
        public bool isIncludeLastHoop;
        public double spacing;
        public double groupLength;
        public List<RebarEdgeInfo> edgeList;
    }

    public class MRebar : IComparable
    {
        public MRebar()
        {
        }

        /// <summary>
        /// The three covers are not set here and stay 0.0 until assigned.
        /// </summary>
        public MRebar(int MemberKey, List<RebarInfo> RebarList)
        {
            // 해석모델 부재 Key     
            this.MemberKey = MemberKey;

            // Rebar의 Geometry 정보  
            this.RebarList = RebarList;
        }

        public int MemberKey;

        public double TopCover;
        public double MidCover;
        public double BotCover;
        public List<RebarInfo> RebarList;


        public int CompareTo(object obj)
        {
            MRebar other = obj as MRebar;
            if (other != null)
                return this.MemberKey.CompareTo(other.MemberKey);
            // An argument that is not an MRebar goes to int.CompareTo(object). Null gives 1, a
            // boxed int compares by value, and any other type throws ArgumentException.
            return this.MemberKey.CompareTo(obj);
        }
    }
}
