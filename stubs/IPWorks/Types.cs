// Stands in for the event argument, firewall and exception types of /n software IP*Works (nsoftware.IPWorks)
// that the Telnet callers (035 TelnetWrapper, NDClientWrapper's NDTelnetClientWrapper) use.
using System;

namespace nsoftware.IPWorks
{
    public enum FirewallTypes
    {
        fwNone
    }

    /// <summary>Firewall settings; only a direct connection (fwNone) is made.</summary>
    public class Firewall
    {
        public FirewallTypes FirewallType { get; set; }
        public int Port { get; set; }
    }

    public class IPWorksException : Exception
    {
        public IPWorksException(string message) : base(message)
        {
        }
    }

    public class TelnetDataInEventArgs : EventArgs
    {
        internal TelnetDataInEventArgs(string text) { Text = text; }
        public string Text { get; }
    }

    public class TelnetDoEventArgs : EventArgs
    {
        internal TelnetDoEventArgs(int optionCode) { OptionCode = optionCode; }
        public int OptionCode { get; }
    }

    public class TelnetWillEventArgs : EventArgs
    {
        internal TelnetWillEventArgs(int optionCode) { OptionCode = optionCode; }
        public int OptionCode { get; }
    }

    public class TelnetConnectedEventArgs : EventArgs
    {
    }

    public class TelnetDisconnectedEventArgs : EventArgs
    {
        internal TelnetDisconnectedEventArgs(int statusCode, string description) { StatusCode = statusCode; Description = description; }
        public int StatusCode { get; }
        public string Description { get; }
    }
}
