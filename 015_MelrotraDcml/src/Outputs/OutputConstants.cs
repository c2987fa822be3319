namespace Melrotra.Dcml.Outputs
{
    /// <summary>
    ///     Abstract definition for OSC compliant output constants
    /// </summary>
    public static class OutputConstants
    {
        /// <summary>
        ///     Supported file format options to output in DCML.
        /// </summary>
        public static class FileFormats
        {
            /// <summary>
            /// These are the literal lowercase tokens instructions use to name an output format;
            /// changing a value changes what instructions must spell.
            /// </summary>
            public const string Pdf = "pdf";
            /// <summary>
            /// Separate token from pdf, so each needs its own handling.
            /// </summary>
            public const string Pdf15 = "pdf15";
            /// <summary>
            /// The PDF/A-1b format token.
            /// </summary>
            public const string PdfA1b = "pdfa1b";
            /// <summary>
            /// Plain docx with no version suffix.
            /// </summary>
            public const string Docx = "docx";
            public const string Docx2007 = "docx2007";
            public const string Docx2010 = "docx2010";
            /// <summary>
            /// Template formats follow the same suffix pattern as docx.
            /// </summary>
            public const string Dotx = "dotx";
            public const string Dotx2007 = "dotx2007";
            public const string Dotx2010 = "dotx2010";
        }
    }
}
