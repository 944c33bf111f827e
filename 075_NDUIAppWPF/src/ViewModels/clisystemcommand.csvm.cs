/*
 * Bindable holder for a system CLI command's text, vendor, OID, area and store-to-disk flag. Each
 * setter stores the value and raises PropertyChanged only when it actually changes; none of them
 * validates, despite the error-notifying base class.
 */
namespace NDUIApp.WPF.ViewModels
{
  using DevExpress.Mvvm;
  using DevExpress.Xpf.Grid;
  using NDUIApp.WPF.Utils;
  using NDUIApp.WPF.Views;
  using System.Windows;
  using System.Windows.Controls;
  using Microsoft.Win32;
  using NDEngine.General.Managers;
  using log4net;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Converters;
  using NDEngine.General.Managers;
  using NDEngine.ViewModels;

  public class CliSystemCommand : ViewModelBaseWithErrorNitification
  {
    #region Private Fields

    private string commandText;
    private string vendor;
    private string oid;
    private string area;
    private bool isStoreToDisk;

    #endregion Private Fields

    #region Public Properties

    /// <summary>
    /// Property names are raised as string literals here, so renaming a property also requires
    /// updating its literal or bound views stop refreshing.
    /// </summary>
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
          this.RaisePropertyChanged("CommandText");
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
          this.RaisePropertyChanged("Vendor");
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
          this.RaisePropertyChanged("IsStoreToDisk");
        }
      }
    }

    /// <summary>
    /// The raised name "OID" must match the property name exactly for bindings to update.
    /// </summary>
    public string OID
    {
      get
      {
        return oid;
      }
      set
      {
        if (oid != value)
        {
          oid = value;
          this.RaisePropertyChanged("OID");
        }
      }
    }

    public string Area
    {
      get
      {
        return area;
      }
      set
      {
        if (area != value)
        {
          area = value;
          this.RaisePropertyChanged("Area");
        }
      }
    }

    #endregion Public Properties
  }
}
