namespace Xunit.Runner.Common;

/// <summary>
/// A source information provider that knows no source information.
/// </summary>
public class NullSourceInformationProvider : ISourceInformationProvider
{
	NullSourceInformationProvider() { }

	/// <summary>
	/// Gets the one shared instance.
	/// </summary>
	public static NullSourceInformationProvider Instance { get; } = new();

	/// <inheritdoc/>
	public (string? SourceFile, int? SourceLine) GetSourceInformation(string? testClassName, string? testMethodName) =>
		(null, null);
}
