namespace ZenraFen
{
    /// <summary>
    /// Posibles valores para el rango de datos del informe de tabla
    /// </summary>
    public enum TableInfoRange
    {
        /// <summary>
        /// Values are 0 to 3 in order; reordering changes any stored selection.
        /// </summary>
        All, NoTotal, OnlyTotal, OnlyHeader,
        /// <summary>
        /// The report engine's (142) table ranges: the table without the total rows, and the same
        /// starting at the design sheet's first row.
        /// </summary>
        includeTotalRow, includeTotalRowWithDesignSheetRow
    }
}
