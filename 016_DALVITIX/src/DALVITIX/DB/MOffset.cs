/*
 * Describes the section offset of one member: a cardinal point, the reference centre,
 * cross-section offsets, a rotation angle and two T_SE_OFFSET records. The parameterless MOffset
 * constructor fills in defaults, so a new instance starts at the centre-centre point with zero
 * offsets and a non-null SeOffset. Offsets sort by Key.
 */
using System;

namespace DALVITIX.DB
{
    /// <summary>
    /// No explicit values are given, so members number from 0 in order: NONE is 0 and USERDEFINED
    /// is 3.
    /// </summary>
    public enum SEOFFSET_STATE
    {
        NONE,
        PROJECT2BB,
        ALONGREFM,
        USERDEFINED
    }

    public enum SECTOFFSET_CARDINALPOINT
    {
        /// <summary>
        /// LB through RT read as three rows of three with implicit values 0 to 8. T, C and B follow
        /// as 9, 10 and 11.
        /// </summary>
        LB, CB, RB,
        LC, CC, RC,
        LT, CT, RT,
        T, C, B,
    }

    public enum SECTOFFSET_LOCATECENTER
    {
        CENTEROFSECTION,
        CENTROID,
        SHEARCENTER,
    }

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class T_SE_OFFSET
    {
        public SEOFFSET_STATE enOffset;
        public double dDist;         /// 인덱스 번호에 따라 오프셋 된 길이가 달라진다.
        /// <summary>
        /// The constructor always allocates this array with three zero entries, so it is never null
        /// on a new instance.
        /// </summary>
        public double[] dAddOff;

        public T_SE_OFFSET()
        {
            enOffset = SEOFFSET_STATE.NONE;
            dDist = 0.0;
            dAddOff = new double[3];
        }
    }

    public class MOffset : IComparable
    {
        public MOffset()
        {
            Key = 0;
            MemberKey = 0;
            Type = "SECTOFFSET";
            CardinalPt = SECTOFFSET_CARDINALPOINT.CC;
            LocateCenter = SECTOFFSET_LOCATECENTER.CENTEROFSECTION;
            CrossOffX = 0.0;
            CrossOffY = 0.0;
            Angle = 0.0;
            AddOffYZ = 0.0;
            // Exactly two entries, each a separate object, so editing one entry does not change
            // the other.
            SeOffset = new T_SE_OFFSET[2] { new T_SE_OFFSET(), new T_SE_OFFSET() };
        }

        public int                         Key;
        public int                         MemberKey;
        public string                      Type;
        public SECTOFFSET_CARDINALPOINT    CardinalPt;
        public SECTOFFSET_LOCATECENTER     LocateCenter;
        public double                      CrossOffX;
        public double                      CrossOffY;
        public double                      Angle;
        public double                      AddOffYZ;
        public T_SE_OFFSET[] SeOffset;

        public int CompareTo(object obj)
        {
            // A null argument, or one that is not an MOffset, throws ApplicationException.
            var aOffset = obj as MOffset;
            if (aOffset == null)
                throw (new ApplicationException());

            return this.Key.CompareTo(aOffset.Key);
        }
    }
}
