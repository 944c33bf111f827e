/*
 * A mutable pair of ints with value equality: two pairs are equal when both coordinates match, and
 * the hash combines both so that equal pairs hash alike.
 */
using System;

namespace com.soldetro.common
{
	public class IntPair : java.lang.Object
	{
		private int x;
		
		private int y;
		
		public virtual int GetX()
		{
			return this.x;
		}
		
		public virtual int GetY()
		{
			return this.y;
		}
		
		public IntPair() : base()
		{
		}
		
		public IntPair(int x, int y) : base()
		{
			this.x = x;
			this.y = y;
		}
		
		public virtual void SetX(int x)
		{
			this.x = x;
		}
		
		public virtual void SetY(int y)
		{
			this.y = y;
		}
		
		/// <summary>
		/// hashCode is overridden alongside this equality.
		/// </summary>
		public override bool equals(object obj)
		{
			if (obj == (object) this)
			{
				return true;
			}
			if (obj is IntPair)
			{
				IntPair other = (IntPair) obj;
				return other.GetX() == this.GetX() && other.GetY() == this.GetY();
			}
			return false;
		}
		
		public override int hashCode()
		{
			// Overflow wraps instead of throwing. For example, (2, 5) hashes to 31*2+5 = 67, and
			// (0, 67) gives the same value.
			return unchecked(31 * this.GetX() + this.GetY());
		}
	}
}
