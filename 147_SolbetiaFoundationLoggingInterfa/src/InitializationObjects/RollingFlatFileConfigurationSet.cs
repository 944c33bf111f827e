namespace Solbetia.Foundation.Logging.Interfaces.InitializationObjects
{
    /// <summary>
    /// Defines a set of flat file configuration configuration properties or objects of a log file with allowing rolling capabilities
    /// </summary>
    public class RollingFlatFileConfigurationSet : FlatFileConfigurationSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RollingFlatFileConfigurationSet"/> class.
        /// </summary>
        /// <param name="rollSize">The logfile size in KB. Values &lt;0 do not have any effect.</param>
        /// <param name="maxRolls">Maximum count of conserved backup files. Values &lt;0 do not have any effect.</param>
        /// <param name="rollBehavior">Overwrite or Increment behavior if the files exists.</param>
        public RollingFlatFileConfigurationSet(int rollSize = -1,
                                               int maxRolls = -1,
                                               FileExistRollingBehavior rollBehavior = FileExistRollingBehavior.Increment) :

            base("log.txt",
                 "----------------------------------------------------------------------------------------",
                 "")
        {
            // Size in KB; for example, 1024 rolls at about 1 MB, and the default -1 has no effect.
            this.RollSize = rollSize;
            // The default -1 has no effect, so no limit is set on the number of backup files.
            this.MaxRolls = maxRolls;
            // Chooses whether an existing file is overwritten or a numeric suffix is added.
            this.RollBehavior = rollBehavior;
        }

        /// <summary>
        /// Gets or sets the size of the roll.
        /// </summary>
        /// <value>The size of the roll.</value>
        public int RollSize { get; set; }

        /// <summary>
        /// Gets or sets the max count of rolled logs.
        /// </summary>
        /// <value>The max rolls.</value>
        public int MaxRolls { get; set; }

        /// <summary>
        /// Gets or sets the behaviour when rolling over file exists.
        /// </summary>
        /// <value>The roll behavior.</value>
        public FileExistRollingBehavior RollBehavior { get; set; }
    }
}
