/*
 * Each test loads Branch.xml afresh, picks a switch or module, and has ManagedRules.Evaluate or
 * RuleEngineRuns.CheckOptions create a rule class from the plug-in by name and run it on that
 * device. Evaluate reports -1 for a failed check and 1 for a passed one through result, and
 * returns the run with its title and proposed corrections. CheckOptions returns, per offered
 * option, the quantity limits and the rules that refuse it. Rule 3 is added at run time by
 * WithRule3, so its kind and parameters can differ per test.
 */
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules.Tests
{
    /// <summary>
    /// The validation-rule classes as the host's rules engine runs them: created by name from the
    /// plug-in assembly and evaluated on the switches of Branch.xml, whose rules (VrRule, VrParameters,
    /// VrWording) and categories (VrCategory) come from the host's device catalogue.
    /// </summary>
    public class ValidationRulesTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(ValidationRulesTests).Assembly.Location);
        /// <summary>
        /// The plug-in assembly is expected beside the tests.
        /// </summary>
        private static readonly string Plugin = Path.Combine(Dir, "ELTERIX.GARNOVEX.Foundation.ValidationRules.dll");
        /// <summary>
        /// Prefix joined with a class name such as SuggestNRERule1 to give the full type name the
        /// engine creates.
        /// </summary>
        private const string Rules = "ELTERIX.GARNOVEX.Foundation.ValidationRules.";

        private static HostDevice Open(string device)
        {
            // Reloading the file on every call keeps rules that add or remove children from
            // affecting later lookups.
            HostProject project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return project.FindDevice(device);
        }

        /// <summary>The device with a third rule of the given kind in its catalogue properties.</summary>
        private static HostDevice WithRule3(string device, string rule, string parameters)
        {
            HostDevice d = Open(device);
            // Each id is FirstPropertyId plus the current count, so each added property gets a
            // fresh id; with 10 properties already present they become FirstPropertyId+10, +11 and
            // +12.
            foreach (string[] p in new[] { new[] { "VrRule3", rule }, new[] { "VrParameters3", parameters }, new[] { "VrWording3", "Rule 3 failed" } })
                d.Properties.Add(new HostProperty(DeviceCatalog.FirstPropertyId + d.Properties.Count, p[0]) { Value = p[1] });
            return d;
        }

        [Fact]
        public void ValidateDevice_MaximumRule_ProposesRemovingCardsOverTheLimit()
        {
            int result;
            HostRuleRuntime run = ManagedRules.Evaluate(Plugin, Rules + "SuggestNRERule1", Open("Core 1"), out result);

            // Core 1 has three network modules against a limit of 2, so the rule fails.
            Assert.Equal(-1, result);
            Assert.Equal("No more than 2 network modules fit in the chassis", run.Title);
            // All three modules are proposed as removals, not only the one over the limit.
            Assert.Equal(new[] { "Module 1", "Module 2", "Module 3" }, run.Corrections.Select(c => c.Device.Name));
            Assert.All(run.Corrections, c => Assert.Equal(HostCorrectionKind.Remove, c.Kind));

            ManagedRules.Evaluate(Plugin, Rules + "SuggestNRERule1", Open("Core 2"), out result);
            // Core 2 is within the limit and passes.
            Assert.Equal(1, result);
        }

        [Fact]
        public void ValidateDevice_MaximumRule_CountsTheCardsBesideAChildThatIsNoSKU()
        {
            int result;
            HostDevice core = Open("Core 1");
            // The non-SKU child does not change the module count: still three, and still the same
            // corrections.
            core.Attach(core.Project.Library.Find("C9300-OC-NM"));
            HostRuleRuntime run = ManagedRules.Evaluate(Plugin, Rules + "SuggestNRERule1", core, out result);

            Assert.Equal(-1, result);
            Assert.Equal(new[] { "Module 1", "Module 2", "Module 3" }, run.Corrections.Select(c => c.Device.Name));
        }

        [Fact]
        public void ValidateDevice_MinimumRule_ProposesTheOptionsOfTheMissingCategory()
        {
            int result;
            HostRuleRuntime run = ManagedRules.Evaluate(Plugin, Rules + "WarningNRERule2", Open("Core 1"), out result);

            Assert.Equal(-1, result);
            Assert.Equal("The chassis needs a power supply", run.Title);
            // Core 1 has no power supply; the corrections are the two supplies its catalogue
            // offers.
            Assert.Equal(new[] { "PWR-C1-715WAC", "PWR-C1-350WAC" }, run.Corrections.Select(c => c.Item.CatalogNumber));
            // Each proposed supply is to go on the chassis itself.
            Assert.All(run.Corrections, c => Assert.Equal("Core 1", c.Device.Name));
        }

        [Fact]
        public void ValidateDevice_ResultRule_ExpandsAModuleWithoutItsTransceiver()
        {
            int result;
            // Module 2 has no transceiver, so expanding adds a GLC-TE under it; Module 1 already
            // holds SFP 1 and keeps only that.
            HostDevice module = Open("Module 2");
            ManagedRules.Evaluate(Plugin, Rules + "ExpandNRERule", module, out result);

            Assert.Equal(1, result);
            Assert.Equal(new[] { "GLC-TE" }, module.Sons.Select(s => s.Entry.CatalogNumber));

            module = Open("Module 1");
            ManagedRules.Evaluate(Plugin, Rules + "ExpandNRERule", module, out result);
            Assert.Equal(new[] { "SFP 1" }, module.Sons.Select(s => s.Name));
        }

        [Fact]
        public void CheckOptions_LimitsCardsToTheRoomLeftAndRefusesThemOnAFullChassis()
        {
            bool result;
            // Core 2 has room for one more card, so the 4G card is valid with a maximum quantity
            // of 1.
            var options = RuleEngineRuns.CheckOptions(Plugin, Rules + "SuggestNRERule1", Open("Core 2"), out result);
            Assert.True(result);
            HostAction card = options.Single(o => o.Item.CatalogNumber == "C9300-NM-4G");
            Assert.True(card.ErrorPrevention.IsValid);
            Assert.Equal(1, card.ErrorPrevention.MaximumQuantity);

            // Core 1 is already over the limit, so the card is refused, with MaximumRule and that
            // rule's title as the reason, while a power supply is still required at least once.
            options = RuleEngineRuns.CheckOptions(Plugin, Rules + "SuggestNRERule1", Open("Core 1"), out result);
            card = options.Single(o => o.Item.CatalogNumber == "C9300-NM-4G");
            Assert.False(card.ErrorPrevention.IsValid);
            Assert.Equal(new[] { "MaximumRule" }, card.FailedRules);
            Assert.Equal(new[] { "No more than 2 network modules fit in the chassis" }, card.Errors);
            Assert.Equal(1, options.Single(o => o.Item.CatalogNumber == "PWR-C1-715WAC").ErrorPrevention.MinimumQuantity);
        }

        [Fact]
        public void ValidateDevice_AnAutoExcludeRuleWithOnlyItsPathIsLeftOut()
        {
            int result;
            // An AutoExclude rule whose parameters are only the path CARD is not applied, so Core
            // 2 passes.
            ManagedRules.Evaluate(Plugin, Rules + "SuggestNRERule3", WithRule3("Core 2", "AutoExclude", "CARD"), out result);
            Assert.Equal(1, result);
        }

        [Fact]
        public void ValidateDevice_MaxDependencyRule_AllowsNoCardsWithoutAPowerSupply()
        {
            int result;
            // With PSU;2;CARD, Core 1, which has no power supply, fails with rule 3's wording as
            // the title, while Core 2 passes under the same rule.
            HostRuleRuntime run = ManagedRules.Evaluate(Plugin, Rules + "SuggestNRERule3", WithRule3("Core 1", "MaxDependency", "PSU;2;CARD"), out result);
            Assert.Equal(-1, result);
            Assert.Equal("Rule 3 failed", run.Title);

            ManagedRules.Evaluate(Plugin, Rules + "SuggestNRERule3", WithRule3("Core 2", "MaxDependency", "PSU;2;CARD"), out result);
            Assert.Equal(1, result);
        }
    }
}
