using System;
using System.Collections.Generic;

using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Böschungsplanung von einer 3D-Polylinie bis zum DGM bzw. bis zu einem Horizont.
    /// Die Böschung fällt mit 1:n (m_dNeigung) zur gewählten Seite (m_bDoLinksVomPolygon);
    /// liegt das Ziel höher als die Polylinie, steigt sie zur anderen Seite hin an.
    /// </summary>
    public static class CL_aldenorDGM_Boeschung
    {
        #region Konstanten
        /// <summary>Schrittweite der Suche entlang der Falllinie</summary>
        private const double m_dSuchSchritt = 0.1;
        /// <summary>Genauigkeit des Schnittpunkts mit dem DGM</summary>
        private const double m_dGenauigkeit = 1e-7;
        #endregion Konstanten

        #region Böschung
        /// <summary>
        /// Böschung von der Polylinie bis zum Schnitt mit dem DGM
        /// </summary>
        /// <param name="clDgm">das DGM</param>
        /// <param name="clPoly">Böschungsoberkante bzw. -unterkante</param>
        /// <param name="clParameter">Böschungsparameter</param>
        /// <param name="clBoeschungskante">Ergebnis: Böschungskante auf dem DGM</param>
        /// <param name="clHilfslinien">Ergebnis: Hilfslinien je Station (bUndef = kein Schnitt)</param>
        /// <returns>true, wenn berechnet</returns>
        public static bool Create_BoeschungFromPoly(CL_aldenorDGM clDgm, PolyLine3D clPoly, CL_aldenorDGM_BoeschParameter clParameter,
            ref PolyLine3D clBoeschungskante, ref List<Line3D> clHilfslinien)
        {
            clBoeschungskante = new PolyLine3D();
            clHilfslinien = new List<Line3D>();
            List<Point3D> vclStation = new List<Point3D>(), vclQuer = new List<Point3D>();
            Stationen(clPoly, clParameter.m_dStep, 0.0, vclStation, vclQuer);

            for (int i = 0; i < vclStation.Count; i++)
            {
                Line3D clLinie = new Line3D(vclStation[i], vclStation[i]);
                Point3D clKante = SchnittMitDgm(clDgm, vclStation[i], vclQuer[i], clParameter);
                if (clKante == null)
                    clLinie.bUndef = true;
                else
                {
                    clLinie.Pkt1.Set(clKante);
                    clBoeschungskante.Add(clKante);
                }
                clHilfslinien.Add(clLinie);
            }
            clBoeschungskante.Closed = clPoly.Closed && clBoeschungskante.Count == vclStation.Count;
            return clBoeschungskante.Count > 0;
        }

        /// <summary>
        /// Böschung von der Polylinie bis zu einem Horizont
        /// </summary>
        /// <param name="clPoly">Böschungsoberkante bzw. -unterkante</param>
        /// <param name="clParameter">Böschungsparameter</param>
        /// <param name="clPolyHorizont">Ergebnis: Böschungskante auf dem Horizont</param>
        /// <param name="clPolyBasis">Ergebnis: zugehörige Punkte der Polylinie (gleiche Anzahl)</param>
        /// <returns>true, wenn berechnet</returns>
        public static bool Create_BoeschungToHorizont(PolyLine3D clPoly, CL_aldenorDGM_BoeschParameter clParameter,
            ref PolyLine3D clPolyHorizont, ref PolyLine3D clPolyBasis)
        {
            clPolyHorizont = new PolyLine3D();
            clPolyBasis = new PolyLine3D();
            List<Point3D> vclStation = new List<Point3D>(), vclQuer = new List<Point3D>();
            Stationen(clPoly, clParameter.m_dStep, 0.0, vclStation, vclQuer);

            double dSeite = clParameter.m_bDoLinksVomPolygon ? 1.0 : -1.0;
            for (int i = 0; i < vclStation.Count; i++)
            {
                Point3D clSta = vclStation[i], clQuer = vclQuer[i];
                double dS = dSeite * (clSta.Z - clParameter.m_dHorizont) * clParameter.m_dNeigung;
                clPolyBasis.Add(new Point3D(clSta));
                clPolyHorizont.Add(new Point3D(clSta.X + dS * clQuer.X, clSta.Y + dS * clQuer.Y, clParameter.m_dHorizont));
            }
            clPolyHorizont.Closed = clPolyBasis.Closed = clPoly.Closed;
            return clPolyHorizont.Count > 1;
        }
        #endregion Böschung

        #region Hilfsmethoden
        /// <summary>
        /// Schnitt der Falllinie an der Station mit dem DGM (Suche in Schritten, dann Halbierung);
        /// null, wenn die Falllinie das DGM vorher verlässt
        /// </summary>
        private static Point3D SchnittMitDgm(CL_aldenorDGM clDgm, Point3D clSta, Point3D clQuer, CL_aldenorDGM_BoeschParameter clParameter)
        {
            int nDreieck;
            Point3D clGelaende = new Point3D(clSta);
            if (!clDgm.InterpolPktHoehe(clGelaende, out nDreieck))
                return null;

            // 1 = fällt zur gewählten Seite, -1 = steigt zur anderen Seite
            double dFall = (clSta.Z >= clGelaende.Z) ? 1.0 : -1.0;
            double dFaktor = clParameter.m_bDoLinksVomPolygon ? dFall : -dFall;
            Func<double, Point3D> fnPunkt = s => new Point3D(clSta.X + s * dFaktor * clQuer.X, clSta.Y + s * dFaktor * clQuer.Y,
                clSta.Z - dFall * s / clParameter.m_dNeigung);
            // > 0, solange die Böschung das Gelände nicht erreicht hat; NaN außerhalb des DGMs
            Func<double, double> fnUeber = s =>
            {
                Point3D clPkt = fnPunkt(s), clGel = new Point3D(clPkt);
                return clDgm.InterpolPktHoehe(clGel, out nDreieck) ? dFall * (clPkt.Z - clGel.Z) : double.NaN;
            };

            double dVon = 0.0, dBis = 0.0, dWert = fnUeber(0.0);
            while (dWert > 0.0)
            {
                dVon = dBis;
                dBis += m_dSuchSchritt;
                dWert = fnUeber(dBis);
            }
            if (double.IsNaN(dWert))
                return null;
            while (dBis - dVon > m_dGenauigkeit)
            {
                double dMitte = 0.5 * (dVon + dBis);
                if (fnUeber(dMitte) > 0.0)
                    dVon = dMitte;
                else
                    dBis = dMitte;
            }
            Point3D clKante = fnPunkt(dBis);
            clDgm.InterpolPktHoehe(clKante, out nDreieck);
            return clKante;
        }

        /// <summary>
        /// Stationen der Polylinie: die Stützpunkte und dazwischen alle dStep (Höhe linear), je mit
        /// ihrer Querrichtung nach links im Grundriss (Z = 0): an den Seiten die Normale, an den
        /// Stützpunkten der Gehrungsvektor (Skalarprodukt mit den Normalen beider Seiten = 1).
        /// Zwischenstationen, die um dAbstand (links positiv) versetzt hinter der Gehrung lägen, entfallen.
        /// </summary>
        internal static void Stationen(PolyLine3D clPoly, double dStep, double dAbstand, List<Point3D> vclStation, List<Point3D> vclQuer)
        {
            List<Point3D> vclPkt = new List<Point3D>();
            foreach (Point3D clPkt in clPoly)
                if (vclPkt.Count == 0 || !vclPkt[vclPkt.Count - 1].IDENT_2D(clPkt))
                    vclPkt.Add(clPkt);
            if (vclPkt.Count > 2 && vclPkt[0].IDENT_2D(vclPkt[vclPkt.Count - 1]))
                vclPkt.RemoveAt(vclPkt.Count - 1);
            int nPkt = vclPkt.Count;
            int nSeiten = (clPoly.Closed && nPkt > 2) ? nPkt : nPkt - 1;
            if (nSeiten < 1)
                return;

            // Normalen der Seiten nach links
            Point3D[] aclNormale = new Point3D[nSeiten];
            for (int i = 0; i < nSeiten; i++)
            {
                Point3D a = vclPkt[i], b = vclPkt[(i + 1) % nPkt];
                double dL = a.Distance2D(b);
                aclNormale[i] = new Point3D(-(b.Y - a.Y) / dL, (b.X - a.X) / dL, 0.0);
            }
            // Gehrung je Stützpunkt
            Point3D[] aclGehrung = new Point3D[nPkt];
            for (int i = 0; i < nPkt; i++)
            {
                Point3D n0 = aclNormale[(i > 0) ? i - 1 : (nSeiten == nPkt ? nSeiten - 1 : 0)];
                Point3D n1 = aclNormale[Math.Min(i, nSeiten - 1)];
                double dNenner = 1.0 + n0.X * n1.X + n0.Y * n1.Y;
                aclGehrung[i] = (dNenner < 1e-9) ? new Point3D(n1) : new Point3D((n0.X + n1.X) / dNenner, (n0.Y + n1.Y) / dNenner, 0.0);
            }
            // Stationen
            for (int i = 0; i < nSeiten; i++)
            {
                Point3D a = vclPkt[i], b = vclPkt[(i + 1) % nPkt], clEnde = aclGehrung[(i + 1) % nPkt];
                double dL = a.Distance2D(b), dUx = (b.X - a.X) / dL, dUy = (b.Y - a.Y) / dL;
                double dVon = dAbstand * (aclGehrung[i].X * dUx + aclGehrung[i].Y * dUy);
                double dBis = dL + dAbstand * (clEnde.X * dUx + clEnde.Y * dUy);
                vclStation.Add(new Point3D(a));
                vclQuer.Add(aclGehrung[i]);
                for (int k = 1; dStep > 0.0 && k * dStep < dL - 1e-6; k++)
                {
                    double s = k * dStep;
                    if (s <= dVon || s >= dBis)
                        continue;
                    vclStation.Add(new Point3D(a.X + s * dUx, a.Y + s * dUy, a.Z + (b.Z - a.Z) * s / dL));
                    vclQuer.Add(aclNormale[i]);
                }
            }
            if (nSeiten < nPkt)
            {
                vclStation.Add(new Point3D(vclPkt[nPkt - 1]));
                vclQuer.Add(aclGehrung[nPkt - 1]);
            }
        }
        #endregion Hilfsmethoden
    }
}
