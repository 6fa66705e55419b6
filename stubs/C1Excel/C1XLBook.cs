// Ersatz fuer C1.C1Excel: nur die Mitglieder, die das Projekt aufruft (C1XLBook, XLSheet, XLCell).
// Das Lesen der Arbeitsmappe (.xlsx, .xls) uebernimmt das NuGet-Paket ExcelDataReader.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace C1.C1Excel
{
  /// <summary>
  /// Eine Excel-Arbeitsmappe: Load liest alle Blaetter mit ExcelDataReader ein.
  /// </summary>
  public class C1XLBook
  {
    #region Felder
    private XLSheetCollection m_clSheets = new XLSheetCollection();
    #endregion

    #region Konstruktor
    /// <summary>
    /// Leere Arbeitsmappe.
    /// </summary>
    public C1XLBook()
    {
    }
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Die Blaetter der Arbeitsmappe.
    /// </summary>
    public XLSheetCollection Sheets
    {
      get { return m_clSheets; }
    }
    #endregion

    #region Methoden
    /// <summary>
    /// Liest die Datei ein; wirft eine Ausnahme, wenn sie fehlt oder nicht lesbar ist.
    /// </summary>
    public void Load(string csFileName)
    {
      XLSheetCollection clSheets = new XLSheetCollection();
      using (FileStream clStream = File.Open(csFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      using (IExcelDataReader clReader = ExcelReaderFactory.CreateReader(clStream))
      {
        do
        {
          List<object[]> vclRows = new List<object[]>();
          while (clReader.Read())
          {
            object[] aclValues = new object[clReader.FieldCount];
            for (int i = 0; i < clReader.FieldCount; i++)
              aclValues[i] = clReader.GetValue(i);
            vclRows.Add(aclValues);
          }
          clSheets.Add(new XLSheet(vclRows));
        }
        while (clReader.NextResult());
      }
      m_clSheets = clSheets;
    }
    #endregion
  }
}
