/*
 * Checks that the source-information provider, built from this test assembly's file, maps a class
 * and method name to the file and line where that method is declared, and that an unknown
 * assembly, class or method yields a pair of nulls. The expected values come from caller-info
 * attributes filled in at compile time, so they follow the code if it moves.
 */
using System.Runtime.CompilerServices;
using NUnit.Framework;
using Xunit.Internal;

namespace Tests;

public class SourceInformationTests
{
	static int Line([CallerLineNumber] int line = 0) => line;

	static string FilePath([CallerFilePath] string path = "") => path;

	/// <summary>
	/// Line() is called on the declaration's own line, so this returns that line; the body must
	/// stay on that line for the expected line to match.
	/// </summary>
	static int KnownMethod() => Line();

	[Test]
	public void GivesTheFileAndLineOfAMethod()
	{
		var provider = CecilSourceInformationProviderHelper.ForceCreate(typeof(SourceInformationTests).Assembly.Location);

		var information = provider.GetSourceInformation(typeof(SourceInformationTests).FullName, nameof(KnownMethod));

		// FilePath() is evaluated in this file, so it gives this file's compile-time path.
		Assert.That(information, Is.EqualTo((FilePath(), KnownMethod())));
	}

	[TestCase("missing.dll", "Tests.SourceInformationTests", "KnownMethod")]
	[TestCase(null, "Tests.Unknown", "KnownMethod")]
	[TestCase(null, "Tests.SourceInformationTests", "Unknown")]
	public void UnknownAssemblyClassOrMethodGivesNulls(string? assemblyFileName, string testClassName, string testMethodName)
	{
		// A null assembly name falls back to this real test assembly, so only the first case uses
		// a nonexistent file.
		var provider = CecilSourceInformationProviderHelper.ForceCreate(assemblyFileName ?? typeof(SourceInformationTests).Assembly.Location);

		Assert.That(provider.GetSourceInformation(testClassName, testMethodName), Is.EqualTo(((string?)null, (int?)null)));
	}
}
