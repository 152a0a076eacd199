// Working replacement for the maker's utilities helper.
using System;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Tells whether this process runs with admin (root) rights.
    /// </summary>
    public class UtilitiesHelper : IUtilitiesHelper
    {
        public bool CheckAdminAccessRight()
        {
            return Environment.IsPrivilegedProcess;
        }
    }
}
