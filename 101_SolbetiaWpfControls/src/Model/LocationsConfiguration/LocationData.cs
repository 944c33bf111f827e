/*
 * Describes a postal location and the role it serves. LocationTypeOptions lists the roles, and
 * LocationData keeps country, state, name, type and address lines as dependency properties marked
 * DataMember. Copy and the copy constructor duplicate another location using fresh Country and
 * State objects, and Clear resets to an empty state. Equals and Contains hand the
 * property-by-property comparison to ZenraFen.DXUtils. ToString and GetFullDescription build two
 * different multi-line texts, and UpdateLocationType and GetLocationType convert LocationType to
 * and from its enum name.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Utils;
using System.Runtime.Serialization;

namespace Solbetia.WpfControls.Model.LocationsConfiguration
{
    [DataContract]
    public enum LocationTypeOptions
    {
        Install,
        Shipping,
        Sold,
        Billing,
        Secure,
        General,
        GenInternet,
        ToBeDetermined,
        Default
    }
    [DataContract]
    public class LocationData : DependencyObject
    {
        public static readonly DependencyProperty CountryProperty =
          DependencyProperty.Register("Country", typeof(Country), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public Country Country
        {
            get { return (Country)GetValue(CountryProperty); }
            set { SetValue(CountryProperty, value); }
        }

        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register("State", typeof(State), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public State State
        {
            get { return (State)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public static readonly DependencyProperty NameProperty =
          DependencyProperty.Register("Name", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Nullable so that a location can have no type; Clear and UpdateLocationType use null for
        /// that case, and an unset property reads null.
        /// </summary>
        public static readonly DependencyProperty LocationTypeProperty =
          DependencyProperty.Register("LocationType", typeof(LocationTypeOptions?), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public LocationTypeOptions? LocationType
        {
            get { return (LocationTypeOptions?)GetValue(LocationTypeProperty); }
            set { SetValue(LocationTypeProperty, value); }
        }

        public static readonly DependencyProperty CityProperty =
           DependencyProperty.Register("City", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string City
        {
            get { return (string)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        public static readonly DependencyProperty StreetLine1Property =
          DependencyProperty.Register("StreetLine1", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string StreetLine1
        {
            get { return (string)GetValue(StreetLine1Property); }
            set { SetValue(StreetLine1Property, value); }
        }

        public static readonly DependencyProperty StreetLine2Property =
           DependencyProperty.Register("StreetLine2", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string StreetLine2
        {
            get { return (string)GetValue(StreetLine2Property); }
            set { SetValue(StreetLine2Property, value); }
        }

        public static readonly DependencyProperty ZipCodeProperty =
           DependencyProperty.Register("ZipCode", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string ZipCode
        {
            get { return (string)GetValue(ZipCodeProperty); }
            set { SetValue(ZipCodeProperty, value); }
        }

        public static readonly DependencyProperty BuildingProperty =
          DependencyProperty.Register("Building", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string Building
        {
            get { return (string)GetValue(BuildingProperty); }
            set { SetValue(BuildingProperty, value); }
        }

        public static readonly DependencyProperty FloorProperty =
          DependencyProperty.Register("Floor", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string Floor
        {
            get { return (string)GetValue(FloorProperty); }
            set { SetValue(FloorProperty, value); }
        }

        public static readonly DependencyProperty ClosetProperty =
            DependencyProperty.Register("Closet", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string Closet
        {
            get { return (string)GetValue(ClosetProperty); }
            set { SetValue(ClosetProperty, value); }
        }

        public static readonly DependencyProperty AddressNotesProperty =
            DependencyProperty.Register("AddressNotes", typeof(string), typeof(LocationData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        [DataMember]
        public string AddressNotes
        {
            get { return (string)GetValue(AddressNotesProperty); }
            set { SetValue(AddressNotesProperty, value); }
        }

        /// <summary>
        /// Visible has no DataMember attribute, so it is not serialized; Copy carries it over and
        /// Clear sets it to true.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(LocationData));

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        /// <summary>
        /// Description is a plain property with no DataMember attribute, and neither Copy nor Clear
        /// touches it.
        /// </summary>
        public string Description { get; set; }

        public LocationData()
        {

        }

        public LocationData(LocationData other)
        {
            Copy(other);
        }

        /// <summary>
        /// Copies every dependency property from other. Country and State get new instances built
        /// from the source's codes and names, so a later edit to one location's Country or State
        /// object does not reach the other. When other's Country or State is null, this location
        /// keeps its current value instead of becoming null.
        /// </summary>
        public void Copy(LocationData other)
        {
            Name = other.Name;
            LocationType = other.LocationType;
            if (other.Country != null)
                Country = new Country(other.Country.CountryCode, other.Country.CountryName);

            if (other.State != null)
                State = new State(other.State.StateCode, other.State.StateName);

            City = other.City;
            StreetLine1 = other.StreetLine1;
            StreetLine2 = other.StreetLine2;
            ZipCode = other.ZipCode;
            Building = other.Building;
            Floor = other.Floor;
            Closet = other.Closet;
            AddressNotes = other.AddressNotes;
            Visible = other.Visible;
        }

        /// <summary>
        /// Resets every field except that Country becomes a Country with an empty code and name
        /// rather than null, and Visible becomes true.
        /// </summary>
        public void Clear()
        {
            Name = null;
            LocationType = null;
            Country = new Country(string.Empty, string.Empty);
            State = null;
            City = null;
            StreetLine1 = null;
            StreetLine2 = null;
            ZipCode = null;
            Building = null;
            Floor = null;
            Closet = null;
            AddressNotes = null;
            Visible = true;
        }

        /// <summary>
        /// Hides object.Equals instead of overriding it, so only calls made through a
        /// LocationData-typed reference reach this method. Collections and calls through object
        /// still use reference equality. A null or non-LocationData argument returns false;
        /// otherwise the result comes from DXUtils.PropertiesWithValuesEquals with both flags
        /// false.
        /// </summary>
        public new bool Equals(object obj)
        {
            LocationData ld = obj as LocationData;
            if (ld == null)
                return false;

            bool result = ZenraFen.DXUtils.PropertiesWithValuesEquals(this, ld, false, false);
            return result;
        }

        /// <summary>
        /// Uses the same null and type guard as Equals, but calls
        /// DXUtils.PropertiesWithValuesContains with its last flag set to true.
        /// </summary>
        public bool Contains(object obj)
        {
            LocationData ld = obj as LocationData;
            if (ld == null)
                return false;

            bool result = ZenraFen.DXUtils.PropertiesWithValuesContains(this, ld, false, true);
            return result;
        }

        /// <summary>
        /// Builds display text in a fixed layout: name, type, street and city, state and zip, then
        /// country and building details. For example, Name "Depot", type Shipping, StreetLine1 "5
        /// Road", City "Town", ZipCode "100" and country name "Land" give the lines "Depot ",
        /// "Shippingtype", "5 Road Town", " 100" and "    Land". A line break always follows the
        /// name position, so an empty Name produces a blank first line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder descSB = new StringBuilder();
            if (!string.IsNullOrEmpty(Name))
                descSB.Append(Name).Append(" ");
            descSB.Append(Environment.NewLine);
            // A null LocationType prints as an empty string, so this line reads just "type".
            descSB.Append(LocationType.ToString() + "type").Append(Environment.NewLine);
            if (!string.IsNullOrEmpty(StreetLine1))
                descSB.Append(StreetLine1);
            if (!string.IsNullOrEmpty(StreetLine2))
                descSB.Append(" ").Append(StreetLine2);
            if (!string.IsNullOrEmpty(City))
                descSB.Append(" ").Append(City).Append(Environment.NewLine);
            if (State != null && !string.IsNullOrEmpty(State.StateName))
                descSB.Append(State.StateName);
            if (!string.IsNullOrEmpty(ZipCode))
                descSB.Append(" ").Append(ZipCode);
            descSB.Append(Environment.NewLine);
            // After Clear, Country is non-null with an empty name, so this still appends the
            // four-space indent.
            if (Country != null)
                descSB.Append("    ").Append(Country.CountryName);

            if (!string.IsNullOrEmpty(Building))
                descSB.Append(" ").Append(Building).Append(Environment.NewLine);
            if (!string.IsNullOrEmpty(Floor))
                descSB.Append(" ").Append(Floor).Append(Environment.NewLine);
            if (!string.IsNullOrEmpty(Closet))
                descSB.Append(" ").Append(Closet).Append(Environment.NewLine);
            return descSB.ToString();
        }

        /// <summary>
        /// Resets LocationType to null first, so an empty, unknown or differently cased string
        /// leaves no type. Only Install, Billing, Shipping and Sold are recognised, by an exact,
        /// case-sensitive match on the enum name. The other options, such as Secure or Default,
        /// also end up as null.
        /// </summary>
        public void UpdateLocationType(string type)
        {
            LocationType = null;
            if (string.IsNullOrEmpty(type)) return;

            if (type.Equals(LocationTypeOptions.Install.ToString()))
                LocationType = LocationTypeOptions.Install;
            if (type.Equals(LocationTypeOptions.Billing.ToString()))
                LocationType = LocationTypeOptions.Billing;
            else if (type.Equals(LocationTypeOptions.Shipping.ToString()))
                LocationType = LocationTypeOptions.Shipping;
            else if (type.Equals(LocationTypeOptions.Sold.ToString()))
                LocationType = LocationTypeOptions.Sold;
        }

        /// <summary>
        /// Returns the enum name, for example "Billing", or an empty string when LocationType is
        /// null; UpdateLocationType accepts this output back for the four types it maps.
        /// </summary>
        public string GetLocationType()
        {
            return LocationType.ToString();
        }

        /// <summary>
        /// Lists the non-empty parts one per line in this order: street lines, city, state,
        /// country, zip. Each part is followed by a line break, so the text ends with a newline and
        /// is empty when nothing is set. State and country are written as names looked up through
        /// LocationUtils from their codes, not as the stored names.
        /// </summary>
        public string GetFullDescription()
        {
            StringBuilder descSB = new StringBuilder();
            if (!string.IsNullOrEmpty(StreetLine1))
                descSB.Append(StreetLine1).Append(Environment.NewLine);
            if (!string.IsNullOrEmpty(StreetLine2))
                descSB.Append(StreetLine2).Append(Environment.NewLine);
            if (!string.IsNullOrEmpty(City))
                descSB.Append(City).Append(Environment.NewLine);
            // The state lookup reads Country.CountryCode without a null check, so a State with a
            // code requires Country to be set.
            if (State != null && !string.IsNullOrEmpty(State.StateCode))
                descSB.Append(LocationUtils.GetStateName(Country.CountryCode, State.StateCode)).Append(Environment.NewLine);
            if (Country != null && !string.IsNullOrEmpty(Country.CountryCode))
                descSB.Append(LocationUtils.GetCountryName(Country.CountryCode)).Append(Environment.NewLine);
            if (!string.IsNullOrEmpty(ZipCode))
                descSB.Append(ZipCode).Append(Environment.NewLine);
            return descSB.ToString();
        }
    }
}
