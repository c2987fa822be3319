// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Saving
{
    using System;

    /// <summary>Save settings; public properties may be set by reflection from "Name=Value" text.</summary>
    public abstract class SaveOptions
    {
        public abstract SaveFormat SaveFormat { get; set; }
    }

    /// <summary>Both compliance levels write transitional Office Open XML.</summary>
    public enum OoxmlCompliance
    {
        Ecma376_2006,
        Iso29500_2008_Transitional,
    }

    public class OoxmlSaveOptions : SaveOptions
    {
        private SaveFormat saveFormat = SaveFormat.Docx;

        public override SaveFormat SaveFormat
        {
            get => saveFormat;
            set
            {
                if (value == SaveFormat.Pdf)
                {
                    throw new ArgumentException("OoxmlSaveOptions cannot save as PDF.");
                }

                saveFormat = value;
            }
        }

        public OoxmlCompliance Compliance { get; set; } = OoxmlCompliance.Ecma376_2006;
    }

    public enum PdfCompliance
    {
        Pdf15,
        PdfA1b,
    }

    /// <summary>PDF is produced by LibreOffice (soffice --headless --convert-to pdf).</summary>
    public class PdfSaveOptions : SaveOptions
    {
        public override SaveFormat SaveFormat
        {
            get => SaveFormat.Pdf;
            set
            {
                if (value != SaveFormat.Pdf)
                {
                    throw new ArgumentException("PdfSaveOptions can only save as PDF.");
                }
            }
        }

        public PdfCompliance Compliance { get; set; } = PdfCompliance.Pdf15;
    }
}
