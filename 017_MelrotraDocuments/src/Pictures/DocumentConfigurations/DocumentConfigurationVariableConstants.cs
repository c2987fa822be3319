/*
 * Two string constants: the name of the configuration variable and the root XML tag of that
 * configuration.
 */
namespace Melrotra.Documents.Pictures.DocumentConfigurations
{
    public static class DocumentConfigurationVariableConstants
    {
        public const string ConfigurationVariableName = "melrotraWordMasterTemplateConfiguration";
		public const string ConfigurationRootTag = "WordMasterTemplateConfiguration";
    }
}
