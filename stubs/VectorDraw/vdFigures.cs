// Stand-in for the VectorDraw CAD component, written from its callers only.
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdFigures
{
    /// <summary>A mesh of faces. FaceList is flat, 5 ints a face: 4 one-based vertex indices
    /// (0 = none, negative = invisible edge), then a colour index (-1 = object colour).</summary>
    public partial class vdPolyface : vdFigure
    {
        private readonly gPoints m_clVertexList = new gPoints();
        private readonly List<int> m_lnFaceList = new List<int>();

        public vdPolyface() { }

        public vdPolyface(vdDocument clDocument)
        {
            SetUnRegisterDocument(clDocument);
            setDocumentDefaults();
        }

        public gPoints VertexList
        {
            get { return m_clVertexList; }
        }

        public List<int> FaceList
        {
            get { return m_lnFaceList; }
        }

        public ElevatedGradientColors GradientColors { get; set; }

        public void AddFaceItem(int nV1, int nV2, int nV3, int nV4, int nColorIndex)
        {
            m_lnFaceList.Add(nV1);
            m_lnFaceList.Add(nV2);
            m_lnFaceList.Add(nV3);
            m_lnFaceList.Add(nV4);
            m_lnFaceList.Add(nColorIndex);
        }

        internal override List<gPoint[]> PickPfade()
        {
            List<gPoint[]> lPfade = new List<gPoint[]>();
            for (int i = 0; i + 4 < m_lnFaceList.Count; i += 5)
            {
                List<gPoint> lRing = new List<gPoint>();
                for (int j = 0; j < 4; j++)
                {
                    int nInd = System.Math.Abs(m_lnFaceList[i + j]) - 1;
                    if (nInd >= 0 && nInd < m_clVertexList.Count) lRing.Add(m_clVertexList[nInd]);
                }
                if (lRing.Count == 0) continue;
                lRing.Add(lRing[0]);
                lPfade.Add(lRing.ToArray());
            }
            if (lPfade.Count == 0)
                foreach (gPoint clPt in m_clVertexList) lPfade.Add(new[] { clPt });
            return lPfade;
        }
    }

    /// <summary>A polyline (2D or 3D) with optional hatch.</summary>
    public partial class vdPolyline : vdFigure
    {
        private readonly Vertexes m_clVertexList = new Vertexes();

        public vdPolyline() { }

        public Vertexes VertexList
        {
            get { return m_clVertexList; }
        }

        public void AppendVertex(Vertex clVertex)
        {
            m_clVertexList.Add(clVertex);
        }

        public VdConstPlineFlag Flag { get; set; }

        public VdConstSplineFlag SPlineFlag { get; set; }

        /// <summary>null when the polyline is not filled.</summary>
        public vdHatchProperties HatchProperties { get; set; }

        internal override List<gPoint[]> PickPfade()
        {
            List<gPoint> lPfad = new List<gPoint>(m_clVertexList);
            if (Flag == VdConstPlineFlag.PlFlagCLOSE && lPfad.Count > 2) lPfad.Add(lPfad[0]);
            return new List<gPoint[]> { lPfad.ToArray() };
        }
    }

    /// <summary>A face with four corners (a triangle repeats a corner).</summary>
    public partial class vd3DFace : vdFigure
    {
        private readonly gPoints m_clVertexList = new gPoints();

        public vd3DFace(vdDocument clDocument, gPoint clP1, gPoint clP2, gPoint clP3, gPoint clP4)
        {
            SetUnRegisterDocument(clDocument);
            setDocumentDefaults();
            m_clVertexList.Add(clP1);
            m_clVertexList.Add(clP2);
            m_clVertexList.Add(clP3);
            m_clVertexList.Add(clP4);
        }

        public gPoints VertexList
        {
            get { return m_clVertexList; }
        }

        internal override List<gPoint[]> PickPfade()
        {
            List<gPoint> lPfad = new List<gPoint>(m_clVertexList);
            if (lPfad.Count > 0) lPfad.Add(lPfad[0]);
            return new List<gPoint[]> { lPfad.ToArray() };
        }
    }

    /// <summary>A line between two points.</summary>
    public partial class vdLine : vdFigure
    {
        public gPoint StartPoint { get; set; } = new gPoint();

        public gPoint EndPoint { get; set; } = new gPoint();

        internal override List<gPoint[]> PickPfade()
        {
            return new List<gPoint[]> { new[] { StartPoint, EndPoint } };
        }
    }

    /// <summary>A point entity.</summary>
    public partial class vdPoint : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();

        internal override List<gPoint[]> PickPfade()
        {
            return new List<gPoint[]> { new[] { InsertionPoint } };
        }
    }

    /// <summary>A single-line text.</summary>
    public partial class vdText : vdFigure
    {
        public vdText() { }

        public string TextString { get; set; }

        public gPoint InsertionPoint { get; set; } = new gPoint();

        public double Height { get; set; }

        /// <summary>Rotation in radians.</summary>
        public double Rotation { get; set; }

        public VdConstVerJust VerJustify { get; set; }

        public VdConstHorJust HorJustify { get; set; }

        internal override List<gPoint[]> PickPfade()
        {
            return new List<gPoint[]> { new[] { InsertionPoint } };
        }
    }

    /// <summary>A multi-line text.</summary>
    public partial class vdMText : vdFigure
    {
        public vdMText() { }

        public string TextString { get; set; }

        public gPoint InsertionPoint { get; set; } = new gPoint();

        public double Height { get; set; }

        /// <summary>Rotation in radians.</summary>
        public double Rotation { get; set; }

        internal override List<gPoint[]> PickPfade()
        {
            return new List<gPoint[]> { new[] { InsertionPoint } };
        }
    }

    /// <summary>An attribute definition inside a block.</summary>
    public partial class vdAttribDef : vdFigure
    {
        public string TagString { get; set; }

        /// <summary>Default value.</summary>
        public string ValueString { get; set; }
    }

    /// <summary>An attribute value of a block reference.</summary>
    public partial class vdAttrib : vdFigure
    {
        public vdAttrib() { }

        public string TagString { get; set; }

        public string ValueString { get; set; }
    }

    /// <summary>A block reference.</summary>
    public partial class vdInsert : vdFigure
    {
        private readonly List<vdAttrib> m_lAttributes = new List<vdAttrib>();

        public vdInsert() { }

        public vdBlock Block { get; set; }

        public gPoint InsertionPoint { get; set; } = new gPoint();

        public double Xscale { get; set; } = 1.0;

        public double Yscale { get; set; } = 1.0;

        public double Zscale { get; set; } = 1.0;

        /// <summary>Rotation in radians.</summary>
        public double Rotation { get; set; }

        public List<vdAttrib> Attributes
        {
            get { return m_lAttributes; }
        }

        internal override List<gPoint[]> PickPfade()
        {
            return new List<gPoint[]> { new[] { InsertionPoint } };
        }
    }
}
