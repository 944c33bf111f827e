/*
 * Exposes the drawing-area options of the options window to WPF bindings without keeping its own
 * copy of the settings. Each option property reads and writes a DrawingModel created in the
 * constructor and raises a change notification after writing. LoadCore loads the model, records
 * whether a drawing exists, and then raises a notification for every public property so all
 * bindings re-read. The grid spacing pickers and the spacing size boxes are linked: a size box is
 * enabled only for "Real Size", and switching to any other option clears the stored size.
 * ApprovalExecute hands saving to the model and returns its result.
 */
using Solbetia.Configuration.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using ZenraFen;

namespace Solbetia.Configuration.ViewModel
{
    public class DrawingViewModel : OptionControlBaseViewModel
    {
        private DrawingModel _model;
        /// <summary>
        /// Set in LoadCore from the model and read back only through EnabledApplyForCurrentDrawing.
        /// It raises no notification of its own, so it relies on the notification sweep that
        /// follows its assignment.
        /// </summary>
        private bool isThereDrawing;

        /// <summary>
        /// The icon path is the fixed relative folder joined with a name from IconsResource.
        /// Path.Combine only joins strings and does not check that the file exists.
        /// </summary>
        public override String MainTitleImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Gear); } }
        public override String TabDescription { get { return "Change Drawing area options"; } }

        public string RulersImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Measure); } }

        public bool ShowRulers
        {
            get { return _model.ShowRulers; }
            set
            {
                _model.ShowRulers = value;
                RaisePropertyChanged(() => ShowRulers);
            }
        }
        public string RulersHorizontalSpacing
        {
            get { return _model.RulersHorizontalSpacing; }
            set
            {
                _model.RulersHorizontalSpacing = value;
                RaisePropertyChanged(() => RulersHorizontalSpacing);
            }
        }
        public string RulersVerticalSpacing
        {
            get { return _model.RulersVerticalSpacing; }
            set
            {
                _model.RulersVerticalSpacing = value;
                RaisePropertyChanged(() => RulersVerticalSpacing);
            }
        }
        public int SubdivisionsSnapDistancePixel
        {
            get { return _model.SubdivisionsSnapDistancePixel; }
            set
            {
                _model.SubdivisionsSnapDistancePixel = value;
                RaisePropertyChanged(() => SubdivisionsSnapDistancePixel);
            }
        }
        private ObservableCollection<String> _rulersSpacingOptions;
        public ObservableCollection<String> RulersSpacingOptions
        {
            get
            {
                if (_rulersSpacingOptions == null)
                {
                    // Built from the model on first read and then cached for the life of the view
                    // model, so a later LoadCore does not rebuild the list.
                    _rulersSpacingOptions = new ObservableCollection<string>(_model.GetRulersOptionsList());
                }
                return _rulersSpacingOptions;
            }
        }
       
        public string GridImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Grid); } }

        public bool ShowGrid
        {
            get { return _model.ShowGrid; }
            set
            {
                _model.ShowGrid = value;
                RaisePropertyChanged(() => ShowGrid);
            }
        }
        public string GridHorizontalSpacing
        {
            get { return _model.GridHorizontalSpacing; }
            set
            {
                _model.GridHorizontalSpacing = value;
                RaisePropertyChanged(() => GridHorizontalSpacing);
                // Any choice other than "Real Size" empties the stored horizontal size. For
                // example, picking another option sets the size to empty and makes
                // EnableHorizontalSpacingSize false, so the getter below returns the empty string.
                // Picking "Real Size" again makes it true, so the getter refills the size from
                // GetDefautlSpacingSize.
                if (value != "Real Size")//clear default
                    _model.HorizontalSpacingSize = string.Empty;
                // Both notifications are raised even when nothing was cleared, because the enabled
                // state follows the new option either way.
                RaisePropertyChanged(() => EnableHorizontalSpacingSize);
                RaisePropertyChanged(() => HorizontalSpacingSize);
            }
        }

        public string GridVerticalSpacing
        {
            get { return _model.GridVerticalSpacing; }
            set
            {
                _model.GridVerticalSpacing = value;
                RaisePropertyChanged(() => GridVerticalSpacing);
                // Same rule as the horizontal setter: leaving "Real Size" empties the vertical
                // size, and the two notifications below refresh its enabled state and value.
                if (value != "Real Size")//clear default
                    _model.VerticalSpacingSize = string.Empty;
                RaisePropertyChanged(() => EnableVerticalSpacingSize);
                RaisePropertyChanged(() => VerticalSpacingSize);
            }
        }
        public string HorizontalSpacingSize
        {
            get {
                if (string.IsNullOrEmpty(_model.HorizontalSpacingSize) && EnableHorizontalSpacingSize) // keep default value in UI only
                    _model.HorizontalSpacingSize = _model.GetDefautlSpacingSize();
                return _model.HorizontalSpacingSize; 
            }
            set
            {
                _model.HorizontalSpacingSize = value;
                RaisePropertyChanged(() => HorizontalSpacingSize);
            }
        }
        public string VerticalSpacingSize
        {
            get {
                if (string.IsNullOrEmpty(_model.VerticalSpacingSize) && EnableVerticalSpacingSize) // keep default value in UI only
                    _model.VerticalSpacingSize = _model.GetDefautlSpacingSize();
                return _model.VerticalSpacingSize;
            }
            set
            {
                _model.VerticalSpacingSize = value;
                RaisePropertyChanged(() => VerticalSpacingSize);
            }
        }
        public bool EnableHorizontalSpacingSize
        {
            // Compares the model's option string with the literal "Real Size" by exact,
            // case-sensitive match, so the options list must contain that exact text for the box
            // to enable.
            get { return GridHorizontalSpacing == "Real Size"; } 
        }
        public bool EnableVerticalSpacingSize
        {
            get { return GridVerticalSpacing == "Real Size"; }
        }

        public int SpacingSnapDistancePixel
        {
            get { return _model.SpacingSnapDistancePixel; }
            set
            {
                _model.SpacingSnapDistancePixel = value;
                RaisePropertyChanged(() => SpacingSnapDistancePixel);
            }
        }

        private ObservableCollection<String> _gridSpacingOptions;
        public ObservableCollection<String> GridSpacingOptions
        {
            get
            {
                // Cached on first read like the rulers list, so reloading the model leaves these
                // options unchanged.
                if (_gridSpacingOptions == null)
                {
                    _gridSpacingOptions = new ObservableCollection<string>(_model.GetGridOptionsList());
                }
                return _gridSpacingOptions;
            }
        }
        public string AdvancedImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Advanced); } }

        public bool ApplyForCurrentDrawing
        {
            get { return _model.ApplyForCurrentDrawing; }
            set
            {
                _model.ApplyForCurrentDrawing = value;
                RaisePropertyChanged(() => ApplyForCurrentDrawing);
            }
        }

        public bool PasteAtCanvasCenter
        {
            get { return _model.PasteAtCanvasCenter; }
            set
            {
                _model.PasteAtCanvasCenter = value;
                // PasteAtCanvasCenter and PasteAtSourceLocation are two views of one model flag,
                // the second being the negation of the first. Each setter raises both
                // notifications so two bound controls, such as a pair of radio buttons, stay
                // opposite.
                RaisePropertyChanged(() => PasteAtSourceLocation);
                RaisePropertyChanged(() => PasteAtCanvasCenter);
            }
        }

        public bool PasteAtSourceLocation
        {
            get { return !_model.PasteAtCanvasCenter; }
            set
            {
                _model.PasteAtCanvasCenter = !value;
                RaisePropertyChanged(() => PasteAtSourceLocation);
                RaisePropertyChanged(() => PasteAtCanvasCenter);
            }
        }

        /// <summary>
        /// Read-only, and it changes only when LoadCore reassigns isThereDrawing before the
        /// notification sweep.
        /// </summary>
        public bool EnabledApplyForCurrentDrawing { get { return isThereDrawing; } }

        public bool ApplyForNewDrawings
        {
            get { return _model.ApplyForNewDrawings; }
            set
            {
                _model.ApplyForNewDrawings = value;
                RaisePropertyChanged(() => ApplyForNewDrawings);
            }
        }

        public bool Antialiasing
        {
            get { return _model.Antialiasing;  }
            set
            {
                _model.Antialiasing = value;
                RaisePropertyChanged(() => Antialiasing);
            }
        }

        public bool PrintHeaderDrawingAndFooter
        {
            get { return _model.PrintHeaderDrawingAndFooter; }
            set 
            { 
                _model.PrintHeaderDrawingAndFooter = value;
                RaisePropertyChanged(() => PrintHeaderDrawingAndFooter);
            }
        }


        private Visibility _advancePanelVisible;

        public Visibility AdvancePanelVisible
        {
            get { return _advancePanelVisible; }
            set 
            { 
                _advancePanelVisible = value;
                RaisePropertyChanged(() => AdvancePanelVisible);
            }
        }

        public DrawingViewModel()
        {
            _model = new DrawingModel();
            // Hidden when DXUtils.IsDxServiceMode is true. In WPF, Hidden keeps the panel's layout
            // space, unlike Collapsed.
            AdvancePanelVisible = DXUtils.IsDxServiceMode ? Visibility.Hidden : Visibility.Visible; 
        }

        protected override void LoadCore()
        {
            // Order matters: the model must load before isThereDrawing is read and before the
            // sweep, or bindings would re-read stale values.
            _model.LoadData();
            isThereDrawing = _model.IsThereDrawing();
            // GetProperties returns every public property, inherited ones included, so every
            // binding target, including the image paths and the cached option lists, receives a
            // notification by name.
            foreach (PropertyInfo p in typeof(DrawingViewModel).GetProperties())
            {
                RaisePropertyChanged(p.Name);
            }
        }

        public override bool ApprovalExecute()
        {
            // Returns the model's save result unchanged; the view model adds no checks of its own.
            return _model.SaveData();
        }
        public override void HelpExecute()
        {
            // Opens help on the topic string "Drawing" through DaldeTix.HelpManager.
            DaldeTix.HelpManager.RunHelp("Drawing");
        }
    }
}
