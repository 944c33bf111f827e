/*
 * Builds XML fragments as strings for the customizer's output: one DxFile element per project
 * file, config set or report attachment. Each carries an Option element, an ObjectMapping element,
 * an optional metadata block and an optional comment. Free-text values placed in attributes or
 * comments go through Helper's special-character replacement first, while metadata values are
 * wrapped in CDATA instead. Subclasses implement Generate to produce the whole document from a
 * path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RenveRix.common;
using static RenveRix.common.Consts;
using static RenveRix.common.Consts.CustomizerBase;

namespace QuaraVo.ui.customizer
{
    public abstract class XmlGeneratorBase
    {
        public abstract System.Xml.XmlDocument Generate(string sysXmlPath);

        public static string GenerateProjectFileElement(ShowMode mode, string description, Dictionary<string, ProjectAttrToListColumnPair> metadata, string storage, string comment)
        {
            //Generate sys.xml
            StringBuilder sb = new StringBuilder(1000);

            // The mode attribute is the enum member name as returned by ToString.
            sb.AppendLine("<DxFile mode='" + mode.ToString() + "'>");

            // Only the description is substituted here; the template and type are fixed to Project
            // File.
            string template = "<Option template=\"Project File\" description=\"{0}\" type=\"Project File\"/>";
            // Description, comment and storage are escaped before insertion.
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref description);
            sb.AppendLine(string.Format(template, description));

            //Add DxObject
            if (!string.IsNullOrEmpty(storage))
            {
                // Storage is escaped and written as an attribute only when it is non-empty;
                // otherwise the mapping has no Storage attribute at all.
                Helper.Instance.ReplaceHtmlSpecialCharcters(ref storage);
                sb.AppendLine("<ObjectMapping SourceObjName=\"Project file\" SourceObjType=\"Project\" calc=\"ProjectFile\" action=\"Upload\" TargetObj=\"\" TargetField=\"\" Storage=\"" + storage + "\"/>");
            }
            else
                sb.AppendLine("<ObjectMapping SourceObjName=\"Project file\" SourceObjType=\"Project\" calc=\"ProjectFile\" action=\"Upload\" TargetObj=\"\" TargetField=\"\"/>");

            //Add Metadata
            if (metadata != null)
                sb.AppendLine(GenerateMetadataElement(metadata));

            // Escaping happens before the emptiness test, so a non-empty comment is always written
            // in escaped form, and an empty one adds no element.
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref comment);
            if (!string.IsNullOrEmpty(comment))
                sb.AppendLine("<comment>" + comment + "</comment>");

            sb.AppendLine("</DxFile>");

            return sb.ToString();
        }

        /// <summary>
        /// Unlike the project file element, Storage is always written, even if empty.
        /// </summary>
        public static string GenerateConfigSetsElement(ShowMode mode, string description, Dictionary<string, ProjectAttrToListColumnPair> metadata, string templatePath, string storage, string comment)
        {
            //Generate sys.xml
            StringBuilder sb = new StringBuilder(1000);

            sb.AppendLine("<DxFile mode='" + mode.ToString() + "'>");

            // All four values are escaped up front, so the Option and ObjectMapping lines can
            // concatenate them directly.
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref description);
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref comment);
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref templatePath);
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref storage);
            // Here templatePath fills the template attribute, and the type is fixed to ConfigSets.
            sb.AppendLine("<Option template=\"" + templatePath + "\" description=\"" + description + "\" type=\"ConfigSets\"/>");

            //Add DxObject
            sb.AppendLine("<ObjectMapping SourceObjName=\"Project file\" SourceObjType=\"Project\" calc=\"ConfigSets\" action=\"Upload\" TargetObj=\"\" TargetField=\"\" Storage=\"" + storage + "\"/>");

            //Add Metadata
            if (metadata != null)
                sb.AppendLine(GenerateMetadataElement(metadata));

            if (!string.IsNullOrEmpty(comment))
                sb.AppendLine("<comment>" + comment + "</comment>");

            sb.AppendLine("</DxFile>");

            return sb.ToString();
        }

        /// <summary>
        /// Writes one item per entry; the dictionary key itself is not written, only the pair's
        /// source type, column display name and value. CDATA sections carry the name and value
        /// without escaping, so a pair with display name Title and value Name becomes
        /// &lt;destination&gt;&lt;![CDATA[Title]]&gt;&lt;/destination&gt;&lt;source&gt;&lt;![CDATA[Name]]&gt;&lt;/source&gt;.
        /// </summary>
        private static string GenerateMetadataElement(Dictionary<string, ProjectAttrToListColumnPair> metadata)
        {
            StringBuilder sb = new StringBuilder(1000);
            sb.AppendLine("<metadata>");
            foreach (string entryKey in metadata.Keys)
            {
                ProjectAttrToListColumnPair pair = metadata[entryKey];
                string entryXml = "<item type='" + pair.SourceType.ToString() + "'><destination><![CDATA[" + pair.ColumnDisplayName + "]]></destination><source><![CDATA[" + pair.Value.ToString() + "]]></source></item>";
                sb.AppendLine(entryXml);
            }

            sb.AppendLine("</metadata>");

            return sb.ToString();
        }

        public static string GenerateAttachmentsElement(RenveRix.common.Context ctx, List<AttachmentItem> attachments, 
            Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>> metadata, Dictionary<string, string> comments)
        {
            // Items are appended one after another with no wrapping root element, so the result is
            // a sequence of DxFile elements.
            StringBuilder sb = new StringBuilder(10000);

            foreach (AttachmentItem attachment in attachments)
            {
                // Attachments without a report path produce no output.
                if (string.IsNullOrEmpty(attachment.ReportPath))
                    continue;

                StringBuilder sbEachItem = new StringBuilder(1024);
                // Mandatory and Optional keep their names; any other mode is written as Default.
                if (attachment.Mode == ShowMode.Mandatory || attachment.Mode == ShowMode.Mandatory)
                    sbEachItem.AppendLine("<DxFile mode='Mandatory'>");
                else if (attachment.Mode == ShowMode.Optional)
                    sbEachItem.AppendLine("<DxFile mode='Optional'>");
                else
                    sbEachItem.AppendLine("<DxFile mode='Default'>");

                string template = "<Option template=\"{0}\" description=\"{1}\" type=\"{2}\" OutputReportName=\"{3}\"/>";
                // The mapping line is built now but appended after the Option line; Storage
                // appears only when the attachment has one.
                string ob = "";
                if (!string.IsNullOrEmpty(attachment.Storage))
                {
                    string storage = attachment.Storage;
                    Helper.Instance.ReplaceHtmlSpecialCharcters(ref storage);
                    ob = "<ObjectMapping SourceObjName=\"DesignDocument\" SourceObjType=\"Report\" calc=\"RunReport\" action=\"Upload\" ShowDrawingHierarchy=\"0\" ShowDrawingDiagram=\"1\" ShowConfigurationHierarchy=\"0\" ShowConfigurationDiagram=\"0\" TargetObj=\"\" TargetField=\"\" Storage=\"" + storage + "\"/>";
                }
                else
                    ob = "<ObjectMapping SourceObjName=\"DesignDocument\" SourceObjType=\"Report\" calc=\"RunReport\" action=\"Upload\" ShowDrawingHierarchy=\"0\" ShowDrawingDiagram=\"1\" ShowConfigurationHierarchy=\"0\" ShowConfigurationDiagram=\"0\" TargetObj=\"\" TargetField=\"\"/>";

                string type = "";
                // The report type comes from the file extension, compared case-insensitively: .dot
                // and .dotx mean Word Report, and anything else means Excel Report.
                if (attachment.ReportPath.ToLower().EndsWith(".dot") || attachment.ReportPath.ToLower().EndsWith(".dotx"))
                    type = "Word Report";
                else
                    type = "Excel Report";

                string template_file_name = "";
                // Paths that contain the bin folder are made relative to it and lowercased, so
                // C:\App\bin\Reports\A.dotx with BinPath C:\App\bin becomes reports\a.dotx. Other
                // paths are kept as given.
                if (!(attachment.ReportPath.ToLower().IndexOf(ctx.BinPath.ToLower()) < 0))
                {
                    template_file_name = attachment.ReportPath.ToLower().Replace(ctx.BinPath.ToLower() + "\\", "");
                }
                else
                {
                    template_file_name = attachment.ReportPath;
                }
                string description = attachment.Description;
                string reportOutputName = attachment.ReportOutputName;
                Helper.Instance.ReplaceHtmlSpecialCharcters(ref description);
                Helper.Instance.ReplaceHtmlSpecialCharcters(ref reportOutputName);
                Helper.Instance.ReplaceHtmlSpecialCharcters(ref template_file_name);
                sbEachItem.AppendLine(string.Format(template, template_file_name, description, type, reportOutputName));

                //add storage
                sbEachItem.AppendLine(ob);

                if (metadata != null)
                {
                    // Metadata and comments are looked up by the original ReportPath, not the
                    // lowercased one.
                    if (metadata.ContainsKey(attachment.ReportPath))
                        sbEachItem.AppendLine(GenerateMetadataElement(metadata[attachment.ReportPath]));
                }

                // Attachment comments are escaped before insertion, like the project file
                // comment.
                if (comments != null)
                {
                    if (comments.ContainsKey(attachment.ReportPath))
                    {
                        string attachmentComment = comments[attachment.ReportPath];
                        Helper.Instance.ReplaceHtmlSpecialCharcters(ref attachmentComment);
                        sbEachItem.AppendLine("<comment>" + attachmentComment + "</comment>");
                    }
                }

                sbEachItem.AppendLine("</DxFile>");
                // Each item is built in its own builder and appended only once it is complete.
                sb.Append(sbEachItem);
            }

            return sb.ToString();
        }
    }
}
