namespace com.soldetro.util
{
	/// <summary>
	/// Base64 text for byte arrays (service and licence payloads). Encoded text is broken into lines of
	/// 76 characters unless asked not to; decoding skips white space and gives null for text that is
	/// not Base64.
	/// </summary>
	public class Base64 : java.lang.Object
	{
		private const int MaxLineLength = 76;

		private Base64()
		{
		}

		public static string encodeBytes(byte[] source)
		{
			return encodeBytes(source, true);
		}

		public static string encodeBytes(byte[] source, bool breakLines)
		{
			string text = global::System.Convert.ToBase64String(source);
			if (!breakLines || text.Length <= MaxLineLength)
			{
				return text;
			}
			global::System.Text.StringBuilder lines = new global::System.Text.StringBuilder(text.Length + text.Length / MaxLineLength);
			for (int i = 0; i < text.Length; i += MaxLineLength)
			{
				if (i > 0)
				{
					lines.Append('\n');
				}
				lines.Append(text, i, global::System.Math.Min(MaxLineLength, text.Length - i));
			}
			return lines.ToString();
		}

		public static byte[] decode(string text)
		{
			global::System.Text.StringBuilder clean = new global::System.Text.StringBuilder(text.Length);
			foreach (char c in text)
			{
				if (!char.IsWhiteSpace(c))
				{
					clean.Append(c);
				}
			}
			try
			{
				return global::System.Convert.FromBase64String(clean.ToString());
			}
			catch (global::System.FormatException)
			{
				java.lang.System.err.println("Bad Base64 input: " + text);
				return null;
			}
		}
	}
}
