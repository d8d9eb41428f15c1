/*
 * Recognises what kind of cross-section an outline is and measures it. Analyse first reduces the
 * points to corners with ToVertexContour, which also records in m_radArc the radii of rounded
 * corners it sharpens. It then takes a tilt angle from the lowest edge, rotates the corners onto
 * the axes and runs the shape checks in a fixed order, retrying in a frame turned 90 degrees
 * unless a specific type matched. Each check sorts the rotated points by Y, tests how many share
 * each level, and writes widths, thicknesses and stored radii into the shared REXSectionDimens.
 * The outcome is kept in m_sectionParams and read through Params.
 */
using System;
using System.Collections.Generic;

namespace REX.Common.Geometry
{
    /// <summary>
    /// State is kept between calls: m_radArc is refilled by each ToVertexContour run and read by
    /// every shape check, so the radii a check copies belong to a contour only after
    /// ToVertexContour has processed it, which Analyse ensures by calling it first.
    /// </summary>
    public class REXSectionGeometry
    {

        /// <summary>
        /// Width of the axis-aligned bounding box, taken as the X span between its two corners; an
        /// empty or null list gives an empty box and so 0. Inside Analyse it is measured on rotated
        /// points, so it is the width in the aligned frame.
        /// </summary>
        protected double GetRect_B(List<REXxyz> section)
        {
            List<REXxyz> bBox = MarkBoundaryBox(section);

            if (bBox.Count != 0)
            {
                REXxyz pt1 = bBox[0];
                REXxyz pt2 = bBox[1];

                return Math.Abs(pt1.x - pt2.x);
            }

            return 0;
        }

        /// <summary>
        /// Height counterpart of GetRect_B: the Y span of the bounding box, or 0 when the box is
        /// empty.
        /// </summary>
        protected double GetRect_H(List<REXxyz> section)
        {
            List<REXxyz> bBox = MarkBoundaryBox(section);

            if (bBox.Count != 0)
            {
                REXxyz pt1 = bBox[0];
                REXxyz pt2 = bBox[1];

                return Math.Abs(pt1.y - pt2.y);
            }

            return 0;
        }
        /// <summary>
        /// 展平后的轮廓是否满足圆形要求
        /// </summary>
        private bool CheckCIRCLE(List<REXxyz> contour, REXSectionDimens dimens)
        {
            // MarkRadius returns 0 for anything it does not accept as a circle, so rad is
            // overwritten on every call, and is set to 0 when the contour fails.
            dimens.rad = MarkRadius(contour);

            if (dimens.rad != 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 展平后的轮廓是否满足L形要求
        /// </summary>
        private bool CheckLSection(List<REXxyz> contour, REXSectionDimens dimens, ref bool turned)
        {
            int contourSize = contour.Count;
            // X goes into row 0 and Y into row 1, so REXGeometry.SortByY can reorder both
            // coordinates of each point together while the list keeps its own order.
            double[,] usection = new double[2, contourSize];

            for (int i = 0; i < contourSize; ++i)
            {
                usection[0, i] = contour[i].x;
                usection[1, i] = contour[i].y;
            }

            REXGeometry.SortByY(ref usection); // сортируем по Y по возрастанию

            // An L outline with axis-parallel edges has six corners on three horizontal levels,
            // two corners per level; each loop below checks that one pair shares a Y within
            // EpsilonDouble.
            if (contourSize == 6)
            {
                int indexPt = 0;

                double i1 = usection[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(i1 - usection[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                // Moves to the next level: pairs sit at indices 0-1, 2-3 and 4-5 after sorting.
                indexPt += 2;

                i1 = usection[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(i1 - usection[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                indexPt += 2;

                i1 = usection[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(i1 - usection[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                // If the bottom pair spans the full width b, the wide leg is at the bottom and the
                // section is not turned. Example: corners
                // (0,0),(100,0),(100,10),(10,10),(10,100),(0,100) give a bottom span of 100 = b,
                // so tw = |10-0| = 10 from the top pair, tf = 10 - 0 = 10 and w = 100 - 10 = 90.
                if ((Math.Abs(Math.Abs(usection[0, 0] - usection[0, 1]) - dimens.b)) < REXGeometry.EpsilonDouble)
                {
                    turned = false;

                    dimens.tw = Math.Abs(usection[0, 4] - usection[0, 5]);
                    dimens.tf = Math.Abs(usection[1, 0] - usection[1, 2]);

                    dimens.bf = dimens.b;
                    dimens.w = dimens.b - dimens.tw;
                }
                else
                {
                    // The bottom pair is narrower than b, so the full-width leg is on top: the
                    // bottom pair gives tw, the gap from the second level to the third gives tf2,
                    // and the *2 fields are filled instead of bf, tf and w.
                    turned = true;

                    dimens.tw = Math.Abs(usection[0, 0] - usection[0, 1]);
                    dimens.tf2 = Math.Abs(usection[1, 4] - usection[1, 2]);

                    dimens.bf2 = dimens.b;
                    dimens.w2 = dimens.b - dimens.tw;
                }

                // Radii recorded by ToVertexContour in the order found; only the first two are
                // used, and r or r2 keep their previous values when fewer radii exist.
                if (m_radArc.Count >= 1) 
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                return true;
            }

            return false;
        }
        /// <summary>
        /// Т-образная форма
        /// </summary>
        private bool CheckTSection(List<REXxyz> contour, bool Type1, REXSectionDimens dimens, ref bool turned)
        {
            int ucross = contour.Count;
            double[,] uCross = new double[2, ucross];

            for (int i = 0; i < ucross; ++i)
            {
                uCross[0, i] = contour[i].x;
                uCross[1, i] = contour[i].y;
            }

            REXGeometry.SortByY(ref uCross); //y порядок по возрастанию

            // A T outline has eight corners on levels of 2, 4 and 2 points from the bottom up; the
            // loops below check each level in turn.
            if (ucross == 8)
            {
                int indexPt = 0;

                double i1 = uCross[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(i1 - uCross[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                indexPt += 2;

                i1 = uCross[1, indexPt];

                // The middle level holds four points, so this loop spans four indices.
                for (int i = indexPt; i <= indexPt + 3; i++)
                {
                    if (Math.Abs(i1 - uCross[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                indexPt += 4;

                i1 = uCross[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(i1 - uCross[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                // The flange is at the bottom when the bottom pair spans the full width b; tw then
                // comes from the top pair at indices 6 and 7, and tf from the gap between the
                // first and second levels.
                if ((Math.Abs(Math.Abs(uCross[0, 0] - uCross[0, 1]) - dimens.b)) < REXGeometry.EpsilonDouble)
                {
                    turned = false; //не повернуто

                    dimens.tw = Math.Abs(uCross[0, 6] - uCross[0, 7]);
                    dimens.tf = Math.Abs(uCross[1, 0] - uCross[1, 2]);

                    dimens.bf = dimens.b;

                    // With Type1 false, tw is averaged with a second estimate. Among indices 2 to
                    // 5, it uses the two points whose X differs from both bottom flange ends, and
                    // if more qualify, ind2 is the last one. Because the loop starts at 2, a value
                    // of 0 in ind1 can mean unset.
                    if (!Type1)
                    {
                        int ind1 = 0, ind2 = 0;

                        for (int i = 2; i < 6; i++)
                        {
                            if (Math.Abs(uCross[0, i] - uCross[0, 0]) > REXGeometry.EpsilonDouble && Math.Abs(uCross[0, i] - uCross[0, 1]) > REXGeometry.EpsilonDouble)
                            {
                                if (ind1 == 0)
                                {
                                    ind1 = i;
                                }
                                else
                                {
                                    ind2 = i;
                                }
                            }
                        }

                        dimens.tw += Math.Abs(uCross[0, ind1] - uCross[0, ind2]);
                        dimens.tw /= 2;
                    }

                    // Re-sorting by X puts one of the outermost corners at index 0 and the nearest
                    // web corner on that side at index 2. Example: a flange spanning X 0..100 with
                    // a web at 45..55 sorts to 0,0,45,45,55,55,100,100, so w = 45.
                    REXGeometry.SortByX(ref uCross);

                    dimens.w = Math.Abs(uCross[0, 0] - uCross[0, 2]);
                }
                else 
                {
                    // Flange on top: the bottom pair is the web end, tf2 runs from the middle
                    // level to the top level, and the Type1 false filter excludes points matching
                    // the top pair's X instead.
                    turned = true; //повернуто

                    dimens.tw = Math.Abs(uCross[0, 0] - uCross[0, 1]);
                    dimens.tf2 = Math.Abs(uCross[1, 6] - uCross[1, 2]);

                    dimens.bf2 = dimens.b;

                    if (!Type1)
                    {
                        int ind1 = 0, ind2 = 0;

                        for (int i = 2; i < 6; i++)
                        {
                            if (Math.Abs(uCross[0, i] - uCross[0, 6]) > REXGeometry.EpsilonDouble && Math.Abs(uCross[0, i] - uCross[0, 7]) > REXGeometry.EpsilonDouble)
                            {
                                if (ind1 == 0)
                                {
                                    ind1 = i;
                                }
                                else
                                {
                                    ind2 = i;
                                }
                            }
                        }

                        dimens.tw += Math.Abs(uCross[0, ind1] - uCross[0, ind2]);
                        dimens.tw /= 2;
                    }

                    // Same one-sided overhang as the unturned branch, stored in w2.
                    REXGeometry.SortByX(ref uCross);

                    dimens.w2 = Math.Abs(uCross[0, 0] - uCross[0, 2]);
                }

                if (m_radArc.Count >= 1)
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                return true;
            }

            return false;
        }
        /// <summary>
        /// Швеллер C 
        /// </summary>
        private bool CheckCSection(List<REXxyz> contour, bool Type1, REXSectionDimens dimens, ref bool turned)
        {
            int contourSize = contour.Count;
            double[,] uchannel = new double[2, contourSize];

            for (int i = 0; i < contourSize; ++i)
            {
                uchannel[0, i] = contour[i].x;
                uchannel[1, i] = contour[i].y;
            }

            REXGeometry.SortByY(ref uchannel);

            // A channel has eight corners on four levels of two points each. For corners
            // (0,0),(100,0),(100,10),(10,10),(10,90),(100,90),(100,100),(0,100) the sorted Y run
            // 0,0,10,10,90,90,100,100.
            if (contourSize == 8)
            {
                int indexPt = 0;

                double ord = uchannel[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - uchannel[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                indexPt += 2;

                ord = uchannel[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - uchannel[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                indexPt += 2;

                ord = uchannel[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - uchannel[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                indexPt += 2;

                ord = uchannel[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - uchannel[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                // Here turned is only a flag; both flanges are measured below whichever way the
                // section lies.
                if ((Math.Abs(Math.Abs(uchannel[0, 0] - uchannel[0, 1]) - dimens.b)) < REXGeometry.EpsilonDouble)
                {
                    turned = false;
                }
                else
                {
                    turned = true;
                }

                // tf is the gap between the first two levels and tf2 the gap between the last two,
                // while bf and bf2 are the spans of the bottom and top pairs. The example corners
                // give tf = tf2 = 10 and bf = bf2 = 100.
                dimens.tf = Math.Abs(uchannel[1, 0] - uchannel[1, 2]);
                dimens.tf2 = Math.Abs(uchannel[1, 5] - uchannel[1, 6]);

                dimens.bf = Math.Abs(uchannel[0, 0] - uchannel[0, 1]);
                dimens.bf2 = Math.Abs(uchannel[0, 6] - uchannel[0, 7]);

                // After sorting by X, four equal X at the start mean the flange tips lie on the
                // left, with the web on the right. For example, 0,0,0,0,90,90,100,100 gives tw =
                // |90-100| = 10. Otherwise the web is on the left, and 0,0,10,10,100,... gives tw
                // = 10 - 0.
                REXGeometry.SortByX(ref uchannel);

                if (Math.Abs(uchannel[0, 0] - uchannel[0, 3]) < REXGeometry.EpsilonDouble)
                {
                    dimens.tw = Math.Abs(uchannel[0, 4] - uchannel[0, 7]);
                }
                else
                {
                    dimens.tw = Math.Abs(uchannel[0, 0] - uchannel[0, 2]);
                }

                if (m_radArc.Count >= 1)
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                return true;
            }

            return false;
        }
        /// <summary>
        /// Дв Т-профиль
        /// </summary>
        private bool CheckTTSection(List<REXxyz> contour, bool Type1, REXSectionDimens dimens, ref bool turned)
        {
            int iTT = contour.Count;
            double[,] iFrame = new double[2, iTT];

            for (int i = 0; i < iTT; ++i)
            {
                iFrame[0, i] = contour[i].x;
                iFrame[1, i] = contour[i].y;
            }

            REXGeometry.SortByY(ref iFrame);

            // Twelve corners are expected on three levels holding 4, 6 and 2 points from the
            // bottom up.
            if (iTT == 12)
            {
                int indexPt = 0;

                double ord = iFrame[1, indexPt];

                //4
                for (int i = indexPt; i <= indexPt + 3; i++)
                {
                    if (Math.Abs(ord - iFrame[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }
                indexPt += 4;

                ord = iFrame[1, indexPt];

                //6
                for (int i = indexPt; i <= indexPt + 5; i++)
                {
                    if (Math.Abs(ord - iFrame[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }
                indexPt += 6;

                ord = iFrame[1, indexPt];

                //2
                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - iFrame[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                // Not turned when the first two sorted bottom-level points span b. In that case tw
                // is the smallest gap among the sorted X of points 8 to 11.
                if ((Math.Abs(Math.Abs(iFrame[0, 0] - iFrame[0, 1]) - dimens.b)) < REXGeometry.EpsilonDouble)
                {
                    double[] array = new double[4] { iFrame[0, 8], iFrame[0, 9], iFrame[0, 10], iFrame[0, 11] };
                    Array.Sort(array);

                    turned = false; //не повернуто

                    dimens.tw = Math.Abs(array[0] - array[1]);
                    dimens.tf = Math.Abs(iFrame[1, 0] - iFrame[1, 2]);

                    dimens.bf = dimens.b;

                    // For Type1 false, tw is averaged with the gap between the second and third
                    // smallest X of points 2 to 7.
                    if (!Type1)
                    {
                        array = new double[6] { iFrame[0, 2], iFrame[0, 3], iFrame[0, 4], iFrame[0, 5], iFrame[0, 6], iFrame[0, 7] };
                        Array.Sort(array);

                        dimens.tw += Math.Abs(array[1] - array[2]);
                        dimens.tw /= 2;
                    }
                }
                else 
                {
                    // Turned: the X of the four bottom-level points are sorted and their smallest
                    // gap gives tw. tf2 runs from index 9 on the middle level to index 11 on the
                    // top level, and the Type1 false average uses points 4 to 9, the middle level.
                    double[] array = new double[4] { iFrame[0, 0], iFrame[0, 1], iFrame[0, 2], iFrame[0, 3] };
                    Array.Sort(array);

                    turned = true; //повернуто

                    dimens.tw = Math.Abs(array[0] - array[1]);
                    dimens.tf2 = Math.Abs(iFrame[1, 9] - iFrame[1, 11]);

                    dimens.bf2 = dimens.b;

                    if (!Type1)
                    {
                        array = new double[6] { iFrame[0, 4], iFrame[0, 5], iFrame[0, 6], iFrame[0, 7], iFrame[0, 8], iFrame[0, 9] };
                        Array.Sort(array);

                        dimens.tw += Math.Abs(array[1] - array[2]);
                        dimens.tw /= 2;
                    }
                }

                // w and w2 are gaps between X-sorted corners 0 and 2 and between corners 5 and 6,
                // taken across the whole outline in both branches.
                REXGeometry.SortByX(ref iFrame);

                dimens.w = Math.Abs(iFrame[0, 0] - iFrame[0, 2]);
                dimens.w2 = Math.Abs(iFrame[0, 5] - iFrame[0, 6]);

                if (m_radArc.Count >= 1)
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                return true;
            }

            return false;
        }
        /// <summary>
        /// Двутавр
        /// </summary>
        private bool CheckISection(List<REXxyz> contour, REXSectionDimens dimens, ref bool turned)
        {
            int iTT = contour.Count;
            double[,] iFrame = new double[2, iTT];

            for (int i = 0; i < iTT; ++i)
            {
                iFrame[0, i] = contour[i].x;
                iFrame[1, i] = contour[i].y;
            }

            REXGeometry.SortByY(ref iFrame); //Сортируем по Y

            if (iTT == 12)
            {
                int indexPt = 0;

                double ord = iFrame[1, indexPt];

                //2
                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - iFrame[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }
                indexPt += 2;

                ord = iFrame[1, indexPt];

                //4
                for (int i = indexPt; i <= indexPt + 3; i++)
                {
                    if (Math.Abs(ord - iFrame[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }
                indexPt += 4;

                ord = iFrame[1, indexPt];

                //4
                for (int i = indexPt; i <= indexPt + 3; i++)
                {
                    if (Math.Abs(ord - iFrame[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }
                indexPt += 4;

                ord = iFrame[1, indexPt];

                //2
                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - iFrame[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }
                }

                // turned is always false here, and both flanges are measured: bf and bf2 from the
                // bottom and top pairs, tf from the first-to-second level gap, and tf2 from index
                // 6 on the third level to index 10 on the top level.
                turned = false;

                dimens.bf = Math.Abs(iFrame[0, 0] - iFrame[0, 1]);
                dimens.bf2 = Math.Abs(iFrame[0, 11] - iFrame[0, 10]);

                dimens.tf = Math.Abs(iFrame[1, 0] - iFrame[1, 2]);
                dimens.tf2 = Math.Abs(iFrame[1, 10] - iFrame[1, 6]);

                // When both flanges share their X extents, sorting by X puts the flange tips at
                // indices 0-3 and 8-11, leaving the web faces at 4-7. Example: flanges 0..100 and
                // a web at 45..55 put 45 at index 4 and 55 at index 6, so tw = 10.
                REXGeometry.SortByX(ref iFrame);

                dimens.tw = Math.Abs(iFrame[0, 4] - iFrame[0, 6]);

                if (m_radArc.Count >= 1)
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                return true;
            }

            return false;
        }

        /// <summary>
        /// Трапеция
        /// </summary>
        private bool CheckTrapezium(List<REXxyz> contour, bool Type1, REXSectionDimens dimens)
        {
            int contourSize = contour.Count;
            double[,] contr = new double[2, contourSize];

            for (int i = 0; i < contourSize; ++i)
            {
                contr[0, i] = contour[i].x;
                contr[1, i] = contour[i].y;
            }

            REXGeometry.SortByY(ref contr);

            // With Type1, five points are expected: a pair on the lowest level, one further point
            // at index 2 that is not checked, and a pair on the highest level. Every checked point
            // must keep its X inside the range of the lowest pair, within EpsilonDouble.
            if (contourSize == 5 && Type1) //4+1:确保是4边梯形
            {
                int indexPt = 0;

                double ord = contr[1, indexPt];
                double xMin = contr[0, indexPt] < contr[0, indexPt + 1] ? contr[0, indexPt] : contr[0, indexPt + 1];
                double xMax = contr[0, indexPt] > contr[0, indexPt + 1] ? contr[0, indexPt] : contr[0, indexPt + 1];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - contr[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }

                    if ((xMin > contr[0, i] && Math.Abs(xMin - contr[0, i]) > REXGeometry.EpsilonDouble) ||
                        (xMax < contr[0, i] && Math.Abs(xMax - contr[0, i]) > REXGeometry.EpsilonDouble))
                    {
                        return false;
                    }
                }

                // Skips the single unchecked point at index 2 to reach the top pair.
                indexPt += 3;

                ord = contr[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - contr[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }

                    if ((xMin > contr[0, i] && Math.Abs(xMin - contr[0, i]) > REXGeometry.EpsilonDouble) ||
                        (xMax < contr[0, i] && Math.Abs(xMax - contr[0, i]) > REXGeometry.EpsilonDouble))
                    {
                        return false;
                    }
                }

                // b2 is the shorter parallel side, whichever of the bottom and top pairs does not
                // span the full width b. Example: a bottom of 0..100 and a top of 20..80 give b2 =
                // 60 and w = 40.
                if ((Math.Abs(Math.Abs(contr[0, 0] - contr[0, 1]) - dimens.b)) < REXGeometry.EpsilonDouble)
                {
                    dimens.b2 = Math.Abs(contr[0, 4] - contr[0, 3]);
                }
                else
                {
                    dimens.b2 = Math.Abs(contr[0, 0] - contr[0, 1]);
                }

                dimens.w = dimens.b - dimens.b2;

                // hadd takes the full height h, and hadd2 the rise from the second sorted point to
                // the third.
                dimens.hadd = dimens.h;
                dimens.hadd2 = Math.Abs(contr[1, 1] - contr[1, 2]);

                if (m_radArc.Count >= 1)
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                return true;
            }
            else if (contourSize == 6 && !Type1) //4+2: 确保是两个梯形
            {
                // Six points form two stacked trapezia, with pairs on three levels. len1 is the
                // bottom pair's span and len2 the span of the next two points. When these are
                // equal, the allowed X range comes from the bottom pair; otherwise it comes from
                // the top pair.
                int indexPt = 0;

                double ord = contr[1, indexPt];
                double len1 = Math.Abs(contr[0, indexPt] - contr[0, indexPt + 1]);
                double len2 = Math.Abs(contr[0, indexPt + 2] - contr[0, indexPt + 3]);
                double xMin = 0;
                double xMax = 0;

                if (Math.Abs(len1 - len2) < REXGeometry.EpsilonDouble)
                {
                    xMin = contr[0, indexPt] < contr[0, indexPt + 1] ? contr[0, indexPt] : contr[0, indexPt + 1];
                    xMax = contr[0, indexPt] > contr[0, indexPt + 1] ? contr[0, indexPt] : contr[0, indexPt + 1];
                }
                else
                {
                    xMin = contr[0, indexPt + 4] < contr[0, indexPt + 5] ? contr[0, indexPt + 4] : contr[0, indexPt + 5];
                    xMax = contr[0, indexPt + 4] > contr[0, indexPt + 5] ? contr[0, indexPt + 4] : contr[0, indexPt + 5];
                }

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - contr[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }

                    if ((xMin > contr[0, i] && Math.Abs(xMin - contr[0, i]) > REXGeometry.EpsilonDouble) ||
                        (xMax < contr[0, i] && Math.Abs(xMax - contr[0, i]) > REXGeometry.EpsilonDouble))
                    {
                        return false;
                    }
                }

                indexPt += 2;

                ord = contr[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    // The middle pair is checked only against the X range.
                    if ((xMin > contr[0, i] && Math.Abs(xMin - contr[0, i]) > REXGeometry.EpsilonDouble) ||
                        (xMax < contr[0, i] && Math.Abs(xMax - contr[0, i]) > REXGeometry.EpsilonDouble))
                    {
                        return false;
                    }
                }

                indexPt += 2;
                ord = contr[1, indexPt];

                for (int i = indexPt; i <= indexPt + 1; i++)
                {
                    if (Math.Abs(ord - contr[1, i]) > REXGeometry.EpsilonDouble)
                    {
                        return false;
                    }

                    if ((xMin > contr[0, i] && Math.Abs(xMin - contr[0, i]) > REXGeometry.EpsilonDouble) ||
                        (xMax < contr[0, i] && Math.Abs(xMax - contr[0, i]) > REXGeometry.EpsilonDouble))
                    {
                        return false;
                    }
                }

                // As in the five-point case, b2 is whichever of the bottom pair and the top pair
                // at indices 4-5 is not the full width.
                if ((Math.Abs(Math.Abs(contr[0, 0] - contr[0, 1]) - dimens.b)) < REXGeometry.EpsilonDouble)
                {
                    dimens.b2 = Math.Abs(contr[0, 4] - contr[0, 5]);
                }
                else
                {
                    dimens.b2 = Math.Abs(contr[0, 0] - contr[0, 1]);
                }

                // hadd is the rise from the second sorted point to the third, and hadd2 the rise
                // from the second to the fourth.
                dimens.hadd = Math.Abs(contr[1, 1] - contr[1, 2]);
                dimens.hadd2 = Math.Abs(contr[1, 1] - contr[1, 3]);

                if (m_radArc.Count >= 1)
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                // The re-sort comes after the level-based values are read. w then spans X-sorted
                // points 0 to 2 and w2 spans points 3 to 5.
                REXGeometry.SortByX(ref contr);

                dimens.w = Math.Abs(contr[0, 0] - contr[0, 2]);
                dimens.w2 = Math.Abs(contr[0, 3] - contr[0, 5]);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Прямоугольник
        /// </summary>
        private bool CheckPrecast(List<REXxyz> contour, REXSectionDimens dimens)
        {
            // Accepts an eight-sided outline that has four axis-parallel edges both unrotated and
            // after a 45 degree turn, as a rectangle with chamfered corners has.
            int contourSize = contour.Count;
            REXxyz vectOx_base = new REXxyz(1, 0, 0);
            List<REXxyz> bBox_Prec = new List<REXxyz>();

            if (contourSize == 8)
            {
                double ang = 0;

                double w, h = 0;
                double mPrec = 0;

                h = 0;

                // Two passes, first at 0 and then at 45 degrees. mPrec and h carry over between
                // passes, so they end as the longest and shortest counted edges across both.
                for (int i = 0; i < 2; i++)
                {
                    int cnt = 0;
                    int mCheck = 0;

                    // likeT false turns the points counter-clockwise by ang.
                    List<REXxyz> transitionUpright = TransformPtFlat(contour, ang, false);

                    for (int j = 0; j < contourSize; j++)
                    {
                        int cur = j;
                        int next = j == contourSize - 1 ? 0 : j + 1;
                        REXxyz pt1 = transitionUpright[cur];
                        REXxyz pt2 = transitionUpright[next];
                        REXxyz vect = REXGeometry.GetUnitVector(REXGeometry.Subtract(pt2, pt1));

                        // An edge counts when its unit direction is parallel (|dot| near 1) or
                        // perpendicular (dot near 0) to the X axis.
                        if ((Math.Abs(Math.Abs(REXGeometry.DotProduct(vectOx_base, vect)) - 1) < REXGeometry.EpsilonDouble) ||
                            Math.Abs(REXGeometry.DotProduct(vectOx_base, vect)) < REXGeometry.EpsilonDouble)
                        {
                            cnt++;
                            double tmp = REXGeometry.GetDistance(pt2, pt1);

                            // mCheck marks that this pass found a new longest edge, so the
                            // bounding box taken below comes from the orientation holding the
                            // longest counted edge.
                            if (mPrec < tmp)
                            {
                                mPrec = tmp;
                                mCheck = 1;
                            }

                            // A value of 0 in h means it is not yet set; after that, h keeps the
                            // minimum.
                            if (h == 0)
                            {
                                h = tmp;
                            }

                            if (h > tmp)
                            {
                                h = tmp;
                            }
                        }
                    }

                    // Both passes must find exactly four such edges, or the outline is rejected.
                    if (cnt != 4)
                    {
                        return false;
                    }

                    if (mCheck == 1)
                    {
                        bBox_Prec = MarkBoundaryBox(transitionUpright);
                    }

                    ang += Math.PI / 4;
                }

                // If the shortest counted edge is a 45 degree chamfer of length c, then c /
                // sqrt(2) is its extent along each axis; for c = 2*sqrt(2) this gives w = 2.
                w = h / Math.Sqrt(2);

                dimens.w = w;
                dimens.w2 = dimens.w;
                // b and h are replaced with the box of the pass that held the longest edge, rather
                // than the box Analyse measured.
                dimens.b = bBox_Prec[1].x - bBox_Prec[0].x;
                dimens.h = bBox_Prec[1].y - bBox_Prec[0].y;

                if (m_radArc.Count >= 1) 
                    dimens.r = m_radArc[0];
                if (m_radArc.Count >= 2)
                    dimens.r2 = m_radArc[1];

                return true;
            }

            return false;
        }
        /// <summary>
        /// Возвращает ограничивающий бокс (прямоугольную рамку) для точек
        /// </summary>
        private List<REXxyz> MarkBoundaryBox(List<REXxyz> points) 
        {
            // bBox[0] - нижний левый угол ограничивающего бокса
            // bBox[1] - верхний правый угол ограничивающего бокса

            List<REXxyz> bBox = new List<REXxyz>();

            // Null or empty input yields an empty list, and callers test Count before indexing it.
            if (points != null)
            {
                // Min and max are seeded from the first point rather than from zero, so the box
                // stays correct when all coordinates are negative.
                double[] arr = new double[6]; //x_min, y_min, z_min, x_max, y_max, z_max

                if (points.Count > 0)
                {
                    arr[0] = points[0].x;
                    arr[1] = points[0].y;
                    arr[2] = points[0].z;
                    arr[3] = arr[0];
                    arr[4] = arr[1];
                    arr[5] = arr[2];

                    foreach (REXxyz pt in points)
                    {
                        arr[0] = arr[0] > pt.x ? pt.x : arr[0];
                        arr[1] = arr[1] > pt.y ? pt.y : arr[1];
                        arr[2] = arr[2] > pt.z ? pt.z : arr[2];

                        arr[3] = arr[3] < pt.x ? pt.x : arr[3];
                        arr[4] = arr[4] < pt.y ? pt.y : arr[4];
                        arr[5] = arr[5] < pt.z ? pt.z : arr[5];
                    }

                    // Z is tracked too; MarkRadius and MarkRadCirc use it when placing the center.
                    REXxyz firstPt = new REXxyz(arr[0], arr[1], arr[2]);
                    REXxyz secondPt = new REXxyz(arr[3], arr[4], arr[5]);

                    bBox.Add(firstPt);
                    bBox.Add(secondPt);
                }
            }

            return bBox;
        }

        /// <summary>
        /// Returns a new list of rotated points and leaves the input list unchanged.
        /// </summary>
        private List<REXxyz> TransformPtFlat(List<REXxyz> points, double Ang, bool likeT)
        {
            List<REXxyz> uPoint = new List<REXxyz>();

            for (int i = 0; i < points.Count; i++)
            {
                REXxyz tmpPoint = TransformPtFlat(points[i], Ang, likeT);
                uPoint.Add(tmpPoint);
            }

            return uPoint;
        }

        /// <summary>
        /// Rotates about the origin in the XY plane and keeps Z. likeT true turns by -Ang and likeT
        /// false by +Ang. Example: (1,0) with Ang = pi/2 becomes (0,-1) when likeT is true and
        /// (0,1) when it is false.
        /// </summary>
        private REXxyz TransformPtFlat(REXxyz points, double Ang, bool likeT)
        {
            double cosAng = Math.Cos(Ang);
            double sinAng = Math.Sin(Ang);

            if (likeT)
            {
                return new REXxyz(cosAng * points.x + sinAng * points.y, (-1) * sinAng * points.x + cosAng * points.y, points.z);
            }
            else 
            {
                return new REXxyz(cosAng * points.x - sinAng * points.y, sinAng * points.x + cosAng * points.y, points.z);
            }
        }

        /// <summary>
        /// Returns a radius when the points look like a regular polygon around a circle, and 0
        /// otherwise. Every point must lie at the radius measured from the first point, and every
        /// edge, including the closing one, must match the first edge's length within
        /// EpsilonLength.
        /// </summary>
        private double MarkRadius(List<REXxyz> points)
        {
            if (points.Count >= 8) // 根据规则，圆形至少有8个点
            {
                List<REXxyz> bBox = MarkBoundaryBox(points);
                double radius = MarkRadCirc(points, bBox);

                // mPrec is the length of the first edge, which every other edge must match.
                double mPrec = REXGeometry.GetDistance(points[0], points[1]);
                // The center is the middle of the bounding box, as in MarkRadCirc.
                REXxyz center = new REXxyz(bBox[0].x + (bBox[1].x - bBox[0].x) / 2, bBox[0].y + (bBox[1].y - bBox[0].y) / 2, bBox[0].z + (bBox[1].z - bBox[0].z) / 2);

                for (int i = 0; i < points.Count; ++i)
                {
                    int next = (i == points.Count - 1) ? 0 : i + 1;
                    double mCurRad = REXGeometry.GetLength(REXGeometry.Subtract(points[i], center));
                    double mCurDist = REXGeometry.GetDistance(points[i], points[next]);

                    if (Math.Abs(radius - mCurRad) > REXGeometry.EpsilonLength || 
                        Math.Abs(mPrec - mCurDist) > REXGeometry.EpsilonLength)
                    {
                        // A mismatch is tolerated when the edge itself has near-zero length, as
                        // with a repeated point.
                        if (Math.Abs(mCurDist) > REXGeometry.EpsilonLength)
                        {
                            return 0.0d;
                        }
                    }
                }

                return radius;
            }

            return 0.0d;
        }

        /// <summary>
        /// Measures the tilt of the outline at its lowest corner. The search stops at a point on
        /// the box's lower-left corner; otherwise the last point found at the minimum Y is used.
        /// </summary>
        private double MarkAngleSection(List<REXxyz> points)
        {
            int indexPtY_min = -1;
            double minAngle = 0;

            List<REXxyz> bBox = MarkBoundaryBox(points);

            if (bBox.Count != 0)
            {
                for (int i = 0; i < points.Count; ++i)
                {
                    if ((Math.Abs(points[i].x - bBox[0].x) < REXGeometry.EpsilonLength) && (Math.Abs(points[i].y - bBox[0].y) < REXGeometry.EpsilonLength))
                    {
                        indexPtY_min = i;
                        break;
                    }
                    else if (Math.Abs(points[i].y - bBox[0].y) < REXGeometry.EpsilonLength)
                    {
                        indexPtY_min = i;
                    }
                }

                if (indexPtY_min != -1)
                {
                    int prevPt = (indexPtY_min > 0) ? indexPtY_min - 1 : points.Count - 1;
                    int nextPt = (indexPtY_min == points.Count - 1) ? 0 : indexPtY_min + 1;

                    // The edge toward the previous point is used when that point lies to the
                    // right, otherwise the edge toward the next point; if neither lies to the
                    // right, the angle stays 0. Because the neighbour is to the right and not
                    // lower, acos gives 0 to pi/2 here.
                    if (Math.Abs(points[indexPtY_min].y - bBox[0].y) < REXGeometry.EpsilonLength && (points[prevPt].x - points[indexPtY_min].x) > REXGeometry.EpsilonLength)
                    {
                        REXxyz vect = REXGeometry.GetUnitVector(REXGeometry.Subtract(points[prevPt], points[indexPtY_min]));
                        // Z is dropped and the vector renormalised, so the angle is measured in
                        // the XY plane; the next-point branch skips this step.
                        vect.z = 0;
                        vect = REXGeometry.GetUnitVector(vect);
                        REXxyz horizontOx = new REXxyz(1, 0, 0);

                        minAngle = Math.Acos(vect.x * horizontOx.x + vect.y * horizontOx.y + vect.z * horizontOx.z);

                        // Folding by pi/2 puts the result in -pi/4..pi/4. Example: an edge rising
                        // at 60 degrees yields -30 degrees, and Analyse's likeT rotation by that
                        // angle turns the points by +30, making the edge vertical.
                        if (minAngle > Math.PI / 4)
                        {
                            minAngle -= Math.PI / 2; // 确保让最大水平宽度向量是 0~45度;
                        }
                    }
                    else if (Math.Abs(points[indexPtY_min].y - bBox[0].y) < REXGeometry.EpsilonLength && (points[nextPt].x - points[indexPtY_min].x) > REXGeometry.EpsilonLength)
                    {
                        REXxyz vect = REXGeometry.GetUnitVector(REXGeometry.Subtract(points[nextPt], points[indexPtY_min]));
                        REXxyz horizontOx = new REXxyz(1, 0, 0);
                        
                        minAngle = Math.Acos(vect.x * horizontOx.x + vect.y * horizontOx.y + vect.z * horizontOx.z); // 计算朝向角度 （-90，90）

                        if (minAngle > Math.PI / 4)
                        {
                            minAngle -= Math.PI / 2; // 确保让最大水平宽度向量是 0~45度;
                        }                        
                    }
                }
            }

            return minAngle;
        }

        /// <summary>
        /// Takes the radius from the first point alone, as its distance from the middle of the
        /// bounding box; MarkRadius then tests every point against it.
        /// </summary>
        private double MarkRadCirc(List<REXxyz> points, List<REXxyz> bBox)
        {
            REXxyz firstPt = points[0];
            REXxyz center = new REXxyz(bBox[0].x + (bBox[1].x - bBox[0].x) / 2, bBox[0].y + (bBox[1].y - bBox[0].y) / 2, bBox[0].z + (bBox[1].z - bBox[0].z) / 2);

            return REXGeometry.GetLength(REXGeometry.Subtract(firstPt, center));
        }

        /// <summary>
        /// Reduces the raw outline to shape corners in vContour and returns how many right-angle
        /// corners it added. Collinear points are dropped, and right-angle corners are kept and
        /// counted. With WITH_PROBABLE_ARC, a run of equal chords ending in a perpendicular edge
        /// becomes one sharp corner and its radius is stored. Other oblique vertices are added but
        /// not counted, so the count can be below vContour.Count.
        /// </summary>
        private int ToVertexContour(List<REXxyz> contour, List<REXxyz> vContour, REXAnalizeType analizeType)
        {
            int cntToVertexContour = 0;
            int top_pt = contour.Count - 1;
            // The walk begins at the end point of the longest edge.
            int i_start = StartIndex(contour);

            // Both outputs are cleared first, so radii from an earlier contour never carry over
            // into this one.
            m_radArc.Clear();
            vContour.Clear();

            // A contour MarkRadius accepts as a circle is walked in line-only mode, so its equal
            // chords are not folded into arcs; only this call's local copy of analizeType changes.
            if (MarkRadius(contour) != 0)
            {
                analizeType = REXAnalizeType.ONLY_LINE;
            }

            // A closing point that repeats the first is left out, so the walk never forms a
            // zero-length edge.
            if (REXGeometry.PointsAreAlmostEqual(contour[0], contour[top_pt]))
            {
                top_pt--;
            }

            for (int i = 0; i <= top_pt; i++)
            {
                // Indices are offset by i_start and wrapped by REXGeometry.GetIndex over top_pt +
                // 1 points; i_prev and i_next are the neighbours of the current vertex next_i.
                int next_i = REXGeometry.GetIndex(top_pt + 1, i + i_start);
                int i_next = REXGeometry.GetIndex(top_pt + 1, next_i + 1);     // 后一个点（安装线归算后）
                int i_prev = REXGeometry.GetIndex(top_pt + 1, next_i - 1);     // 前一个点（安装线归算后）

                REXxyz current_next = REXGeometry.Subtract(contour[i_next], contour[next_i]);
                REXxyz prev_current = REXGeometry.Subtract(contour[next_i], contour[i_prev]);
                // Lengths are taken before normalising, because arc detection compares chord
                // lengths.
                double curLenDist = REXGeometry.GetLength(current_next);
                double curLenDist2 = REXGeometry.GetLength(prev_current);

                current_next = REXGeometry.GetUnitVector(current_next);
                prev_current = REXGeometry.GetUnitVector(prev_current);


                if (Math.Abs(REXGeometry.DotProduct(current_next, prev_current)) < REXGeometry.EpsilonDouble) // 垂直
                {
                    // Right angle: the vertex is counted only if AddContour accepts it, and
                    // AddContour refuses a point equal to the first stored one.
                    if (AddContour(vContour, contour[next_i]))
                    {
                        cntToVertexContour++;
                    }
                }
                else if (Math.Abs(Math.Abs(REXGeometry.DotProduct(current_next, prev_current)) - 1) > REXGeometry.EpsilonDouble) // 非垂直
                {
                    // Oblique vertex; collinear ones fail both tests and are dropped. In arc mode
                    // the code looks ahead for the edge that ends a possible arc.
                    if (analizeType == REXAnalizeType.WITH_PROBABLE_ARC)
                    {
                        // lenN is the length of the first chord leaving the vertex, and later
                        // chords must match it to belong to the same arc.
                        double lenN = curLenDist;
                        
                        for (int j = i + 1; j <= top_pt; j++)
                        {
                            int next_j = REXGeometry.GetIndex(top_pt + 1, j + i_start);
                            i_next = REXGeometry.GetIndex(top_pt + 1, next_j + 1);

                            current_next = REXGeometry.Subtract(contour[i_next], contour[next_j]);
                            curLenDist = REXGeometry.GetLength(current_next);
                            current_next = REXGeometry.GetUnitVector(current_next);

                            // An edge perpendicular to the incoming direction ends the arc. The
                            // meeting point of the incoming line from i_prev to next_i and this
                            // edge's line becomes the corner.
                            if (Math.Abs(REXGeometry.DotProduct(current_next, prev_current)) < REXGeometry.EpsilonDouble) // 垂直
                            {
                                REXxyz tmpInter = new REXxyz();
                                REXGeometry.IsIntersectionLine2D(contour[i_prev], contour[next_i], contour[next_j], contour[i_next], false, out tmpInter);//看看交点

                                if (AddContour(vContour, tmpInter))
                                {
                                    cntToVertexContour++;
                                }

                                // contour[next_i] is the first arc point, contour[next_j] the
                                // last, and current_next the direction of the straight edge
                                // leaving the arc.
                                double radArc = GetRadArc(contour[next_i], contour[next_j], current_next);

                                // Radii equal within EpsilonDouble are stored once, so m_radArc
                                // holds distinct values in the order they were first met.
                                if (!ListContains(m_radArc, radArc))
                                {
                                    m_radArc.Add(radArc);
                                }

                                // Setting i to j skips every chord point up to and including the
                                // arc's last point before the loop's i++.
                                i = j;
                                break;
                            }
                            else if (Math.Abs(lenN - curLenDist) > REXGeometry.EpsilonDouble) //违规状态：交点不垂直，添加一个排序点
                            {
                                // A chord of a different length means no regular arc: the original
                                // vertex is kept uncounted and the look-ahead stops. If the scan
                                // ends with neither case, nothing is added for this vertex.
                                AddContour(vContour, contour[next_i]);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // In line-only mode an oblique vertex is kept as it is, and also goes
                        // uncounted.
                        AddContour(vContour, contour[next_i]);
                    }
                }
            }

            return cntToVertexContour;
        }

        /// <summary>
        /// Returns the index of the end point of the longest edge, wrapping the last point to the
        /// first. The strict &lt; keeps the earliest edge on ties, and a contour of zero-length
        /// edges gives 0.
        /// </summary>
        private int StartIndex(List<REXxyz> contour)
        {
            int k_s = 0;
            double mPrecas = 0; // 最大间隔距离

            for (int i = contour.Count - 1, j = 0; j <= i; j++)
            {
                int next = (j == contour.Count - 1) ? 0 : j + 1;
                double len = REXGeometry.GetDistance(contour[j], contour[next]);

                if (mPrecas < len)
                {
                    mPrecas = len;
                    k_s = next;
                }
            }

            return k_s;
        }

        /// <summary>
        /// Finds the arc center where two lines meet: the perpendicular bisector of the chord
        /// pt1-pt2, and the normal at pt2 to vect2, the direction of the edge leaving pt2. The
        /// radius is the distance from that center to pt2.
        /// </summary>
        private double GetRadArc(REXxyz pt1, REXxyz pt2, REXxyz vect2)
        {
            REXxyz mVect = REXGeometry.Subtract(pt2, pt1);
            REXxyz mVect2 = new REXxyz(vect2.x, vect2.y, vect2.z);

            mVect = REXGeometry.GetUnitVector(mVect);
            mVect2 = REXGeometry.GetUnitVector(mVect2);

            // Turning each unit vector by +90 degrees gives the normal directions the two lines
            // follow.
            mVect = TransformPtFlat(mVect, Math.PI / 2, false);
            mVect2 = TransformPtFlat(mVect2, Math.PI / 2, false);

            REXxyz mCenter = new REXxyz(pt1.x + (pt2.x - pt1.x) / 2, pt1.y + (pt2.y - pt1.y) / 2, pt1.z + (pt2.z - pt1.z) / 2);
            REXxyz mCenterAdd = REXGeometry.Add(mCenter, mVect);
            REXxyz mSecPt = pt2;
            REXxyz mSecPtAdd = REXGeometry.Add(mSecPt, mVect2);

            REXxyz mInter = new REXxyz();
            REXGeometry.IsIntersectionLine2D(mCenter, mCenterAdd, mSecPt, mSecPtAdd, false, out mInter);

            return REXGeometry.GetDistance(mInter, pt2);
        }

        /// <summary>
        /// Appends pt unless it matches the first stored point under PointsAreAlmostEqual; points
        /// matching later entries are still added. ToVertexContour uses the result to decide
        /// whether to count a corner.
        /// </summary>
        private bool AddContour(List<REXxyz> contour, REXxyz pt)
        {
            if (contour.Count != 0)
            {
                if (!REXGeometry.PointsAreAlmostEqual(contour[0], pt))
                {
                    contour.Add(pt);

                    return true;
                }

                return false;
            }
            else
            {
                contour.Add(pt); //添加顶点

                return true;
            }
        }

        /// <summary>
        /// Slope-intercept form y = k x + m of the line through P1 and P2. Example: (0,1) and (2,5)
        /// give k = 2 and m = 1. When the X difference is within EpsilonDouble the line is vertical
        /// and both values stay 0.
        /// </summary>
        private double[] GetParamLine(REXxyz P1, REXxyz P2)
        {
            double k = 0; //直线斜率
            double m = 0; //直线截距
            double uDifX = P2.x - P1.x;
            double uDifY = P2.y - P1.y;

            if (Math.Abs(uDifX) > REXGeometry.EpsilonDouble)
            {
                k = uDifY / uDifX; //斜率
                m = P1.y - k * P1.x; //截距              
            }

            return new double[2]{k, m};
        }

        /// <summary>
        /// Membership test with an EpsilonDouble tolerance, so radii that differ only by rounding
        /// count as one.
        /// </summary>
        private bool ListContains(List<double> m_radArc, double rad)
        {
            for (int i = 0; i < m_radArc.Count; i++)
            {
                if (Math.Abs(m_radArc[i] - rad) < REXGeometry.EpsilonDouble)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Classifies the contour and stores the result in m_sectionParams. It returns false only
        /// when no type, not even OTHER, was assigned: for an empty contour, or when the reduced
        /// outline has two or fewer points.
        /// </summary>
        public bool Analyse(List<REXxyz> contour, REXAnalizeType anlizeType)
        {
            double angle = 0;
            bool turned = false;
            List<REXxyz> preContour = new List<REXxyz>();
            REXSectionType type = REXSectionType.NULL;
            REXSectionDimens dimens = new REXSectionDimens();

            if (contour.Count != 0) // 确保非空
            {
                // Must run before any check, since it fills the m_radArc that the checks copy into
                // r and r2.
                int cVertexContur = ToVertexContour(contour, preContour, anlizeType);

                // With no right-angle corners the angle stays 0, so curved or fully oblique
                // outlines are first examined unrotated.
                if (cVertexContur != 0)
                {
                    angle = MarkAngleSection(preContour);
                }

                //角度确定
                double angPattern = 0;
                double lenPattern = 0;

                // Two attempts: the aligned frame, then the same frame turned a further 90
                // degrees. dimens is shared between the passes, and a check that matches writes
                // into it.
                for (int pos = 0; pos < 2; pos++)
                {
                    //Отражение
                    List<REXxyz> mPoints = TransformPtFlat(preContour, angle, true);

                    // b and h are the box of the rotated corners. The checks compare a level's
                    // span against b to tell the full-width side from the narrower one, so the
                    // order of checks decides which type wins.
                    dimens.b = GetRect_B(mPoints);
                    dimens.h = GetRect_H(mPoints);

                    /* 进行类型判断 */
                    if (CheckCIRCLE(mPoints, dimens)) //圆形
                    {
                        type = REXSectionType.CIRCLE;
                    }
                    else if ((cVertexContur == 4) && mPoints.Count == 4) //长方形
                    {
                        type = REXSectionType.RECTANGLE;
                    }
                    else if ((cVertexContur == 6) && (CheckLSection(mPoints, dimens, ref turned))) //L
                    {
                        type = REXSectionType.L_SECTION;
                    }
                    else if ((cVertexContur == 8) && (CheckTSection(mPoints, true, dimens, ref turned))) //T型
                    {
                        type = REXSectionType.T_SECTION;
                    }
                    else if ((cVertexContur == 8) && (CheckCSection(mPoints, true, dimens, ref turned))) //C型
                    {
                        type = REXSectionType.C_SECTION;
                    }
                    else if ((cVertexContur == 4) && (CheckTSection(mPoints, false, dimens, ref turned))) //2 T型 
                    {
                        // These branches run when four right-angle corners were counted, yet the T
                        // and TT checks need 8 or 12 points. They therefore match outlines whose
                        // remaining corners were oblique and went uncounted.
                        type = REXSectionType.T_SECTION;
                    }
                    else if ((cVertexContur == 12) && (CheckTTSection(mPoints, true, dimens, ref turned))) //双T形
                    {
                        type = REXSectionType.TT_SECTION;
                    }
                    else if ((cVertexContur == 4) && (CheckTTSection(mPoints, false, dimens, ref turned)))
                    {
                        type = REXSectionType.TT_SECTION;
                    }
                    else if ((cVertexContur == 12) && (CheckISection(mPoints, dimens, ref turned))) //I型
                    {
                        type = REXSectionType.I_SECTION;
                    }
                    else if ((cVertexContur == 3) && (CheckTrapezium(mPoints, true, dimens))) //梯形
                    {
                        // The trapezium forms are chosen by the right-angle count: 3 for the
                        // five-point form and 2 for the six-point form.
                        type = REXSectionType.TRAPEZIUM;
                    }
                    else if ((cVertexContur == 2) && (CheckTrapezium(mPoints, false, dimens)))
                    {
                        type = REXSectionType.TRAPEZIUM;
                    }
                    else if (cVertexContur == 0 && CheckPrecast(mPoints, dimens)) //预制形
                    {
                        // Zero right-angle corners with eight points is tried as a chamfered
                        // rectangle and still reported as RECTANGLE.
                        type = REXSectionType.RECTANGLE;
                    }
                    else if (mPoints.Count > 2 && pos == 0) //其他形状
                    {
                        // OTHER is assigned only on the first pass. A second pass that matches
                        // nothing keeps the OTHER from the first pass, because type is not reset
                        // between passes.
                        type = REXSectionType.OTHER;
                    }

                    if (type != REXSectionType.NULL && type != REXSectionType.OTHER)
                    {
                        // A recognised type stops the loop, keeping the angle and dimens of the
                        // pass that matched.
                        break;
                    }

                    //Вертикальное сеч.не распознано из-за неправильного угла
                    if (pos == 0 && type == REXSectionType.OTHER)// 若未认别，仅保存其长宽，旋转90度再次判断
                    {
                        // Saves the first pass's box so it can be restored if the turned frame
                        // also fails, because the second pass overwrites b and h.
                        angPattern = dimens.b;
                        lenPattern = dimens.h;
                        angle += (Math.PI / 2);
                    }
                    else if (type == REXSectionType.OTHER)
                    {
                        // The second pass also failed: the first pass's box and angle are
                        // restored, so OTHER is reported in the first aligned frame.
                        dimens.b = angPattern;
                        dimens.h = lenPattern;
                        angle -= (Math.PI / 2);
                    }
                    else if (pos == 0) 
                    {
                        // No type at all on the first pass; the turned frame is still tried.
                        angle += (Math.PI / 2); // 旋转90度，即为 正 90 度
                    }
                    else if (pos == 1)
                    {
                        // Second pass with no type: the angle returns to its first-pass value.
                        angle -= (Math.PI / 2); // 继续往负 90度转动；
                    }
                }
            }

            // A new params object replaces the previous one on every call, even for an empty
            // contour.
            m_sectionParams = new REXSectionParams();

            m_sectionParams.type = type;
            m_sectionParams.turned = turned;
            m_sectionParams.angle = angle;
            m_sectionParams.Dimens = dimens;
            // Circles keep the raw input contour. Other types keep the reduced corner list in the
            // unrotated frame, with angle giving the turn that Analyse applied to align it.
            m_sectionParams.Contour = (type == REXSectionType.CIRCLE ? contour : preContour);

            if (type == REXSectionType.NULL)
            {
                return false;
            }
            else  // 成功区分类型
            {
                return true;
            }
        }

        /// <summary>
        /// Result of the latest Analyse call; Analyse replaces the object each time it runs.
        /// </summary>
        public REXSectionParams Params
        {
            get
            {
                return m_sectionParams;
            }
        }

        protected REXSectionParams m_sectionParams;
        /// <summary>
        /// Arc radii found by ToVertexContour for the current contour, distinct within
        /// EpsilonDouble; the checks copy entries 0 and 1 into r and r2.
        /// </summary>
        private List<double> m_radArc = new List<double>();     
    }
}
