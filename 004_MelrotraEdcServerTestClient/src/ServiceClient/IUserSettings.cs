/*
 * User-scoped settings declared with System.Configuration attributes, each carrying a default
 * value, plus Save to persist any changes.
 */
using System;
using System.Configuration;

namespace Melrotra.EdcServer.TestClient.ServiceClient
{
  public interface IUserSettings
  {
    [UserScopedSetting]
    [DefaultSettingValue(@"c:\output\")]
    String BatchFilesFolderPath { get; set; }

    /// <summary>
    /// The default "ISO-8859-1" matches one of the batch encoding options, which the batch view
    /// model constructor requires.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("ISO-8859-1")]
    String BatchFileFormat { get; set; }

    [UserScopedSetting]
    [DefaultSettingValue(@"c:\temp")]
    String SaveFolderPath { get; set; }

    [UserScopedSetting]
    [DefaultSettingValue(@"")]
    String FileUploadPath { get; set; }

    [UserScopedSetting]
    [DefaultSettingValue(@"http://localhost/melrotra/EdcServer/")]
    String ServerUrl { get; set; }

    [UserScopedSetting]
    [DefaultSettingValue(@"json")]
    String RequestFormat { get; set; }

    void Save();
  }
}
