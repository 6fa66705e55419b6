using System;

namespace aldenor.Tools
{
    /// <summary>
    /// Hilfen für Texte.
    /// </summary>
    public static class CL_aldenorString
    {
        #region Methoden

        /// <summary>
        /// Wandelt die Zeilenmarken in Ressourcentexten in echte Zeilenumbrüche: die Zeichenfolgen
        /// "\r\n" und "\n" (Backslash und Buchstabe, wie sie im Ressourcentext stehen) werden zu
        /// Environment.NewLine. Null bleibt null.
        /// </summary>
        public static string DefLines(string csText)
        {
            if (csText == null)
                return null;
            return csText.Replace("\\r\\n", Environment.NewLine).Replace("\\n", Environment.NewLine);
        }

        #endregion Methoden
    }
}
