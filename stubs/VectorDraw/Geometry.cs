// Stand-in for the VectorDraw CAD component, written from its callers only (the members the
// project calls, nothing else). Nothing here renders.
using System.Collections.Generic;

namespace VectorDraw.Geometry
{
    /// <summary>A 3D point with public fields x, y, z.</summary>
    public partial class gPoint
    {
        public double x;
        public double y;
        public double z;

        public gPoint() { }

        public gPoint(double dX, double dY, double dZ)
        {
            x = dX; y = dY; z = dZ;
        }

        public void SetValue(double dX, double dY, double dZ)
        {
            x = dX; y = dY; z = dZ;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", x, y, z);
        }
    }

    /// <summary>A list of points (vertex list of polyfaces and 3D faces, selection windows).</summary>
    public partial class gPoints : List<gPoint>
    {
        public gPoints() { }
    }

    /// <summary>A polyline vertex.</summary>
    public partial class Vertex : gPoint
    {
        public Vertex(double dX, double dY, double dZ) : base(dX, dY, dZ) { }
    }

    /// <summary>The vertex list of a polyline.</summary>
    public partial class Vertexes : List<Vertex>
    {
        public Vertexes() { }
    }
}
