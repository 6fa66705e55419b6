// Stand-in for the VectorDraw CAD component, written from its callers only.
using System.Collections.Generic;
using System.Drawing;

namespace VectorDraw.Render
{
    /// <summary>Colours by elevation for a polyface drawn with face colour -1.</summary>
    public partial class ElevatedGradientColors
    {
        private readonly List<double> m_ldElevations = new List<double>();
        private readonly Dictionary<double, Color> m_dictColors = new Dictionary<double, Color>();

        public ElevatedGradientColors() { }

        public List<double> Elevations
        {
            get { return m_ldElevations; }
        }

        /// <summary>Sets the colour belonging to an elevation.</summary>
        public void SetAt(double dElevation, Color clColor)
        {
            m_dictColors[dElevation] = clColor;
        }
    }

    public partial class RenderSelect
    {
        public enum SelectingMode
        {
            CrossingWindowRectangle = 0
        }
    }

    public partial class vdRender
    {
        public enum Mode
        {
            Wire2d = 0,
            Render = 1
        }
    }
}
