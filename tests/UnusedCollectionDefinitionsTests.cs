/*
 * Runs the UnusedCollectionDefinitions analyzer over small C# snippets compiled in memory and
 * compares its diagnostics, each formatted as id and message, with expected text. Every snippet
 * compiles against the core library, System.Runtime and the assembly that defines
 * CollectionAttribute. Callers can pass extra references, which is how one test supplies a base
 * class that was compiled separately into a metadata image.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using NUnit.Framework;
using Xunit;
using Xunit.Analyzers;

namespace Tests;

public class UnusedCollectionDefinitionsTests
{
	/// <summary>
	/// System.Runtime.dll is located in the same directory as the running core library.
	/// </summary>
	static readonly MetadataReference[] References =
		new[] { typeof(object), typeof(CollectionAttribute) }
			.Select(type => type.Assembly.Location)
			.Append(Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location)!, "System.Runtime.dll"))
			.Select(path => (MetadataReference)MetadataReference.CreateFromFile(path))
			.ToArray();

	static CSharpCompilation Compile(string source, params MetadataReference[] references) =>
		CSharpCompilation.Create(
			"Snippet" + Guid.NewGuid().ToString("N"),
			[CSharpSyntaxTree.ParseText(source)],
			References.Concat(references),
			new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary)
		);

	static async Task<string[]> Analyze(string source, params MetadataReference[] references)
	{
		// Only the analyzer's diagnostics are returned, so compiler errors in a snippet do not
		// appear in the result.
		var diagnostics = await Compile(source, references)
			.WithAnalyzers([new UnusedCollectionDefinitions()])
			.GetAnalyzerDiagnosticsAsync();

		return diagnostics.Select(diagnostic => $"{diagnostic.Id} {diagnostic.GetMessage()}").ToArray();
	}

	[Test]
	public async Task ReportsTheUnusedDefinitionByName()
	{
		var source = """
			using Xunit;
			[CollectionDefinition("Used")] class UsedDefinition { }
			[CollectionDefinition("Unused")] class UnusedDefinition { }
			[Collection("Used")] class Tests { }
			""";

		Assert.That(await Analyze(source), Is.EqualTo(new[] { "X1073 Collection definition 'Unused' is never used" }));
	}

	[TestCase("[Collection(\"Named\")]")]
	[TestCase("[Collection(typeof(Definition))]")]
	[TestCase("[Collection<Definition>]")]
	public async Task AReferenceUsesTheDefinition(string reference)
	{
		// Braces are doubled because the string is interpolated; each case references the
		// definition by its name, by typeof or by a generic argument.
		var source = $"using Xunit; [CollectionDefinition(\"Named\")] class Definition {{ }} {reference} class Tests {{ }}";

		Assert.That(await Analyze(source), Is.Empty);
	}

	[Test]
	public async Task AReferenceInheritedFromAMetadataBaseClassUsesTheDefinition()
	{
		using var image = new MemoryStream();
		// The base class is emitted to bytes, so its Collection attribute reaches the analyzed
		// code only through metadata, not source.
		Compile("""using Xunit; [Collection("Inherited")] public class TestBase { }""").Emit(image);
		var source = """using Xunit; [CollectionDefinition("Inherited")] class Definition { } class Tests : TestBase { }""";

		Assert.That(await Analyze(source, MetadataReference.CreateFromImage(image.ToArray())), Is.Empty);
	}

	[Test]
	public async Task AnUnnamedDefinitionIsNotUsedByItsOwnAttributeAndIsReportedByTypeName() =>
		Assert.That(
			await Analyze("using Xunit; [CollectionDefinition] class Unnamed { }"),
			Is.EqualTo(new[] { "X1073 Collection definition 'Unnamed' is never used" })
		);
}
