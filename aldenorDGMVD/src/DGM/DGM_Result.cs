namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Rückgabewert der DGM-Funktionen.
    /// Alle Schreibweisen für "erfolgreich" (I, OK, Ok, S_OK, DGM_SUCCESS, DGM_RES_OK) sind ein und derselbe Wert 0.
    /// </summary>
    public enum DGM_Result
    {
        #region Erfolg
        /// <summary>erfolgreich</summary>
        I = 0,
        OK = I,
        Ok = I,
        S_OK = I,
        DGM_SUCCESS = I,
        DGM_RES_OK = I,
        #endregion Erfolg

        #region Warnungen und Fehler
        /// <summary>Warnung bzw. vom Anwender abgebrochen</summary>
        W = 1,
        /// <summary>Datei konnte nicht geschrieben werden</summary>
        ERR_DGM_WriteFile = 10,
        /// <summary>Dateiinhalt bzw. Version nicht erkannt</summary>
        DGM_11_UNRECORGNIZED = 11,
        /// <summary>Raster (Grid2D) kann nicht verwendet werden</summary>
        Using_Grid2D_Impossible = 20,
        /// <summary>Einfügen: Punkt ist nicht der Anfang der Folge</summary>
        Insert_NotStartOfSequence = 21,
        /// <summary>Einfügen: Punkt ist nicht das Ende der Folge</summary>
        Insert_NotEndOfSequence = 22,
        /// <summary>Ebene konnte nicht berechnet werden</summary>
        ComputeEbene_NotSucceed = 23,
        /// <summary>ungültiges Polygon</summary>
        DGM_RES_ERR_INVALID_POLYGON_ITEM = 30,
        /// <summary>Dialog abgebrochen</summary>
        DGM_RES_DIALOG_ABORTED = 31,
        /// <summary>Fehler in der Massenberechnung</summary>
        DGM_RES_ERR_MASSENBERECHNUNG = 32,
        /// <summary>identische Punkte gefunden</summary>
        DGM_X1250 = 1250,
        /// <summary>keine Auswahl bzw. DGM nicht gefunden</summary>
        DGM_X1400 = 1400,
        /// <summary>keine Polyflächen gefunden</summary>
        DGM_X1401 = 1401
        #endregion Warnungen und Fehler
    }
}
