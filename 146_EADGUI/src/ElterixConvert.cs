using System;

namespace EADGUI
{
    /// <summary>
    /// Holds no fields; every member is static, so calls share no state and may come in any order.
    /// </summary>
    public static class ElterixConvert
    {

        /// <summary>
        /// Parses with NumberStyles.Integer under the current culture, so surrounding whitespace
        /// and a leading sign are accepted, but "12.5", "1,000", "abc" and the overflowing
        /// "99999999999" all throw and end up as 0; a null string returns 0 from Convert itself
        /// without reaching the catch.
        /// </summary>
        public static int ToInt32(string input)
        {
            try
            {
                // The result here equals what Convert would return for "0", so this branch only
                // skips the call.
                if (input == "0")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(input);
                }

            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Maps true to 1 and false to 0; Convert does not throw for a bool.
        /// </summary>
        public static int ToInt32(bool value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        public static int ToInt32(byte value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        public static int ToInt32(char value)
        {
            try
            {
                // Convert.ToInt32(char) returns the UTF-16 code unit, so '0' alone is turned into
                // 0 instead of 48, while every other character keeps its code, e.g. '1' gives 49
                // and 'A' gives 65.
                if (value == '0')
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }
            catch
            {
                return 0;
            }
        }
        public static int ToInt32(System.DateTime value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Decimal input is rounded to the nearest integer with ties going to the even neighbour,
        /// so 2.5 gives 2 and 3.5 gives 4; values outside the int range throw OverflowException and
        /// become 0.
        /// </summary>
        public static int ToInt32(decimal value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Uses the same ties-to-even rounding; 2147483647.4 gives int.MaxValue while 2147483647.5
        /// overflows and returns 0, and NaN or infinities also overflow to 0.
        /// </summary>
        public static int ToInt32(double value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// The float is widened to double before rounding, so the double overload's rounding and
        /// overflow-to-0 rules apply.
        /// </summary>
        public static int ToInt32(float value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Identity conversion; the catch is never reached.
        /// </summary>
        public static int ToInt32(int value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Values outside the int range, such as 3000000000 or -3000000000, overflow and return 0
        /// rather than wrapping.
        /// </summary>
        public static int ToInt32(long value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// value.Equals runs before Convert, so a null argument throws NullReferenceException here
        /// and is caught as 0. Only a string "0" matches that check; a boxed int 0 falls through to
        /// Convert, which returns 0 anyway. Objects without IConvertible throw InvalidCastException
        /// and return 0.
        /// </summary>
        public static int ToInt32(object value)
        {
            try
            {
                if (value.Equals("0"))
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Every sbyte fits in an int, so this never falls back to the catch.
        /// </summary>
        public static int ToInt32(sbyte value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        public static int ToInt32(short value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Values above int.MaxValue, e.g. 3000000000, overflow and return 0, so the result is
        /// never negative.
        /// </summary>
        public static int ToInt32(uint value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Only 0 through 2147483647 convert; larger values return 0.
        /// </summary>
        public static int ToInt32(ulong value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Every ushort fits in an int, so this never falls back.
        /// </summary>
        public static int ToInt32(ushort value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Conversion goes through the value's IConvertible with the given provider, so a string is
        /// parsed with that culture's number format; null gives 0 from Convert, and failures are
        /// caught as 0.
        /// </summary>
        public static int ToInt32(object value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToInt32(value, provider);
            }
            catch
            {
                return 0;

            }
        }
        /// <summary>
        /// Unlike the single-argument overload there is no "0" shortcut; parsing uses the
        /// provider's number format and null text returns 0.
        /// </summary>
        public static int ToInt32(string value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToInt32(value, provider);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// fromBase must be 2, 8, 10 or 16, otherwise Convert throws ArgumentException and 0 is
        /// returned. Outside base 10 the text is read as a 32-bit two's complement pattern, so "FF"
        /// in base 16 gives 255 but "FFFFFFFF" gives -1; base 16 also accepts a "0x" prefix.
        /// </summary>
        public static int ToInt32(string value, int fromBase)
        {
            try
            {
                return Convert.ToInt32(value, fromBase);
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Same parsing as the int string overload but over 0 to 4294967295, so "-1" and
        /// "4294967296" overflow and return 0.
        /// </summary>
        public static uint ToUInt32(string input)
        {
            try
            {
                if (input == "0")
                {
                    return (uint)0;
                }
                else
                {
                    return Convert.ToUInt32(input);
                }

            }
            catch
            {
                return (uint)0;
            }
        }
        public static uint ToUInt32(bool value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        public static uint ToUInt32(byte value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        public static uint ToUInt32(char value)
        {
            try
            {
                // '0' becomes 0 instead of its code 48; other characters return their UTF-16 code
                // unit, e.g. 'A' gives 65.
                if (value == '0')
                {
                    return (uint)0;
                }
                else
                {
                    return Convert.ToUInt32(value);
                }
            }
            catch
            {
                return (uint)0;
            }
        }

        /// <summary>
        /// Rounds ties to even first, so -0.4 rounds to 0 and converts, while -0.6 rounds to -1,
        /// overflows and returns 0.
        /// </summary>
        public static uint ToUInt32(decimal value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        public static uint ToUInt32(double value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        public static uint ToUInt32(float value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// Negative values overflow instead of keeping their bits, so -1 returns 0 rather than
        /// 4294967295.
        /// </summary>
        public static uint ToUInt32(int value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// Only 0 through 4294967295 convert; anything else returns 0.
        /// </summary>
        public static uint ToUInt32(long value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// Same null and "0" handling as the int object overload; a negative boxed number overflows
        /// and returns 0.
        /// </summary>
        public static uint ToUInt32(object value)
        {
            try
            {
                if (value.Equals("0"))
                {
                    return (uint)0;
                }
                else
                {
                    return Convert.ToUInt32(value);
                }
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// Negative values return 0 through the overflow catch, as in the short overload below.
        /// </summary>
        public static uint ToUInt32(sbyte value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        public static uint ToUInt32(short value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// Identity conversion; never falls back.
        /// </summary>
        public static uint ToUInt32(uint value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// Values above 4294967295 overflow and return 0.
        /// </summary>
        public static uint ToUInt32(ulong value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// Every ushort fits, so this never falls back.
        /// </summary>
        public static uint ToUInt32(ushort value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                return (uint)0;
            }
        }
        public static uint ToUInt32(object value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToUInt32(value, provider);
            }
            catch
            {
                return (uint)0;

            }
        }
        public static uint ToUInt32(string value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToUInt32(value, provider);
            }
            catch
            {
                return (uint)0;
            }
        }
        /// <summary>
        /// As with the int version, fromBase must be 2, 8, 10 or 16; here "FFFFFFFF" in base 16
        /// gives 4294967295.
        /// </summary>
        public static uint ToUInt32(string value, int fromBase)
        {
            try
            {
                return Convert.ToUInt32(value, fromBase);
            }
            catch
            {
                return (uint)0;
            }
        }

        //todouble
        public static double ToDouble(string input)
        {
            // Parses with the current culture, so the meaning of '.' and ',' follows its
            // separators; exponent forms like "1e3" are accepted, null returns 0, and text Convert
            // rejects is caught as 0.
            try
            {
                if (input == "0")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToDouble(input);
                }

            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// true gives 1.0 and false gives 0.0.
        /// </summary>
        public static double ToDouble(bool value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(byte value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(char value)
        {
            try
            {
                if (value == '0')
                {
                    return 0;
                }
                else
                {
                    return Convert.ToDouble(value);
                }
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(System.DateTime value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Never throws, though digits beyond double precision are rounded away.
        /// </summary>
        public static double ToDouble(decimal value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Identity; NaN and infinities pass through unchanged.
        /// </summary>
        public static double ToDouble(double value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(float value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(int value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Never throws, but large values lose precision, e.g. 9007199254740993 becomes
        /// 9007199254740992.
        /// </summary>
        public static double ToDouble(long value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// null throws in Equals and returns 0; a string other than "0" is parsed with the current
        /// culture and a boxed number goes through IConvertible.
        /// </summary>
        public static double ToDouble(object value)
        {
            try
            {
                if (value.Equals("0"))
                {
                    return 0;
                }
                else
                {
                    return Convert.ToDouble(value);
                }
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(sbyte value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(short value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(uint value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Never throws; values above 2^53 are rounded to the nearest representable double.
        /// </summary>
        public static double ToDouble(ulong value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToDouble(ushort value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// When value is a string, the provider decides the decimal and group separators, e.g.
        /// CultureInfo.InvariantCulture reads "1.5" as 1.5.
        /// </summary>
        public static double ToDouble(object value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToDouble(value, provider);
            }
            catch
            {
                return 0;

            }
        }
        /// <summary>
        /// No "0" shortcut here; null text returns 0, and text the provider cannot parse returns 0.
        /// </summary>
        public static double ToDouble(string value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToDouble(value, provider);
            }
            catch
            {
                return 0;
            }
        }

        //TO BYTE
        public static double ToByte(string input)
        {
            // The return type is double, but each value comes from Convert.ToByte or is the
            // fallback 0, so results stay within 0 to 255; "256" and "-1" overflow and return 0,
            // and null returns 0.
            try
            {
                if (input == "0")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToByte(input);
                }

            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// true gives 1 and false gives 0.
        /// </summary>
        public static double ToByte(bool value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Identity, widened to double.
        /// </summary>
        public static double ToByte(byte value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(char value)
        {
            try
            {
                // '0' returns 0 instead of 48; other characters return their code when it is 255
                // or below, e.g. 'A' gives 65, and higher codes overflow and return 0.
                if (value == '0')
                {
                    return 0;
                }
                else
                {
                    return Convert.ToByte(value);
                }
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(System.DateTime value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(decimal value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Rounds ties to even before the range check, so 254.5 gives 254 but 255.5 rounds to 256,
        /// overflows and returns 0.
        /// </summary>
        public static double ToByte(double value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(float value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Values outside 0 to 255, e.g. 300 or -1, overflow and return 0.
        /// </summary>
        public static double ToByte(int value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(long value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Same null and "0" handling as the other object overloads, then the 0 to 255 range check.
        /// </summary>
        public static double ToByte(object value)
        {
            try
            {
                if (value.Equals("0"))
                {
                    return 0;
                }
                else
                {
                    return Convert.ToByte(value);
                }
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Negative sbytes overflow and return 0; 0 to 127 pass through.
        /// </summary>
        public static double ToByte(sbyte value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(short value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(uint value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(ulong value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        public static double ToByte(ushort value)
        {
            try
            {
                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// A string value is parsed with the provider's number format, and results follow the same
        /// 0 to 255 range with 0 on failure.
        /// </summary>
        public static double ToByte(object value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToByte(value, provider);
            }
            catch
            {
                return 0;

            }
        }
        public static double ToByte(string value, System.IFormatProvider provider)
        {
            try
            {
                return Convert.ToByte(value, provider);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Accepts "address" or "address/prefix" and returns true when the address parses and the
        /// prefix fits its family. addr must not be null, because Split runs outside any try. error
        /// is assigned only on mask and parse failures; the too-many-parts path returns false with
        /// error unchanged.
        /// </summary>
        public static bool CheckIP(string addr, ref string error, bool IPv4Mode)
        {
            string ip = addr;
            string[] arrData = ip.Split(new Char[] { '/' });
            if (arrData.GetLength(0) == 0)
            {
                return false;
            }

            if (arrData.GetLength(0) > 2)
            {
                return false;
            }
            ip = arrData[0];
            // An empty address part, as in "/24", returns true without parsing or checking the
            // mask.
            if (ip == "")
                return true;
            // Without a slash the mask stays 0, which lies in both allowed ranges, so a bare
            // address is checked only for its family.
            int x = 0;
            if (arrData.GetLength(0) == 2)
            {
                try
                {
                    // Convert.ToInt32 throws on a non-numeric or overflowing prefix such as "a",
                    // which is reported as an invalid mask.
                    x = Convert.ToInt32(arrData[1]);
                }
                catch (Exception)
                {
                    error = "Invalid mask";
                    return false;
                }
            }

            // ParseIPAddress assigns error before each false it returns, so a false from this call
            // always carries a message.
            if (ParseIPAddress(ip, x, ref error, IPv4Mode) == false)
            {
                return false;
            }
            return true;
        }

        private static bool ParseIPAddress(string addr, int mask, ref string error, bool IPv4Mode)
        {
            System.Net.IPAddress ip;
            try
            {
                // Any parse failure, such as a FormatException for "abc", copies the exception
                // message into error.
                ip = System.Net.IPAddress.Parse(addr);
            }
            catch (System.ArgumentNullException e)
            {
                error = e.Message;
                return false;
            }
            catch (System.FormatException e)
            {
                error = e.Message;
                return false;
            }
            catch (System.Exception e)
            {
                error = e.Message;
                return false;
            }
            // Comparing the enum's name "InterNetwork" identifies IPv4; the other family Parse
            // returns, IPv6, takes the else branch.
            if (ip.AddressFamily.ToString() == "InterNetwork")
            {
                // With IPv4Mode false an IPv4 address is refused, and the message asks for the
                // expected IPv6 form.
                if (IPv4Mode == false)
                {
                    error = "You have entered an invalid IPv6 address. Please re enter an IPv6 address.";
                    return false;
                }
                if (mask > 32)
                {
                    error = "Mask of IPv4 address should not exceed 32";
                    return false;
                }
                // A negative prefix arrives from text such as "/-1", which Convert.ToInt32
                // accepts, so it is rejected here.
                if (mask < 0)
                {
                    error = "Invalid mask";
                    return false;
                }
            }
            else
            {
                // The mirror case: IPv4Mode true refuses an IPv6 address, and an IPv6 prefix may
                // go up to 128 bits.
                if (IPv4Mode == true)
                {
                    error = "You have entered an invalid IPv4 address. Please re enter an IPv4 address.";
                    return false;
                }
                if (mask > 128)
                {
                    error = "invalid number of mask bits";
                    return false;
                }
                if (mask < 0)
                {
                    error = "Invalid mask";
                    return false;
                }
            }

            return true;
        }
    }
}
