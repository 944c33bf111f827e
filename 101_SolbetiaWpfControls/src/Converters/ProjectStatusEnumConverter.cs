/*
 * Converts a ProjectStatusOptions value to its Description text through ToName and passes every
 * other value through unchanged. ConvertBack uses Enum.ToObject to turn the value into
 * targetType's enum. GetDescription is a separate helper that reads DescriptionAttribute first,
 * then tries fixed texts for five members, and otherwise returns an empty string.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Data;
using Solbetia.WpfControls.Model.HubProjectRepository;

namespace Solbetia.WpfControls.Converters
{
    public class ProjectStatusEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // GetType is called directly, so value must be non-null here.
            Type type = value.GetType();
            if (type != typeof(ProjectStatusOptions))
            {
                return value;
            }

            var enunType = value as Enum;
            // For example, UploadCompleted is shown as "Upload Completed".
            return enunType == null ? value : enunType.ToName();
        }
        

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, 2 with targetType ProjectStatusOptions yields UploadCompleted.
            return Enum.ToObject(targetType,value);
        }

        public static string GetDescription(Enum en)
        {
            Type type = en.GetType();
            var memInfo = type.GetMember(en.ToString());
            // A number with no named member, such as (ProjectStatusOptions)9, returns its numeric
            // text "9".
            if (memInfo.Length == 0)
                return en.ToString();
            var attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
                return ((DescriptionAttribute)attributes[0]).Description;
            if (en.Equals(ProjectStatusOptions.UploadFailed))
                return "Upload Faied";
            if (en.Equals(ProjectStatusOptions.ProcessingCompleted))
                return "Processing Completed";
            if (en.Equals(ProjectStatusOptions.UploadCompleted))
                return "Upload Completed";
            if (en.Equals(ProjectStatusOptions.Uploading))
                return "Uploading";
           // Any remaining value, including members of other enum types without a description,
           // gives an empty string.
           return en.Equals(ProjectStatusOptions.WaitingUpload) ? "Waiting Upload" : string.Empty;

        }
    }
}
