using IKVM.Runtime;
using com.soldetro.util;

namespace com.soldetro.common
{
/// <summary>
/// State and mode codes are small integers. States run from 0 to 3 and modes from 0 to 5.
/// </summary>
public interface IStateHolder
{

    bool IsActive();

    int GetLevel();

    /// <summary>
    /// Applies this holder's state to the given constraint system.
    /// </summary>
    void Apply(ConstraintSystem constraintSystem);

    bool IsLocked();

    bool IsVisible();

    bool IsValid2();

    bool IsReady();
}

/// <summary>
/// The constants of IStateHolder, kept beside it as IKVM keeps Java interface fields (Name__Fields),
/// since an interface here can hold no constants.
/// </summary>
public static class IStateHolder__Fields
{
    public const int StateZero  = 0;
    public const int StateOne = 1;
    public const int StateTwo = 2;
    public const int StateThree = 3;

    public const int ModeZero = 0;
    public const int ModeOne = 1;
    public const int ModeTwo = 2;
    public const int ModeThree = 3;
    public const int ModeFour = 4;
    public const int ModeFive = 5;
}
}
