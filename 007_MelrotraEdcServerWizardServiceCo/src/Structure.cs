/*
 * Defines the contracts for the templates result: a response wraps a Structure whose top-level
 * folders form a tree. Each folder holds its templates and nested subfolders, and nesting can go
 * to any depth because Folder refers back to FolderList. A reader walks Structure.FolderList, then
 * each Folder's TemplateList and FolderList.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WizardService.Contract
{
	#region Folder

	[DataContract(Name = "Folder", Namespace = "")]
	public class Folder
	{
		/// <summary>
		/// Only Name is preset; both lists start null and, because they are EmitDefaultValue=false,
		/// are omitted, so an empty leaf folder serializes as just its Name.
		/// </summary>
		public Folder()
		{
			this.Name = String.Empty;
		}

		[DataMember(Name = "Name", Order = 0)]
		public String Name { get; set; }

		[DataMember(Name = "Templates", EmitDefaultValue = false, Order = 1)]
		public TemplateList TemplateList { get; set; }

		[DataMember(Name = "Folders", EmitDefaultValue = false, Order = 2)]
		public FolderList FolderList { get; set; }
	}

	[CollectionDataContract(Name = "Folder", Namespace = "", ItemName = "Folder")]
	public class FolderList : Collection<Folder>
	{
		public FolderList()
			: base()
		{

		}
	}

	#endregion Folder

	#region Template

	[DataContract(Name = "Template", Namespace = "")]
	public class Template
	{
		/// <summary>
		/// All three strings start empty so that a new Template never writes null values.
		/// </summary>
		public Template()
		{
			this.Id = String.Empty;
			this.Name = String.Empty;
			this.FileName = String.Empty;
		}

		[DataMember(Name = "Id", Order = 0)]
		public String Id { get; set; }

		[DataMember(Name = "Name", Order = 1)]
		public String Name { get; set; }

		[DataMember(Name = "FileName", Order = 2)]
		public String FileName { get; set; }
	}

	[CollectionDataContract(Name = "Template", Namespace = "", ItemName = "Template")]
	public class TemplateList : Collection<Template>
	{
		public TemplateList()
			: base()
		{

		}
	}

	#endregion Template

	#region Public TEMPLATES GET

	[DataContract(Name = "TemplatesGetResult", Namespace = "")]
	public class PublicTemplatesListReponse
	{
		/// <summary>
		/// Unlike the folder members, Structure and its FolderList are written even when null, so
		/// these elements always appear in the output.
		/// </summary>
		[DataMember(Name = "Structure", Order = 0)]
		public Structure Structure { get; set; }

	}

	[DataContract(Name = "Structure", Namespace = "")]
	public class Structure
	{
		[DataMember(Name = "Folders", Order = 0)]
		public FolderList FolderList { get; set; }

	}

	#endregion Public TEMPLATES GET
}
