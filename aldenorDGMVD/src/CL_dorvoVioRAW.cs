using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

using aldenor.DGM;
using aldenor.GEO;
using aldenor.VDRAW;

using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;


namespace aldenor.DGM_VD
{
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
      #region 1. Globale Variablen
      //
      //
      internal vdDocument m_clVdDocument = null;

      private const string m_csApplicationName = "CYNETO_DGM_AACHEN_VDRAW";


      // Definition von XDaten-Kennungen für VDraw
      // folgende Kennungen beziehen die einzelnen DGM-Elemente direkt
      public const int DGM_XDKZ_ACHSLINIE = 9000;
      public const int DGM_XDKZ_ACHSE_0 = 9001;
      public const int DGM_XDKZ_PNETZ = 9010;
      public const int DGM_XDKZ_3DFLAECHE = 9011;
      public const int DGM_XDKZ_BRK = 9012;
      public const int DGM_XDKZ_RND = 9013;
      public const int DGM_XDKZ_PUNKT = 9014;
      public const int DGM_XDKZ_LEGENDE = 9015;
      public const int DGM_XDKZ_IRND = 9016;

      public const int DGM_XDKZ_ISO = 9020;
      public const int DGM_XDKZ_ISOTXT = 9021;

      public const int DGM_XDKZ_RAS = 9030;
      public const int DGM_XDKZ_RASVONRAS = 9031;

      public const int DGM_XDKZ_MAS_FL = 9040;
      public const int DGM_XDKZ_MAS_GRID = 9041;
      public const int DGM_XDKZ_MAS_TXT = 9042;

      public const int DGM_XDKZ_BLOCK = 9050;
      public const int DGM_XDKZ_BLOCK_VOL = 9051;
      public const int DGM_XDKZ_BLOCK_ATT = 9052;
      public const int DGM_XDKZ_BLOCK_VTXT = 9053;
      public const int DGM_XDKZ_BLOCK_ATXT = 9054;
      public const int DGM_XDKZ_BLOCK_RAND = 9055;
      #endregion // 1. Globale Variablen

      #region 2. Variablen
      //
      internal double m_dAktDigiHoehe = 0.00;
      internal double m_dAktDigiMassstab = 1.00;
      internal string m_csAktDigiPktSymbol = string.Empty;
      internal string m_csAktDigiLayer = string.Empty;


      internal string m_csCurrentLayerDGM = string.Empty;
      internal string m_csCurrentLayerBRK = string.Empty;
      internal string m_csCurrentLayerRND = string.Empty;
      internal string m_csCurrentLayerPKT = string.Empty;
      internal string m_csCurrentLayerRAS = string.Empty;

      internal int m_nCurrentColorIndex = 4;
      internal byte m_sCurrentAlphaBlending = 255;
      internal Color m_clCurrentColor = Color.Blue;

      internal List<vdHandle> m_SS_Sonst = null;
      internal List<vdHandle> m_SS_Bruch = null;
      internal List<vdHandle> m_SS_Rand = null;
      internal bool m_bLoadedFromDrawing = false;


      //
      // Dynamisches DGM Now
      //
      internal eDynDGM_Algorithmus m_eDynDGM_Algorithmus = eDynDGM_Algorithmus.Using_DGM;
      internal List<Point3D> m_vclDynDGM_Pkt_Li = null;
      internal List<Point3D> m_vclDynDGM_Pkt_Mi = null;
      internal List<Point3D> m_vclDynDGM_Pkt_Re = null;

      internal int m_nDynDGM_Status = -1;
      internal int m_nDynDGM_Start = -1;
      internal int m_nDynDGM_End = -1;
      internal int m_nDynDGM_CountPoints = 0;
      internal double m_dDynDGM_GlobalDirection = 0.00;

      internal aldenorGridNetExtended m_clDynDGM_Grid = null;
      internal vdHandle m_clVdHndlDynDGM_Grid = null;

      internal byte m_bDynDGM_Grid_CurrentAlphaBlending = 255;
      internal byte m_bDynDGM_Grid_StandardAlphaBlending = 255;
      internal byte m_bDynDGM_Grid_ReducedAlphaBlending = 125;

      private int nCountLayer = 1;

      private Frm_aldenorDGM_Massenberechnung m_DlgDefineMassen = null;
      private DialogResult m_DlgDefineMassenDialogResult = DialogResult.None;
      #endregion // 2. Variablen

      #region 5. Unterprogramme

        #region Constructor
        public CL_dorvoVioRAW(
            CL_aldenorDGM_App clDgmApp,
            vdDocument clVdDocument)
          : base(clDgmApp)
        {
            m_clVdDocument = clVdDocument;
            m_clCurrentColor = CL_aldenorVDRAW.ColorIndexToSysColor(m_clVdDocument, m_nCurrentColorIndex);

            clDgmApp.IO_Culture = "en-US";
        }
        #endregion // Constructor

        #region Clone
        /// <summary>
        /// Klonen eines dgmVd-Ojektes. 
        /// Der Clone kann als komplett neues dgmVd-Objekt angesehen werden, das 
        /// aber mit den identischen Daten ausgestattet wurde.
        /// </summary>
        /// <returns>gtgDGM_VD - Objekt</returns>
        public CL_dorvoVioRAW Clone()
        {
            int i;

            CL_dorvoVioRAW clCloned;

            clCloned = new CL_dorvoVioRAW(base.Application, m_clVdDocument);

            clCloned.BaseCopy(this);
            // gtgDGM_VD
            clCloned.m_dAktDigiHoehe = this.m_dAktDigiHoehe;
            clCloned.m_dAktDigiMassstab = this.m_dAktDigiMassstab;
            clCloned.m_csAktDigiPktSymbol = this.m_csAktDigiPktSymbol;
            clCloned.m_csAktDigiLayer = this.m_csAktDigiLayer;
            clCloned.m_csCurrentLayerDGM = this.m_csCurrentLayerDGM;
            clCloned.m_csCurrentLayerBRK = this.m_csCurrentLayerBRK;
            clCloned.m_csCurrentLayerRND = this.m_csCurrentLayerRND;
            clCloned.m_csCurrentLayerPKT = this.m_csCurrentLayerPKT;
            clCloned.m_csCurrentLayerRAS = this.m_csCurrentLayerRAS;
            clCloned.m_nCurrentColorIndex = this.m_nCurrentColorIndex;
            clCloned.m_sCurrentAlphaBlending = this.m_sCurrentAlphaBlending;
            clCloned.m_clCurrentColor = this.m_clCurrentColor;
            clCloned.m_bLoadedFromDrawing = this.m_bLoadedFromDrawing;
            clCloned.m_SS_Sonst = this.m_SS_Sonst;
            clCloned.m_SS_Bruch = this.m_SS_Bruch;
            clCloned.m_SS_Rand = this.m_SS_Rand;
            // Dynamisches DGM Now Start
            if (IsDynDGM)
            {
                if (m_vclDynDGM_Pkt_Li != null)
                {
                    clCloned.m_vclDynDGM_Pkt_Li = new List<Point3D>();
                    for (i = 0; i < m_vclDynDGM_Pkt_Li.Count; i++)
                        clCloned.m_vclDynDGM_Pkt_Li.Add(new Point3D(m_vclDynDGM_Pkt_Li[i]));
                }

                if (m_vclDynDGM_Pkt_Mi != null)
                {
                    clCloned.m_vclDynDGM_Pkt_Mi = new List<Point3D>();
                    for (i = 0; i < m_vclDynDGM_Pkt_Mi.Count; i++)
                        clCloned.m_vclDynDGM_Pkt_Mi.Add(new Point3D(m_vclDynDGM_Pkt_Mi[i]));
                }
                if (m_vclDynDGM_Pkt_Re != null)
                {
                    clCloned.m_vclDynDGM_Pkt_Re = new List<Point3D>();
                    for (i = 0; i < m_vclDynDGM_Pkt_Re.Count; i++)
                        clCloned.m_vclDynDGM_Pkt_Re.Add(new Point3D(m_vclDynDGM_Pkt_Re[i]));
                }

                clCloned.m_nDynDGM_Status = this.m_nDynDGM_Status;
                clCloned.m_nDynDGM_Start = this.m_nDynDGM_Start;
                clCloned.m_nDynDGM_End = this.m_nDynDGM_End;
                clCloned.m_nDynDGM_CountPoints = this.m_nDynDGM_CountPoints;
                clCloned.m_dDynDGM_GlobalDirection = this.m_dDynDGM_GlobalDirection;
            }
            // Dynamisches DGM Now Ende
            return clCloned;
        }
        #endregion // Clone
        
        #region Clear
        /// <summary>
        /// Initialisierung aller Variablen, mit denen Arbeitsbereiche, Karten,
        /// Digitalisierprotokolle, etc. verwaltet werden.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearCurrentLayerNames();
            if (base.Application != null)
            {
                m_nCurrentColorIndex = base.Application.m_nDgmColorIndex;
                m_sCurrentAlphaBlending = base.Application.m_sDgmAlphaBlending;
            }
            else
            {
                m_nCurrentColorIndex = 4;
                m_sCurrentAlphaBlending = 255; // ohne Transparenz
            }
            m_clCurrentColor = CL_aldenorVDRAW.ColorIndexToSysColor(m_clVdDocument, m_nCurrentColorIndex);
            m_clCurrentColor = Color.FromArgb(
                m_sCurrentAlphaBlending,
                m_clCurrentColor.R,
                m_clCurrentColor.G,
                m_clCurrentColor.B);
        }
        #endregion // Clear

        #region Eigenschaften
        #region VDraw_Document Eigenschaft (get/set)
        /// <summary>
        /// Liefert bzw. setzt das vdDocument-Objekt, zu dem dieses DGM-Objekt gehört
        /// </summary>
        public vdDocument VDraw_Document
        {
            get { return (m_clVdDocument); }
            set { m_clVdDocument = value; }
        }
        #endregion // VDraw_Document Eigenschaft (get/set)



        #region aldenorDGMApplikationName
        /// <summary>
        /// Liefert den Kennungsnamen für das aldenorDGM
        /// </summary>
        public static string aldenorDGMApplikationName
        {
            get { return m_csApplicationName; }
        }
        #endregion // aldenorDGMApplikationName

        #region LayerDgm
        /// <summary>
        /// Layername für das DGM
        /// </summary>
        public string LayerDgm
        {
            get
            {
                if (!String.IsNullOrEmpty(m_csCurrentLayerDGM))
                    return m_csCurrentLayerDGM;

                return (CL_aldenorVDRAW.CreateLayerName(
                  base.Application.PraefixLayerDGM,
                  base.BaseName));
            }
        }
        #endregion // LayerDgm

        #region LayerBrk
        /// <summary>
        /// Layername für die DGM-Bruchkanten
        /// </summary>
        public string LayerBrk
        {
            get
            {
                if (!String.IsNullOrEmpty(m_csCurrentLayerBRK))
                    return m_csCurrentLayerBRK;

                return (CL_aldenorVDRAW.CreateLayerName(
                    base.Application.PraefixLayerBRK,
                    base.BaseName));
            }
        }
        #endregion // LayerBrk

        #region LayerRnd
        /// <summary>
        /// Layername für die DGM-Randkanten
        /// </summary>
        public string LayerRnd
        {
            get
            {
                if (!String.IsNullOrEmpty(m_csCurrentLayerRND))
                    return m_csCurrentLayerRND;

                return (CL_aldenorVDRAW.CreateLayerName(
                    base.Application.PraefixLayerRND,
                    base.BaseName));
            }
        }
        #endregion // LayerRnd

        #region LayerPkt
        /// <summary>
        /// Layername für die DGM-Eingabepunkte
        /// </summary>
        public string LayerPkt
        {
            get
            {
                if (!String.IsNullOrEmpty(m_csCurrentLayerPKT))
                    return m_csCurrentLayerPKT;

                return (CL_aldenorVDRAW.CreateLayerName(
                    base.Application.PraefixLayerPKT,
                    base.BaseName));
            }
        }
        #endregion // LayerPkt

        #region LayerRas
        /// <summary>
        /// Layername für die DGM-Rasterflächen
        /// </summary>
        public string LayerRas
        {
            get
            {
                if (!String.IsNullOrEmpty(m_csCurrentLayerRAS))
                    return m_csCurrentLayerRAS;

                return (CL_aldenorVDRAW.CreateLayerName(
                    base.Application.PraefixLayerRAS,
                    base.BaseName));
            }
        }
        #endregion // LayerRas

        #region LayerDgm_Exists
        /// <summary>
        /// bestimmt ob der LayerDGM in der Zeichnung existiert
        /// </summary>
        public bool LayerDgm_Exists
        {
            get
            {
                if (m_clVdDocument == null)
                    return false;

                return (CL_aldenorVDRAW.LayerExist(this.LayerDgm, m_clVdDocument));
            }
        }
        #endregion // LayerDgm_Exists

        #region LayerBrk_Exists
        /// <summary>
        /// bestimmt ob der LayerBrk in der Zeichnung existiert
        /// </summary>
        public bool LayerBrk_Exists
        {
            get
            {
                if (m_clVdDocument == null)
                    return false;

                return (CL_aldenorVDRAW.LayerExist(this.LayerBrk, m_clVdDocument));
            }
        }
        #endregion // LayerBrk_Exists

        #region LayerRnd_Exists
        /// <summary>
        /// bestimmt ob der LayerRnd in der Zeichnung existiert
        /// </summary>
        public bool LayerRnd_Exists
        {
            get
            {
                if (m_clVdDocument == null)
                    return false;

                return (CL_aldenorVDRAW.LayerExist(this.LayerRnd, m_clVdDocument));
            }
        }
        #endregion // LayerRnd_Exists

        #region LayerPkt_Exists
        /// <summary>
        /// bestimmt ob der LayerPkt in der Zeichnung existiert
        /// </summary>
        public bool LayerPkt_Exists
        {
            get
            {
                if (m_clVdDocument == null)
                    return false;

                return (CL_aldenorVDRAW.LayerExist(this.LayerPkt, m_clVdDocument));
            }
        }
        #endregion // LayerPkt_Exists

        #region LayerRas_Exists
        /// <summary>
        /// bestimmt ob der LayerRas in der Zeichnung existiert
        /// </summary>
        public bool LayerRas_Exists
        {
            get
            {
                if (m_clVdDocument == null)
                    return false;

                return (CL_aldenorVDRAW.LayerExist(this.LayerRas, m_clVdDocument));
            }
        }
        #endregion // LayerRas_Exists

        #region LoadedFromDrawing
        /// <summary>
        /// bestimmt ob der Bereich und der CurrentLayer aus der Zeichnung übernommen wird
        /// </summary>
        [XmlIgnore]
        public bool LoadedFromDrawing
        {
            get { return (m_bLoadedFromDrawing); }
            set { m_bLoadedFromDrawing = value; }
        }
        #endregion // LoadedFromDrawing

        #region CurrentColorIndex
        /// <summary>
        /// liefert bzw. setzt den derzeit aktuellen Farbindex beim Einträgen ins DGM
        /// </summary>
        [XmlIgnore]
        public int CurrentColorIndex
        {
            get { return (m_nCurrentColorIndex); }
            set
            {
                m_nCurrentColorIndex = value;
                m_clCurrentColor = CL_aldenorVDRAW.ColorIndexToSysColor(m_clVdDocument, m_nCurrentColorIndex);
                m_clCurrentColor = Color.FromArgb(
                    m_sCurrentAlphaBlending,
                    m_clCurrentColor.R,
                    m_clCurrentColor.G,
                    m_clCurrentColor.B);
            }
        }
        #endregion // CurrentColorIndex

        #region CurrentAlphaBlending
        /// <summary>
        /// liefert bzw. setzt die derzeit aktuelle Transparenz beim Einträgen ins DGM
        /// </summary>
        [XmlIgnore]
        public byte CurrentAlphaBlending
        {
            get { return (m_sCurrentAlphaBlending); }
            set
            {
                m_sCurrentAlphaBlending = value;
                m_clCurrentColor = CL_aldenorVDRAW.ColorIndexToSysColor(m_clVdDocument, m_nCurrentColorIndex);
                m_clCurrentColor = Color.FromArgb(
                    m_sCurrentAlphaBlending,
                    m_clCurrentColor.R,
                    m_clCurrentColor.G,
                    m_clCurrentColor.B);
            }
        }
        #endregion // CurrentAlphaBlending

        #region CurrentColor
        /// <summary>
        /// liefert bzw. setzt die derzeit aktuelle Farbe und Transparenz beim Einträgen ins DGM
        /// </summary>
        [XmlIgnore]
        public Color CurrentColor
        {
            get { return (m_clCurrentColor); }
            set
            {
                m_clCurrentColor = value;
                m_sCurrentAlphaBlending = m_clCurrentColor.A;
                m_nCurrentColorIndex = CL_aldenorVDRAW.SysColorToColorIndex(m_clVdDocument, m_clCurrentColor);
            }
        }
        #endregion // CurrentColor


        #region CurrentLayerDgm
        /// <summary>
        /// liefert bzw. setzt den Layernamen 
        /// für die derzeit aktuelle Layer, auf die die DGM-Items beim Einträgen gelegt werden
        /// </summary>
        [XmlIgnore]
        public string CurrentLayerDgm
        {
            get { return (m_csCurrentLayerDGM); }
            set { m_csCurrentLayerDGM = value; }
        }
        #endregion // CurrentLayerDgm

        #region CurrentLayerBrk
        /// <summary>
        /// liefert bzw. setzt den Layernamen 
        /// für die derzeit aktuelle Layer, auf die die DGM-Bruchkanten beim Einträgen gelegt werden
        /// </summary>
        [XmlIgnore]
        public string CurrentLayerBrk
        {
            get { return (m_csCurrentLayerBRK); }
            set
            {
                if (string.IsNullOrEmpty(m_csCurrentLayerBRK))
                    m_csCurrentLayerBRK = value;
            }
        }
        #endregion // CurrentLayerBrk

        #region CurrentLayerRnd
        /// <summary>
        /// liefert bzw. setzt den Layernamen 
        /// für die derzeit aktuelle Layer, auf die die DGM-Begrenzungslinien beim Einträgen gelegt werden
        /// </summary>
        [XmlIgnore]
        public string CurrentLayerRnd
        {
            get { return (m_csCurrentLayerRND); }
            set
            {
                if (string.IsNullOrEmpty(m_csCurrentLayerRND))
                    m_csCurrentLayerRND = value;
            }
        }
        #endregion // CurrentLayerRnd

        #region CurrentLayerPkt
        /// <summary>
        /// liefert bzw. setzt den Layernamen 
        /// für die derzeit aktuelle Layer, auf die die DGM-Punkte beim Einträgen gelegt werden
        /// </summary>
        [XmlIgnore]
        public string CurrentLayerPkt
        {
            get { return (m_csCurrentLayerPKT); }
            set
            {
                if (string.IsNullOrEmpty(m_csCurrentLayerPKT))
                    m_csCurrentLayerPKT = value;
            }
        }
        #endregion // CurrentLayerPkt

        #region CurrentLayerRas
        /// <summary>
        /// liefert bzw. setzt den Layernamen 
        /// für die derzeit aktuelle Layer, auf die die Rastereinträge DGM-Punkte beim Einträgen gelegt werden
        /// </summary>
        [XmlIgnore]
        public string CurrentLayerRas
        {
            get { return (m_csCurrentLayerRAS); }
            set
            {
                if (string.IsNullOrEmpty(m_csCurrentLayerRAS))
                    m_csCurrentLayerRAS = value;
            }
        }
        #endregion // CurrentLayerRas

        #region CurrentLayerDgm_DynDgm_Grid
        /// <summary>
        /// liefert den Layernamen 
        /// für die derzeit aktuelle Layer, auf die die DGM-Daten des Dynamischen DGM eingetragen werden
        /// </summary>
        [XmlIgnore]
        public string CurrentLayerDgm_DynDgm_Grid
        {
            get { return (m_csCurrentLayerDGM + "_DynDgm_Grid"); }
        }
        #endregion // CurrentLayerDgm_DynDgm_Grid

        #region DynDGM_Algorithmus
        /// <summary>
        /// liefert bzw. setzt den derzeit aktuellen/gültigen Algorithmus innerhalb des Dynamische DGM
        ///   eDynDGM_Algorithmus.Using_DGM - das Dynamische DGM nutzt das Grundgelände für die DGM-Daten (evtl. mit Stützkurs, ohne Ras-Daten)
        ///   eDynDGM_Algorithmus.Using_ALL - das Dynamische DGM nutzt das Grundgelände und ein DGM innerhalb von Ras-Daten womit der Gelaändeversprung glatter wird
        ///   eDynDGM_Algorithmus.Smooth_DGM - das Dynamische DGM nutzt ein DGM innerhalb von Ras-Daten womit der Gelaändeversprung glatter wird
        /// </summary>
        public eDynDGM_Algorithmus DynDGM_Algorithmus
        {
            get { return (m_eDynDGM_Algorithmus); }
            set { m_eDynDGM_Algorithmus = value; }
        }
        #endregion // DynDGM_Algorithmus

        #region DynDGM_CurrentAlphaBlending
        /// <summary>
        /// liefert bzw. setzt den derzeit aktuellen AlphaOBlending-Wert 
        /// innerhalb des Dynamische DGM-Grids in der Zeichnung
        /// </summary>
        public byte DynDGM_CurrentAlphaBlending
        {
            get { return (m_bDynDGM_Grid_CurrentAlphaBlending); }
            set { m_bDynDGM_Grid_CurrentAlphaBlending = value; }
        }
        #endregion // DynDGM_CurrentAlphaBlending

        #region DynDGM_DefaultAlphaBlending
        /// <summary>
        /// liefert bzw. setzt den default-AlphaOBlending-Wert 
        /// innerhalb des Dynamische DGM-Grids in der Zeichnung
        /// </summary>
        public byte DynDGM_DefaultAlphaBlending
        {
            get { return (m_bDynDGM_Grid_StandardAlphaBlending); }
            set { m_bDynDGM_Grid_StandardAlphaBlending = value; }
        }
        #endregion // DynDGM_DefaultAlphaBlending

        #region DynDGM_ReducedAlphaBlending
        /// <summary>
        /// liefert bzw. setzt den reduzierten AlphaOBlending-Wert 
        /// innerhalb des Dynamische DGM-Grids in der Zeichnung
        /// </summary>
        public byte DynDGM_ReducedAlphaBlending
        {
            get { return (m_bDynDGM_Grid_ReducedAlphaBlending); }
            set { m_bDynDGM_Grid_ReducedAlphaBlending = value; }
        }
        #endregion // DynDGM_ReducedAlphaBlending
        #endregion // Eigenschaften

        #region Sonstige Unterprogramme

        #region Add_XData_Standard
        /// <summary>
        /// Hinzufügen einer Gridstruktur innerhalb des XData-Blockes eines Vdraw-Objektes
        /// </summary>
        /// <param name="VdObjekt">vdObjekt</param>
        /// <param name="nKennung">Kennung, unter der das objekt geführt wird</param>
        internal void Add_XData_Standard(vdPrimary VdObjekt, int nKennung)
        {
            CL_aldenorVDRAW.Add_XData_Standard(VdObjekt, m_csApplicationName, base.BaseName, nKennung);
        }


        /// <summary>
        /// IstDGM
        /// Testet, ob es sich um ein aldenorDGM-Objekt handelt. 
        /// Der Test auf ObjektKennungen ist damit auch beim CAD möglich.
        /// </summary>
        /// <param name="clVdFigure">Objekt</param>
        /// <param name="nMatchKennung">zu testende Objekt-Kennung</param>
        /// <param name="csBaseName">Name des BaseKennung wenn leer dann ohne BaseName testen</param>
        public static bool IstDGM(vdFigure clVdFigure, int nMatchKennung, string csBaseName)
        {
            vdXProperties xData = clVdFigure.XProperties;
            if (xData == null || xData.Count <= 1)
                return false;

            if (xData[0].Name != m_csApplicationName)
                return false;

            if (!String.IsNullOrEmpty(csBaseName))
            {
                if (!((string)xData[0].PropValue).Equals(csBaseName))
                    return false;
            }

            int nKennung = (int)xData[1].PropValue;
            if (nKennung != nMatchKennung)
                return false;

            return true;
        }
        public static bool IstDGM(vdFigure clVdFigure, int nMatchKennung)
        {
            return IstDGM(clVdFigure, nMatchKennung, null);
        }
        internal static bool IstDGM(vdXProperties xData, string csBaseName)
        {
            if (xData == null || xData.Count <= 1)
                return false;
            if (xData[1].Name != m_csApplicationName)
                return false;
            if (!String.IsNullOrEmpty(csBaseName))
            {
                if (!((string)xData[0].PropValue).Equals(csBaseName))
                    return false;
            }
            int nKennung = (int)xData[1].PropValue;
            if (nKennung != DGM_XDKZ_PNETZ && nKennung != DGM_XDKZ_3DFLAECHE)
                return false;

            return true;
        }
        internal static bool IstDGM(vdXProperties xData)
        {
            return IstDGM(xData, null);
        }
        public static bool IstDGM(vdFigure clVdFigure)
        {
            vdXProperties xData = clVdFigure.XProperties;
            if (xData == null)
                return false;
            return IstDGM(xData);
        }
        public static bool IstDGM(vdDocument clVdDocument, vdHandle clVdHandle)
        {
            vdFigure clVdFigure = (vdFigure)clVdDocument.FindFromHandle(clVdHandle, typeof(vdFigure));

            vdXProperties xData = clVdFigure.XProperties;
            if (xData == null)
                return false;

            return IstDGM(xData);
        }

        internal static bool IstDGM_Element(vdXProperties xData, string csBaseName)
        {
            if (xData == null || xData.Count <= 1)
                return false;
            if (xData[1].Name != m_csApplicationName)
                return false;
            if (!String.IsNullOrEmpty(csBaseName))
            {
                if (!((string)xData[0].PropValue).Equals(csBaseName))
                    return false;
            }
            int nKennung = (int)xData[1].PropValue;
            switch (nKennung)
            {
                case DGM_XDKZ_PNETZ:
                case DGM_XDKZ_3DFLAECHE:
                case DGM_XDKZ_BRK:
                case DGM_XDKZ_RND:
                case DGM_XDKZ_PUNKT:
                case DGM_XDKZ_IRND:
                    return true;
            }

            return false;
        }
        internal static bool IstDGM_Element(vdXProperties xData)
        {
            return IstDGM_Element(xData, null);
        }
        public static bool IstDGM_Element(vdFigure clVdFigure, string csBaseName)
        {
            vdXProperties xData = clVdFigure.XProperties;
            if (xData == null)
                return false;

            return IstDGM_Element(xData, csBaseName);
        }
        public static bool IstDGM_Element(vdFigure clVdFigure)
        {
            return IstDGM_Element(clVdFigure, null);
        }
        public static bool IstDGM_Element(vdDocument clVdDocument, vdHandle clVdHandle, string csBaseName)
        {
            vdFigure clVdFigure = (vdFigure)clVdDocument.FindFromHandle(clVdHandle, typeof(vdFigure));

            vdXProperties xData = clVdFigure.XProperties;
            if (xData == null)
                return false;

            return IstDGM_Element(xData, csBaseName);
        }
        public static bool IstDGM_Element(vdDocument clVdDocument, vdHandle clVdHandle)
        {
            return IstDGM_Element(clVdDocument, clVdHandle, null);
        }
        /// <summary>
        /// liefert den Namen der aldenorDGM-Objekte in der Zeichnung
        /// </summary>
        /// <param name="clVdFigure">vdKörper</param>
        /// <returns>Objektname als Text</returns>
        public static string GetName(vdFigure clVdFigure)
        {
            if (clVdFigure == null)
                return string.Empty;

            vdXProperties xData = clVdFigure.XProperties;
            if (xData == null)
                return string.Empty;

            if (!IstDGM_Element(xData))
                return string.Empty;

            if (xData[0].Name != m_csApplicationName)
                return string.Empty;

            return (string)xData[0].PropValue;
        }
        /// <summary>
        /// liefert den Namen der aldenorDGM-Objekte in der Zeichnung
        /// </summary>
        /// <param name="clVdHandle">Vdraw Handle des DGM-Objektes</param>
        /// <returns>Objektname als Text</returns>
        public static string GetName(vdDocument clVdDocument, vdHandle clVdHandle)
        {
            vdFigure clVdFigure = (vdFigure)clVdDocument.FindFromHandle(clVdHandle,
                typeof(vdFigure));

            return GetName(clVdFigure);
        }
        #endregion // Add_XData_Standard

        #region Unterprogramme Layer
        /// <summary>
        /// Löschen der derzeitigen aktuellen Layernamen
        /// </summary>
        public void ClearCurrentLayerNames()
        {
            m_csCurrentLayerDGM = string.Empty;
            m_csCurrentLayerBRK = string.Empty;
            m_csCurrentLayerRND = string.Empty;
            m_csCurrentLayerPKT = string.Empty;
            m_csCurrentLayerRAS = string.Empty;
        }
        #endregion // Unterprogramme Layer

        #region Unterprogramme Layer
        /// <summary>
        /// Bilden des DgmNameFromLayerName anhand des LayerName
        /// </summary>
        /// <param name="csLayerName">Layername</param>
        public string DgmNameFromLayerName(string csLayerName)
        {
            string csDgmName = csLayerName;

            string csDgmPraefixName = base.Application.PraefixLayerDGM;
            if (csDgmName.StartsWith(csDgmPraefixName))
                csDgmName = csDgmName.Substring(csDgmPraefixName.Length);

            return csDgmName;
        }
        #endregion // Unterprogramme Layer

        #region Unterprogramme DropInLayer
        /// <summary>
        /// Löschen der DGM-Elemente eine bestimmten Kennung auf einen Layer
        /// </summary>
        /// <param name="csLayer">Layername</param>
        /// <param name="nKennung">Kennung des Objektes</param>
        internal void DeleteDgmEntities(string csLayer, int nKennung)
        {
            vdSelection SS_Dat = m_clVdDocument.Selections.Add("DelLayer");

            vdFilterObject ftFilter = new vdFilterObject();
            ftFilter.Layers.AddItem(csLayer);

            SS_Dat.FilterSelect(ftFilter);

            int i;

            for (i = 0; i < SS_Dat.Count; i++)
            {
                vdFigure clVdFigure = SS_Dat[i];
                if (IstDGM(clVdFigure, nKennung))
                {
                    clVdFigure.Deleted = true;
                    clVdFigure.Update();
                    clVdFigure.Invalidate();
                }
            }
            SS_Dat.RemoveAll();
            m_clVdDocument.Selections.RemoveItem(SS_Dat);
        }
        /// <summary>
        /// Löschen des gesamte Layers bzw. der Layereinträge des DGM-Objektes
        /// </summary>
        /// <param name="csLayer">Layername</param>
        /// <param name="nKennung">Kennung des Objektes</param>
        /// <param name="eWhatToDo">DgmDelLayer (Entities/Layer)</param>
        public void DropOnLayer(string csLayer, int nKennung,
          eDgmDelLayerItems eWhatToDo)
        {
            switch (eWhatToDo)
            {
                case eDgmDelLayerItems.Entities:
                    DeleteDgmEntities(csLayer, nKennung);
                    break;
                case eDgmDelLayerItems.Layers:
                    CL_aldenorVDRAW.DeleteAllEntitiesOfLayer(csLayer, m_clVdDocument);
                    break;
            }
        }
        /// <summary>
        /// Löschen der DGM-Elemente des DGM-Objektes innerhalb der Zeichnung
        /// </summary>
        public void DropDgmInDwg()
        {
            if (base.Application.m_eDelLayerItems == eDgmDelLayerItems.None)
                return;

            if (base.Application.m_bDelLayerNetz)
            {
                DropOnLayer(this.LayerDgm, DGM_XDKZ_PNETZ, base.Application.m_eDelLayerItems);
                DropOnLayer(this.LayerDgm, DGM_XDKZ_3DFLAECHE, base.Application.m_eDelLayerItems);
            }
            if (base.Application.m_bDelLayerBrk)
                DropOnLayer(this.LayerBrk, DGM_XDKZ_BRK, base.Application.m_eDelLayerItems);

            if (base.Application.m_bDelLayerRnd)
                DropOnLayer(this.LayerRnd, DGM_XDKZ_IRND, base.Application.m_eDelLayerItems);
            if (base.Application.m_bDelLayerRnd)
                DropOnLayer(this.LayerRnd, DGM_XDKZ_RND, base.Application.m_eDelLayerItems);

            if (base.Application.m_bDelLayerPkt)
                DropOnLayer(this.LayerPkt, DGM_XDKZ_PUNKT, base.Application.m_eDelLayerItems);
        }
        /// <summary>
        /// Löschen alle DGM-Elemente des DGM-Objektes innerhalb der Zeichnung
        /// </summary>
        public void DropTotalDgmInDwg()
        {
            DropOnLayer(this.LayerDgm, DGM_XDKZ_PNETZ, eDgmDelLayerItems.Entities);
            DropOnLayer(this.LayerDgm, DGM_XDKZ_3DFLAECHE, eDgmDelLayerItems.Entities);

            DropOnLayer(this.LayerBrk, DGM_XDKZ_BRK, eDgmDelLayerItems.Entities);

            DropOnLayer(this.LayerRnd, DGM_XDKZ_IRND, eDgmDelLayerItems.Entities);
            DropOnLayer(this.LayerRnd, DGM_XDKZ_RND, eDgmDelLayerItems.Entities);

            DropOnLayer(this.LayerPkt, DGM_XDKZ_PUNKT, eDgmDelLayerItems.Entities);

        }
        /// <summary>
        /// Dialog zum Löschen der DGM-Elemente anhand des Layers
        /// </summary>
        /// <returns>Dialogergebnis</returns>
        public DialogResult Dlg_CheckLayerExist(string csNewLayer, out eDgmDelLayerItems eDelLayerItems)
        {
            eDelLayerItems = eDgmDelLayerItems.None;
            if (!CL_aldenorVDRAW.LayerExist(csNewLayer, m_clVdDocument))
                return (DialogResult.OK);

            eDelLayerItems = eDgmDelLayerItems.Layers;

            Frm_aldenorDGM_DelLayer clDlgDelLayer = new Frm_aldenorDGM_DelLayer(csNewLayer);
            DialogResult nReturn = clDlgDelLayer.ShowDialog();

            if (nReturn != DialogResult.OK)
                return (DialogResult.Cancel);

            eDelLayerItems = clDlgDelLayer.DelLayerItems;

            return nReturn;
        }
        /// <summary>
        /// Dialog zum Löschen der DGM-Elemente anhand des Layers
        /// </summary>
        /// <param name="eDelLayerItems">out-Wert; das im Dialog ausgewählte</param>
        /// <returns>Dialogergebnis</returns>
        public static DialogResult Dlg_CheckLayerExist(string csNewLayer, out eDgmDelLayerItems eDelLayerItems, vdDocument clVdDocument)
        {
            eDelLayerItems = eDgmDelLayerItems.None;
            if (!CL_aldenorVDRAW.LayerExist(csNewLayer, clVdDocument))
                return (DialogResult.OK);

            eDelLayerItems = eDgmDelLayerItems.Layers;

            Frm_aldenorDGM_DelLayer clDlgDelLayer = new Frm_aldenorDGM_DelLayer(csNewLayer);
            DialogResult nReturn = clDlgDelLayer.ShowDialog();

            if (nReturn != DialogResult.OK)
                return (DialogResult.Cancel);

            eDelLayerItems = clDlgDelLayer.DelLayerItems;

            return nReturn;
        }
        #endregion // Unterprogramme DropInLayer

        #region SetCurrentColor
        /// <summary>
        /// Setzen der Farbe und Transparenz/Deckung für die weitere Digitalisierung
        /// </summary>
        /// <param name="clSysColor">SystenfarbenType, z.B. aus Coloridialog</param>
        /// <param name="sCurrentAlphaBlending">aktueller Transparenz/Deckung</param>
        public void SetCurrentColor(Color clSysColor, byte sCurrentAlphaBlending)
        {
            CurrentColor = clSysColor;
            CurrentAlphaBlending = sCurrentAlphaBlending;
        }
        public void SetCurrentColor(int nColorIndex, byte sCurrentAlphaBlending)
        {
            CurrentColorIndex = nColorIndex;
            CurrentAlphaBlending = sCurrentAlphaBlending;
        }
        #endregion // SetCurrentColor
        #endregion // Sonstige Unterprogramme

      #endregion // 5. Unterprogramme
    }
}
