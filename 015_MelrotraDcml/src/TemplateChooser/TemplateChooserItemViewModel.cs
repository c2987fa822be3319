/*
 * One node of the chooser tree, either a folder or a file, carrying names, paths, role flags and
 * child nodes. Two values are computed lazily and cached: the directory part of Path, and the icon
 * fetched through IFileIconHandler on the first read of Icon. ImagePath starts as a folder image
 * path, and Children starts as an empty observable list.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Drawing;

	public class TemplateChooserItemViewModel : ITemplateChooserItemViewModel
	{
		private const string FolderIcon = "../Images/folder_closed_32.png";

		private readonly IFileIconHandler fileIconHandler;
		private string containerPath;

		private Icon icon;

		public TemplateChooserItemViewModel(IFileIconHandler fileIconHandler)
		{
			this.fileIconHandler = fileIconHandler;
			ImagePath = FolderIcon;
			Children = new ObservableCollection<ITemplateChooserItemViewModel>();
		}

		public string DisplayName { get; set; }

		public string Caption { get; set; }

		public string FileName
		{
			get
			{
				// Empty unless IsFile is set; for example, C:\Templates\Letter.dotx gives
				// Letter.dotx.
				return IsFile ? System.IO.Path.GetFileName(Path) : string.Empty;
			}
		}

		public string ImagePath { get; set; }

		public Icon Icon
		{
			get
			{
				// The icon is fetched only while the field is null, so a null result from the
				// handler is fetched again on the next read.
				if (icon == null)
				{
					LoadIcon();
				}

				return icon;
			}
		}

		public string Path { get; set; }

		public string ContainerPath
		{
			get
			{
				// Cached on first read, so a later change to Path leaves this unchanged.
				// GetDirectoryName returns null for a null or root path, and that result is
				// recomputed on every read.
				return containerPath ?? (containerPath = System.IO.Path.GetDirectoryName(Path));
			}
		}

		public string InFolder { get; set; }

		public bool IsFolder { get; set; }

		public bool IsFile { get; set; }

		public bool IsSourceItem { get; set; }

		public bool IsSubItem { get; set; }

		public bool IsChooserRoot { get; set; }

		public bool IsQuickAccess { get; set; }

		public bool IsFavorites { get; set; }

		public bool IsSearchResult { get; set; }

		public IList<ITemplateChooserItemViewModel> Children { get; set; }

		private void LoadIcon()
		{
			// IsFolder and Path must be set before Icon is first read, since they choose the
			// lookup and the result is then kept.
			icon = IsFolder ?
				fileIconHandler.GetIconFromDirectory(Path, true) :
				fileIconHandler.GetIconFromFile(Path, true);
		}
	}
}
