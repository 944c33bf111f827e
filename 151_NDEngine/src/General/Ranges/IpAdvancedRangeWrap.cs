/*
 * Enumerates IPv4 addresses from a pattern of four dot-separated sections. Each section is a
 * number from 0 to 255, a bracketed range such as [1-20], or * for 0 to 255. Parsing builds one
 * section object per octet, holding its bounds and a cursor. MoveFirst puts every cursor at its
 * start, and MoveNext advances them like an odometer, with the last octet turning fastest.
 * IsCovered reparses its argument with the same grammar and checks it section by section.
 */
using NDEngine.Utils;
using System;
using System.Text.RegularExpressions;

namespace NDEngine.General.Ranges
{
    public class IpAdvancedRangeWrap : IIpAddressRange
    {
        private bool _endOfRange;

        /// <summary>
        /// One entry per octet, index 0 being the leftmost; only Parse and TryParse create
        /// instances, and they return one only after ParseRange has filled all four.
        /// </summary>
        private readonly IpSectionRange[] _sectionRanges = new IpSectionRange[4];
        
        private IpAdvancedRangeWrap()
        {
        }

        /// <summary>
        /// Throws a plain Exception naming the input when the pattern is rejected; TryParse is the
        /// non-throwing form and sets its out value to null on failure.
        /// </summary>
        public static IpAdvancedRangeWrap Parse(string rangeStr)
        {
            var advancedRange = new IpAdvancedRangeWrap();
            if (!advancedRange.ParseRange(rangeStr))
            {
                throw new Exception("Advanced Range: Invalid string: " + rangeStr);
            }

            return advancedRange;
        }

        public static bool TryParse(string rangeStr, out IpAdvancedRangeWrap retRange)
        {
            var advancedRange = new IpAdvancedRangeWrap();
            var parseSucceeded = advancedRange.ParseRange(rangeStr);
            retRange = parseSucceeded ? advancedRange : null;
            return parseSucceeded;
        }

        public virtual void MoveFirst()
        {
            _endOfRange = false;
            foreach (var sectionRange in _sectionRanges)
            {
                sectionRange._current = sectionRange._from;
            }
        }

        public virtual bool MoveNext()
        {
            if (_sectionRanges[3]._current < _sectionRanges[3]._to)
            {
                _sectionRanges[3]._current++;
            }
            else
            {
                _sectionRanges[3]._current = _sectionRanges[3]._from;
                if (_sectionRanges[2]._current < _sectionRanges[2]._to)
                {
                    _sectionRanges[2]._current++;
                }
                else
                {
                    _sectionRanges[2]._current = _sectionRanges[2]._from;
                    if (_sectionRanges[1]._current < _sectionRanges[1]._to)
                    {
                        _sectionRanges[1]._current++;
                    }
                    else
                    {
                        _sectionRanges[1]._current = _sectionRanges[1]._from;
                        if (_sectionRanges[0]._current < _sectionRanges[0]._to)
                        {
                            _sectionRanges[0]._current++;
                        }
                        else
                        {
                            // Set only when every section has reached its end; MoveFirst
                            // clears it.
                            _endOfRange = true;
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public virtual bool IsFirst()
        {
            for (var i = 0; i < 4; ++i)
            {
                if (_sectionRanges[i]._current != _sectionRanges[i]._from)
                {
                    return false;
                }
            }

            return true;
        }

        public virtual bool IsEndOfRange()
        {
            return _endOfRange;
        }

        public virtual string GetCurrentAddress()
        {
            return $"{_sectionRanges[0]._current}.{_sectionRanges[1]._current}.{_sectionRanges[2]._current}.{_sectionRanges[3]._current}";
        }

        /// <summary>
        /// Product of the section widths: 10.0.[1-2].* gives 1 × 1 × 2 × 256 = 512.
        /// </summary>
        public int GetSize()
        {
            var size = 1;
            for (var i = 0; i < 4; ++i)
            {
                size *= _sectionRanges[i]._to - _sectionRanges[i]._from + 1;
            }
            return size;
        }

        private bool IsIpNumeric(string str)
        {
            var isNumeric = false;
            int res;
            if (int.TryParse(str, out res))
            {
                isNumeric = !(res < 0) && !(res > 255);
            }

            return isNumeric;
        }

        /// <summary>
        /// Requires exactly four parts after splitting on '.', so 10.0.1 and 10.0.1.2.3 both fail.
        /// Each part is tried as a bracketed range, then as a number, then as *. The first match
        /// sets the section's bounds and starts its cursor at the lower bound; any other text
        /// returns false.
        /// </summary>
        private bool ParseRange(string rangeStr)
        {
            var rangeSplits = rangeStr.Split('.');
            if (rangeSplits.Length != 4)
            {
                return false;
            }

            for (var i = 0; i < rangeSplits.Length; ++i)
            {
                int from;
                int to;
                if (IsInnerRangeFormat(rangeSplits[i], out from, out to))
                {
                    _sectionRanges[i] = new IpSectionRange(from, to, from);
                }
                else if (IsIpNumeric(rangeSplits[i]))
                {
                    var ipNumSection = int.Parse(rangeSplits[i]);
                    _sectionRanges[i] = new IpSectionRange(ipNumSection, ipNumSection, ipNumSection);

                }
                else if (rangeSplits[i] == "*")
                {
                    _sectionRanges[i] = new IpSectionRange(0, 255, 0);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Matches [from-to] with one to three digits on each side. Both values must be 0 to 255
        /// and from must be strictly below to, so [5-5] and [9-3] are rejected here. They then fail
        /// the other two formats as well, so the whole parse fails. The out values are zeroed first
        /// so they are defined on every return.
        /// </summary>
        private bool IsInnerRangeFormat(string str, out int from, out int to)
        {
            from = to = 0;

            var regExPattern = @"^\[(?<From>\d{1,3})-(?<To>\d{1,3})\]$";
            var regEx = new Regex(regExPattern);
            var match = regEx.Match(str);

            if (match.Success)
            {
                var fromStr = match.Groups["From"].Value;
                from = int.Parse(fromStr);
                if (from >= 0 && from <= 255)
                {
                    var toStr = match.Groups["To"].Value;
                    to = int.Parse(toStr);
                    if (to >= 0 && to <= 255 && from < to)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool IsCovered(string ip)
        {
            var ipRange = new IpAdvancedRangeWrap();
            if (!ipRange.ParseRange(ip))
            {
                return false;
            }
            if (ipRange._sectionRanges == null || _sectionRanges == null || ipRange._sectionRanges.Length != _sectionRanges.Length)
            {
                return false;
            }

            for (var ind = 0; ind < _sectionRanges.Length; ind++)
            {
                if (!IpUtils.IsBetween(ipRange._sectionRanges[ind]._from, _sectionRanges[ind]._from,
                        _sectionRanges[ind]._to))
                {
                    return false;
                }
                if (!IpUtils.IsBetween(ipRange._sectionRanges[ind]._to, _sectionRanges[ind]._from,
                        _sectionRanges[ind]._to))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inclusive bounds of one octet, plus the cursor that MoveFirst and MoveNext move between
        /// them.
        /// </summary>
        private class IpSectionRange
        {
            internal int _from;
            internal int _to;
            internal int _current;

            internal IpSectionRange(int from, int to, int current)
            {
                _from = from;
                _to = to;
                _current = current;
            }

            public override string ToString()
            {
                return $"[{_from}-{_to}] ({_current})";
            }
        }
    }
}
