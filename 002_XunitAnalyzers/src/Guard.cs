using System;

namespace Xunit.Analyzers
{
    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when <paramref name="argValue"/> is <c>null</c>.
        /// </summary>
        public static void ArgumentNotNull(object argValue, string argName)
        {
            if (argValue == null)
                throw new ArgumentNullException(argName);
        }
    }
}
