/*
 * Collects the model's levels as stories and writes them as a JSON array under the command name.
 * Convert empties the list and, unless the shared model info turns levels off, adds one story per
 * Level with its name and elevation and increments the shared level counter. writeCmd then writes
 * each story once per elevation, cleaning and trimming its name, scaling its elevation by the
 * length ratio and filling the other story fields with zeros. Convert must run before writeCmd, or
 * nothing is written.
 */
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using DALVITIX.DB;
using Newtonsoft.Json.Linq;

namespace Gen
{
	class MgtCmdStory : MgtCmdBase
	{
		protected ArrayList m_cmdData;
		public MgtCmdStory( string cmdName)
         :base(cmdName)
		{
			this.m_cmdData = new ArrayList();
		}
		public void addStory(string sName, double level, bool bFLDIAP)
		{
			this.m_cmdData.Add( new MStory( sName, level, bFLDIAP ) );
		}
		public override void Convert(bool bMakeData)
		{
			// Clearing first means that calling Convert again replaces the stories instead of
			// adding duplicates.
			this.m_cmdData.Clear();

			if (!DALVITIX.ExCmdRvt2DALVITIX.Instance.modelInfo.bLevel)
				return;

            FilteredElementCollector levels0 = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc);
			foreach (Element lvl in levels0.OfClass(typeof(Level)).ToElements())
			{
				Level level = lvl as Level;
				if( level != null )
				{
                    addStory(level.Name, level.Elevation, false);
					DALVITIX.ExCmdRvt2DALVITIX.Instance.modelInfo.nCountLevel++;
				}
			}
		}
		public override void writeCmd( ref JObject root)
		{
			// With no stories, no key is added to root at all.
			if( this.m_cmdData.Count == 0 ) return;

			JArray commandList = new JArray();

            SortedSet<double> overlabElev = new SortedSet<double>();
            {
                foreach (MStory s in this.m_cmdData)
                {
                    // Skips any story within 0.0001 of an elevation already written, and the first
                    // story in list order wins. For example, with levels at 3.0 and 3.00005 only
                    // the first is written.
                    var result = overlabElev.GetViewBetween(s.level - 0.0001, s.level + 0.0001);
                    if (result.Count > 0)
                    {
                        continue;
                    }
                    string sName = s.sName;
                    sName = DALVITIX.Utils.RemoveMgtReservedChars(sName);
                    // Names are capped at 20 characters after the reserved characters are removed.
                    if (sName.Length > 20)
                    {
                        sName = sName.Substring(0, 20);
                    }

                    JObject jsonStory = new JObject();
                    jsonStory.Add("NAME", sName);
                    // LEVEL is written as a string, while the other fields are written as JSON
                    // numbers or booleans.
                    jsonStory.Add("LEVEL", (s.level * DALVITIX.ExCmdRvt2DALVITIX.UnitFactor.LengthRatio).ToString());
                    jsonStory.Add("bFLDIAP", s.bFLDIAP);
                    jsonStory.Add("WINDWX", 0);
                    jsonStory.Add("WINDWY", 0);
                    jsonStory.Add("WINDCX", 0);
                    jsonStory.Add("WINDCY", 0);
                    jsonStory.Add("ECCX", 0);
                    jsonStory.Add("ECCY", 0);
                    jsonStory.Add("IECCX", 0);
                    jsonStory.Add("IECCY", 0);
                    jsonStory.Add("TAFX", 0);
                    jsonStory.Add("TAFY", 0);
                    jsonStory.Add("WTAFX", 0);
                    jsonStory.Add("WTAFY", 0);
                    jsonStory.Add("AreaPosNum", 0);

                    commandList.Add(jsonStory);

                    // Only written elevations are recorded, so a skipped story never blocks a
                    // later one.
                    overlabElev.Add(s.level);
                }
            }

            // JObject.Add throws if root already holds a key with this command name.
            root.Add(this.m_cmdName, commandList);
		}
	};
}
