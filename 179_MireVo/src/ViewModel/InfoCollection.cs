namespace MireVo.ViewModel
{
    /// <summary>
    /// One line of the read-only machine facts shown in the form: a caption and its value.
    /// </summary>
    public class InfoCollection
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
