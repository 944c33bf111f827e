/*
 * Subclasses supply GenerateObject; engine-side code creates objects through
 * GenerateObjectInternal, which just calls it.
 */
using System.Diagnostics.CodeAnalysis;

namespace NreAPI
{
    public abstract partial class BoundObjectFactory2<T>
    {
        protected abstract T GenerateObject();

        public BoundObjectFactory2()
        {
        }

	    internal T GenerateObjectInternal()
	    {
            return GenerateObject();
	    }
    }
}
