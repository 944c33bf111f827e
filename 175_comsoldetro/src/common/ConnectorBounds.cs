/*
 * A rectangle that also carries the connector it was made for, so code that works with bounds can
 * get back to that connector.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	[global::System.Serializable]
	public class ConnectorBounds : com.soldetro.drawing.geometry.TSConstRect
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void ResetStatics() { }

		private com.soldetro.drawing.TSConnector connector;

		public ConnectorBounds(com.soldetro.drawing.geometry.TSConstRect tscr, com.soldetro.drawing.TSConnector tsc) : base(tscr)
		{
			this.connector = tsc;
		}

		public virtual com.soldetro.drawing.TSConnector GetConnector()
		{
			return connector;
		}

		/// <summary>
		/// Deserialization restores only the rectangle, and the connector field is left null.
		/// </summary>
		protected ConnectorBounds(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
