// Stand-in for the VectorDraw CAD component, written from its callers only.
// Selections choose from the model entities of their document that are not Deleted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdCollections
{
    /// <summary>A set of entities.</summary>
    public partial class vdSelection : IEnumerable<vdFigure>
    {
        private readonly List<vdFigure> m_lItems = new List<vdFigure>();
        private vdDocument m_clDocument;

        internal vdSelection(vdDocument clDocument, string csName)
        {
            m_clDocument = clDocument;
            Name = csName;
        }

        public string Name { get; set; }

        public int Count
        {
            get { return m_lItems.Count; }
        }

        public vdFigure this[int nIndex]
        {
            get { return m_lItems[nIndex]; }
        }

        public void AddItem(vdFigure clFigure)
        {
            if (clFigure != null && !m_lItems.Contains(clFigure)) m_lItems.Add(clFigure);
        }

        public void RemoveAt(int nIndex)
        {
            m_lItems.RemoveAt(nIndex);
        }

        /// <summary>Empties the set (the entities stay in the drawing).</summary>
        public void RemoveAll()
        {
            m_lItems.Clear();
        }

        /// <summary>Adds the document's entities matching every non-empty list of the filter.</summary>
        public void FilterSelect(vdFilterObject clFilter)
        {
            if (m_clDocument == null || clFilter == null) return;
            foreach (vdFigure clFigure in m_clDocument.Zeichnungsobjekte())
            {
                if (clFilter.Layers.Count > 0
                    && (clFigure.Layer == null || !Enthaelt(clFilter.Layers, clFigure.Layer.Name))) continue;
                if (clFilter.Types.Count > 0 && !Enthaelt(clFilter.Types, clFigure.GetType().Name)) continue;
                if (clFilter.XProperties.Count > 0)
                {
                    bool bGefunden = false;
                    for (int i = 0; i < clFigure.XProperties.Count; i++)
                        if (Enthaelt(clFilter.XProperties, clFigure.XProperties[i].Name)) bGefunden = true;
                    if (!bGefunden) continue;
                }
                AddItem(clFigure);
            }
        }

        /// <summary>Adds the entities crossing the window given by two corners (one point: a
        /// window of the pick distance around it).</summary>
        public void Select(RenderSelect.SelectingMode eMode, gPoints clPoints)
        {
            if (m_clDocument == null || clPoints == null || clPoints.Count == 0) return;
            gPoint clP1 = clPoints[0];
            gPoint clP2 = clPoints[clPoints.Count - 1];
            double dRand = (clPoints.Count == 1) ? vdDocument.PickAbstand : 0.0;
            foreach (vdFigure clFigure in m_clDocument.Fenster(clP1, clP2, dRand, false))
                AddItem(clFigure);
        }

        private static bool Enthaelt(List<string> lcsNamen, string csName)
        {
            if (csName == null) return false;
            foreach (string cs in lcsNamen)
                if (string.Equals(cs, csName, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        public IEnumerator<vdFigure> GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }
    }

    /// <summary>The named selections of a document.</summary>
    public partial class vdSelections
    {
        private readonly List<vdSelection> m_lItems = new List<vdSelection>();
        private readonly vdDocument m_clDocument;

        internal vdSelections(vdDocument clDocument)
        {
            m_clDocument = clDocument;
        }

        /// <summary>A new, empty selection under the name (replaces one of the same name).</summary>
        public vdSelection Add(string csName)
        {
            vdSelection clAlt = FindName(csName);
            if (clAlt != null) m_lItems.Remove(clAlt);
            vdSelection clSel = new vdSelection(m_clDocument, csName);
            m_lItems.Add(clSel);
            return clSel;
        }

        /// <summary>The selection of that name, or null.</summary>
        public vdSelection FindName(string csName)
        {
            foreach (vdSelection clSel in m_lItems)
                if (string.Equals(clSel.Name, csName, StringComparison.OrdinalIgnoreCase)) return clSel;
            return null;
        }

        public void RemoveItem(vdSelection clSelection)
        {
            m_lItems.Remove(clSelection);
        }
    }

    /// <summary>The entities of a layout or block, in drawing order.</summary>
    public partial class vdEntities : IEnumerable<vdFigure>
    {
        private readonly List<vdFigure> m_lItems = new List<vdFigure>();
        private readonly vdDocument m_clDocument;

        internal vdEntities(vdDocument clDocument)
        {
            m_clDocument = clDocument;
        }

        /// <summary>Adds the entity; it gets the document and a new handle if it has none.</summary>
        public void AddItem(vdFigure clFigure)
        {
            if (clFigure == null || m_lItems.Contains(clFigure)) return;
            if (clFigure.Document == null) clFigure.Document = m_clDocument;
            if (clFigure.Handle == null && m_clDocument != null) clFigure.Handle = m_clDocument.NeuesHandle();
            m_lItems.Add(clFigure);
        }

        /// <summary>Moves the entity to the back (first drawn) or to the front.</summary>
        public void ChangeOrder(vdFigure clFigure, bool bToBack)
        {
            if (!m_lItems.Remove(clFigure)) return;
            if (bToBack) m_lItems.Insert(0, clFigure);
            else m_lItems.Add(clFigure);
        }

        internal void EntferneGeloeschte()
        {
            m_lItems.RemoveAll(f => f.Deleted);
        }

        public IEnumerator<vdFigure> GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }
    }

    /// <summary>Named items of a document (layers, blocks): found by name in any case, added once.</summary>
    public abstract partial class vdNamedItems<T> : IEnumerable<T> where T : vdPrimary
    {
        private readonly List<T> m_lItems = new List<T>();
        protected readonly vdDocument m_clDocument;

        internal vdNamedItems(vdDocument clDocument)
        {
            m_clDocument = clDocument;
        }

        protected abstract string NameVon(T clItem);

        protected abstract T Neu(string csName);

        /// <summary>The item of that name (any case), or null.</summary>
        public T FindName(string csName)
        {
            foreach (T clItem in m_lItems)
                if (string.Equals(NameVon(clItem), csName, StringComparison.OrdinalIgnoreCase)) return clItem;
            return null;
        }

        /// <summary>Adds an item (returns the existing one of that name).</summary>
        public T Add(string csName)
        {
            T clItem = FindName(csName);
            if (clItem != null) return clItem;
            clItem = Neu(csName);
            clItem.Handle = m_clDocument.NeuesHandle();
            m_lItems.Add(clItem);
            return clItem;
        }

        public int Count
        {
            get { return m_lItems.Count; }
        }

        public T this[int nIndex]
        {
            get { return m_lItems[nIndex]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }
    }

    /// <summary>The layers of a document.</summary>
    public partial class vdLayers : vdNamedItems<vdLayer>
    {
        internal vdLayers(vdDocument clDocument) : base(clDocument) { }

        protected override string NameVon(vdLayer clLayer) { return clLayer.Name; }

        protected override vdLayer Neu(string csName) { return new vdLayer { Name = csName, Document = m_clDocument }; }
    }

    /// <summary>The block definitions of a document.</summary>
    public partial class vdBlocks : vdNamedItems<vdBlock>
    {
        internal vdBlocks(vdDocument clDocument) : base(clDocument) { }

        protected override string NameVon(vdBlock clBlock) { return clBlock.Name; }

        protected override vdBlock Neu(string csName) { return new vdBlock(m_clDocument, csName); }

        /// <summary>A block from a drawing file: the stand-in reads no drawing files, so the
        /// block is defined empty under the file's name (without folder and extension).</summary>
        public vdBlock AddFromFile(string csFileName)
        {
            if (string.IsNullOrEmpty(csFileName)) return null;
            return Add(Path.GetFileNameWithoutExtension(csFileName));
        }
    }
}
