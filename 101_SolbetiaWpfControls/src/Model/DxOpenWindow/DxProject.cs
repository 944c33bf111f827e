/*
 * A project entry that holds a file path as a dependency property plus a flag for new projects,
 * and an equality comparer that matches projects by path regardless of letter case. Equals and
 * GetHashCode both lowercase with ToLower, so two projects called equal always hash alike, as sets
 * and Distinct require.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;
using System.Collections;
using System.Globalization;
using System.IO;

namespace Solbetia.WpfControls.Model.DxOpenWindow
{
    public class DxProject:DependencyObject
    {
        /// <summary>
        /// Starts with an empty path instead of null, so the comparer can lowercase it without
        /// throwing.
        /// </summary>
        public DxProject()
        {
            Path = string.Empty;
            IsNewProject = false;
        }

        public DxProject(string projPath)
        {
            Path = projPath;
            IsNewProject = false;
        }

        [Accessibility(AccessibilityEnum.Accessible)]
        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public bool IsNewProject { get; set; }
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(DxProject));
    }

    internal class IgnoreCaseComparer : IEqualityComparer<DxProject>
    {
        public CaseInsensitiveComparer MyComparer;
        public IgnoreCaseComparer()
        {
            MyComparer = CaseInsensitiveComparer.DefaultInvariant;
        }

        public IgnoreCaseComparer(CultureInfo myCulture)
        {
            MyComparer = new CaseInsensitiveComparer(myCulture);
        }

        public bool Equals(DxProject x, DxProject y)
        {
            // For example, "C:\Proj\A.dx" and "c:\proj\a.dx" match. A null Path on either side
            // throws NullReferenceException.
            return x.Path.ToLower().Equals(y.Path.ToLower());
        }

        public int GetHashCode(DxProject obj)
        {
            return obj.Path.ToLower().GetHashCode();
        }
    }
}
