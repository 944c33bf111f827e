using IKVM.Runtime;
using com.soldetro.util;

namespace com.soldetro.common
{
/// <summary>
/// State and mode codes are small integers. States run from 0 to 3 and modes from 0 to 5.
/// </summary>
public interface IStateHolder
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
}
