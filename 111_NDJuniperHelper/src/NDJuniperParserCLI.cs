/*
 * Connects to a network device through a CLI helper and runs a hardware-inventory command, then a
 * version command, both asking for XML replies, and turns each reply into serializable objects.
 * GetDeviceConfiguration stores the connection details and request id, and RunCommand starts the
 * first command. CommandHelperResultCallback parses each reply: a successful inventory parse
 * chains straight into the version command, and the caller's callback fires after the version step
 * or on the first error. The inventory becomes a JuniperTree that GetNextTreeElement walks
 * depth-first, and version data is looked up per node with GetSoftwareInformation.
 */
using NDClientWrapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace NDJuniperHelper
{
   
   
   
    /// <summary>
    /// One instance serves one request at a time: each GetDeviceConfiguration call overwrites
    /// _connectionDetials and _reqId, and a successful parse replaces _tree or _versionParser.
    /// </summary>
    public class NDJuniperParserCLI
    {
        #region Definition

        /// <summary>
        /// Keeps the arguments of GetDeviceConfiguration so that RunCommand can connect again for
        /// the follow-up version command without the caller passing them twice.
        /// </summary>
        private struct ConnectionDetails
        {
            public string HostAddr { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string Protocol { get; set; }
            public int Timeout { get; set; }
        }
        /// <summary>
        /// The numeric value is passed to Connect as the request id and comes back as the id
        /// argument of CommandHelperResultCallback, which casts it back to decide which parser
        /// handles the reply.
        /// </summary>
        public enum JuniperQuery
        {
            None = 0,
            Configuration = 1,
            Version = 2,
            Last
        }

        #endregion

        private CommandResultCallback _onCommandResult;
        private ProgressCallback _onProgress;
        /// <summary>
        /// Filled by InitCallbacks and read only when the parameterless constructor runs, so
        /// InitCallbacks has to be called first; instances built earlier keep whatever values the
        /// fields held then.
        /// </summary>
        static private CommandResultCallback _onCommandResultStatic;
        static private ProgressCallback _onProgressStatic;
        /// <summary>
        /// Static and shared by every instance; it holds the context of the thread that last called
        /// InitCallbacks and can be null.
        /// </summary>
        static SynchronizationContext _syncContext;

        /// <summary>
        /// Volatile because it is read in the finalizer, which runs on the finalizer thread, and in
        /// the result callback, which need not run on the thread that called Destroy.
        /// </summary>
        volatile bool _isDisposed;
        ConnectionDetails _connectionDetials;
        NDCLiCommandHelper _cliCommandHelper;
        JuniperTree _tree;
        JuniperVersionParser _versionParser;
        int _reqId;

        /// <summary>
        /// Either callback may be null; a null result callback means outcomes are dropped, and the
        /// progress callback is handed unchanged to every helper RunCommand creates.
        /// </summary>
        public NDJuniperParserCLI(CommandResultCallback cmdResultCB, ProgressCallback progressCB)
        {
            _onCommandResult = cmdResultCB;
            _onProgress = progressCB;
        }
        /// <summary>
        /// Copies the static callbacks as they stand at construction time; later InitCallbacks
        /// calls do not reach this instance.
        /// </summary>
        public NDJuniperParserCLI() : this(_onCommandResultStatic, _onProgressStatic) { }
        /// <summary>
        /// Destroy suppresses finalization, so this runs only for instances that were never
        /// destroyed explicitly.
        /// </summary>
        ~NDJuniperParserCLI()
        {
            if (_isDisposed)
                return;
            Destroy();
        }

        /// <summary>
        /// A zero pointer leaves the earlier static delegate in place rather than clearing it.
        /// SynchronizationContext.Current is null on a thread without a context, and results are
        /// then raised directly on the calling thread. The method always returns true.
        /// </summary>
        public static bool InitCallbacks(IntPtr onCommandResult, IntPtr onProgress)
        {
            if (onCommandResult != IntPtr.Zero)
                _onCommandResultStatic = (CommandResultCallback)Marshal.GetDelegateForFunctionPointer(onCommandResult, typeof(CommandResultCallback));
            if (onProgress != IntPtr.Zero)
                _onProgressStatic = (ProgressCallback)Marshal.GetDelegateForFunctionPointer(onProgress, typeof(ProgressCallback));

            _syncContext = SynchronizationContext.Current;
            return true;
        }
        public static void Init(string filePath)
        {

        }

        public static void EnableDebugMode()
        {
          
        }

        /// <summary>
        /// Returns at once; the outcome arrives later through the result callback, tagged with
        /// reqId.
        /// </summary>
        public void GetDeviceConfiguration(string hostAddr, string userName, string password, string command, string protocol, int timeout, int reqId)
        {
            _connectionDetials = new ConnectionDetails()
            {
                HostAddr = hostAddr,
                Username = userName,
                Password = password,
                Protocol = protocol,
                Timeout = timeout
            };
            _reqId = reqId;
            RunCommand(JuniperQuery.Configuration);
        }

        /// <summary>
        /// Matching is exact on NodeName, and the default "" matches entries parsed without a
        /// preceding re-name element. If two entries share the name, SingleOrDefault throws
        /// InvalidOperationException.
        /// </summary>
        public bool GetSoftwareInformation(out SoftwareInformation software, string nodeName = "")
        {
            software = null;
            if (_isDisposed || _versionParser == null || _versionParser.Softwares == null || _versionParser.Softwares.Count==0)
                return false;
            software = _versionParser.Softwares.Where(s => s.NodeName == nodeName).SingleOrDefault();

            return software != null;
        }
        /// <summary>
        /// When called from CommandHelperResultCallback, this destroys the helper whose result is
        /// being handled before it creates the next one.
        /// </summary>
        public void RunCommand(JuniperQuery cmdQuery)
        {
            if (_cliCommandHelper != null)
                _cliCommandHelper.Destroy();

            _cliCommandHelper = new NDCLiCommandHelper(_connectionDetials.Protocol, CommandHelperResultCallback, _onProgress);

            // The "| display xml" suffix asks the device for XML output, which is what
            // ParseDeviceConfigruation and ParseShowVersion read.
            string cmd = "";
            switch (cmdQuery)
            {
                case JuniperQuery.Configuration:
                    cmd = "show chassis hardware | display xml";
                    break;
                case JuniperQuery.Version:
                    cmd = "show version | display xml";
                    break;
                default:
                    return;
            }
           // Passing the query as the id is what lets CommandHelperResultCallback route the reply
           // to the right parser.
           _cliCommandHelper.Connect(_connectionDetials.HostAddr, _connectionDetials.Username, _connectionDetials.Password, "", false, cmd, _connectionDetials.Timeout, (int)cmdQuery, null, null);
 
        }

        /// <summary>
        /// Returns false both when no inventory has been parsed and when the depth-first walk is
        /// exhausted; each call advances the walk by one module.
        /// </summary>
        public bool GetNextTreeElement(out BaseModule module)
        {
            if (_isDisposed || _tree == null)
            {
                module = null;
                return false;
            }
            module = _tree.GetNext();
            return module != null;
        }

        /// <summary>
        /// Repeated calls do nothing. The flag is set before the helper is destroyed, so a result
        /// arriving afterwards returns early in CommandHelperResultCallback.
        /// </summary>
        public void Destroy()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;

            if (_cliCommandHelper != null)
                _cliCommandHelper.Destroy();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A non-empty errCode skips parsing and is reported as is; a null errCode also skips
        /// parsing because it is not equal to string.Empty. The caller always receives an empty
        /// result string and the stored _reqId rather than the incoming id.
        /// </summary>
        private void CommandHelperResultCallback(string result, string errCode, int id)
        {
            if (_isDisposed)
                return;

            string error = errCode;
            if(error == string.Empty)
            {
                switch ((JuniperQuery)id)
                {
                    case JuniperQuery.Configuration:
                        error = ParseDeviceConfigruation(result);
                        if (error == "")
                        {
                            RunCommand(JuniperQuery.Version);
                            return;
                        }      
                        break;
                    case JuniperQuery.Version:
                        error = ParseShowVersion(result);
                        break;
                }

            }
            if (_onCommandResult != null)
            {
                // Posts to the captured context when the callback runs on another thread; the
                // lambda captures error, so the posted call sees the value computed here.
                if (_syncContext != SynchronizationContext.Current && _syncContext != null)
                {
                    _syncContext.Post(p =>
                    {
                        _onCommandResult("", error, _reqId);
                    }, null);
                }
                else
                {
                    _onCommandResult("", error, _reqId);
                }
            }
        }

        /// <summary>
        /// Returns "" on success and an error text otherwise, either a fixed message when no
        /// software-information element was found or the full exception text including its stack
        /// trace.
        /// </summary>
        private string ParseShowVersion(string result)
        {
            try
            {
                using (TextReader reader = new StringReader(result))
                {
                    using (XmlTextReader xmlReader = new XmlTextReader(reader))
                    {
                        // With namespace handling off, prefixed names are compared as written, and
                        // a null resolver stops external entities from being fetched.
                        xmlReader.Namespaces = false;
                        xmlReader.XmlResolver = null;
                        XmlReaderSettings settings = new XmlReaderSettings
                        {
                            IgnoreComments = true,
                            IgnoreWhitespace = true,
                            CheckCharacters = false
                        };

                        using (XmlReader r1 = XmlReader.Create(xmlReader, settings))
                        {
                            List<SoftwareInformation> list = new List<SoftwareInformation>();
                            // name is reset on every pass, so a node name is attached only because
                            // ReadToFollowing moves onto the matching element in the same pass.
                            // For example, <re-name>node0</re-name> followed by
                            // <software-information> yields NodeName "node0", and a reply with no
                            // re-name yields "".
                            while (r1.Read())
                            {
                                string name = "";
                                if (r1.EOF)
                                    break;

                                if (r1.Name == "re-name")
                                {
                                    name = r1.ReadString();
                                    r1.ReadToFollowing("software-information");
                                }
                                if (r1.Name == "software-information")
                                {
                                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SoftwareInformation));
                                    // Deserialize consumes the whole element, including its
                                    // packages, and leaves the reader after its end tag.
                                    SoftwareInformation software = xmlSerializer.Deserialize(r1) as SoftwareInformation;
                                    software.NodeName = name;
                                    list.Add(software);
                                }
                                else if (r1.Name == "cli")
                                {
                                    // Reading stops at the first element named cli, and anything
                                    // after it is ignored.
                                    break;
                                }
                            }
                            if (list.Count == 0)
                                return "NDJuniperParserCLI.ParseShowVersion() problem to parse reply xml";

                            // Replaced only on success, so a failed parse leaves the previous
                            // version data in place.
                            _versionParser = new JuniperVersionParser() { Softwares = list };
                        }
                    }
                }            
            }
            catch (Exception exception)
            {
                return exception.ToString();
            }

            return "";
        }

        /// <summary>
        /// Same reading loop as ParseShowVersion, but for chassis elements. On success it replaces
        /// _tree and resets its iterator.
        /// </summary>
        private string ParseDeviceConfigruation(string result)
        {
            try
            {
                using (TextReader reader = new StringReader(result))
                {
                    using (XmlTextReader xmlReader = new XmlTextReader(reader))
                    {
                        xmlReader.Namespaces = false;
                        xmlReader.XmlResolver = null;
                        XmlReaderSettings settings = new XmlReaderSettings
                        {
                            IgnoreComments = true,
                            IgnoreWhitespace = true,
                            CheckCharacters = false
                        };

                        JuniperTree tree = new JuniperTree();

                        using (XmlReader r1 = XmlReader.Create(xmlReader, settings))
                        {
                            List<Chassis> list = new List<Chassis>();
                            while (r1.Read())
                            {
                                string name = "";
                                if (r1.EOF)
                                    break;

                                if (r1.Name == "re-name")
                                {
                                    name = r1.ReadString();
                                    r1.ReadToFollowing("chassis");
                                }
                                if (r1.Name == "chassis")
                                {
                                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(Chassis));
                                    Chassis chassis = xmlSerializer.Deserialize(r1) as Chassis;
                                    // Stores the node name in CleiCode, replacing any deserialized
                                    // clei-code value; without a preceding re-name it becomes "".
                                    chassis.CleiCode = name;
                                    list.Add(chassis);
                                }
                                else if (r1.Name == "cli")
                                {
                                    break;
                                }
                            }
                            if (list.Count == 0)
                                return "NDJuniperParserCLI.ParseDeviceConfigruation() problem to parse reply xml";

                            tree.RootDevices = list;
                            _tree = tree;
                            _tree.InitIterator();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                return exception.ToString();
            }

            return "";
        }

        /// <summary>
        /// Lists public and non-public instance properties through reflection as
        /// "Name\t=&gt;\tvalue" lines and skips those whose value is null or an empty string. An
        /// array property prints its type name. A null obj throws NullReferenceException.
        /// </summary>
        static public string ToString(object obj, string[] ignoreNames = null)
        {
            StringBuilder sb = new StringBuilder();
            var type = obj.GetType();
            var properties = type.GetProperties(System.Reflection.BindingFlags.Instance
                                                                | System.Reflection.BindingFlags.Public
                                                                | System.Reflection.BindingFlags.NonPublic);

            foreach (var prop in properties)
            {
                if (ignoreNames != null && ignoreNames.Contains(prop.Name))
                    continue;
                var propValue = prop.GetValue(obj, null);
                if (propValue != null)
                {
                    var value = propValue.ToString();
                    if (value != string.Empty)
                    {
                        sb.AppendLine(prop.Name + "\t=>\t" + value);
                    }
                }

            }
            return sb.ToString();
        }
    }

    #region Serilization Objects

    /// <summary>
    /// Holds the chassis roots of one inventory reply and walks them in preorder with an explicit
    /// stack, numbering each module as it goes.
    /// </summary>
    [Serializable]
    [XmlRoot("chassis-inventory")]
    public class JuniperTree
    {
       
        [XmlElement("chassis")]
        public List<Chassis> RootDevices { get; set; }
        [XmlIgnore]
        public BaseModule Current
        {
            get
            {
                if (_stack.Count > 0)
                    return _stack.Peek();
                else
                    return null;
            }
        }

        /// <summary>
        /// The top of the stack is the next module GetNext returns.
        /// </summary>
        Stack<BaseModule> _stack = new Stack<BaseModule>();
        int _idCounter;

        /// <summary>
        /// Roots are pushed in reverse so that RootDevices[0] pops first. They are numbered in list
        /// order, so two roots get Id 1 and 2, both with ParentId 0.
        /// </summary>
        public void InitIterator()
        {
            _idCounter = 0;
            _stack.Clear();
            if (RootDevices != null && RootDevices.Count > 0)
            {
                for (int i = RootDevices.Count - 1; i >= 0; i--)
                {
                    var device = RootDevices[i];
                    device.Id = ++_idCounter;
                    device.ParentId = 0;
                    _stack.Push(device);
                }
            }
        }
        /// <summary>
        /// Children are numbered when their parent is returned, in reverse order. For example, with
        /// roots A(1) and B(2), where A has children x and y, returning A gives y Id 3 and x Id 4.
        /// The following calls return x, then y, then B.
        /// </summary>
        public BaseModule GetNext()
        {
            if (Current == null)
                return null;

            var module = _stack.Pop();

            if (module.HasChildren)
            {
                for (int i = module.Childs.Length - 1; i >= 0; i--)
                {
                    var m = module.Childs[i];
                    m.ParentId = module.Id;
                    m.Id = ++_idCounter;
                    _stack.Push(m);
                }
            }
            SetPositionAndCategory(module);
            return module;
        }
        /// <summary>
        /// More than one chassis in the reply is treated as a cluster.
        /// </summary>
        public bool IsClusteredDevice()
        {
            return (RootDevices != null && RootDevices.Count > 1);
        }
        /// <summary>
        /// The greedy category takes everything before the last whitespace run, and the digits
        /// after it give the position. "Power Supply 2" gives "Power Supply" and 2, while
        /// "Midplane" keeps -1 and "". A digit run too large for int leaves -1 but still sets the
        /// category. A null Name makes Regex.Match throw.
        /// </summary>
        private void SetPositionAndCategory( BaseModule baseModule)
        {
            baseModule.Position = -1;
            baseModule.Category = "";
            var match = Regex.Match(baseModule.Name, @"(?<CATEGORY>^.*)\s+(?<POS>\d+$)");
            if (match.Success)
            {
                int pos;
                if (int.TryParse(match.Groups["POS"].Value, out pos))
                {
                    baseModule.Position = pos;
                }
                baseModule.Category = match.Groups["CATEGORY"].Value;

            }

        }
    }

    /// <summary>
    /// Id, ParentId, Position and Category do not come from the XML; JuniperTree fills them during
    /// the walk.
    /// </summary>
    [Serializable]
    public class BaseModule
    {
        [XmlIgnore]
        public int Id { get; set; }
        [XmlIgnore]
        public int ParentId { get; set; }
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("version")]
        public string Version { get; set; }
        [XmlElement("part-number")]
        public string PartNumber { get; set; }
        [XmlElement("serial-number")]
        public string SerialNumber { get; set; }
        [XmlElement("description")]
        public string Description { get; set; }
        [XmlElement("model-number")]
        public string ModelNumber { get; set; }
        [XmlElement("clei-code")]
        public string CleiCode { get; set; }

        [XmlIgnore]
        public int Position { get; set; }
        [XmlIgnore]
        public string Category { get; set; }

        /// <summary>
        /// Looks up SubModules on the runtime type through reflection; plain BaseModule declares
        /// none and returns false, as does a null or empty array.
        /// </summary>
        public bool HasChildren
        {
            get
            {
                var property = this.GetType().GetProperty("SubModules");
                if (property == null)
                    return false;
                else
                {
                    dynamic list = property.GetValue(this, null);

                    return (list != null && list.Length > 0);
                }
            }
        }
        /// <summary>
        /// Relies on array covariance to return the typed array as BaseModule[]. On a plain
        /// BaseModule the dynamic access throws a binder exception; GetNext reads this only after
        /// HasChildren is true.
        /// </summary>
        public BaseModule[] Childs
        {
            get
            {
                dynamic module = this;
                return module.SubModules != null ? (BaseModule[])module.SubModules : null;
            }
        }

        public override string ToString()
        {
            // Excluding Childs keeps nested modules out of the text and avoids calling a getter
            // that throws on a plain BaseModule.
            return NDJuniperParserCLI.ToString(this, new string[] { "Childs" });
        }
    }

    /// <summary>
    /// Nesting runs from chassis through module, sub-module and sub-sub-module down to
    /// sub-sub-sub-module, with one class per level, each naming its own child element.
    /// </summary>
    [Serializable]
    [XmlRoot("chassis")]
    public class Chassis : BaseModule
    {
        [XmlElement("chassis-module")]
        public Module[] SubModules { get; set; }
    }

    [Serializable]
    public class Module : BaseModule
    {
        [XmlElement("chassis-sub-module")]
        public SubModule[] SubModules { get; set; }
    }

    [Serializable]
    public class SubModule : BaseModule
    {
        [XmlElement("chassis-sub-sub-module")]
        public SubSubModule[] SubModules { get; set; }
    }

    [Serializable]
    public class SubSubModule : BaseModule
    {
        /// <summary>
        /// The deepest level is typed as plain BaseModule, which has no SubModules, so the walk
        /// goes no deeper than this.
        /// </summary>
        [XmlElement("chassis-sub-sub-sub-module")]
        public BaseModule[] SubModules { get; set; }
    }
   
    #endregion

    #region Version Parser

    /// <summary>
    /// Holds every software-information entry from one version reply.
    /// </summary>
    internal class JuniperVersionParser
    {
        public List<SoftwareInformation> Softwares { get; set; }
    }

    [Serializable]
    [XmlRoot("software-information")]
    public class SoftwareInformation
    {
        [XmlIgnore]
        public string NodeName { get; set; }
        [XmlElement("host-name")]
        public string HostName { get; set; }
        [XmlElement("product-model")]
        public string ProductModel { get; set; }
        [XmlElement("product-name")]
        public string ProductName { get; set; }

        [XmlElement("package-information")]
        public PackageInformation[] Packages { get; set; }

        /// <summary>
        /// Takes the Comment of the single package whose Name equals the literal in the filter. It
        /// returns null when no package matches and throws when several do. A trailing bracketed
        /// part is extracted from the first '[': "abc [x.y]" gives "x.y", and "a [b] c [d]" gives
        /// "b] c [d". A comment with no trailing ']' is returned whole.
        /// </summary>
        public string GetSoftwareVersion()
        {
            if (Packages == null)
                return "";
            string ver = Packages.Where(p => p.Name == "junos").Select(p => p.Comment).SingleOrDefault();
            if (!string.IsNullOrEmpty(ver))
            {
                var match = Regex.Match(ver, @"\[(?<VER>.+)\]$");
                if (match.Success)
                    ver = match.Groups["VER"].Value;
            }

            return ver;
        }

        public override string ToString()
        {
            return NDJuniperParserCLI.ToString(this);
        }
    }

    /// <summary>
    /// Holds one name and comment pair from the version reply, read by GetSoftwareVersion.
    /// </summary>
    [Serializable]
    public class PackageInformation
    {
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("comment")]
        public string Comment { get; set; }

        public override string ToString()
        {
            return NDJuniperParserCLI.ToString(this);
        }
    }


    #endregion

}
