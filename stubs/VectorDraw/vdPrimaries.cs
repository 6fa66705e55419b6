// Stand-in for the VectorDraw CAD component, written from its callers only.
// An entity (vdFigure) knows its document, layer, pen colour, handle and XProperties. It gets
// its handle when it is added to an entity list (vdEntities.AddItem). For the command line it
// gives its pick geometry (PickPfade): a list of paths, a path of one point being a point.
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.vdPrimaries
{
    /// <summary>Base of every drawing object: handle, XProperties, deleted flag.</summary>
    public partial class vdPrimary
    {
        private readonly vdXProperties m_clXProperties = new vdXProperties();

        public vdHandle Handle { get; internal set; }

        /// <summary>The document the object belongs to.</summary>
        public vdDocument Document { get; internal set; }

        /// <summary>Named values attached to the object (never null).</summary>
        public vdXProperties XProperties
        {
            get { return m_clXProperties; }
        }

        /// <summary>A deleted object stays in its list until vdDocument.ClearEraseItems.</summary>
        public bool Deleted { get; set; }
    }

    /// <summary>A drawable entity.</summary>
    public partial class vdFigure : vdPrimary
    {
        public enum TransparencyMethodEnum
        {
            None = 0,
            Blended = 1,
            VdFigTransMethod_Composition = Blended
        }

        private vdColor m_clPenColor = new vdColor();

        public vdLayer Layer { get; set; }

        /// <summary>The pen colour; the setter keeps a copy of the given colour.</summary>
        public vdColor PenColor
        {
            get { return m_clPenColor; }
            set { m_clPenColor = (value == null) ? new vdColor() : value.Kopie(); }
        }

        public TransparencyMethodEnum TransparencyMethod { get; set; }

        /// <summary>Highlight state (set by the highlight helpers; nothing is drawn).</summary>
        public bool HighLight { get; set; }

        /// <summary>Binds the entity to a document without adding it to a list.</summary>
        public void SetUnRegisterDocument(vdDocument clDocument)
        {
            Document = clDocument;
        }

        /// <summary>Active layer and colour ByLayer of the document.</summary>
        public void setDocumentDefaults()
        {
            if (Document != null) Layer = Document.ActiveLayer;
            m_clPenColor = new vdColor();
        }

        public void Update() { }

        public void Invalidate() { }

        /// <summary>Geometry for picking and window selection: paths of points.</summary>
        internal virtual List<gPoint[]> PickPfade()
        {
            return new List<gPoint[]>();
        }
    }

    /// <summary>A layer.</summary>
    public partial class vdLayer : vdPrimary
    {
        public vdLayer() { }

        public string Name { get; set; }

        public bool Frozen { get; set; }
    }

    /// <summary>A layout holding entities (the model space is one).</summary>
    public partial class vdLayout : vdPrimary
    {
        internal vdLayout(vdDocument clDocument)
        {
            Document = clDocument;
            Entities = new vdEntities(clDocument);
        }

        public vdEntities Entities { get; private set; }
    }

    /// <summary>A layout split in viewports (never created by the stand-in).</summary>
    public partial class vdLayoutSplit : vdLayout
    {
        internal vdLayoutSplit(vdDocument clDocument) : base(clDocument) { }
    }

    /// <summary>A block definition.</summary>
    public partial class vdBlock : vdPrimary
    {
        internal vdBlock(vdDocument clDocument, string csName)
        {
            Document = clDocument;
            Name = csName;
            Entities = new vdEntities(clDocument);
        }

        public string Name { get; set; }

        public vdEntities Entities { get; private set; }
    }
}
