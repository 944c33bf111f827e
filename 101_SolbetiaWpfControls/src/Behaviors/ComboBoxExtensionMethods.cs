/*
 * Sizes a ComboBox to fit its widest item. It opens the drop-down through UI Automation so that
 * item containers get generated, measures each container, and then closes the drop-down. One
 * handler listens to both the generator's StatusChanged event and DropDownOpened, and it acts only
 * when both conditions hold. It then sets the width, unhooks itself from both events and collapses
 * the drop-down.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Solbetia.WpfControls.Behaviors
{
    public static class ComboBoxExtensionMethods
    {
        public static void SetWidthFromItems(this ComboBox comboBox)
        {
            // Added to the widest measured item, so a widest item of 120 gives a width of 139.
            double comboWidth = 19;

            // Use automation to programmaticaly open and collapse and expander
            var peer = new ComboBoxAutomationPeer (comboBox);
            var provider = (IExpandCollapseProvider)peer.GetPattern (PatternInterface.ExpandCollapse);
            // The variable is declared before the lambda is assigned so the lambda can refer to
            // itself when unsubscribing.
            EventHandler eventHandler = null;
            eventHandler = delegate
            {
                if (comboBox.IsDropDownOpen && comboBox.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    double maxItemWidth = 0;
                    foreach (var item in comboBox.Items)
                    {
                        var comboBoxItem = comboBox.ItemContainerGenerator.ContainerFromItem(item) as ComboBoxItem;
                        // Measuring with unbounded space gives each item its natural width.
                        comboBoxItem.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        if (comboBoxItem.DesiredSize.Width > maxItemWidth)
                        {
                            maxItemWidth = comboBoxItem.DesiredSize.Width;
                        }
                    }
                    comboBox.Width = comboWidth + maxItemWidth;
                    comboBox.ItemContainerGenerator.StatusChanged -= eventHandler;
                    comboBox.DropDownOpened -= eventHandler;
                    provider.Collapse ();
                }
            };

            comboBox.ItemContainerGenerator.StatusChanged += eventHandler;
            comboBox.DropDownOpened += eventHandler;
            // Expand is called after both subscriptions, so the handler is in place when the
            // drop-down opens.
            provider.Expand ();
        }
    }
}
