/*
 * Abstract constraint that adds an integer style, -1 by default, and a local flag to TSConstraint,
 * and carries both along in copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;


namespace com.soldetro.service.layout
{
	[Serializable]
	public abstract class SynoFenConstraint : TSConstraint
	{
		private int style;

		private bool local;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenConstraint() : base(0)
		{
			this.style = -1;
			this.local = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenConstraint(int i, int i1) : base(i1)
		{
			this.style = -1;
			this.local = false;
			this.style = i;
		}

		public virtual bool isLocal()
		{
			return this.local;
		}

		public virtual int getStyle()
		{
			return this.style;
		}

		public virtual void setStyle(int i)
		{
			this.style = i;
		}

		public virtual void setLocal(bool b)
		{
			int num = b ? 1 : 0;
			this.local = (num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint tSConstraint)
		{
			base.copy(tSConstraint);
			this.style = -1;
			if (tSConstraint is SynoFenConstraint)
			{
				this.style = ((SynoFenConstraint)tSConstraint).getStyle();
				this.local = ((SynoFenConstraint)tSConstraint).isLocal();
			}
		}

		[HideFromJava]
		protected SynoFenConstraint(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
