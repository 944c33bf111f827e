/*
 * Defines an attached InputBindings property so an InputBindingCollection can be assigned to a
 * UIElement, for example from a style setter. When the value changes, the callback replaces the
 * element's own InputBindings with the new collection.
 */
using System.Windows;
using System.Windows.Input;

namespace Solbetia.Foundation.WPF.Core {
    public class DependencyPropertyExtensions {

        /// <summary>
        /// The default collection is created once and shared by every element, and the change
        /// callback runs only when a value is actually set.
        /// </summary>
        public static readonly DependencyProperty InputBindingsProperty = 
            DependencyProperty.RegisterAttached(
                "InputBindings", 
                typeof(InputBindingCollection), 
                typeof(DependencyPropertyExtensions),
                new FrameworkPropertyMetadata(new InputBindingCollection(), (sender, e) => {
                    var element = sender as UIElement;
                    if(element == null) return;
                    // Clearing first makes each assignment replace the earlier bindings instead of
                    // adding to them.
                    element.InputBindings.Clear();
                    element.InputBindings.AddRange((InputBindingCollection)e.NewValue);
                })
            );

        public static InputBindingCollection GetInputBindings(UIElement element) {
            return (InputBindingCollection)element.GetValue(InputBindingsProperty);
        }

        public static void SetInputBindings(UIElement element, InputBindingCollection inputBindings) {
            element.SetValue(InputBindingsProperty, inputBindings);
        }
    }
}
