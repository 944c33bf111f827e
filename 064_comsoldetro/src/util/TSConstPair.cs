/*
 * Holds two object references and compares pairs by content.
 */
namespace com.soldetro.util
{
    public class TSConstPair : java.lang.Object
    {
        private object first;

        private object second;

        public virtual object getFirstObject()
        {
            return first;
        }

        public virtual object getSecondObject()
        {
            return second;
        }

        public TSConstPair()
        {
        }

        public TSConstPair(object first, object second)
        {
            this.first = first;
            this.second = second;
        }

        /// <summary>
        /// The setters are protected, so outside code sets the parts only through the constructor.
        /// </summary>
        protected internal virtual void setFirstObject(object obj)
        {
            first = obj;
        }

        protected internal virtual void setSecondObject(object obj)
        {
            second = obj;
        }

        public override int hashCode()
        {
            // Null parts hash as 0 and the two hashes are XORed, so (a, b) and (b, a) hash alike,
            // and a pair of equal parts hashes to 0.
            int firstHash = first == null ? 0 : java.lang.Object.instancehelper_hashCode(first);
            int secondHash = second == null ? 0 : java.lang.Object.instancehelper_hashCode(second);
            return firstHash ^ secondHash;
        }

        /// <summary>
        /// Compares both parts with TSSystem.equals; any TSConstPair subclass, such as TSPair, can
        /// equal a plain TSConstPair with the same parts.
        /// </summary>
        public override bool equals(object obj)
        {
            if (obj == (object)this)
            {
                return true;
            }
            if (obj is TSConstPair)
            {
                TSConstPair other = (TSConstPair)obj;
                return TSSystem.equals(getFirstObject(), other.getFirstObject()) && TSSystem.equals(getSecondObject(), other.getSecondObject());
            }
            return false;
        }
    }
}
