/*
 * Emits curve members as a JSON array, but only when at least one curve member in
 * ExCmdRvt2DALVITIX.ListMember spans more than one element. Each curve member is then written
 * through Member1D.WriteMember with its list index, and a shared set of element IDs skips any
 * member whose element was already claimed earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Forms.Grid;
using System.Windows.Forms;
using Autodesk.Revit.DB.IFC;
using DALVITIX;

namespace Gen
{
  class MgtCmdMember : MgtCmdBase
  {
    #region Data
    protected ArrayList m_cmdData;
    #endregion

    public MgtCmdMember(string cmdName) : base(cmdName)
    {
      m_cmdData = new ArrayList();
    }

    public override void Convert(bool bMakeData) { }

    public override void writeCmd(ref JObject root)
    {
      //---------------Needed for curve member that divided in to multiple element-----------------
      bool isIncludedMultiElementCurveMember = false;

      for(int i = 0; i < ExCmdRvt2DALVITIX.ListMember.Count; i++)
      { if(ExCmdRvt2DALVITIX.ListMember[i].IsCurve && ExCmdRvt2DALVITIX.ListMember[i].myElemList.Count > 1)
        {
          isIncludedMultiElementCurveMember = true;
          break;
        }
      }

      // Otherwise nothing is added to root, not even an empty array.
      if(!isIncludedMultiElementCurveMember) return;
      
      JArray ELMTs = new JArray();
      HashSet<int> ListMemberElementIDs = new HashSet<int>();
      for (int i = 0; i < ExCmdRvt2DALVITIX.ListMember.Count; i++)
      {
        Member member = ExCmdRvt2DALVITIX.ListMember[i];
        if(!member.IsCurve) continue; //Nothing to do for plane member

        //Curve member
        bool isContainsNewMemberElementID = true;
        // IDs added before a repeat is found stay in the set, even though this member is then
        // skipped.
        foreach (var married_elemID in member.myElemList)
        {
          if (ListMemberElementIDs.Contains(married_elemID))
          {
            isContainsNewMemberElementID = false;
            break;
          }
          else
          {
            ListMemberElementIDs.Add(married_elemID);
          }
          
        }

        if (isContainsNewMemberElementID)
        {
          (ExCmdRvt2DALVITIX.ListMember[i] as Member1D).WriteMember(i, ref ELMTs);
        }
      }
      root.Add(m_cmdName, ELMTs);
    }
  }
}
