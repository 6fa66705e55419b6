using System;
using System.Collections.Generic;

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
            throw new NotImplementedException("Point symbols from coordinate files (text and Excel), and replacing symbols in the drawing");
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
    }
}
