namespace REX.Common.Geometry
{
    /// <summary>
    /// Defines the type of the <see cref="REXSlabModelElement"/>.
    /// </summary>
    public enum EElementType { contour, segment, hole, node, edge, unknown };
    public abstract class REXSlabModelElement
    {
        private int m_Marker;

        private REXSlabModel m_ParentSlab;
        private EElementType m_ElType;
        private int m_ContextId;

        #region Contructor

        public REXSlabModelElement()
        {
            ContextId = -1;
        }
        #endregion
        /// <summary>
        /// gets or sets the marker that identify this element
        /// </summary>
        public int Marker
        {
            get { return m_Marker; }
            set { m_Marker = value; }
        }

        /// <summary>
        /// gets or sets the parent <see cref="REXSlabModel"/>
        /// </summary>
        public REXSlabModel ParentSlab
        {
            get { return m_ParentSlab; }
            set { m_ParentSlab = value; }
        }
        /// <summary>
        /// Gets or sets the <see cref="EElementType"/> of this <see cref="REXSlabModelElement"/>
        /// </summary>
        public EElementType ElementType
        {
            get{return m_ElType;}
            set { m_ElType = value; }
        }
        /// <summary>
        /// Gets or sets the Context Id, wich is means by the context witch the element have  been created.
        /// </summary>
        public int ContextId
        {
            get { return m_ContextId; }
            set { m_ContextId = value; }
        }



        public REXSlabModelElement(REXSlabModel slab)
            : this()
        {
            ParentSlab = slab;
        }
        public REXSlabModelElement(REXSlabModel slab, int marker)
            : this(slab)
        {
            Marker = marker;
        }
        /// <summary>
        /// Deletes this subEntity from the Parent
        /// </summary>
        public virtual void DeleteMe() { }
        /// <summary>
        /// Gets the main parent <see cref="REXSlabModelElement"/>, could be <see cref="REXSlabContour"/>, <see cref="REXSlabEdge"/> or <see cref="REXSlabNode"/>
        /// </summary>
        /// <returns>The main Parent</returns>
        public virtual REXSlabModelElement GetParent() { return null; }
        /// <summary>
        /// All the <see cref="REXSlabModelElement"/> has references on the memory, for example the contours have a list of edgdes and nodes
        /// So wee need to clear this references before delete it, otherwise all the memory used is lost
        /// </summary>
        public virtual void Clear()
        {
        }
    }
}
