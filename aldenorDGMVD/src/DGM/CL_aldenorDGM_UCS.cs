using System;
using System.IO;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Benutzerkoordinatensystem des Modells: Ursprung (in WCS) und Drehwinkel (gon,
    /// gegen den Uhrzeigersinn von der x-Achse). Ohne Angaben ist es das Weltsystem.
    /// Gespeichert als vier Doubles: X, Y, Z des Ursprungs, Drehwinkel.
    /// </summary>
    public class CL_aldenorDGM_UCS
    {
        #region Variablen
        private double m_dX0 = 0.0;
        private double m_dY0 = 0.0;
        private double m_dZ0 = 0.0;
        private double m_dWinkel = 0.0;
        #endregion Variablen

        #region Methoden
        /// <summary>Liest Ursprung und Drehwinkel (vier Doubles)</summary>
        public void Load(BinaryReader clReader)
        {
            m_dX0 = clReader.ReadDouble();
            m_dY0 = clReader.ReadDouble();
            m_dZ0 = clReader.ReadDouble();
            m_dWinkel = clReader.ReadDouble();
        }

        /// <summary>Schreibt Ursprung und Drehwinkel (vier Doubles, Gegenstück zu Load)</summary>
        public void Save(BinaryWriter clWriter)
        {
            clWriter.Write(m_dX0);
            clWriter.Write(m_dY0);
            clWriter.Write(m_dZ0);
            clWriter.Write(m_dWinkel);
        }

        /// <summary>Zurück auf das Weltsystem</summary>
        internal void Reset()
        {
            m_dX0 = m_dY0 = m_dZ0 = m_dWinkel = 0.0;
        }

        /// <summary>Übernimmt die Werte eines anderen UCS</summary>
        internal void Set(CL_aldenorDGM_UCS clUcs)
        {
            m_dX0 = clUcs.m_dX0; m_dY0 = clUcs.m_dY0; m_dZ0 = clUcs.m_dZ0; m_dWinkel = clUcs.m_dWinkel;
        }

        /// <summary>Die vier Werte als Text (invariant), für die Modelldatei</summary>
        internal string ToText()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:R} {1:R} {2:R} {3:R}", m_dX0, m_dY0, m_dZ0, m_dWinkel);
        }

        /// <summary>Setzt die vier Werte aus Text (invariant)</summary>
        internal void FromText(string[] vcsWerte, int nStart)
        {
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
            m_dX0 = double.Parse(vcsWerte[nStart], ci);
            m_dY0 = double.Parse(vcsWerte[nStart + 1], ci);
            m_dZ0 = double.Parse(vcsWerte[nStart + 2], ci);
            m_dWinkel = double.Parse(vcsWerte[nStart + 3], ci);
        }

        /// <summary>Transformiert einen Punkt aus diesem System ins Weltsystem (neuer Punkt)</summary>
        public Point3D KoordWcs(Point3D clPkt)
        {
            double dRad = m_dWinkel * Math.PI / 200.0;
            double dCos = Math.Cos(dRad), dSin = Math.Sin(dRad);
            return new Point3D(
                m_dX0 + clPkt.X * dCos - clPkt.Y * dSin,
                m_dY0 + clPkt.X * dSin + clPkt.Y * dCos,
                m_dZ0 + clPkt.Z);
        }
        #endregion Methoden
    }
}
