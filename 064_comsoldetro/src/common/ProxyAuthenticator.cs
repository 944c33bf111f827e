/*
 * Answers every password request with the user name and password it was constructed with.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[EnclosingMethod("com.soldetro.common.LicenseLoader", "b", "()Ljava.io.InputStream;")]
	[InnerClass(null, 0)]
	internal class ProxyAuthenticator : java.net.Authenticator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ProxyAuthenticator(LicenseLoader loader, string s, string s1)
		{
			this.owner = loader;
			this.userName = s;
			this.password = s1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.net.PasswordAuthentication getPasswordAuthentication()
		{
			// A new PasswordAuthentication is built on every request, from a character copy of the
			// stored password.
			return new java.net.PasswordAuthentication(this.userName, this.password.ToCharArray());
		}

		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal string userName;

		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal string password;

		/// <summary>
		/// The LicenseLoader this authenticator was created for.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal LicenseLoader owner;
	}
}
