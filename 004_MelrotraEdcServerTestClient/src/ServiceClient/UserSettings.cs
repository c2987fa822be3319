/*
 * Stores per-user client settings through the .NET application settings infrastructure. Each
 * property reads and writes one named entry and falls back to its declared default when no stored
 * value exists.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient
{
    using System.Configuration;

    public class UserSettings : ApplicationSettingsBase, IUserSettings
    {
        /// <summary>
        /// ApplicationSettingsBase registers each setting under its property name, so each constant
        /// must equal the name of the property it serves. If a name does not match, the indexer
        /// throws SettingsPropertyNotFoundException.
        /// </summary>
        private const string SaveFolderPathSettingName = "SaveFolderPath";
        private const string ServerUrlSettingName = "ServerUrl";
        private const string BatchFilesFolderPathSettingName = "BatchFilesFolderPath";
        private const string BatchFileFormatName = "BatchFileFormat";
        private const string FileUploadPathName = "FileUploadPath";
        private const string RequestFormatName = "RequestFormat";
        
        /// <summary>
        /// User-scoped, so an assignment changes only the current user's value, and it persists
        /// only once Save is called on the instance.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue(@"c:\output\")]
        public string BatchFilesFolderPath
        {
            get
            {
                // The indexer returns an object, so ToString turns the stored value into text.
                // Before any save, this is the declared default.
                return this[BatchFilesFolderPathSettingName].ToString();
            }

            set
            {
                this[BatchFilesFolderPathSettingName] = value;
            }
        }
        
        [UserScopedSetting]
        [DefaultSettingValue("ISO-8859-1")]
        public string BatchFileFormat
        {
            get
            {
                return this[BatchFileFormatName].ToString();
            }

            set
            {
                this[BatchFileFormatName] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue(@"c:\temp")]
        public string SaveFolderPath
        {
            get
            {
                return this[SaveFolderPathSettingName].ToString();
            }

            set
            {
                this[SaveFolderPathSettingName] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FileUploadPath
        {
            get
            {
                return this[FileUploadPathName].ToString();
            }

            set
            {
                this[FileUploadPathName] = value;
            }
        }

        /// <summary>
        /// Each access goes through the settings indexer, so a new value is visible to the next
        /// reader at once, even before it is saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue(@"http://localhost/melrotra/contosocom/contosocom/EdcServer/")]
        public string ServerUrl
        {
            get
            {
                return this[ServerUrlSettingName].ToString();
            }

            set
            {
                this[ServerUrlSettingName] = value;
            }
        }

        /// <summary>
        /// The default is the same text as the JSON format identifier that the generic consumer
        /// compares against.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("json")]
        public string RequestFormat
        {
            get
            {
                return this[RequestFormatName].ToString();
            }

            set
            {
                this[RequestFormatName] = value;
            }
        }
    }
}
