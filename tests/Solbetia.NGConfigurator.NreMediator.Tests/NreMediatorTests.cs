using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Host;
using NreAPI;
using Xunit;

namespace Solbetia.NGConfigurator.NreMediator.Tests
{
    /// <summary>
    /// The mediator as the host's rules engine drives it: made by type name from its assembly (as
    /// NreAPI's Module1.CreateMediator does), given a device of a host stand-in project to mirror, then asked
    /// to validate it; each failed check becomes a rule of the external engine.
    /// </summary>
    public unsafe class NreMediatorTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(NreMediatorTests).Assembly.Location);

        private static Device Open(string device)
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Rack.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return Device.GetDevice(project.FindDevice(device).Index);
        }

        private static IExternalEngineMediator CreateByTypeName()
        {
            string module = Path.Combine(Dir, "Solbetia.NGConfigurator.NreMediator.dll");
            Type type = Assembly.LoadFrom(module).GetType("Solbetia.NGConfigurator.NreMediator.NreMediator");
            return (IExternalEngineMediator)Activator.CreateInstance(type);
        }

        /// <summary>An external engine over a native block of the host stand-in; its rules go in the list at +4.</summary>
        private static ExternalEngine NewEngine(out byte* native)
        {
            native = (byte*)NativeHeap.Alloc(64);
            var engine = (ExternalEngine)Activator.CreateInstance(typeof(ExternalEngine), true);
            // Mono's FieldInfo.SetValue stores a wrong address in a pointer field; a stfld does not.
            var field = typeof(ExternalEngine).GetField("m_pEngine", BindingFlags.NonPublic | BindingFlags.Instance);
            var setter = new DynamicMethod("SetEngine", typeof(void), new[] { typeof(ExternalEngine), typeof(IntPtr) }, typeof(ExternalEngine), true);
            var il = setter.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, field);
            il.Emit(OpCodes.Ret);
            setter.Invoke(null, new object[] { engine, (IntPtr)native });
            return engine;
        }

        private static List<ExternalRule> Rules(byte* native)
        {
            var rules = new List<ExternalRule>();
            BaseObjectList* list = (BaseObjectList*)(native + 4);
            for (BaseObjectList.CNode* node = list->m_pNodeHead; node != null; node = node->pNext)
            {
                byte* rule = *(byte**)((byte*)node + sizeof(BaseObjectList.CNode));
                rules.Add((ExternalRule)GCHandle.FromIntPtr(new IntPtr(*(int*)(rule + 112))).Target);
            }
            return rules;
        }

        /// <summary>
        /// The host's rules engine runs the mediator on a device (Host Rack.xml engine
        /// Solbetia.NGConfigurator.NreMediator.dll Solbetia.NGConfigurator.NreMediator.NreMediator "Core 1"):
        /// the device tree is mirrored and the power supply's wrong quantity becomes the engine's rule.
        /// </summary>
        [Fact]
        public void TheHostsEngine_ReportsAWrongQuantityAsAFailedRule()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Program.Main(new[] { Path.Combine(Dir, "Rack.xml"), "engine", Path.Combine(Dir, "Solbetia.NGConfigurator.NreMediator.dll"),
                    "Solbetia.NGConfigurator.NreMediator.NreMediator", "Core 1" }));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("External engine Solbetia.NGConfigurator.NreMediator.NreMediator on Core 1: failed (-1)", output.ToString());
            Assert.Contains("  rule: PSU: quantity 0 is not valid, it must be at least 1. - [NG]", output.ToString());
        }

        [Fact]
        public void AValidTree_PassesWithoutRules()
        {
            Device edge = Open("Edge");
            IExternalEngineMediator mediator = CreateByTypeName();
            Assert.True(mediator.LoadConfiguration(edge));
            byte* native;
            var engine = NewEngine(out native);
            Assert.Equal(1, mediator.Validate(new ExternalValidationParams(false, false, false, -1, engine, null), edge));
            Assert.Empty(Rules(native));
        }

        [Fact]
        public void ASkippedRule_MakesNoRuleButTheResultStaysFailed()
        {
            Device core = Open("Core 1");
            IExternalEngineMediator mediator = CreateByTypeName();
            mediator.LoadConfiguration(core);
            byte* native;
            var engine = NewEngine(out native);
            var skip = new List<string> { "NG.Quantity.NotPositive" };
            Assert.Equal(-1, mediator.Validate(new ExternalValidationParams(false, false, false, -1, engine, skip), core));
            Assert.Empty(Rules(native));
        }
    }
}
