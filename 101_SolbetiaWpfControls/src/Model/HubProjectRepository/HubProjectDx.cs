/*
 * A project entry in the hub repository: name, description, id, status, last modified date and
 * user email, held as dependency properties for grid binding. Every property except Description
 * carries the ReadOnly Accessibility mark. ToString returns the user email, so a control that
 * shows the object without a template displays that address.
 */
using System;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Model.HubProjectRepository
{
    public class HubProjectDx : DependencyObject
    {
        #region Dependency Properties

        /// <summary>
        /// Registered without metadata, so string properties default to null and no change callback
        /// runs.
        /// </summary>
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(HubProjectDx));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(HubProjectDx));

        public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register("Id", typeof(string), typeof(HubProjectDx));

        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status", typeof(ProjectStatusOptions), typeof(HubProjectDx));

        /// <summary>
        /// No metadata is given, so the value is DateTime.MinValue until set.
        /// </summary>
        public static readonly DependencyProperty LastModifyDateProperty =
            DependencyProperty.Register("LastModifyDate", typeof(DateTime), typeof(HubProjectDx));

        public static readonly DependencyProperty UserEmailProperty =
            DependencyProperty.Register("UserEmail", typeof(string), typeof(HubProjectDx));


        #endregion

        #region Properties

        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Project description
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Project Id
        /// </summary>
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string Id
        {
            get { return (string)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }


        /// <summary>
        /// Project Status
        /// </summary>
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public ProjectStatusOptions Status
        {
            get { return (ProjectStatusOptions)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Project last modify date
        /// </summary>
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public DateTime LastModifyDate
        {
            get { return (DateTime)GetValue(LastModifyDateProperty); }
            set { SetValue(LastModifyDateProperty, value); }
        }

        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string UserEmail
        {
            get { return (string)GetValue(UserEmailProperty); }
            set { SetValue(UserEmailProperty, value); }
        }

        #endregion
        /// <summary>
        /// Returns null while UserEmail is unset.
        /// </summary>
        public override string ToString() => UserEmail;

    }
}
