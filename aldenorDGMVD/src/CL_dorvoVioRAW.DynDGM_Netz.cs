/*
 * Builds a triangle mesh from the defined nodes of a 2D height grid, and finds the stretch of
 * three parallel point lanes (Li, Mi, Re) that crosses the terrain model. The grid conversion
 * first turns every defined node into a point in Punkte, keeping an index map, and then walks each
 * cell of two neighbouring rows to add one or two triangles to Dreiecke. For the lanes, the start
 * search must run before the end search: the start search sets m_nDynDGM_Start and status 1, and
 * the end search reads that start, sets m_nDynDGM_End and status 2. Both searches can change the
 * three shared lists by removing, inserting or re-heighting entries, so the lists must keep equal
 * length.
 */
using aldenor.VDRAW;
using aldenor.GEO;
using aldenor.DGM;

namespace aldenor.DGM_VD
{
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
        #region Methods --------------------------------
        /// <summary>
        /// Rebuilds Punkte and Dreiecke from m_clDynDGM_Grid, and only works when the algorithm is
        /// Using_Grid2D. Each cell with four defined corners gets two triangles whose diagonal is
        /// chosen by comparing heights. A cell with exactly three defined corners gets one
        /// triangle. Cells with fewer defined corners get none. After the mode check the result is
        /// always OK.
        /// </summary>
        public DGM_Result
                    DynDGM_ConvertDg4xToDg1()
        {
            //------------------------------------
            //                                    
            // Constructing a DGM-Type1-
            // approximation for a  aldenorGridNetExtended-object.
            //
            //------------------------------------

            if (m_eDynDGM_Algorithmus != eDynDGM_Algorithmus.Using_Grid2D) return DGM_Result.Using_Grid2D_Impossible;

            DGM_Result nRet = DGM_Result.OK;

            // Both lists are cleared together because the triangles refer to point indices, and
            // those indices restart with the new point list.
            Punkte.Clear();
            Dreiecke.Clear();

            // The map is indexed [row nHy, column nRx], but the grid's Data is indexed [nRx][nHy],
            // so the two index orders are swapped on purpose. Every entry is set to -1 or a point
            // index in the loop below.
            int[,] nPntFromGrd = new int[m_clDynDGM_Grid.Count_HY, m_clDynDGM_Grid.Count_RX];
            if (nPntFromGrd == null)  // Detect memory error 
                return nRet;

            int nPntCount = -1;
            double dZ;
            double dLi, dMi, dRe, dZLi, dZRe;

            bool bV_Line;
            int nValid;

            for (int nHy = 0; nHy < m_clDynDGM_Grid.Count_HY; nHy++)
            {
                for (int nRx = 0; nRx < m_clDynDGM_Grid.Count_RX; nRx++)
                {

                    // -1 marks an undefined node. Every triangle step below tests for it before it
                    // uses an index.
                    nPntFromGrd[nHy, nRx] = -1;
                    if (!m_clDynDGM_Grid.Data[nRx][nHy].Defined) continue;

                    Point3D pktT = m_clDynDGM_Grid.PunktKoordinaten(nRx, nHy);
                    pktT.Z = m_clDynDGM_Grid.Data[nRx][nHy].Value;
                    // AddNewPunkt updates nPntCount through the ref parameter, and the value it
                    // leaves is stored as this node's index in Punkte.
                    Punkte.AddNewPunkt(pktT, null, ref nPntCount);

                    nPntFromGrd[nHy, nRx] = nPntCount;
                }
            }

            //
            // Creating Contents triangles Nr_1
            //

            for (int nHy = 0; nHy < m_clDynDGM_Grid.Count_HY - 1; nHy++)
            {
                // Rows nHy and nHy+1 form one strip of cells, which is why the outer loop stops
                // one row early. Each defined node (nHy,nRx) handles the cell to its right and,
                // when its left neighbour is missing, the cell to its left.
                for (int nRx = 0; nRx < m_clDynDGM_Grid.Count_RX; nRx++)
                {
                    if (nPntFromGrd[nHy, nRx] == -1) continue;

                    if (nRx > 0)
                    {
                        // The cell to the left has lost its (nHy,nRx-1) corner, so its remaining
                        // three corners form one triangle: this node, the node below it and the
                        // node below-left. The current node is the only one that can close that
                        // cell.
                        if (nPntFromGrd[nHy, nRx - 1] == -1)
                        {
                            if ( (nPntFromGrd[nHy+1, nRx-1] >= 0) && (nPntFromGrd[nHy+1, nRx] >= 0) )
                                AddDreieck(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy + 1, nRx], nPntFromGrd[nHy + 1, nRx - 1]);
                        }
                    }
                    // die letzte Knotenspalte schließt nur die Zelle links von ihr
                    if (nRx == m_clDynDGM_Grid.Count_RX - 1) continue;

                    // Right neighbour missing: the cell to the right can only form the triangle
                    // this node, (nHy+1,nRx+1), (nHy+1,nRx), and only if both lower corners are
                    // defined.
                    if (nPntFromGrd[nHy, nRx + 1] == -1)
                    {
                        if ((nPntFromGrd[nHy + 1, nRx + 1] >= 0) && (nPntFromGrd[nHy + 1, nRx] >= 0) )
                            AddDreieck(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy + 1, nRx + 1], nPntFromGrd[nHy + 1, nRx]);
                    }
                    else
                    {
                        // Lower neighbour missing while the right one exists: the triangle is this
                        // node, right node, lower-right node.
                        if (nPntFromGrd[nHy + 1, nRx] == -1)
                        {
                            if (nPntFromGrd[nHy + 1, nRx + 1] >= 0)
                                AddDreieck(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy, nRx + 1], nPntFromGrd[nHy + 1, nRx + 1]);
                        }
                        else
                        {
                            // Only the lower-right corner is missing, so the cell gets the single
                            // triangle this, right, below. Continue skips the diagonal choice,
                            // which needs all four corners.
                            if (nPntFromGrd[nHy + 1, nRx + 1] == -1)
                            {
                                AddDreieck(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy, nRx + 1], nPntFromGrd[nHy + 1, nRx]);
                                continue;
                            }

                            // All four corners are defined. dLi is (nHy,nRx), dMi is (nHy,nRx+1),
                            // dRe is (nHy+1,nRx) and dZ is (nHy+1,nRx+1). bV_Line true means the
                            // diagonal runs from dLi to dZ; false means it runs from dMi to dRe.
                            dLi = Punkte[nPntFromGrd[nHy, nRx]].Koordinaten.Z;         // Hoehen
                            dMi = Punkte[nPntFromGrd[nHy, nRx + 1]].Koordinaten.Z;
                            dRe = Punkte[nPntFromGrd[nHy + 1, nRx]].Koordinaten.Z;
                            dZ = Punkte[nPntFromGrd[nHy + 1, nRx + 1]].Koordinaten.Z;

                            // A flat cell takes the dLi–dZ diagonal; either split gives the same
                            // surface.
                            if ((dLi == dRe) && (dLi == dMi) && (dLi == dZ))
                            {
                                bV_Line = true;

                            }
                            else if ((dLi == dRe) && (dLi == dMi))
                            {
                                // Three corners other than dZ share a height. The code counts how
                                // many of the up to five neighbours on the nHy-1 and nRx-1 side
                                // have that same height. With two or more matches it picks the
                                // split whose triangle dLi, dMi, dRe is flat, so that the flat
                                // area continues. Example: two matching neighbours give nValid 2,
                                // so bV_Line is false.
                                nValid = 0;
                                if (nRx > 0)
                                {
                                    if (nPntFromGrd[nHy + 1, nRx - 1] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy + 1, nRx - 1]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }
                                    if (nPntFromGrd[nHy, nRx - 1] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy, nRx - 1]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }

                                    if (nHy > 0)
                                    {
                                        if (nPntFromGrd[nHy - 1, nRx - 1] != -1)
                                        {
                                            dZLi = Punkte[nPntFromGrd[nHy - 1, nRx - 1]].Koordinaten.Z;
                                            if (dZLi == dLi) nValid++;
                                        }
                                    }
                                }
                                if (nHy > 0)
                                {
                                    if (nPntFromGrd[nHy - 1, nRx] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy - 1, nRx]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }
                                    if (nPntFromGrd[nHy - 1, nRx + 1] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy - 1, nRx + 1]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }
                                }

                                if (nValid > 1) bV_Line = false;
                                else bV_Line = true;
                            }
                            else if ((dRe == dZ) && (dRe == dMi))
                            {
                                // All corners except dLi share a height. Matches are counted among
                                // the neighbours in row nHy+2 and column nRx+2, each used only
                                // when that row or column exists. Two or more matches choose the
                                // split with the flat triangle dMi, dZ, dRe.
                                nValid = 0;
                                if (nHy < m_clDynDGM_Grid.Count_HY - 2)
                                {
                                    if (nPntFromGrd[nHy + 2, nRx] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy + 2, nRx]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }

                                    if (nPntFromGrd[nHy + 2, nRx + 1] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy + 2, nRx + 1]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }
                                    if (nRx < m_clDynDGM_Grid.Count_RX - 2)
                                    {
                                        if (nPntFromGrd[nHy + 2, nRx + 2] != -1)
                                        {
                                            dZRe = Punkte[nPntFromGrd[nHy + 2, nRx + 2]].Koordinaten.Z;
                                            if (dZRe == dRe) nValid++;
                                        }
                                    }
                                }
                                if (nRx < m_clDynDGM_Grid.Count_RX - 2)
                                {
                                    if (nPntFromGrd[nHy + 1, nRx + 2] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy + 1, nRx + 2]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }
                                    if (nPntFromGrd[nHy, nRx + 2] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy, nRx + 2]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }
                                }
                                if (nValid > 1) bV_Line = false;
                                else bV_Line = true;
                            }
                            else if ((dLi == dZ) && (dLi == dMi))
                            {
                                // All corners except dRe share a height. Matches are counted above
                                // (row nHy-1) and to the right (column nRx+2). Here two or more
                                // matches give true, because in that split dLi, dMi, dZ form the
                                // flat triangle.
                                nValid = 0;
                                if (nHy > 0)
                                {
                                    if (nPntFromGrd[nHy - 1, nRx] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy - 1, nRx]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }
                                    if (nPntFromGrd[nHy - 1, nRx + 1] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy - 1, nRx + 1]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }
                                    if (nRx < m_clDynDGM_Grid.Count_RX - 2)
                                    {
                                        if (nPntFromGrd[nHy - 1, nRx + 2] != -1)
                                        {
                                            dZLi = Punkte[nPntFromGrd[nHy - 1, nRx + 2]].Koordinaten.Z;
                                            if (dZLi == dLi) nValid++;
                                        }
                                    }
                                }
                                if (nRx < m_clDynDGM_Grid.Count_RX - 2)
                                {
                                    if (nPntFromGrd[nHy, nRx + 2] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy, nRx + 2]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }
                                    if (nPntFromGrd[nHy + 1, nRx + 2] != -1)
                                    {
                                        dZLi = Punkte[nPntFromGrd[nHy + 1, nRx + 2]].Koordinaten.Z;
                                        if (dZLi == dLi) nValid++;
                                    }
                                }
                                if (nValid > 1) bV_Line = true;
                                else bV_Line = false;
                            }
                            else if ((dRe == dZ) && (dRe == dLi))
                            {
                                // All corners except dMi share a height. Matches are counted below
                                // (row nHy+2) and to the left (column nRx-1). Two or more give
                                // true, keeping dZ, dRe, dLi as the flat triangle.
                                nValid = 0;
                                if (nHy < m_clDynDGM_Grid.Count_HY - 2)
                                {
                                    if (nPntFromGrd[nHy + 2, nRx + 1] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy + 2, nRx + 1]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }
                                    if (nPntFromGrd[nHy + 2, nRx] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy + 2, nRx]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }
                                    if (nRx > 0)
                                    {
                                        if (nPntFromGrd[nHy + 2, nRx - 1] != -1)
                                        {
                                            dZRe = Punkte[nPntFromGrd[nHy + 2, nRx - 1]].Koordinaten.Z;
                                            if (dZRe == dRe) nValid++;
                                        }
                                    }
                                }
                                if (nRx > 0)
                                {
                                    if (nPntFromGrd[nHy + 1, nRx - 1] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy + 1, nRx - 1]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }
                                    if (nPntFromGrd[nHy, nRx - 1] != -1)
                                    {
                                        dZRe = Punkte[nPntFromGrd[nHy, nRx - 1]].Koordinaten.Z;
                                        if (dZRe == dRe) nValid++;
                                    }
                                }
                                if (nValid > 1) bV_Line = true;
                                else bV_Line = false;
                            }
                            else
                            {
                                // The dLi–dZ diagonal has equal ends. If both other corners lie on
                                // the same side of that height, the other diagonal is used.
                                // Example: dLi=dZ=10 and dMi=dRe=8 give false, so the diagonal
                                // runs between the two 8 m corners. Mixed sides such as 8 and 12
                                // keep the dLi–dZ diagonal.
                                if (dLi == dZ)
                                {
                                    if (((dRe < dLi)) && (dMi < dLi))
                                        bV_Line = false;
                                    else if ((dRe > dLi) && (dMi > dLi))
                                        bV_Line = false;
                                    else
                                        bV_Line = true;
                                }
                                else if (dRe == dMi)
                                {
                                    // The dMi–dRe diagonal has equal ends. Example: dMi=dRe=5 with
                                    // dLi=3 and dZ=4 both lower gives true, so the split switches
                                    // to the dLi–dZ diagonal. dLi=3 with dZ=7 keeps the dMi–dRe
                                    // diagonal.
                                    if ((dZ < dRe) && (dLi < dRe))
                                        bV_Line = true;
                                    else if ((dZ > dRe) && (dLi > dRe))
                                        bV_Line = true;
                                    else
                                        bV_Line = false;
                                }
                                else
                                {
                                    // No equal heights decide the case, so the two splits are
                                    // scored against a plane fitted through all four corners.
                                    Point3D[] vPkt = new Point3D[4];
                                    double dStreichen = 0.0;
                                    double dEinfallen = 0.0;
                                    double dHorizontal = 0.0;

                                    double dEinfBias = 0.0, dEinfLiMi = 0.0, dEinfLiRe = 0.0, dEinfZiMi = 0.0;
                                    double dStreBias = 0.0, dStreLiMi = 0.0, dStreLiRe = 0.0, dStreZiMi = 0.0;
                                    double dDiff = 0;

                                    vPkt[0] = Punkte[nPntFromGrd[nHy, nRx]].Koordinaten;
                                    vPkt[1] = Punkte[nPntFromGrd[nHy + 1, nRx]].Koordinaten;
                                    vPkt[2] = Punkte[nPntFromGrd[nHy, nRx + 1]].Koordinaten;
                                    vPkt[3] = Punkte[nPntFromGrd[nHy + 1, nRx + 1]].Koordinaten;


                                    // The four-point fit is used only when EinfallenStreichen
                                    // returns 0. Any other return falls back to the dLi–dZ
                                    // diagonal.
                                    if (aldenorGeo.EinfallenStreichen(vPkt, 4, out dHorizontal, out dEinfallen, out dStreichen) == 0)
                                    {
                                    // These two calls cover the two triangles of the dMi–dRe
                                    // split. The angle differences of their second outputs from
                                    // the fitted dEinfallen are added into dEinfBias, which is
                                    // reused here as a score.
                                    Punkte.Einfallen(nPntFromGrd[nHy + 1, nRx], nPntFromGrd[nHy, nRx], nPntFromGrd[nHy, nRx + 1],
                                                         true, out dEinfBias, out dStreBias, out dDiff);
                                    Punkte.Einfallen(nPntFromGrd[nHy + 1, nRx], nPntFromGrd[nHy + 1, nRx + 1], nPntFromGrd[nHy, nRx + 1],
                                                         true, out dEinfZiMi, out dStreZiMi, out dDiff);


                                    double dSBias = aldenorGeo.MinAbsDiffWinkel(dEinfallen, dStreBias);
                                    double dSBiasZiMi = aldenorGeo.MinAbsDiffWinkel(dEinfallen, dStreZiMi);
                                    dEinfBias = dSBias + dSBiasZiMi;

                                    // These two calls cover the two triangles of the dLi–dZ split,
                                    // scored the same way into dEinfLiMi.
                                    Punkte.Einfallen(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy + 1, nRx], nPntFromGrd[nHy + 1, nRx + 1], 
                                        true, out dEinfLiMi, out dStreLiMi, out dDiff);
                                    Punkte.Einfallen(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy, nRx + 1], nPntFromGrd[nHy + 1, nRx + 1], 
                                        true, out dEinfLiRe, out dStreLiRe, out dDiff);


                                    double dSLiMi = aldenorGeo.MinAbsDiffWinkel(dEinfallen, dStreLiMi);
                                    double dSLiRe = aldenorGeo.MinAbsDiffWinkel(dEinfallen, dStreLiRe);
                                    dEinfLiMi = dSLiMi + dSLiRe;

                                    // The split with the smaller summed angle difference wins. A
                                    // tie keeps the dLi–dZ diagonal.
                                    if (dEinfBias < dEinfLiMi)
                                        bV_Line = false;
                                    else
                                        bV_Line = true;
                                    }
                                    else
                                        bV_Line = true;
                                }
                            }

                            // Both triangles share the dLi–dZ edge, and their corners are listed
                            // in the same order as in the other single-triangle cases.
                            if (bV_Line)
                            {
                                AddDreieck(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy, nRx + 1], nPntFromGrd[nHy + 1, nRx + 1]);
                                AddDreieck(nPntFromGrd[nHy + 1, nRx + 1], nPntFromGrd[nHy + 1, nRx], nPntFromGrd[nHy, nRx]);
                            }
                            else
                            {
                                // Both triangles share the dMi–dRe edge.
                                AddDreieck(nPntFromGrd[nHy, nRx], nPntFromGrd[nHy, nRx + 1], nPntFromGrd[nHy + 1, nRx]);
                                AddDreieck(nPntFromGrd[nHy, nRx + 1], nPntFromGrd[nHy + 1, nRx + 1], nPntFromGrd[nHy + 1, nRx]);
                            }


                        }
                    }
                }
            }


            return DGM_Result.OK;
        }


        /// <summary>
        /// draws points in current document on layer "aldenorDGM_DynTest_OrgPKT_..."
        /// points out of  m_vclDynDGM_Pkt_Li, m_vclDynDGM_Pkt_Mi, m_vclDynDGM_Pkt_Re
        /// from index nStart to nEnde
        /// </summary>
        private void DynDGM_DrawPointsOfActSequence(int nStart, int nEnde)
        {
            // The symbol is inserted by name when the document already has that block, or by the
            // configured file when it exists. Otherwise CheckFilePunktsymbol may supply another
            // path in csSymbol; if it fails, nothing is drawn.
            string csSymbol = this.Application.m_csPktSymbol;
            if (!CL_aldenorVDRAW.BlockExist(csSymbol, this.m_clVdDocument))
            {
                if (!System.IO.File.Exists(csSymbol))
                {
                    if (!CheckFilePunktsymbol(this.Application, this.Application.m_csPktSymbol, out csSymbol)) return;    // Pointsymbol needed
                }
            }

            // The layer name carries nCountLayer, so each call can target a separate layer.
            string strLayer = string.Format("aldenorDGM_DynTest_OrgPKT_{0}", nCountLayer);
            // The range is inclusive at both ends, and all three lists are read at each index, so
            // nEnde must be a valid index in every list.
            for (int i = nStart; i <= nEnde; i++)
            {
                CL_aldenorVDRAW.BlockInsert_HDL(m_clVdDocument, csSymbol, m_vclDynDGM_Pkt_Li[i], 0.01, 0.0, strLayer);
                CL_aldenorVDRAW.BlockInsert_HDL(m_clVdDocument, csSymbol, m_vclDynDGM_Pkt_Mi[i], 0.01, 0.0, strLayer);
                CL_aldenorVDRAW.BlockInsert_HDL(m_clVdDocument, csSymbol, m_vclDynDGM_Pkt_Re[i], 0.01, 0.0, strLayer);
            }

            // The layer is frozen as soon as it is filled, and then the document is redrawn.
            CL_aldenorVDRAW.LayerFreeze(strLayer, true, m_clVdDocument);
            m_clVdDocument.Redraw(true);
        }

        /// <summary>
        /// Finds the first index where the three lane points disagree about lying under the model,
        /// meaning some are below and some are not. Mixed index 0 becomes the start and takes model
        /// heights for the points not below. A later mixed index i makes i-1 the start after
        /// InterpolPktHoehe has run on the three i-1 points. When nothing is found, the first entry
        /// of each list is dropped once more than two remain, and the method returns false.
        /// </summary>
        private bool DynDGM_FindStartOfSequence_UsingDGM_V2()
        {
            double dLi, dMi, dRe;
            bool bLi, bMi, bRe;
            int nCount = this.m_vclDynDGM_Pkt_Li.Count;
            int nDgmPnt = -1;
            Point3D pktMi = new Point3D(), pktLi = new Point3D(), pktRe = new Point3D();

            this.m_nDynDGM_Start = -1;
            this.m_nDynDGM_End = -1;
            // The last index is never tested, so a start always has at least one following entry
            // for the end search.
            for (int i = 0; i < nCount - 1; i++)
            {
                bLi = PunktUnterhalbVomDGM(m_vclDynDGM_Pkt_Li[i], out dLi, ref pktLi);
                bMi = PunktUnterhalbVomDGM(m_vclDynDGM_Pkt_Mi[i], out dMi, ref pktMi);
                bRe = PunktUnterhalbVomDGM(m_vclDynDGM_Pkt_Re[i], out dRe, ref pktRe);

                // Rows fully below or fully not below are skipped; only a mixed row marks the
                // start.
                if (bLi && bMi && bRe) continue;
                if (!bLi && !bMi && !bRe) continue;

                if (i == 0)
                {
                    // The out heights are written only into the points that are not below, so the
                    // points below keep their own Z.
                    if (!bLi) m_vclDynDGM_Pkt_Li[i].Z = dLi;
                    if (!bMi) m_vclDynDGM_Pkt_Mi[i].Z = dMi;
                    if (!bRe) m_vclDynDGM_Pkt_Re[i].Z = dRe;
                    this.m_nDynDGM_Start = i;
                }
                else
                {
                    InterpolPktHoehe(m_vclDynDGM_Pkt_Li[i - 1], out nDgmPnt);
                    InterpolPktHoehe(m_vclDynDGM_Pkt_Mi[i - 1], out nDgmPnt);
                    InterpolPktHoehe(m_vclDynDGM_Pkt_Re[i - 1], out nDgmPnt);
                    this.m_nDynDGM_Start = i - 1;
                }
                break;
            }

            if (m_nDynDGM_Start < 0)
            {
                // Dropping one entry per failed call shortens the lists step by step, but at least
                // two entries are always kept.
                if (this.m_vclDynDGM_Pkt_Li.Count > 2)
                {
                    this.m_vclDynDGM_Pkt_Li.RemoveAt(0);
                    this.m_vclDynDGM_Pkt_Mi.RemoveAt(0);
                    this.m_vclDynDGM_Pkt_Re.RemoveAt(0);
                }
                return false;
            }

            // Status 1 tells callers that a start is set and the end search may run.
            this.m_nDynDGM_Status = 1;
            return true;
        }

        /// <summary>
        /// Walks forward from m_nDynDGM_Start using the below-or-on test. A fully below row is
        /// passed over. A mixed row gets model heights through InterpolPktHoehe for its points that
        /// are not below. The first row where no point is below or on the model ends the sequence.
        /// The start and end are then trimmed so that the first and last segments follow the
        /// overall direction, and status becomes 2.
        /// </summary>
        private bool DynDGM_FindEndOfSequence_UsingDGM_V2(bool bDrawPoints)
        {
            double dLi, dMi, dRe;
            bool bLi, bMi, bRe;

            int nDgmPnt = -1;
            int nCount = this.m_vclDynDGM_Pkt_Li.Count;
            Point3D pktMi = new Point3D(), pktLi = new Point3D(), pktRe = new Point3D();

            this.m_nDynDGM_End = -1;
            this.m_dDynDGM_GlobalDirection = 0.0;
            // m_nDynDGM_Start must already be set by the start search, otherwise the loop begins
            // at index 0.
            for (int i = m_nDynDGM_Start + 1; i < nCount; i++)
            {
                bLi = PunktUnterhalbVomOderAufDGM(m_vclDynDGM_Pkt_Li[i], out dLi, ref pktLi);
                bMi = PunktUnterhalbVomOderAufDGM(m_vclDynDGM_Pkt_Mi[i], out dMi, ref pktMi);
                bRe = PunktUnterhalbVomOderAufDGM(m_vclDynDGM_Pkt_Re[i], out dRe, ref pktRe);

                if (bLi && bMi && bRe) continue;

                // The sequence leaves the model between i-1 and i. The state at i-1 is tested
                // again, so that only lanes that were below or on the model there get an exit
                // point.
                if (!bLi && !bMi && !bRe)
                {
                    bLi = PunktUnterhalbVomOderAufDGM(m_vclDynDGM_Pkt_Li[i - 1], out dLi, ref pktLi);
                    bMi = PunktUnterhalbVomOderAufDGM(m_vclDynDGM_Pkt_Mi[i - 1], out dMi, ref pktMi);
                    bRe = PunktUnterhalbVomOderAufDGM(m_vclDynDGM_Pkt_Re[i - 1], out dRe, ref pktRe);

                    // A copy of each point i is inserted at i, so the original moves to i+1 and
                    // index i can become the exit point. Example: Count 6 with i=4 gives Count 7,
                    // with the old point 4 now at 5.
                    this.m_vclDynDGM_Pkt_Li.Insert(i, new Point3D(m_vclDynDGM_Pkt_Li[i]));
                    this.m_vclDynDGM_Pkt_Mi.Insert(i, new Point3D(m_vclDynDGM_Pkt_Mi[i]));
                    this.m_vclDynDGM_Pkt_Re.Insert(i, new Point3D(m_vclDynDGM_Pkt_Re[i]));

                    Point3D pktX = new Point3D();
                    // A lane whose segment has no intersection keeps the unchanged copy at index
                    // i.
                    if (bLi)
                    {
                        if (Get_IntersectionPoint(m_vclDynDGM_Pkt_Li[i - 1], m_vclDynDGM_Pkt_Li[i], ref pktX)) m_vclDynDGM_Pkt_Li[i].Set(pktX);
                    }
                    if (bMi)
                    {
                        if (Get_IntersectionPoint(m_vclDynDGM_Pkt_Mi[i - 1], m_vclDynDGM_Pkt_Mi[i], ref pktX)) m_vclDynDGM_Pkt_Mi[i].Set(pktX);
                    }
                    if (bRe)
                    {
                        if (Get_IntersectionPoint(m_vclDynDGM_Pkt_Re[i - 1], m_vclDynDGM_Pkt_Re[i], ref pktX)) m_vclDynDGM_Pkt_Re[i].Set(pktX);
                    }

                    // The new exit row is the end, and break stops the walk before the shifted
                    // entries are read again.
                    m_nDynDGM_End = i;
                    break;
                }

                // On a mixed row only the points above the model are changed; points below or on
                // it keep their heights.
                if (!bLi) InterpolPktHoehe(m_vclDynDGM_Pkt_Li[i], out nDgmPnt);
                if (!bMi) InterpolPktHoehe(m_vclDynDGM_Pkt_Mi[i], out nDgmPnt);
                if (!bRe) InterpolPktHoehe(m_vclDynDGM_Pkt_Re[i], out nDgmPnt);
            }

            // No exit row was found, so m_nDynDGM_End stays -1, the start stays set and the status
            // is left unchanged.
            if (m_nDynDGM_End < 0) return false;

            if (m_nDynDGM_End == m_nDynDGM_Start)
            {
                m_vclDynDGM_Pkt_Li.RemoveRange(0, m_nDynDGM_Start + 1);
                m_vclDynDGM_Pkt_Mi.RemoveRange(0, m_nDynDGM_Start + 1);
                m_vclDynDGM_Pkt_Re.RemoveRange(0, m_nDynDGM_Start + 1);
                m_nDynDGM_Start = -1;
                m_nDynDGM_End = -1;
                m_nDynDGM_Status = -1;
                return false;
            }

            // Drawing happens before any trimming, so it shows the full untrimmed range.
            if (bDrawPoints) DynDGM_DrawPointsOfActSequence(m_nDynDGM_Start, m_nDynDGM_End);

            // The overall direction comes from the middle lane only, from its start point to its
            // end point.
            m_dDynDGM_GlobalDirection =
                m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]);

            double dDir, dDiffLi, dDiffMi, dDiffRe;
            // Trimming runs only with at least three rows, because it needs one segment to judge
            // and must still leave one.
            if (m_nDynDGM_End - m_nDynDGM_Start + 1 > 2)
            {
                dDir = m_vclDynDGM_Pkt_Li[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_Start + 1]);
                dDiffLi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                dDir = m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start + 1]);
                dDiffMi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                dDir = m_vclDynDGM_Pkt_Re[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_Start + 1]);
                dDiffRe = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                // The start moves forward while any lane's first segment differs from the overall
                // direction by more than 100 in the units MinAbsDiffWinkel returns. It stops at
                // m_nDynDGM_End-1, so two rows always remain. Example: start 3, end 8, and a Li
                // segment 3→4 that differs by 150 moves the start to 4, and the check repeats on
                // 4→5.
                while (((dDiffLi > 100)||(dDiffMi > 100)||(dDiffRe > 100)) && (m_nDynDGM_Start < m_nDynDGM_End - 1))
                {
                    m_nDynDGM_Start++;
                    dDir = m_vclDynDGM_Pkt_Li[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_Start + 1]);
                    dDiffLi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                    dDir = m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_Start + 1]);
                    dDiffMi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                    dDir = m_vclDynDGM_Pkt_Re[m_nDynDGM_Start].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_Start + 1]);
                    dDiffRe = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);
                }
            }

            // The count is checked again because trimming the start may have left only two rows.
            if (m_nDynDGM_End - m_nDynDGM_Start + 1 > 2)
            {
                dDir = m_vclDynDGM_Pkt_Li[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_End]);
                dDiffLi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                dDir = m_vclDynDGM_Pkt_Mi[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]);
                dDiffMi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                dDir = m_vclDynDGM_Pkt_Re[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_End]);
                dDiffRe = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                // The end moves back in the same way, judging the last segment of each lane, and
                // it also keeps at least two rows.
                while (((dDiffLi > 100) || (dDiffMi > 100) || (dDiffRe > 100)) && (m_nDynDGM_Start < m_nDynDGM_End - 1))
                {
                    m_nDynDGM_End--;
                    dDir = m_vclDynDGM_Pkt_Li[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Li[m_nDynDGM_End]);
                    dDiffLi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                    dDir = m_vclDynDGM_Pkt_Mi[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Mi[m_nDynDGM_End]);
                    dDiffMi = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);

                    dDir = m_vclDynDGM_Pkt_Re[m_nDynDGM_End - 1].Richtungswinkel(m_vclDynDGM_Pkt_Re[m_nDynDGM_End]);
                    dDiffRe = aldenorGeo.MinAbsDiffWinkel(m_dDynDGM_GlobalDirection, dDir);
                }
            }


            // Status 2 marks a complete start/end pair in the shared lists.
            m_nDynDGM_Status = 2;
            return true;
        }
        #endregion Methods ------------------------------
    }
}
