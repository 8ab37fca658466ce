using Microsoft.CodeAnalysis;

namespace Xunit.Analyzers
{
    /// <summary>
    /// The diagnostics the analyzers report.
    /// </summary>
    public static class Descriptors
    {
        /// <summary>
        /// X1073: a collection definition that no collection attribute references. Its one
        /// argument is the collection's name.
        /// </summary>
        public static readonly DiagnosticDescriptor X1073_CollectionDefinitionIsNeverUsed =
            new DiagnosticDescriptor(
                "X1073",
                "Collection definition is never used",
                "Collection definition '{0}' is never used",
                "Usage",
                DiagnosticSeverity.Warning,
                isEnabledByDefault: true,
                customTags: WellKnownDiagnosticTags.CompilationEnd
            );
    }
}
