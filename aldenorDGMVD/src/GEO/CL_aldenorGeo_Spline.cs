using System;
using System.Collections.Generic;

namespace aldenor.GEO
{
    /// <summary>
    /// Glättet eine Punktfolge durch eine kubische Catmull-Rom-Kurve (Hermite-Kurve durch alle
    /// Stützpunkte) und tastet sie im Abstand dStep neu ab.
    /// </summary>
    public class CL_aldenorGeo_Spline
    {
        #region Konstruktoren

        /// <summary>Neuer Spline-Rechner.</summary>
        public CL_aldenorGeo_Spline()
        {
        }

        #endregion Konstruktoren

        #region Methoden

        /// <summary>
        /// Legt durch die ersten nAnzahl Punkte eine Catmull-Rom-Kurve und liefert Punkte im
        /// Abstand von höchstens dStep (je Abschnitt gleichmäßig im Kurvenparameter). Die Stützpunkte
        /// bleiben in der Ergebnisfolge erhalten.
        /// dGewicht: Tangentengewicht w, Tangente = w·(P[i+1] - P[i-1]) (0.5 = Catmull-Rom,
        /// kleiner = flacher, größer = runder; ≤ 0 gilt als 0.5).
        /// dKeySpace: Stützpunkte, die im Grundriss näher als dKeySpace·dStep am vorigen liegen,
        /// werden übergangen (vermeidet Schleifen bei dichten Punkten).
        /// bGeschlossen: die Folge ist geschlossen (letzter Punkt = erster); das Ergebnis endet
        /// wieder im Anfangspunkt.
        /// Es gibt nur dieses eine Verfahren: bSlowCalc und nAlgorithmus bleiben ohne Wirkung.
        /// Rückgabe FALSE (und kein Ergebnis) bei zu wenigen Punkten oder dStep ≤ 0.
        /// </summary>
        public bool Spline(Point3D[] vPkt, int nAnzahl, out Point3D[] vErgebnis, out int nErgebnis,
                           bool bGeschlossen, double dStep, double dGewicht, bool bSlowCalc,
                           int nAlgorithmus, double dKeySpace)
        {
            vErgebnis = null;
            nErgebnis = 0;

            if (vPkt == null || nAnzahl < 2 || vPkt.Length < nAnzahl || dStep <= 0.0)
                return false;

            // Stützpunkte sammeln
            int nLetzter = bGeschlossen ? nAnzahl - 1 : nAnzahl;
            double dMinAbstand = Math.Max(0.0, dKeySpace) * dStep;
            List<Point3D> clStuetz = new List<Point3D>();
            for (int i = 0; i < nLetzter; i++)
            {
                if (clStuetz.Count > 0 && clStuetz[clStuetz.Count - 1].Distance2D(vPkt[i]) <= dMinAbstand)
                    continue;
                clStuetz.Add(vPkt[i]);
            }
            if (bGeschlossen)
            {
                // der Schlusspunkt darf nicht am Anfangspunkt kleben
                while (clStuetz.Count > 1 && clStuetz[clStuetz.Count - 1].Distance2D(clStuetz[0]) <= dMinAbstand)
                    clStuetz.RemoveAt(clStuetz.Count - 1);
                if (clStuetz.Count < 3)
                    return false;
            }
            else
            {
                // der Endpunkt bleibt immer erhalten
                Point3D clEnde = vPkt[nAnzahl - 1];
                if (clStuetz.Count > 1 && clStuetz[clStuetz.Count - 1].Distance2D(clEnde) <= dMinAbstand)
                    clStuetz.RemoveAt(clStuetz.Count - 1);
                if (!ReferenceEquals(clStuetz[clStuetz.Count - 1], clEnde))
                    clStuetz.Add(clEnde);
                if (clStuetz.Count < 2)
                    return false;
            }

            double dTangente = dGewicht > 0.0 ? dGewicht : 0.5;
            int nStuetz = clStuetz.Count;
            int nAbschnitte = bGeschlossen ? nStuetz : nStuetz - 1;

            List<Point3D> clErgebnis = new List<Point3D>();
            for (int i = 0; i < nAbschnitte; i++)
            {
                Point3D clP0 = clStuetz[i];
                Point3D clP1 = clStuetz[(i + 1) % nStuetz];
                Point3D clM0 = Tangente(clStuetz, i, bGeschlossen, dTangente);
                Point3D clM1 = Tangente(clStuetz, (i + 1) % nStuetz, bGeschlossen, dTangente);

                double dSehne = clP0.Distance2D(clP1);
                int nTeile = Math.Max(1, (int)Math.Ceiling(dSehne / dStep));
                for (int j = 0; j < nTeile; j++)
                    clErgebnis.Add(Hermite(clP0, clP1, clM0, clM1, (double)j / nTeile));
            }
            clErgebnis.Add(new Point3D(bGeschlossen ? clStuetz[0] : clStuetz[nStuetz - 1]));

            vErgebnis = clErgebnis.ToArray();
            nErgebnis = vErgebnis.Length;
            return true;
        }

        #endregion Methoden

        #region Hilfsmethoden

        /// <summary>
        /// Tangente im Stützpunkt i: dGewicht·(P[i+1] - P[i-1]); an den Enden einer offenen
        /// Folge die einseitige Differenz 2·dGewicht·(P[1] - P[0]) bzw. 2·dGewicht·(P[n-1] - P[n-2]).
        /// </summary>
        private static Point3D Tangente(List<Point3D> clStuetz, int i, bool bGeschlossen, double dGewicht)
        {
            int n = clStuetz.Count;
            Point3D clVor, clNach;
            double dFaktor = dGewicht;
            if (bGeschlossen)
            {
                clVor = clStuetz[(i - 1 + n) % n];
                clNach = clStuetz[(i + 1) % n];
            }
            else if (i == 0)
            {
                clVor = clStuetz[0];
                clNach = clStuetz[1];
                dFaktor = 2.0 * dGewicht;
            }
            else if (i == n - 1)
            {
                clVor = clStuetz[n - 2];
                clNach = clStuetz[n - 1];
                dFaktor = 2.0 * dGewicht;
            }
            else
            {
                clVor = clStuetz[i - 1];
                clNach = clStuetz[i + 1];
            }
            return new Point3D((clNach.X - clVor.X) * dFaktor,
                               (clNach.Y - clVor.Y) * dFaktor,
                               (clNach.Z - clVor.Z) * dFaktor);
        }

        /// <summary>Kubischer Hermite-Punkt zwischen clP0 und clP1 mit den Tangenten clM0, clM1 bei dT ∈ [0, 1].</summary>
        private static Point3D Hermite(Point3D clP0, Point3D clP1, Point3D clM0, Point3D clM1, double dT)
        {
            double dT2 = dT * dT;
            double dT3 = dT2 * dT;
            double dH00 = 2.0 * dT3 - 3.0 * dT2 + 1.0;
            double dH10 = dT3 - 2.0 * dT2 + dT;
            double dH01 = -2.0 * dT3 + 3.0 * dT2;
            double dH11 = dT3 - dT2;
            return new Point3D(dH00 * clP0.X + dH10 * clM0.X + dH01 * clP1.X + dH11 * clM1.X,
                               dH00 * clP0.Y + dH10 * clM0.Y + dH01 * clP1.Y + dH11 * clM1.Y,
                               dH00 * clP0.Z + dH10 * clM0.Z + dH01 * clP1.Z + dH11 * clM1.Z);
        }

        #endregion Hilfsmethoden
    }
}
