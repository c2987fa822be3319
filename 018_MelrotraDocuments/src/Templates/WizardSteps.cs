/*
 * Holds string codes for wizard steps and the node name WizardSteps, the name the template loaders
 * look up in template properties.
 */
namespace Melrotra.Documents.Templates
{
    public class WizardSteps
    {
        public const string WizardStepsNodeName = "WizardSteps";

        public const string WizardStepDocumentLanguage = "0";

        public const string WizardStepPersonalProfile = "1";

        public const string WizardStepRecipient = "2";

        public const string WizardStepCustomFields = "4";
    }
}
