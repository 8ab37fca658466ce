using Microsoft.CodeAnalysis;

namespace Xunit.Analyzers
{
    /// <summary>
    /// Extension methods for <see cref="ITypeSymbol"/>.
    /// </summary>
    public static class SymbolExtensions
    {
        /// <summary>
        /// Whether <paramref name="sourceType"/> is <paramref name="targetType"/> or derives from it.
        /// </summary>
        public static bool IsAssignableFrom(this ITypeSymbol targetType, ITypeSymbol sourceType)
        {
            for (var type = sourceType; type != null; type = type.BaseType)
                if (SymbolEqualityComparer.Default.Equals(targetType, type))
                    return true;

            return false;
        }
    }
}
