/*
 * Symboltabelle (*.syt): eine Textzeile je Symbol, Felder durch ';' getrennt:
 *   Kennzeichen;Symboldatei;Layer;PositionPointNo;PositionAttribute;Xplus;Yplus;Xminus;Yminus
 * Fehlende Felder am Ende gelten als leer bzw. 0, Zahlen mit Dezimalpunkt; leere Zeilen werden übergangen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Symboltabelle (Punktsymbole nach Kennzeichen)
    /// </summary>
    public class CL_aldenorDGM_PointSymbolContainer : List<CL_aldenorDGM_PointSymbol>
    {
        #region Konstruktor
        /// <summary>
        /// leere Symboltabelle
        /// </summary>
        public CL_aldenorDGM_PointSymbolContainer()
        {
        }
        #endregion Konstruktor

        #region Methoden
        /// <summary>
        /// liest die Symboltabelle aus einer *.syt-Datei
        /// </summary>
        /// <param name="csFileName">Dateiname</param>
        /// <returns>true, wenn gelesen</returns>
        public bool LoadFromSytFile(string csFileName)
        {
            Clear();
            if (!File.Exists(csFileName))
                return false;

            foreach (string csZeile in File.ReadAllLines(csFileName))
            {
                if (csZeile.Trim().Length == 0)
                    continue;
                string[] acsFelder = csZeile.Split(';');
                CL_aldenorDGM_PointSymbol clSymbol = new CL_aldenorDGM_PointSymbol();
                clSymbol.Kennzeichen = Feld(acsFelder, 0);
                clSymbol.InternalSymbolName = Feld(acsFelder, 1);
                clSymbol.Layer = Feld(acsFelder, 2);
                clSymbol.PositionPointNo = (int)Zahl(acsFelder, 3);
                clSymbol.PositionAttribute = (int)Zahl(acsFelder, 4);
                clSymbol.Xplus = Zahl(acsFelder, 5);
                clSymbol.Yplus = Zahl(acsFelder, 6);
                clSymbol.Xminus = Zahl(acsFelder, 7);
                clSymbol.Yminus = Zahl(acsFelder, 8);
                Add(clSymbol);
            }
            return true;
        }

        /// <summary>
        /// Index des Symbols mit dem Kennzeichen, -1 wenn nicht vorhanden
        /// </summary>
        /// <param name="csKennzeichen">Kennzeichen</param>
        public int IndexOfSymbol(string csKennzeichen)
        {
            return FindIndex(clSymbol => string.Equals(clSymbol.Kennzeichen, csKennzeichen, StringComparison.Ordinal));
        }
        #endregion Methoden

        #region Hilfsmethoden
        /// <summary>Feld nIndex (0-basiert), leer wenn es fehlt</summary>
        private static string Feld(string[] acsFelder, int nIndex)
        {
            return (nIndex < acsFelder.Length) ? acsFelder[nIndex].Trim() : string.Empty;
        }

        /// <summary>Zahl im Feld nIndex, 0 wenn es fehlt oder keine Zahl ist</summary>
        private static double Zahl(string[] acsFelder, int nIndex)
        {
            double dWert;
            return double.TryParse(Feld(acsFelder, nIndex), NumberStyles.Float, CultureInfo.InvariantCulture, out dWert) ? dWert : 0.0;
        }
        #endregion Hilfsmethoden
    }
}
