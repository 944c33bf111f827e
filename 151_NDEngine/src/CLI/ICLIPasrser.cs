namespace NDEngine.CLI
{
    /// <summary>
    /// Marker of a CLI output parser: ParsingCompound loads every class that implements it and files
    /// it under each parser interface (ICLISysNameParser, ICLIInvetoryParser, ...) it also implements.
    /// </summary>
    public interface ICLIPasrser
    {
    }
}
