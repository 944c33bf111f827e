/*
 * A share entry with a bindable Name and a plain Id.
 */
using System.Windows;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Model.HubProjectRepository
{
    public class HubShareData : DependencyObject
    {
        public HubShareData()
        {
        }

        public HubShareData(string name, string id = null)
        {
            Name = name;
            // A null id leaves Id at its default of null, so the constructors differ only in
            // whether Name and Id are set.
            if (id != null) Id = id;
        }
        #region Dependency Properties

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(HubShareData));

        #endregion

        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Plain property, so bindings are not notified when it changes.
        /// </summary>
        public string Id { get; set; }
    }
}
