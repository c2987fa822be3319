/*
 * Turns the requested order format and the request context into a CreateOrderRequest for the
 * Windows service. The application path is split on slashes with empty entries dropped, and it
 * must have at least three segments. The third-last segment gives the solution id, the second-last
 * gives the project id, and the last segment is ignored. A shorter path throws
 * InvalidOperationException naming both the path and the URL.
 */
using System;
using System.Globalization;
using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer
{
    public class OrderRequestCreator : IOrderRequestCreator
    {
        // ReSharper disable once InconsistentNaming
        private const int MinimalNumberOfApplicationPathParts = 3;

        public CreateOrderRequest Create(string format, RequestContext requestContext)
        {
            string[] applicationPathParts = requestContext.ApplicationPath.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // This check has to run before the positions are computed; below three segments the
            // solution index would be negative.
            CheckValidApplicationPathParts(requestContext, applicationPathParts);
            return CreateCreateOrderRequest(format, applicationPathParts);
        }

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

        private static CreateOrderRequest CreateCreateOrderRequest(string format, System.Collections.Generic.IList<string> applicationPathParts)
        {
            int relativeProjectIdPosition = RelativeProjectIdPosition(applicationPathParts);
            int relativeSolutionIdPosition = RelativeSolutionIdPosition(applicationPathParts);

            string projectId = applicationPathParts[relativeProjectIdPosition];
            string solutionId = applicationPathParts[relativeSolutionIdPosition];

            var createOrderRequest = new CreateOrderRequest()
            {
                Format = format,
                ProjectId = projectId,
                SolutionId = solutionId,
            };

            return createOrderRequest;
        }

        private static int RelativeSolutionIdPosition(System.Collections.Generic.ICollection<string> applicationPathParts)
        {
            // For the path "/a/s1/p1/svc" the parts are [a, s1, p1, svc] with Count 4, so the
            // solution index is 1 ("s1"), and the project index in the next method is 2 ("p1").
            return applicationPathParts.Count - 3;
        }

        private static int RelativeProjectIdPosition(System.Collections.Generic.ICollection<string> applicationPathParts)
        {
            return applicationPathParts.Count - 2;
        }
    }
}
