// Stands in for the native rules engine's run of an external rules engine on a device
// (NreExternalClrEngineImpl): the engine is made for the mediator its method info names (the
// module's path at +4, the class name at +8) and creates it by type name (Module1.CreateMediator, through
// GetMediatorType) into its mediator slot at +36; it has the mediator load the device's
// configuration and validate it; the rules the mediator makes for failed checks go in the engine's
// list at +4 (a native rule holds its managed ExternalRule at +112). Compiled into 153.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NreAPI;

namespace Host
{
    public static unsafe class HostExternalEngine
    {
        /// <summary>
        /// Validates the device (by index) with the mediator class of the module; the rules made for
        /// failed checks come back, result is the mediator's (1 passed, -1 failed). Throws when the
        /// mediator cannot be made or cannot load the device's configuration.
        /// </summary>
        public static List<ExternalRule> Validate(string module, string className, int deviceIndex, out int result)
        {
            byte* engine = (byte*)NativeHeap.Alloc(64);
            Module1.InitGCRoot((ExternalEngineMediatorHandle*)(engine + 36));
            byte* methodInfo = (byte*)NativeHeap.Alloc(16);
            *(int*)(methodInfo + 4) = NativeHeap.NewString(module);
            *(int*)(methodInfo + 8) = NativeHeap.NewString(className);
            if (Module1.CreateMediator((NreExternalClrEngineImpl*)engine, (NXIClrMethodInfo*)methodInfo) == 0)
                throw new ArgumentException("No mediator class " + className + " in " + module);
            IExternalEngineMediator mediator = Module1.GetGCRootTarget((ExternalEngineMediatorHandle*)(engine + 36));
            Device device = Device.GetDevice(deviceIndex);
            if (!mediator.LoadConfiguration(device))
                throw new InvalidOperationException(className + " could not load the configuration of device " + deviceIndex);
            ExternalEngine external = new ExternalEngine();
            external.m_pEngine = (NreExternalClrEngineImpl*)engine;
            result = mediator.Validate(new ExternalValidationParams(false, false, false, -1, external, null), device);

            List<ExternalRule> rules = new List<ExternalRule>();
            for (BaseObjectList.CNode* node = ((BaseObjectList*)(engine + 4))->m_pNodeHead; node != null; node = node->pNext)
            {
                byte* rule = *(byte**)((byte*)node + sizeof(BaseObjectList.CNode));
                int handle = rule == null ? 0 : *(int*)(rule + 112);
                if (handle != 0) rules.Add((ExternalRule)GCHandle.FromIntPtr(new IntPtr(handle)).Target);
            }
            return rules;
        }
    }
}
