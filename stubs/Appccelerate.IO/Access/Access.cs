// Stand-in for the Appccelerate.IO.Access part of the Appccelerate.IO library, which no package registry serves: only the members this project calls.
using System;
using System.IO;

namespace Appccelerate.IO.Access
{
    /// <summary>The process environment, behind an interface so that it can be replaced in tests.</summary>
    public interface IEnvironment
    {
        string UserName { get; }

        string UserDomainName { get; }
    }

    /// <summary>Path string operations, behind an interface so that they can be replaced in tests.</summary>
    public interface IPath
    {
        string GetFileName(string path);
    }

    public interface IAccessFactory
    {
        IEnvironment CreateEnvironment();
    }

    public class AccessFactory : IAccessFactory
    {
        public IEnvironment CreateEnvironment() => new EnvironmentAdapter();
    }

    /// <summary>Hands on to <see cref="Environment"/>.</summary>
    public class EnvironmentAdapter : IEnvironment
    {
        public string UserName => Environment.UserName;

        public string UserDomainName => Environment.UserDomainName;
    }

    /// <summary>Hands on to <see cref="Path"/>.</summary>
    public class PathAdapter : IPath
    {
        public string GetFileName(string path) => Path.GetFileName(path);
    }
}
