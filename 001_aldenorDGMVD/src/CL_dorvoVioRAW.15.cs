using System;
using aldenor.DGM;


namespace aldenor.DGM_VD
  {
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
      #region Dynamisches DGM: Raster und Sequenzen
      /// <summary>
      /// Erweitert das Raster des dynamischen DGMs so, dass es den Bereich überdeckt
      /// </summary>
      private void DynDGM_CheckRangeOfGrid(double dX_min, double dX_max, double dY_min, double dY_max, int nRand)
      {
        throw new NotImplementedException("Dynamic terrain model: cutting a tool's path into the model, on the net or on a grid");
      }

      /// <summary>
      /// Sucht den Anfang einer Sequenz unterhalb des Rasters (Gegenstück zu DynDGM_FindStartOfSequence_UsingDGM_V2)
      /// </summary>
      private bool DynDGM_FindStartOfSequence_UsingGrid()
      {
        throw new NotImplementedException("Dynamic terrain model: cutting a tool's path into the model, on the net or on a grid");
      }

      /// <summary>
      /// Fügt die Sequenz in das DGM ein (Gegenstück zu DynDGM_InsertSequence_UsingGrid_V5)
      /// </summary>
      private bool DynDGM_InsertSequence_UsingDGM_V4(bool bDrawDGM)
      {
        throw new NotImplementedException("Dynamic terrain model: cutting a tool's path into the model, on the net or on a grid");
      }
      #endregion
    }
  }
