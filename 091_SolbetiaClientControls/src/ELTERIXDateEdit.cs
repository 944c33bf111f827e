using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace Solbetia.Client.Controls
{
    #region Example
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Solbetia.Client.Controls;assembly=Solbetia.Client.Controls"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Solbetia.Client.Controls;assembly=Solbetia.Client.Controls"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:ELTERIXDateEdit/>
    ///
    /// </summary>
    #endregion 2. Example
    public class ELTERIXDateEdit : DateEdit
    {
        static ELTERIXDateEdit()
        {
            // Points the default style key at this type so that WPF looks up this date editor's
            // own default style in the theme, not the DateEdit style. Without it the control keeps
            // the base look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ELTERIXDateEdit),
                 new FrameworkPropertyMetadata(typeof(ELTERIXDateEdit)));
        }
    }
}
