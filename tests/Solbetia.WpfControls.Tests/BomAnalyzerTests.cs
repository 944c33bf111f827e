/*
 * Builds the BOM analyser's view models from an Autofac container with IoCCommonModule registered,
 * then drives selection, Replace and Revert through their commands. The devices view model is
 * resolved first, and the test checks that the tree view model built afterwards holds that same
 * instance. Selecting a tree item therefore moves the device and module selection on the devices
 * view model. Replace records a proposal in the tree's BomReplacementService and marks the tree
 * item, and Revert empties the service again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autofac;
using Solbetia.WpfControls.Common;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;
using Xunit;

namespace Solbetia.WpfControls.Tests
{
    public class BomAnalyzerTests
    {
        // The BOM analyser as BomAnalyzerBridge.InvokeBomAnalyzerWindow builds it (its container and factories),
        // without its window: the tree lists the project's devices, a device shows its modules, and Replace
        // proposes the device's alternate SKU; Revert takes the proposal back.
        [Fact]
        public void AnalyserListsDevicesAndProposesTheAlternate()
        {
            var alternate = new AnalyzerModuleData(ModuleType.Alternates, "Alternates", alternateSku: Tuple.Create(1L, 2L, "C9300-24T-E"));
            // Keys 1 and 2 match the tree items' Index values; GraphicsId 11 is what the proposed
            // replacement's key reports after Replace.
            var devices = new Dictionary<long, AnalyzerDevice>
            {
                [1] = new AnalyzerDevice("WS-C3850-24T-S", "Switch", modules: new List<AnalyzerModuleData> { alternate }) { IsParent = true, GraphicsId = 11 },
                [2] = new AnalyzerDevice("ISR4331/K9", "Router") { IsParent = true, GraphicsId = 12 },
            };
            var tree = new ObservableCollection<AnalyzerTreeItem>
            {
                new AnalyzerTreeItem("WS-C3850-24T-S", ModuleType.Alternates) { Index = 1 },
                new AnalyzerTreeItem("ISR4331/K9") { Index = 2 },
            };

            var builder = new ContainerBuilder();
            builder.RegisterModule<IoCCommonModule>();
            using (var scope = builder.Build())
            {
                var devicesVm = scope.Resolve<BomAnalyzerDeviceVm.Factory>().Invoke(devices);
                var treeVm = scope.Resolve<BomAnalysisTreeVm.Factory>().Invoke("Campus", tree, null);

                Assert.Same(devicesVm, treeVm.DevicesViewModel);
                Assert.Equal("Campus", treeVm.ConsolidateItemsCollection[0].CatalogNumber);
                Assert.Equal(2, treeVm.ConsolidateItemsCollection[0].ChildrenCollection.Count);

                // The first tree item has Index 1, so device 1 becomes the selected device, and
                // its only module, the alternate, becomes the selected module.
                treeVm.SelectedTreeItem = tree[0];
                Assert.Equal("WS-C3850-24T-S", devicesVm.SelectedDevice.CatalogNumber);
                Assert.Same(alternate, devicesVm.SelectedModule);

                devicesVm.ReplaceCommand.Execute(null);
                var proposed = treeVm.BomReplacementService.GetAllItems()[1];
                Assert.Equal(11, proposed.Key.GraphicsID);
                Assert.Equal("C9300-24T-E", proposed.Value.CatalogNum);
                Assert.True(tree[0].IsReplaced);
                // The proposal's catalogue number and the tree item's AlternateSku both come from
                // the string in the alternate module's SKU tuple.
                Assert.Equal("C9300-24T-E", tree[0].AlternateSku);

                devicesVm.RevertReplaceCommand.Execute(null);
                Assert.True(treeVm.BomReplacementService.IsEmpty);
                Assert.False(tree[0].IsReplaced);
            }
        }
    }
}
