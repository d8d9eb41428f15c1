using System;


using Autodesk.Revit.DB;
using Point = System.Windows.Point;

namespace DALVITIX
{
    class MathFunction
    {
        /// <summary>
        /// 2점 사이의 거리를 구한다.
        /// </summary>
        /// <param name="dx">x 방향 간격</param>
        /// <param name="dy">y 방향 간격</param>
        /// <param name="dz">z 방향 간격</param>
        /// <returns>두 점 사이의 거리</returns>
        public static double mathLength(double dx, double dy, double dz)
        {
            return Math.Sqrt((dx) * (dx) + (dy) * (dy) + (dz) * (dz));
        }

        /// <summary>
        /// 3점으로 이루어진 삼각형의 면적
        /// </summary>
        /// <param name="xyz1">첫번째 점</param>
        /// <param name="xyz2">두번째 점</param>
        /// <param name="xyz3">세번째 점</param>
        /// <returns>면적</returns>
        public static double mathArea(double[] xyz1, double[] xyz2, double[] xyz3)
        {
            double A, B, C;
            A = mathLength(xyz1[0] - xyz2[0], xyz1[1] - xyz2[1], xyz1[2] - xyz2[2]);
            B = mathLength(xyz2[0] - xyz3[0], xyz2[1] - xyz3[1], xyz2[2] - xyz3[2]);
            C = mathLength(xyz3[0] - xyz1[0], xyz3[1] - xyz1[1], xyz3[2] - xyz1[2]);
            double S, Area;
            S = (A + B + C) / 2;
            Area = S * (S - A) * (S - B) * (S - C);
            if (Area < 1e-10)
                Area = 0;
            return Math.Sqrt(Area);
        }

        /// <summary>
        /// 3개의 점으로 이루어진 삼각형에 대한 수직 벡터
        /// </summary>
        /// <param name="V1">첫번째 점</param>
        /// <param name="V2">두번째 점</param>
        /// <param name="V3">세번째 점</param>
        /// <param name="VectorN">수직 벡터</param>
        public static void mathNormal(double[] V1, double[] V2, double[] V3, double[] VectorN)
        {
            double[] temp = new double[3];
            temp[0] = (V2[1] - V1[1]) * (V3[2] - V1[2]) - (V2[2] - V1[2]) * (V3[1] - V1[1]);
            temp[1] = (V2[2] - V1[2]) * (V3[0] - V1[0]) - (V2[0] - V1[0]) * (V3[2] - V1[2]);
            temp[2] = (V2[0] - V1[0]) * (V3[1] - V1[1]) - (V2[1] - V1[1]) * (V3[0] - V1[0]);
            VectorN[0] = temp[0];
            VectorN[1] = temp[1];
            VectorN[2] = temp[2];
        }

        /// <summary>
        /// 노멀 벡터를 구함. Unit Vector를 구한다.
        /// </summary>
        public static bool mathNormalize(double[] xyz, double[] xyzn)
        {
            double epsilon = 1e-15;
            double len = mathLength(xyz[0], xyz[1], xyz[2]);            
            if (len < epsilon)
            {
                return false;
            }
            xyzn[0] = xyz[0] / len;
            xyzn[1] = xyz[1] / len;
            xyzn[2] = xyz[2] / len;

            return true;
        }

        public static double mathAcos(double x)
        {
            if (x < -1.0) x = -1.0;
            if (x > +1.0) x = 1.0;
            return Math.Acos(x);
        }


        public static double mathDot(double[] xyz1, double[] xyz2)
        {
            double temp = (xyz1[0] * xyz2[0]) + (xyz1[1] * xyz2[1]) + (xyz1[2] * xyz2[2]);

            return temp;
        }

        /// <summary>
        /// 두벡터의 사이각을 각도로 계산
        /// </summary>
        /// <param name="Vector1">벡터1</param>
        /// <param name="Vector2">벡터2</param>
        /// <returns>각도</returns>
        public static double mathCrossAngle(double[] Vector1, double[] Vector2)
        {
            double[] n1 = new double[3];
            double[] n2 = new double[3];
            mathNormalize(Vector1, n1);
            mathNormalize(Vector2, n2);
            double temp = mathAcos(mathDot(n1, n2));
            double dPI = 4.0 * Math.Atan(1.0);
            double RAD = 180.0 / (dPI);
            return (temp * RAD);
        }

        public static void XYZCross(XYZ xyz1, XYZ xyz2, out XYZ xyzout)
        {
            double x = xyz1.Y * xyz2.Z - xyz1.Z * xyz2.Y;
            double y = xyz1.Z * xyz2.X - xyz1.X * xyz2.Z;
            double z = xyz1.X * xyz2.Y - xyz1.Y * xyz2.X;
            xyzout = new XYZ(x, y, z);
        }

        public static bool XYZNormalize(XYZ xyz, out XYZ xyzn)
        {
            double epsilon = 1e-15;
            double len = MathFunction.mathLength(xyz.X, xyz.Y, xyz.Z);
            if (len < epsilon)
            {
                xyzn = xyz;
                return false;
            }
            xyzn = new XYZ(xyz.X / len, xyz.Y / len, xyz.Z / len);

            return true;
        }

        /// <summary>
        /// 입력한 점이 Plane 평면상에 포함되어 있는지 유/무.
        /// </summary>
        /// <param name="lbPlane">Plane 좌상단 정점</param>
        /// <param name="rtPlane">Plane 우하단 정점</param>
        /// <param name="pointOnPlane">평면 위가 아닌 곳에 존재하는 점(다른 평면에서 Plane의 평면상에 복사한 점)</param>
        /// <returns>Plane 위에 존재하면 true, 아니면 false</returns>
        public static bool IsPointOnPlane(Point lbPlane, Point rtPlane, Point pointOnPlane)
        {
            if (MathFunction.CompareDouble(pointOnPlane.X, lbPlane.X) >= (int)Compare_Result.Equal
                && MathFunction.CompareDouble(pointOnPlane.Y, lbPlane.Y) >= (int)Compare_Result.Equal
                && MathFunction.CompareDouble(pointOnPlane.X, rtPlane.X) <= (int)Compare_Result.Equal
                && MathFunction.CompareDouble(pointOnPlane.Y, rtPlane.Y) <= (int)Compare_Result.Equal)
                return true;
            else
                return false;
        }

        /// <summary>
        /// target과 value를 비교하여 결과를 반환한다.
        /// </summary>
        /// <param name="tolerance">허용오차(Default = RvtManager.Instance.CalcTolerance.Location)</param>
        /// <returns>비교결과</returns>
        public static Compare_Result CompareDouble(double target, double value, double tolerance = Double.NaN)
        {
            if (Double.IsNaN(tolerance))
                tolerance = RvtManager.Instance.CalcTolerance.Location; // 허용오차 값이 없는 경우 Default값을 Set한다.

            // target값과 value값의 차이가 허용오차 내에 존재하는 경우 Equal를 리턴.
            if (Math.Abs(target - value) <= tolerance) return Compare_Result.Equal;

            // 초과하는 경우 Greater를 리턴.
            if (target > value) return Compare_Result.Greater;    

            // 미만일 경우 Less를 리턴.
            return Compare_Result.Less;
        }

        public static double ConvertRadian(double degree)
        {
            return (Math.PI / 180.0) * degree;
        }

        public static double ConvertDegree(double radian)
        {
            return (180.0 / Math.PI) * radian;
        }
    }
}
