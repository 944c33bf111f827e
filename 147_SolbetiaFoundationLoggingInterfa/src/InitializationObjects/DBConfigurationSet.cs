namespace Solbetia.Foundation.Logging.Interfaces.InitializationObjects
{
    /// <summary>
    /// Defines a set of Database configuration properties or objects
    /// </summary>
    public class DBConfigurationSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DBConfigurationSet"/> class.
        /// </summary>
        /// <param name="connectionString">A connection string to connect to the database where the log will be inserted.</param>
        /// <param name="addCategoryStoredProcedure">The stored procedure used to add a category.</param>
        /// <param name="writeLogStoredProcedure">The stored procecure used to write an entry log.</param>
        public DBConfigurationSet(string connectionString = @"Data Source=.\SQLEXPRESS;AttachDbFilename=|DataDirectory|\Logging.mdf; Integrated Security=True;User Instance=True",
                                  string addCategoryStoredProcedure = @"AddCategory",
                                  string writeLogStoredProcedure = @"WriteLog")
        {
            // Stored as given with no checks; null or empty names are only caught by whatever
            // opens the connection.
            this.ConnectionString = connectionString;
            // The default names are stored procedures that must exist in the target database.
            this.AddCategoryStoredProcedure = addCategoryStoredProcedure;
            // The default connection attaches a Logging.mdf file under DataDirectory to a local
            // SQL Express user instance.
            this.WriteLogStoredProcedure = writeLogStoredProcedure;

        }

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString { get; set; }
        /// <summary>
        /// Gets or sets the name of the add category stored procedure.
        /// </summary>
        /// <value>The name of the add category stored procedure.</value>
        public string AddCategoryStoredProcedure { get; set; }
        /// <summary>
        /// Gets or sets the name of the write log stored procedure.
        /// </summary>
        /// <value>The name of the write log stored procedure.</value>
        public string WriteLogStoredProcedure { get; set; }
    }
}
