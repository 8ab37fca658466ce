/*
 * Finds classes that declare a collection definition but are never referenced by any collection
 * attribute, and reports each one as unused. A symbol action runs for every named type. It adds
 * definitions to a bag, and it adds referenced collection names and types to dictionaries shared
 * by all calls. The compilation end action then checks each stored definition against those
 * references. Symbol actions may run in parallel, so all shared state lives in concurrent
 * collections.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Xunit.Analyzers
{
    /// <summary>
    /// Finds usages of collection definitions where the definition class is never referenced from a
    /// collection attribute, which will result in just the tests in that class running, not the entire
    /// collection.
    /// </summary>
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class UnusedCollectionDefinitions : XunitDiagnosticAnalyzer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnusedCollectionDefinitions"/> class.
        /// </summary>
        public UnusedCollectionDefinitions()
            : base(Descriptors.X1073_CollectionDefinitionIsNeverUsed)
        { }

        /// <inheritdoc/>
        public override void AnalyzeCompilation(CompilationStartAnalysisContext context, XunitContext xunitContext)
        {
            Guard.ArgumentNotNull(context, nameof(context));
            Guard.ArgumentNotNull(xunitContext, nameof(xunitContext));

            var collectionAttributeType = xunitContext.Core.CollectionAttributeType;
            var collectionDefinitionAttributeType = xunitContext.Core.CollectionDefinitionAttributeType;

            // Without both attribute types there is nothing to match, so no actions are registered
            // and nothing is reported.
            if (collectionAttributeType == null || collectionDefinitionAttributeType == null)
                return;

            // The unbound form lets any closed generic collection attribute be compared with it,
            // whatever its type argument.
            var collectionAttributeOfTType = xunitContext.V3Core?.CollectionAttributeOfTType?.ConstructUnboundGenericType();
            var definitions = new ConcurrentBag<(INamedTypeSymbol type, string name)>();
            // Ordinal comparison means a referenced name matches a definition only when the two
            // strings are exactly equal, case included.
            var referencedNames = new ConcurrentDictionary<string, bool>(StringComparer.Ordinal);
            var referencedTypes = new ConcurrentDictionary<INamedTypeSymbol, bool>(SymbolEqualityComparer.Default);
            // Keyed by original definition, so a base type shared by many test classes, or used
            // with different type arguments, has its attributes read only once.
            var visitedBaseTypes = new ConcurrentDictionary<INamedTypeSymbol, bool>(SymbolEqualityComparer.Default);

            void AddReference(AttributeData attribute)
            {
                // For the non-generic attribute, the first constructor argument is either a name
                // or a type. If it is missing or null, nothing is added.
                if (collectionAttributeType.IsAssignableFrom(attribute.AttributeClass))
                {
                    if (attribute.ConstructorArguments.FirstOrDefault().Value is string declaredName)
                        referencedNames.TryAdd(declaredName, true);
                    else if (attribute.ConstructorArguments.FirstOrDefault().Value is INamedTypeSymbol declaredType)
                        referencedTypes.TryAdd(declaredType, true);
                }
                else if (collectionAttributeOfTType != null)
                {
                    var attributeClass = attribute.AttributeClass;

                    // For a generic attribute closed over some fixture type, its unbound form
                    // equals the stored one, and that fixture type counts as referenced.
                    if (attributeClass != null
                        && attributeClass.IsGenericType
                        && SymbolEqualityComparer.Default.Equals(collectionAttributeOfTType, attributeClass.ConstructUnboundGenericType()))
                    {
                        if (attributeClass.TypeArguments.FirstOrDefault() is INamedTypeSymbol declaredType)
                            referencedTypes.TryAdd(declaredType, true);
                    }
                }
            }

            void HandleNamedType(SymbolAnalysisContext context)
            {
                if (!(context.Symbol is INamedTypeSymbol type))
                    return;

                foreach (var attribute in type.GetAttributes())
                {
                    context.CancellationToken.ThrowIfCancellationRequested();

                    if (collectionDefinitionAttributeType.IsAssignableFrom(attribute.AttributeClass))
                    {
                        // A definition without a string name is stored with a null name, so only a
                        // reference to its type can mark it as used.
                        if (attribute.ConstructorArguments.FirstOrDefault().Value is string declaredName)
                            definitions.Add((type, declaredName));
                        else
                            definitions.Add((type, null));
                    }
                    else
                        AddReference(attribute);
                }

                // If a derived test base class has a collection attribute, the tests are
                // considered part of the collection with no need to reference the definition.
                var baseType = type.BaseType;

                while (baseType != null && baseType.SpecialType != SpecialType.System_Object)
                {
                    context.CancellationToken.ThrowIfCancellationRequested();

                    // Only base types with no source declaration are scanned here. Base types
                    // declared in source get their own symbol action, so their attributes are
                    // already recorded.
                    if (baseType.DeclaringSyntaxReferences.IsEmpty
                        && visitedBaseTypes.TryAdd(baseType.OriginalDefinition, true))
                    {
                        foreach (var attribute in baseType.GetAttributes())
                        {
                            context.CancellationToken.ThrowIfCancellationRequested();
                            AddReference(attribute);
                        }
                    }

                    // The walk ends at System.Object or at a null base type.
                    baseType = baseType.BaseType;
                }
            }

            void ReportUnused(CompilationAnalysisContext context)
            {
                foreach (var (declaringType, declaredName) in definitions)
                {
                    context.CancellationToken.ThrowIfCancellationRequested();

                    // A definition counts as used when either its name or its declaring type has
                    // been referenced.
                    if (declaredName != null && referencedNames.ContainsKey(declaredName))
                        continue;

                    if (referencedTypes.ContainsKey(declaringType))
                        continue;

                    // The first location is primary and any further partial declarations are added
                    // as extra locations. The message uses the type name when the definition has
                    // no name.
                    context.ReportDiagnostic(
                        Diagnostic.Create(
                            Descriptors.X1073_CollectionDefinitionIsNeverUsed,
                            declaringType.Locations.First(),
                            declaringType.Locations.Skip(1),
                            declaredName ?? declaringType.Name
                        )
                    );
                }
            }

            context.RegisterSymbolAction(HandleNamedType, SymbolKind.NamedType);
            // Compilation end actions run after all symbol actions, so the shared collections are
            // complete by the time they are read.
            context.RegisterCompilationEndAction(ReportUnused);
        }
    }
}
