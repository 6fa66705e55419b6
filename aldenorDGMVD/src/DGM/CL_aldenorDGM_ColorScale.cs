/*
 * Eine Farbskala: Einträge mit Grenzwert und Farbe. Die Zuordnung eines Wertes folgt der Legende
 * (DrawLegend_ColorScale): ein normaler Eintrag steht für "< Value", ein IsGreaterEqualItem für
 * ">= Value". Ein Wert v bekommt die Farbe des kleinsten "<"-Eintrags mit v < Value; liegt v über
 * allen "<"-Einträgen, die des größten ">="-Eintrags mit Value <= v; sonst die des Eintrags mit
 * dem nächstliegenden Value. Beispiel: (0 &lt;), (100 &lt;), (100 &gt;=): -5 -> 1. Farbe,
 * 50 -> 2. Farbe, 100 und mehr -> 3. Farbe.
 */
using System;
using System.Collections.Generic;

using aldenor.VDRAW;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Farbskala (Liste der Einträge)
    /// </summary>
    public class CL_aldenorDGM_ColorScale : List<CL_aldenorDGM_ColorScaleItem>
    {
        #region Farbe zum Wert
        /// <summary>
        /// Farbe für einen Wert (Höhe bzw. Differenz); weiß, wenn die Skala leer ist
        /// </summary>
        /// <param name="dValue">Wert</param>
        public System.Drawing.Color GetColor(double dValue)
        {
            CL_aldenorDGM_ColorScaleItem clItem = GetItem(dValue);
            if (clItem == null)
                return System.Drawing.Color.White;
            return clItem.Color.SysColor;
        }

        /// <summary>
        /// Paletten-Index für einen Wert: der nächstliegende Index zur Farbe von GetColor
        /// </summary>
        /// <param name="dValue">Wert</param>
        public int GetColorIndex(double dValue)
        {
            return CL_aldenorVDRAW.SysColorToColorIndex(null, GetColor(dValue));
        }

        /// <summary>
        /// sucht den Eintrag, dessen Band den Wert enthält (siehe Kopf der Datei)
        /// </summary>
        private CL_aldenorDGM_ColorScaleItem GetItem(double dValue)
        {
            CL_aldenorDGM_ColorScaleItem clBelow = null;     // kleinster "<"-Eintrag mit dValue < Value
            CL_aldenorDGM_ColorScaleItem clAbove = null;     // größter ">="-Eintrag mit Value <= dValue
            CL_aldenorDGM_ColorScaleItem clNearest = null;

            foreach (CL_aldenorDGM_ColorScaleItem clItem in this)
            {
                if (!clItem.IsGreaterEqualItem && dValue < clItem.Value)
                {
                    if (clBelow == null || clItem.Value < clBelow.Value)
                        clBelow = clItem;
                }
                else if (clItem.IsGreaterEqualItem && clItem.Value <= dValue)
                {
                    if (clAbove == null || clItem.Value > clAbove.Value)
                        clAbove = clItem;
                }

                if (clNearest == null || Math.Abs(clItem.Value - dValue) < Math.Abs(clNearest.Value - dValue))
                    clNearest = clItem;
            }

            if (clBelow != null)
                return clBelow;
            if (clAbove != null)
                return clAbove;
            return clNearest;
        }
        #endregion Farbe zum Wert
    }
}
