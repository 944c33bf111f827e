/*
 * Provides a fixed user name and password when the Java networking layer asks for credentials. It
 * also holds a TSLocalLicenseServer reference; all three values are assigned in the constructor
 * and left unchanged afterwards.
 */
using System;
using System.Runtime.CompilerServices;


namespace com.soldetro.licensing
{
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.licensing.TSLocalLicenseServer", "registerUser", "()Lcom.soldetro.licensing.TSLicense;")]
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.InnerClass(null, 0)]
	internal class UserAuthenticator : global::java.net.Authenticator
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal string UserName;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal string Password;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal global::com.soldetro.licensing.TSLocalLicenseServer Server;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal UserAuthenticator(global::com.soldetro.licensing.TSLocalLicenseServer server, string userName, string password)
		{
			Server = server;
			UserName = userName;
			Password = password;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.net.PasswordAuthentication getPasswordAuthentication()
		{
			// Every call creates a fresh PasswordAuthentication whose char array is a new copy of
			// Password, independent of the stored string.
			return new global::java.net.PasswordAuthentication(UserName, global::java.lang.String.instancehelper_toCharArray(Password));
		}
	}
}
