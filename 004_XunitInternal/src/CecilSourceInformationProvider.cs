using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Xunit.Runner.Common;

/// <summary>
/// Reads source information from a test assembly's symbols with Mono.Cecil. The assembly is
/// opened for each call and closed again, so no file is held open between calls.
/// </summary>
/// <param name="assemblyFileName">The test assembly file name</param>
internal class CecilSourceInformationProvider(string assemblyFileName) : ISourceInformationProvider
{
	/// <inheritdoc/>
	public (string? SourceFile, int? SourceLine) GetSourceInformation(string? testClassName, string? testMethodName)
	{
		if (testClassName is null || testMethodName is null)
			return (null, null);

		// An assembly without symbols is read all the same; its methods just have no sequence points.
		var parameters = new ReaderParameters { ReadSymbols = true, SymbolReaderProvider = new DefaultSymbolReaderProvider(throwIfNoSymbol: false) };
		using var module = ModuleDefinition.ReadModule(assemblyFileName, parameters);

		var sequencePoint =
			module.GetType(testClassName)?
				.Methods.FirstOrDefault(method => method.Name == testMethodName)?
				.DebugInformation.SequencePoints.FirstOrDefault(point => !point.IsHidden);

		return (sequencePoint?.Document.Url, sequencePoint?.StartLine);
	}
}
