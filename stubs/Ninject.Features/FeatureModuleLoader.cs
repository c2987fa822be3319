// Stand-in for the Ninject.Features library, which no package registry serves: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject.Modules;

namespace Ninject.Features
{
    /// <summary>
    /// Loads features into a kernel: first the needed extensions of all features reached, then their
    /// modules, the needed features' modules before those of the features that need them. Each feature
    /// type is visited once, and a module whose name the kernel already has is skipped, because many
    /// features yield their own instance of the same module.
    /// </summary>
    public class FeatureModuleLoader
    {
        private readonly IKernel kernel;

        public FeatureModuleLoader(IKernel kernel)
        {
            this.kernel = kernel ?? throw new ArgumentNullException(nameof(kernel));
        }

        public void Load(params Feature[] features)
        {
            var ordered = new List<Feature>();
            var visited = new HashSet<Type>();
            foreach (var feature in features)
            {
                Collect(feature, visited, ordered);
            }

            foreach (var extension in ordered.SelectMany(feature => feature.NeededExtensions))
            {
                this.LoadOnce(extension);
            }

            foreach (var module in ordered.SelectMany(feature => feature.Modules))
            {
                this.LoadOnce(module);
            }
        }

        private static void Collect(Feature feature, ISet<Type> visited, ICollection<Feature> ordered)
        {
            if (!visited.Add(feature.GetType()))
            {
                return;
            }

            foreach (var needed in feature.NeededFeatures)
            {
                Collect(needed, visited, ordered);
            }

            ordered.Add(feature);
        }

        private void LoadOnce(INinjectModule module)
        {
            if (!this.kernel.HasModule(module.Name))
            {
                this.kernel.Load(module);
            }
        }
    }
}
