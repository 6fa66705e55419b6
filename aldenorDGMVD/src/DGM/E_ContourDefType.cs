namespace aldenor.DGM
{
    /// <summary>DGM: wie die Höhen der Isolinien festgelegt sind</summary>
    public enum E_ContourDefType
    {
        /// <summary>von MinContour bis MaxContour in Schritten von Step</summary>
        aus_array = 0,
        /// <summary>nur die Höhen der Tabelle (Step je Eintrag)</summary>
        aus_tabelle = 1,
        /// <summary>die Höhen der Tabelle und dazwischen in Schritten von Step2</summary>
        aus_tabelle_mit_zwischenwerten = 2
    }
}
