using System;

namespace NreAPI
{
	/// <summary>
	/// Attribute naming the engine-side name a bound property maps to.
	/// </summary>
	public class BoundDXNameAttribute : System.Attribute
	{
		protected string m_Val;

		public string Value
		{
			get
			{
				return m_Val;
			}
			set
			{
				m_Val = value;
			}
		}

		public BoundDXNameAttribute(string value)
		{
			m_Val = value;
		}
	}
}
