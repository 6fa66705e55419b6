using System;
using System.Collections.Generic;

namespace aldenor.GEO
{
    /// <summary>
    /// 3D-Polylinie als Liste ihrer Stützpunkte. Eine geschlossene Polylinie wiederholt ihren
    /// Anfangspunkt nicht am Ende: das sagt allein das Merkmal Closed.
    /// </summary>
    public class PolyLine3D : List<Point3D>
    {
        #region Variablen

        private bool m_bClosed = false;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>Leere, offene Polylinie.</summary>
        public PolyLine3D()
        {
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>TRUE, wenn die Polylinie geschlossen ist (letzter Punkt mit dem ersten verbunden).</summary>
        public bool Closed
        {
            get { return m_bClosed; }
            set { m_bClosed = value; }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>Kehrt die Reihenfolge der Punkte um.</summary>
        public void Invers()
        {
            Reverse();
        }

        /// <summary>
        /// Hängt die Punkte von clPoly an. Ist deren Anfangspunkt mit dem eigenen Endpunkt
        /// identisch (IDENT_3D), wird er nicht doppelt angehängt.
        /// </summary>
        public void Append(PolyLine3D clPoly)
        {
            int nStart = 0;
            if (Count > 0 && clPoly.Count > 0 && this[Count - 1].IDENT_3D(clPoly[0]))
                nStart = 1;
            for (int i = nStart; i < clPoly.Count; i++)
                Add(clPoly[i]);
        }

        /// <summary>
        /// Ist der letzte Punkt mit dem ersten identisch (IDENT_3D, mindestens 3 Punkte), wird er
        /// entfernt und die Polylinie als geschlossen markiert.
        /// </summary>
        public void CheckClosed()
        {
            if (Count > 2 && this[0].IDENT_3D(this[Count - 1]))
            {
                RemoveAt(Count - 1);
                m_bClosed = true;
            }
        }

        /// <summary>Rundet alle Koordinaten auf nDezimalstellen Nachkommastellen.</summary>
        public void RoundPoints(int nDezimalstellen)
        {
            foreach (Point3D clPkt in this)
                clPkt.Set(Math.Round(clPkt.X, nDezimalstellen),
                          Math.Round(clPkt.Y, nDezimalstellen),
                          Math.Round(clPkt.Z, nDezimalstellen));
        }

        /// <summary>
        /// Dünnt die Punkte im Raum aus (Douglas-Peucker): ein Punkt entfällt, wenn sein räumlicher
        /// Abstand zur Sehne zwischen den verbleibenden Nachbarn höchstens dToleranz beträgt.
        /// Anfangs- und Endpunkt bleiben erhalten.
        /// </summary>
        public void PunkteAusduennen_3D(double dToleranz)
        {
            if (Count < 3)
                return;

            bool[] vbBehalten = new bool[Count];
            vbBehalten[0] = true;
            vbBehalten[Count - 1] = true;

            // Abschnitte [Anfang, Ende] ohne Rekursion abarbeiten
            Stack<KeyValuePair<int, int>> clAbschnitte = new Stack<KeyValuePair<int, int>>();
            clAbschnitte.Push(new KeyValuePair<int, int>(0, Count - 1));
            while (clAbschnitte.Count > 0)
            {
                KeyValuePair<int, int> clAbschnitt = clAbschnitte.Pop();
                int nAnf = clAbschnitt.Key;
                int nEnd = clAbschnitt.Value;
                double dMaxAbst = -1.0;
                int nMax = -1;
                for (int i = nAnf + 1; i < nEnd; i++)
                {
                    double dAbst = AbstandZurStrecke3D(this[i], this[nAnf], this[nEnd]);
                    if (dAbst > dMaxAbst)
                    {
                        dMaxAbst = dAbst;
                        nMax = i;
                    }
                }
                if (nMax >= 0 && dMaxAbst > dToleranz)
                {
                    vbBehalten[nMax] = true;
                    clAbschnitte.Push(new KeyValuePair<int, int>(nAnf, nMax));
                    clAbschnitte.Push(new KeyValuePair<int, int>(nMax, nEnd));
                }
            }

            Behalten(vbBehalten);
        }

        /// <summary>
        /// Dünnt die Punkte im Grundriss aus: ein Zwischenpunkt entfällt, wenn die Richtung am
        /// Punkt um weniger als dMaxWinkel (gon) abknickt, gemessen vom zuletzt behaltenen Punkt.
        /// Punkte, die im Grundriss mit dem zuletzt behaltenen zusammenfallen, entfallen ebenfalls.
        /// Anfangs- und Endpunkt bleiben erhalten.
        /// </summary>
        public void PunkteAusduennen_2D(double dMaxWinkel)
        {
            if (Count < 3)
                return;

            bool[] vbBehalten = new bool[Count];
            vbBehalten[0] = true;
            vbBehalten[Count - 1] = true;

            int nLetzter = 0;
            for (int i = 1; i < Count - 1; i++)
            {
                if (this[nLetzter].IDENT_2D(this[i]) || this[i].IDENT_2D(this[i + 1]))
                    continue;

                double dRiWklEin = this[nLetzter].Richtungswinkel(this[i]);
                double dRiWklAus = this[i].Richtungswinkel(this[i + 1]);
                if (aldenorGeo.MinAbsDiffWinkel(dRiWklEin, dRiWklAus) >= dMaxWinkel)
                {
                    vbBehalten[i] = true;
                    nLetzter = i;
                }
            }

            Behalten(vbBehalten);
        }

        #endregion Methoden

        #region Hilfsmethoden

        /// <summary>Entfernt alle Punkte, deren Merker false ist.</summary>
        private void Behalten(bool[] vbBehalten)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                if (!vbBehalten[i])
                    RemoveAt(i);
            }
        }

        /// <summary>Räumlicher Abstand des Punktes clP von der Strecke clA-clB.</summary>
        private static double AbstandZurStrecke3D(Point3D clP, Point3D clA, Point3D clB)
        {
            double dX = clB.X - clA.X;
            double dY = clB.Y - clA.Y;
            double dZ = clB.Z - clA.Z;
            double dLaenge2 = dX * dX + dY * dY + dZ * dZ;
            if (dLaenge2 <= 0.0)
                return clP.Distance3D(clA);

            double dT = ((clP.X - clA.X) * dX + (clP.Y - clA.Y) * dY + (clP.Z - clA.Z) * dZ) / dLaenge2;
            dT = Math.Max(0.0, Math.Min(1.0, dT));
            Point3D clFuss = new Point3D(clA.X + dT * dX, clA.Y + dT * dY, clA.Z + dT * dZ);
            return clP.Distance3D(clFuss);
        }

        #endregion Hilfsmethoden
    }
}
