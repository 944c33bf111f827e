/*
 * Builds and queries static country and state lists that turn codes into display names and back.
 * CreateCountryAndStatesData must run first; until it does, every lookup returns an empty string.
 * Country and State compare by their code and print as their name. A Country loads a flag image
 * from the application's Db\Icons\CountryFlags folder when a matching PNG exists. Failed lookups
 * are logged and yield an empty string rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Solbetia.WpfControls.Model;
using JalreTix;
using Newtonsoft.Json;

namespace Solbetia.WpfControls.Utils
{
    public class Country
    {
        /// <summary>
        /// Built from the program's startup folder, so flags resolve next to the executable
        /// whatever the current directory is.
        /// </summary>
        [JsonIgnore] string IconsFolderPath { get; } = System.Windows.Forms.Application.StartupPath + @"\Db\Icons\CountryFlags\";

        public Country(string pCode, string pName = null)
        {
            this.CountryName = string.IsNullOrEmpty(pName) ? string.Empty : pName;
            this.CountryCode = pCode;
            SetIcon();
        }
        /// <summary>
        /// Leaves CountryIcon unchanged when the code is empty or when no PNG named after the code
        /// exists in the flag folder.
        /// </summary>
        public void SetIcon()
        {

            if (string.IsNullOrEmpty(this.CountryCode))
                return;

            string flagFilePath = this.IconsFolderPath + this.CountryCode + ".png";
            if (File.Exists(flagFilePath))
                this.CountryIcon = new BitmapImage(new Uri(flagFilePath));
        }
        public override bool Equals(object obj)
        {
            var c = obj as Country;
            return c != null && this.CountryCode.Equals(c.CountryCode);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return this.CountryName;
        }

        public string CountryName { get; set; }

        public string CountryCode { get; set; }

        /// <summary>
        /// Not written to JSON, and the private IconsFolderPath is ignored too, so only the name
        /// and code are serialized.
        /// </summary>
        [JsonIgnore]
        public BitmapImage CountryIcon
        {
            get;
            set;
        }

    }

    public class State
    {
        public State(string pCode, string pName = null)
        {
            this.StateName = string.IsNullOrEmpty(pName) ? string.Empty : pName;
            this.StateCode = pCode;
        }

        public string StateName { get; set; }

        public string StateCode { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var c = obj as State;
            return c != null && this.StateCode.Equals(c.StateCode);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return this.StateName;
        }
    }

    public class LocationUtils
    {

        /// <summary>
        /// Filled by CreateCountryAndStatesData; entry 0 is a blank country with an empty code and
        /// name.
        /// </summary>
        public static List<Country> CountryList { get; private set; }
        /// <summary>
        /// Maps a country code to that country's states, with each list sorted by state code.
        /// </summary>
        public static Dictionary<string, List<State>> StateList { get; private set; }
        public static Country DefaultCountry { get; private set; }
        public static State DefaultState { get; private set; }

        /// <summary>
        /// Rebuilds the lists from the given maps; a null map leaves its list as it was. The
        /// country-map keys are sorted, and each value becomes the Country code and each key its
        /// name, so the list follows key order, with a blank entry put in front. DefaultCountry is
        /// the first entry whose code equals defaultContryCode. First throws when no entry matches
        /// or when no country list has been built.
        /// </summary>
        public static void CreateCountryAndStatesData(Dictionary<string, string> countryMap, Dictionary<string, Dictionary<string, string>> stateMap, string defaultContryCode)
        {
            if (countryMap != null)
            {
                CountryList = new List<Country>();
                List<string> mapKeys = countryMap.Keys.ToList();
                mapKeys.Sort();
                mapKeys.ForEach(item =>
              {
                  string countryName = countryMap[item].ToString();
                  CountryList.Add(new Country(countryName, item));
              });
                // The blank entry has no icon, because SetIcon returns early on an empty code.
                CountryList.Insert(0, new Country(string.Empty, string.Empty));
            }

            if (stateMap != null)
            {
                StateList = new Dictionary<string, List<State>>();
                var stateKeys = stateMap.Keys.ToList();
                stateKeys.ForEach(countryCode =>
                {
                    var states = stateMap[countryCode];
                    var stateMapKeys = states.Keys.ToList();
                    stateMapKeys.Sort();
                    List<State> stateListTmp = new List<State>();
                    stateMapKeys.ForEach(state =>
                     {
                         string stateName = states[state];
                         string stateCode = state;
                         stateListTmp.Add(new State(stateCode, stateName));
                     });
                    StateList.Add(countryCode, stateListTmp);
                });
            }
            DefaultCountry = CountryList.ToList().First(country => country.CountryCode.Equals(defaultContryCode));
            DefaultState = new State(string.Empty);
        }

        /// <summary>
        /// Returns the name of the first country with this code. It returns an empty string when
        /// the list is missing, the code is empty or nothing matches.
        /// </summary>
        public static string GetCountryName(string countryCode)
        {
            if (CountryList == null || CountryList.Count == 0 || string.IsNullOrEmpty(countryCode))
                return string.Empty;

            string countryName = string.Empty;

            // First throws InvalidOperationException when nothing matches; the catch logs it and
            // the empty default is returned.
            try
            {
                countryName = CountryList.ToList().First(country => country.CountryCode.Equals(countryCode)).CountryName;
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("LocationUtils.GetCountryName - Can not get country name");
            }

            return countryName;
        }

        /// <summary>
        /// Reverse of GetCountryName: it searches by exact, case-sensitive name and returns the
        /// matching code, or an empty string.
        /// </summary>
        public static string GetCountryCode(string countryName)
        {
            if (CountryList == null || CountryList.Count == 0 || string.IsNullOrEmpty(countryName))
                return string.Empty;

            string countryCode = string.Empty;
            try
            {
                countryCode = CountryList.ToList().First(country => country.CountryName.Equals(countryName)).CountryCode.ToString();
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("LocationUtils.GetCountryCode - Can not get country code");
            }
            return countryCode;
        }


        /// <summary>
        /// An unknown country code makes the dictionary indexer throw KeyNotFoundException. The
        /// same catch turns that into an empty result, as it does when no state has the code.
        /// </summary>
        public static string GetStateName(string countryCode, string stateCode)
        {
            if (StateList == null || StateList.Count == 0 || string.IsNullOrEmpty(countryCode) || string.IsNullOrEmpty(stateCode))
                return string.Empty;

            string stateName = string.Empty;

            try
            {
                stateName = StateList[countryCode].ToList().First(state => state.StateCode.Equals(stateCode)).StateName.ToString();
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("LocationUtils.GetStateName - Can not get state name");
            }

            return stateName;
        }
        /// <summary>
        /// Looks up by exact state name within one country's list, with the same empty-string
        /// results as GetStateName.
        /// </summary>
        public static string GetStateCode(string countryCode, string stateName)
        {
            if (StateList == null || StateList.Count == 0 || string.IsNullOrEmpty(countryCode) || string.IsNullOrEmpty(stateName))
                return string.Empty;
            string stateCode = string.Empty;
            try
            {
                stateCode = StateList[countryCode].ToList().First(state => state.StateName.Equals(stateName)).StateCode;
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("LocationUtils.GetStateCode - Can not get state code");
            }
            return stateCode;
        }

    }
}
