/*
 * A named grid line between two WPF points. Lines sort by Name using string.CompareTo, which is
 * culture-sensitive; a null Name on this instance throws NullReferenceException, and an argument
 * that is not an MGridLine throws ApplicationException.
 */
using System;
using System.Windows;

namespace DALVITIX.DB
{
    public class MGridLine : IComparable
    {
        public MGridLine()
        {
        }

        public MGridLine(string name, Point startPt, Point endPt)
        {
            Name = name;
            StartPt = startPt;
            EndPt = endPt;
        }

        public string Name { get; set; }

        public Point StartPt {get;set;}
        public Point EndPt {get;set;}

        // Implementation of IComparable.CompareTo
        public int CompareTo(object obj)
        {
            MGridLine aLine = obj as MGridLine;
            if (aLine == null)
                throw (new ApplicationException());

            return this.Name.CompareTo(aLine.Name);
        }
    }
}
