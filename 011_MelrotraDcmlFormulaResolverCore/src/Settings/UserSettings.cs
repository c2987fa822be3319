/*
 * Stores the solution file path as a per-user setting through ApplicationSettingsBase, which also
 * supplies Save; Resolver reads this path to decide whether to load a solution.
 */
using System;
using System.Configuration;

namespace Melrotra.DcmlFormulaResolverCore.Settings
{
    public interface IUserSettings
    {
        [UserScopedSetting]
        string SolutionFilePath { get; set; }
        void Save();
    }

    public class UserSettings : ApplicationSettingsBase, IUserSettings
    {
        private const string SolutionFilePathSettingKey = "SolutionFilePath";

        [UserScopedSetting]
        public string SolutionFilePath
        {
            set
            {
                this[SolutionFilePathSettingKey] = value;
            }
            get
            {
                // A value never stored reads as null, so it comes back as an empty string, which
                // Resolver treats as no solution.
                if(this[SolutionFilePathSettingKey] != null)
                {
                    return this[SolutionFilePathSettingKey].ToString();
                }
                return String.Empty;
            }
        }
    }
}
