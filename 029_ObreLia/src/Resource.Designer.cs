namespace ObreLia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource
    {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ObreLia.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string IDS_CANCELED
        {
            get
            {
                return ResourceManager.GetString("IDS_CANCELED", resourceCulture);
            }
        }

        internal static string IDS_COPY_FILES
        {
            get
            {
                return ResourceManager.GetString("IDS_COPY_FILES", resourceCulture);
            }
        }

        internal static string IDS_CREATE_ZIP
        {
            get
            {
                return ResourceManager.GetString("IDS_CREATE_ZIP", resourceCulture);
            }
        }

        internal static string IDS_ERROR_COPY_FILES
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_COPY_FILES", resourceCulture);
            }
        }

        internal static string IDS_ERROR_CREATE_ZIP
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_CREATE_ZIP", resourceCulture);
            }
        }

        internal static string IDS_ERROR_FILE_MAX_CAPACITY
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_FILE_MAX_CAPACITY", resourceCulture);
            }
        }

        internal static string IDS_FTP_DEFAULT_FOLDER
        {
            get
            {
                return ResourceManager.GetString("IDS_FTP_DEFAULT_FOLDER", resourceCulture);
            }
        }

        internal static string IDS_FTP_DIRECTORY
        {
            get
            {
                return ResourceManager.GetString("IDS_FTP_DIRECTORY", resourceCulture);
            }
        }

        internal static string IDS_FTP_FOLDER_DEFAULT_PATH
        {
            get
            {
                return ResourceManager.GetString("IDS_FTP_FOLDER_DEFAULT_PATH", resourceCulture);
            }
        }

        internal static string IDS_FTP_TOO_MANY_RETRIES
        {
            get
            {
                return ResourceManager.GetString("IDS_FTP_TOO_MANY_RETRIES", resourceCulture);
            }
        }

        internal static string IDS_FTP_UPLOAD_PRESENTAGE
        {
            get
            {
                return ResourceManager.GetString("IDS_FTP_UPLOAD_PRESENTAGE", resourceCulture);
            }
        }

        internal static string IDS_LIBRARY_VERSION
        {
            get
            {
                return ResourceManager.GetString("IDS_LIBRARY_VERSION", resourceCulture);
            }
        }

        internal static string IDS_LOG_FILE_EXT
        {
            get
            {
                return ResourceManager.GetString("IDS_LOG_FILE_EXT", resourceCulture);
            }
        }

        internal static string IDS_MAIL_ATTACHED_FAILS
        {
            get
            {
                return ResourceManager.GetString("IDS_MAIL_ATTACHED_FAILS", resourceCulture);
            }
        }

        internal static string IDS_MAIL_CANCELED
        {
            get
            {
                return ResourceManager.GetString("IDS_MAIL_CANCELED", resourceCulture);
            }
        }

        internal static string IDS_MAIL_MESSAGE_FAILS
        {
            get
            {
                return ResourceManager.GetString("IDS_MAIL_MESSAGE_FAILS", resourceCulture);
            }
        }

        internal static string IDS_PRODUCT_VERSION
        {
            get
            {
                return ResourceManager.GetString("IDS_PRODUCT_VERSION", resourceCulture);
            }
        }

        internal static string IDS_SERIAL_NUMBER
        {
            get
            {
                return ResourceManager.GetString("IDS_SERIAL_NUMBER", resourceCulture);
            }
        }

        internal static string IDS_SETTING_FILE_NOT_EXIST
        {
            get
            {
                return ResourceManager.GetString("IDS_SETTING_FILE_NOT_EXIST", resourceCulture);
            }
        }

        internal static string IDS_UPLOAD_COMPLETED
        {
            get
            {
                return ResourceManager.GetString("IDS_UPLOAD_COMPLETED", resourceCulture);
            }
        }

        internal static string IDS_UPLOADING_FTP
        {
            get
            {
                return ResourceManager.GetString("IDS_UPLOADING_FTP", resourceCulture);
            }
        }

        internal static string IDS_USER_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_USER_NAME", resourceCulture);
            }
        }

        internal static string IDS_XML_KEY_FILE_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_KEY_FILE_NAME", resourceCulture);
            }
        }

        internal static string IDS_XML_KEY_FTP_DIRECTORY
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_KEY_FTP_DIRECTORY", resourceCulture);
            }
        }

        internal static string IDS_XML_KEY_HOST_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_KEY_HOST_NAME", resourceCulture);
            }
        }

        internal static string IDS_XML_KEY_MAX_EMAIL_CAPACITY
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_KEY_MAX_EMAIL_CAPACITY", resourceCulture);
            }
        }

        internal static string IDS_XML_KEY_PASSWORD
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_KEY_PASSWORD", resourceCulture);
            }
        }

        internal static string IDS_XML_KEY_SUPPORT_MAIL
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_KEY_SUPPORT_MAIL", resourceCulture);
            }
        }

        internal static string IDS_XML_KEY_USER_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_KEY_USER_NAME", resourceCulture);
            }
        }

        internal static string IDS_XML_SETTING_FILE_PATH
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_SETTING_FILE_PATH", resourceCulture);
            }
        }

        internal static string IDS_ZIP_CHILKA_PASSWORD
        {
            get
            {
                return ResourceManager.GetString("IDS_ZIP_CHILKA_PASSWORD", resourceCulture);
            }
        }

        internal static string IDS_ZIP_DIRECTORY_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_ZIP_DIRECTORY_NAME", resourceCulture);
            }
        }

        internal static string IDS_ZIP_FILE_MISSING
        {
            get
            {
                return ResourceManager.GetString("IDS_ZIP_FILE_MISSING", resourceCulture);
            }
        }
    }
}
