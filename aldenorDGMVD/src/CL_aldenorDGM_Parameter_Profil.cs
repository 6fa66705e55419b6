/*
 * Holds the settings of a profile diagram in public fields: the constructor fills in defaults, and
 * Clone copies every field into a new instance.
 */
using aldenor.Achse;

namespace aldenor.DGM_VD
{
    public class CL_aldenorDGM_Parameter_Profil
    {
        /// <summary>
        /// Created in the constructor with linear axes on both sides; Clone passes it on by
        /// assignment.
        /// </summary>
        public aldenorDiagramm m_clDiagramm;
        public bool m_bCreateAxes;
        public bool m_bAchseGepickt;
        public int m_nAnzHorizonte;

        public double m_dMinValue_Y;
        public double m_dMaxValue_Y;

        public double m_dMinDataValue_Y;
        public double m_dMaxDataValue_Y;

        public double m_dTicks_Y;
        public double m_dScale_Y;
        public double m_dTxtHeight;
        public int m_nDezimal;

        public bool m_bMitPunktnr;
        public bool m_bPunktnrOben;
        public int m_nStepPunktnr;
        public double m_dTicks_X;
        public int m_nStil;

        public string m_csBasisPktNr;
        public string m_csBasisWert;
        public bool m_bHoehenZulegen;
        public int m_nLineColor;
        public double m_dLineWidth;
        public string m_csLayer;

        public CL_aldenorDGM_Parameter_Profil()
        {
            m_clDiagramm = new aldenorDiagramm(eAchsTyp.Linear, eAchsTyp.Linear);

            m_bCreateAxes = true;
            m_bAchseGepickt = false;
            m_nAnzHorizonte = 1;
            m_nDezimal = 2;

            // The displayed Y range and the data Y range are separate fields with the same initial
            // span of 0 to 100, so either can be changed without the other.
            m_dMinValue_Y = 0.0;
            m_dMaxValue_Y = 100.0;
            m_dMinDataValue_Y = 0.0;
            m_dMaxDataValue_Y = 100.0;

            m_dTicks_Y = 25.0;
            m_dScale_Y = 1.0;
            m_dTxtHeight = 2.5;

            m_bMitPunktnr = true;
            m_bPunktnrOben = false;
            m_nStepPunktnr = 1;
            m_dTicks_X = 100.0;
            m_nStil = 0;

            m_csBasisPktNr = string.Empty;
            // m_csBasisWert is held as text, so its default is the string 0.0 rather than a
            // number.
            m_csBasisWert = "0.0";
            m_bHoehenZulegen = true;
            m_nLineColor = 1;
            m_dLineWidth = 0.0;
            m_csLayer = string.Empty;
        }

        /// <summary>
        /// Builds the copy with the constructor and then overwrites every field, so no default
        /// survives. A field added to the class must be copied here too, or the copy keeps its
        /// constructor default.
        /// </summary>
        public CL_aldenorDGM_Parameter_Profil Clone()
        {
            CL_aldenorDGM_Parameter_Profil clResCloneOfProfil = new CL_aldenorDGM_Parameter_Profil();

            // The diagram is taken over by assignment, replacing the one the constructor has just
            // created for the copy.
            clResCloneOfProfil.m_clDiagramm = this.m_clDiagramm;

            clResCloneOfProfil.m_bCreateAxes = this.m_bCreateAxes;
            clResCloneOfProfil.m_bAchseGepickt = this.m_bAchseGepickt;
            clResCloneOfProfil.m_nAnzHorizonte = this.m_nAnzHorizonte;

            clResCloneOfProfil.m_nDezimal = this.m_nDezimal;
            clResCloneOfProfil.m_dMinValue_Y = this.m_dMinValue_Y;
            clResCloneOfProfil.m_dMaxValue_Y = this.m_dMaxValue_Y;

            clResCloneOfProfil.m_dMinDataValue_Y = this.m_dMinDataValue_Y;
            clResCloneOfProfil.m_dMaxDataValue_Y = this.m_dMaxDataValue_Y;

            clResCloneOfProfil.m_dTicks_Y = this.m_dTicks_Y;
            clResCloneOfProfil.m_dScale_Y = this.m_dScale_Y;
            clResCloneOfProfil.m_dTxtHeight = this.m_dTxtHeight;

            clResCloneOfProfil.m_bMitPunktnr = this.m_bMitPunktnr;
            clResCloneOfProfil.m_bPunktnrOben = this.m_bPunktnrOben;
            clResCloneOfProfil.m_nStepPunktnr = this.m_nStepPunktnr;
            clResCloneOfProfil.m_dTicks_X = this.m_dTicks_X;
            clResCloneOfProfil.m_nStil = this.m_nStil;

            clResCloneOfProfil.m_csBasisPktNr = this.m_csBasisPktNr;
            clResCloneOfProfil.m_csBasisWert = this.m_csBasisWert;
            clResCloneOfProfil.m_bHoehenZulegen = this.m_bHoehenZulegen;
            clResCloneOfProfil.m_nLineColor = this.m_nLineColor;
            clResCloneOfProfil.m_dLineWidth = this.m_dLineWidth;
            clResCloneOfProfil.m_csLayer = this.m_csLayer;

            return clResCloneOfProfil;
        }
    }
}
