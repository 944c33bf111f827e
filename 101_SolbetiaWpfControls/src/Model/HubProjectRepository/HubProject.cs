/*
 * Holds Hub project records for display and search. HubFileData is a plain holder for a file's
 * name, id, converted size and upload date. HubProject keeps most project fields as dependency
 * properties plus a few plain CLR flags. It can overwrite itself from another instance through
 * Copy, orders by Id through CompareTo, and offers case-insensitive substring and prefix matching
 * over Name and Description for filtering.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Model.HubProjectRepository
{
    public class HubFileData
    {
        public HubFileData()
        {
        }

        /// <summary>
        /// When fileSizeInBytes is given, it is converted by Utils.ToFileSize before being stored,
        /// so FileSizeInBytes holds that converted text rather than the raw argument. An omitted
        /// uploadDate leaves UploadDate null.
        /// </summary>
        public HubFileData(string name, string id, string fileSizeInBytes = null, string uploadDate = null)
        {
            Name = name;
            Id = id;
            if (fileSizeInBytes != null)
                FileSizeInBytes = Utils.Utils.ToFileSize(fileSizeInBytes);
            else
            {
                if (File.Exists(fileSizeInBytes))
                    fileSizeInBytes = new FileInfo(name).Length.ToString();
            }
            if (uploadDate != null)
                UploadDate = uploadDate;
        }

        public string Name { get; set; }
        public string FileSizeInBytes { get; set; }
        public string UploadDate { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Path.GetFileName strips any directory part, so a Name of C:\data\plan.xml gives
        /// plan.xml; a null Name returns null.
        /// </summary>
        public string ShortName
        {
            get
            {
                return Path.GetFileName(Name);
            }
        }
    }

    public class HubProject : DependencyObject, IComparable<HubProject>
    {
        #region Dependency Properties
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(HubProject));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(HubProject));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        /// Registered as nullable DateTime to match the property, so it may be set to null and
        /// reading it before it is set returns null.
        /// </summary>
        public static readonly DependencyProperty LastUpdateProperty =
            DependencyProperty.Register("LastUpdate", typeof(DateTime?), typeof(HubProject));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public DateTime? LastUpdate
        {
            get { return (DateTime?)GetValue(LastUpdateProperty); }
            set { SetValue(LastUpdateProperty, value); }
        }
        public static readonly DependencyProperty UserFullNameProperty =
            DependencyProperty.Register("UserFullName", typeof(string), typeof(HubProject));

        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string UserFullName
        {
            get { return (string)GetValue(UserFullNameProperty); }
            set { SetValue(UserFullNameProperty, value); }
        }
        public static readonly DependencyProperty CreatedByNameProperty =
            DependencyProperty.Register("CreatedByName", typeof(string), typeof(HubProject));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string CreatedByName
        {
            get { return (string)GetValue(CreatedByNameProperty); }
            set { SetValue(CreatedByNameProperty, value); }
        }

        public static readonly DependencyProperty IsFavoriteProperty =
            DependencyProperty.Register("IsFavorite", typeof(bool), typeof(HubProject));
        public bool IsFavorite
        {
            get { return (bool)GetValue(IsFavoriteProperty); }
            set { SetValue(IsFavoriteProperty, value); }
        }
        public static readonly DependencyProperty IsSharedProperty =
            DependencyProperty.Register("Shared", typeof(bool), typeof(HubProject));
        public bool IsShared
        {
            get { return (bool)GetValue(IsSharedProperty); }
            set { SetValue(IsSharedProperty, value); }
        }
        public static readonly DependencyProperty CanBeDeletedByUserProperty =
            DependencyProperty.Register("CanBeDeletedByUser", typeof(bool), typeof(HubProject));
        public bool CanBeDeletedByUser
        {
            get { return (bool)GetValue(CanBeDeletedByUserProperty); }
            set { SetValue(CanBeDeletedByUserProperty, value); }
        }

        public static readonly DependencyProperty TagProperty =
           DependencyProperty.Register("Tag", typeof(string), typeof(HubProject));
        public string Tag
        {
            get { return (string)GetValue(TagProperty); }
            set { SetValue(TagProperty, value); }
        }

        #endregion

        /// <summary>
        /// Id and the three flags below are plain auto-properties, not dependency properties, so
        /// they cannot be binding targets. Id is the value CompareTo orders by.
        /// </summary>
        public string Id { get; set; }

        public bool IsUploadBeingProcessed { get; set; }

        public bool IsOutsideUpload { get; set; }

        public bool IsProtected { get; set; }


        public HubProject() { }

        /// <summary>
        /// Overwrites this instance's fields from projData. Id, CreatedByName, IsFavorite,
        /// CanBeDeletedByUser and Tag are not copied and keep their current values. A null projData
        /// throws NullReferenceException.
        /// </summary>
        public void Copy(HubProject projData)
        {
            Name = projData.Name;
            LastUpdate = projData.LastUpdate;
            UserFullName = projData.UserFullName;
            Description = projData.Description;
            IsShared = projData.IsShared;
            IsUploadBeingProcessed = projData.IsUploadBeingProcessed;
            IsOutsideUpload = projData.IsOutsideUpload;
            IsProtected = projData.IsProtected;
        }

        #region Interface Functions

        /// <summary>
        /// Orders by Id, ignoring case under invariant-culture rules, so "abc" and "ABC" compare
        /// equal. A null Id sorts before any non-null Id, and a null other throws.
        /// </summary>
        public int CompareTo(HubProject other)
        {
            return String.Compare(Id, other.Id, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion


        #region Utility Functions
        /// <summary>
        /// Returns false for null or empty criteria rather than matching everything. Otherwise it
        /// returns true when Name or Description contains the criteria, with both sides lowered in
        /// the current culture; for example, "sales" matches a Name of "Q3 Sales Plan". Null fields
        /// are skipped.
        /// </summary>
        public bool Contains(string criteria)
        {
            if (string.IsNullOrEmpty(criteria))
                return false;

            return (Name != null && Name.ToLower().Contains(criteria.ToLower())) ||
                  (Description != null && Description.ToLower().Contains(criteria.ToLower()));
        }

        /// <summary>
        /// Follows the same rules as Contains but requires a prefix match: "q3" matches "Q3 Sales
        /// Plan", while "sales" does not.
        /// </summary>
        public bool StartWith(string criteria)
        {
            if (string.IsNullOrEmpty(criteria))
                return false;

            return (Name != null && Name.ToLower().StartsWith(criteria.ToLower())) ||
                  (Description != null && Description.ToLower().StartsWith(criteria.ToLower()));
        }
        #endregion
    }
}
