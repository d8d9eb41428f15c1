using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
	public class ContourDimension
	{
        private string _param;
        
        /// <summary>
        /// Start point of dimension line
        /// </summary>
        protected REXxyz _Start;

        /// <summary>
        /// Start point of dimension line
        /// </summary>
        public REXxyz Start
        {
            get { return _Start; }
            set { _Start = value; }
        }

        /// <summary>
        /// Parameterz pro urceni velikosti - musi byt REAL pro ZKU a INTEGER pro Revit
        /// </summary>
        public string Parameter
        {
            get { return _param; }
            set { _param = value; }
        }

        public ContourDimension(string param, double xst, double yst)
        {
            this._Start = new REXxyz(xst, yst);
            this._param = param;
        }

        public ContourDimension(string param, REXxyz st)
        {
            this._Start = st;
            this._param = param;
        }

        public virtual void MultiplyLengthDim(double coeff)
        {
            this.Start.x *= coeff; this.Start.y *= coeff; this.Start.z *= coeff;            
        }

        public virtual void Translate(double x, double y)
        {
            this.Start.x += x; this.Start.y += y;
        }
    }

    /// <summary>
    /// Dimension line
    /// </summary>
    public class ContourDimensionLine : ContourDimension
    {        
        /// <summary>
        /// End point of dimension line
        /// </summary>
        private REXxyz _End;

        /// <summary>
        /// Level, jak daleko od objektu je kota 
        /// </summary
        private int _Level;

        /// <summary>
        /// Je kota nahore
        /// </summary>
        private bool _Up;

        /// <summary>
        /// Protahnout cara na pravou stranu
        /// </summary>
        private bool _Extend2Right;

        /// <summary>
        /// End point of dimension line
        /// </summary>
        public REXxyz End
        {
            get { return _End; }
            set { _End = value; }
        }

        /// <summary>
        /// Level, jak daleko od objektu je kota 
        /// </summary
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        /// <summary>
        /// Je kota nahore
        /// </summary>
        public bool Up
        {
            get { return _Up; }
            set { _Up = value; }
        }

        /// <summary>
        /// Protahnout cara na pravou stranu
        /// </summary>
        public bool Extend2Right
        {
            get { return _Extend2Right; }
            set { _Extend2Right = value; }
        }

        public ContourDimensionLine(REXxyz st, REXxyz end, int lev, bool up, string param, bool extend2Right) : base(param, st)
        {
            this.End = end;
            this._Level = lev;
            this._Up = up;
            this._Extend2Right = extend2Right;
        }

        public ContourDimensionLine(double xst, double yst, double xend, double yend, int lev, bool up, string param, bool extend2Right) : base(param, xst, yst)
        {
            this.End = new REXxyz(xend, yend);
            this._Level = lev;
            this._Up = up;
            this._Extend2Right = extend2Right;
        }

        public override void MultiplyLengthDim(double coeff)
        {
            this.Start.x *= coeff; this.Start.y *= coeff; this.Start.z *= coeff;
            this.End.x *= coeff; this.End.y *= coeff; this.End.z *= coeff;
        }

        public override void Translate(double x, double y)
        {
            this.Start.x += x; this.Start.y += y;
            this.End.x += x; this.End.y += y;
        }
    }

    /// <summary>
    /// Radius line
    /// </summary>
    public class ContourDimensionRadius : ContourDimension
    {
        /// <summary>
        /// End point of dimension line
        /// </summary>
        private REXxyz _End;

        /// <summary>
        /// Je kota nahore
        /// </summary>
        private bool _Up;

        /// <summary>
        /// End point of dimension line
        /// </summary>
        public REXxyz End
        {
            get { return _End; }
            set { _End = value; }
        }

        /// <summary>
        /// Je kota nahore
        /// </summary>
        public bool Up
        {
            get { return _Up; }
            set { _Up = value; }
        }

        public ContourDimensionRadius(REXxyz st, REXxyz end, bool up, string param): base(param, st)
        {
            this.End = end;
            this._Up = up;
        }

        public ContourDimensionRadius(double xst, double yst, double xend, double yend, bool up, string param) : base(param, xst, yst)
        {
            this.End = new REXxyz(xend, yend);
            this._Up = up;
        }


        public override void MultiplyLengthDim(double coeff)
        {
            this.Start.x *= coeff; this.Start.y *= coeff; this.Start.z *= coeff;
            this.End.x *= coeff; this.End.y *= coeff; this.End.z *= coeff;
        }

        public override void Translate(double x, double y)
        {
            this.Start.x += x; this.Start.y += y;
            this.End.x += x; this.End.y += y;
        }
    }
}
