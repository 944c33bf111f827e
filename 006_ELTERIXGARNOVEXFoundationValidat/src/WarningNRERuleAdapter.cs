/*
 * Declares numbered subclasses of NreValidationRuleAdapter that differ only in the HandledIndex
 * each one assigns. Classes 2 through 70 each set HandledIndex to the number in their name, inside
 * a parameterless constructor that runs after the base constructor. WarningNRERule1 declares no
 * constructor and keeps whatever HandledIndex the base class leaves. No class here adds members or
 * overrides behaviour.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// The class has no body. Its implicit parameterless constructor only calls the base
    /// constructor, so HandledIndex keeps the value set by the base class.
    /// </summary>
    public class WarningNRERule1 : NreValidationRuleAdapter
    {
    }

    public class WarningNRERule2 : NreValidationRuleAdapter
    {
        /// <summary>
        /// The explicit base() call runs before the assignment, so 2 replaces any value the base
        /// constructor put in HandledIndex.
        /// </summary>
        public WarningNRERule2() : base()
        {
            HandledIndex = 2;
        }
    }

    /// <summary>
    /// This class has the same shape as WarningNRERule2; only the assigned number changes, and it
    /// matches the suffix of the class name.
    /// </summary>
    public class WarningNRERule3 : NreValidationRuleAdapter
    {
        public WarningNRERule3() : base()
        {
            HandledIndex = 3;
        }
    }

    public class WarningNRERule4 : NreValidationRuleAdapter
    {
        public WarningNRERule4() : base()
        {
            // HandledIndex must be writable from a subclass, or this assignment would not compile.
            HandledIndex = 4;
        }
    }

    public class WarningNRERule5 : NreValidationRuleAdapter
    {
        public WarningNRERule5() : base()
        {
            HandledIndex = 5;
        }
    }

    /// <summary>
    /// Each numbered class is a distinct type with a public parameterless constructor, so it can be
    /// created with new or from its type alone.
    /// </summary>
    public class WarningNRERule6 : NreValidationRuleAdapter
    {
        public WarningNRERule6() : base()
        {
            HandledIndex = 6;
        }
    }

    public class WarningNRERule7 : NreValidationRuleAdapter
    {
        public WarningNRERule7() : base()
        {
            HandledIndex = 7;
        }
    }

    public class WarningNRERule8 : NreValidationRuleAdapter
    {
        public WarningNRERule8() : base()
        {
            HandledIndex = 8;
        }
    }

    public class WarningNRERule9 : NreValidationRuleAdapter
    {
        public WarningNRERule9() : base()
        {
            HandledIndex = 9;
        }
    }

    /// <summary>
    /// Across the file, no two classes assign the same number, and the values run without gaps from
    /// 2 to 70.
    /// </summary>
    public class WarningNRERule10 : NreValidationRuleAdapter
    {
        public WarningNRERule10() : base()
        {
            HandledIndex = 10;
        }
    }

    public class WarningNRERule11 : NreValidationRuleAdapter
    {
        public WarningNRERule11() : base()
        {
            HandledIndex = 11;
        }
    }

    public class WarningNRERule12 : NreValidationRuleAdapter
    {
        public WarningNRERule12() : base()
        {
            HandledIndex = 12;
        }
    }

    public class WarningNRERule13 : NreValidationRuleAdapter
    {
        public WarningNRERule13() : base()
        {
            HandledIndex = 13;
        }
    }

    public class WarningNRERule14 : NreValidationRuleAdapter
    {
        public WarningNRERule14() : base()
        {
            HandledIndex = 14;
        }
    }

    public class WarningNRERule15 : NreValidationRuleAdapter
    {
        public WarningNRERule15() : base()
        {
            HandledIndex = 15;
        }
    }

    /// <summary>
    /// To add another class, copy this pattern with the next number. Nothing checks that the suffix
    /// and the value agree, so a copy whose number was not updated would share an index with its
    /// source.
    /// </summary>
    public class WarningNRERule16 : NreValidationRuleAdapter
    {
        public WarningNRERule16() : base()
        {
            HandledIndex = 16;
        }
    }

    public class WarningNRERule17 : NreValidationRuleAdapter
    {
        public WarningNRERule17() : base()
        {
            HandledIndex = 17;
        }
    }

    public class WarningNRERule18 : NreValidationRuleAdapter
    {
        public WarningNRERule18() : base()
        {
            HandledIndex = 18;
        }
    }

    public class WarningNRERule19 : NreValidationRuleAdapter
    {
        public WarningNRERule19() : base()
        {
            HandledIndex = 19;
        }
    }

    public class WarningNRERule20 : NreValidationRuleAdapter
    {
        public WarningNRERule20() : base()
        {
            HandledIndex = 20;
        }
    }

    public class WarningNRERule21 : NreValidationRuleAdapter
    {
        public WarningNRERule21() : base()
        {
            HandledIndex = 21;
        }
    }

    /// <summary>
    /// Like its neighbours, this class adds no members; all of its behaviour comes from
    /// NreValidationRuleAdapter.
    /// </summary>
    public class WarningNRERule22 : NreValidationRuleAdapter
    {
        public WarningNRERule22() : base()
        {
            HandledIndex = 22;
        }
    }

    public class WarningNRERule23 : NreValidationRuleAdapter
    {
        public WarningNRERule23() : base()
        {
            HandledIndex = 23;
        }
    }

    public class WarningNRERule24 : NreValidationRuleAdapter
    {
        public WarningNRERule24() : base()
        {
            HandledIndex = 24;
        }
    }

    public class WarningNRERule25 : NreValidationRuleAdapter
    {
        public WarningNRERule25() : base()
        {
            HandledIndex = 25;
        }
    }

    public class WarningNRERule26 : NreValidationRuleAdapter
    {
        public WarningNRERule26() : base()
        {
            HandledIndex = 26;
        }
    }

    public class WarningNRERule27 : NreValidationRuleAdapter
    {
        public WarningNRERule27() : base()
        {
            HandledIndex = 27;
        }
    }

    public class WarningNRERule28 : NreValidationRuleAdapter
    {
        public WarningNRERule28() : base()
        {
            HandledIndex = 28;
        }
    }

    /// <summary>
    /// The value is a fixed constant, set once when the instance is constructed.
    /// </summary>
    public class WarningNRERule29 : NreValidationRuleAdapter
    {
        public WarningNRERule29() : base()
        {
            HandledIndex = 29;
        }
    }

    public class WarningNRERule30 : NreValidationRuleAdapter
    {
        public WarningNRERule30() : base()
        {
            HandledIndex = 30;
        }
    }

    public class WarningNRERule31 : NreValidationRuleAdapter
    {
        public WarningNRERule31() : base()
        {
            HandledIndex = 31;
        }
    }

    public class WarningNRERule32 : NreValidationRuleAdapter
    {
        public WarningNRERule32() : base()
        {
            HandledIndex = 32;
        }
    }

    public class WarningNRERule33 : NreValidationRuleAdapter
    {
        public WarningNRERule33() : base()
        {
            HandledIndex = 33;
        }
    }

    public class WarningNRERule34 : NreValidationRuleAdapter
    {
        public WarningNRERule34() : base()
        {
            HandledIndex = 34;
        }
    }

    public class WarningNRERule35 : NreValidationRuleAdapter
    {
        public WarningNRERule35() : base()
        {
            HandledIndex = 35;
        }
    }

    /// <summary>
    /// This class follows the same pattern: the base constructor runs first, then the suffix number
    /// is stored.
    /// </summary>
    public class WarningNRERule36 : NreValidationRuleAdapter
    {
        public WarningNRERule36() : base()
        {
            HandledIndex = 36;
        }
    }

    public class WarningNRERule37 : NreValidationRuleAdapter
    {
        public WarningNRERule37() : base()
        {
            HandledIndex = 37;
        }
    }

    public class WarningNRERule38 : NreValidationRuleAdapter
    {
        public WarningNRERule38() : base()
        {
            HandledIndex = 38;
        }
    }

    public class WarningNRERule39 : NreValidationRuleAdapter
    {
        public WarningNRERule39() : base()
        {
            HandledIndex = 39;
        }
    }

    public class WarningNRERule40 : NreValidationRuleAdapter
    {
        public WarningNRERule40() : base()
        {
            HandledIndex = 40;
        }
    }

    public class WarningNRERule41 : NreValidationRuleAdapter
    {
        public WarningNRERule41() : base()
        {
            HandledIndex = 41;
        }
    }

    public class WarningNRERule42 : NreValidationRuleAdapter
    {
        public WarningNRERule42() : base()
        {
            HandledIndex = 42;
        }
    }

    public class WarningNRERule43 : NreValidationRuleAdapter
    {
        public WarningNRERule43() : base()
        {
            HandledIndex = 43;
        }
    }

    /// <summary>
    /// The number assigned here equals the class-name suffix, as it does for every class from 2
    /// onward.
    /// </summary>
    public class WarningNRERule44 : NreValidationRuleAdapter
    {
        public WarningNRERule44() : base()
        {
            HandledIndex = 44;
        }
    }

    public class WarningNRERule45 : NreValidationRuleAdapter
    {
        public WarningNRERule45() : base()
        {
            HandledIndex = 45;
        }
    }

    public class WarningNRERule46 : NreValidationRuleAdapter
    {
        public WarningNRERule46() : base()
        {
            HandledIndex = 46;
        }
    }

    public class WarningNRERule47 : NreValidationRuleAdapter
    {
        public WarningNRERule47() : base()
        {
            HandledIndex = 47;
        }
    }

    public class WarningNRERule48 : NreValidationRuleAdapter
    {
        public WarningNRERule48() : base()
        {
            HandledIndex = 48;
        }
    }

    public class WarningNRERule49 : NreValidationRuleAdapter
    {
        public WarningNRERule49() : base()
        {
            HandledIndex = 49;
        }
    }

    public class WarningNRERule50 : NreValidationRuleAdapter
    {
        public WarningNRERule50() : base()
        {
            HandledIndex = 50;
        }
    }

    public class WarningNRERule51 : NreValidationRuleAdapter
    {
        public WarningNRERule51() : base()
        {
            HandledIndex = 51;
        }
    }

    /// <summary>
    /// The only difference from neighbouring classes is the constant passed to HandledIndex.
    /// </summary>
    public class WarningNRERule52 : NreValidationRuleAdapter
    {
        public WarningNRERule52() : base()
        {
            HandledIndex = 52;
        }
    }

    public class WarningNRERule53 : NreValidationRuleAdapter
    {
        public WarningNRERule53() : base()
        {
            HandledIndex = 53;
        }
    }

    public class WarningNRERule54 : NreValidationRuleAdapter
    {
        public WarningNRERule54() : base()
        {
            HandledIndex = 54;
        }
    }

    public class WarningNRERule55 : NreValidationRuleAdapter
    {
        public WarningNRERule55() : base()
        {
            HandledIndex = 55;
        }
    }

    public class WarningNRERule56 : NreValidationRuleAdapter
    {
        public WarningNRERule56() : base()
        {
            HandledIndex = 56;
        }
    }

    public class WarningNRERule57 : NreValidationRuleAdapter
    {
        public WarningNRERule57() : base()
        {
            HandledIndex = 57;
        }
    }

    public class WarningNRERule58 : NreValidationRuleAdapter
    {
        public WarningNRERule58() : base()
        {
            HandledIndex = 58;
        }
    }

    public class WarningNRERule59 : NreValidationRuleAdapter
    {
        public WarningNRERule59() : base()
        {
            HandledIndex = 59;
        }
    }

    /// <summary>
    /// Keeps the same pattern: the base constructor runs, then the class-name number is assigned to
    /// HandledIndex.
    /// </summary>
    public class WarningNRERule60 : NreValidationRuleAdapter
    {
        public WarningNRERule60() : base()
        {
            HandledIndex = 60;
        }
    }

    public class WarningNRERule61 : NreValidationRuleAdapter
    {
        public WarningNRERule61() : base()
        {
            HandledIndex = 61;
        }
    }

    public class WarningNRERule62 : NreValidationRuleAdapter
    {
        public WarningNRERule62() : base()
        {
            HandledIndex = 62;
        }
    }

    public class WarningNRERule63 : NreValidationRuleAdapter
    {
        public WarningNRERule63() : base()
        {
            HandledIndex = 63;
        }
    }

    public class WarningNRERule64 : NreValidationRuleAdapter
    {
        public WarningNRERule64() : base()
        {
            HandledIndex = 64;
        }
    }

    public class WarningNRERule65 : NreValidationRuleAdapter
    {
        public WarningNRERule65() : base()
        {
            HandledIndex = 65;
        }
    }

    public class WarningNRERule66 : NreValidationRuleAdapter
    {
        public WarningNRERule66() : base()
        {
            HandledIndex = 66;
        }
    }

    public class WarningNRERule67 : NreValidationRuleAdapter
    {
        public WarningNRERule67() : base()
        {
            HandledIndex = 67;
        }
    }

    public class WarningNRERule68 : NreValidationRuleAdapter
    {
        public WarningNRERule68() : base()
        {
            HandledIndex = 68;
        }
    }

    public class WarningNRERule69 : NreValidationRuleAdapter
    {
        public WarningNRERule69() : base()
        {
            HandledIndex = 69;
        }
    }

    /// <summary>
    /// Last class in the run; its value, 70, is the highest HandledIndex assigned in this file.
    /// </summary>
    public class WarningNRERule70 : NreValidationRuleAdapter
    {
        public WarningNRERule70() : base()
        {
            HandledIndex = 70;
        }
    }
}
