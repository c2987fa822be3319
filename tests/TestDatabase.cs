// Shared by the test projects that make database files: compiled into each of them.
namespace Melrotra.Tests
{
    using System.IO;
    using Melrotra.Databases;

    internal static class TestDatabase
    {
        /// <summary>Makes a database file at the path (through the configured provider) and runs the statements on it.</summary>
        public static string Create(string path, params string[] statements)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var wrapper = new OleDbCommandWrapper();
            using (var connection = wrapper.CreateOpenedConnectionWith(path))
            {
                foreach (var statement in statements)
                {
                    wrapper.ExecuteStatement(connection, statement).Dispose();
                }
            }

            return path;
        }
    }
}
