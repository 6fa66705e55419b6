using System;
using System.Collections.Generic;

using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Böschungsplanung von einer 3D-Polylinie bis zum DGM bzw. bis zu einem Horizont
    /// </summary>
    public static class CL_aldenorDGM_Boeschung
    {
        private const string m_csIssueTitle = "Slopes from a polyline, and 3D polyline offsets";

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
            throw new NotImplementedException(m_csIssueTitle);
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
            throw new NotImplementedException(m_csIssueTitle);
        }
        #endregion Böschung
    }
}
