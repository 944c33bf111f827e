/*
 * Static helpers that back the open dialog. They fill the recent-project lists and pass status
 * checks on to native calls.
 */
using System;
using BOOL = System.Boolean;
using System.Collections.Generic;
using NExpose;
using static global::Module1;

namespace DxAPI
{
    public partial class OpenDlgApi
    {
        public OpenDlgApi()
        {
        }

        /// <summary>
        /// Builds the template extension list first, because LoadRecentLists uses it to split
        /// recent entries into the two caller-supplied lists.
        /// </summary>
        public static void LoadDxRecentLists(ref List<String> SimpleProjects, ref List<String> TemplateProjects)
        {
            List<String> templateExtensions = new List<String>();

            FillTemplatesList(templateExtensions);
            LoadRecentLists(templateExtensions, SimpleProjects, TemplateProjects);
        }

        public static BOOL CanDCOpen
        {
            get
            {
                return PlateReportsApi.CanDCOpen();
            }
        }

        public static unsafe BOOL IsADEnterprise
        {
            get
            {
                return OpenDlgApi_IsADEnterprise(CProject.GetActiveProject());
            }
        }

        public static unsafe BOOL IsDowngraded
        {
            get
            {
                // Passes along the int stored four bytes into the module state block.
                return OpenDlgApi_IsDowngraded(*(int*)((byte*)AfxGetModuleState() + 4));
            }
        }
    }
}
