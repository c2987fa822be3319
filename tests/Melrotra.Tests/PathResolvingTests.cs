/*
 * Tests path resolution with a kernel built from the path-resolving, environment-folder and logger
 * modules. A factory from that kernel builds each resolver from an environment folder and a set of
 * custom shortcuts. Each test resolves one path written with %name% shortcuts and checks either
 * the expanded path, the unresolved result, or the exception a malformed shortcut raises.
 */
namespace Melrotra.Tests
{
    using System;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Logging;
    using Ninject;
    using Xunit;

    public class PathResolvingTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets its own kernel
        /// and bindings.
        /// </summary>
        private readonly IKernel kernel = new MelrotraKernel();

        public PathResolvingTests()
        {
            kernel.Load(new PathResolvingModule(), new EnvironmentFolderModule(), new LoggerModule());
        }

        /// <summary>
        /// Every test builds a new resolver, so the custom shortcuts of one test never reach
        /// another.
        /// </summary>
        private IPathResolver CreateResolver(CustomShortcuts customShortcuts) =>
            kernel.Get<IPathResolverFactory>().Create(kernel.Get<IEnvironmentFolder>(), customShortcuts);

        [Fact]
        public void ResolvesASystemShortcut()
        {
            // The input holds a doubled backslash after the shortcut, but the expected path has a
            // single one, so resolution must collapse it.
            var result = CreateResolver(CustomShortcuts.Empty).Resolve(@"%appdata%\\melrotra\Properties.opr");

            Assert.True(result.Resolved);
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\melrotra\Properties.opr", (string)result.ResolvedPath);
        }

        [Fact]
        public void ResolvesACustomShortcutThatHoldsAnotherShortcut()
        {
            var customShortcuts = new CustomShortcuts();
            // "Templates" is added before "solution", which it refers to, and is later looked up
            // as lowercase "templates", so matching must be case-insensitive and nested shortcuts
            // must expand whatever their order of addition.
            customShortcuts.Add(new CustomShortcut("Templates", @"%solution%\Templates"));
            customShortcuts.Add(new CustomShortcut("solution", "/srv/solutions/demo"));

            var result = CreateResolver(customShortcuts).Resolve(@"%templates%\Letter.owt");

            // The forward slashes of the inner value and the backslashes around it are kept as
            // written, not normalised.
            Assert.Equal(@"/srv/solutions/demo\Templates\Letter.owt", (string)result.ResolvedPath);
        }

        [Fact]
        public void ReportsAnUnknownShortcutAsUnresolved()
        {
            var result = CreateResolver(CustomShortcuts.Empty).Resolve(@"%nowhere%\file.txt");

            Assert.False(result.Resolved);
            // An unresolved result does not return a path; reading ResolvedPath throws, and the
            // message names the path that was asked for.
            var exception = Assert.Throws<UnresolvablePathException>(() => result.ResolvedPath);
            Assert.Contains(@"%nowhere%\file.txt", exception.Message);
        }

        [Fact]
        public void RejectsAnIncompleteShortcut()
        {
            // A shortcut without its closing percent sign makes Resolve itself throw, instead of
            // returning an unresolved result.
            Assert.Throws<IncompleteShortcutException>(() => CreateResolver(CustomShortcuts.Empty).Resolve(@"%appdata\file.txt"));
        }

        [Fact]
        public void ResolvesTheMelrotraFolder()
        {
            var result = CreateResolver(CustomShortcuts.Empty).Resolve(@"%melrotra%\melrotra.owa");

            Assert.Equal(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "melrotra") + @"\melrotra.owa", (string)result.ResolvedPath);
        }
    }
}
