/*
 * Maintains the raster m_clDynDGM_Grid and three index-parallel lists of cross-section points
 * (left, middle, right), and merges a run of sections into this triangulated model.
 * DynDGM_CheckRangeOfGrid grows the raster to cover a given area, taking heights for new nodes
 * from the model. DynDGM_FindStartOfSequence_UsingGrid sets m_nDynDGM_Start at the first section
 * that crosses the raster and resets m_nDynDGM_End, so the end must be set again before
 * DynDGM_InsertSequence_UsingDGM_V4 runs. That method meshes the sections from start to end into a
 * strip, adapts model heights under it, and inserts the strip's points and edges through
 * DynDGM_PunktEinfuegen and DynDGM_KanteEinfuegen.
 */
using System;
using aldenor.GEO;
using aldenor.DGM;


namespace aldenor.DGM_VD
  {
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
      #region Dynamisches DGM: Raster und Sequenzen
      /// <summary>
      /// Erweitert das Raster des dynamischen DGMs um ganze Schritte so, dass es den Bereich
      /// (plus nRand Schritte) überdeckt; neue Knoten erhalten die Höhe des Netzes (sonst undefiniert)
      /// </summary>
      private void DynDGM_CheckRangeOfGrid(double dX_min, double dX_max, double dY_min, double dY_max, int nRand)
      {
        aldenorGridNetExtended clAlt = m_clDynDGM_Grid;
        Point3D clUL = clAlt.Point_BottomLeft;
        double dStepRX = clAlt.Step_RX;
        double dStepHY = clAlt.Step_HY;
        // Whole steps to add on the left, rounded up, plus nRand: X = 100, step 10 and dX_min = 75
        // give 2.5, so 3 steps, or four with nRand = 1. The -1.0E-9 stops an exact multiple with
        // rounding noise from costing an extra step, and Math.Max keeps an already covered side
        // from shrinking.
        int nLinks = Math.Max(0, (int)Math.Ceiling((clUL.X - dX_min) / dStepRX - 1.0E-9) + nRand);
        int nUnten = Math.Max(0, (int)Math.Ceiling((clUL.Y - dY_min) / dStepHY - 1.0E-9) + nRand);
        // The last existing column index is Count_RX - 1: with X = 100, step 10, Count_RX = 5
        // (last node at 140) and dX_max = 155, the needed index 6 gives 2 new columns plus nRand.
        int nRechts = Math.Max(0, (int)Math.Ceiling((dX_max - clUL.X) / dStepRX - 1.0E-9) - (clAlt.Count_RX - 1) + nRand);
        int nOben = Math.Max(0, (int)Math.Ceiling((dY_max - clUL.Y) / dStepHY - 1.0E-9) - (clAlt.Count_HY - 1) + nRand);
        if(nLinks + nUnten + nRechts + nOben == 0) return;

        aldenorGridNetExtended clNeu = new aldenorGridNetExtended();
        clNeu.NullValue = clAlt.NullValue;
        clNeu.Step_RX = dStepRX;
        clNeu.Step_HY = dStepHY;
        clNeu.ScaleZ = clAlt.ScaleZ;
        clNeu.OffsetZ = clAlt.OffsetZ;
        // The new corners lie whole steps outside the old ones, so every old node lands exactly on
        // a new node and is copied without interpolation.
        clNeu.Set_PointUL(clUL.X - nLinks * dStepRX, clUL.Y - nUnten * dStepHY, clUL.Z);
        clNeu.Set_PointOR(clUL.X + (clAlt.Count_RX - 1 + nRechts) * dStepRX, clUL.Y + (clAlt.Count_HY - 1 + nOben) * dStepHY, clUL.Z);
        // Corners must come first, because the counts are derived from them here and the two init
        // calls that follow size the value and data arrays from those counts.
        clNeu.ElementeErmitteln();
        clNeu.Init_ValueZ();
        clNeu.InitData();

        int nIndex = -1;
        Point3D clPkt = new Point3D();
        for(int nInd = 0; nInd < clNeu.Count_RX; ++nInd)
          {
            for(int nInd2 = 0; nInd2 < clNeu.Count_HY; ++nInd2)
              {
                int nAltRX = nInd - nLinks, nAltHY = nInd2 - nUnten;
                if(nAltRX >= 0 && nAltRX < clAlt.Count_RX && nAltHY >= 0 && nAltHY < clAlt.Count_HY)
                  {
                    clNeu.ValueZ[nInd][nInd2] = clAlt.ValueZ[nAltRX][nAltHY];
                    clNeu.Data[nInd][nInd2] = clAlt.Data[nAltRX][nAltHY];
                    continue;
                  }
                // A node outside the old grid takes its height from this triangulated model; where
                // the model gives none, the node keeps the state the init calls gave it.
                clNeu.PunktKoordinaten(clPkt, nInd, nInd2);
                if(this.InterpolPktHoehe(clPkt, out nIndex))
                  {
                    clNeu.ValueZ[nInd][nInd2].Value = clPkt.Z;
                    clNeu.ValueZ[nInd][nInd2].Defined = true;
                    clNeu.Data[nInd][nInd2] = clNeu.ValueZ[nInd][nInd2];
                  }
              }
          }
        m_clDynDGM_Grid = clNeu;
      }

      /// <summary>
      /// Sucht den Anfang einer Sequenz unterhalb des Rasters (Gegenstück zu DynDGM_FindStartOfSequence_UsingDGM_V2):
      /// den ersten Querschnitt, der teils unter, teils über dem Raster liegt
      /// </summary>
      private bool DynDGM_FindStartOfSequence_UsingGrid()
      {
        bool bOk_Li, bOk_Mi, bOk_Re;
        double dZ_Li, dZ_Mi, dZ_Re;
        int nCount = m_vclDynDGM_Pkt_Li.Count;

        // Both bounds are reset, so a failed search leaves no start, and the end has to be set
        // anew after a successful one.
        m_nDynDGM_Start = -1;
        m_nDynDGM_End = -1;
        // The last section is never tested, so a start always has a section after it; with fewer
        // than two sections no start is found.
        for(int nInd = 0; nInd < nCount - 1; ++nInd)
          {
            bOk_Li = m_clDynDGM_Grid.PunktUnterhalbVomRaster_Data(m_vclDynDGM_Pkt_Li[nInd], out dZ_Li);
            bOk_Mi = m_clDynDGM_Grid.PunktUnterhalbVomRaster_Data(m_vclDynDGM_Pkt_Mi[nInd], out dZ_Mi);
            bOk_Re = m_clDynDGM_Grid.PunktUnterhalbVomRaster_Data(m_vclDynDGM_Pkt_Re[nInd], out dZ_Re);
            // A section whose three points all give the same raster result does not cross the
            // raster; only a mixed section marks the start.
            if(bOk_Li && bOk_Mi && bOk_Re) continue;
            if(!(bOk_Li || bOk_Mi || bOk_Re)) continue;

            // Crossing at the first section: no earlier section exists, so only its failing points
            // take the raster height returned with them.
            if(nInd == 0)
              {
                if(!bOk_Li) m_vclDynDGM_Pkt_Li[nInd].Z = dZ_Li;
                if(!bOk_Mi) m_vclDynDGM_Pkt_Mi[nInd].Z = dZ_Mi;
                if(!bOk_Re) m_vclDynDGM_Pkt_Re[nInd].Z = dZ_Re;
                m_nDynDGM_Start = nInd;
              }
            else
              {
                // Otherwise the start moves back one section, and all three points of that section
                // are set to the raster height, so the strip begins on the raster.
                m_vclDynDGM_Pkt_Li[nInd - 1].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Li[nInd - 1]);
                m_vclDynDGM_Pkt_Mi[nInd - 1].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Mi[nInd - 1]);
                m_vclDynDGM_Pkt_Re[nInd - 1].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Re[nInd - 1]);
                m_nDynDGM_Start = nInd - 1;
              }
            break;
          }

        // No crossing: the first section is dropped from all three lists while more than two
        // remain, so each failed call shortens them by one.
        if(m_nDynDGM_Start < 0)
          {
            if(m_vclDynDGM_Pkt_Li.Count > 2)
              {
                m_vclDynDGM_Pkt_Li.RemoveAt(0);
                m_vclDynDGM_Pkt_Mi.RemoveAt(0);
                m_vclDynDGM_Pkt_Re.RemoveAt(0);
              }
            return false;
          }

        m_nDynDGM_Status = 1; // start found
        return true;
      }

      /// <summary>
      /// Fügt die Sequenz in das DGM ein (Gegenstück zu DynDGM_InsertSequence_UsingGrid_V5): ein Streifen
      /// aus je 5 Punkten pro Querschnitt (Li auf dem Netz, 0.05 von Li zur Mitte, Mi, 0.05 von Re zur Mitte,
      /// Re auf dem Netz) wird vermascht; Netzpunkte im Streifen erhalten seine Höhe, seine Punkte und
      /// Kanten werden in das Netz eingefügt
      /// </summary>
      private bool DynDGM_InsertSequence_UsingDGM_V4(bool bDrawDGM)
      {
        // The strip is built as a separate model of this class, so its triangle search and
        // interpolation can work on it before anything reaches this model.
        CL_dorvoVioRAW clCreatedPNetz = new CL_dorvoVioRAW(Application, m_clVdDocument);
        double dDistMaxToSkip = 0.01;
        int nIndLastCreated = -1;
        int nPktLastCreated = -1;
        int nIndex = -1;
        double dZ;
        Point3D clDgmPkt = new Point3D();

        for(int nInd = m_nDynDGM_Start; nInd <= m_nDynDGM_End; ++nInd)
          {
            if(nIndLastCreated >= 0)
              {
                // zu nahe am letzten Querschnitt, schon im Streifen oder gegen die Richtung: auslassen; endet der Streifen
                // dann noch unter dem Netz, wird der letzte Querschnitt 0.05 weiter auf das Netz gelegt (wie Einhängeknicke im Raster)
                if((m_vclDynDGM_Pkt_Li[nIndLastCreated].Distance2D(m_vclDynDGM_Pkt_Li[nInd]) <= dDistMaxToSkip)
                  || (m_vclDynDGM_Pkt_Mi[nIndLastCreated].Distance2D(m_vclDynDGM_Pkt_Mi[nInd]) <= dDistMaxToSkip)
                  || (m_vclDynDGM_Pkt_Re[nIndLastCreated].Distance2D(m_vclDynDGM_Pkt_Re[nInd]) <= dDistMaxToSkip))
                  {
                    // Only the last section of the range can be rescued, and only while
                    // PunktUnterhalbVomDGM reports a point of the last created section; otherwise
                    // a section this close is skipped.
                    if(nInd < m_nDynDGM_End || !(PunktUnterhalbVomDGM(m_vclDynDGM_Pkt_Li[nIndLastCreated], out dZ, ref clDgmPkt)
                      || PunktUnterhalbVomDGM(m_vclDynDGM_Pkt_Mi[nIndLastCreated], out dZ, ref clDgmPkt)
                      || PunktUnterhalbVomDGM(m_vclDynDGM_Pkt_Re[nIndLastCreated], out dZ, ref clDgmPkt)))
                      continue;
                    // The list entries at nInd are overwritten in place: each becomes the last
                    // created point moved 0.05 along m_dDynDGM_GlobalDirection, with its height
                    // taken from this model.
                    foreach(System.Collections.Generic.List<Point3D> vclPkt in new[] { m_vclDynDGM_Pkt_Li, m_vclDynDGM_Pkt_Mi, m_vclDynDGM_Pkt_Re })
                      {
                        vclPkt[nInd].Set(vclPkt[nIndLastCreated]);
                        vclPkt[nInd].AddOffset2D_RiWklGon(m_dDynDGM_GlobalDirection, 0.05);
                        InterpolPktHoehe(vclPkt[nInd], out nIndex);
                      }
                  }
                // A section reaching into a triangle already in the strip would overlap the strip,
                // so it is left out.
                if(clCreatedPNetz.SucheDreieckFuerPkt(m_vclDynDGM_Pkt_Li[nInd], 0) >= 0
                  || clCreatedPNetz.SucheDreieckFuerPkt(m_vclDynDGM_Pkt_Mi[nInd], 0) >= 0
                  || clCreatedPNetz.SucheDreieckFuerPkt(m_vclDynDGM_Pkt_Re[nInd], 0) >= 0)
                  continue;
                double dRiWkl = m_vclDynDGM_Pkt_Mi[nIndLastCreated].Richtungswinkel(m_vclDynDGM_Pkt_Mi[nInd]);
                // Middle points that go back against the main direction are skipped; 100 is a
                // right angle when the directions are in gon, as the offset calls take them.
                if(aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl) > 100.0)
                  continue;
              }

            Point3D clLi = new Point3D(m_vclDynDGM_Pkt_Li[nInd]);
            Point3D clMi = new Point3D(m_vclDynDGM_Pkt_Mi[nInd]);
            Point3D clRe = new Point3D(m_vclDynDGM_Pkt_Re[nInd]);
            // The inner points sit 0.05 from the edge toward Mi, with Z between edge and Mi; they
            // use the section heights from before the edge points receive model heights.
            Point3D clLiInnen = new Point3D(clLi);
            clLiInnen.AddOffset2D_RiWklGon(clLi.Richtungswinkel(clMi), 0.05);
            clLiInnen.Interpoliere_Z(clLi, clMi);
            Point3D clReInnen = new Point3D(clRe);
            clReInnen.AddOffset2D_RiWklGon(clRe.Richtungswinkel(clMi), 0.05);
            clReInnen.Interpoliere_Z(clRe, clMi);
            // The edge points take the model height so the strip meets the existing surface; if
            // interpolation fails, they keep the section height.
            InterpolPktHoehe(clLi, out nIndex);
            InterpolPktHoehe(clRe, out nIndex);

            int nPktErster = clCreatedPNetz.Punkte.Count;
            foreach(Point3D clPkt in new Point3D[] { clLi, clLiInnen, clMi, clReInnen, clRe })
              clCreatedPNetz.Punkte.AddNewPunkt(clPkt, null, ref nIndex);
            if(nPktLastCreated >= 0)
              {
                // Two triangles are made for each of the four bands between the previous and the
                // current section, relying on the five points being appended in order at
                // nPktErster to nPktErster + 4. With previous points 0–4 and new points 5–9, k = 0
                // gives (0, 5, 6) and (0, 6, 1).
                for(int k = 0; k < 4; ++k)
                  {
                    clCreatedPNetz.AddDreieck(nPktLastCreated + k, nPktErster + k, nPktErster + k + 1);
                    clCreatedPNetz.AddDreieck(nPktLastCreated + k, nPktErster + k + 1, nPktLastCreated + k + 1);
                  }
              }
            nPktLastCreated = nPktErster;
            nIndLastCreated = nInd;
          }

        if(clCreatedPNetz.Dreiecke.Count == 0) return false;

        if(bDrawDGM)
          {
            clCreatedPNetz.DrawAsPNetz(0, string.Format("aldenorDGM_DynTest_DGM_{0}", nCountLayer++));
            m_clVdDocument.Redraw(true);
          }

        // Netzpunkte im Streifen auf die Höhe des Streifens
        Point3D clTmpPkt = new Point3D();
        // Model points inside the strip's bounding box take the strip height; the box test saves
        // triangle searches, and points in the box but off the strip keep their own height.
        for(int nInd = 0; nInd < Punkte.Count; ++nInd)
          {
            clTmpPkt.Set(Punkte[nInd].Koordinaten);
            if(clTmpPkt.X < clCreatedPNetz.Punkte.m_dR_min || clTmpPkt.X > clCreatedPNetz.Punkte.m_dR_max
              || clTmpPkt.Y < clCreatedPNetz.Punkte.m_dH_min || clTmpPkt.Y > clCreatedPNetz.Punkte.m_dH_max)
              continue;
            if(clCreatedPNetz.InterpolPktHoehe(clTmpPkt, out nIndex))
              Punkte[nInd].Koordinaten.Z = clTmpPkt.Z;
          }

        // Punkte, dann Kanten des Streifens in das Netz
        int[] vnNetz = new int[clCreatedPNetz.Punkte.Count];
        // vnNetz maps each strip point index to a model point index, with -1 where insertion
        // failed, so the edges are inserted using model indices.
        for(int nInd = 0; nInd < vnNetz.Length; ++nInd)
          vnNetz[nInd] = DynDGM_PunktEinfuegen(clCreatedPNetz.Punkte[nInd].Koordinaten);
        // An edge shared by two triangles is passed twice; edges with a -1 end are skipped by
        // DynDGM_KanteEinfuegen.
        foreach(CL_aldenorDGM_TRIANG clDr in clCreatedPNetz.Dreiecke)
          {
            DynDGM_KanteEinfuegen(vnNetz[clDr.m_lIndPkt1], vnNetz[clDr.m_lIndPkt2]);
            DynDGM_KanteEinfuegen(vnNetz[clDr.m_lIndPkt2], vnNetz[clDr.m_lIndPkt3]);
            DynDGM_KanteEinfuegen(vnNetz[clDr.m_lIndPkt3], vnNetz[clDr.m_lIndPkt1]);
          }
        return true;
      }

      /// <summary>
      /// Fügt den Punkt in das Netz ein (ein vorhandener Punkt an dieser Lage erhält nur seine Höhe);
      /// Attribut = Attribut des Netzes an dieser Lage. Liefert den Punktindex, -1 außerhalb des Netzes
      /// </summary>
      private int DynDGM_PunktEinfuegen(Point3D clPkt)
      {
        int nPkt = -1;
        // A point within 1.0E-6 of an existing one is not added again; only its height changes,
        // and its attribute stays.
        if(Punkte.PunktExistiert(clPkt, 1.0E-6, ref nPkt))
          {
            Punkte[nPkt].Koordinaten.Z = clPkt.Z;
            return nPkt;
          }
        int nTriang;
        double dAttribut = 0.0;
        // The attribute is read before insertion, from the surface the point falls into; without
        // attributes it stays 0.0.
        if(MitAttributen) InterpolPktAttribut(clPkt, out nTriang, out dAttribut);
        if(!PunktInclTriangHinzufuegen(clPkt, -1, out nPkt)) return -1;
        Punkte[nPkt].Attribut = dAttribut;
        return nPkt;
      }

      /// <summary>
      /// Passt die Kante nPkt1–nPkt2 in das Netz ein (KanteEinpassen, bis sie besteht); neue Punkte
      /// liegen auf der Kante, mit ihrer Höhe und dem Attribut des Netzes an dieser Lage
      /// </summary>
      private void DynDGM_KanteEinfuegen(int nPkt1, int nPkt2)
      {
        if(nPkt1 < 0 || nPkt2 < 0) return;
        CL_aldenorDGM_Punkt clNewPoint;
        // Each pass fits the edge once. When a new point splits it, that point is taken to be the
        // last in Punkte, and the next pass fits the rest of the edge from there to nPkt2. There
        // are at most 100 splits per edge.
        for(int nSchritt = 0; nSchritt < 100; ++nSchritt)
          {
            int nTriang;
            double dAttribut = 0.0;
            Point3D clSchnitt = new Point3D();
            // The attribute for a possible new point is read at the point KantenSchnitt returns,
            // before KanteEinpassen changes the triangles.
            if(MitAttributen && KantenSchnitt(Punkte[nPkt1].Koordinaten, Punkte[nPkt2].Koordinaten, ref clSchnitt, false))
              InterpolPktAttribut(clSchnitt, out nTriang, out dAttribut);
            if(!KanteEinpassen(nPkt1, nPkt2, out clNewPoint) || clNewPoint == null) return;
            clNewPoint.Attribut = dAttribut;
            nPkt1 = Punkte.Count - 1;
          }
      }
      #endregion
    }
  }
