// Stand-in for AjaxControlToolkit, which no package registry serves: only the members this project calls.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Adds nothing to ScriptManager in this stub, unlike the toolkit's version, which also
    /// combines the toolkit's scripts.
    /// </summary>
    public class ToolkitScriptManager : ScriptManager
    {
    }

    /// <summary>
    /// Renders a file input with an upload button in the page's form; on the post-back that carries a file,
    /// raises its upload-complete event while loading.
    /// </summary>
    public abstract class FileUploadControl : Control
    {
        protected virtual string Accept => string.Empty;

        protected abstract void OnFilePosted(HttpPostedFile file);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var file = Page.IsPostBack ? Context.Request.Files[UniqueID] : null;
            if (file != null && file.FileName.Length > 0)
            {
                OnFilePosted(file);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.Form.Enctype = "multipart/form-data";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (Accept.Length > 0)
            {
                writer.AddAttribute("accept", Accept);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "Upload");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    /// <summary>
    /// This stub uploads through an ordinary form post-back and raises UploadComplete during page
    /// load. The toolkit's control sends files by AJAX without a post-back.
    /// </summary>
    public class AjaxFileUpload : FileUploadControl
    {
        public event EventHandler<AjaxFileUploadEventArgs> UploadComplete;

        /// <summary>Comma-separated extensions without dots (<c>zip</c>) that the file dialog offers; empty for all.</summary>
        public string AllowedFileTypes { get; set; } = string.Empty;

        protected override string Accept => string.Join(",", AllowedFileTypes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(type => "." + type.Trim()));

        protected override void OnFilePosted(HttpPostedFile file)
        {
            using (var contents = new MemoryStream())
            {
                file.InputStream.CopyTo(contents);
                UploadComplete?.Invoke(this, new AjaxFileUploadEventArgs(file.FileName, contents.ToArray()));
            }
        }
    }

    public class AjaxFileUploadEventArgs : EventArgs
    {
        private byte[] contents;

        public AjaxFileUploadEventArgs(string fileName, byte[] contents)
        {
            FileName = fileName;
            this.contents = contents;
        }

        public string FileName { get; }

        public byte[] GetContents() => contents;

        /// <summary>
        /// In this stub it only drops the bytes held in memory, whereas the toolkit deletes the
        /// temporary file it kept on the server.
        /// </summary>
        public void DeleteTemporaryData() => contents = null;
    }

    /// <summary>
    /// In this stub it needs a full post-back, unlike the toolkit's control, which uploads in the
    /// background.
    /// </summary>
    public class AsyncFileUpload : FileUploadControl
    {
        public event EventHandler<AsyncFileUploadEventArgs> UploadedComplete;

        public Stream FileContent { get; private set; }

        protected override void OnFilePosted(HttpPostedFile file)
        {
            FileContent = file.InputStream;
            UploadedComplete?.Invoke(this, new AsyncFileUploadEventArgs(file.FileName));
        }
    }

    public class AsyncFileUploadEventArgs : EventArgs
    {
        public AsyncFileUploadEventArgs(string fileName) => FileName = fileName;

        public string FileName { get; }
    }
}
