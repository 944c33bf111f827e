/*
 * Represents one editable row of an IP range import as start and end text. Generate turns the pair
 * into a ScopeRangeModel by trying these forms in order: a single IP or an IP-to-IP range, an
 * address with a CIDR suffix, an address with a dotted mask, and an advanced range. When nothing
 * fits it returns null and records messages keyed by property name. Each setter reruns Generate
 * only to validate, publishes the resulting messages as errors, and reports HasErrors to the
 * shared ImportRangesViewModel instance.
 */
using NDEngine;
using NDEngine.General.Ranges;
using NDEngine.Models;
using NDEngine.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace NDUIApp.WPF.ViewModels
{
    public class ImportRangeRowData : ViewModelBaseWithErrorNitification
    {
        private string _rangeStart;
        private string _rangeEnd;

        public string RangeStart
        {
            get { return _rangeStart; }
            set
            {
                if (_rangeStart != value)
                {
                    _rangeStart = value;
                    ValidateProperty(nameof(RangeStart));
                    RaisePropertyChanged(nameof(RangeStart));
                }
            }
        }

        public string RangeEnd
        {
            get { return _rangeEnd; }
            set
            {
                if (_rangeEnd != value)
                {
                    _rangeEnd = value;
                    ValidateProperty(nameof(RangeEnd));
                    RaisePropertyChanged(nameof(RangeEnd));
                }
            }
        }

        public ImportRangeRowData()
        {
        }

        /// <summary>
        /// errors may be null; failures then return null without messages. A row with both fields
        /// empty returns null and records no error, so a blank row is valid but produces no range.
        /// </summary>
        public ScopeRangeModel Generate(Dictionary<string, string> errors)
        {
            if (string.IsNullOrEmpty(RangeStart))
            {
                if (!string.IsNullOrEmpty(RangeEnd))
                {
                    errors?.Add(nameof(RangeStart), "Can't have end IP without start IP");
                }
                return null;
            }

            // A valid start with no end gives an IPToIP model with only RangeStart set.
            if (IpUtils.IsValidSeedIp(RangeStart))
            {
                if (string.IsNullOrEmpty(RangeEnd))
                {
                    return new ScopeRangeModel(NDEngine.General.ScopeRangeType.IPToIP) { RangeStart = IPAddress.Parse(RangeStart) };
                }
                else
                {
                    if (!IpUtils.IsValidSeedIp(RangeEnd))
                    {
                        errors?.Add(nameof(RangeEnd), "Should be empty or contain valid IP address");
                        return null;
                    }

                    if (IpUtils.IP2Int(RangeStart) > IpUtils.IP2Int(RangeEnd))
                    {
                        errors?.Add(nameof(RangeStart), "Start IP should be less then the end IP");
                        errors?.Add(nameof(RangeEnd), "Start IP should be less then the end IP");
                        return null;
                    }

                    return new ScopeRangeModel(NDEngine.General.ScopeRangeType.IPToIP) { RangeStart = IPAddress.Parse(RangeStart), RangeEnd = IPAddress.Parse(RangeEnd) };
                }
            }

            var cidrRegexpMatches = Regex.Match(RangeStart, @"(?<adrress>^\d{1,3}(\.\d{1,3}){3})\/(?<cidr>\d{1,2}$)");
            if (cidrRegexpMatches != null && cidrRegexpMatches.Success)
            {
                if (!string.IsNullOrEmpty(RangeEnd))
                {
                    errors?.Add(nameof(RangeEnd), "End IP should be empty when address with cidr are defined");
                    return null;
                }

                var address = cidrRegexpMatches.Groups["adrress"].Value;
                var cidr = cidrRegexpMatches.Groups["cidr"].Value;
                System.Net.IPAddress cidrIp = null;
                if (!IPAddress.TryParse(address, out cidrIp))
                {
                    errors?.Add(nameof(RangeStart), $"{address} is not of valid address format.");
                    return null;
                }

                int cidrInt = 0;
                // A suffix such as 0 fails IsBetween(…, 1, 32) and is reported as an invalid cidr.
                if (!int.TryParse(cidr, out cidrInt) || !IpUtils.IsBetween(cidrInt, 1, 32))
                {
                    errors?.Add(nameof(RangeStart), $"{cidr} is not of valid cidr.");
                    return null;
                }

                return new ScopeRangeModel(NDEngine.General.ScopeRangeType.IPToCIDR) { RangeStart = cidrIp, RangeCidr = cidrInt };
            }

            var addressAndMask = RangeStart.Split('/');
            if (addressAndMask != null && addressAndMask.Count() == 2)
            {
                if (!string.IsNullOrEmpty(RangeEnd))
                {
                    errors?.Add(nameof(RangeEnd), "End IP should be empty when address with mask are defined");
                    return null;
                }

                System.Net.IPAddress range = null;
                if (!IpUtils.IsValidSeedIp(addressAndMask[0]) || !IPAddress.TryParse(addressAndMask[0], out range))
                {
                    errors?.Add(nameof(RangeStart), $"{addressAndMask[0]} is not of valid address format.");
                    return null;
                }

                System.Net.IPAddress mask = null;
                if (!IpUtils.IsValidMask(addressAndMask[1]) || !IPAddress.TryParse(addressAndMask[1], out mask))
                {
                    errors?.Add(nameof(RangeStart), $"{addressAndMask[1]} is not of valid mask.");
                    return null;
                }

                return new ScopeRangeModel(NDEngine.General.ScopeRangeType.IPToSubnetMask) { RangeStart = range, RangeSubnetMask = mask };
            }

            // Anything else is tried as advanced range syntax. On success the raw text, not the
            // parsed wrapper, is stored in AdvancedRange.
            IpAdvancedRangeWrap advancedRange = null;
            if (IpAdvancedRangeWrap.TryParse(RangeStart, out advancedRange))
            {
                if (!string.IsNullOrEmpty(RangeEnd))
                {
                    errors?.Add(nameof(RangeEnd), "End IP should be empty when advanced range is defined");
                    return null;
                }
                return new ScopeRangeModel(NDEngine.General.ScopeRangeType.IPAdvanced) { AdvancedRange = RangeStart };
            }

            errors?.Add(nameof(RangeStart), "Value doesn't match one of possible cases: IP address, IP address with mask, IP with CIDR, advanced IP range.");
            return null;
        }

        /// <summary>
        /// Each assignment runs validation. The first one checks the start against a still-null
        /// end; the second clears those errors and rechecks the full pair.
        /// </summary>
        public ImportRangeRowData(string rangeStart, string rangeEnd)
        {
            RangeStart = rangeStart;
            RangeEnd = rangeEnd;
        }

        private void ValidateProperty(string propertyName)
        {
            // Errors are rebuilt from scratch on every change, so messages left from the other
            // field's earlier value disappear.
            _errors.Clear();

            var errors = new Dictionary<string, string>();
            if (Generate(errors) == null)
            {
                foreach (var error in errors)
                {
                    _errors[error.Key] = new List<string> { error.Value };
                }
            }

            SetHasErrors();
            // Both properties are refreshed whichever one changed, because an edit to one field
            // can add or remove messages on the other, as in the start-greater-than-end check.
            RaiseErrorsChanged(nameof(RangeStart));
            RaiseErrorsChanged(nameof(RangeEnd));
            // Skipped when no ImportRangesViewModel instance exists.
            ImportRangesViewModel.Instance?.CalculateIfHasErros(HasErrors);
        }
    }
}
