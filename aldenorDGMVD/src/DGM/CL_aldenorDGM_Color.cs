/*
 * Eine Farbe der DGM-Einstellungen (Farbskala, Isolinienstile): Paletten-Index und ARGB-Wert.
 * Argb = -1 heißt "nur über den Index festgelegt"; SysColor liefert dann die Farbe des Index
 * aus der Standard-Palette.
 */
using aldenor.VDRAW;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Farbe als Paletten-Index und ARGB-Wert
    /// </summary>
    public class CL_aldenorDGM_Color
    {
        #region Variablen
        private short m_sColorIndex;
        private int m_nArgb;
        #endregion Variablen

        #region Konstruktoren
        /// <summary>
        /// Farbe nur über den Paletten-Index (Argb = -1)
        /// </summary>
        /// <param name="sColorIndex">Paletten-Index (256 = VonLayer)</param>
        public CL_aldenorDGM_Color(short sColorIndex)
        {
            m_sColorIndex = sColorIndex;
            m_nArgb = -1;
        }

        /// <summary>
        /// Farbe aus einer Systemfarbe; der Index ist der nächstliegende der Palette
        /// </summary>
        /// <param name="clSysColor">Systemfarbe</param>
        public CL_aldenorDGM_Color(System.Drawing.Color clSysColor)
        {
            m_nArgb = clSysColor.ToArgb();
            m_sColorIndex = (short)CL_aldenorVDRAW.SysColorToColorIndex(null, clSysColor);
        }
        #endregion Konstruktoren

        #region Eigenschaften
        /// <summary>
        /// Paletten-Index
        /// </summary>
        public short ColorIndex
        {
            get { return m_sColorIndex; }
            set { m_sColorIndex = value; }
        }

        /// <summary>
        /// ARGB-Wert; -1 = nicht festgelegt, die Farbe ergibt sich aus ColorIndex
        /// </summary>
        public int Argb
        {
            get { return m_nArgb; }
            set { m_nArgb = value; }
        }

        /// <summary>
        /// die Farbe als Systemfarbe
        /// </summary>
        public System.Drawing.Color SysColor
        {
            get
            {
                if (m_nArgb == -1)
                    return CL_aldenorVDRAW.ColorIndexToSysColor(null, m_sColorIndex);
                return System.Drawing.Color.FromArgb(m_nArgb);
            }
        }
        #endregion Eigenschaften
    }
}
