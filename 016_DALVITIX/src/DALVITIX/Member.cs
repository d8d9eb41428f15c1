/*
 * The two kinds of exported member. Member1D is an analytical member along a curve (beam, column,
 * brace); when the analysis splits it into several elements, WriteMember lists those elements under
 * the member. Member2D is an analytical panel (floor, wall, foundation) and adds nothing to Member.
 */
using Newtonsoft.Json.Linq;

namespace DALVITIX
{
    internal class Member1D : Member
    {
        /// <summary>
        /// Appends {"Key": index + 1, "MemberKey": MembKey, "ElemList": [element numbers]} to
        /// members, where index is the member's place in the exported member list. A member without
        /// elements writes nothing.
        /// </summary>
        internal void WriteMember(int index, ref JArray members)
        {
            if (myElemList.Count == 0) return;

            JObject node = new JObject();
            node.Add("Key", index + 1);
            node.Add("MemberKey", MembKey);
            node.Add("ElemList", new JArray(myElemList));
            members.Add(node);
        }
    }

    internal class Member2D : Member
    {
    }
}
