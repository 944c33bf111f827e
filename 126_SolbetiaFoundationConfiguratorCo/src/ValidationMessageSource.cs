namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Names what raised a validation message by a string ID alone.
    /// </summary>
    public class ValidationMessageSource
    {
        string sourceId;

        public string SourceID
        {
            get { return sourceId; }
            set { sourceId = value; }
        }

        public ValidationMessageSource(string sourceID)
        {
            this.SourceID = sourceID;
        }
    }
}
