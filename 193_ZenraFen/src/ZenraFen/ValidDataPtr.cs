namespace ZenraFen
{
    public class ValidDataPtr
    {
        public ValidDataPtr(long id, bool status, long projId = 0)
        {
            Id = id;
            Status = status;
            // An omitted or zero projId leaves ProjId at its default of 0.
            if (projId != 0)
                ProjId = projId;
        }

        /// <summary>
        /// Gets or sets the tuple's project corresponding identifier.
        /// </summary>
        public long ProjId { get; set; }

        /// <summary>
        /// Gets or sets the tuple's identifier.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the status of the data.
        /// </summary>
        public bool Status { get; set; }
    }
}
