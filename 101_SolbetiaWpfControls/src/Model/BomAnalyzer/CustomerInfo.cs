/*
 * Customer and sales contact details, plus project version and status, held as dependency
 * properties for binding in a form. The constructor starts most text fields as empty strings.
 * ProjectStatusOptions builds the choices for the status field from the ProjectOrderStatus enum,
 * turning underscores in member names into spaces.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    public class CustomerInfo : DependencyObject
    {
        /// <summary>
        /// CustomerPhone, ProjectVersion and ProjectStatusSelected are not set here, so they start
        /// as null rather than empty.
        /// </summary>
        public CustomerInfo()
        {
            CompanyName = string.Empty;
            CustomerEmail = string.Empty;
            CustomerName = string.Empty;
            CustomerFax = string.Empty;
            SalesExecutive = string.Empty;
            SalesEmail = string.Empty;
            SalesPhone = string.Empty;
        }

        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs. The
        /// same holds for every property registered below.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty =
            DependencyProperty.Register("CompanyName", typeof(string), typeof(CustomerInfo));

        public string CompanyName
        {
            get { return (string) GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }

        public static readonly DependencyProperty CustomerNameProperty =
            DependencyProperty.Register("CustomerName", typeof(string), typeof(CustomerInfo));

        public string CustomerName
        {
            get { return (string) GetValue(CustomerNameProperty); }
            set { SetValue(CustomerNameProperty, value); }
        }

        public static readonly DependencyProperty CustomerEmailProperty =
            DependencyProperty.Register("CustomerEmail", typeof(string), typeof(CustomerInfo));

        public string CustomerEmail
        {
            get { return (string) GetValue(CustomerEmailProperty); }
            set { SetValue(CustomerEmailProperty, value); }
        }

        public static readonly DependencyProperty CustomerFaxProperty =
            DependencyProperty.Register("CustomerFax", typeof(string), typeof(CustomerInfo));

        public string CustomerFax
        {
            get { return (string) GetValue(CustomerFaxProperty); }
            set { SetValue(CustomerFaxProperty, value); }
        }

        public static readonly DependencyProperty CustomerPhoneProperty =
            DependencyProperty.Register("CustomerPhone", typeof(string), typeof(CustomerInfo));

        public string CustomerPhone
        {
            get { return (string) GetValue(CustomerPhoneProperty); }
            set { SetValue(CustomerPhoneProperty, value); }
        }

        public static readonly DependencyProperty SalesExecutiveProperty =
            DependencyProperty.Register("SalesExecutive", typeof(string), typeof(CustomerInfo));

        public string SalesExecutive
        {
            get { return (string) GetValue(SalesExecutiveProperty); }
            set { SetValue(SalesExecutiveProperty, value); }
        }

        public static readonly DependencyProperty SalesPhoneProperty =
            DependencyProperty.Register("SalesPhone", typeof(string), typeof(CustomerInfo));

        public string SalesPhone
        {
            get { return (string) GetValue(SalesPhoneProperty); }
            set { SetValue(SalesPhoneProperty, value); }
        }

        public static readonly DependencyProperty SalesEmailProperty =
            DependencyProperty.Register("SalesEmail", typeof(string), typeof(CustomerInfo));

        public string SalesEmail
        {
            get { return (string) GetValue(SalesEmailProperty); }
            set { SetValue(SalesEmailProperty, value); }
        }

        //Field to enter the project version.
        public static readonly DependencyProperty ProjectVersionProperty =
            DependencyProperty.Register("ProjectVersion", typeof(string), typeof(CustomerInfo));

        public string ProjectVersion
        {
            get { return (string) GetValue(ProjectVersionProperty); }
            set { SetValue(ProjectVersionProperty, value); }
        }

        public static readonly DependencyProperty ProjectStatusSelectedProperty =
            DependencyProperty.Register("ProjectStatusSelected", typeof(string), typeof(CustomerInfo));

        /// <summary>
        /// Holds the chosen status as a string.
        /// </summary>
        public string ProjectStatusSelected
        {
            get => (string) GetValue(ProjectStatusSelectedProperty);
            set => SetValue(ProjectStatusSelectedProperty, value);
        }


        /// <summary>
        /// Builds a new list on every read, in the order Enum.GetValues returns, which is ascending
        /// by underlying value.
        /// </summary>
        public IEnumerable<object> ProjectStatusOptions
        {
            get
            {
                var list = new List<object>();
                var projectStatusArr = Enum.GetValues(typeof(ProjectOrderStatus));
                foreach (var status in projectStatusArr)
                {
                    object item = status;
                    // Members whose names contain an underscore become strings with spaces, so A_B
                    // becomes "A B". All others stay boxed ProjectOrderStatus values, so the list
                    // can mix both types.
                    if (item.ToString().Contains("_"))
                        item = item.ToString().Replace("_", " ");
                    list.Add(item);
                }

                return list;
            }
        }
    }
}
