/*
 * Carries the outcome of clearing the templates cache as an HttpStatusCode and a message,
 * serialized as ClearTemplatesCacheResult with StatusCode first.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace Melrotra.EdcServer.WizardService.Contract
{
	#region Public CLEAR TEMPLATES CACHE

	[DataContract(Name = "ClearTemplatesCacheResult", Namespace = "")]
	public class PublicClearTemplateListCacheResponse
	{
		[DataMember(Name = "StatusCode", Order = 0)]
		public HttpStatusCode StatusCode { get; set; }

		[DataMember(Name = "Message", Order = 1)]
		public String Message { get; set; }
	}

	#endregion Public CLEAR TEMPLATES CACHE
}
