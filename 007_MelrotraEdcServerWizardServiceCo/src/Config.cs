/*
 * Defines the data contracts for the master-properties result: a response holds a list of master
 * properties, each with an optional list of fields, plus a separate list of source entries with
 * raw Values strings. Every contract uses an empty namespace and explicit Order, so the element
 * names and their order in serialized output are fixed by these attributes rather than by the
 * class and property names.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WizardService.Contract
{
	#region Masterproperty

	[DataContract(Name = "MasterProperty", Namespace = "")]
	public class MasterProperty
	{
		/// <summary>
		/// Only Id is preset, so a new instance writes an empty Id element; Name, SourceId and
		/// FieldList stay null, and the two EmitDefaultValue=false members are then left out of the
		/// output.
		/// </summary>
		public MasterProperty()
		{
			this.Id = String.Empty;
		}
		[DataMember(Name = "Id", Order = 0)]
		public String Id { get; set; }

		[DataMember(Name = "Name", Order = 1)]
		public String Name { get; set; }

		[DataMember(Name = "SourceId", EmitDefaultValue = false, Order = 2)]
		public String SourceId { get; set; }

		[DataMember(Name = "Fields", EmitDefaultValue = false, Order = 3)]
		public FieldList FieldList { get; set; }
	}

	/// <summary>
	/// The collection contract name and the item name are both MasterProperty; when the list is a
	/// member of a response, the member's own name becomes the wrapping element.
	/// </summary>
	[CollectionDataContract(Name = "MasterProperty", Namespace = "", ItemName = "MasterProperty")]
	public class MasterPropertyList : Collection<MasterProperty>
	{
		public MasterPropertyList() : base()
		{

		}
	}

	#endregion Masterproperty

	#region Field

	[DataContract(Name = "Field", Namespace = "")]
	public class Field
	{
		public Field()
		{
			this.Id = String.Empty;
			this.Name = String.Empty;
		}
		[DataMember(Name = "Id", Order = 0)]
		public String Id { get; set; }

		[DataMember(Name = "Name", Order = 1)]
		public String Name { get; set; }
	}

	[CollectionDataContract(Name = "Field", Namespace = "", ItemName = "Field")]
	public class FieldList : Collection<Field>
	{
		public FieldList()
			: base()
		{

		}
	}

	#endregion Field

	#region Data

	/// <summary>
	/// Serialized under the name Source rather than Data, so the element name differs from the
	/// class name.
	/// </summary>
	[DataContract(Name = "Source", Namespace = "")]
	public class Data
	{
		public Data()
		{
			this.Id = String.Empty;
		}
		[DataMember(Name = "Id", Order = 0)]
		public String Id { get; set; }

		/// <summary>
		/// Values is a single string, not a collection, and has no EmitDefaultValue setting, so it
		/// is written even when null.
		/// </summary>
		[DataMember(Name = "Values", Order = 1)]
		public String Values { get; set; }
	}

	[CollectionDataContract(Name = "Source", Namespace = "", ItemName = "Source")]
	public class DataList : Collection<Data>
	{
		public DataList()
			: base()
		{

		}
	}

	#endregion Data

	#region Public MASTERPROPERTIES GET

	[DataContract(Name = "MasterPropertiesGetResult", Namespace = "")]
	public class PublicMasterPropertiesListResponse
	{

		/// <summary>
		/// Both lists are omitted when null, so a response may carry either one, both or neither.
		/// </summary>
		[DataMember(Name = "MasterProperties", EmitDefaultValue = false, Order = 0)]
		public MasterPropertyList MasterPropertyList { get; set; }

		[DataMember(Name = "Data", EmitDefaultValue = false, Order = 1)]
		public DataList DataList { get; set; }
	}

	#endregion Public MASTERPROPERTIES GET
}
