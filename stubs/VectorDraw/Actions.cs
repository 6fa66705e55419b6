// Stand-in for the VectorDraw CAD component, written from its callers only.
namespace VectorDraw.Actions
{
    /// <summary>Result of a command-line request.</summary>
    public enum StatusCode
    {
        /// <summary>a point, number or entity was given</summary>
        Success = 0,
        /// <summary>ESC or end of input</summary>
        Cancel = 1,
        /// <summary>empty input (Enter)</summary>
        RTNONE = 2,
        /// <summary>nothing found at the pick point</summary>
        Error = 3,
        Normal = 4,
        /// <summary>a keyword was typed</summary>
        KeyWord = 5,
        Query = 6
    }
}
