/*
 * Declares the contract for a validation model that builds, fills and refreshes expanded and
 * collapsed device tables through ref parameters and validates a device table, optionally
 * silently.
 */
using System;
using System.Data;
using DxAPI;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalreTix;
using MitaVel;
using NNetDX.QueryBuilder;
using NreAPI;

namespace NNetDX.Validation
{
  public interface IValidateAllModel
  {
    void CreateDeviceDataTables(ref DataTable expandedDt, ref DataTable collapsedDt);

    void FillDeviceDataTables(int scope, ref DataTable expandedDt, ref DataTable collapsedDt);

    void RefreshTables(bool bExpand, ref DataTable expandedDt, ref DataTable collapsedDt);

    Boolean Validate(bool bExpand, bool bSilent, DataTable devices);
  }
}
