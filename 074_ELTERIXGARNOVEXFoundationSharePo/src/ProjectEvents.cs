using System;
using System.Collections;
using System.Windows;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Windows.Interop;

using DxAPI;
using ZenneLia.desktop.ecm;
using JalreTix;
using JalreTix.interfaces;

using Microsoft.Win32;
using System.Security.Principal;

using Application = DxAPI.Application;
using DxProjectStatus = ZenneLia.desktop.ecm.DxSharePointApplication.DxProjectStatus;

namespace ELTERIX.GARNOVEX.Foundation.SharePointForceMode 
{
	public class ProjectEvents
	{
		const string OfflineSaveMessage = "The SharePoint server is currently unreachable.\nChanges will be saved locally.";
		const string OfflineSaveAsMessage = "The SharePoint server is currently unreachable.\nThe original project may remain checked-out in SharePoint.";


		static string sharePointXmlFilePath = string.Empty;
		
		/// <summary>
		/// The XML path stays empty when no runtime ID is found. The library calls then receive an
		/// empty path.
		/// </summary>
		static ProjectEvents()
		{
			//define the path to the SharePoint.xml file under the DB\FILES\FAVORITES folder
			string runtimeID = null;
			QueryResultsHelper helper = new QueryResultsHelper();
			if (helper.GetRunTimeID(out runtimeID))
			{
				sharePointXmlFilePath = System.IO.Path.Combine(Application.ActiveApplication.AppPath, @"DB\FILES\FAVORITES", runtimeID, "SharePoint.xml");
			}
		}

		/// <summary>
		/// When checking-out, publish or checkin, we will temporary ignore the hooks which are generated from these operations, so that they will not be handled recursively.
		/// </summary>
		private static bool IgnoreHook = false;
		
		#region Project events

		public static bool OnOpenProject(long projectID, string projectName, bool bSharePointProject, bool bOpenFromSharePojectFirstTime, ref string errMsg)
		{
			ILogger logger = ElterixLogger.Instance.DefaultLogger;

			logger.WriteInfo("'Open' hook was called for Project " + projectName + " (ID " + projectID + ")");

            if (IgnoreHook)
            {
                IgnoreHook = false;
            }

			if (bOpenFromSharePojectFirstTime)
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Open Project from SharePoint for the first time- Ignore the hook.");

				// We can ignore the event, because it was generated as a result of the publish operation.
				return true;
			}

			//Search for already opened projects being mapped to the same SP project
			if (IsProjectAlreadyOpen(projectName))
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("This project is already open in DX, going to close it.");
				return true;
			}

			//Open the project only from SP (don't check for Bundle file).
			if (!DxSharePointApplication.Instance.IsSharePointSiteAvailable)
			{
				// When SharePoint server is offline, user should be able to open the project in read/edit mode locally,
				//but saving should be done on Save-As only.
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Offline mode");

				if (DxSharePointApplication.Instance.IsEditLocallyMode())
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("The project is in local edit mode, show message to use and quit.");
					// Message box: The SharePoint server is currently unreachable.Changes will be saved locally.
					MessageBox.Show(OfflineSaveMessage, "Open Project", MessageBoxButton.OK, MessageBoxImage.Warning);
					//We do not want to close the project. We gave a message to the user and he will Save-As and then open Bundle file from network folder.
					return true;
				}

				// if the user choose to edit locally, then return true
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Project is not in local edit mode, going to check it out.");
				// CheckOutProject can show the library dialog, where the user may pick local
				// editing. For that reason the edit-locally mode is read again after the call
				// rather than reusing the earlier result.
				bool checkout = CheckOutProject(projectID, projectName);

				if (DxSharePointApplication.Instance.IsEditLocallyMode())
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("User selected to edit the project locally.");
					return true;
				}

				//if the user cancel the opening, we need to close this project so user can open another project
				if (!checkout)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("User selected to cancel the operation, going to close the project.");
					Application.CloseCurrentProject(true);
				}

				return checkout;
			}
			else
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Online mode");

				//Reload the project even if the user choose local edit mode.
				if (DxSharePointApplication.Instance.IsEditLocallyMode())
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("The project is in local edit mode, going to check it in.");

					bool bCheckIn = CheckInProject(projectID, projectName);
					if (bCheckIn)
					{
						ElterixLogger.Instance.DefaultLogger.WriteInfo("Check-in succeeded, going to check it out.");
						bCheckIn = CheckOutProject(projectID, projectName);
					}
					return bCheckIn;
				}

				//Get the current project SharePoint status
				DxProjectStatus sharePointStatus = DxSharePointApplication.Instance.ProjectSharePointStatus;

				ElterixLogger.Instance.DefaultLogger.WriteInfo("Project checkout status is " + sharePointStatus);

				// None status has two cases. A project with no stored library path is
				// unpublished and gets published. A project with a path but None status is
				// treated as read-only because the user lacks permission, and it opens without a
				// server call.
				if (sharePointStatus == DxProjectStatus.None)
				{
					string docPath = GetSPProjectPath(Application.ActiveApplication.ActiveProject);

					if (string.IsNullOrEmpty(docPath))
					{
						ElterixLogger.Instance.DefaultLogger.WriteInfo("Publish the project and check it out.");

						//Publish project to SP Document Library
						return PublishProject(projectID, projectName);
					}
					else
					{
						ElterixLogger.Instance.DefaultLogger.WriteInfo("The project is already published but the check-out status is None: it means the user does not have permissions. Project will be opened as read-only.");
						return true;
					}
				}
				else if (sharePointStatus == DxProjectStatus.CheckOut)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Check in the project.");

					bool bCheckIn = CheckInProject(projectID, projectName);
					if (bCheckIn)
					{
						ElterixLogger.Instance.DefaultLogger.WriteInfo("Check out the project.");
						bCheckIn = CheckOutProject(projectID, projectName);
					}
					return bCheckIn;
				}
				else
				{
					//Project is currently checked in to SharePoint : checkout current project version.
					return CheckOutProject(projectID, projectName);
				}
			}
		}


		public static bool OnCloseProject(long projectID, string projectName, bool bSaved, ref string errMsg)
		{
			bool bResult = true;

			ILogger logger = ElterixLogger.Instance.DefaultLogger;

			logger.WriteInfo("'Close' hook was called for Project " + projectName + " (ID " + projectID + ")");

			// The flag is cleared here as well as by its setter. One ignored close therefore uses
			// it up, even if the Open hook never fires afterwards.
			if (IgnoreHook )
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Close operation will be ignored.");
				IgnoreHook = false;
				return true;
			}

			if (bSaved)
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("User selected to Close and Save the project.");
				// The offline flag is cleared before the online/offline branch. After a successful
				// close the attribute reads false, even when the close happened offline.
				LastSavedOffline = false;

				if (!DxSharePointApplication.Instance.IsSharePointSiteAvailable)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Offline mode. Show message to the user and quit.");
					//Offline - Close and save should be disabled because we save locally on close.
					MessageBox.Show(OfflineSaveMessage, "Close Project", MessageBoxButton.OK, MessageBoxImage.Warning);
				}
				else
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Online mode.");
					//Online Close and Save 

					if (DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.None || 
						(DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.CheckOut && Application.ActiveApplication.ActiveProject.ReadOnly))
					{
						ElterixLogger.Instance.DefaultLogger.WriteInfo("Project is closed, Publish it and keep it checked-in.");

						//Project is closed: Publish it and checkin.

						//Reset the attribute, so the publish method will be called from windows exe because it will see that the project is new
						ResetSPProjectAttribute(Application.ActiveApplication.ActiveProject);

						bResult = PublishProject(projectID, projectName, true);
					}
					else if (DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.CheckOut || DxSharePointApplication.Instance.IsEditLocallyMode())
					{
						//Project currently checked out - Checkin because we save the changes locally in either case.
						bResult = CheckInProject(projectID, projectName);
						ElterixLogger.Instance.DefaultLogger.WriteInfo("Project is currently checked-out, checking it in.");
					}
				}
			}
			else //User didn't save - undo check out
			{
				//If currently checked-out:
				if (DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.CheckOut)
				{
					if (!DxSharePointApplication.Instance.IsSharePointSiteAvailable)
					{
						ElterixLogger.Instance.DefaultLogger.WriteInfo("Offline mode. The project is currently checked-out, no action will be made.");

						//If SharePoint is not currently available - project will be left checked out in SP.
						bResult = true;
					}
					else
					{
						//If SharePoint is available:
						//If the project was "save as" - nothing was changed except an attribute we set. In that case - Undo Checkout
						if (Application.ActiveApplication.ActiveProject.ReadOnly == false)
						{
							ElterixLogger.Instance.DefaultLogger.WriteInfo("Online mode. The project wasn't saved and is currently checked-out, going to discard check-out.");
							//user didn't save the changes - undo check out
							bResult = DiscardCheckOut(projectID, projectName);
						}
					}
				}
			}
			return bResult;
		}


		public static bool OnBeforeSaveAsProject(long oldProjectID, string oldProjectName, int bNewProj, ref string errMsg)
		{
			bool bResult = true;
			ILogger logger = ElterixLogger.Instance.DefaultLogger;
			logger.WriteInfo("'Before Save-As' hook was called for Project " + oldProjectName + " (ID " + oldProjectID + ")");
			if (!DxSharePointApplication.Instance.IsSharePointSiteAvailable)
			{
				MessageBox.Show(OfflineSaveAsMessage, "Save-As Project", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
			else //SP is online
			{
				DxProjectStatus sharePointStatus = DxSharePointApplication.Instance.ProjectSharePointStatus;
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Project checkout status is " + sharePointStatus);
				// A checked-out project has its checkout undone before Save-As, so the original
				// file is not left locked; a checked-in project needs nothing and Save-As goes on.
				if (sharePointStatus == DxProjectStatus.CheckOut)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Project is checked-out, going to check it in.");
					bResult = DiscardCheckOut(oldProjectID, oldProjectName);
				}
			}
			return bResult;
		}


		public static bool OnSaveAsProject(long oldProjectID, string oldProjectName, long newProjectID, string newProjectName, int bNewProj,ref string errMsg)
		{
			bool bResult = true;
			ILogger logger = ElterixLogger.Instance.DefaultLogger;
			logger.WriteInfo("'Save-As' hook was called for Project " + oldProjectName + " (ID " + oldProjectID + ") to save as Project " + newProjectName + " (ID " + newProjectID + ")");
			//If SharePoint is available 
			if (DxSharePointApplication.Instance.IsSharePointSiteAvailable)
			{
				// The new project is automatically opened in SharePoint as a new project after this event:
				// Publish the project to SharePoint.
				bResult = PublishProject(newProjectID, newProjectName);
				ElterixLogger.Instance.DefaultLogger.WriteInfo("'Save-As' hook, publish result:" + bResult.ToString());
			}
			return bResult;
		}
		#endregion

		#region Save project events

		public static bool OnBeforeSaveProject(long oldProjID, string oldProjName, int bNewProj, ref string err)
		{
			bool bResult = true;
			if (!DxSharePointApplication.Instance.IsSharePointSiteAvailable)
			{
				//We don't want to save the changes for a project which was saved/opened offline when online mode is back.
				ELTERIXMessageBox msg = new ELTERIXMessageBox();
				msg.Title = "Save Project";
				msg.Message = "The SharePoint server is currently unreachable, changes will be saved locally.\nSelect Continue to save the changes and edit the project locally, or to preserve the original file, select Cancel to exit and use save as to preserve the changes under a new file name.";

				//Display the message and return the user selection - continue or cancel
				bResult = (bool)msg.ShowDialog();
			}
			return bResult;
		}


		public static bool OnSaveProject(long oldProjID, string oldProjName, int bNewProj, ref string err)
		{
			bool bResult = true;

			ILogger logger = ElterixLogger.Instance.DefaultLogger;

			logger.WriteInfo("'Save' hook was called for Project " + oldProjName + " (ID " + oldProjID + ")");

			// The caller passes the literal "cancel" in err when the user cancelled. In that case
			// nothing is published and the offline flag is not touched.
			if (err == "cancel")
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("'Save' hook, user clicked cancel, do nothing.");
				return bResult;
			}

			if (DxSharePointApplication.Instance.IsEditLocallyMode())
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("'Save' hook, the project is in Local Edit mode. Do nothing.");
			}
			else if (bNewProj == 1 || DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.None)
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("'Save' hook, the project is New: bNewProj=" + bNewProj);
				//for new project or save project as , if it is saved online, then publish it:
				if (DxSharePointApplication.Instance.IsSharePointSiteAvailable)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("'Save' hook, the SP server is online, going to publish the project.");
					//When using event window save, the sharepoint status will be "checked in" 
                    bResult = PublishProject(oldProjID, oldProjName);
				}
			}

			if (!DxSharePointApplication.Instance.IsSharePointSiteAvailable)
			{
				LastSavedOffline = true;
			}
			return bResult;
		}
		#endregion

		#region SP calls

		/// <summary>
		/// Publish project to SharePoint Document Library, close project and open it again from SharePoint
		/// </summary>
		private static bool PublishProject(long projectID, string projectName, bool preventCheckout = false)
		{
			bool bResult = false;
			// The condition is the same one OnCloseProject uses. For any other status Publish is
			// skipped and false is returned, so callers with a checked-in project get a failure
			// result.
			if (DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.None ||
				(DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.CheckOut && Application.ActiveApplication.ActiveProject.ReadOnly))
			{
				// The ordering mode is switched before the flag is set and restored after it is
				// cleared. Every path that changes the mode pairs HandleOrderingMode with
				// RevertOrderingMode, so the registry ends up as it was found. If Publish throws,
				// the mode stays changed.
				bool revertMode = HandleOrderingMode();

				// Publish closes the project and reopens it from the library. The flag makes
				// OnCloseProject return true at once for that close, so the project is not checked
				// in or discarded while it is being published.
				IgnoreHook = true;//Ignore the hooks generated from the publish operation - Close, Open
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Publishing project ID " + projectID + ":" + projectName + " to SharePoint.");
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Sharepoint file path from GARNOVEX: " + sharePointXmlFilePath);
				bResult = DxSharePointApplication.Instance.Publish((int)projectID, sharePointXmlFilePath, DxWindowHandle, true, preventCheckout);
				IgnoreHook = false;

				RevertOrderingMode(revertMode);

				if (bResult)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Project was successfully published to SharePoint");
				}
				else
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("An error occurred while publishing the project to SharePoint.");
				}
			}
			return bResult;
		}


		private static bool CheckInProject(long projectID, string projectName)
		{
			bool bResult = false;
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Check if the project " + projectName + " is currently Checked-Out.");

			// Local edit mode also allows check-in even when the status is not CheckOut.
			// Otherwise the result is false and no server call is made.
			if (DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.CheckOut || DxSharePointApplication.Instance.IsEditLocallyMode())
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Checking-in project ID " + projectID + ":" + projectName + "to SharePoint");
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Sharepoint file path from GARNOVEX: " + sharePointXmlFilePath);
				bResult = DxSharePointApplication.Instance.CheckIn((int)projectID, sharePointXmlFilePath, DxWindowHandle);
				if (bResult)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Project was successfully checked-in to SharePoint");
				}
				else
				{
					ElterixLogger.Instance.DefaultLogger.WriteWarning("An error occurred while checking-in the project to SharePoint.");
				}
			}
			return bResult;
		}


		private static bool CheckOutProject(long projectID, string projectName)
		{
			bool bResult = false;
			// The revert happens only when HandleOrderingMode reports that it changed the value. A
			// machine already in Legacy mode is never forced to CCW.
			bool revertMode = HandleOrderingMode();

			// The checkout closes the project and opens it again. Without the flag, the Close hook
			// would check it in or undo the checkout in the middle of the operation. IgnoreHook is
			// cleared right after the call, so only the hooks raised during the call are skipped.
			IgnoreHook = true;

			ElterixLogger.Instance.DefaultLogger.WriteInfo("Check-out the project from SharePoint");
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Sharepoint file path from GARNOVEX: " + sharePointXmlFilePath);

			bResult = DxSharePointApplication.Instance.CheckOut((int)projectID, sharePointXmlFilePath, DxWindowHandle);

			IgnoreHook = false;

			RevertOrderingMode(revertMode);

			if (bResult)
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Project was successfully checked-out from SharePoint");
			}
			else
			{
				ElterixLogger.Instance.DefaultLogger.WriteWarning("An error occurred while checking-out the project from SharePoint.");
			}
			return bResult;
		}


		private static bool DiscardCheckOut(long projectID, string projectName)
		{
			//if sharePointStatus == DxProjectStatus.CheckOut then undo the check-out. Otherwise, the project is currently checked-in and in that case an exception will be thrown when trying undo check-out

			bool bResult = false;
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Check if the project " + projectName + " is currently Checked-Out.");
			// Undo checkout runs only when the project is checked out. For a checked-in document
			// the call would throw, so false is returned without calling it.
			if (DxSharePointApplication.Instance.ProjectSharePointStatus == DxProjectStatus.CheckOut)
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Undo Check Out to project " + projectName);
				ElterixLogger.Instance.DefaultLogger.WriteInfo("Sharepoint file path from GARNOVEX: " + sharePointXmlFilePath);
				bResult = DxSharePointApplication.Instance.DiscardCheckOut((int)projectID, sharePointXmlFilePath, DxWindowHandle);
				if (bResult)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Undo Check Out completed successfully in SharePoint");
				}
				else
				{
					ElterixLogger.Instance.DefaultLogger.WriteWarning("An error occurred while discarding check-out the project from SharePoint.");
				}
			}
			return bResult;
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Get DX window identifier
		/// </summary>
		private static long DxWindowHandle
		{
			get
			{
				return GetWindowHandle("Netedit");
			}
		}

		/// <summary>
		/// The title argument is not used. The handle is always the current process's main window,
		/// which owns the library dialogs.
		/// </summary>
		private static long GetWindowHandle(string title)
		{
			return Process.GetCurrentProcess().MainWindowHandle.ToInt64();
		}

		#region SharePoint project status

		/// <summary>
		/// The nprPath argument receives the project name from OnOpenProject. It is compared with
		/// each open project's NprFilePath, so the project itself is skipped because its path
		/// matches.
		/// </summary>
		private static bool IsProjectAlreadyOpen(string nprPath)
		{
			// NOTE: Project.GetOpenProjectsMap() returns -all- projects open in the current DX session,
			//       even closed in this case. So, it may sometimes return several instances of a project 
			//       with the same project name.

			ElterixLogger.Instance.DefaultLogger.WriteInfo("Inside 'IsProjectAlreadyOpen' for project " + nprPath);

			//Check if the current project is already open.
			//The project may be opened if it has been checked-out by another user - if checked-out by current user, then don't show warning mesage.
			string currentProjectSPPath = GetSPProjectPath(Application.ActiveApplication.ActiveProject);

			//If the current project is not mapped to SP, don't check the status - unnecessary.
			//If the current project is open by another user - we don't allow opening it locally - SP GetDXProjectCheckOutStatus does not work.
			if (string.IsNullOrEmpty(currentProjectSPPath))
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("The current project is not mapped to SP.");
				return false;
			}

			GetProjectCheckOutStatusResult currentProjectStatus = DxSharePointApplication.Instance.GetDXProjectCheckOutStatus(currentProjectSPPath);

			ElterixLogger.Instance.DefaultLogger.WriteInfo("Project checkout status: " + currentProjectStatus.CheckOutStatus + " ,User name: " + currentProjectStatus.CheckOutUserName);

			//If the project is checked-out by another user it means that it is already open on another machine and is locked. 
			//In this case, this project will be opened as ReadOnly.
			//We allow opening a project which is currently being edited locally.
			if (currentProjectStatus.CheckOutStatus == DxProjectCheckOutStatus.CheckOutByOtherUser)
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("The project is checked-out by another user, setting the project to Read-Only.");
				// A document checked out by another user makes the project read-only. True is
				// returned, so the open goes ahead with no checkout.
				Application.ActiveApplication.ActiveProject.ReadOnly = true;
				return true;
			}

			if (currentProjectStatus.CheckOutStatus == DxProjectCheckOutStatus.CheckOutByCurrentUser)
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo("The project is checked-out by the current user.");
				// Check all projects that are currently open in DX - both current user or other users
				Hashtable openProjects	= GetOpenProjectsList();
				if (openProjects		!= null)
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Looping over the list of open projects.");
					//We need to loop over all projects (.prn), because some of them may be re-opened from SharePoint (not closed from this instance).
					foreach (DxAPI.Project project in openProjects.Values)
					{
						//Ignore the current project - it is the one that is being opened.
						//must compare path:
						//it is possible different project open using the same template name, but both are not mapped to SP
						//open a new project based on the same template to verified
						if (CompareProjects(nprPath, currentProjectSPPath, project))
						{
							return true;
						}
					}
				}
			}

			return false;
		}


		private static string GetSPProjectPath(Project project)
		{
			return GetSPProjectAttribute(project, "FilePath");
		}

		private static string GetSPProjectAttribute(Project project, string attributeName)
		{
			//Get the attribute
			string attributeValue = project.GetAttributeValue(".SharePointECMProjectStatusAttr");
			// An empty attribute means the project was never published, so an empty path is
			// returned. That empty path is what the open and duplicate checks use to detect "not
			// published".
			if (string.IsNullOrEmpty(attributeValue))
			{
				//If the project is new - the attribute is not mapped yet.
				return string.Empty;
			}

			// Parse the value:
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(attributeValue);
			// The XML is expected to hold the element under its first child. A missing element
			// makes elem null and throws here.
			XmlElement elem = doc.FirstChild[attributeName];
			return elem.InnerText;
		}

		private static void ResetSPProjectAttribute(Project project)
		{
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Resetting SP attributes.");

			//Save-As - remove the SP attributes by setting them to empty string - so SP plugin will save the attributes. If the user ever publish from DX UI, we will see that the project is new.
			project.SetAttributeValue(".SharePointECM", ".SharePointECMProjectStatusAttr", string.Empty);
		}

		private static Hashtable GetOpenProjectsList()
		{
			Hashtable projectMap = new Hashtable();

			//NOTE: See project method documentation - this method returns a map of all projects open in this MemberOf session, even hidden ones
			bool success = Project.GetOpenProjectsMap(ref projectMap);

			if (success)
			{
				return projectMap;
			}
			else
				return null;
		}

		private static bool CompareProjects(string currentProjectNprPath, string currentProjectSPPath, Project compareToProject)
		{
			if (compareToProject != null)
			{
				string compareToProjectSPPath = GetSPProjectPath(compareToProject);

				#region Log
				ElterixLogger.Instance.DefaultLogger.WriteInfo("The current project (that is being opened) NPR path: " + currentProjectNprPath);
				ElterixLogger.Instance.DefaultLogger.WriteInfo("The compare-to project NPR path: " + compareToProject.SourceFilePath);

				ElterixLogger.Instance.DefaultLogger.WriteInfo("The current project (that is being opened) is mapped to SP: " + currentProjectSPPath);
				ElterixLogger.Instance.DefaultLogger.WriteInfo("The compare-to project is mapped to SP: " + compareToProjectSPPath);
				#endregion Log

				// A match needs a different local path and the same non-empty library path. Two
				// unmapped projects from one template both have empty paths and never match.
				if ((currentProjectNprPath != compareToProject.SourceFilePath) && !string.IsNullOrEmpty(compareToProjectSPPath) && (compareToProjectSPPath == currentProjectSPPath))
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format("Found two different projects that point to the same SP project:{0} and {1}", currentProjectNprPath, compareToProject.SourceFilePath));

					//Close the current project being opened.
					HandleProjectAlreadyOpen(compareToProjectSPPath);
					
					return true;
				}
			}
			return false;
		}


		private static void HandleProjectAlreadyOpen(string spPath)
		{
			ElterixLogger.Instance.DefaultLogger.WriteInfo("This project is already open in DX and will be closed. SP URL is " + spPath);

			//Message box: The project you are attempting to open is already open in DesignXpert.Use the "Save As" option to create a new project or continue working in the project that is already open.
			MessageBox.Show("The project you are attempting to open is already open in DesignXpert.\nUse the \"Save As\" option to create a new project or continue working in the project that is already open.", "Open Project", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);

			//Close the project we are attempting to open (after the hook is called, just before loading the project).
			IgnoreHook = true;
			Application.CloseCurrentProject(true);
			IgnoreHook = false;
		}

		#endregion
		#region Project attributes
		private static bool LastSavedOffline
		{
			get
			{
				return GetProjectAttribute(".SaveOffline");
			}
			set
			{
				SetProjectAttribute(".SaveOffline", value);
			}
		}

		private static void SetProjectAttribute(string attributeName, bool value)
		{
			Project project = Application.ActiveApplication.ActiveProject;
			if (project != null)
			{
				// The value is written under the "General" group as "True" or "False". With no
				// active project nothing is stored.
				project.SetAttributeValue("General", attributeName, value.ToString());
			}
		}

		private static bool GetProjectAttribute(string attributeName)
		{
			bool result = false;
			string val = Application.ActiveApplication.ActiveProject.GetAttributeValue(attributeName);
			// A missing or unparsable value reads as false, because TryParse leaves result false.
			bool.TryParse(val, out result);
			return result;
		}
		#endregion

		/// <returns>mode changed</returns>
		private static bool HandleOrderingMode()
		{
			bool revertMode = false;
			string DXRegistryCCWmode = GetDXCCWMode();
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Current DX Ordering mode: " + DXRegistryCCWmode);
			string projectCCWmode = Application.ActiveApplication.ActiveProject.GetAttributeValue("CCW Mode");
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Current project Ordering mode: " + projectCCWmode);
			//Change required
			if (DXRegistryCCWmode == UploadMethodType.CCW.ToString() && projectCCWmode == "0")
			{
				SetDXCCWMode(false);
				revertMode = true;
			}
			return revertMode;
		}

		private static void RevertOrderingMode(bool revertMode)
		{
			if (revertMode)
			{
				SetDXCCWMode(true);
			}
		}


		private static string GetDXCCWMode()
		{
			RegistryKey DXregistryKey = null;
			string registryKey = string.Empty;

			// Both the get and set methods build the same path. On a 64-bit OS they read the
			// Wow6432Node view explicitly.
			if (Environment.Is64BitOperatingSystem)
			{
				registryKey = @"SOFTWARE\Wow6432Node\SolbeTia\Solbetia DesignXpert\Cisco";
			}
			else
			{
				registryKey = @"SOFTWARE\SolbeTia\Solbetia DesignXpert\Cisco";
			}
			DXregistryKey = Registry.LocalMachine.OpenSubKey(registryKey);
			if (DXregistryKey != null)
			{
				object configMode = DXregistryKey.GetValue("Upload ConfigSet");
				if (configMode != null && !string.IsNullOrEmpty(configMode.ToString()))
				{
					ElterixLogger.Instance.DefaultLogger.WriteInfo("Current DX ordering mode is: " + configMode.ToString());
					return configMode.ToString();
				}
			}
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Current DX ordering mode was not set yet.");
			return string.Empty;
		}

		private static void SetDXCCWMode(bool isCCW)
		{
			ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to change the Ordering mode, isCCW=" + isCCW);

			RegistryKey DXregistryKey = null;
			string registryKey = string.Empty;

			if (Environment.Is64BitOperatingSystem)
			{
				registryKey = @"SOFTWARE\Wow6432Node\SolbeTia\Solbetia DesignXpert\Cisco";
			}
			else
			{
				registryKey = @"SOFTWARE\SolbeTia\Solbetia DesignXpert\Cisco";
			}
			DXregistryKey = Registry.LocalMachine.OpenSubKey(registryKey, true);
			if (DXregistryKey != null)
			{
				object configMode = DXregistryKey.GetValue("Upload ConfigSet");
				// An existing non-empty value is required before writing. A machine where the mode
				// was never set is left alone. SetValue writes only when the stored value differs
				// from the target.
				if (configMode != null && !string.IsNullOrEmpty(configMode.ToString()))
				{
					if (isCCW)
					{
						if (configMode.ToString() != UploadMethodType.CCW.ToString())
						{
							DXregistryKey.SetValue("Upload ConfigSet", UploadMethodType.CCW.ToString());
							ElterixLogger.Instance.DefaultLogger.WriteInfo("Ordering mode changed to CCW");
						}
					}
					else if (configMode.ToString() != UploadMethodType.Legacy.ToString())
					{
						DXregistryKey.SetValue("Upload ConfigSet", UploadMethodType.Legacy.ToString());
						ElterixLogger.Instance.DefaultLogger.WriteInfo("Ordering mode changed to Legacy");
					}
				}
			}
		}


		#endregion
	}
}
