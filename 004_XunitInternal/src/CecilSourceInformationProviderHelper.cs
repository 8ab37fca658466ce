using System.IO;
using Xunit.Runner.Common;

namespace Xunit.Internal;

/// <summary>
/// Helper class for runner utility that exposes pieces of the Cecil source information that
/// are not exposed elsewhere for other assemblies to use.
/// </summary>
public static class CecilSourceInformationProviderHelper
{
	/// <summary>
	/// Creates an instance of the Cecil source information provider.
	/// </summary>
	/// <param name="assemblyFileName">The test assembly file name</param>
	/// <returns>The source information provider</returns>
	public static ISourceInformationProvider ForceCreate(string assemblyFileName) =>
		File.Exists(assemblyFileName)
			? new CecilSourceInformationProvider(assemblyFileName)
			: NullSourceInformationProvider.Instance;
}
