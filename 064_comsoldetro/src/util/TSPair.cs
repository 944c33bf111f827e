/*
 * A TSConstPair whose setters are overridden only to call the base versions, which leaves
 * behaviour and access unchanged.
 */
namespace com.soldetro.util
{
    public class TSPair : TSConstPair
    {
        public TSPair(object first, object second) : base(first, second)
        {
        }

        public TSPair()
        {
        }

        protected internal override void setFirstObject(object obj)
        {
            base.setFirstObject(obj);
        }

        protected internal override void setSecondObject(object obj)
        {
            base.setSecondObject(obj);
        }
    }
}
