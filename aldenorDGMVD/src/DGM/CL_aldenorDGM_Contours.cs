/*
 * Die Isolinien-Definition: wie die Höhen festgelegt sind (Min/Max/Step oder Tabelle) und die
 * Stile. GetStyle(z) wählt den Stil einer Höhe:
 * - aus_array: der Stil, dessen Step (Kotensprung) z teilt, geprüft vom größten Step abwärts;
 *   so gilt das übliche "alle 5 m beschriftet, alle 1 m ohne Text" (z = 105 -> 5-m-Stil,
 *   z = 103 -> 1-m-Stil; teilt kein Step z, gibt es keinen Stil);
 * - aus Tabelle: Step ist die Höhe des Eintrags; es gilt der Eintrag mit der größten Höhe &lt;= z,
 *   also der Eintrag selbst oder der, zu dessen Zwischenwerten z gehört.
 * Der Konstruktor legt die Standarddefinition an: 0 bis 1000 in Schritten von 1 m, ein
 * beschrifteter 5-m-Stil und ein 1-m-Stil ohne Text.
 */
using System;
using System.Collections.Generic;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Isolinien-Definition und ihre Stile
    /// </summary>
    public class CL_aldenorDGM_Contours : List<CL_aldenorDGM_ContourStyle>
    {
        /// <summary>Toleranz für Höhenvergleiche</summary>
        private const double m_dEps = 1.0e-6;

        #region Konstruktor
        /// <summary>
        /// Standarddefinition (siehe Kopf der Datei)
        /// </summary>
        public CL_aldenorDGM_Contours()
        {
            ContourDefinitionType = E_ContourDefType.aus_array;
            MinContour = 0.0;
            MaxContour = 1000.0;
            Step = 1.0;
            UseStdLayerPraefix = true;
            LayerPraefix = string.Empty;

            CL_aldenorDGM_ContourStyle clStyle5 = new CL_aldenorDGM_ContourStyle();
            clStyle5.Step = 5.0;
            clStyle5.WithText = true;
            clStyle5.LayerExtension = "_5m";
            clStyle5.Color = new CL_aldenorDGM_Color((short)1);
            Add(clStyle5);

            CL_aldenorDGM_ContourStyle clStyle1 = new CL_aldenorDGM_ContourStyle();
            clStyle1.Step = 1.0;
            clStyle1.LayerExtension = "_1m";
            clStyle1.Color = new CL_aldenorDGM_Color((short)3);
            Add(clStyle1);
        }
        #endregion Konstruktor

        #region Eigenschaften
        /// <summary>
        /// wie die Höhen festgelegt sind
        /// </summary>
        public E_ContourDefType ContourDefinitionType { get; set; }

        /// <summary>
        /// kleinste Höhe (aus_array, Löschen von ... bis)
        /// </summary>
        public double MinContour { get; set; }

        /// <summary>
        /// größte Höhe (aus_array, Löschen von ... bis)
        /// </summary>
        public double MaxContour { get; set; }

        /// <summary>
        /// Schrittweite der Höhen (aus_array)
        /// </summary>
        public double Step { get; set; }

        /// <summary>
        /// true: Layer-Präfix der Anwendung (PraefixLayerISO) verwenden, sonst LayerPraefix
        /// </summary>
        public bool UseStdLayerPraefix { get; set; }

        /// <summary>
        /// eigenes Layer-Präfix
        /// </summary>
        public string LayerPraefix { get; set; }
        #endregion Eigenschaften

        #region Stil zur Höhe
        /// <summary>
        /// Stil für die Höhe z, oder null (Regel siehe Kopf der Datei)
        /// </summary>
        /// <param name="dZ">Höhe</param>
        public CL_aldenorDGM_ContourStyle GetStyle(double dZ)
        {
            CL_aldenorDGM_ContourStyle clResult = null;

            if (ContourDefinitionType == E_ContourDefType.aus_array)
            {
                // vom größten Kotensprung abwärts: der erste, der z teilt
                foreach (CL_aldenorDGM_ContourStyle clStyle in this)
                {
                    if (clStyle.Step <= 0.0)
                        continue;
                    double dAnzahl = dZ / clStyle.Step;
                    if (Math.Abs(dAnzahl - Math.Round(dAnzahl)) > m_dEps)
                        continue;
                    if (clResult == null || clStyle.Step > clResult.Step)
                        clResult = clStyle;
                }
            }
            else
            {
                // Tabelle: der Eintrag mit der größten Höhe <= z
                foreach (CL_aldenorDGM_ContourStyle clStyle in this)
                {
                    if (clStyle.Step > dZ + m_dEps)
                        continue;
                    if (clResult == null || clStyle.Step > clResult.Step)
                        clResult = clStyle;
                }
            }
            return clResult;
        }
        #endregion Stil zur Höhe
    }
}
