using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: ein Punkt des Netzes mit Koordinaten, Punktnummer, Attribut (z. B. zweite Höhe)
    /// und seinen Kanten zu den Nachbarpunkten.
    /// </summary>
    public class CL_aldenorDGM_Punkt
    {
        #region Variablen
        private Point3D m_clKoordinaten = null;
        private string m_csPunktNr = null;
        private double m_dAttribut = 0.0;
        private bool m_bBeruecksichtigen = true;
        private List<CL_aldenorDGM_Kante> m_vclKanten = new List<CL_aldenorDGM_Kante>();
        #endregion Variablen

        #region Konstruktor
        /// <summary>Punkt mit Koordinaten (werden übernommen, nicht kopiert) und Punktnummer</summary>
        internal CL_aldenorDGM_Punkt(Point3D clKoordinaten, string csPunktNr)
        {
            m_clKoordinaten = clKoordinaten;
            m_csPunktNr = csPunktNr;
        }
        #endregion Konstruktor

        #region Eigenschaften
        /// <summary>Die gespeicherten Koordinaten (keine Kopie)</summary>
        public Point3D Koordinaten
        {
            get { return m_clKoordinaten; }
        }

        /// <summary>Punktnummer (null = keine)</summary>
        public string PunktNr
        {
            get { return m_csPunktNr; }
        }

        /// <summary>Attribut des Punktes (z. B. Höhe einer zweiten Fläche)</summary>
        public double Attribut
        {
            get { return m_dAttribut; }
            set { m_dAttribut = value; }
        }

        /// <summary>Punkt wird berücksichtigt (gezeichnet)</summary>
        public bool Beruecksichtigen
        {
            get { return m_bBeruecksichtigen; }
            set { m_bBeruecksichtigen = value; }
        }

        /// <summary>Kanten zu den Nachbarpunkten</summary>
        public List<CL_aldenorDGM_Kante> Kanten
        {
            get { return m_vclKanten; }
        }

        /// <summary>Anzahl der Kanten</summary>
        public int AnzKanten
        {
            get { return m_vclKanten.Count; }
        }
        #endregion Eigenschaften

        #region Methoden
        /// <summary>Index des Punktes am anderen Ende der Kante nKante</summary>
        public int IndexPunkt2(int nKante)
        {
            return m_vclKanten[nKante].IndexPkt2;
        }

        /// <summary>Sucht die Kante zum Punkt nIndPkt2, -1 wenn nicht vorhanden</summary>
        internal int SucheKante(int nIndPkt2)
        {
            for (int k = 0; k < m_vclKanten.Count; k++)
                if (m_vclKanten[k].IndexPkt2 == nIndPkt2) return k;
            return -1;
        }
        #endregion Methoden
    }
}
