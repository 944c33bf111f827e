/*
 * Declares a layout option that reports its name and whether it applies to a given
 * ConstraintSystem. A companion static class holds option display names as string constants.
 */
using IKVM.Runtime;
using com.soldetro.util;

namespace com.soldetro.common
{
public interface ILayoutOption
{


    /// <summary>
    /// Lets a caller check an option against one specific ConstraintSystem before applying it,
    /// since an option may apply to some systems and not others.
    /// </summary>
    bool Supports(ConstraintSystem constraintSystem);

    string GetName();

}


/// <summary>
/// The constants of ILayoutOption, kept beside it as IKVM keeps Java interface fields (Name__Fields),
/// since an interface here can hold no constants.
/// </summary>
public static class ILayoutOption__Fields
{
    /// <summary>
    /// Each value is display text, so code that matches an option by one of these strings must use
    /// it character for character, case included.
    /// </summary>
    public const string DefaultOperation22 = "Default operation";
    public const string EdgeRouting = "Edge routing";
    public const string Labeling = "Labeling";
    public const string ConstraintGraph = "Constriaint graph";
    public const string CenterAlignment2 = "Center alignment";
    public const string Compression2 = "Compression";
    public const string DGraphObsolete = "DGraph (obselete)";
    public const string Smoothing2 = "Smoothing";
    public const string KeepNodeSize = "Keep node size";
    public const string LockNodes = "Lock nodes";
    public const string KeepPosition = "Keep position";
    public const string SimplifyUTurns = "Simplify U-turns";
    public const string Normalization = "Normalization";
    public const string AspectRatio = "Aspect ratio";
    public const string Ordering = "Ordering";
    public const string BundleSmoothing2 = "Bundle smoothing";
    public const string BundleIntegration2 = "Bundle integration";
    public const string RemoveLabelOverlaps = "Remove label overlaps";
}
}
