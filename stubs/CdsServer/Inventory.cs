// Stand-in for the CDS side that keeps uploaded inventories: transactions (created, filled by uploads through
// the transport service, completed, profiled after a short processing time, re-profiled, aborted, purged),
// the devices each upload carries, the IPv6 and Medianet assessments asked for, and the customers registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace CdsServer
{
    public class Device
    {
        public string Id, Ip, PartNumber, SerialNumber, HostName, DeviceType, SysDescr;

        /// <summary>The operating system family named in the system description (IOS-XE, IOS), or null.</summary>
        public string SoftwareType
        {
            get
            {
                if (SysDescr == null) return null;
                if (SysDescr.Contains("IOS-XE") || SysDescr.Contains("IOS XE")) return "IOS-XE";
                return SysDescr.Contains("IOS") ? "IOS" : null;
            }
        }

        /// <summary>The release after "Version " in the system description, or null.</summary>
        public string SoftwareVersion
        {
            get
            {
                Match m = SysDescr == null ? Match.Empty : Regex.Match(SysDescr, @"Version ([^,\s]+)");
                return m.Success ? m.Groups[1].Value : null;
            }
        }
    }

    public class Transaction
    {
        public string Id, Name, RegistrationId, ServiceType, User;
        public bool Ktn;
        public string State = "Incomplete";
        public DateTime ReadyAt;
        public readonly List<Device> Devices = new List<Device>();
        public string Ipv6State;            // null (not asked), "Process", "Available"
        public DateTime Ipv6ReadyAt;
        public List<XElement> MedianetDevices; // the questionnaire's devices, once asked
    }

    public class Inventory
    {
        readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
        readonly Dictionary<string, string> registrations = new Dictionary<string, string>(); // registration id -> user
        // Ids are never given twice, also across restarts of the stand-in (clients keep them in their databases).
        long next = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond % 100000000 * 100;

        /// <summary>How long profiling (and an IPv6 assessment) takes after the upload is complete.</summary>
        public TimeSpan ProcessingTime = TimeSpan.FromSeconds(1);

        public Transaction Create(string user, string registrationId, string name, string serviceType, bool ktn)
        {
            lock (transactions)
            {
                var t = new Transaction { Id = "CDS" + (++next), User = user, RegistrationId = registrationId, Name = name, ServiceType = serviceType, Ktn = ktn };
                transactions[t.Id] = t;
                return t;
            }
        }

        /// <summary>The caller's transaction; a fault for an unknown id or another user's transaction.</summary>
        public Transaction Get(string user, string id)
        {
            Transaction t;
            lock (transactions)
                if (id == null || !transactions.TryGetValue(id, out t) || t.User != user)
                    throw new SoapFault("Unknown transaction " + id);
            lock (t)
            {
                if (t.State == "Process" && DateTime.UtcNow >= t.ReadyAt) t.State = t.Devices.Count > 0 ? "Complete" : "Error";
                if (t.Ipv6State == "Process" && DateTime.UtcNow >= t.Ipv6ReadyAt) t.Ipv6State = "Available";
            }
            return t;
        }

        public void Remove(string id)
        {
            lock (transactions) transactions.Remove(id);
        }

        /// <summary>Adds the devices of one uploaded inventory document (its root's children) to an open transaction.</summary>
        public int Upload(Transaction t, XElement inventory)
        {
            lock (t)
            {
                if (t.State != "Incomplete") throw new SoapFault("Transaction " + t.Id + " is " + t.State + ": no more uploads");
                int count = 0;
                foreach (XElement d in inventory.Elements())
                {
                    string id = Text(d, "PartyDeviceId");
                    if (string.IsNullOrEmpty(id)) continue;
                    t.Devices.RemoveAll(x => x.Id == id);
                    t.Devices.Add(new Device
                    {
                        Id = id, Ip = Text(d, "PartyDeviceIp"), PartNumber = Text(d, "PartNumber"), SerialNumber = Text(d, "SerialNumber"),
                        HostName = Text(d, "HostName"), DeviceType = Text(d, "DeviceType"),
                        SysDescr = d.Descendants().Where(c => c.Name.LocalName == "Column" && Text(c, "OID") == "1.3.6.1.2.1.1.1")
                            .Select(c => Text(c, "Value")).FirstOrDefault()
                    });
                    count++;
                }
                return count;
            }
        }

        /// <summary>Closes the upload: profiling starts and ends after ProcessingTime.</summary>
        public void StartProcessing(Transaction t)
        {
            lock (t)
            {
                if (t.State == "Aborted") throw new SoapFault("Transaction " + t.Id + " was aborted");
                t.State = "Process";
                t.ReadyAt = DateTime.UtcNow + ProcessingTime;
            }
        }

        public void StartIpv6(Transaction t)
        {
            lock (t)
            {
                t.Ipv6State = "Process";
                t.Ipv6ReadyAt = DateTime.UtcNow + ProcessingTime;
            }
        }

        public string Register(string user)
        {
            lock (registrations)
            {
                string id = "REG" + (++next);
                registrations[id] = user;
                return id;
            }
        }

        public bool RegisteredBy(string registrationId, string user)
        {
            string owner;
            lock (registrations) return registrationId != null && registrations.TryGetValue(registrationId, out owner) && owner == user;
        }

        static string Text(XElement e, string localName)
        {
            XElement c = e.Elements().FirstOrDefault(x => x.Name.LocalName == localName);
            return c == null ? null : c.Value.Trim();
        }
    }

    public class SoapFault : Exception
    {
        public SoapFault(string message) : base(message) { }
    }
}
