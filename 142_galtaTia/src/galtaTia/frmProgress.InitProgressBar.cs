namespace galtaTia
{
    public partial class frmProgress
    {
        /// <summary>
        /// Sets the bar's range before a report starts, one step per XML node, and puts the bar
        /// at its start.
        /// </summary>
        public void InitProgressBar(ref int min, ref int max)
        {
            if (max < min)
                max = min;
            ProgressBar1.Minimum = min;
            ProgressBar1.Maximum = max;
            ProgressBar1.Value = min;
        }
    }
}
