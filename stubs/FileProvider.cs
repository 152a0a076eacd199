// Working replacement for the maker's file provider.
using System;
using System.IO;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Looks at files on this machine.
    /// </summary>
    public class FileProvider : IFileProvider
    {
        public bool Exists(String path)
        {
            return File.Exists(path);
        }
    }
}
