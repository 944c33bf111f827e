/*
 * Holds three helpers for the revision dialog. verComparer orders grid cells by the VERSION value
 * of their rows. NnetRevisionsInvoker shows the NnetRevisions form modally and reports the outcome
 * as a small XML document through a ref string. WebServiceHelper disables a control around a long
 * operation and then restores its earlier Enabled state. It also blocks while polling an
 * asynchronous call, updating progress, until the call completes or a millisecond budget runs out.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Data;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using Solbetia.Hub.Sprint.Connector;
using Solbetia.Hub.Sprint.SalesXpert.Models;
using Solbetia.Hub.Sprint.ApiClient;

namespace NnetRevisionControl
{
    public class verComparer : IComparer
    {
        NnetRevisions m_theForm;
        public verComparer(NnetRevisions theForm)
        {
            m_theForm=theForm;
        }
        /// <summary>
        /// Looks up the grid column mapped to "VERSION" in the form's m_DbNameToNameMap and
        /// compares the two cells' rows by that column. If there is no mapping, every pair compares
        /// as equal.
        /// </summary>
        public int Compare(object x, object y)
        {
            try
            {
                Infragistics.Win.UltraWinGrid.UltraGridCell ix = (Infragistics.Win.UltraWinGrid.UltraGridCell)x;
                Infragistics.Win.UltraWinGrid.UltraGridCell iy = (Infragistics.Win.UltraWinGrid.UltraGridCell)y;
                string colName=null;                
                bool success=m_theForm.m_DbNameToNameMap.TryGetValue("VERSION", out colName);
                if(!success)
                    return 0;
                object xValue=ix.Row.Cells[colName].Value;
                object yValue=iy.Row.Cells[colName].Value;
                // A blank version, or one containing '*', makes x sort first. This is checked
                // before y, so two such values still return -1.
                if(xValue.ToString()==""||xValue.ToString().Contains("*"))
                    return -1;
                if(yValue.ToString()==""||yValue.ToString().Contains("*"))
                    return 1;                    
                // Subtracting x from y orders versions from highest to lowest. For example, x "3"
                // and y "7" gives 4, so x is placed after y.
                return( Int32.Parse((string)yValue) - Int32.Parse((string)xValue));                
            }
            catch(Exception e)
            {
                // Any failure, such as a bad cast, a missing cell or a non-numeric version, is
                // logged and the pair is treated as equal.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("NNetRevision::Compare failed with exception." + e);
                return 0;
            }            
        }        
    }


    /// <summary>
    /// main wraper class for the funcionality of NnetRevision.
    /// in order to activate Revision we use the class static method InvokeRevisions 
    /// </summary>
    public class NnetRevisionsInvoker
    {        
        /// <summary>
        /// Element and attribute names, and status values, used to build the response XML.
        /// </summary>
        static string REV_CTRL_RESP_TAG = "revisionControlResponse";
        static string STATUS_TAG = "status";
        static string MESSAGE_TAG = "message";
        static string INTER_MSG_TAG = "InternalMsg";
        static string LOG_MSG_TAG = "logMsg";
        static string SUCCEED = "SUCCEED";
        static string FAILED = "FAILED";

#pragma warning disable 672
        /// <summary>    
        /// Shows the Revision form and selected item levels (0,1 or both)    
        /// </summary>
        public static bool InvokeRevisions(string username, string password, string strInputParam1, string strInputParam2, string sessionID, string HelpFilePath, bool bAsBuild, bool bRootInDX, ref string xmlResponse)
        {
            XmlDocument responseXmlDoc = new XmlDocument();
            XmlElement revCtrlResponse = responseXmlDoc.CreateElement(REV_CTRL_RESP_TAG);
            responseXmlDoc.AppendChild(revCtrlResponse);
            // The status starts as SUCCEED and is changed only in the catch block.
            revCtrlResponse.SetAttribute(STATUS_TAG, SUCCEED);
         
            try
            {
                NnetRevisions theForm = new NnetRevisions(username, password, strInputParam1, sessionID, strInputParam2, HelpFilePath, bAsBuild, bRootInDX);
                // ShowDialog blocks until the form closes, so PostCloseDlg runs only after the
                // user has finished with the dialog.
                theForm.ShowDialog();
                theForm.PostCloseDlg();
            }
            catch (Exception e)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("NNetRevisionInvoker::InvokeRevisions failed with exception." + e);
                // On any exception, the status becomes FAILED and three child elements are added:
                // a user-facing message, an internal message, and the exception text with its
                // stack trace.
                revCtrlResponse.SetAttribute(STATUS_TAG,FAILED);     
    
                XmlElement message = responseXmlDoc.CreateElement(MESSAGE_TAG);
                XmlElement internalMsg = responseXmlDoc.CreateElement(INTER_MSG_TAG);
                XmlElement logMsg = responseXmlDoc.CreateElement(LOG_MSG_TAG);     
            
                XmlText messageText = responseXmlDoc.CreateTextNode("Connection to server failed. Please check your internet connection.");
                XmlText internalMsgText = responseXmlDoc.CreateTextNode("Invalid response returned from server");                
                XmlText logMsgText = responseXmlDoc.CreateTextNode(e.Message + e.StackTrace);                
                
                revCtrlResponse.AppendChild(message);
                revCtrlResponse.AppendChild(internalMsg);
                revCtrlResponse.AppendChild(logMsg);
                
                message.AppendChild(messageText);
                internalMsg.AppendChild(internalMsgText);
                logMsg.AppendChild(logMsgText);  

                xmlResponse = responseXmlDoc.DocumentElement.OuterXml;
                
                return false;
            }
            // The caller gets only the root element's markup, for example <revisionControlResponse
            // status="SUCCEED" /> on success.
            xmlResponse = responseXmlDoc.DocumentElement.OuterXml;
            return true;
        }
#pragma warning restore 672
    }

        /// <summary>
        /// Wraps one control for the length of a remote call. BeginLongOperation disables it, the
        /// WaitForAsyncCall overloads poll for completion, and EndLongOperation restores and
        /// refocuses it.
        /// </summary>
        internal class WebServiceHelper
        {
            public WebServiceHelper(Control ctrl, int timeout)
            {
                _timeout = timeout;
                _userControl = ctrl;
                // The Enabled state is captured here, so the helper should be built before the
                // control is disabled. EndLongOperation puts back this value.
                _originalState = ctrl.Enabled;
            }
            public void BeginLongOperation()
            {
                if (_userControl == null)
                    return;

                try
                {
                    _userControl.Enabled = false;
                    ElterixAPI.LongOperationHandler.BeginLongOperation(_userControl);
                }
                catch (Exception e)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("WebServiceHelper::BeginLongOperation failed with exception." + e);
                }
            }
            public void EndLongOperation()
            {
                if (_userControl == null)
                    return;

                try
                {
                    ElterixAPI.LongOperationHandler.EndLongOperation();
                    // Focus and selection are attempted only if the restored state is enabled and
                    // the control has not been disposed in the meantime.
                    _userControl.Enabled = _originalState;
                    if (!_userControl.IsDisposed && _userControl.Enabled == true)
                    {
                        if (_userControl.CanFocus)
                            _userControl.Focus();
                        if (_userControl.CanSelect)
                            _userControl.Select();
                    }
                }
                catch (Exception e)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("WebServiceHelper::EndLongOperation failed with exception." + e);
                }
            }
            /// <summary>
            /// Polls every 100 ms and refreshes progress on each pass. With a 300 ms budget, the
            /// counter goes 300, 200, 100, 0, -100; an unfinished call then ends the loop with a
            /// TimeoutException.
            /// </summary>
            public void WaitForAsyncCall(IAsyncResult asyncResult)
            {
                int curTimeout = _timeout;
                // The loop also stops when the call completed synchronously.
                while (!asyncResult.IsCompleted && !asyncResult.CompletedSynchronously && curTimeout >= 0)
                {
                    UpdateDisplay();
                    System.Threading.Thread.Sleep(100);
                    curTimeout -= 100;
                }
                if (curTimeout < 0)
                {
                    throw new TimeoutException("A timeout occurred, Please repeat the action again.");
                }
            }
            /// <summary>
            /// Same polling and timeout as the IAsyncResult overload, but it checks only
            /// Task.IsCompleted.
            /// </summary>
            public void WaitForAsyncCall(System.Threading.Tasks.Task response)
            {
                int curTimeout = _timeout;
                while (!response.IsCompleted && curTimeout >= 0)
                {
                    UpdateDisplay();
                    System.Threading.Thread.Sleep(100);
                    curTimeout -= 100;
                }
                if (curTimeout < 0)
                {
                    throw new TimeoutException("A timeout occurred, Please repeat the action again.");
                }
            }
            private void UpdateDisplay()
            {
                ElterixAPI.LongOperationHandler.DisplayProgress();
            }

            /// <summary>
            /// A budget in milliseconds, because each 100 ms sleep takes 100 from it.
            /// </summary>
            private int _timeout;
            private Control _userControl;
            private bool _originalState;

        }
    }
