/*
 * Holds state shared across the program and small helpers around it: a text-file reader and two
 * XML helpers that work on the shared m_xmlDoc. AddErrorNode calls AddNode to find or create the
 * elterixDocDefinitions/body/elterixErrorsList element, then appends one elterixError element to
 * it. m_xmlDoc must already hold a document with an elterixDocDefinitions root and a body child
 * before either XML helper runs. Both helpers catch every exception and report failure only
 * through their return value, null or false.
 */
namespace garnoLin
{
    using Microsoft.CSharp;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using MSXML2;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    [StandardModule]
    internal sealed class mdlGeneral
    {
        /// <summary>
        /// Shared MSXML 6 DOM that both XML helpers read and change; any code can replace it, and
        /// later helper calls act on whichever document it then holds.
        /// </summary>
        public static DOMDocument60 m_xmlDoc;
        public static ELTERIXLogFile m_LogFile;
        
        /// <summary>
        /// Reads the whole text file line by line through VB file numbers. LineInput drops line
        /// terminators, so a file holding "a", newline, "b" returns "ab". An empty file returns
        /// null, because contents starts null and the loop never runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static string GetFile(ref string FilePath)
        {
            // FreeFile returns a file number not currently open; the FileClose below releases it
            // so later calls can reuse it.
            short fileNumber = (short)checked(FileSystem.FreeFile());
            FileSystem.FileOpen(fileNumber, FilePath, OpenMode.Input, OpenAccess.Default, OpenShare.Default, -1);
            string contents = null;
            while (!FileSystem.EOF(fileNumber))
                contents += FileSystem.LineInput(fileNumber);
            FileSystem.FileClose(new int[1] { fileNumber });
            return contents;
        }
        
        /// <summary>
        /// The Parent argument is never read. The lookup uses Child, but when that is missing the
        /// node created is always elterixErrorsList, so this only behaves consistently when Child is
        /// elterixErrorsList.
        /// </summary>
        public static IXMLDOMNode AddNode(ref string Parent, ref string Child)
        {
            // Clears the VB Err state up front so any later check of Err reflects only this call.
            ProjectData.ClearProjectError();
            try
            {
                var clause = mdlGeneral.m_xmlDoc.selectSingleNode("elterixDocDefinitions/body/" + Child);
                if (clause == null)
                {
                    var parentNode = mdlGeneral.m_xmlDoc.selectSingleNode("elterixDocDefinitions/body");
                    var newNode = mdlGeneral.m_xmlDoc.createNode(tagDOMNodeType.NODE_ELEMENT, "elterixErrorsList", "");
                    parentNode.appendChild(newNode);
                    // Looks the node up again by path instead of using newNode; selectSingleNode
                    // returns the first match, so if several elterixErrorsList elements exist the
                    // earliest one is used.
                    clause = mdlGeneral.m_xmlDoc.selectSingleNode("elterixDocDefinitions/body/elterixErrorsList");
                }
                return clause;
            }
            catch (Exception exception1)
            {
                // Recording and then clearing the error leaves Err empty, so a caller learns of
                // the failure only from the null return.
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
                return null;
            }
        }
        
        /// <summary>
        /// Appends one elterixError element carrying id, description and severity attributes. Returns
        /// false on any failure, including when AddNode returned null.
        /// </summary>
        public static bool AddErrorNode(ref string Id, ref string Description, ref string Severity)
        {
            ProjectData.ClearProjectError();
            try
            {
                // hierarchy only fills AddNode's Parent argument; only child affects the lookup.
                var hierarchy = "body";
                var child = "elterixErrorsList";
                var parentNode = mdlGeneral.AddNode(ref hierarchy, ref child);
                // createNode makes a detached element; it joins the document only at the
                // appendChild below, so a failure in between adds nothing. setNamedItem replaces
                // any attribute of the same name. Nothing checks for an existing id, so calling
                // twice with "E1" adds two elements, each shaped like <elterixError id="E1"
                // description="..." severity="..."/>.
                var newNode = mdlGeneral.m_xmlDoc.createNode(tagDOMNodeType.NODE_ELEMENT, "elterixError", "");
                var newAttribute = mdlGeneral.m_xmlDoc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, "id", "");
                newAttribute.nodeValue = Id;
                newNode.attributes.setNamedItem(newAttribute);
                newAttribute = mdlGeneral.m_xmlDoc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, "description", "");
                newAttribute.nodeValue = Description;
                newNode.attributes.setNamedItem(newAttribute);
                newAttribute = mdlGeneral.m_xmlDoc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, "severity", "");
                newAttribute.nodeValue = Severity;
                newNode.attributes.setNamedItem(newAttribute);
                parentNode.appendChild(newNode);
                return true;
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                var result = false;
                ProjectData.ClearProjectError();
                return result;
            }
        }
        
        /// <summary>
        /// File kinds numbered 1 to 8.
        /// </summary>
        public enum FileType
        {
            WordDocument = 1,
            WordTemplate = 2,
            ExcelFile = 3,
            TextFile = 4,
            ImageFile = 5,
            HtmlFile = 6,
            MHTFile = 7,
            OtherFile = 8
        }
        
        public struct ErrorStruct
        {
            public int ErrId;
            public string ErrDescription;
        }
        
        /// <summary>
        /// Message kinds numbered 101 to 105.
        /// </summary>
        public enum MsgType
        {
            MsgLog = 101,
            MsgError = 102,
            MsgWarning = 103,
            MsgFail = 104,
            MsgSuccess = 105
        }
    }
}
