/*
 * Builds the internal wizard requests for the Windows service: template lists, master-properties
 * lists, template downloads and template-list cache clearing. Each public method splits the
 * request's application path on slashes and checks that at least three segments remain. It then
 * takes the solution id from the third-last segment and the project id from the second-last,
 * adding the caller's own parameters. OrderRequestCreator applies the same path rule to orders, so
 * any change to the URL layout has to be made in both.
 */
using System;
using System.Globalization;
using System.ServiceModel.Web;
using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer
{
    public static class WizardRequestCreator
    {
        // ReSharper disable InconsistentNaming
        private const int MinimalNumberOfApplicationPathParts = 3;
        // ReSharper restore InconsistentNaming

        public static GetTemplatesListRequest CreateGetTemplatesListRequest(string languageCode, RequestContext requestContext)
        {
            // Empty entries are dropped, so leading, trailing or doubled slashes do not shift
            // positions: "/x/s1/p1/svc/" and "x//s1/p1/svc" both yield [x, s1, p1, svc].
            string[] applicationPathParts = requestContext.ApplicationPath.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Must run before the positions are used, because with fewer than three segments the
            // computed indices would be negative and indexing would fail.
            CheckValidApplicationPathParts(requestContext, applicationPathParts);
            return CreateNewGetTemplatesListRequest(languageCode, applicationPathParts);
        }

        /// <summary>
        /// Only this request carries a response format; the id, language code, field values and
        /// format are passed through unchanged.
        /// </summary>
        public static GetMasterPropertiesListRequest CreateGetMasterPropertiesListRequest(
            string id,
            string languageCode,
            string fieldValues,
            WebMessageFormat responseFormat,
            RequestContext requestContext)
        {
            string[] applicationPathParts = requestContext.ApplicationPath.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            CheckValidApplicationPathParts(requestContext, applicationPathParts);
            return CreateNewGetMasterPropertiesListRequest(id, languageCode, fieldValues, responseFormat, applicationPathParts);
        }

        /// <summary>
        /// The template file name is passed through as given; only the solution and project come
        /// from the path.
        /// </summary>
        public static DownloadTemplateRequest CreateDownloadTemplateRequest(string templateFileName, RequestContext requestContext)
        {
            string[] applicationPathParts = requestContext.ApplicationPath.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            CheckValidApplicationPathParts(requestContext, applicationPathParts);
            return CreateNewDownloadTemplateRequest(templateFileName, applicationPathParts);
        }

        /// <summary>
        /// Needs no caller values beyond the path itself.
        /// </summary>
        public static ClearTemplateListCacheRequest CreateClearTemplateListCacheRequest(RequestContext requestContext)
        {
            string[] applicationPathParts = requestContext.ApplicationPath.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            CheckValidApplicationPathParts(requestContext, applicationPathParts);
            return CreateNewClearTemplateListCacheRequest(applicationPathParts);
        }

        /// <summary>
        /// The exception message carries both the raw application path and the URL; it propagates
        /// to whoever called the public method.
        /// </summary>
        private static void CheckValidApplicationPathParts(
            RequestContext requestContext,
            System.Collections.Generic.ICollection<string> applicationPathParts)
        {
            if (applicationPathParts.Count >= MinimalNumberOfApplicationPathParts)
            {
                return;
            }

            // No unit test for this line, because the unit test framework 'always' has a minimum number of application path parts.
            throw new InvalidOperationException(
                string.Format(
                    CultureInfo.InvariantCulture, "Invalid application path `{0}` (URL: `{1}`).",
                    requestContext.ApplicationPath, requestContext.Url));
        }

        /// <summary>
        /// Solution and project are resolved the same way in all four builders; only the payload
        /// fields differ.
        /// </summary>
        private static GetTemplatesListRequest CreateNewGetTemplatesListRequest(string languageCode, System.Collections.Generic.IList<string> applicationPathParts)
        {
            int relativeProjectIdPosition = RelativeProjectIdPosition(applicationPathParts);
            int relativeSolutionIdPosition = RelativeSolutionIdPosition(applicationPathParts);

            string projectId = applicationPathParts[relativeProjectIdPosition];
            string solutionId = applicationPathParts[relativeSolutionIdPosition];

            var getTemplatesListRequest = new GetTemplatesListRequest()
            {
                SolutionId = solutionId,
                ProjectId = projectId,
                LanguageCode = languageCode,
            };

            return getTemplatesListRequest;
        }

        private static GetMasterPropertiesListRequest CreateNewGetMasterPropertiesListRequest(
            string id,
            string languageCode,
            string fieldValues,
            WebMessageFormat responseFormat,
            System.Collections.Generic.IList<string> applicationPathParts)
        {
            int relativeProjectIdPosition = RelativeProjectIdPosition(applicationPathParts);
            int relativeSolutionIdPosition = RelativeSolutionIdPosition(applicationPathParts);

            string projectId = applicationPathParts[relativeProjectIdPosition];
            string solutionId = applicationPathParts[relativeSolutionIdPosition];

            var getMasterPropertiesListRequest = new GetMasterPropertiesListRequest()
            {
                SolutionId = solutionId,
                ProjectId = projectId,
                Id = id,
                LanguageCode = languageCode,
                FieldValues = fieldValues,
                ResponseFormat = responseFormat,
            };

            return getMasterPropertiesListRequest;
        }

        /// <summary>
        /// Third-last segment. With exactly three segments, for example [s1, p1, svc], this is
        /// index 0, giving "s1".
        /// </summary>
        private static int RelativeSolutionIdPosition(System.Collections.Generic.ICollection<string> applicationPathParts)
        {
            return applicationPathParts.Count - 3;
        }

        /// <summary>
        /// Second-last segment; the last segment is never read. For [x, s1, p1, svc] this is index
        /// 2, giving "p1".
        /// </summary>
        private static int RelativeProjectIdPosition(System.Collections.Generic.ICollection<string> applicationPathParts)
        {
            return applicationPathParts.Count - 2;
        }

        private static DownloadTemplateRequest CreateNewDownloadTemplateRequest(
            string templateFileName,
            System.Collections.Generic.IList<string> applicationPathParts)
        {
            int relativeProjectIdPosition = RelativeProjectIdPosition(applicationPathParts);
            int relativeSolutionIdPosition = RelativeSolutionIdPosition(applicationPathParts);

            string projectId = applicationPathParts[relativeProjectIdPosition];
            string solutionId = applicationPathParts[relativeSolutionIdPosition];

            var downloadTemplateRequest = new DownloadTemplateRequest()
            {
                TemplateFileName = templateFileName,
                SolutionId = solutionId,
                ProjectId = projectId,
            };

            return downloadTemplateRequest;
        }

        private static ClearTemplateListCacheRequest CreateNewClearTemplateListCacheRequest(System.Collections.Generic.IList<string> applicationPathParts)
        {
            int relativeProjectIdPosition = RelativeProjectIdPosition(applicationPathParts);
            int relativeSolutionIdPosition = RelativeSolutionIdPosition(applicationPathParts);

            string projectId = applicationPathParts[relativeProjectIdPosition];
            string solutionId = applicationPathParts[relativeSolutionIdPosition];

            var clearTemplateListCacheRequest = new ClearTemplateListCacheRequest()
            {
                SolutionId = solutionId,
                ProjectId = projectId,
            };

            return clearTemplateListCacheRequest;
        }
    }
}
