using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Xunit.Internal;

/// <summary>
/// Represents a process running a subset of test assemblies.
/// </summary>
[SuppressMessage("Design", "CA1001:Types that own disposable fields should be disposable", Justification = "We don't own the field - see: https://issues.example/2883")]
public interface ITestProcess : IDisposable
{
	/// <summary>
	/// If the process was started, returns the process ID; otherwise, returns <c>null</c>.
	/// </summary>
	int? ID { get; }

	/// <summary>
	/// Gets a reader that can be used to access information written out the standard
	/// output stream of the <see cref="Process"/>.
	/// </summary>
	TextReader? StandardOutput { get; }

	/// <summary>
	/// Waits <paramref name="milliseconds"/> for the associated <see cref="Process"/>
	/// to exit. No-op if the process was never started.
	/// </summary>
	/// <param name="milliseconds">The amount of time to wait for the process to exit</param>
	bool WaitForExit(int milliseconds);
}
