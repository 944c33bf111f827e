/*
 * Declares concrete, non-generic subclasses of NreValidationRuleAdapter that differ only in what
 * their constructors assign. Each ErrorNRERuleN from 2 to 99 sets HandledIndex to the number in
 * its own name. ErrorNRERule1 assigns nothing, and ExpandNRERule sets Expand instead. A derived
 * constructor runs after the adapter's constructor, so these assignments replace whatever the
 * adapter set by default. Each class adds no members of its own, and all behaviour comes from the
 * adapter. Adding another index means adding one more class of the same form, with the number in
 * the name and the value assigned kept equal.
 */
using System.Collections.Generic;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    //this class does nothing by itself, it only extends the other classes
    //because the dll will break (unsupported exception) if there will be a generic type
    
    #region List of rules with matching names
    public class ErrorNRERule1 : NreValidationRuleAdapter { public ErrorNRERule1() { } }
    /// <summary>
    /// The class name and the assigned index must stay in step. ErrorNRERule1 above leaves
    /// HandledIndex at the adapter's default value.
    /// </summary>
    public class ErrorNRERule2 : NreValidationRuleAdapter { public ErrorNRERule2() { HandledIndex = 2; } }
    public class ErrorNRERule3 : NreValidationRuleAdapter { public ErrorNRERule3() { HandledIndex = 3; } }
    public class ErrorNRERule4 : NreValidationRuleAdapter { public ErrorNRERule4() { HandledIndex = 4; } }
    public class ErrorNRERule5 : NreValidationRuleAdapter { public ErrorNRERule5() { HandledIndex = 5; } }
    public class ErrorNRERule6 : NreValidationRuleAdapter { public ErrorNRERule6() { HandledIndex = 6; } }
    public class ErrorNRERule7 : NreValidationRuleAdapter { public ErrorNRERule7() { HandledIndex = 7; } }
    public class ErrorNRERule8 : NreValidationRuleAdapter { public ErrorNRERule8() { HandledIndex = 8; } }
    public class ErrorNRERule9 : NreValidationRuleAdapter { public ErrorNRERule9() { HandledIndex = 9; } }
    /// <summary>
    /// From here on the index has two digits. The pattern is unchanged: the value assigned equals
    /// the number in the class name.
    /// </summary>
    public class ErrorNRERule10 : NreValidationRuleAdapter { public ErrorNRERule10() { HandledIndex = 10; } }
    public class ErrorNRERule11 : NreValidationRuleAdapter { public ErrorNRERule11() { HandledIndex = 11; } }
    public class ErrorNRERule12 : NreValidationRuleAdapter { public ErrorNRERule12() { HandledIndex = 12; } }
    public class ErrorNRERule13 : NreValidationRuleAdapter { public ErrorNRERule13() { HandledIndex = 13; } }
    public class ErrorNRERule14 : NreValidationRuleAdapter { public ErrorNRERule14() { HandledIndex = 14; } }
    public class ErrorNRERule15 : NreValidationRuleAdapter { public ErrorNRERule15() { HandledIndex = 15; } }
    public class ErrorNRERule16 : NreValidationRuleAdapter { public ErrorNRERule16() { HandledIndex = 16; } }
    public class ErrorNRERule17 : NreValidationRuleAdapter { public ErrorNRERule17() { HandledIndex = 17; } }
    public class ErrorNRERule18 : NreValidationRuleAdapter { public ErrorNRERule18() { HandledIndex = 18; } }
    public class ErrorNRERule19 : NreValidationRuleAdapter { public ErrorNRERule19() { HandledIndex = 19; } }
    public class ErrorNRERule20 : NreValidationRuleAdapter { public ErrorNRERule20() { HandledIndex = 20; } }
    public class ErrorNRERule21 : NreValidationRuleAdapter { public ErrorNRERule21() { HandledIndex = 21; } }
    public class ErrorNRERule22 : NreValidationRuleAdapter { public ErrorNRERule22() { HandledIndex = 22; } }
    public class ErrorNRERule23 : NreValidationRuleAdapter { public ErrorNRERule23() { HandledIndex = 23; } }
    public class ErrorNRERule24 : NreValidationRuleAdapter { public ErrorNRERule24() { HandledIndex = 24; } }
    public class ErrorNRERule25 : NreValidationRuleAdapter { public ErrorNRERule25() { HandledIndex = 25; } }
    public class ErrorNRERule26 : NreValidationRuleAdapter { public ErrorNRERule26() { HandledIndex = 26; } }
    public class ErrorNRERule27 : NreValidationRuleAdapter { public ErrorNRERule27() { HandledIndex = 27; } }
    public class ErrorNRERule28 : NreValidationRuleAdapter { public ErrorNRERule28() { HandledIndex = 28; } }
    public class ErrorNRERule29 : NreValidationRuleAdapter { public ErrorNRERule29() { HandledIndex = 29; } }
    public class ErrorNRERule30 : NreValidationRuleAdapter { public ErrorNRERule30() { HandledIndex = 30; } }
    public class ErrorNRERule31 : NreValidationRuleAdapter { public ErrorNRERule31() { HandledIndex = 31; } }
    public class ErrorNRERule32 : NreValidationRuleAdapter { public ErrorNRERule32() { HandledIndex = 32; } }
    public class ErrorNRERule33 : NreValidationRuleAdapter { public ErrorNRERule33() { HandledIndex = 33; } }
    public class ErrorNRERule34 : NreValidationRuleAdapter { public ErrorNRERule34() { HandledIndex = 34; } }
    public class ErrorNRERule35 : NreValidationRuleAdapter { public ErrorNRERule35() { HandledIndex = 35; } }
    public class ErrorNRERule36 : NreValidationRuleAdapter { public ErrorNRERule36() { HandledIndex = 36; } }
    public class ErrorNRERule37 : NreValidationRuleAdapter { public ErrorNRERule37() { HandledIndex = 37; } }
    public class ErrorNRERule38 : NreValidationRuleAdapter { public ErrorNRERule38() { HandledIndex = 38; } }
    public class ErrorNRERule39 : NreValidationRuleAdapter { public ErrorNRERule39() { HandledIndex = 39; } }
    public class ErrorNRERule40 : NreValidationRuleAdapter { public ErrorNRERule40() { HandledIndex = 40; } }
    public class ErrorNRERule41 : NreValidationRuleAdapter { public ErrorNRERule41() { HandledIndex = 41; } }
    public class ErrorNRERule42 : NreValidationRuleAdapter { public ErrorNRERule42() { HandledIndex = 42; } }
    public class ErrorNRERule43 : NreValidationRuleAdapter { public ErrorNRERule43() { HandledIndex = 43; } }
    public class ErrorNRERule44 : NreValidationRuleAdapter { public ErrorNRERule44() { HandledIndex = 44; } }
    public class ErrorNRERule45 : NreValidationRuleAdapter { public ErrorNRERule45() { HandledIndex = 45; } }
    public class ErrorNRERule46 : NreValidationRuleAdapter { public ErrorNRERule46() { HandledIndex = 46; } }
    public class ErrorNRERule47 : NreValidationRuleAdapter { public ErrorNRERule47() { HandledIndex = 47; } }
    public class ErrorNRERule48 : NreValidationRuleAdapter { public ErrorNRERule48() { HandledIndex = 48; } }
    public class ErrorNRERule49 : NreValidationRuleAdapter { public ErrorNRERule49() { HandledIndex = 49; } }
    public class ErrorNRERule50 : NreValidationRuleAdapter { public ErrorNRERule50() { HandledIndex = 50; } }
    public class ErrorNRERule51 : NreValidationRuleAdapter { public ErrorNRERule51() { HandledIndex = 51; } }
    public class ErrorNRERule52 : NreValidationRuleAdapter { public ErrorNRERule52() { HandledIndex = 52; } }
    public class ErrorNRERule53 : NreValidationRuleAdapter { public ErrorNRERule53() { HandledIndex = 53; } }
    public class ErrorNRERule54 : NreValidationRuleAdapter { public ErrorNRERule54() { HandledIndex = 54; } }
    public class ErrorNRERule55 : NreValidationRuleAdapter { public ErrorNRERule55() { HandledIndex = 55; } }
    public class ErrorNRERule56 : NreValidationRuleAdapter { public ErrorNRERule56() { HandledIndex = 56; } }
    public class ErrorNRERule57 : NreValidationRuleAdapter { public ErrorNRERule57() { HandledIndex = 57; } }
    public class ErrorNRERule58 : NreValidationRuleAdapter { public ErrorNRERule58() { HandledIndex = 58; } }
    public class ErrorNRERule59 : NreValidationRuleAdapter { public ErrorNRERule59() { HandledIndex = 59; } }
    public class ErrorNRERule60 : NreValidationRuleAdapter { public ErrorNRERule60() { HandledIndex = 60; } }
    public class ErrorNRERule61 : NreValidationRuleAdapter { public ErrorNRERule61() { HandledIndex = 61; } }
    public class ErrorNRERule62 : NreValidationRuleAdapter { public ErrorNRERule62() { HandledIndex = 62; } }
    public class ErrorNRERule63 : NreValidationRuleAdapter { public ErrorNRERule63() { HandledIndex = 63; } }
    public class ErrorNRERule64 : NreValidationRuleAdapter { public ErrorNRERule64() { HandledIndex = 64; } }
    public class ErrorNRERule65 : NreValidationRuleAdapter { public ErrorNRERule65() { HandledIndex = 65; } }
    public class ErrorNRERule66 : NreValidationRuleAdapter { public ErrorNRERule66() { HandledIndex = 66; } }
    public class ErrorNRERule67 : NreValidationRuleAdapter { public ErrorNRERule67() { HandledIndex = 67; } }
    public class ErrorNRERule68 : NreValidationRuleAdapter { public ErrorNRERule68() { HandledIndex = 68; } }
    public class ErrorNRERule69 : NreValidationRuleAdapter { public ErrorNRERule69() { HandledIndex = 69; } }
    public class ErrorNRERule70 : NreValidationRuleAdapter { public ErrorNRERule70() { HandledIndex = 70; } }
    public class ErrorNRERule71 : NreValidationRuleAdapter { public ErrorNRERule71() { HandledIndex = 71; } }
    public class ErrorNRERule72 : NreValidationRuleAdapter { public ErrorNRERule72() { HandledIndex = 72; } }
    public class ErrorNRERule73 : NreValidationRuleAdapter { public ErrorNRERule73() { HandledIndex = 73; } }
    public class ErrorNRERule74 : NreValidationRuleAdapter { public ErrorNRERule74() { HandledIndex = 74; } }
    public class ErrorNRERule75 : NreValidationRuleAdapter { public ErrorNRERule75() { HandledIndex = 75; } }
    public class ErrorNRERule76 : NreValidationRuleAdapter { public ErrorNRERule76() { HandledIndex = 76; } }
    public class ErrorNRERule77 : NreValidationRuleAdapter { public ErrorNRERule77() { HandledIndex = 77; } }
    public class ErrorNRERule78 : NreValidationRuleAdapter { public ErrorNRERule78() { HandledIndex = 78; } }
    public class ErrorNRERule79 : NreValidationRuleAdapter { public ErrorNRERule79() { HandledIndex = 79; } }
    public class ErrorNRERule80 : NreValidationRuleAdapter { public ErrorNRERule80() { HandledIndex = 80; } }
    public class ErrorNRERule81 : NreValidationRuleAdapter { public ErrorNRERule81() { HandledIndex = 81; } }
    public class ErrorNRERule82 : NreValidationRuleAdapter { public ErrorNRERule82() { HandledIndex = 82; } }
    public class ErrorNRERule83 : NreValidationRuleAdapter { public ErrorNRERule83() { HandledIndex = 83; } }
    public class ErrorNRERule84 : NreValidationRuleAdapter { public ErrorNRERule84() { HandledIndex = 84; } }
    public class ErrorNRERule85 : NreValidationRuleAdapter { public ErrorNRERule85() { HandledIndex = 85; } }
    public class ErrorNRERule86 : NreValidationRuleAdapter { public ErrorNRERule86() { HandledIndex = 86; } }
    public class ErrorNRERule87 : NreValidationRuleAdapter { public ErrorNRERule87() { HandledIndex = 87; } }
    public class ErrorNRERule88 : NreValidationRuleAdapter { public ErrorNRERule88() { HandledIndex = 88; } }
    public class ErrorNRERule89 : NreValidationRuleAdapter { public ErrorNRERule89() { HandledIndex = 89; } }
    public class ErrorNRERule90 : NreValidationRuleAdapter { public ErrorNRERule90() { HandledIndex = 90; } }
    public class ErrorNRERule91 : NreValidationRuleAdapter { public ErrorNRERule91() { HandledIndex = 91; } }
    public class ErrorNRERule92 : NreValidationRuleAdapter { public ErrorNRERule92() { HandledIndex = 92; } }
    public class ErrorNRERule93 : NreValidationRuleAdapter { public ErrorNRERule93() { HandledIndex = 93; } }
    public class ErrorNRERule94 : NreValidationRuleAdapter { public ErrorNRERule94() { HandledIndex = 94; } }
    public class ErrorNRERule95 : NreValidationRuleAdapter { public ErrorNRERule95() { HandledIndex = 95; } }
    public class ErrorNRERule96 : NreValidationRuleAdapter { public ErrorNRERule96() { HandledIndex = 96; } }
    public class ErrorNRERule97 : NreValidationRuleAdapter { public ErrorNRERule97() { HandledIndex = 97; } }
    public class ErrorNRERule98 : NreValidationRuleAdapter { public ErrorNRERule98() { HandledIndex = 98; } }
    /// <summary>
    /// The highest index defined. The classes cover each HandledIndex from 2 to 99 once.
    /// </summary>
    public class ErrorNRERule99 : NreValidationRuleAdapter { public ErrorNRERule99() { HandledIndex = 99; } }

    /// <summary>
    /// This class sets Expand rather than HandledIndex, so its HandledIndex keeps the adapter's
    /// default, as with ErrorNRERule1.
    /// </summary>
    public class ExpandNRERule : NreValidationRuleAdapter
    {
        public ExpandNRERule()
        {
            // The assignment happens after the adapter's constructor has run, so it overrides any
            // default value of Expand set there.
            Expand = true;
        }
    }
    #endregion
}
