/*
 * Each call loads Branch.xml fresh with the default device library and opens it in NativeHost. It
 * then evaluates RulesGenerator from the plugin on one device and reads back the compound rules
 * left on that device. Tests check the rule classes in order, their results (-1 failed, 1 passed),
 * titles and proposed corrections. The last test calls Utils.GetQtyInfo directly on three module
 * devices.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace Solbetia.NreRules.Tests
{
    /// <summary>
    /// The catalogue rules as the host's rules engine runs them: RulesGenerator created by name
    /// and evaluated on a device of Branch.xml, then the rules it left on the device (its compound,
    /// built from the option classes and properties of the host's device catalogue).
    /// </summary>
    public class NreRulesTests
    {
        /// <summary>
        /// The project file and the plugin dll are both looked up beside the test assembly.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(NreRulesTests).Assembly.Location);
        private static readonly string Plugin = Path.Combine(Dir, "Solbetia.NreRules.dll");

        /// <summary>
        /// NativeHost.Open must come before evaluation so the engine works on this project. A
        /// result of 1 is asserted before the compound rules are read.
        /// </summary>
        private static List<HostCompoundRule> Generate(string device)
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            int result;
            ManagedRules.Evaluate(Plugin, "Solbetia.NreRules.RulesGenerator", project.FindDevice(device), out result);
            Assert.Equal(1, result);
            return RuleEngineRuns.EvaluateCompound(Plugin, project.FindDevice(device));
        }

        [Fact]
        public void RulesGenerator_BuildsOptionClassRules_ThatFailOnAnOverfullSwitchAndPassOnAGoodOne()
        {
            List<HostCompoundRule> rules = Generate("Core 1");
            // The order is compared too, so rules[1] is the first MaxRule and rules[3] the
            // MinRule.
            Assert.Equal(new[] { "AvoidParentByQuantityAndOptionClassSecondLevelViolated", "MaxRule", "SingleProductRule", "MinRule", "MaxRule" },
                rules.Select(r => r.RuleClass));

            HostCompoundRule max = rules[1];
            Assert.Equal(-1, max.Result);
            // One item of Network modules is allowed and two must go, yet three Remove corrections
            // are offered.
            Assert.Equal("No more than 1 items of Network modules can exist in the device tree. 2 items must be removed.", max.Run.Title);
            Assert.Equal(3, max.Run.Corrections.Count(c => c.Kind == HostCorrectionKind.Remove));
            Assert.Equal(-1, rules[2].Result);
            HostCompoundRule min = rules[3];
            Assert.Equal(-1, min.Result);
            // The MinRule's corrections propose these two power supply catalog numbers, in this
            // order.
            Assert.Equal(new[] { "PWR-C1-715WAC", "PWR-C1-350WAC" }, min.Run.Corrections.Select(c => c.Item.CatalogNumber));

            // Core 2 is the good switch: every rule generated for it passes.
            Assert.All(Generate("Core 2"), r => Assert.Equal(1, r.Result));
        }

        [Fact]
        public void RestrictedQuantity_ProposesTheNearestAllowedQuantities()
        {
            // Single also asserts that exactly one rule is generated for this device.
            HostCompoundRule rule = Generate("SFP 1").Single();

            Assert.Equal("RestrictedQtyRule", rule.RuleClass);
            Assert.Equal(-1, rule.Result);
            Assert.Equal("Quantity of SFP 1 could be one of 1,2,4 values only.", rule.Run.Title);
            // Corrections are compared through their ToString text, which names the action, count,
            // catalog number and target.
            Assert.Equal(new[] { "add 1 x GLC-TE to Module 1", "remove 1 x SFP 1" }, rule.Run.Corrections.Select(c => c.ToString()));
        }

        [Fact]
        public void QtyInfo_WithoutADeviceList_AsMinRuleChecksOptions_CountsTheFoundDevices()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            // Each host device is wrapped as an NreAPI.Device by its index cast to uint.
            var modules = new[] { "Module 1", "Module 2", "Module 3" }.Select(n => new NreAPI.Device((uint)project.FindDevice(n).Index)).ToList();

            // With a null device list, the counted entries are the three module devices passed in.
            Assert.Equal(3, Utils.GetQtyInfo(null, modules).Count());
        }
    }
}
