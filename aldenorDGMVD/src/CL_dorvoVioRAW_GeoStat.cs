/*
 * Adapts the inherited geostatistical calculation to a VectorDraw document: the constructor passes
 * the application object to the base class and keeps the document, and Calculate starts the base
 * calculation with the argument false.
 */

using VectorDraw.Professional.vdObjects;

using aldenor.DGM;

namespace aldenor.DGM_VD
{
    // ----------------------------------------------------------------------------------------
    // KLASSE CL_dorvoVioRAW_GeoStat
    // ----------------------------------------------------------------------------------------
    /// <summary>
    /// Diese Klasse wird für die VD-Applikation gebraucht
    /// Die Methoden sind genauso wie bei der Autocad-Variante, nur mit dem kleinen Unterschied dass
    /// es für die VD-Methoden keinen CL_aldenorDGM_App ABM() gibt, deswegen braucht man die angepassten Methoden
    /// </summary>
    public class CL_dorvoVioRAW_GeoStat : CL_aldenorDGM_GeoStat
    {
        internal vdDocument m_clVdDocument;

        private const string m_csApplicationName = "CYNETO_DGM_AACHEN_VDRAW";

        /// <summary>
        /// clDgmApp goes to the base constructor, which runs before m_clVdDocument is assigned, so
        /// the base constructor cannot see the document.
        /// </summary>
        public CL_dorvoVioRAW_GeoStat(CL_aldenorDGM_App clDgmApp, vdDocument clVdDocument)
            : base(clDgmApp)
        {
            m_clVdDocument = clVdDocument;
        }

        /// <summary>
        /// Passes false to the inherited BvMuS_Calculate and returns nothing, so any results stay
        /// wherever the base method puts them.
        /// </summary>
        public void Calculate()
        {
            //Berechnung im Insel-Modus
            BvMuS_Calculate(false);
        }
    }
}
