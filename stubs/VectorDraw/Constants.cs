// Stand-in for the VectorDraw CAD component, written from its callers only.
using System;

namespace VectorDraw.Professional.Constants
{
    public enum VdConstPlineFlag
    {
        PlFlagOPEN = 0,
        PlFlagCLOSE = 1
    }

    public enum VdConstSplineFlag
    {
        VdSfitNone = 0,
        VdSfitLW = 1,
        VdSfitPLine = 2,
        VdSfitWEIGHT = 3
    }

    public enum VdConstFill
    {
        VdFillModeNone = 0,
        VdFillModeSolid = 1
    }

    public enum VdConstVerJust
    {
        VdTextBaseMid = 0,
        VdTextCenter = 1
    }

    public enum VdConstHorJust
    {
        VdTextLeft = 0,
        VdTextCenter = 1,
        VdTextRight = 2
    }

    [Flags]
    public enum OsnapMode
    {
        NONE = 0,
        /// <summary>snap to the nearest end point / vertex</summary>
        END = 1
    }
}
