/*
 * Keeps firewall settings (host, port, type, user, password, auto-detect) and rejects every change
 * while the connected flag is set. Setting the user or the password rebuilds a derived
 * authentication string from both. Setting the type fills in a default port if none was set.
 */
using System;

namespace nsoftware.core
{
	#region FirewallSettings
	internal class FirewallSettings : System.ICloneable
	{
		public FirewallSettings()
		{}
		
		public string GetAuthentication()
		{
			return authentication;
		}
		
		public string GetHost()
		{
			return host;
		}
		
		public string GetPassword()
		{
			return password;
		}
		
		public int GetPort()
		{
			return port;
		}
		
		public int GetFirewallType()
		{
			return firewallType;
		}
		
		public string GetUser()
		{
			return user;
		}
		
		public bool GetAutoDetect()
		{
			return autoDetect;
		}
		
		public void SetHost(string value)
		{
			if (connected)
				throw new iph80bd(211, "Cannot change Firewall Host while connected.");
				
			// Null becomes an empty string, so ComputeAuthentication can read Length without a
			// null check.
			host = value != null ? value : EmptyString();
		}
		
		public void SetPassword(string value)
		{
			if (connected)
				throw new iph80bd(211, "Cannot change Firewall Password while connected.");
				
			password = value != null ? value : EmptyString();
			ComputeAuthentication();
		}
		
		public void SetPort(int value)
		{
			if (connected)
				throw new iph80bd(211, "Cannot change Firewall Port while connected.");
				
			port = value;
		}
		
		public void SetFirewallType(int value)
		{
			if (connected)
				throw new iph80bd(211, "Cannot change Firewall Type while connected.");
				
			firewallType = value;
			// A default is applied only while port is still 0: type 1 gives 80 and any other type
			// gives 1080. A port set earlier is kept.
			if (port == 0)
				port = value == 1 ? 80 : 1080;
		}
		
		public void SetUser(string value)
		{
			if (connected)
				throw new iph80bd(211, "Cannot change Firewall User while connected.");
				
			user = value != null ? value : EmptyString();
			ComputeAuthentication();
		}
		
		public void SetAutoDetect(bool value)
		{
			if (connected)
				throw new iph80bd(211, "Cannot change Firewall AutoDetect while connected.");
				
			autoDetect = value;
		}
		
		private void ComputeAuthentication()
		{
				// Compute the authentication string.
			if (user.Length == 0 && password.Length == 0)
			{
				// With no user and no password, authentication stays empty.
				authentication = EmptyString();
			}
			else
			{
				iph80aw sckt = new iph80aw(null, new object());
					
				sckt.lh = 1;
				// The credential is built from "user:password" as they stand at this moment, and is
				// built again whenever the user or the password is set.
				sckt.a(iph80dj.d(user + ":" + password));
	
				// Any iph80bd thrown here is ignored, so authentication is still read from sckt
				// afterward.
				try
				{
					sckt.d(2);
				}
				catch (iph80bd)
				{ }
	
				authentication = iph80dj.a(sckt.l());
			}
		}

		public void SetConnected(bool value)
		{
			connected = value;
		}
		
		public object Clone()
		{
			// The copy is shallow and includes the connected flag, so a clone taken while
			// connected also rejects setters.
			return MemberwiseClone();
		}
		
		private static string EmptyString()
		{
			return System.String.Empty;
		}
		
		/// <summary>
		/// Changed only by SetConnected. While it is true, each setter throws iph80bd with code
		/// 211.
		/// </summary>
		private bool connected = false;
		private string authentication = EmptyString();
		private string host = EmptyString();
		private string password = EmptyString();
		private int port = 0;
		private int firewallType = 0;
		private string user = EmptyString();
        private bool autoDetect = false;
    }
	#endregion
	
}
