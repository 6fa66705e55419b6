/*
 * Builds terrain heights on a 2D grid from three parallel point lines (left, middle, right) held
 * in m_vclDynDGM_Pkt_Li, _Mi and _Re, where entries at one index form one cross section. The grid
 * path runs in a fixed order. A start search sets m_nDynDGM_Start.
 * DynDGM_FindEndOfSequence_UsingGrid then sets m_nDynDGM_End, m_dDynDGM_GlobalDirection and status
 * 2. DynDGM_InsertSequence_UsingGrid_V5 reads all of these, triangulates the run into a temporary
 * net and writes the net's heights into m_clDynDGM_Grid cells. Both steps insert and remove
 * entries in all three lists together, so the lists keep equal length; the other members wrap
 * interpolation, edge fitting and drawing.
 */
using System;
using aldenor.GEO;
using aldenor.TG;
// Using für aldenor.DGM
using aldenor.DGM;


namespace aldenor.DGM_VD
  {
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
      /// <summary>
      /// Walks forward from m_nDynDGM_Start to the first cross section where none of the three
      /// points passes the grid's PunktUnterhalbVomOderAufRaster_Data test; in sections where only
      /// some fail, the failing points take their Z from the grid. The end section is split so that
      /// a copy sits on the grid intersection, then both ends are trimmed of segments that run
      /// against the overall direction. Returns true with status 2, or false if no such section
      /// follows the start.
      /// </summary>
      private bool DynDGM_FindEndOfSequence_UsingGrid(bool bDrawPoints)
      {
        bool bOk_Li, bOk_Mi, bOk_Re;
        double dZ_Li, dZ_Mi, dZ_Re;
        // Taken once: the lists only grow just before the loop breaks, so this bound stays valid
        // for every pass.
        int nCount = m_vclDynDGM_Pkt_Li.Count;

        m_nDynDGM_End = -1;
        m_dDynDGM_GlobalDirection = 0.0;
        for(int nInd = m_nDynDGM_Start + 1; nInd < nCount; ++nInd)
          {
            bOk_Li = m_clDynDGM_Grid.PunktUnterhalbVomOderAufRaster_Data(m_vclDynDGM_Pkt_Li[nInd], out dZ_Li);
            bOk_Mi = m_clDynDGM_Grid.PunktUnterhalbVomOderAufRaster_Data(m_vclDynDGM_Pkt_Mi[nInd], out dZ_Mi);
            bOk_Re = m_clDynDGM_Grid.PunktUnterhalbVomOderAufRaster_Data(m_vclDynDGM_Pkt_Re[nInd], out dZ_Re);
            // All three points pass, so this section needs no change and the walk goes on.
            if ((bOk_Li && bOk_Mi && bOk_Re)) continue;
            // All three fail: this section ends the sequence.
            if(!(bOk_Li || bOk_Mi || bOk_Re))
              {
                // Re-test the previous section; these results decide which sides get an
                // intersection point below.
                bOk_Li = m_clDynDGM_Grid.PunktUnterhalbVomOderAufRaster_Data(m_vclDynDGM_Pkt_Li[nInd - 1], out dZ_Li);
                bOk_Mi = m_clDynDGM_Grid.PunktUnterhalbVomOderAufRaster_Data(m_vclDynDGM_Pkt_Mi[nInd - 1], out dZ_Mi);
                bOk_Re = m_clDynDGM_Grid.PunktUnterhalbVomOderAufRaster_Data(m_vclDynDGM_Pkt_Re[nInd - 1], out dZ_Re);
                // Duplicate the failing section at nInd, so the original moves to nInd + 1 and
                // only the copy at nInd is moved. Example: with 10 sections and nInd 6, the lists
                // hold 11 afterwards and index 7 keeps the original.
                m_vclDynDGM_Pkt_Li.Insert(nInd, new Point3D(m_vclDynDGM_Pkt_Li[nInd]));
                m_vclDynDGM_Pkt_Mi.Insert(nInd, new Point3D(m_vclDynDGM_Pkt_Mi[nInd]));
                m_vclDynDGM_Pkt_Re.Insert(nInd, new Point3D(m_vclDynDGM_Pkt_Re[nInd]));

                // For each side whose previous point passed, the copy moves to where the segment
                // from nInd - 1 to nInd crosses the grid, if the grid finds such a point; the
                // other sides keep the unchanged copy.
                Point3D clPktSchnitt = new Point3D();
                if(bOk_Li)
                  { if(m_clDynDGM_Grid.Get_IntersectionPoint_Data(m_vclDynDGM_Pkt_Li[nInd - 1], m_vclDynDGM_Pkt_Li[nInd], out clPktSchnitt)) m_vclDynDGM_Pkt_Li[nInd].Set(clPktSchnitt); }
                if(bOk_Mi)
                  { if(m_clDynDGM_Grid.Get_IntersectionPoint_Data(m_vclDynDGM_Pkt_Mi[nInd - 1], m_vclDynDGM_Pkt_Mi[nInd], out clPktSchnitt)) m_vclDynDGM_Pkt_Mi[nInd].Set(clPktSchnitt); }
                if(bOk_Re)
                  { if(m_clDynDGM_Grid.Get_IntersectionPoint_Data(m_vclDynDGM_Pkt_Re[nInd - 1], m_vclDynDGM_Pkt_Re[nInd], out clPktSchnitt)) m_vclDynDGM_Pkt_Re[nInd].Set(clPktSchnitt); }

                // The end is the possibly moved copy, not the original that now sits after it.
                m_nDynDGM_End = nInd;
                break;
              }
            // Mixed section: only the failing points get their Z from the grid, and passing points
            // keep theirs.
            if(!bOk_Li)
              { m_vclDynDGM_Pkt_Li[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Li[nInd]); }
            if(!bOk_Mi)
              { m_vclDynDGM_Pkt_Mi[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Mi[nInd]); }
            if(!bOk_Re)
              { m_vclDynDGM_Pkt_Re[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Re[nInd]); }
          }

        // No section failed all three tests, or the loop had no index to visit: there is no end,
        // and End stays -1 with direction 0.
        if(m_nDynDGM_End < 0)
          {
            return false;
          }
        if(m_nDynDGM_End == m_nDynDGM_Start)
          {
            m_vclDynDGM_Pkt_Li.RemoveRange(0, m_nDynDGM_Start + 1); // + 1, da m_nDynDGM_End selbst nicht betroffen
            m_vclDynDGM_Pkt_Mi.RemoveRange(0, m_nDynDGM_Start + 1); // + 1, da m_nDynDGM_End selbst nicht betroffen
            m_vclDynDGM_Pkt_Re.RemoveRange(0, m_nDynDGM_Start + 1); // + 1, da m_nDynDGM_End selbst nicht betroffen
            m_nDynDGM_Start = -1;
            m_nDynDGM_End = -1;
            m_nDynDGM_Status = -1;
            return false;
          }

        if(bDrawPoints) DynDGM_DrawPointsOfActSequence(m_nDynDGM_Start, m_nDynDGM_End);

        // Direction angle along the middle line from the start section to the end section. Both
        // trimming loops and the later insertion compare against it, and it is not recomputed
        // after trimming.
        m_dDynDGM_GlobalDirection = m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]);
        if((m_nDynDGM_End - m_nDynDGM_Start + 1) > 2)  // man kann einen ersten Winkel berechnen. Evtl. ist am Anfang ein Rechtsknick etc., der zu berücksichtigen ist
          {
            // Measure each line's first segment against the global direction as the smallest
            // absolute angle difference.
            double dRiWkl_Li = m_vclDynDGM_Pkt_Li[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_Start + 1]);
            double dDiffWl_Li = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Li);
            double dRiWkl_Mi = m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start + 1]);
            double dDiffWl_Mi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Mi);
            double dRiWkl_Re = m_vclDynDGM_Pkt_Re[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_Start + 1]);
            double dDiffWl_Re = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Re);
            // Advance the start while any line's first segment deviates by more than 100.0; that
            // is a right angle if the angles are in gon, as the offset helpers' names say. The
            // second condition keeps at least two sections. Example: with Start 0 and End 5, if
            // segment 0-1 of the right line runs backwards, Start becomes 1, and it stops at 4 at
            // the latest.
            while(((dDiffWl_Li > 100.0 || dDiffWl_Mi > 100.0 || dDiffWl_Re > 100.0))
              && m_nDynDGM_Start < m_nDynDGM_End - 1)
              {
                ++m_nDynDGM_Start;
                dRiWkl_Li = m_vclDynDGM_Pkt_Li[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_Start + 1]);
                dDiffWl_Li = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Li);
                dRiWkl_Mi = m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start + 1]);
                dDiffWl_Mi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Mi);
                dRiWkl_Re = m_vclDynDGM_Pkt_Re[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_Start + 1]);
                dDiffWl_Re = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Re);
              }
          }
        if((m_nDynDGM_End - m_nDynDGM_Start + 1) > 2)  // man kann einen letzten Winkel berechnen. Evtl. ist am Ende ein Rechtsknick etc., der zu berücksichtigen ist
          {
            double dRiWkl_Li = m_vclDynDGM_Pkt_Li[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_End]);
            double dDiffWl_Li = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Li);
            double dRiWkl_Mi = m_vclDynDGM_Pkt_Mi[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]);
            double dDiffWl_Mi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Mi);
            double dRiWkl_Re = m_vclDynDGM_Pkt_Re[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_End]);
            double dDiffWl_Re = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Re);
            // Same rule from the other end: pull End back while any line's last segment deviates
            // by more than 100.0, always keeping at least two sections.
            while(((dDiffWl_Li > 100.0 || dDiffWl_Mi > 100.0 || dDiffWl_Re > 100.0))
              && m_nDynDGM_Start < m_nDynDGM_End - 1)
              {
                --m_nDynDGM_End;
                dRiWkl_Li = m_vclDynDGM_Pkt_Li[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_End]);
                dDiffWl_Li = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Li);
                dRiWkl_Mi = m_vclDynDGM_Pkt_Mi[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]);
                dDiffWl_Mi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Mi);
                dRiWkl_Re = m_vclDynDGM_Pkt_Re[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_End]);
                dDiffWl_Re = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl_Re);
              }
          }

        m_nDynDGM_Status = 2; // sequence found
        return true;
      }


      /// <summary>
      /// Triangulates sections m_nDynDGM_Start to m_nDynDGM_End into a fresh net with five points
      /// per section: left, a point 0.05 from left toward middle, middle, a point 0.05 from right
      /// toward middle, and right. Sections too close to the last used one, or that overlap the
      /// built strip or turn against the global direction, are dropped or replaced, editing the
      /// lists and m_nDynDGM_End in place. Grid cells inside the net's extent then take heights
      /// from the net. Returns false, before any cell is written, if a point cannot be added or a
      /// step throws.
      /// </summary>
      private bool DynDGM_InsertSequence_UsingGrid_V5(bool bDrawDGM)
      {
        // Temporary net owned by this call; only its interpolated heights leave it, through the
        // grid cells.
        CL_dorvoVioRAW clCreatedPNetz = new CL_dorvoVioRAW(Application, m_clVdDocument);
        // Previous row: the _1 variables hold the left, middle and right point indices, and _2
        // hold the two inner points (-1 until a row with inner points exists). The _3 and _4
        // variables receive the new row.
        int nPnt_Li_1 = 0, nPnt_Li_2 = -1;
        int nPnt_Mi_1 = 0, nPnt_Mi_2 = -1;
        int nPnt_Re_1 = 0;
        int nPnt_Li_3 = 0; int nPnt_Mi_3 = 0; int nPnt_Re_3 = 0;
        int nPnt_Li_4 = 0; int nPnt_Mi_4 = 0;

        // add first point to created PNetz
        double dDistMaxToSkip = 0.01;
        double dRiWkl;
        Point3D clPktInnen = new Point3D();
        int nLastTriangIndex = -1;
        bool bEinhaengen_Schnitt = false;
        bool bSkipSameCoordPkt = false;

        // Tighten the shared CLgtcTG.georoundoff for this build; the finally block restores it on
        // every exit, including the early false returns.
        double dSaveRoundOff = CLgtcTG.georoundoff;
        CLgtcTG.georoundoff = 1.0E-13;

        try
          {
            // The start section becomes a first row of three points with no inner points, so
            // nPnt_Li_2 stays -1.
            if(!clCreatedPNetz.Punkte.AddNewPunkt(new Point3D(m_vclDynDGM_Pkt_Li[m_nDynDGM_Start]), null, ref nPnt_Li_1)) return false;
            if(!clCreatedPNetz.Punkte.AddNewPunkt(new Point3D(m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start]), null, ref nPnt_Mi_1)) return false;
            if(!clCreatedPNetz.Punkte.AddNewPunkt(new Point3D(m_vclDynDGM_Pkt_Re[m_nDynDGM_Start]), null, ref nPnt_Re_1)) return false;

            // Last section that produced a row; distances and directions are measured from it, not
            // from nInd - 1.
            int nIndLastCreated = m_nDynDGM_Start;

            // End is re-read on each pass because the body removes sections, which shrinks End, or
            // appends one past it, which grows End.
            for(int nInd = m_nDynDGM_Start + 1; nInd <= m_nDynDGM_End; ++nInd)
              {
                bSkipSameCoordPkt = false;
                try
                  {
                    // If any of the three points lies within 0.01 (2D) of its partner in the last
                    // used section, the whole section is dropped. Decrementing nInd makes the
                    // loop's ++nInd revisit the same index, which now holds the next section.
                    if((m_vclDynDGM_Pkt_Li[nIndLastCreated].Distance2D(m_vclDynDGM_Pkt_Li[nInd]) <= dDistMaxToSkip)
                      || (m_vclDynDGM_Pkt_Mi[nIndLastCreated].Distance2D(m_vclDynDGM_Pkt_Mi[nInd]) <= dDistMaxToSkip)
                      || (m_vclDynDGM_Pkt_Re[nIndLastCreated].Distance2D(m_vclDynDGM_Pkt_Re[nInd]) <= dDistMaxToSkip))
                      {
                        m_vclDynDGM_Pkt_Li.RemoveAt(nInd);
                        m_vclDynDGM_Pkt_Mi.RemoveAt(nInd);
                        m_vclDynDGM_Pkt_Re.RemoveAt(nInd);
                        --m_nDynDGM_End;
                        --nInd;
                        if(nInd < m_nDynDGM_End) // else für if(m_nDynDGM_End == 0) Abfrage, ob letzte Pkte. aufgrund Einhaengeung gelöscht
                          continue;
                        else
                          {
                            if(m_nDynDGM_End == 0)
                              {
                                // if m_nDynDGM_End == 0 all Points would be removed, and insert back is not possible -> so do not remove
                                //  she problem ist, if erreich the end, and the distance is to small, and remove the last points the insert back a point with the same coordinate will happened
                                break;
                              }
                            // The dropped section was the last one: no row is built here, but
                            // control still reaches the end check below, which may append an
                            // extension section.
                            bEinhaengen_Schnitt = false;
                            bSkipSameCoordPkt = true;
                          }
                      }

                    if(!bSkipSameCoordPkt) //  this case happens, if last-2 Point is near to last Point, the last point will be removed and new inserted. In this case the previouis if-case will set bSkipSameCoordPkt = true, and the foolowing if will be true, because the point was removed and strting here the remove case should be skipped
                      {
                        // Once the net has triangles, a new point that SucheDreieckFuerPkt places
                        // in one (an index of 0 or more) means the section would overlap the strip
                        // already built.
                        if(clCreatedPNetz.Dreiecke.Count > 0)
                          {
                            nPnt_Li_3 = clCreatedPNetz.SucheDreieckFuerPkt(m_vclDynDGM_Pkt_Li[nInd], 0);
                            nPnt_Mi_3 = clCreatedPNetz.SucheDreieckFuerPkt(m_vclDynDGM_Pkt_Mi[nInd], 0);
                            nPnt_Re_3 = clCreatedPNetz.SucheDreieckFuerPkt(m_vclDynDGM_Pkt_Re[nInd], 0);
                            bEinhaengen_Schnitt = (nPnt_Li_3 >= 0 || nPnt_Mi_3 >= 0 || nPnt_Re_3 >= 0);
                          }
                        // Otherwise the middle line's step from the last used section also counts,
                        // when it deviates from the global direction by more than 100.0 and Start
                        // and End are more than one apart.
                        if(!bEinhaengen_Schnitt)
                          {
                            dRiWkl = m_vclDynDGM_Pkt_Mi[nIndLastCreated].Richtungswinkel(m_vclDynDGM_Pkt_Mi[nInd]);
                            bEinhaengen_Schnitt = ((aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dRiWkl) > 100.0) && m_nDynDGM_Start < m_nDynDGM_End - 1);
                          }
                        if(bEinhaengen_Schnitt)
                          {
                            // do not move last point, but remove last point and create a new point on next point with distance 0.05 in the direction of the line to last point
                            if(nInd < m_nDynDGM_End)
                              {
                                // Before the end, an overlapping or kinked section is simply
                                // dropped and the next one is tried at the same index.
                                m_vclDynDGM_Pkt_Li.RemoveAt(nInd);
                                m_vclDynDGM_Pkt_Mi.RemoveAt(nInd);
                                m_vclDynDGM_Pkt_Re.RemoveAt(nInd);
                                --m_nDynDGM_End;
                                --nInd;
                                continue;
                              }

                            // At the end section there is no later one, so it is replaced by the
                            // last used section moved 0.05 along dRiWkl. dRiWkl is the left line's
                            // last used step or, at the start, the left-to-right direction plus
                            // 100.0.
                            nLastTriangIndex = -1;
                            if(nIndLastCreated > m_nDynDGM_Start)
                              dRiWkl = m_vclDynDGM_Pkt_Li[nIndLastCreated - 1].Richtungswinkel(m_vclDynDGM_Pkt_Li[nIndLastCreated]);
                            else
                              {
                                dRiWkl = m_vclDynDGM_Pkt_Li[nIndLastCreated].Richtungswinkel(m_vclDynDGM_Pkt_Re[nIndLastCreated]);
                                dRiWkl += 100.0; // to left side
                              }

                            // Copy the last used section first so that all three points move by
                            // the same vector; Z is then read from the grid, with the grid's
                            // NullValue passed as the second argument.
                            m_vclDynDGM_Pkt_Li[nInd].Set(m_vclDynDGM_Pkt_Li[nIndLastCreated]);
                            m_vclDynDGM_Pkt_Mi[nInd].Set(m_vclDynDGM_Pkt_Mi[nIndLastCreated]);
                            m_vclDynDGM_Pkt_Re[nInd].Set(m_vclDynDGM_Pkt_Re[nIndLastCreated]);
                            m_vclDynDGM_Pkt_Li[nInd].AddOffset2D_RiWklGon(dRiWkl, 0.05);
                            m_vclDynDGM_Pkt_Mi[nInd].AddOffset2D_RiWklGon(dRiWkl, 0.05);
                            m_vclDynDGM_Pkt_Re[nInd].AddOffset2D_RiWklGon(dRiWkl, 0.05);
                            m_vclDynDGM_Pkt_Li[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Li[nInd], m_clDynDGM_Grid.NullValue);
                            m_vclDynDGM_Pkt_Mi[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Mi[nInd], m_clDynDGM_Grid.NullValue);
                            m_vclDynDGM_Pkt_Re[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Re[nInd], m_clDynDGM_Grid.NullValue);
                          }

                        // Left inner point: 0.05 from the left point toward the middle one. Its Z
                        // is interpolated between the two while the left point still has its
                        // earlier Z, and only afterwards is the left Z replaced by the grid value.
                        dRiWkl = m_vclDynDGM_Pkt_Li[nInd].Richtungswinkel(m_vclDynDGM_Pkt_Mi[nInd]);
                        clPktInnen = new Point3D(m_vclDynDGM_Pkt_Li[nInd]);
                        clPktInnen.AddOffset2D_RiWklGon(dRiWkl, 0.05);
                        clPktInnen.Interpoliere_Z(m_vclDynDGM_Pkt_Li[nInd], m_vclDynDGM_Pkt_Mi[nInd]);
                        m_vclDynDGM_Pkt_Li[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Li[nInd], m_clDynDGM_Grid.NullValue);

                        // Points are added in row order: left, left inner, middle, right inner,
                        // right. Any false return aborts the whole build, and from here the _3 and
                        // _4 variables hold point indices instead of triangle lookups.
                        if(!clCreatedPNetz.Punkte.AddNewPunkt(m_vclDynDGM_Pkt_Li[nInd], null, ref nPnt_Li_3)) return false;
                        if(!clCreatedPNetz.Punkte.AddNewPunkt(clPktInnen, null, ref nPnt_Li_4)) return false;
                        if(!clCreatedPNetz.Punkte.AddNewPunkt(m_vclDynDGM_Pkt_Mi[nInd], null, ref nPnt_Mi_3)) return false;

                        dRiWkl = m_vclDynDGM_Pkt_Re[nInd].Richtungswinkel(m_vclDynDGM_Pkt_Mi[nInd]);
                        clPktInnen = new Point3D(m_vclDynDGM_Pkt_Re[nInd]);
                        clPktInnen.AddOffset2D_RiWklGon(dRiWkl, 0.05);
                        clPktInnen.Interpoliere_Z(m_vclDynDGM_Pkt_Re[nInd], m_vclDynDGM_Pkt_Mi[nInd]);
                        m_vclDynDGM_Pkt_Re[nInd].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Re[nInd], m_clDynDGM_Grid.NullValue);

                        if(!clCreatedPNetz.Punkte.AddNewPunkt(clPktInnen, null, ref nPnt_Mi_4)) return false;
                        if(!clCreatedPNetz.Punkte.AddNewPunkt(m_vclDynDGM_Pkt_Re[nInd], null, ref nPnt_Re_3)) return false;

                        // First row after the three-point start row: six triangles fan between
                        // Li_1, Mi_1, Re_1 and the five new points.
                        if(nPnt_Li_2 < 0)
                          {
                            clCreatedPNetz.AddDreieck(nPnt_Li_1, nPnt_Li_3, nPnt_Li_4);
                            clCreatedPNetz.AddDreieck(nPnt_Li_1, nPnt_Li_4, nPnt_Mi_3);
                            clCreatedPNetz.AddDreieck(nPnt_Li_1, nPnt_Mi_1, nPnt_Mi_3);
                            clCreatedPNetz.AddDreieck(nPnt_Mi_1, nPnt_Mi_3, nPnt_Mi_4);
                            clCreatedPNetz.AddDreieck(nPnt_Mi_1, nPnt_Re_1, nPnt_Mi_4);
                            clCreatedPNetz.AddDreieck(nPnt_Re_1, nPnt_Mi_4, nPnt_Re_3);
                          }
                        else
                          {
                            // Later rows: eight triangles, two for each gap between neighbouring
                            // points of the previous five-point row and the new one.
                            clCreatedPNetz.AddDreieck(nPnt_Li_1, nPnt_Li_3, nPnt_Li_4);
                            clCreatedPNetz.AddDreieck(nPnt_Li_1, nPnt_Li_2, nPnt_Li_4);
                            clCreatedPNetz.AddDreieck(nPnt_Li_2, nPnt_Li_4, nPnt_Mi_3);
                            clCreatedPNetz.AddDreieck(nPnt_Li_2, nPnt_Mi_1, nPnt_Mi_3);
                            clCreatedPNetz.AddDreieck(nPnt_Mi_1, nPnt_Mi_3, nPnt_Mi_4);
                            clCreatedPNetz.AddDreieck(nPnt_Mi_1, nPnt_Mi_2, nPnt_Mi_4);
                            clCreatedPNetz.AddDreieck(nPnt_Mi_2, nPnt_Mi_4, nPnt_Re_3);
                            clCreatedPNetz.AddDreieck(nPnt_Mi_2, nPnt_Re_1, nPnt_Re_3);
                          }

                        // The new row becomes the previous row for the next section.
                        nPnt_Li_1 = nPnt_Li_3;
                        nPnt_Li_2 = nPnt_Li_4;
                        nPnt_Mi_1 = nPnt_Mi_3;
                        nPnt_Mi_2 = nPnt_Mi_4;
                        nPnt_Re_1 = nPnt_Re_3;

                        nIndLastCreated = nInd;
                      }

                    // At the last section, if the grid's PunktUnterhalbVomRaster_Data test is true
                    // for any of its points, one more section is appended 0.05 further along each
                    // line's last step, with Z from the grid. Incrementing End lets the loop
                    // process that section next.
                    if(nInd == m_nDynDGM_End && !bEinhaengen_Schnitt)
                      {
                        // Check Einhängeknicke
                        if((m_clDynDGM_Grid.PunktUnterhalbVomRaster_Data(m_vclDynDGM_Pkt_Li[m_nDynDGM_End], out dRiWkl))
                          || (m_clDynDGM_Grid.PunktUnterhalbVomRaster_Data(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End], out dRiWkl))
                          || (m_clDynDGM_Grid.PunktUnterhalbVomRaster_Data(m_vclDynDGM_Pkt_Re[m_nDynDGM_End], out dRiWkl)))
                          {
                            m_vclDynDGM_Pkt_Li.Insert(m_nDynDGM_End + 1, new Point3D(m_vclDynDGM_Pkt_Li[m_nDynDGM_End]));
                            m_vclDynDGM_Pkt_Mi.Insert(m_nDynDGM_End + 1, new Point3D(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]));
                            m_vclDynDGM_Pkt_Re.Insert(m_nDynDGM_End + 1, new Point3D(m_vclDynDGM_Pkt_Re[m_nDynDGM_End]));
                            dRiWkl = m_vclDynDGM_Pkt_Li[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_End]);
                            m_vclDynDGM_Pkt_Li[m_nDynDGM_End + 1].AddOffset2D_RiWklGon(dRiWkl, 0.05);
                            m_vclDynDGM_Pkt_Li[m_nDynDGM_End + 1].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Li[m_nDynDGM_End + 1], m_clDynDGM_Grid.NullValue);

                            dRiWkl = m_vclDynDGM_Pkt_Mi[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]);
                            m_vclDynDGM_Pkt_Mi[m_nDynDGM_End + 1].AddOffset2D_RiWklGon(dRiWkl, 0.05);
                            m_vclDynDGM_Pkt_Mi[m_nDynDGM_End + 1].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End + 1], m_clDynDGM_Grid.NullValue);

                            dRiWkl = m_vclDynDGM_Pkt_Re[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_End]);
                            m_vclDynDGM_Pkt_Re[m_nDynDGM_End + 1].AddOffset2D_RiWklGon(dRiWkl, 0.05);
                            m_vclDynDGM_Pkt_Re[m_nDynDGM_End + 1].Z = m_clDynDGM_Grid.Interpoliere_Data(m_vclDynDGM_Pkt_Re[m_nDynDGM_End + 1], m_clDynDGM_Grid.NullValue);
                            ++m_nDynDGM_End;
                          }
                      }
                  }
                catch
                  {
                    return false; // kein halbes Netz ins Raster schreiben
                  }
              }

            // An empty net leaves the grid unchanged but still returns true.
            if(clCreatedPNetz.Dreiecke.Count > 0)
              {
                // Write DGM to test flight
                if(bDrawDGM)
                  {
                    // Drawing is a test aid: each call uses a new layer name from nCountLayer, and
                    // drawing exceptions are swallowed so the grid update still runs.
                    try
                      {
                        Application.m_bShowDeltaAttribut = false;
                        String sLayerName = string.Format("aldenorDGM_DynTest_DGM_{0}", nCountLayer++);
                        clCreatedPNetz.DrawAsPNetz(0, sLayerName);
                        clCreatedPNetz.Application.m_dPktMasstab = 0.001;
                        clCreatedPNetz.DrawPunkte();
                      }
                    catch
                      {
                      }
                    m_clVdDocument.Redraw(true);
                  }

                // Passes the net's extent with m_dR_* on X and m_dH_* on Y, the same pairing the
                // cell filter below uses.
                DynDGM_CheckRangeOfGrid(clCreatedPNetz.Punkte.m_dR_min, clCreatedPNetz.Punkte.m_dR_max, clCreatedPNetz.Punkte.m_dH_min, clCreatedPNetz.Punkte.m_dH_max, 0);
                Point3D clPkt = new Point3D();
                nLastTriangIndex = -1;
                int nRastIndR1, nRastIndR2, nRastIndH1, nRastIndH2;
                nRastIndR1 = nRastIndH1 = nRastIndR2 = nRastIndH2 = 0;
                // Map the net's min and max corners to raster indices. The max indices are raised
                // by one and capped at the grid size to form exclusive bounds. Example: corners at
                // (10, 20) and (14, 25) visit columns 10 to 14 and rows 20 to 25.
                m_clDynDGM_Grid.GkToRasterIndex(ref nRastIndR1, ref nRastIndH1, new Point3D(clCreatedPNetz.Punkte.m_dR_min, clCreatedPNetz.Punkte.m_dH_min, 0.0));
                m_clDynDGM_Grid.GkToRasterIndex(ref nRastIndR2, ref nRastIndH2, new Point3D(clCreatedPNetz.Punkte.m_dR_max, clCreatedPNetz.Punkte.m_dH_max, 0.0));
                nRastIndR2 = Math.Min(++nRastIndR2, m_clDynDGM_Grid.Count_RX);
                nRastIndH2 = Math.Min(++nRastIndH2, m_clDynDGM_Grid.Count_HY);
                for(int nInd = nRastIndR1; nInd < nRastIndR2; ++nInd)
                  {
                    for(int nInd2 = nRastIndH1; nInd2 < nRastIndH2; ++nInd2)
                      {
                        m_clDynDGM_Grid.PunktKoordinaten(clPkt, nInd, nInd2);
                        // Cells outside the net's bounding box are skipped; inside it, only cells
                        // where the net yields a height get a new value, and the others keep
                        // theirs.
                        if(clPkt.X < clCreatedPNetz.Punkte.m_dR_min || clPkt.X > clCreatedPNetz.Punkte.m_dR_max || clPkt.Y < clCreatedPNetz.Punkte.m_dH_min || clPkt.Y > clCreatedPNetz.Punkte.m_dH_max)
                          continue;
                        if(clCreatedPNetz.InterpolPktHoehe(clPkt, out nLastTriangIndex))
                          m_clDynDGM_Grid.Data[nInd][nInd2].Value = clPkt.Z;
                      }
                  }
              }

            return true;
          }
        finally
          {
            CLgtcTG.georoundoff = dSaveRoundOff;
          }
      }

      /// <summary>
      /// Reads the height at clPkt's position from the grid; returns false with Z unchanged if
      /// there is no grid or interpolation gives NaN.
      /// </summary>
      public bool DynDGM_InterpolPktHoehe(Point3D clPkt)
      {
        if(m_clDynDGM_Grid == null) return false;

        double dZ = m_clDynDGM_Grid.Interpoliere_Data(clPkt);
        if(double.IsNaN(dZ)) return false;
        clPkt.Z = dZ;
        return true;
      }

      /// <summary>
      /// Both forwarders return false when no grid exists and otherwise hand the same arguments to
      /// the grid's own method.
      /// </summary>
      public bool DynDGM_SchnittspurErweitern(CL_aldenorProfilePoly clSpur, double dNotInterpoliert)
      {
        if(m_clDynDGM_Grid == null) return false;
        return m_clDynDGM_Grid.SchnittspurErweitern_Data(clSpur, dNotInterpoliert);
      }

      public bool DynDGM_SchnittspurInterpolieren(CL_aldenorProfilePoly clSpur, double dNotInterpoliert)
      {
        if(m_clDynDGM_Grid == null) return false;
        return m_clDynDGM_Grid.SchnittspurInterpolieren_Data(clSpur, dNotInterpoliert);
      }

      /// <summary>
      /// Dispatchers pick the DGM or grid variant by m_eDynDGM_Algorithmus; any other value returns
      /// false without doing work.
      /// </summary>
      private bool DynDGM_FindStartOfSequence()
      {
        bool bStartFound = false;
        switch(m_eDynDGM_Algorithmus)
          {
            case eDynDGM_Algorithmus.Using_DGM:
              bStartFound = DynDGM_FindStartOfSequence_UsingDGM_V2();
              break;
            case eDynDGM_Algorithmus.Using_Grid2D:
              bStartFound = DynDGM_FindStartOfSequence_UsingGrid();
              break;
          }
        return bStartFound;
      }

      /// <summary>
      /// The grid variant of the end search needs m_nDynDGM_Start from the start search.
      /// </summary>
      private bool DynDGM_FindEndOfSequence(bool bDrawPoints)
      {
        bool bEndOfSeqFound = false;
        switch(m_eDynDGM_Algorithmus)
          {
            case eDynDGM_Algorithmus.Using_DGM:
              bEndOfSeqFound = DynDGM_FindEndOfSequence_UsingDGM_V2(bDrawPoints);
              break;
            case eDynDGM_Algorithmus.Using_Grid2D:
              bEndOfSeqFound = DynDGM_FindEndOfSequence_UsingGrid(bDrawPoints);
              break;
          }
        return bEndOfSeqFound;
      }

      /// <summary>
      /// Insertion needs Start, End and the global direction set by the end search.
      /// </summary>
      private bool DynDGM_InsertSequence(bool bDrawDGM)
      {
        bool bOk = false;
        switch(m_eDynDGM_Algorithmus)
          {
            case eDynDGM_Algorithmus.Using_DGM:
              bOk = DynDGM_InsertSequence_UsingDGM_V4(bDrawDGM);
              break;
            case eDynDGM_Algorithmus.Using_Grid2D:
              bOk = DynDGM_InsertSequence_UsingGrid_V5(bDrawDGM);
              break;
          }
        return bOk;
      }

      /// <summary>
      /// Tries to make nPktInd1–nPktInd2 an edge of this net. If no such edge exists, it first
      /// looks for two triangles sharing an edge whose opposite corners are exactly these points
      /// and swaps their diagonal. Failing that, it inserts the point KantenSchnitt reports for the
      /// segment and returns it in clNewPoint. Returns false when the edge already exists or
      /// neither step succeeds.
      /// </summary>
      internal bool KanteEinpassen(int nPktInd1, int nPktInd2, out CL_aldenorDGM_Punkt clNewPoint)
      {
        int nOtherPt = 0;
        int nKantInd = Punkte.GetKante(nPktInd1, nPktInd2, ref nOtherPt);
        clNewPoint = null;
        if(nKantInd == -1)
          {
            bool bOk = false;
            // Full scan over every point's edges; an edge shared by two triangles is met once from
            // each end, so a failed swap may be tried twice.
            for(int nInd = 0; nInd < Punkte.Count; ++nInd)
              {
                CL_aldenorDGM_Punkt clPkt = Punkte[nInd];
                for(int nInd2 = 0; nInd2 < clPkt.AnzKanten; ++nInd2)
                  {
                    CL_aldenorDGM_Kante clKant = clPkt.Kanten[nInd2];
                    // Only edges with a triangle on both sides can be swapped.
                    if(clKant.CountTriang < 2) continue;
                    // Index3 gives each triangle's corner opposite this edge; the swap fits only
                    // if those corners are the two requested points, in either order.
                    int nDr1 = clKant.Dreieck1.Index3(nInd, clKant.IndexPkt2);
                    int nDr2 = clKant.Dreieck2.Index3(nInd, clKant.IndexPkt2);
                    if(!(nDr1 == nPktInd1 && nDr2 == nPktInd2 || nDr1 == nPktInd2 && nDr2 == nPktInd1))
                      continue;
                    bOk = TauscheDreiecke(clKant.Dreieck1, clKant.Dreieck2, nInd, clKant.IndexPkt2, nDr1, nDr2);
                    if(bOk)
                      return true;
                  }
              }

            Point3D clP1 = Punkte[nPktInd1].Koordinaten;
            Point3D clP2 = Punkte[nPktInd2].Koordinaten;
            Point3D clSchnitt = new Point3D();
            if(KantenSchnitt(clP1, clP2, ref clSchnitt, false))
              {
                int nPktInd = -1;
                if(PunktInclTriangHinzufuegen(clSchnitt, -1, out nPktInd))
                  {
                    clNewPoint = Punkte[nPktInd];
                    return true;
                  }
              }
          }
        return false;
      }

      /// <summary>
      /// Draws the dynamic model. The DGM variant redraws the net, and the grid variant draws the
      /// grid. Both wrap their flag changes in SaveCurrentPlotParameter and
      /// RestoreSavedPlotParameter.
      /// </summary>
      public void DynDGM_Draw(bool bColored)
      {
        bool bToNetz = false;
        switch(m_eDynDGM_Algorithmus)
          {
            case eDynDGM_Algorithmus.Using_DGM:
              if(bToNetz)
                {
                  String sTmp = CurrentLayerDgm;
                  CurrentLayerDgm = String.Format("{0}_{1}", sTmp, nCountLayer);
                  Draw();
                  CurrentLayerDgm = sTmp;
                }
              else
                {
                  // Each delete flag follows whether its layer exists, and each show flag follows
                  // its delete flag, so Brk, Rnd and Pkt content is shown exactly when its layer
                  // exists.
                  Application.SaveCurrentPlotParameter();
                  Application.m_bDelLayerNetz = true;
                  Application.m_bDelLayerBrk = LayerBrk_Exists;
                  Application.m_bDelLayerRnd = LayerRnd_Exists;
                  Application.m_bDelLayerPkt = LayerPkt_Exists;
                  Application.m_bShowNetz = true;
                  Application.m_bShowMitBrk = Application.m_bDelLayerBrk;
                  Application.m_bShowMitRnd = Application.m_bDelLayerRnd;
                  Application.m_bShowMitPunkten = Application.m_bDelLayerPkt;
                  Application.m_bShowMitFarbe = bColored;
                  Application.m_bShowDeltaAttribut = MitAttributen;
                  DropDgmInDwg();
                  DrawAsPNetz();
                  Application.RestoreSavedPlotParameter();
                }
              break;
            case eDynDGM_Algorithmus.Using_Grid2D:
              Application.SaveCurrentPlotParameter();
              Application.m_bShowMitFarbe = bColored;
              Application.m_bShowDeltaAttribut = MitAttributen;
              // The returned handle is stored and passed back on the next call, so a repeated draw
              // receives the earlier grid drawing's handle.
              m_clVdHndlDynDGM_Grid = DrawGridNet(m_clDynDGM_Grid, CurrentColor, bColored, this.m_bDynDGM_Grid_CurrentAlphaBlending, Application.ColorScales.ColorScaleToUse, CurrentLayerDgm_DynDgm_Grid, false, m_clVdHndlDynDGM_Grid);
              Application.RestoreSavedPlotParameter();
              break;
          }
      }
    }
  }
