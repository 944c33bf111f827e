/*
 * Wraps native engine objects in managed classes: option quantity limits, rule definitions and
 * compounds, external rules and engines, link configuration and physical media, device readers,
 * and plain data holders used by search and update code. Most wrappers hold a raw native pointer
 * and treat null as "nothing there", returning a fixed default (null, "", 0, -1 or true) or
 * ignoring a write. Otherwise they forward to NativeMethods and then call GC.KeepAlive(this), so
 * the wrapper stays reachable until the native call has returned. ExternalEngine.CreateRule yields
 * an ExternalRule, whose Append methods add devices to the add, remove or replace lists of its
 * failed statement. A RuleCompound is stored once per device in the device's Variable, under a
 * fixed key that GenerateCompound and GetComponnd must share.
 */
using ElterixAPI;
using System;
using System.Collections.Generic;

namespace NreAPI {
    public partial class Option : System.IDisposable {
        /// <summary>
        /// Native action this option reads its error-prevention data through; the wrapper only
        /// stores the pointer it is given.
        /// </summary>
        protected unsafe ElterixAction* m_pAction;
        public unsafe Option(ElterixAction* pAction) {
            m_pAction = pAction;
        }
        private void Destroy () {
        }
        /// <summary>
        /// When the action has no error-prevention data, the getter reports true and the setter
        /// writes nothing, so callers cannot tell a missing record from a valid one.
        /// </summary>
        public unsafe bool IsValid { 
            // Marshals the bool as a single byte for interop callers, matching the other U1-marked
            // booleans in these wrappers.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                ElterixErrorPreventionData* pData = GetErrorPreventionData();
                if (pData != null) {
                        bool result = NativeMethods.ErrorPreventionData_GetIsValid(pData);
                        // Keeps the wrapper reachable until the native read has finished, so its
                        // native data cannot be released in the middle of the call.
                        System.GC.KeepAlive(this);
                        return result;
                    }
                System.GC.KeepAlive(this);
                return true;
            }

            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                ElterixErrorPreventionData* pData = GetErrorPreventionData();
                if (pData != null) {
                        NativeMethods.ErrorPreventionData_SetIsValid(pData, value);
                    }
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Returns -1 when there is no error-prevention data; a real limit is whatever the native
        /// record holds, and a set with no record is dropped.
        /// </summary>
        public unsafe int MaximumQuantityAllowed { 
            get {
                ElterixErrorPreventionData* pData = GetErrorPreventionData();
                if (pData != null) {
                        int result = NativeMethods.ErrorPreventionData_GetMaximumQuantity(pData);
                        System.GC.KeepAlive(this);
                        return result;
                    }
                System.GC.KeepAlive(this);
                return -1;
            }
            set {
                ElterixErrorPreventionData* pData = GetErrorPreventionData();
                if (pData != null) {
                        NativeMethods.ErrorPreventionData_SetMaximumQuantity(pData, value);
                    }
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Same -1 fallback as MaximumQuantityAllowed when there is no error-prevention data, so -1
        /// cannot be told apart from a stored -1.
        /// </summary>
        public unsafe int MinimumQuantityAllowed { 
            get {
                ElterixErrorPreventionData* pData = GetErrorPreventionData();
                if (pData != null) {
                        int result = NativeMethods.ErrorPreventionData_GetMinimumQuantity(pData);
                        System.GC.KeepAlive(this);
                        return result;
                    }
                System.GC.KeepAlive(this);
                return -1;
            }
            set {
                ElterixErrorPreventionData* pData = GetErrorPreventionData();
                if (pData != null) {
                        NativeMethods.ErrorPreventionData_SetMinimumQuantity(pData, value);
                    }
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Destroy runs only on an explicit Dispose (disposing == true), not when called with
        /// false.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.Destroy();
            }
        }
        /// <summary>
        /// Suppressing finalization after Dispose(true) keeps a finalizer from running the cleanup
        /// a second time.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
    //
    // NreAPIConstants
    //
    public partial class NreAPIConstants {
        public  NreAPIConstants() {
        }
    }
    public partial class DBLibManager : System.IDisposable {
        /// <summary>
        /// Each of these static queries goes to native code on every read; nothing is cached on the
        /// managed side.
        /// </summary>
        public static bool IsSQLServer { 
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                    return NativeMethods.DBLib_IsSQLServer();
                }
        }
        public static bool IsSQLite { 
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                    return NativeMethods.DBLib_IsSQLite();
                }
        }
        public static bool IsOracle { 
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                    return NativeMethods.DBLib_IsOracle();
                }
        }
        /// <summary>
        /// Internal constructor, so code outside this assembly cannot create a DBLibManager and
        /// uses only the static queries.
        /// </summary>
        internal DBLibManager() {
        }
        private void Destroy () {
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        }
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Base expression: Evaluate returns false for every device, so only subclasses that override
    /// it can match anything.
    /// </summary>
    public class Expression {
        public Expression() {
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool Evaluate(Device dev) {
            return false;
        }
    }
    //
    // UpdateDeviceInfoNode
    //
    public class UpdateDeviceInfoNode {
        /// <summary>
        /// Null until assigned; nothing in this class creates the dictionary.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string,string> m_ChildMatchingPairs;
        /// <summary>
        /// Device predicate, also null until assigned; nothing here invokes it.
        /// </summary>
        protected Func<Device,bool> m_ParentToConsiderMethod;
        public  UpdateDeviceInfoNode() {
        }
        public System.Collections.Generic.Dictionary<string,string> ChildMatchingPairs { get { return m_ChildMatchingPairs; } set { m_ChildMatchingPairs = value; } }
        public Func<Device,bool> ParentToConsiderMethod { get { return m_ParentToConsiderMethod; } set { m_ParentToConsiderMethod = value; } }
    }
    //
    // UpdateDeviceInfoNodeForSetAttribute
    //
    public class UpdateDeviceInfoNodeForSetAttribute : UpdateDeviceInfoNode {
        /// <summary>
        /// Adds an attribute name/value pair and an attribute-to-property name map to the base
        /// node; all three stay null until set.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string,string> m_AttrNameToPropName;
        protected string m_AtrributeName;
        protected string m_AtrributeValue;
        public string AtrributeName { get { return m_AtrributeName; } set { m_AtrributeName = value; } }
        public string AtrributeValue { get { return m_AtrributeValue; } set { m_AtrributeValue = value; } }
        public System.Collections.Generic.Dictionary<string,string> AttrNameToPropName { get { return m_AttrNameToPropName; } set { m_AttrNameToPropName = value; } }
        public  UpdateDeviceInfoNodeForSetAttribute() {
        }
    }
    /// <summary>
    /// Reads attribute and property values as strings from the device at a stored index, returning
    /// "" for any missing link in the chain.
    /// </summary>
    public class DeviceReader {
        /// <summary>
        /// Index of the device, not the device itself, so every read resolves the device afresh.
        /// </summary>
        protected int m_NreIndex;
        /// <summary>
        /// Each call returns a new reader; two readers for the same index are separate objects.
        /// </summary>
        public static DeviceReader GetDeviceReader(int index) {
            return new DeviceReader(index);
        }
        /// <summary>
        /// Missing device or attribute gives "". A present attribute goes through SafeValue, so a
        /// null value also becomes "" rather than throwing on ToString.
        /// </summary>
        public string GetAttrValue(string attrName) {
            Device dev = this.Source;
            if (dev == null)
                return "";
            Attribute attr = dev.GetAttribute(attrName);
            if (attr == null)
                return "";
            return attr.SafeValue.ToString();
        }
        /// <summary>
        /// Locates the form or field by a name path under the source device, then reads the
        /// property from that element; a missing device, element or value yields "".
        /// </summary>
        public string GetPropertyValue(string[] formOrFieldNamePath, string propName) {
            Device dev = this.Source;
            if (dev == null)
                return "";
            Device name4Search = dev.Find(formOrFieldNamePath);
            if (name4Search == null)
                return "";
            object value = name4Search.GetPropertyValue(propName);
            if (value == null)
                return "";
            return value.ToString();
        }
        /// <summary>
        /// Single-name form of the lookup above: Find with one name rather than a path, with the
        /// same "" results on any miss.
        /// </summary>
        public string GetPropertyValue(string formOrFieldName, string propName) {
            Device dev = this.Source;
            if (dev == null)
                return "";
            Device name4Search = dev.Find(formOrFieldName);
            if (name4Search == null)
                return "";
            object value = name4Search.GetPropertyValue(propName);
            if (value == null)
                return "";
            return value.ToString();
        }
        /// <summary>
        /// Reads the property straight from the source device, with no form or field lookup.
        /// </summary>
        public string GetPropertyValue(string propName) {
            Device dev = this.Source;
            if (dev == null)
                return "";
            object value = dev.GetPropertyValue(propName);
            if (value == null)
                return "";
            return value.ToString();
        }
        /// <summary>
        /// Re-resolved through Device.GetDevice on each access, so it reflects whatever device is
        /// at m_NreIndex at that moment.
        /// </summary>
        public Device Source { get { return NreAPI.Device.GetDevice(m_NreIndex); } }
        internal  DeviceReader(int index) {
            m_NreIndex = index;
        }
        /// <summary>
        /// Same lookup as Source, for internal callers.
        /// </summary>
        internal Device GetDevice() {
            return NreAPI.Device.GetDevice(m_NreIndex);
        }
    }
    public class ExternalEngine {
        /// <summary>
        /// Null after construction; CreateRule returns null until internal code assigns a native
        /// engine.
        /// </summary>
        internal unsafe NreExternalClrEngineImpl* m_pEngine;
        /// <summary>
        /// Returns null when there is no engine, the device is null, or native creation fails.
        /// Otherwise it stamps ruleID on the managed rule and returns that rule.
        /// </summary>
        public unsafe ExternalRule CreateRule(Device device, string ruleID) {
            if (m_pEngine == null)
                return null;
            if (device == null)
                return null;
            NreRuleClrExternalImpl* pTmpRule = NativeMethods.ExternalEngine_CreateRule(m_pEngine, device.Index);
            if (pTmpRule == null)
            {
                System.GC.KeepAlive(this);
                return null;
            }
            // Reaches the root object by a fixed byte offset into the native rule, so the offset
            // must match the native layout exactly.
            ExternalRuleRoot* pRuleRoot = (ExternalRuleRoot*)((byte*)pTmpRule + 112);
            // The rule ID is written as given, without checks, so a null or duplicate ID is stored
            // unchanged.
            NativeMethods.ExternalRuleRoot_Target(pRuleRoot).m_RuleID = ruleID;
            System.GC.KeepAlive(this);
            // Returns the managed ExternalRule held by the root, the same object whose m_RuleID
            // was just set.
            return NativeMethods.ExternalRuleRoot_Get(pRuleRoot);
        }
        internal unsafe  ExternalEngine() {
            m_pEngine = null;
        }
    }
    //
    // ExternalRule
    //
    public class ExternalRule {
        /// <summary>
        /// Native rule; while null, GetNreFailedStatementExt returns null and every Append call
        /// does nothing.
        /// </summary>
        internal unsafe NreRuleClrExternalImpl* m_pRule;
        internal string m_RuleID;
        internal int m_nGroupOrder;
        internal int m_nMessageOrder;
        internal string m_Description;
        /// <summary>
        /// Resolves the child library device by name, then adds the pair to the failed statement's
        /// add list. Any null (device, native device, library entry or statement) ends the call
        /// silently.
        /// </summary>
        public unsafe void AppendToAddList(Device CurDevice, string ChildLibDevice) {
            if (CurDevice == null)
                return;
            NreDevice* pCurDevice = CurDevice.GetNreDevice();
            if (pCurDevice == null)
                return;
            // An unknown name yields null here, so nothing is added and no error is raised.
            NreLibraryDeviceBase* pChildLibDat = NreAPI.Device.GetLibraryDeviceByName(ChildLibDevice);
            if (pChildLibDat == null)
                return;
            NreFailedStatementExt* pStatementExt = GetNreFailedStatementExt();
            if (pStatementExt != null)
            {
                // Both the current device and the library device are passed as ElterixDevice
                // pointers; the trailing 1 and false are passed unchanged to the native list call.
                NativeMethods.FailedStatementExt_AppendToAddList(pStatementExt, (ElterixDevice*)pCurDevice, (ElterixDevice*)pChildLibDat, 1, false);
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Same as the name-based overload, but the library entry comes from the given Device's own
        /// library base instead of a lookup by name.
        /// </summary>
        public unsafe void AppendToAddList(Device CurDevice, Device ChildLibDevice) {
            if (CurDevice == null || ChildLibDevice == null)
                return;
            NreDevice* pCurDevice = CurDevice.GetNreDevice();
            if (pCurDevice == null)
                return;
            NreLibraryDeviceBase* pChildLibDat = ChildLibDevice.GetNreLibraryDeviceBase();
            if (pChildLibDat == null)
                return;
            NreFailedStatementExt* pStatementExt = GetNreFailedStatementExt();
            if (pStatementExt != null)
            {
                NativeMethods.FailedStatementExt_AppendToAddList(pStatementExt, (ElterixDevice*)pCurDevice, (ElterixDevice*)pChildLibDat, 1, false);
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Adds a single device to the remove list, silently ignoring a null device, native device
        /// or statement.
        /// </summary>
        public unsafe void AppendToRemoveList(Device RemoveDevice) {
            if (RemoveDevice == null)
                return;
            NreDevice* pRemoveDevice = RemoveDevice.GetNreDevice();
            if (pRemoveDevice == null)
                return;
            NreFailedStatementExt* pStatementExt = GetNreFailedStatementExt();
            if (pStatementExt != null)
            {
                NativeMethods.FailedStatementExt_AppendToRemoveList(pStatementExt, (ElterixDevice*)pRemoveDevice, 1, false);
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Checks CurDevice before RemoveDevice, then resolves the library device by name; any null
        /// stops the call before the native replace list is touched.
        /// </summary>
        public unsafe void AppendToReplaceList(Device RemoveDevice, Device CurDevice, string ChildLibDevice) {
            if (CurDevice == null)
                return;
            if (RemoveDevice == null)
                return;
            NreDevice* pRemoveDevice = RemoveDevice.GetNreDevice();
            if (pRemoveDevice == null)
                return;
            NreDevice* pCurDevice = CurDevice.GetNreDevice();
            if (pCurDevice == null)
                return;
            NreLibraryDeviceBase* pChildLibDat = NreAPI.Device.GetLibraryDeviceByName(ChildLibDevice);
            if (pChildLibDat == null)
                return;
            NreFailedStatementExt* pStatementExt = GetNreFailedStatementExt();
            if (pStatementExt != null)
            {
                NativeMethods.FailedStatementExt_AppendToReplaceList(pStatementExt, (ElterixDevice*)pRemoveDevice, (ElterixDevice*)pCurDevice, (ElterixDevice*)pChildLibDat, 1, false);
            }
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Device-based replace: all three arguments must be non-null and resolve to native
        /// objects, or nothing is appended.
        /// </summary>
        public unsafe void AppendToReplaceList(Device RemoveDevice, Device CurDevice, Device ChildLibDevice) {
            if (CurDevice == null || ChildLibDevice == null || RemoveDevice == null)
                return;
            NreDevice* pRemoveDevice = RemoveDevice.GetNreDevice();
            if (pRemoveDevice == null)
                return;
            NreDevice* pCurDevice = CurDevice.GetNreDevice();
            if (pCurDevice == null)
                return;
            NreLibraryDeviceBase* pChildLibDat = ChildLibDevice.GetNreLibraryDeviceBase();
            if (pChildLibDat == null)
                return;
            NreFailedStatementExt* pStatementExt = GetNreFailedStatementExt();
            if (pStatementExt != null)
            {
                NativeMethods.FailedStatementExt_AppendToReplaceList(pStatementExt, (ElterixDevice*)pRemoveDevice, (ElterixDevice*)pCurDevice, (ElterixDevice*)pChildLibDat, 1, false);
            }
            System.GC.KeepAlive(this);
        }
        public string Description { get { return m_Description; } set { m_Description = value; } }
        public int GroupOrder { get { return m_nGroupOrder; } set { m_nGroupOrder = value; } }
        public int MessageOrder { get { return m_nMessageOrder; } set { m_nMessageOrder = value; } }
        /// <summary>
        /// The cast keeps the numeric value, so RuleFailureActionCode and ElterixFailureActionCode
        /// must agree value for value. Without a native rule the call does nothing.
        /// </summary>
        public unsafe void SetRuleFailureActionCode(RuleFailureActionCode code) {
            NreRuleClrExternalImpl* pRule = m_pRule;
            if (pRule != null)
            {
                NativeMethods.ExternalRuleBase_SetFailureActionCode((NreRuleClrExternalBase*)pRule, (ElterixFailureActionCode)code);
                System.GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Defaults: no native rule, empty rule ID, group order 1, message order 0. Description
        /// stays null.
        /// </summary>
        internal unsafe  ExternalRule() {
            m_pRule = null;
            m_RuleID = "";
            m_nGroupOrder = 1;
            m_nMessageOrder = 0;
        }
        /// <summary>
        /// Returns the native failed statement of this rule, or null when the rule has no native
        /// object. The Append methods depend on it for their target.
        /// </summary>
        internal unsafe NreFailedStatementExt* GetNreFailedStatementExt() {
            NreRuleClrExternalImpl* pRule = m_pRule;
            if (pRule == null)
                return null;
            NreFailedStatementExt* pTmpFail = NativeMethods.ExternalRuleBase_GetFailedStatementExt((NreRuleClrExternalBase*)pRule);
            System.GC.KeepAlive(this);
            return pTmpFail;
        }
    }
    /// <summary>
    /// Options passed to IExternalEngineMediator.Validate, fixed at construction except for
    /// SkipRules.
    /// </summary>
    public class ExternalValidationParams {
        private bool m_bExpand;
        private bool m_bUseCache;
        private bool m_bErrorCorrection;
        private int m_nGroupOrder;
        private ExternalEngine m_Engine;
        private System.Collections.IList m_skipRules;
        /// <summary>
        /// Stores the arguments as given, including a null engine or skip list; nothing is
        /// validated or copied.
        /// </summary>
        public  ExternalValidationParams([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool expand, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool useCache, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool errorCorrection, int groupOrder, ExternalEngine externalEngine, System.Collections.IList skipRules) {
            this.m_bExpand = expand;
            this.m_bUseCache = useCache;
            this.m_bErrorCorrection = errorCorrection;
            this.m_Engine = externalEngine;
            this.m_skipRules = skipRules;
            this.m_nGroupOrder = groupOrder;
        }
        public bool PerformExpand { 
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                return m_bExpand;
            }
        }
        public bool UseCache { 
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                return m_bUseCache;
            }
        }
        public bool PerformErrorCorrection { 
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                return m_bErrorCorrection;
            }
        }
        public ExternalEngine Engine { get { return m_Engine; } }
        /// <summary>
        /// The only settable member, so a mediator may swap the skip list after construction.
        /// </summary>
        public System.Collections.IList SkipRules {
            get {
                return m_skipRules;
            }
            set {
                m_skipRules = value;
            }
        }
        public int GroupOrder { get { return m_nGroupOrder; } }
    }
    /// <summary>
    /// Contract for an external engine mediator: load configuration from a root device, then
    /// validate a device with the given parameters and return an int result.
    /// </summary>
    public abstract class IExternalEngineMediator {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public abstract bool LoadConfiguration(Device root);
        public abstract int Validate(NreAPI.ExternalValidationParams validateParams, Device device);
        public IExternalEngineMediator() {
        }
    }
    public partial class RuleCompound : System.IDisposable {
        /// <summary>
        /// Releases native data on every call, whether disposing is true or false.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            this.ReleaseNative();
        }
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Native rule collection; AddRuleDefenition returns at once while it is null.
        /// </summary>
        internal unsafe Rules* m_pRules;
        private void Destroy () {
            this.ReleaseNative();
        }
        /// <summary>
        /// Builds one native rule that carries the managed creator, order and price, adds it to
        /// m_pRules, and then sets its failure action code mapped from the API code.
        /// </summary>
        public unsafe void AddRuleDefenition(Func<NreAPI.Rule> ruleCreator, NreApiFailureActionCode code, int ruleOrder, int rulePrice) {
            if (m_pRules == null)
                return;
            NreAPI.ClrNreRule* ptr = null;
            {
                // Allocates a fixed-size native block and constructs the rule in place; a null
                // allocation leaves ptr null.
                var __rv_new = (NreAPI.ClrNreRule*)NativeMethods.@new(32u);
                bool __dtor_multi_rule_defn_new_ok = false;
                // The flag is set only after construction returns, so the finally block frees the
                // block only when construction threw.
                try {
                        if (__rv_new != null) {
                                ptr = NativeMethods.ClrNreRule_Construct(__rv_new);
                            }
                        __dtor_multi_rule_defn_new_ok = true;
                    }
                finally {
                    // Destroys and deletes the partly built block during unwinding, so a failed
                    // construction does not leak it.
                    if (!__dtor_multi_rule_defn_new_ok) {
                                NativeMethods.___CxxCallUnwindDelDtor((delegate*<void*, void>)(&NativeMethods.ClrNreRule_Delete), __rv_new);
                            }
                }
            }
            // Stores the managed creator delegate at a fixed byte offset inside the native rule,
            // which must match the native layout.
            NativeMethods.RuleCreatorRoot_Assign((RuleCreatorRoot*)((byte*)ptr + 24), ruleCreator);
            NativeMethods.NreRule_SetOrder((ElterixAPI.NreRule*)ptr, ruleOrder);
            NativeMethods.NreRule_SetPrice((ElterixAPI.NreRule*)ptr, rulePrice);
            // Hands the rule to the native collection before its failure code is set.
            NativeMethods.Rules_Add(m_pRules, ptr);
            // Codes outside the five listed cases leave UNKNOWN_CODE, e.g. an unlisted
            // NreApiFailureActionCode value maps to UNKNOWN_CODE.
            ElterixFailureActionCode failCode = ElterixFailureActionCode.UNKNOWN_CODE;
            switch (code)
            {
                case NreApiFailureActionCode.WARNING_CODE:
                    failCode = ElterixFailureActionCode.WARNING_CODE;
                    break;
                case NreApiFailureActionCode.EXPAND_CODE:
                    failCode = ElterixFailureActionCode.EXPAND_CODE;
                    break;
                case NreApiFailureActionCode.SUGGEST_CODE:
                    failCode = ElterixFailureActionCode.SUGGEST_CODE;
                    break;
                case NreApiFailureActionCode.FAIL_CODE:
                    failCode = ElterixFailureActionCode.FAIL_CODE;
                    break;
                case NreApiFailureActionCode.INFO_CODE:
                    failCode = ElterixFailureActionCode.INFO_CODE;
                    break;
                default:
                    break;
            }
            // Written after Rules_Add, so the rule already in the collection receives the mapped
            // code.
            NativeMethods.NreRule_SetFailureActionCode(ptr, failCode);
            System.GC.KeepAlive(this);
        }
        /// <summary>
        /// Creates a compound for the device only when none is stored; repeated calls keep the
        /// first one and do not invoke the creator again. Null device or creator does nothing.
        /// </summary>
        public static void GenerateCompound(Device device, Func<NreAPI.RuleCompound> compoundCreator) {
            if (device == null)
                return;
            if (compoundCreator == null)
                return;
            Variable var = device.Variable;
            // Must match the key in GetComponnd, or stored compounds are never found.
            string strKey = ".ElterixRuleCompound";
            object stored = var[strKey];
            // && binds tighter than ||, so the creator runs when nothing is stored or the stored
            // value is neither RuleCompound nor a subclass. For example, a stored string is
            // replaced by a new compound.
            if (stored == null || stored.GetType() != typeof(NreAPI.RuleCompound) && !stored.GetType().IsSubclassOf(typeof(NreAPI.RuleCompound)))
                var[strKey] = compoundCreator();
        }
        /// <summary>
        /// Reads back what GenerateCompound stored, returning null for a null Variable, a missing
        /// entry, or a value of any other type.
        /// </summary>
        internal static RuleCompound GetComponnd(Variable var)
        {
            if (var == null)
                return null;
            string strKey = ".ElterixRuleCompound";
            object stored = var[strKey];
            if (stored != null)
            {
                Type tp = stored.GetType();
                if (tp == typeof(RuleCompound) || tp.IsSubclassOf(typeof(RuleCompound)))
                {
                    return (RuleCompound)stored;
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Holds no state; its constructor is internal, so only this assembly creates instances.
    /// </summary>
    public class Global : System.IDisposable {
        private void Destroy () {
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        }
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        internal  Global() {
        }
    }
    //
    // GUIAttributeCreator
    //
    public partial class GUIAttributeCreator : ElterixAPI.IObjectCreator {
        public  GUIAttributeCreator() {
        }
    }
    public partial class GUIAttribute : ManagedMemoryObject {
        /// <summary>
        /// Passes the native source object to ManagedMemoryObject, which holds it as m_pBaseObj for
        /// the members below.
        /// </summary>
        internal unsafe  GUIAttribute(ElterixAPI.NXIBaseObject* pSorceObj) : base(pSorceObj) {
        }
        /// <summary>
        /// Replaces a null Value with "" so callers can call ToString without a null check.
        /// </summary>
        public object SafeValue {
            get {
                object rvVal = Value;
                if (rvVal == null)
                    rvVal = "";
                return rvVal;
            }
        }
        /// <summary>
        /// Maps the native attribute type to a CLR type and gives null when there is no native
        /// object.
        /// </summary>
        public unsafe System.Type Type {
            get {
                NreGUIApiAttribute* raw = (NreGUIApiAttribute*)m_pBaseObj;
                if (raw == null)
                    return null;
                switch (NativeMethods.GuiApiAttribute_GetType(raw))
                {
                    case NXIAttrType.STRING_TYPE:
                        System.GC.KeepAlive(this);
                        return typeof(string);
                    case NXIAttrType.INT_TYPE:
                        System.GC.KeepAlive(this);
                        return typeof(int);
                    case NXIAttrType.FLOAT_TYPE:
                        System.GC.KeepAlive(this);
                        return typeof(float);
                    case NXIAttrType.BOOL_TYPE:
                        System.GC.KeepAlive(this);
                        return typeof(bool);
                    // Any native type not listed above is reported as string.
                    default:
                        System.GC.KeepAlive(this);
                        return typeof(string);
                }
            }
        }
        /// <summary>
        /// Builds a new ReadOnlyAttribute on each read: true only when access rights are READ_ONLY,
        /// otherwise false, and null without a native object.
        /// </summary>
        public unsafe System.Attribute ReadOnlyAttribute { 
            get {
                NreGUIApiAttribute* raw = (NreGUIApiAttribute*)m_pBaseObj;
                if (raw == null)
                    return null;
                System.ComponentModel.ReadOnlyAttribute readOnly = new System.ComponentModel.ReadOnlyAttribute(NativeMethods.GuiApiAttribute_GetAccessRights(raw) == NXIAttrAccessRights.READ_ONLY);
                System.GC.KeepAlive(this);
                return readOnly;
            }
        }
    }
    /// <summary>
    /// Property wrapper over native link physical media; getters fall back to null or 0 when no
    /// native media is held.
    /// </summary>
    public  class LinkPhysicalMedia : System.IDisposable {
        /// <summary>
        /// Set only by the constructor, which accepts null.
        /// </summary>
        private unsafe CLinkPhysicalMedia* m_pLinkPhysicalMedia;
        public unsafe LinkPhysicalMedia(CLinkPhysicalMedia* pPhysicalMedia) {
            m_pLinkPhysicalMedia = pPhysicalMedia;
        }
        private void Destroy () {
        }
        /// <summary>
        /// Reads the native string and copies it into a new managed string on each call.
        /// </summary>
        public unsafe string MediaType { 
            get {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia == null)
                    return null;
                // The native string object is read through String_GetString and turned into a
                // managed string before KeepAlive ends the native access.
                string rValue = new string(NativeMethods.String_GetString((ATL.NativeString*)NativeMethods.PhysicalMedia_GetMediaType(pMedia)));
                System.GC.KeepAlive(this);
                return rValue;
            }
        }
        public unsafe string PhysicalMedia { 
            get {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia == null)
                    return null;
                string rValue = new string(NativeMethods.String_GetString((ATL.NativeString*)NativeMethods.PhysicalMedia_GetPhysicalMedia(pMedia)));
                System.GC.KeepAlive(this);
                return rValue;
            }
            // The medium is kept as the link's media type; dropped when no native media exists.
            set {
                Host.HostLink link = Host.NativeHeap.Get<Host.HostLink>(m_pLinkPhysicalMedia);
                if (link != null)
                    link.MediaType = value ?? "";
            }
        }
        /// <summary>
        /// Returns 0 without native media, so a real speed of 0 looks the same as no media.
        /// </summary>
        public unsafe uint LinkSpeed { 
            get {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia == null)
                    return 0;
                uint rVal = NativeMethods.PhysicalMedia_GetLinkSpeed(pMedia);
                System.GC.KeepAlive(this);
                return rVal;
            }
            // Writes straight to native media and drops the value when none is held.
            set {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia != null)
                    {
                        NativeMethods.PhysicalMedia_SetLinkSpeed(pMedia, value);
                    }
            }
        }
        /// <summary>
        /// Same 0 fallback and straight native write as LinkSpeed.
        /// </summary>
        public unsafe uint CableLenght { 
            get {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia == null)
                    return 0;
                uint length = NativeMethods.PhysicalMedia_GetCableLength(pMedia);
                System.GC.KeepAlive(this);
                return length;
            }
            set {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia != null)
                    {
                        NativeMethods.PhysicalMedia_SetCableLength(pMedia, value);
                    }
            }
        }
        public unsafe string CableType { 
            get {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia == null)
                    return null;
                string rValue = new string(NativeMethods.String_GetString((ATL.NativeString*)NativeMethods.PhysicalMedia_GetCableType(pMedia)));
                System.GC.KeepAlive(this);
                return rValue;
            }
        }
        public unsafe string SpeedUnit { 
            get {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia == null)
                    return null;
                string rValue = new string(NativeMethods.String_GetString((ATL.NativeString*)NativeMethods.PhysicalMedia_GetSpeedUnit(pMedia)));
                System.GC.KeepAlive(this);
                return rValue;
            }
        }
        public unsafe string LenghtUnit { 
            get {
                CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
                if (pMedia == null)
                    return null;
                string rValue = new string(NativeMethods.String_GetString((ATL.NativeString*)NativeMethods.PhysicalMedia_GetLengthUnit(pMedia)));
                System.GC.KeepAlive(this);
                return rValue;
            }
        }
        /// <summary>
        /// Returns the native apply result, or false when there is no native media.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Apply() {
            CLinkPhysicalMedia* pMedia = m_pLinkPhysicalMedia;
            if (pMedia == null)
                return false;
            bool lRetVal = NativeMethods.PhysicalMedia_Apply(pMedia);
            System.GC.KeepAlive(this);
            return lRetVal;
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        }
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
    public partial class LinkHelper : System.IDisposable {
        /// <summary>
        /// Native link configuration; Description, PhysicalMedia and Apply return null or false
        /// while it is null.
        /// </summary>
        private unsafe CLinkConfig* m_pLinkConfig;
        /// <summary>
        /// Source and destination group helpers, built once in the constructor from the given
        /// container and root.
        /// </summary>
        private AggrHelper m_SrcGroups;
        private AggrHelper m_DestGroups;
        /// <summary>
        /// Stores the configuration pointer as given and builds the two AggrHelper objects at once,
        /// even when the pointers are null.
        /// </summary>
        public unsafe LinkHelper(CLinkConfig* pLinkConfig, NreLinkData* pSrcRoot, ILinkDataContainer* pSrcContainer, NreLinkData* pDestRoot, ILinkDataContainer* pDestContainer) {
            m_pLinkConfig = pLinkConfig;
            m_SrcGroups = new NreAPI.AggrHelper(pSrcContainer, pSrcRoot);
            m_DestGroups = new NreAPI.AggrHelper(pDestContainer, pDestRoot);
        }
        private void Destroy () {
        }
        public unsafe string Description { 
            get {
                CLinkConfig* pConfig = m_pLinkConfig;
                if (pConfig == null)
                    return null;
                string rValue = new string(NativeMethods.String_GetString((ATL.NativeString*)NativeMethods.LinkConfig_GetDescription(pConfig)));
                System.GC.KeepAlive(this);
                return rValue;
            }
            // Dropped when no native link configuration exists; it takes effect on Apply.
            set {
                Host.HostLink link = Host.NativeHeap.Get<Host.HostLink>(m_pLinkConfig);
                if (link != null)
                    link.Description = value ?? "";
            }
        }
        /// <summary>
        /// Returns true whenever a native configuration exists; the outcome of LinkConfig_Apply is
        /// not reported.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Apply() {
            CLinkConfig* ptr = m_pLinkConfig;
            if (ptr == null)
                return false;
            NativeMethods.LinkConfig_Apply(ptr);
            System.GC.KeepAlive(this);
            return true;
        }
        /// <summary>
        /// Each read creates a new LinkPhysicalMedia over the native media, giving null when there
        /// is no configuration or media.
        /// </summary>
        public unsafe NreAPI.LinkPhysicalMedia PhysicalMedia { 
            get {
                CLinkConfig* linkConfig = m_pLinkConfig;
                if (linkConfig == null)
                    return null;
                CLinkPhysicalMedia* physicalMedia = NativeMethods.LinkConfig_GetPhysicalMedia(linkConfig);
                if (physicalMedia == null) {
                    System.GC.KeepAlive(this);
                    return null;
                }
                System.GC.KeepAlive(this);
                return new NreAPI.LinkPhysicalMedia(physicalMedia);
            }
        }
        public NreAPI.AggrHelper SrcAggrGroups { get { return m_SrcGroups; } }
        public NreAPI.AggrHelper DestAggrGroups { get { return m_DestGroups; } }
        /// <summary>
        /// Casts the untyped pointers to the native list and container types and passes them on, so
        /// callers must pass pointers of exactly those types.
        /// </summary>
        public static unsafe List<LinkHelper> ConvertToLinks(void* nreLinks, void* pSrcLinkDataContainer, void* pDestLinkDataContainer) {
            return NreAPI.LinkHelper.internal_ConvertToLinks((NreLinkList*)nreLinks, (ILinkDataContainer*)pSrcLinkDataContainer, (ILinkDataContainer*)pDestLinkDataContainer);
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        }
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
    //
    // PriceHelper
    //
    public partial class PriceHelper {
        /// <summary>
        /// Does nothing when GetRuleEngine returns null; otherwise it starts the native price
        /// update and returns no result.
        /// </summary>
        public static unsafe void UpdatePricesAsync() {
            NreAPI.NreRuleEngine* pRuleEngine = (NreAPI.NreRuleEngine*)NativeMethods.GetRuleEngine();
            if (pRuleEngine != null) {
                    NativeMethods.RuleEngine_UpdatePricesAsync(pRuleEngine);
                }
        }
        internal  PriceHelper() {
        }
    }
    //
    // ParametricRuleEngine
    //
    public class ParametricRuleEngine {
        /// <summary>
        /// -1 until a caller assigns a root device ID.
        /// </summary>
        public int RootDeviceID;
        public  ParametricRuleEngine() {
            this.RootDeviceID = -1;
        }
        /// <summary>
        /// The base Run reports false; derived engines override it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool Run() {
            return false;
        }
    }
    //
    // ProvisioningEngineInvoker
    //
    public class ProvisioningEngineInvoker {
        public  ProvisioningEngineInvoker() {
        }
        /// <summary>
        /// Looks the class up by name in the given assembly and invokes its public parameterless
        /// constructor. It returns null when the type or constructor is missing, and assmbl must
        /// not be null.
        /// </summary>
        private static object CreateObject(System.Reflection.Assembly assmbl, string className) {
            object newObj = null;
            Type oType = assmbl.GetType(className);
            if (oType == null)
                return null;
            // Type.EmptyTypes selects only a public instance constructor with no parameters, so
            // types that lack one give null.
            System.Reflection.ConstructorInfo crtinfo = oType.GetConstructor(Type.EmptyTypes);
            if (crtinfo == null)
                return null;
            newObj = crtinfo.Invoke(null);
            if (newObj == null)
                return null;
            return newObj;
        }
    }
    //
    // SearchComponentNode
    //
    public class SearchComponentNode {
        private int m_ID;
        private System.Collections.Generic.IEnumerable<int> m_Path;
        private int m_ParentIndex;
        private System.Collections.Generic.IEnumerable<int> m_PathFromParent;
        /// <summary>
        /// Defaults: ID 0, ParentIndex -1 for no parent, and both paths null until assigned.
        /// </summary>
        public  SearchComponentNode() {
            m_ID = 0;
            m_Path = null;
            m_ParentIndex = -1;
            m_PathFromParent = null;
        }
        public int ID {
            set {
                m_ID = value;
            }
            get {
                return m_ID;
            }
        }
        public System.Collections.Generic.IEnumerable<int> Path {
            set {
                m_Path = value;
            }
            get {
                return m_Path;
            }
        }
        public int ParentIndex {
            set {
                m_ParentIndex = value;
            }
            get {
                return m_ParentIndex;
            }
        }
        public System.Collections.Generic.IEnumerable<int> PathFromParent {
            set {
                m_PathFromParent = value;
            }
            get {
                return m_PathFromParent;
            }
        }
    }
    //
    // ParentCandidate
    //
    public class ParentCandidate {
        /// <summary>
        /// Holds a product ID, the device to attach to, and an index path; all are plain settable
        /// values.
        /// </summary>
        private int m_ProductID;
        private Device m_AttachTo;
        private System.Collections.Generic.IEnumerable<int> m_Path;
        /// <summary>
        /// m_Path is not set here and stays null until assigned.
        /// </summary>
        public  ParentCandidate() {
            m_ProductID = 0;
            m_AttachTo = null;
        }
        public int ProductID {
            set {
                m_ProductID = value;
            }
            get {
                return m_ProductID;
            }
        }
        public Device AttachTo {
            set {
                m_AttachTo = value;
            }
            get {
                return m_AttachTo;
            }
        }
        public System.Collections.Generic.IEnumerable<int> Path {
            set {
                m_Path = value;
            }
            get {
                return m_Path;
            }
        }
    }
    public partial class SearchComponentHelper {
        public  SearchComponentHelper() {
        }
    }
    public partial class SelfManagedDevice : Device {
        /// <summary>
        /// Native object returned by GetActualObject.
        /// </summary>
        protected unsafe NXIBaseObject* m_pObj;
        /// <summary>
        /// Wraps the untyped native pointer in a new SelfManagedDevice on every call; nothing is
        /// cached.
        /// </summary>
        public static unsafe SelfManagedDevice Generate(void* obj) {
            return new SelfManagedDevice(obj);
        }
        /// <summary>
        /// Returns the stored native object as an untyped pointer.
        /// </summary>
        public override unsafe void* GetActualObject() {
            return m_pObj;
        }
        private void Destroy () {
            this.ReleaseNative();
        }
        /// <summary>
        /// Both paths release native data first and then run the base dispose. The try/finally
        /// makes sure the base dispose runs even if the release throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                try {
                    this.Destroy();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else
            {
                // Called with disposing false: releases native data directly, then calls
                // base.Dispose(false).
                try {
                    this.ReleaseNative();
                }
                finally {
                    base.Dispose(false);
                }
            }
        }
    }
}
