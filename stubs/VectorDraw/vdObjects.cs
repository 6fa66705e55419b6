// Stand-in for the VectorDraw CAD component, written from its callers only. Nothing renders:
// Redraw, undo marks and progress bars are only recorded in vdDocument.Protokoll.
using System;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>An entity handle; two handles with the same value are equal.</summary>
    public partial class vdHandle : IEquatable<vdHandle>
    {
        public vdHandle(ulong nValue)
        {
            Value = nValue;
        }

        public ulong Value { get; private set; }

        public bool Equals(vdHandle clOther)
        {
            return !ReferenceEquals(clOther, null) && clOther.Value == Value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as vdHandle);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static bool operator ==(vdHandle clA, vdHandle clB)
        {
            if (ReferenceEquals(clA, null)) return ReferenceEquals(clB, null);
            return clA.Equals(clB);
        }

        public static bool operator !=(vdHandle clA, vdHandle clB)
        {
            return !(clA == clB);
        }

        public override string ToString()
        {
            return Value.ToString("X");
        }
    }

    /// <summary>A colour: palette index (0..255, 256 = ByLayer) or true colour, with alpha.</summary>
    public partial class vdColor
    {
        /// <summary>-1: true colour (SystemColor); 0..255 palette index; 256 ByLayer.</summary>
        private short m_nColorIndex = 256;
        private Color m_clSystemColor = Color.White;

        public vdColor() { }

        public vdColor(Color clColor)
        {
            SystemColor = clColor;
        }

        public Color SystemColor
        {
            get { return m_clSystemColor; }
            set { m_clSystemColor = value; m_nColorIndex = -1; }
        }

        public void FromSystemColor(Color clColor)
        {
            SystemColor = clColor;
        }

        /// <summary>The palette index; for a true colour the nearest palette index.</summary>
        public short ColorIndex
        {
            get { return (m_nColorIndex >= 0) ? m_nColorIndex : (short)PaletteOderStandard.Naechster(m_clSystemColor); }
            set
            {
                m_nColorIndex = value;
                if (value >= 0 && value < 256) m_clSystemColor = PaletteOderStandard[value].SystemColor;
            }
        }

        /// <summary>255 = opaque.</summary>
        public byte AlphaBlending { get; set; } = 255;

        /// <summary>The palette the index refers to (the standard palette when null).</summary>
        public vdPalette Palette { get; set; }

        private vdPalette PaletteOderStandard
        {
            get { return Palette ?? vdPalette.Standard; }
        }

        internal vdColor Kopie()
        {
            return (vdColor)MemberwiseClone();
        }

        internal static vdColor AusPalette(vdPalette clPalette, int nIndex, Color clColor)
        {
            return new vdColor { m_nColorIndex = (short)nIndex, m_clSystemColor = clColor, Palette = clPalette };
        }
    }

    /// <summary>The 256 standard CAD colour indices: 1 red, 2 yellow, 3 green, 4 cyan, 5 blue,
    /// 6 magenta, 7 white, 8/9 greys, 10..249 24 hues in steps of 15 degrees with 5 shades and a
    /// pale variant each, 250..255 greys.</summary>
    public partial class vdPalette
    {
        private static vdPalette s_clStandard;
        private readonly vdColor[] m_aclFarben = new vdColor[256];

        public vdPalette()
        {
            for (int i = 0; i < 256; i++) m_aclFarben[i] = vdColor.AusPalette(this, i, Farbe(i));
        }

        internal static vdPalette Standard
        {
            get { return s_clStandard ?? (s_clStandard = new vdPalette()); }
        }

        public int Count
        {
            get { return m_aclFarben.Length; }
        }

        public vdColor this[int nIndex]
        {
            get { return m_aclFarben[nIndex]; }
        }

        /// <summary>Index 1..255 of the nearest colour (RGB distance).</summary>
        internal int Naechster(Color clColor)
        {
            int nBest = 7;
            long nBestAbst = long.MaxValue;
            for (int i = 1; i < 256; i++)
            {
                Color c = m_aclFarben[i].SystemColor;
                long dr = c.R - clColor.R, dg = c.G - clColor.G, db = c.B - clColor.B;
                long nAbst = dr * dr + dg * dg + db * db;
                if (nAbst < nBestAbst) { nBestAbst = nAbst; nBest = i; }
            }
            return nBest;
        }

        private static Color Farbe(int i)
        {
            switch (i)
            {
                case 0: return Color.FromArgb(0, 0, 0);
                case 1: return Color.FromArgb(255, 0, 0);
                case 2: return Color.FromArgb(255, 255, 0);
                case 3: return Color.FromArgb(0, 255, 0);
                case 4: return Color.FromArgb(0, 255, 255);
                case 5: return Color.FromArgb(0, 0, 255);
                case 6: return Color.FromArgb(255, 0, 255);
                case 7: return Color.FromArgb(255, 255, 255);
                case 8: return Color.FromArgb(128, 128, 128);
                case 9: return Color.FromArgb(192, 192, 192);
            }
            if (i >= 250)
            {
                int[] anGrau = { 51, 80, 105, 130, 190, 255 };
                int g = anGrau[i - 250];
                return Color.FromArgb(g, g, g);
            }
            // 10..249: hue (i / 10 - 1) * 15 degrees; even i full colour, odd i pale; value by row
            int[] anWert = { 255, 165, 127, 76, 38 };
            int nZeile = i % 10;
            double v = anWert[nZeile / 2];
            double m = (nZeile % 2 == 1) ? Math.Floor(v / 2) : 0.0;
            double dHue = (i / 10 - 1) * 15.0;
            int nSektor = (int)(dHue / 60.0);
            double f = (dHue - nSektor * 60.0) / 60.0;
            double auf = m + (v - m) * f, ab = v - (v - m) * f;
            double r, g2, b;
            switch (nSektor)
            {
                case 0: r = v; g2 = auf; b = m; break;
                case 1: r = ab; g2 = v; b = m; break;
                case 2: r = m; g2 = v; b = auf; break;
                case 3: r = m; g2 = ab; b = v; break;
                case 4: r = auf; g2 = m; b = v; break;
                default: r = v; g2 = m; b = ab; break;
            }
            return Color.FromArgb((int)r, (int)g2, (int)b);
        }
    }

    /// <summary>Fill of a polyline.</summary>
    public partial class vdHatchProperties
    {
        public vdHatchProperties() { }

        public Constants.VdConstFill FillMode { get; set; }

        public vdColor FillColor { get; set; } = new vdColor();

        public vdColor FillBkColor { get; set; } = new vdColor();

        public bool DrawBoundary { get; set; } = true;

        public byte Solid2dTransparency { get; set; }
    }

    /// <summary>A named value attached to an object.</summary>
    public partial class vdXProperty
    {
        public string Name { get; set; }

        public object PropValue { get; set; }
    }

    /// <summary>The named values of an object, in the order added.</summary>
    public partial class vdXProperties
    {
        private readonly List<vdXProperty> m_lItems = new List<vdXProperty>();

        public int Count
        {
            get { return m_lItems.Count; }
        }

        public vdXProperty this[int nIndex]
        {
            get { return m_lItems[nIndex]; }
        }

        /// <summary>Appends a new item with that name.</summary>
        public vdXProperty Add(string csName)
        {
            vdXProperty clItem = new vdXProperty { Name = csName };
            m_lItems.Add(clItem);
            return clItem;
        }
    }

    /// <summary>A list of names in a filter.</summary>
    public partial class vdFilterNames : List<string>
    {
        public void AddItem(string csName)
        {
            Add(csName);
        }
    }

    /// <summary>Filter for vdSelection.FilterSelect: layer names, type names (e.g. "vd3DFace")
    /// and XProperty names; an empty list does not filter.</summary>
    public partial class vdFilterObject
    {
        public vdFilterObject() { }

        public vdFilterNames Layers { get; } = new vdFilterNames();

        public vdFilterNames Types { get; } = new vdFilterNames();

        public vdFilterNames XProperties { get; } = new vdFilterNames();
    }

    /// <summary>The progress bar: only recorded.</summary>
    public partial class vdMeterProgress
    {
        private readonly vdDocument m_clDocument;

        internal vdMeterProgress(vdDocument clDocument)
        {
            m_clDocument = clDocument;
        }

        public void start(string csTitle, int nMax)
        {
            m_clDocument.Protokoll.Add("MeterProgress start " + csTitle);
        }

        public void SetProgressBarPercent(double dPercent)
        {
        }

        public void stop()
        {
            m_clDocument.Protokoll.Add("MeterProgress stop");
        }
    }

    /// <summary>Commands of the document: undo marks and the selection command.</summary>
    public partial class vdCommandAction
    {
        private readonly vdDocument m_clDocument;

        internal vdCommandAction(vdDocument clDocument)
        {
            m_clDocument = clDocument;
        }

        /// <summary>Records an undo mark ("begin"/"end").</summary>
        public void Undo(string csMode)
        {
            m_clDocument.Protokoll.Add("Undo " + csMode);
        }

        /// <summary>Window selection by two typed corners into the selection
        /// "VDRAW_PREVIOUS_SELSET"; false on cancel.</summary>
        public bool CmdSelect(string csMode)
        {
            return m_clDocument.ActionUtility.getUserSelection() != null;
        }
    }
}
