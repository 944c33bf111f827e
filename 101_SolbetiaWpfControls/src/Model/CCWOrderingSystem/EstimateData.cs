/*
 * EstimateData extends CcwData with two string dependency properties, CreatedBy and Name, both
 * tagged ReadOnly through the Accessibility attribute. The wrappers only read and write the
 * registered properties, so each one reads null until it is set.
 */
using System.Windows;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    public class EstimateData : CcwData
    {
        public static readonly DependencyProperty CreatedByProperty =
           DependencyProperty.Register("CreatedBy", typeof(string), typeof(EstimateData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string CreatedBy
        {
            get { return (string)GetValue(CreatedByProperty); }
            set { SetValue(CreatedByProperty, value); }
        }

        public static readonly DependencyProperty NameProperty =
           DependencyProperty.Register("Name", typeof(string), typeof(EstimateData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }
    }
}
