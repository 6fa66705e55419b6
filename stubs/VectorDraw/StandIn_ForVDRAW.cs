// Stand-in for the VectorDraw CAD component, written from its callers only.
// Additions needed by the helpers in aldenor.VDRAW (CL_aldenorVDRAW, CL_VdView): the view of a
// layout (set by a window zoom), the attachment point of a multi-line text and the pen width.
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;

namespace VectorDraw.Professional.Constants
{
    /// <summary>Attachment point of a multi-line text.</summary>
    public enum VdConstMTextAttachment
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }
}

namespace VectorDraw.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        /// <summary>Centre of the visible area (nothing is shown; set by a zoom).</summary>
        public gPoint ViewCenter { get; set; } = new gPoint();

        /// <summary>Height of the visible area in drawing units.</summary>
        public double ViewSize { get; set; } = 100.0;
    }

    public partial class vdFigure
    {
        /// <summary>Pen width in drawing units (0 = thinnest).</summary>
        public double PenWidth { get; set; }
    }
}

namespace VectorDraw.Professional.vdFigures
{
    public partial class vdMText
    {
        /// <summary>Which point of the text lies at InsertionPoint.</summary>
        public VdConstMTextAttachment Attachment { get; set; } = VdConstMTextAttachment.TopLeft;
    }
}
