/*
 * Keeps a set of distinct thickness definitions and writes them as numbered JSON thickness
 * entries. Thickness orders itself by type, then inner thickness, outer thickness and offset, so
 * the SortedList treats any two thicknesses that match on those fields as one key, whatever their
 * name, bSAME flag or number. The addThickness calls number each new entry as the current count
 * plus one and return that number, or -1 when an equal key already exists. The get methods look up
 * the stored number, and writeCmd emits the entries in number order. Entries come only from
 * addThickness calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using DALVITIX.DB;
using Newtonsoft.Json.Linq;
namespace Gen
{
    class Thickness : IComparable
    {
        public int iTHK;
        public string sType;
        public double dTHIK_IN;
        public double dTHIK_OUT;
        public bool bSAME;

        public bool bOffs;
        public int iOffsType;
        public double dOffs;

        public ThicknessType type;


        public Thickness()
        {
            iTHK = 0;
            sType = "VALUE";
            bSAME = true;
            dTHIK_IN = 0.0;
            dTHIK_OUT = 0.0;
            
            bOffs = false;
            iOffsType = 0;
            dOffs = 0;

            type = ThicknessType.None;
        }
        /// <summary>
        /// Tolerance used by every field comparison in CompareTo.
        /// </summary>
        const double PRECISION = 0.0000000001;
        
        public Thickness( int iTHK, string sType, bool bSAME, double dTHIK_IN, double dTHIK_OUT )
        {
            this.iTHK = iTHK;
            this.sType = sType;
            this.bSAME = bSAME;
            this.dTHIK_IN = dTHIK_IN;
            this.dTHIK_OUT = dTHIK_OUT;

            type = ThicknessType.None;
        }

        /// <summary>
        /// Compares type, then dTHIK_IN, dTHIK_OUT and dOffs, each to within PRECISION. sType,
        /// bSAME, bOffs, iOffsType and iTHK never affect the order, so they never affect key
        /// equality either. Passing a non-Thickness makes the cast throw.
        /// </summary>
        public int CompareTo(object obj)
        {
            Thickness thk = (Thickness)obj;
            if(type > thk.type) {
                return 1;
            }
            else if(type < thk.type) {
                return -1;
            }
               
            else {
                if(dTHIK_IN - thk.dTHIK_IN > PRECISION)
                    return 1;
                else if(dTHIK_IN - thk.dTHIK_IN < -PRECISION)
                    return -1;
                else {
                    if(dTHIK_OUT - thk.dTHIK_OUT > PRECISION)
                        return 1;
                    else if(dTHIK_OUT - thk.dTHIK_OUT < - PRECISION)
                        return -1;
                    else {
                        if( dOffs - thk.dOffs > PRECISION )
                            return 1;
                        else if( dOffs - thk.dOffs < -PRECISION )
                            return -1;
                        else
                            return 0;
                    }    
                }
            }
        }
    }
	class MgtCmdThickness : MgtCmdBase
	{
		protected SortedList m_cmdData;
		public MgtCmdThickness( string cmdName) : base(cmdName)
		{
            m_cmdData = new SortedList();
		}
        public int addThickness( Thickness nt )
        {
			// The passed object gets this number even when it is rejected as a duplicate. For
			// example, with two entries stored, nt.iTHK becomes 3 either way.
			int iThk = m_cmdData.Count+1;
			nt.iTHK = iThk;
            if (m_cmdData.IndexOfKey(nt) >= 0)
            {
                return -1;
            }
            else
            {
                // The key is the thickness itself and the value is its number, so a lookup by
                // value returns the number.
                m_cmdData.Add( nt, iThk );
                return iThk;
            }
        }
        public void ClearCmdData()
        {
            if(m_cmdData != null)
                m_cmdData.Clear();
        }
		public int addThickness(string sType, bool bSAME, double dTHIK_IN, double dTHIK_OUT)
		{
			int iThk = m_cmdData.Count+1;
			Thickness thk = new Thickness( iThk, sType, bSAME, dTHIK_IN, dTHIK_OUT );
            if (m_cmdData.IndexOfKey(thk) >= 0)
            {
                return -1;
            }
            else
            {
                m_cmdData.Add( thk, iThk );
                return iThk;
            }
		}
        public int getThickness( Thickness thk )
        {
            // The non-generic SortedList indexer gives null for a missing key, which turns into
            // -1. Any Thickness that compares equal finds the entry.
            object obj = m_cmdData[thk];
            if( obj != null )
                return (int)obj;
            else
                return -1;
        }

		public int getThicknessNumber(double dTHIK_IN, double dTHIK_OUT)
		{
			// The probe has type None and zero offset, so it only finds entries with those values
			// and matching thicknesses.
			Thickness thk = new Thickness(0, "VALUE", true, dTHIK_IN, dTHIK_OUT);
			object objVal = m_cmdData[thk];
			if( objVal != null )
				return (int)objVal;
			else
				return -1;
		}
		public override void Convert(bool bMakeData)
		{
			FilteredElementCollector colBoundaryCondition
				= new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc);
			colBoundaryCondition.OfClass(typeof(Autodesk.Revit.DB.Structure.BoundaryConditions)).ToElements();
		}
		public override void writeCmd( ref JObject root)
        {
			if( m_cmdData.Count == 0) return;

			IDictionaryEnumerator enumer = m_cmdData.GetEnumerator();

			// Inverts the list so that it is sorted by number. The numbers are unique because each
			// add uses count+1 and only ClearCmdData removes entries, which restarts numbering at
			// 1.
			SortedList sl = new SortedList();
			while(enumer.MoveNext())
			{
				sl.Add( enumer.Value, enumer.Key );
			}
			JArray commandList = new JArray();
			IList valueList = sl.GetValueList();
			for(int iThk = 0; iThk < valueList.Count; iThk++)
            {
				Thickness thickNess = (Thickness)valueList[iThk];
				// Entries with both thicknesses at zero are left out but keep their numbers. For
				// example, if 1 is (0,0) and 2 is (0.2,0.2), only iTHK 2 is written.
				if(thickNess.dTHIK_IN != 0 || thickNess.dTHIK_OUT != 0)
				{
					JObject jsonThickness = new JObject();
					jsonThickness.Add("iTHK", thickNess.iTHK);
					jsonThickness.Add("NAME", "");
					jsonThickness.Add("TYPE", thickNess.sType);
					jsonThickness.Add("bSAME", thickNess.bSAME);
					// Lengths are scaled by the length ratio and written as JSON numbers.
					jsonThickness.Add("THIK-IN", (thickNess.dTHIK_IN * DALVITIX.ExCmdRvt2DALVITIX.UnitFactor.LengthRatio));
					jsonThickness.Add("THIK-OUT", (thickNess.dTHIK_OUT * DALVITIX.ExCmdRvt2DALVITIX.UnitFactor.LengthRatio));
					jsonThickness.Add("bOFFSET", thickNess.bOffs);
					jsonThickness.Add("OFFTYPE", thickNess.iOffsType);
					jsonThickness.Add("VALUE", (thickNess.dOffs * DALVITIX.ExCmdRvt2DALVITIX.UnitFactor.LengthRatio));

					commandList.Add(jsonThickness);
				}
            }
            // If every entry was skipped, an empty array is still added under the command name.
            root.Add(this.m_cmdName, commandList);
        }
	};
}
