/*
 * Keeps the scope dialog's state in step with the chosen ScopeOption. Setting ScopeOptionChecked
 * drives the work: it sets the sub-drawing check box, resets flags across the whole DrawingEntity
 * tree in Data.DrawingList, then shows or hides the tree, current-drawing and site controls. The
 * check-box setters push their value down to descendant drawings. The selection properties walk
 * the tree again on every get to collect what is checked. Data must be set before a scope is
 * chosen, because these setters read it directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
namespace Solbetia.ReportScopeDialog.Controls
{
  public class ScopeControlViewModel : EntityBase, IScopeControlViewModel
  {
    #region PROPERTIES
    public ScopeData Data { get; set; }
    #endregion
    #region Bidning properties
    /// <summary>
    /// With null data, Initalize returns false and Data stays unset. ScopeSelected then keeps its
    /// initial 0, which matches no ScopeOption member.
    /// </summary>
    public ScopeControlViewModel(ScopeData data)
    {
      Initalize(data);
    }

    bool m_CheckboxSubDrawingChecked = false;
    bool m_CheckboxSubDrawingEnabled = false;
    Visibility m_SiteVisiable;
    Visibility m_CurrDrawingVisiable;
    Visibility m_TreeViewDrawingsVisiable;
    Visibility m_UserSelectionVisibility;
    Visibility m_siteComboVisibility;
    public Visibility SiteVisibility { get => m_SiteVisiable;
      set
      {
        if (m_SiteVisiable != value) m_SiteVisiable = value;
        NotifyPropertyChanged("SiteVisibility");
      }
    }
    public Visibility UserSelectionVisibility { get => m_UserSelectionVisibility;
      set
      {
        if (m_UserSelectionVisibility != value) m_UserSelectionVisibility = value;
        NotifyPropertyChanged("UserSelectionVisibility");
      }
    }
    public Visibility CurrentDrawingVisibility { get => m_CurrDrawingVisiable;
      set
      {
        if (m_CurrDrawingVisiable != value)
        {
          m_CurrDrawingVisiable = value;
          NotifyPropertyChanged("CurrentDrawingVisibility");
        }
      }
    }
    public Visibility TreeViewDrawingsVisiable { get => m_TreeViewDrawingsVisiable;
      set
      {
        if (m_TreeViewDrawingsVisiable != value)
        {
          m_TreeViewDrawingsVisiable = value;
          NotifyPropertyChanged("TreeViewDrawingsVisiable");
        }
      }
    }

    /// <summary>
    /// Only the SITES_SELECTIONS branch of ScopeOptionChecked makes the site picker Visible.
    /// </summary>
    public Visibility SiteComboVisibility {  get => m_siteComboVisibility;
      set
      {
        if (m_siteComboVisibility != value)
        {
          m_siteComboVisibility = value;
          NotifyPropertyChanged("SiteComboVisibility");
        }
      }
    }

    ScopeOption m_ScopeOptionChecked;
    /// <summary>
    /// Stores the raw value, but any value outside the five options falls through default into the
    /// PROJECT branch. Each branch sets the check-box flags before SetItemState, so SetItemState
    /// decides each node's final IsChecked. For example, CURRENT_DRAWING leaves every drawing
    /// disabled and unchecked, except active ones, which end checked and selected.
    /// </summary>
    public ScopeOption ScopeOptionChecked { get => m_ScopeOptionChecked;
      set
      {
        m_ScopeOptionChecked = value;
        switch (m_ScopeOptionChecked)
        {
          default:
          // Every drawing ends disabled and checked, so the whole project is in scope and none of
          // it can be unticked.
          case ScopeOption.PROJECT:
            ScopeSelected = ScopeOption.PROJECT;
            CheckboxSubDrawingEnabled = false;
            CheckboxSubDrawingChecked = true;
            SetItemState(Data.DrawingList, false, true, true, true);
            SiteComboVisibility = Visibility.Hidden;
            break;
          case ScopeOption.CURRENT_DRAWING:
            ScopeSelected = ScopeOption.CURRENT_DRAWING;
            CheckboxSubDrawingEnabled = true;
            CheckboxSubDrawingChecked = false;
            SetItemState(Data.DrawingList, false, false, true, true);
            SiteComboVisibility = Visibility.Hidden;
            break;
          // Only this option leaves the tree enabled, with nothing checked, so drawings are picked
          // by hand.
          case ScopeOption.MULTI_DRAWINGS:
            ScopeSelected = ScopeOption.MULTI_DRAWINGS;
            CheckboxSubDrawingEnabled = true;
            CheckboxSubDrawingChecked = false;
            SetItemState(Data.DrawingList, true, false, false, true);
            SiteComboVisibility = Visibility.Hidden;
            break;
          case ScopeOption.USER_SELECTIONS:
            ScopeSelected = ScopeOption.USER_SELECTIONS;
            CheckboxSubDrawingChecked = false;
            CheckboxSubDrawingEnabled = false;
            SetItemState(Data.DrawingList, false,false,false, true);
            SiteComboVisibility = Visibility.Hidden;
            break;
          case ScopeOption.SITES_SELECTIONS:
            ScopeSelected = ScopeOption.SITES_SELECTIONS;
            CheckboxSubDrawingChecked = false;
            CheckboxSubDrawingEnabled = false;
            SetItemState(Data.DrawingList, false, false, false, true);
            SiteComboVisibility = Visibility.Visible;
            break;
        }
        ShowHideTreeCtrl();
        NotifyPropertyChanged("ScopeOptionChecked");
      }
    }
    /// <summary>
    /// The drawing tree shows for PROJECT and MULTI_DRAWINGS, and the current-drawing view only for
    /// CURRENT_DRAWING. Each time SITES_SELECTIONS is chosen, every site's check is cleared.
    /// </summary>
    void ShowHideTreeCtrl()
    {
      CurrentDrawingVisibility = ScopeSelected == ScopeOption.CURRENT_DRAWING ? Visibility.Visible : Visibility.Hidden;
      TreeViewDrawingsVisiable = (ScopeSelected == ScopeOption.PROJECT || ScopeSelected == ScopeOption.MULTI_DRAWINGS) ? Visibility.Visible : Visibility.Hidden;
      if (ScopeSelected == ScopeOption.SITES_SELECTIONS) SetSitesItems(Data.SitesList, false);
    }

    public bool CheckboxSubDrawingChecked { get => m_CheckboxSubDrawingChecked;
      set
      {
        if (m_CheckboxSubDrawingChecked != value)
        {
          m_CheckboxSubDrawingChecked = value;
          //As current drawing or root drawings has no subdrawing
          ObservableCollection<DrawingEntity> rootItems = new ObservableCollection<DrawingEntity>();
          if (Data.ActiveDrawing != null) rootItems.Add(Data.ActiveDrawing);
          // Collects checked nodes at any depth into one flat list. The call below treats each of
          // them as a root, so only their descendants change. Example: A is checked and has child
          // B and grandchild C. Setting true checks B and C, and A keeps its own state.
          ObservableCollection<DrawingEntity> backUpAllItems = new ObservableCollection<DrawingEntity>();
          SelectedAllDrawingsChecked(Data.DrawingList, backUpAllItems);
          // For CURRENT_DRAWING with an active drawing, only that drawing's descendants change.
          var items = ScopeSelected.Equals(ScopeOption.CURRENT_DRAWING) && Data.ActiveDrawing != null ? rootItems : backUpAllItems;
          SetSubDrawingItems(items, m_CheckboxSubDrawingChecked);
          NotifyPropertyChanged("CheckboxSubDrawingChecked");
        }
      }
    }

    public bool CheckboxSubDrawingEnabled
    {
      get => m_CheckboxSubDrawingEnabled;
      set
      {
        if (m_CheckboxSubDrawingEnabled != value)
        {
          m_CheckboxSubDrawingEnabled = value;
          NotifyPropertyChanged("CheckboxSubDrawingEnabled");
          // Unlike the checked setter, this resets every non-top-level drawing to the current
          // check state, whether or not its parent is checked.
          SetSubDrawingItems(Data.DrawingList, m_CheckboxSubDrawingChecked);
        }
      }
    }
    public bool IsSupportSelections { get; set; } = false;
    public bool IsSupportSites { get; set; } = false;

    public ScopeOption ScopeSelected { get; private set; } = 0;
    /// <summary>
    /// Rebuilt on each get by a depth-first walk, parents before children, keyed by FullName with
    /// ID as the value. Two checked drawings with the same FullName make Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    public Dictionary<string, string> DrawingsSelected { get {
        Dictionary<string, string> retList = new Dictionary<string, string>();
        SelectedAllItems(Data.DrawingList, retList);
        return retList;
      } }

    /// <summary>
    /// Rebuilt on each get from the checked nodes' DrawingObject values.
    /// </summary>
    public ObservableCollection<DxAPI.Drawing> DrawingObjectsSelected
    {
      get
      {
        ObservableCollection<DxAPI.Drawing> retList = new ObservableCollection<DxAPI.Drawing>();
        SelectedAllDrawingObjects(Data.DrawingList, retList);
        return retList;
      }
    }

    /// <summary>
    /// Each get builds DrawingObjectsSelected afresh and skips null drawings. A repeated DrawingID
    /// makes Add throw.
    /// </summary>
    public Dictionary<long, string> DrawingSelectedIdToNameMap {
      get {
        if(DrawingObjectsSelected == null) return null;
        var drawingIDsToNameMap = new Dictionary<long, string>();
        DrawingObjectsSelected.ToList().ForEach(x => {
          if (x != null) drawingIDsToNameMap.Add(x.DrawingID, x.FullName);
        });
        return drawingIDsToNameMap;
      } }

    public ObservableCollection<SiteEntity> SitesSelected { get {
        ObservableCollection<SiteEntity> retList = new ObservableCollection<SiteEntity>();
        SelecteSitesChecked(Data.SitesList, retList);
        return retList;
      } }

    #endregion
    #region MEHTODS
    /// <summary>
    /// Data is assigned first because the ScopeOptionChecked setter reads Data.DrawingList and
    /// Data.ActiveDrawing. Choosing PROJECT then checks the whole tree.
    /// </summary>
    public bool Initalize(ScopeData data)
    {
      if (data == null) return false;
      Data = data;
      IsSupportSelections = data.IsSupportSelections;
      IsSupportSites = data.IsSupportSites;
      ScopeOptionChecked = ScopeOption.PROJECT;
      SiteVisibility = IsSupportSites ? Visibility.Visible : Visibility.Hidden;
      SiteComboVisibility = Visibility.Hidden;
      return true;
    }
    /// <summary>
    /// Writes enabled, checked and expanded to every node at every depth. With bCheckActiveItem, an
    /// active node is checked and selected whatever bChecked is. IsSelected is never cleared here.
    /// </summary>
    public  bool SetItemState(ObservableCollection<DrawingEntity> items, bool bEnabled = true, bool bChecked = true,
      bool bCheckActiveItem = false, bool bExpanded = true)
    {
      if (items == null) return false;
      items.ToList().ForEach(x => {
        x.IsEnabled = bEnabled;
        x.IsChecked = bChecked;
        x.IsExpanded = bExpanded;
        if(bCheckActiveItem && x.IsActive)
        {
          x.IsChecked = true;
          x.IsSelected = true;
        }
        if (x.Children.Count > 0) SetItemState(x.Children, bEnabled, bChecked, bCheckActiveItem, bExpanded);
      });
      return true;
    }

    /// <summary>
    /// The items passed in keep their state while all their descendants get bChecked, because
    /// recursive calls pass bRootLevel false. Example: [A] with child B and grandchild C, bChecked
    /// true, leaves A unchanged and checks B and C.
    /// </summary>
    public  bool SetSubDrawingItems(IEnumerable<DrawingEntity> items, bool bChecked = true, bool bRootLevel = true)
    {
      if (items == null) return false;
      items.ToList().ForEach(x => {
        if (!bRootLevel) x.IsChecked = bChecked;
        if (x.Children.Count > 0) SetSubDrawingItems(x.Children, bChecked, false);
      });
      return true;
    }
    /// <summary>
    /// Appends to retList without clearing it, so entries already present stay and can collide on
    /// keys.
    /// </summary>
    public  bool SelectedAllItems(ObservableCollection<DrawingEntity> list, Dictionary<string, string> retList)
    {
      if (list == null) return false;
      list.ToList().ForEach(x => {
        if (x.IsChecked) retList.Add(x.FullName, x.ID);
        if (x.Children.Count > 0) SelectedAllItems(x.Children, retList);
      });
      return true;
    }
    public  bool SelectedAllDrawingObjects(ObservableCollection<DrawingEntity> list, ObservableCollection<DxAPI.Drawing> retList)
    {
      if (list == null) return false;
      list.ToList().ForEach(x => {
        if (x.IsChecked) retList.Add(x.DrawingObject);
        if (x.Children.Count > 0) SelectedAllDrawingObjects(x.Children, retList);
      });
      return true;
    }

    /// <summary>
    /// Collects the DrawingEntity nodes themselves. CheckboxSubDrawingChecked uses this to find the
    /// roots it works from.
    /// </summary>
    public  bool SelectedAllDrawingsChecked(ObservableCollection<DrawingEntity> list, ObservableCollection<DrawingEntity> retList)
    {
      if (list == null) return false;
      list.ToList().ForEach(x => {
        if (x.IsChecked) retList.Add(x);
        if (x.Children.Count > 0) SelectedAllDrawingsChecked(x.Children, retList);
      });
      return true;
    }
    /// <summary>
    /// Looks only at the given list, with no descent, and appends matches to retList.
    /// </summary>
    public  bool SelecteSitesChecked(ObservableCollection<SiteEntity> list, ObservableCollection<SiteEntity>  retList)
    {
      if (list == null) return false;
      list.Where(x => x.IsSiteChecked).ToList().ForEach(x => retList.Add(x));
      return true;
    }
    /// <summary>
    /// Sets IsSiteChecked on every listed site. ShowHideTreeCtrl passes false to clear them.
    /// </summary>
    public bool SetSitesItems(ObservableCollection<SiteEntity> items, bool bChecked = true)
    {
      if (items == null) return false;
      items.ToList().ForEach(x => x.IsSiteChecked  = bChecked);
      return true;
    }
    #endregion
  }
}
