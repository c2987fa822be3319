/*
 * Outcome of looking up a runtime solution, created only through the two factory methods. A found
 * result carries the solution file path and a location string. The getters for both throw
 * InvalidOperationException on a not-found result, so callers check Found first.
 */
using Appccelerate.IO;
using System;

namespace Melrotra.RuntimeSolutionLoading
{
    public class FindRuntimeSolutionResult
    {
        private readonly string absoluteFilePath;
        private readonly string location;

        /// <summary>
        /// Keeps the path as a string; SolutionFilePath turns it back into AbsoluteFilePath through
        /// its implicit conversion.
        /// </summary>
        private FindRuntimeSolutionResult(string absoluteFilePath, string location, bool found)
        {
            this.absoluteFilePath = absoluteFilePath;
            this.location = location;
            Found = found;
        }

        public virtual AbsoluteFilePath SolutionFilePath
        {
            get
            {
                CheckThatRuntimeSolutionHasBeenFound();

                return absoluteFilePath;
            }
        }

        public virtual string Location
        {
            get
            {
                CheckThatRuntimeSolutionHasBeenFound();

                return location;
            }
        }

        public virtual bool Found { get; private set; }

        public static FindRuntimeSolutionResult CreateFoundRuntimeSolution(AbsoluteFilePath absoluteFilePath, string location)
        {
            return new FindRuntimeSolutionResult(absoluteFilePath, location, true);
        }

        public static FindRuntimeSolutionResult CreateNotFoundRuntimeSolution()
        {
            // The empty strings are never returned, because both getters throw when Found is
            // false.
            return new FindRuntimeSolutionResult(string.Empty, string.Empty, false);
        }

        private void CheckThatRuntimeSolutionHasBeenFound()
        {
            if (!Found)
            {
                throw new InvalidOperationException("Cannot access runtime solution when it cannot be found.");
            }
        }
    }
}
