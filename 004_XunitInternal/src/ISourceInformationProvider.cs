namespace Xunit.Runner.Common;

/// <summary>
/// Finds where in source a test method is written.
/// </summary>
public interface ISourceInformationProvider
{
	/// <summary>
	/// Gets the source file and line of a test method; <c>null</c>s when they are unknown.
	/// </summary>
	/// <param name="testClassName">The full name of the test class</param>
	/// <param name="testMethodName">The name of the test method</param>
	(string? SourceFile, int? SourceLine) GetSourceInformation(string? testClassName, string? testMethodName);
}
