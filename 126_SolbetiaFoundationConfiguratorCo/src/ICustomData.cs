namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Marks the data a caller attaches to a configuration component or path (e.g. the id of the
    /// engine object it mirrors); the configurator keeps it and hands it back untouched.
    /// </summary>
    public interface ICustomData
    {
    }
}
