/*
 * Supplies the user name and password passed to its constructor whenever the Java networking layer
 * requests credentials. Unlike the host and user variants, it keeps no server reference.
 */
using System;
using System.Runtime.CompilerServices;


namespace com.soldetro.licensing
{
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.licensing.TSLicenseManager", "setProxyAuthentication", "(Ljava.lang.String;Ljava.lang.String;)V")]
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static)]
	internal sealed class ProxyAuthenticator : global::java.net.Authenticator
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal string UserName;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal string Password;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ProxyAuthenticator(string userName, string password)
		{
			UserName = userName;
			Password = password;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.net.PasswordAuthentication getPasswordAuthentication()
		{
			// Each request gets its own PasswordAuthentication with a newly copied char array of
			// the password.
			return new global::java.net.PasswordAuthentication(UserName, global::java.lang.String.instancehelper_toCharArray(Password));
		}
	}
}
