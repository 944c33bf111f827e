using System.Collections.Generic;
using System.Linq;
using System.IO;


namespace RenveRix.common
{
    /// <summary>
    /// An abstract class of a project that contains basic behavior of project
    /// </summary>
    public abstract class Project
    {
        /// <summary>
        /// Gets the id of the project
        /// </summary>
        public abstract string ProjectId { get; }

        /// <summary>
        /// Gets the local path of the project
        /// </summary>
        public abstract FileInfo ProjectFile { get; }

        /// <summary>
        /// Gets the name of the prjoct extracted from its file name
        /// </summary>
        public abstract string ProjectName { get; }

        /// <summary>
        /// saves the current project
        /// </summary>
        /// <returns>the save result, one of three defined in Consts.SaveProjectResult</returns>
        public abstract Consts.SaveProjectResult SaveProject();   

        /// <summary>
        /// sets value for a project ativirbute
        /// </summary>
        /// <param name="groupName">group name</param>
        /// <param name="attributeName">attribute name</param>
        /// <param name="value">value</param>
        /// <returns></returns>
        public abstract bool SetAttributeValue(string groupName, string attributeName, string value);

        /// <summary>
        /// retrieves a value of a project attribute
        /// </summary>
        /// <param name="groupName">group name</param>
        /// <param name="attributeName">attribute name</param>
        /// <returns></returns>
        public abstract string GetAttributeValue(string groupName, string attributeName);

        /// <summary>
        /// remove a project attribute
        /// </summary>
        /// <param name="groupName">group name, if < null> or "" removes all attributes from the project</param>
        /// <param name="attributeName">attribute name, if <null> or "" all attributed of the group will be removed</param>
        public abstract void RemoveAttribute(string groupName, string attributeName);

        /// <summary>
        /// returns a list of attribute names of a group
        /// </summary>
        /// <param name="groupName">the group name</param>
        /// <returns></returns>
        public abstract List<string> GetGroupAttributes(string groupName);

        /// <summary>
        /// returns a list of all the attributes of a project.
        /// no dupliaction achieved because in .net 2.0 where softmax
        /// works now, hashtabled are not supported and thus the
        /// duplication must be done in more complex manner
        /// thus we have changes this function to return a list of
        /// distinct attributes based on their names
        /// </summary>
        /// <returns></returns>
        public abstract List<string> GetProjectAttributes();


        /// <summary>
        /// Returns a dictionary of all the attributes and all the groups that contaions the attribute
        /// in a list. The attributes are the Keys in the dictionary, and the values are the list of the groups
        /// the attributes belong to.
        /// </summary>
        public abstract Dictionary<string, List<string>> GetGroupsPerAttributes();   
     
        /// <summary>
        /// generates a report, in the predefined way and format, according to the given report template.
        /// The report template must be generated according to the instructions of Solbetia report
        /// file format
        /// </summary>
        /// <param name="reportTemplatePath">the path to the report template file</param>
        /// <param name="fileReportSuffix">the output file type one of the Consts.File types, excel, word or acrobat</param>
        /// <param name="outputReportPath">the output user selected report path with right extension</param>
        /// <param name="errMsg">A custom error message to add to the system error message</param>
        /// <param name="rc">the return code that indicated what failed or succeeded</param>
        /// <returns></returns>
        public abstract bool GenerateReport(string reportTemplatePath, Consts.Report.Suffix fileReportSuffix, 
            ref string outputReportPath,ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// Generates an XML miplex report 
        /// </summary>
        /// <param name="outputReportPath"></param>
        /// <param name="errMsg"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public abstract bool GenerateXmlReport(string reportTemplatePath,ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// Generates an html from all the designs in the current project
        /// </summary>
        /// <param name="outputDirectory">the directory in which the outputted file</param>
        /// <returns></returns>
        public abstract bool GenerateDesignHtmlReport(string outputDirectory);

        /// <summary>
        /// Gets a calculated attribute value given its name, if known in
        /// the property dictionary
        /// </summary>
        /// <param name="groupName">the name of the group the attr belong to</param>
        /// <param name="attributeName">the name of the attribute</param>
        /// <param name="recalculate">to recalculate from design model</param>
        /// <returns></returns>
        public abstract string GetCalculatedAttribute(string groupName, string attributeName,bool recalculate);

        /// <summary>
        /// Gets all calculated attributes from dictionary. If no calculated attributes the
        /// function returns an empty list
        /// </summary>
        /// <returns></returns>
        public abstract List<string> GetCalculatedAttributes();

        /// <summary>
        /// Generates a file that is set of all designs config labels in html format.
        /// </summary>
        /// <param name="outputPath">The output full path on success</param>
        public abstract bool GenerateCiscoConfigSetsFileAsHtml(out string outputPath);

         /// <summary>
        /// Generates a file that is set of all designs config labels in MS Word format.
        /// </summary>
        /// <param name="wordTemplatePath">The MS Word 2013 compatibale template that should be used</param>
        /// <param name="outputPath">The output full path on success</param>
        public abstract bool GenerateCiscoConfigSetsFileAsMSWord(string wordTemplatePath, out string outputPath);

        /// <summary>
        ///  Checks for required project properties if exist in project. The validation definition is 
        ///  information is an xml file, which is deserialized, set in the connector.exe.config, and
        /// injected to the connector on loading
        /// </summary>
        /// <param name="validateInfo">A Validate schema object deserilized from it's xml</param>
        /// <param name="errMsg">In case of failure a composed message of failure</param>
        /// <returns>true if project pass valdiation, false otherwise</returns>
        public abstract bool ValidateProject(xml.Validate validateInfo, ref string errMsg);

        /// <summary>
        /// Checks if the current project is a cisco design where
        /// one, or more designs, contains cisco config sets.
        /// </summary>
        /// <returns></returns>
        public abstract bool IsProjectContainsCiscoConfigSet();


        /// <summary>
        /// Invalidate all of the project labels according to current project studio objects.
        /// This function is needed due to the fact that metadata connectors and it matadata extraction functions will not
        /// work if SV is still opened after the metadata was changed
        /// </summary>
        public abstract bool InvalidateProjectLabels();


        /// <summary>
        /// Tries to opne a project according to a given path.
        /// </summary>
        /// <param name="path">The project path to lioad</param>
        /// <returns></returns>
        public abstract bool OpenProject(string path);

        /// <summary>
        /// Tries to close the current project
        /// </summary>
        /// <returns></returns>
        public abstract bool CloseCurrentProject();

        /// <summary>
        /// The readonly attribute of the project, which is only relevant to some
        /// of the connectors that can automatically save the files without 
        /// a user interferance scuh as jira
        /// </summary>
        public abstract bool Readonly { get; set; }

        /// <summary>
        /// Writes a message to Solbetia studio output window
        /// </summary>
        /// <param name="msg">The message</param>
        public abstract void WriteMessageToOutputWindow(string msg);

        /// <summary>
        /// Adds missing attribute in the project dictonary that was not provisioned due to any reason
        /// This is neded for special design synchronize activities only.
        /// </summary>
        /// <param name="attributes">A List of the missing attributes names only</param>
        public abstract bool AddMissingAttributes(List<string> attributes);

        /// <summary>
        /// Returns the drawings held by the project, as supplied by the concrete implementation.
        /// </summary>
        public abstract List<DrawingItem> GetDrawings();
    }
}
