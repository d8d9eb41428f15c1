/*
 * Reads *REBAR JSON tokens into MRebar objects and adds them, keyed by member key, to the
 * hashtable passed by reference. For each token it reads the member key and three covers, then
 * walks RebarList. Each element becomes a RebarInfo with bar and hook data, optional group data, a
 * normal vector and edge curves parsed from CurveList. The MRebar is added only when RebarList is
 * a JSON array, yet true is returned either way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using DALVITIX.DB;

namespace DALVITIX.G2R.MgtCompares
{
    internal class MgtCompareRebar : MgtCompareBase
    {
        // 생성자
        public MgtCompareRebar()
        {
            m_cmdName = "*REBAR";
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException on a key that is already present. A second token
        /// with the same MembKey therefore stops parsing at that token instead of replacing the
        /// first.
        /// </summary>
        protected override bool AddToOriginalsJson(Newtonsoft.Json.Linq.JToken token, ref Hashtable origiHashtable)
        {
            DB.MRebar rebar = new DB.MRebar();
            rebar.MemberKey = JsonUtil.ParseInt(token, "MembKey");
            rebar.TopCover = JsonUtil.ParseDouble(token, "TopCovering");
            rebar.MidCover = JsonUtil.ParseDouble(token, "MidCovering");
            rebar.BotCover = JsonUtil.ParseDouble(token, "BotCovering");
            // The list is created before RebarList is inspected, so a built MRebar never has a
            // null RebarList.
            rebar.RebarList = new List<RebarInfo>();

            JToken arrEle = token["RebarList"];
            if (null != arrEle && JTokenType.Array == arrEle.Type)
            {
                foreach (JToken Ele in arrEle)
                {
                    RebarInfo rebarInfo = new RebarInfo();
                    // The style is kept as text and mapped to Rebar_Style further down. If
                    // RebarStyle is absent, style is null and the Equals call below throws
                    // NullReferenceException.
                    string style = Ele.Value<string>("RebarStyle");
                    rebarInfo.barType = Ele.Value<string>("RebarBarType");
                    rebarInfo.rebarFamily = Ele.Value<string>("RebarFamily");
                    rebarInfo.dia = JsonUtil.ParseDouble(Ele, "Dia");
                    rebarInfo.hookTypeCoorI = JsonUtil.ParseInt(Ele, "HookTypeCoorI");
                    rebarInfo.hookStartAngleCoorI = JsonUtil.ParseDouble(Ele, "HookStartAngleCoorI");
                    rebarInfo.hookTypeCoorJ = JsonUtil.ParseInt(Ele, "HookTypeCoorJ");
                    rebarInfo.hookStartAngleCoorJ = JsonUtil.ParseDouble(Ele, "HookStartAngleCoorJ");
                    rebarInfo.isUseGroup = Ele.Value<bool>("UseGroup");
                    // The group fields are read only for grouped bars. Ungrouped bars keep 0 for
                    // spacing and groupLength and false for both hoop flags.
                    if (rebarInfo.isUseGroup)
                    {
                        rebarInfo.isIncludeFirstHoop = Ele.Value<bool>("IncludeFirst");
                        rebarInfo.isIncludeLastHoop = Ele.Value<bool>("IncludeLast");
                        rebarInfo.spacing = JsonUtil.ParseDouble(Ele, "Spacing");
                        rebarInfo.groupLength = JsonUtil.ParseDouble(Ele, "GroupLength");
                    }

                    // Normal must be a JSON array of numbers. Its length is not checked, so any
                    // element count is accepted.
                    rebarInfo.normal = Ele.Value<JArray>("Normal").Values<double>().ToArray();

                    rebarInfo.rebarStyle = Rebar_Style.Rebar_Style_Standard;
                    // This is an exact, case-sensitive match. "Stirrup/Tie" gives the stirrup
                    // style, and any other text, such as "stirrup/tie", stays Standard.
                    if (style.Equals("Stirrup/Tie"))
                    {
                        rebarInfo.rebarStyle = Rebar_Style.Rebar_Style_Stirrup_Tie;
                    }

                    rebarInfo.edgeList = new List<RebarEdgeInfo>();
                    // CurveList must be present, because its Type is read directly. A value that
                    // is not an array leaves edgeList empty.
                    JToken jttmp = Ele[("CurveList")];

                    if (JTokenType.Array == jttmp.Type)
                    {
                        foreach (JToken eleEdge in jttmp)
                        {
                            RebarEdgeInfo edgeInfo = new RebarEdgeInfo();
                            // The shape name is parsed case-insensitively, so "arc" and "ARC" both
                            // give ARC. A name that matches no EdgeShapetype member throws
                            // ArgumentException.
                            edgeInfo.ShapeType = (EdgeShapetype)Enum.Parse(typeof(EdgeShapetype), eleEdge.Value<string>("ShapeType"), true);
                            // Pos holds two coordinate arrays: its first item becomes Pos1 and its
                            // second becomes Pos2.
                            JArray jaPos = eleEdge.Value<JArray>("Pos");
                            edgeInfo.Pos1 = jaPos[0].Values<double>().ToArray();
                            edgeInfo.Pos2 = jaPos[1].Values<double>().ToArray();
                            // A LINE edge keeps only its two points. Its Center, Normal and RefDir
                            // stay null and both radii stay 0.
                            if (EdgeShapetype.LINE != edgeInfo.ShapeType)
                            {
                                if (EdgeShapetype.ARC == edgeInfo.ShapeType)
                                {
                                    // ARC and CIRCLE edges read Center and Normal but no radii or
                                    // RefDir, so RadiusMajor and RadiusMinor stay 0 and RefDir
                                    // stays null.
                                    edgeInfo.Center = eleEdge.Value<JArray>("Center").Values<double>().ToArray();
                                    edgeInfo.Normal = eleEdge.Value<JArray>("Normal").Values<double>().ToArray();
                                }
                                else if (EdgeShapetype.CIRCLE == edgeInfo.ShapeType)
                                {
                                    edgeInfo.Center = eleEdge.Value<JArray>("Center").Values<double>().ToArray();
                                    edgeInfo.Normal = eleEdge.Value<JArray>("Normal").Values<double>().ToArray();
                                }
                                else if (EdgeShapetype.ELLIPSE == edgeInfo.ShapeType || EdgeShapetype.CIRCLE == edgeInfo.ShapeType)
                                {
                                    // An ELLIPSE edge also reads both radii and the RefDir vector.
                                    edgeInfo.RadiusMajor = JsonUtil.ParseDouble(eleEdge, "RadiusMajor");
                                    edgeInfo.RadiusMinor = JsonUtil.ParseDouble(eleEdge, "RadiusMinor");
                                    edgeInfo.Center = eleEdge.Value<JArray>("Center").Values<double>().ToArray();
                                    edgeInfo.Normal = eleEdge.Value<JArray>("Normal").Values<double>().ToArray();
                                    edgeInfo.RefDir = eleEdge.Value<JArray>("RefDir").Values<double>().ToArray();
                                }
                            }
                            rebarInfo.edgeList.Add(edgeInfo);
                        }
                    }
                    rebar.RebarList.Add(rebarInfo);
                }
                // Runs once per token, after all of its bars are parsed, so the hashtable maps
                // each integer member key to one complete MRebar.
                origiHashtable.Add(rebar.MemberKey, rebar);
            }

            return true;
        }
    }
}
