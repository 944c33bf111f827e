/*
 * Holds a numeric range from start to end, with flags for whether each end is inclusive and an
 * attached tag. Ranges are ordered by end and then by start, and can be sorted through either the
 * Java or the .NET comparison interface.
 */
using java.lang;


namespace com.soldetro.common
{
    public class Interval : java.lang.Object, Comparable
    {
        private double start;
        private double end;
        private bool startInclusive;
        private bool endInclusive;
        private object tag;

        public Interval(double start, double end)
          : this(start, end, false, false, (object)null)
        {
        }

        public Interval(double start, double end, bool startInclusive, bool endInclusive, object tag)
        {
            this.start = start;
            this.end = end;
            this.startInclusive = startInclusive;
            this.endInclusive = endInclusive;
            this.tag = tag;
        }

        public virtual double GetStart()
        {
            return this.start;
        }

        public virtual double GetEnd()
        {
            return this.end;
        }

        public virtual bool IsStartInclusive()
        {
            return this.startInclusive;
        }

        public virtual bool IsEndInclusive()
        {
            return this.endInclusive;
        }

        public virtual object GetTag()
        {
            return this.tag;
        }

        /// <summary>
        /// Compares end first, then start; inclusivity and tag play no part. Example: [1,5] against
        /// [2,5] has equal ends, so start 1 &lt; 2 gives -1.
        /// </summary>
        public virtual int compareTo(object obj)
        {
            Interval other = (Interval)obj;
            int result = 0;
            if (this.end < other.end)
                result = -1;
            else if (this.end > other.end)
                result = 1;
            else if (this.start < other.start)
                result = -1;
            else if (this.start > other.start)
                result = 1;
            return result;
        }

        /// <summary>
        /// Equality uses only start and end, matching hashCode, so intervals that differ only in
        /// inclusivity or tag are equal.
        /// </summary>
        public sealed override bool equals(object obj)
        {
            return obj is Interval && this.start == ((Interval)obj).start && this.end == ((Interval)obj).end;
        }

        public override int hashCode()
        {
            java.lang.Double startValue = new java.lang.Double(this.start);
            java.lang.Double endValue = new java.lang.Double(this.end);
            return startValue.hashCode() ^ endValue.hashCode();
        }

        /// <summary>
        /// Delegates to compareTo so .NET sorting uses the same end-then-start order.
        /// </summary>
        int System.IComparable.CompareTo(object obj)
        {
            return this.compareTo(obj);
        }
    }
}
