#region Using Directives

using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using Melrotra.EdcServer.Common;
using Melrotra.EdcServer.Contract;
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.EdcServer.WizardService.Contract;
using Melrotra.Logging;

using ILogger = Melrotra.Logging.ILogger;

#endregion

namespace Melrotra.EdcServer
{
  /// <summary>
  /// Shared implementation behind the JSON and XML wizard endpoints. Each operation logs failures,
  /// sets the HTTP status and returns null, so clients see an empty body with 404 or 500.
  /// </summary>
  public class WizardServerService : IWizardServerService
  {
    private const char UrlSeperator = '/';

    private readonly ILogger logger;
    private readonly ICallerAddressRetriever callerAddressRetriever;
    private readonly IRequestContextRetriever requestContextRetriever;
    private readonly IWindowsServiceFactory windowsServiceFactory;
    private readonly WebOperationContextWrapper webOperationContextWrapper;

    public WizardServerService(ILogger logger, ICallerAddressRetriever callerAddressRetriever,
      IRequestContextRetriever requestContextRetriever, IWindowsServiceFactory windowsServiceFactory,
      WebOperationContextWrapper webOperationContextWrapper)
    {
      this.logger = logger;
      this.callerAddressRetriever = callerAddressRetriever;
      this.requestContextRetriever = requestContextRetriever;
      this.windowsServiceFactory = windowsServiceFactory;
      this.webOperationContextWrapper = webOperationContextWrapper;
    }

    /// <summary>
    ///   Gets all available templates
    /// </summary>
    /// <returns>An instance of <see cref="PublicTemplatesListReponse" /> or null for bad request cases</returns>
    public PublicTemplatesListReponse GetTemplatesList(string languageCode)
    {
      try
      {
        var caller = callerAddressRetriever.RetrieveCurrentCaller();
        var requestContext = requestContextRetriever.Get();

        var request = WizardRequestCreator.CreateGetTemplatesListRequest(languageCode, requestContext);

        logger.LogReceivingGetTemplatesListRequest(caller, requestContext, request);

        var response = windowsServiceFactory.Create().GetTemplatesList(request);

        return new PublicTemplatesListReponse { Structure = response.Structure };
      }
      catch (FaultException<ResourceNotFoundFault> ex)
      {
        // A missing resource reported by the backend becomes 404; every other failure becomes 500.
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.NotFound);
      }
      catch (Exception ex)
      {
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.InternalServerError);
      }

      // Reached only after a catch, so a null body always comes with a non-200 status.
      return null;
    }

    /// <summary>
    ///   Gets the master properties list for a template
    /// </summary>
    /// <param name="id">The file id</param>
    /// <param name="languageCode">
    ///   The expected language of the returned master property list, if applicable as per the template's
    ///   settings
    /// </param>
    /// <param name="fieldValues">Field values for the fields the template has in designer
    ///   (them sometimes been functions of other fields)
    /// </param>
    /// <returns>An instance of <see cref="PublicMasterPropertiesListResponse" /> or null for bad request cases</returns>
    public PublicMasterPropertiesListResponse GetMasterPropertiesList(string id, string languageCode, string fieldValues)
    {
      try
      {
        var caller = callerAddressRetriever.RetrieveCurrentCaller();
        var requestContext = requestContextRetriever.Get();

        var urlParts = requestContext.Url.Split('?')[0].Split(UrlSeperator);
        // The response format is read from the second-to-last segment of the URL path. For
        // ".../List/xml/abc123?..." the parts end in "xml", "abc123", so XML is chosen; any
        // other segment, including a different case such as "Xml", falls back to JSON. A URL with
        // fewer than two separators makes the index negative and ends in the 500 branch.
        var responseFormat = urlParts[urlParts.Length - 2] == WebMessageFormat.Xml.ToString().ToLower()
          ? WebMessageFormat.Xml
          : WebMessageFormat.Json;

        var request = WizardRequestCreator.CreateGetMasterPropertiesListRequest(
          id, languageCode, fieldValues, responseFormat, requestContext);

        logger.LogReceivingGetMasterPropertiesListRequest(caller, requestContext, request);

        var response = windowsServiceFactory.Create().GetMasterPropertiesList(request);

        return new PublicMasterPropertiesListResponse
        {
          MasterPropertyList = response.MasterPropertyList,
          DataList = response.DataList
        };
      }
      catch (FaultException<ResourceNotFoundFault> ex)
      {
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.NotFound);
      }
      catch (Exception ex)
      {
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.InternalServerError);
      }

      return null;
    }

    /// <summary>
    ///   Downloads a template
    /// </summary>
    /// <returns>An instance of <see cref="PublicFileDownloadResponse" /> or null for bad request cases</returns>
    public PublicFileDownloadResponse DownloadTemplate(PublicDownloadTemplateRequest downloadTemplateRequest)
    {
      try
      {
        var caller = callerAddressRetriever.RetrieveCurrentCaller();
        var requestContext = requestContextRetriever.Get();

        // A null downloadTemplateRequest throws here and is answered with 500, not 400.
        var request = WizardRequestCreator.CreateDownloadTemplateRequest(downloadTemplateRequest.TemplateFileName, requestContext);

        // Unlike the other operations, this request is not logged before it is sent.
        var response = windowsServiceFactory.Create().DownloadTemplate(request);

        return response.ConvertToPublicResponse();
      }
      catch (FaultException<ResourceNotFoundFault> ex)
      {
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.NotFound);
      }
      catch (Exception ex)
      {
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.InternalServerError);
      }

      return null;
    }

    /// <summary>
    ///  Clear the Cache of the processors
    /// </summary>
    /// <returns>An instance of PublicClearTemplateListCacheResponse with a message</returns>
    public PublicClearTemplateListCacheResponse ClearTemplateListCache()
    {
      try
      {
        // No caller address is retrieved or logged for this operation.
        var request = WizardRequestCreator.CreateClearTemplateListCacheRequest(requestContextRetriever.Get());
        windowsServiceFactory.Create().ClearTemplateListCache(request);

        var publicResponse = new PublicClearTemplateListCacheResponse
        {
          StatusCode = HttpStatusCode.OK,
          Message = "OK"
        };

        return publicResponse;
      }
      catch (FaultException<ResourceNotFoundFault> ex)
      {
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.NotFound);
        // This operation also returns a body whose StatusCode matches the HTTP status set just
        // before.
        return new PublicClearTemplateListCacheResponse
        {
          StatusCode = HttpStatusCode.NotFound,
          Message = "Not Found"
        };
      }
      catch (Exception ex)
      {
        LogExceptionAndSetHttpStatusCode(ex, HttpStatusCode.InternalServerError);
        return new PublicClearTemplateListCacheResponse
        {
          StatusCode = HttpStatusCode.InternalServerError,
          Message = "Internal Server Error"
        };
      }
    }

    /// <summary>
    /// Logging comes first so the exception is recorded even if setting the status code fails.
    /// </summary>
    private void LogExceptionAndSetHttpStatusCode(Exception exception, HttpStatusCode httpStatusCode)
    {
      logger.LogRequestExecutionCompletedWithException(exception);
      webOperationContextWrapper.SetHttpReturnCode(httpStatusCode);
    }
  }
}
