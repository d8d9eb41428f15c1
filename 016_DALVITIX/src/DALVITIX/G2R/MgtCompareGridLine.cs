/*
 * Collects grid lines from JSON entries into a Hashtable. Only entries whose TYPE is GRID are
 * kept; other entries are ignored, and the method still returns true for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;
using DALVITIX.DB;
using System.Windows;

namespace DALVITIX.G2R
{
    class MgtCompareGridLine : MgtCompareBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MgtCompareGridLine()
        {
            m_cmdName ="*GRID";
        }
        protected override bool AddToOriginalsJson(JToken token, ref Hashtable origiHashtable)
        {
            MGridLine gridData = new MGridLine();
            // Datatype
            string datatype = token.Value<string>("TYPE");
            switch(datatype)
            {

                case "GRID":
                    gridData.Name = token.Value<string>("NAME");
                    List<double> tmpPosition = token.Value<JArray>("Start").Values<double>().ToList();
                    // Only the first two coordinates of Start and End are kept as a 2D point; an
                    // array shorter than two throws.
                    gridData.StartPt = new Point(tmpPosition[0], tmpPosition[1]);

                    tmpPosition = token.Value<JArray>("End").Values<double>().ToList();
                    gridData.EndPt = new Point(tmpPosition[0], tmpPosition[1]);
                    
                    // The key is the table's current count, so lines get 0, 1, 2 in arrival order
                    // when the table starts empty.
                    origiHashtable.Add(origiHashtable.Count,gridData);       
                break;
            }
            return true;
        }
    }
}
