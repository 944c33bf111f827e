/*
 * Extends the layout node base with extra internal numeric and flag fields that other layout code
 * reads and writes directly. Its two constructors only hand construction and deserialization to
 * the base class, so every field added here starts at its default value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.common
{
	[Serializable]
	public sealed class DetailedNode : LayoutNode4
	{
		internal double Hue;

		internal double Quality;

		internal bool Ready;

		internal double Alpha;

		internal double Beta;

		internal double Height;

		internal bool Active;

		internal double Bias;

		internal double Cost;

		internal double Delta;

		internal double Energy;

		internal double Factor;

		internal double Gain;

		internal double Interval;

		internal double Jitter;

		internal float Scale;

		internal double Limit;

		internal double Margin;

		internal double Noise;

		private const long SerialVersionUid = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DetailedNode()
			: base()
		{
		}

		protected DetailedNode(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
