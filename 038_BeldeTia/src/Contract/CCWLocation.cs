/*
 * Holds an address-like location as a data contract, copies it field by field, turns it to and
 * from XML text with XmlSerializer, and compares two locations in two ways. Equals compares the
 * address fields, the type and the ignore flag exactly, while EqualsEx and EqualName treat null
 * and empty strings as the same. CCWLocationComparer lets hash-based collections use Equals and
 * buckets by CountryCode. CCWLocationNode pairs a location with an ID string.
 */
namespace BeldeTia.Contract {
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    [DataContract]
    public class CCWLocation : IEquatable<CCWLocation> {

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Street1 { get; set; }

        [DataMember]
        public string Street2 { get; set; }

        [DataMember]
        public string Street3 { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string AddressNotes { get; set; }

        [DataMember]
        public string StateOrProvince { get; set; }

        [DataMember]
        public string ZipCode { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string Floor { get; set; }

        [DataMember]
        public string Room { get; set; }

        [DataMember]
        public string Building { get; set; }

        [DataMember]
        public CCWLocationType LocationType { get; set; }

        [DataMember]
        public bool IsIgnored { get; set; }

        /// <summary>
        /// Without DataMember, DataContractSerializer leaves this out, but XmlSerializer in
        /// Serialize still writes it as a public read-write property.
        /// </summary>
        public bool IsInherited { get; set; }

        [DataMember]
        public string Description { get; set; }

        public CCWLocation() {          
        }

        /// <summary>
        /// Copies each member except IsInherited, which keeps its default of false; a null src
        /// throws NullReferenceException on the first read.
        /// </summary>
        public CCWLocation(CCWLocation src) {
            Name = src.Name;

            Street1 = src.Street1;
            Street2 = src.Street2;
            Street3 = src.Street3;

            City = src.City;

            AddressNotes = src.AddressNotes;

            StateOrProvince = src.StateOrProvince;

            ZipCode = src.ZipCode;

            CountryCode = src.CountryCode;

            Floor = src.Floor;
  
            Room = src.Room;

            Building = src.Building;

            LocationType = src.LocationType;

            IsIgnored = src.IsIgnored;

            Description = src.Description;
        }

        /// <summary>
        /// Uses the runtime type, so a subclass instance is written with its own members; a null
        /// obj yields null rather than an exception.
        /// </summary>
        public static string Serialize(CCWLocation obj) {
            if (obj != null) {
                XmlSerializer xsSubmit = new XmlSerializer(obj.GetType());
                using (var sww = new StringWriter()) {
                    xsSubmit.Serialize(sww, obj);
                    return sww.ToString();
                }
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Reverses Serialize for CCWLocation XML; the as cast gives null instead of throwing when
        /// the result is not a CCWLocation, and malformed XML makes XmlSerializer throw
        /// InvalidOperationException.
        /// </summary>
        public static CCWLocation XmlDeserializeFromString(string objectData) {
            XmlSerializer xs = new XmlSerializer(typeof(CCWLocation));
            CCWLocation location = null;

            using (TextReader reader = new StringReader(objectData)) {
                location = xs.Deserialize(reader) as CCWLocation;
            }

            return location;
        }
      
        /// <summary>
        /// Name and Description are not compared, so two locations that differ only there are
        /// equal. Strings match exactly: Street2 null against "" gives false here but true in
        /// EqualsEx.
        /// </summary>
        public bool Equals(CCWLocation other) {
            if(other == null) {
                return false;
            }

            return Street1 == other.Street1 && Street2 == other.Street2 && Street3 == other.Street3 &&
                City == other.City && AddressNotes == other.AddressNotes &&
                StateOrProvince == other.StateOrProvince && ZipCode == other.ZipCode && CountryCode == other.CountryCode &&
                Floor == other.Floor && Room == other.Room && Building == other.Building &&
                LocationType == other.LocationType && 
                IsIgnored == other.IsIgnored;
        }

        public bool EqualsEx(CCWLocation other) {
            if (other == null) {
                return false;
            }

            return EqualsEx(Street1, other.Street1) && EqualsEx(Street2, other.Street2) && EqualsEx(Street3, other.Street3) &&
                EqualsEx(City, other.City) && EqualsEx(AddressNotes, other.AddressNotes) &&
                EqualsEx(StateOrProvince, other.StateOrProvince) && EqualsEx(ZipCode, other.ZipCode) && EqualsEx(CountryCode, other.CountryCode) &&
                EqualsEx(Floor, other.Floor) && EqualsEx(Room, other.Room) && EqualsEx(Building, other.Building) &&
                LocationType == other.LocationType && IsIgnored == other.IsIgnored;
        }

        /// <summary>
        /// Only null and "" count as one value; anything else compares ordinally and
        /// case-sensitively, so "A" and "a" still differ.
        /// </summary>
        private static bool EqualsEx(string s1, string s2) {
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2)) {
                return true;
            }

            return s1 == s2;
        }

        /// <summary>
        /// Compares only Name, with the same null-equals-empty rule, regardless of the address
        /// fields.
        /// </summary>
        public bool EqualName(CCWLocation location) {
            if (location == null) {
                return false;
            }

            return EqualsEx(Name, location.Name);
        }
                
    }

    [DataContract]
    public class CCWLocationNode {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public CCWLocation Location { get; set; }
    }

    public class CCWLocationComparer : IEqualityComparer<CCWLocation> {
        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise this defers to the strict
        /// CCWLocation.Equals, not EqualsEx.
        /// </summary>
        public bool Equals(CCWLocation x, CCWLocation y) {
            if(x == null && y == null) {
                return true;
            }

            return x != null && y != null && x.Equals(y);
        }

        /// <summary>
        /// Hashes only CountryCode, which Equals also compares, so equal locations share a bucket;
        /// a null code hashes like "". All locations in one country share a hash, so large
        /// same-country sets need many Equals calls.
        /// </summary>
        public int GetHashCode(CCWLocation obj) {
            if(obj.CountryCode != null) {
                return obj.CountryCode.GetHashCode();
            }
            return "".GetHashCode();
        }
    }
}
