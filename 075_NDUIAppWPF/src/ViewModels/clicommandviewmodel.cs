/*
 * Holds one editable CLI command and its feature criteria for data binding, converting between
 * view properties and the wrapper's CliCommand and CliFeatureCriteria types. The constructor
 * copies an existing command and criteria into properties, putting defaults in place of nulls, and
 * Generate builds a new CliCommand from the current fields. Each validated setter calls
 * ValidateProperty, which rebuilds that property's entry in the shared _errors dictionary,
 * recomputes HasErrors, raises ErrorsChanged and notifies the owning Container.
 */
using System.Collections.Generic;
using System.Linq;

namespace NDUIApp.WPF.ViewModels
{
using System;

public class CliCommandViewModel : ViewModelBaseWithErrorNitification
{
    #region Private Fields

    private string commandText;

    private bool isActive;
    private bool isPriveleged;
    private bool isStoreToDisk;
    private string sysOIDs;
    private string osType;
    private string vendor;
    private string attributeName;

    #endregion Private Fields

    #region Constructors


    /// <summary>
    /// Produces a blank command: empty text and attribute name, IsActive true, the other flags
    /// false and SysOIDs set to the default prefix, so CommandText and AttributeName start with
    /// errors and HasErrors is true.
    /// </summary>
    public CliCommandViewModel() : this(null, null)
    {

    }

    public CliCommandViewModel(CSAWrapper.Cli.CliCommand cliCommand, CSAWrapper.Cli.CliFeatureCriteria cliFeatureCriteria)
    {
        CommandText = cliCommand?.Command != null ? cliCommand.Command : string.Empty;
        IsActive = cliCommand != null ? cliCommand.IsActive : true;
        IsPriveleged = cliCommand != null ? cliCommand.IsPrivileged : false;
        IsStoreToDisk = cliCommand != null ? cliCommand.IsStoreToDisk : false;
        // Multiple OIDs are joined with ';', the same separator that Generate and ValidateProperty
        // split on; with no list the field starts at the default prefix, which validation skips.
        SysOIDs = cliFeatureCriteria?.SysObjIdsList != null ? string.Join(";", cliFeatureCriteria.SysObjIdsList) : "1.3.6.1.4.1.";
        // OsType is written straight to the field, so its setter's validation and change
        // notification do not run here; the explicit ValidateProperty call below covers it.
        osType = cliFeatureCriteria?.OsType != null ? cliFeatureCriteria.OsType : string.Empty;
        Vendor = cliFeatureCriteria?.Vendor != null ? cliFeatureCriteria.Vendor : string.Empty;
        AttributeName = cliCommand?.AttributeName != null ? cliCommand.AttributeName : string.Empty;
        // Setters already validated as each value arrived, but HasErrors depends on SysOIDs,
        // OsType and Vendor together, so these calls rerun validation once every field has its
        // final value.
        ValidateProperty(nameof(CommandText));
        ValidateProperty(nameof(SysOIDs));
        ValidateProperty(nameof(OsType));
        ValidateProperty(nameof(AttributeName));
        ValidateProperty(nameof(Vendor));

  }


    #endregion Constructors

    #region Public Methods

    public CSAWrapper.Cli.CliCommand Generate()
    {
        // Without command text there is nothing to generate, and the caller gets null instead of a
        // partial command.
        if (string.IsNullOrEmpty(commandText))
        {
          return null;
        }
        CSAWrapper.Cli.CliCommand retVal = new CSAWrapper.Cli.CliCommand { Command = commandText, IsActive = isActive, IsPrivileged = isPriveleged, AttributeName = attributeName, IsStoreToDisk = isStoreToDisk};
        // Criteria are attached only when OS type or OIDs are present; a Vendor alone adds none.
        // Example: SysOIDs "1.3.6.1.4.1.5;1.3.6.1.4.1.7" becomes a two-item SysObjIdsList, and
        // because Split does not trim, any spaces typed around ';' stay in the entries.
        if (!string.IsNullOrEmpty(osType) || !string.IsNullOrEmpty(sysOIDs))
        {
          var criteria = new CSAWrapper.Cli.CliFeatureCriteria { SysObjIdsList = sysOIDs?.Split(';').ToList(), OsType = osType, Vendor = vendor};
          retVal.FeaturesCriteria.Add(criteria);
        }

        return retVal;
      }

    #endregion Public Methods

    #region Public Properties

    public string CommandText
    {
      get
      {
        return commandText;
      }

      set
      {
        if (commandText != value)
        {
          commandText = value;
          ValidateProperty(nameof(CommandText));
          RaisePropertyChanged(nameof(CommandText));
        }
      }
    }

    public bool IsActive
    {
      get
      {
        return isActive;
      }

      set
      {
        if (isActive != value)
        {
          isActive = value;
          RaisePropertyChanged(nameof(IsActive));
        }
      }
    }

    public bool IsPriveleged
    {
      get
      {
        return isPriveleged;
      }

      set
      {
        if (isPriveleged != value)
        {
          isPriveleged = value;
          RaisePropertyChanged(nameof(IsPriveleged));
        }
      }
    }

    public bool IsStoreToDisk
    {
      get
      {
        return isStoreToDisk;
      }

      set
      {
        if (isStoreToDisk != value)
        {
          isStoreToDisk = value;
          RaisePropertyChanged(nameof(IsStoreToDisk));
        }
      }
    }

    public string SysOIDs
    {
      get
      {
        return sysOIDs;
      }

      set
      {
        if (sysOIDs != value)
        {
          sysOIDs = value;
          ValidateProperty(nameof(SysOIDs));
          RaisePropertyChanged(nameof(SysOIDs));
        }
      }
    }

    public string OsType
    {
      get
      {
        return osType;
      }

      set
      {
        if (osType != value)
        {
          osType = value;
          ValidateProperty(nameof(OsType));
          RaisePropertyChanged(nameof(OsType));
        }
      }
    }

    public string AttributeName
    {
      get
      {
        return attributeName;
      }

      set
      {
        if (attributeName != value)
        {
          attributeName = value;
          ValidateProperty(nameof(AttributeName));
          RaisePropertyChanged(nameof(AttributeName));
        }
      }
    }

    public string Vendor
    {
        get
        {
            return vendor;
        }

        set
        {
            if (vendor != value)
            {
                vendor = value;
                ValidateProperty(nameof(Vendor));
                RaisePropertyChanged(nameof(Vendor));
            }
        }
    }

    /// <summary>
    /// Set by the owning collection; while it is null, as during construction, validation skips the
    /// container notification.
    /// </summary>
    public CliCommandsViewModel Container { get; internal set; }

    #endregion Public Properties

    #region Private Methods
    /// <summary>
    /// Only the named property's error entry is removed and rebuilt; entries for other properties
    /// stay until those properties are validated again.
    /// </summary>
    private void ValidateProperty(string propertyName)
    {
        if (_errors.ContainsKey(propertyName))
        {
            _errors.Remove(propertyName);
        }
        // When SysOIDs, OsType and Vendor are all empty, HasErrors is forced true even though no
        // entry for this case goes into _errors.
        bool empty = string.IsNullOrEmpty(SysOIDs) && string.IsNullOrEmpty(OsType) && string.IsNullOrEmpty(Vendor);
        if (propertyName == "CommandText" && string.IsNullOrEmpty(CommandText))
        {
            _errors[propertyName] = new List<string> { "Command Text should be set." };
        }
        if (propertyName == "AttributeName" && string.IsNullOrEmpty(AttributeName))
        {
            _errors[propertyName] = new List<string> { "Attribute Name should be set." };
        }
        if (propertyName == nameof(SysOIDs))
        {
            List<string> err = null;
            // The exact default prefix is exempt because its trailing dot would fail the pattern
            // below.
            if (!string.IsNullOrEmpty(SysOIDs) && SysOIDs != "1.3.6.1.4.1.")
            {
                // Each ';'-separated entry is trimmed and must be dotted decimal, starting with 0,
                // 1 or 2 and with no leading zeros in later arcs, and must also begin with the
                // default prefix. Example: "1.3.6.1.4.1.5" gives no message, "2.7.9" gives
                // "doesn't start with", "1.03" gives "is not OID"; messages quote the entry
                // untrimmed.
                var query = SysOIDs.Split(';').
                    Select(cur =>
                      System.Text.RegularExpressions.Regex.IsMatch(cur.Trim(), "^([0-2])((\\.0)|(\\.[1-9][0-9]*))*$") ?
                            (cur.Trim().StartsWith("1.3.6.1.4.1.") ? null : cur + " OID doesn't start with 1.3.6.1.4.1.") :
                            cur + " is not OID")
                    .Where(cur => cur != null);
                if (query.Any())
                    err = query.ToList();
            }

            if (err != null)
            {
                _errors[propertyName] = err;
            }
        }


        // HasErrors reflects errors stored for all properties, not only the one just validated.
        HasErrors = empty || _errors.Any();

        // Both notifications fire on every call, even when the error state did not change.
        RaiseErrorsChanged(propertyName);
        Container?.NotifyHasErrors();
    }


    #endregion Private Methods
}
}
