namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Which kinds of selection an option list offers; static selection is present in every mode.
    /// </summary>
    public enum SelectorMode
    {
        StaticSelectionOnly = 0,
        StaticAndDynamicSelection = 1,
        StaticAndExclusionSelection = 2
    }
}
