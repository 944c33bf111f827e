/*
 * Converts locations and location sets between the CCW types and the N types in both directions.
 * The location-type enum is mapped to and from fixed label strings. The set converters loop over
 * their elements and keep only non-null results. The CCW-bound set returns null when nothing
 * survives, while the N-bound set returns an object whose Locations list stays null. Because
 * unknown or missing labels fall back to InstallLocation, a round trip can change a location's
 * type.
 */
using BeldeTia.Contract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.CCWCrossContractTranslatorBase
{
    public static class TranslatorBase
    {
        #region NLocation
        /// <summary>
        /// Any enum value without a case gives a null label, and GenerateCCWLocation later reads a
        /// null label back as InstallLocation.
        /// </summary>
        static string LocationTypeToString(CCWLocationType locationType)
        {
            switch (locationType)
            {
                case CCWLocationType.InstallLocation:
                    return "Install";
                case CCWLocationType.BillingLocation:
                    return "Billing";
                case CCWLocationType.ShippingLocation:
                    return "Shipping";
                case CCWLocationType.SoldToLocation:
                    return "Sold To";
                default:
                    return null;
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive. For example, "Sold to" or "billing" fall to the
        /// default and become InstallLocation, just like a null label does.
        /// </summary>
        static CCWLocationType StringToLocationType(string locartipnStr)
        {
            if (locartipnStr == null)
                return CCWLocationType.InstallLocation;
            switch (locartipnStr)
            {
                case "Install":
                    return CCWLocationType.InstallLocation;
                case "Billing":
                    return CCWLocationType.BillingLocation;
                case "Shipping":
                    return CCWLocationType.ShippingLocation;
                case "Sold To":
                    return CCWLocationType.SoldToLocation;
                default:
                    return CCWLocationType.InstallLocation;
            }
        }

        /// <summary>
        /// The location argument must be non-null. Every address field is copied into a new nested
        /// NAddress, and the type label comes from LocationTypeToString.
        /// </summary>
        public static NLocation GenerateNLocation(CCWLocation location)
        {
            return new NLocation()
            {
                Type = new NLocationType()
                {
                    Name = LocationTypeToString(location.LocationType)
                },
                Description = location.Description,
                Address = new NAddress()
                {
                    Name = location.Name,
                    CountryCode = location.CountryCode,
                    StateOrProvince = location.StateOrProvince,
                    Street1 = location.Street1,
                    Street2 = location.Street2,
                    Street3 = location.Street3,
                    City = location.City,
                    ZipCode = location.ZipCode,
                    Building = location.Building,
                    Floor = location.Floor,
                    Room = location.Room,
                    AddressNotes = location.AddressNotes
                }
            };

        }

        /// <summary>
        /// The Locations list is created only when the first item is added, so an input with a null
        /// or empty Locations gives an NLocationSet whose Locations is null, not empty. The set
        /// argument itself must be non-null.
        /// </summary>
        public static NLocationSet GenerateNLocationSet(CCWLocationSet set)
        {
            NLocationSet locationSet = new NLocationSet();
            if (set.Locations != null)
            {
                foreach (var ccwLocation in set.Locations)
                {
                    var nLocation = GenerateNLocation(ccwLocation);
                    if (nLocation != null)
                    {
                        if(locationSet.Locations == null)
                            locationSet.Locations = new List<NLocation>();
                        locationSet.Locations.Add(nLocation);
                    }

                }
            }
            return locationSet;
        }

        /// <summary>
        /// Returns null when Address or Type is missing, and GenerateCCWLocationSet drops such
        /// entries. Type.Name goes through StringToLocationType, so an unrecognised name still
        /// yields a location, typed as InstallLocation.
        /// </summary>
        public static CCWLocation GenerateCCWLocation(NLocation location)
        {
            if (location.Address == null)
                return null;
            if (location.Type == null)
                return null;
            var locType = StringToLocationType(location.Type.Name);
            return new CCWLocation()
            { 
                LocationType = locType,
                Description = location.Description,
                CountryCode = location.Address.CountryCode,
                Name = location.Address.Name,
                StateOrProvince = location.Address.StateOrProvince,
                Street1 = location.Address.Street1,
                Street2 = location.Address.Street2,
                Street3 = location.Address.Street3,
                City = location.Address.City,
                ZipCode = location.Address.ZipCode,
                Building = location.Address.Building,
                Floor = location.Address.Floor,
                Room = location.Address.Room,
                AddressNotes = location.Address.AddressNotes
            };
        }

        /// <summary>
        /// For example, a set of two locations where one lacks an Address yields a set holding one
        /// CCWLocation; if both lack it, the result is null.
        /// </summary>
        public static CCWLocationSet GenerateCCWLocationSet(NLocationSet set)
        {
            CCWLocationSet locationSet = new CCWLocationSet();
            if (set.Locations != null)
            {
                foreach (var nLocation in set.Locations)
                {
                    var ccwLocation = GenerateCCWLocation(nLocation);
                    if (ccwLocation != null)
                    {
                        if (locationSet.Locations == null)
                            locationSet.Locations = new List<CCWLocation>();
                        locationSet.Locations.Add(ccwLocation);
                    }
                }
            }
            // Callers receive null rather than an empty set whenever no location could be
            // converted, including when the input Locations is null.
            if (locationSet.Locations == null || locationSet.Locations.Count <= 0)
                return null;
            return locationSet;
        }

        #endregion
    }
}
