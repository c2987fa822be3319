/*
 * Names the right identifiers used in permission parsing; All lists the seven Default values. A
 * user in no group is granted all of them, and a group that lists one of them removes that right
 * from its set instead of adding it.
 */
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions
{
    public static class PermissionConstants
    {
        public const string New = "30";

        
        public static class Default
        {
            public const string Print = "-1";
            public const string Saving = "-2";
            public const string Mail = "-3";
            public const string FieldJump = "-4";
            public const string RunDocumentWizardOnCreating = "-5";
            public const string RunDocumentWizardOnOpening = "-6";
            public const string WordDate = "-7";


            public static readonly string[] All = {
                Print,
                Saving,
                Mail,
                FieldJump,
                RunDocumentWizardOnCreating,
                RunDocumentWizardOnOpening,
                WordDate
            };
        }
    }
}
