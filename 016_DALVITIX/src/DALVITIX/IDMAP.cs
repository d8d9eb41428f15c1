/*
 * Pairs a Revit ElementId with a number and a type string, and finds the Revit ID for a given
 * number and type by scanning ImptDatabase.IDs.Mapping.
 */
using System;
using Autodesk.Revit.DB;


namespace DALVITIX
{
    struct IDMAP : IComparable
    {
        public Autodesk.Revit.DB.ElementId revit;
        public int gen;
        public string type;

        public IDMAP(Autodesk.Revit.DB.ElementId idRevitElementID, int iMGTNumber, string sMGTType)
        {
            this.revit = idRevitElementID;
            this.gen = iMGTNumber;
            this.type = sMGTType;
        }
        //sort definition
        public int CompareTo(Object obj)
        {
            // Sorts by type with string.CompareTo, which is culture-sensitive, then by gen; e.g.
            // ("BEAM",3) against ("BEAM",7) gives -4. A null or non-IDMAP argument makes the
            // unboxing cast throw.
            IDMAP rhs = (IDMAP)obj;
            //type based sort
            int retval = this.type.CompareTo(rhs.type);
            //number based sort
            if (retval == 0)
                retval = (this.gen - rhs.gen);
            return retval;
        }
       
        //static function
        public static ElementId GetRevitID(int eleid, string type)
        {
            // Scans every entry in turn; the first one, in enumeration order, whose type is
            // exactly equal and whose gen matches wins, and InvalidElementId is returned when none
            // match.
            foreach (System.Collections.DictionaryEntry eleid_pair in ImptDatabase.IDs.Mapping)
            {

                IDMAP idmap = (IDMAP)eleid_pair.Value;
                if (idmap.type == type && idmap.gen == eleid)
                    return idmap.revit;
            }
            return ElementId.InvalidElementId;
        }

    }
}
