/*
 * Declares the contract for a view model that holds the report scope: the ScopeData, the chosen
 * ScopeOption, and the check-box and visibility states a view binds to. It also declares recursive
 * helpers that set flags on a DrawingEntity tree and gather the checked drawings or sites.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Solbetia.ReportScopeDialog.Controls
{
  public interface IScopeControlViewModel
  {
    bool Initalize(ScopeData data);
    bool CheckboxSubDrawingChecked { get; set; }
    bool CheckboxSubDrawingEnabled { get; set; }
    Visibility CurrentDrawingVisibility { get; set; }
    ScopeData Data { get; set; }
    Dictionary<string, string> DrawingsSelected { get;}
    bool IsSupportSelections { get; set; }
    bool IsSupportSites { get; set; }
    ScopeOption ScopeOptionChecked { get; set; }
    ScopeOption ScopeSelected { get; }
    ObservableCollection<SiteEntity> SitesSelected { get; }
    Visibility SiteVisibility { get; set; }
    Visibility TreeViewDrawingsVisiable { get; set; }
    bool SetItemState(ObservableCollection<DrawingEntity> items, bool bEnabled, bool bChecked, bool bCheckActiveItem, bool bExpanded);
    bool SetSubDrawingItems(IEnumerable<DrawingEntity> items, bool bChecked, bool bRootLevel);
    /// <summary>
    /// Each gathering helper fills the collection passed in rather than returning a new one.
    /// </summary>
    bool SelectedAllItems(ObservableCollection<DrawingEntity> list, Dictionary<string, string> retList);
    bool SelectedAllDrawingObjects(ObservableCollection<DrawingEntity> list, ObservableCollection<DxAPI.Drawing> retList);
    bool SelecteSitesChecked(ObservableCollection<SiteEntity> list, ObservableCollection<SiteEntity> retList);
    Visibility UserSelectionVisibility { get; set; }
  }
}
