namespace Melrotra.EdcServer.WindowsService.Solutions.Loading
{
    /// <summary>
    /// The solution and project an order or a wizard request names.
    /// </summary>
    public class SolutionAndProject
    {
        public SolutionAndProject(string solutionId, string projectId)
        {
            this.SolutionId = solutionId;
            this.ProjectId = projectId;
        }

        public string SolutionId { get; private set; }

        public string ProjectId { get; private set; }
    }
}
