namespace ElterixAPI
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Factory that wraps a raw native pointer in the matching managed type, so collections can
    /// yield typed objects.
    /// </summary>
    public abstract class IObjectCreator
    {
        public abstract unsafe object Create(void* pSorceObj);
    }
}
