using System.Collections.Immutable;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Xunit.Analyzers
{
    /// <summary>
    /// Base class for analyzers that inspect a compilation with the test framework's types in hand.
    /// </summary>
    public abstract class XunitDiagnosticAnalyzer : DiagnosticAnalyzer
    {
        /// <param name="descriptors">The diagnostics the analyzer reports</param>
        protected XunitDiagnosticAnalyzer(params DiagnosticDescriptor[] descriptors)
        {
            SupportedDiagnostics = ImmutableArray.Create(descriptors);
        }

        /// <inheritdoc/>
        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics { get; }

        /// <summary>
        /// Analyzes a compilation with the test framework types found in it.
        /// </summary>
        public abstract void AnalyzeCompilation(CompilationStartAnalysisContext context, XunitContext xunitContext);

        /// <inheritdoc/>
        public override void Initialize(AnalysisContext context)
        {
            context.EnableConcurrentExecution();
            context.RegisterCompilationStartAction(
                compilationContext => AnalyzeCompilation(compilationContext, new XunitContext(compilationContext.Compilation))
            );
        }
    }
}
