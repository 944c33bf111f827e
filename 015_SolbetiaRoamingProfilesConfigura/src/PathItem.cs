namespace Solbetia.RoamingProfilesConfigurator
{
    /// <summary>
    /// One path value read from the roaming settings XML.
    /// </summary>
    internal class PathItem<T>
    {
        public PathItem(T path)
        {
            Path = path;
        }

        public T Path { get; }
    }
}
