/*
 * Basisklasse der geostatistischen Berechnung (CL_dorvoVioRAW_GeoStat leitet davon ab). Was
 * die Berechnung BvMuS_Calculate liest und schreibt, zeigt keine Datei dieses Quellstands (der Adapter ruft sie nur mit false auf und wertet nichts aus); sie ist
 * deshalb nicht Teil dieses Quellstands und meldet das.
 */
using System;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: geostatistische Berechnung (Basisklasse)
    /// </summary>
    public class CL_aldenorDGM_GeoStat
    {
        #region Konstruktor
        /// <summary>
        /// Basis mit dem Anwendungsobjekt (die Berechnung liest es nicht)
        /// </summary>
        /// <param name="clDgmApp">Anwendungsobjekt</param>
        public CL_aldenorDGM_GeoStat(CL_aldenorDGM_App clDgmApp)
        {
        }
        #endregion Konstruktor

        #region Berechnung
        /// <summary>
        /// geostatistische Berechnung; Ein- und Ausgaben sind nicht Teil dieses Quellstands
        /// </summary>
        /// <param name="bSchalter">Schalter, dessen Bedeutung keine Datei zeigt (der Adapter übergibt false)</param>
        protected void BvMuS_Calculate(bool bSchalter)
        {
            throw new NotSupportedException("BvMuS_Calculate: the inputs and outputs of this geostatistical calculation are not part of this code base; nothing in its files shows what it reads or writes.");
        }
        #endregion Berechnung
    }
}
