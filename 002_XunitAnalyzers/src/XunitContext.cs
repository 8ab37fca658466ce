using Microsoft.CodeAnalysis;

namespace Xunit.Analyzers
{
    /// <summary>
    /// The test framework types found in a compilation.
    /// </summary>
    public class XunitContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XunitContext"/> class.
        /// </summary>
        public XunitContext(Compilation compilation)
        {
            Core = new CoreContext
            {
                CollectionAttributeType = compilation.GetTypeByMetadataName("Xunit.CollectionAttribute"),
                CollectionDefinitionAttributeType = compilation.GetTypeByMetadataName("Xunit.CollectionDefinitionAttribute"),
            };

            var collectionAttributeOfTType = compilation.GetTypeByMetadataName("Xunit.CollectionAttribute`1");
            if (collectionAttributeOfTType != null)
                V3Core = new V3CoreContext { CollectionAttributeOfTType = collectionAttributeOfTType };
        }

        /// <summary>
        /// Gets the core attribute types; always set.
        /// </summary>
        public CoreContext Core { get; }

        /// <summary>
        /// Gets the v3 core library's types; <c>null</c> when it is absent.
        /// </summary>
        public V3CoreContext V3Core { get; }
    }

    /// <summary>
    /// The core attribute types, each <c>null</c> when the compilation lacks it.
    /// </summary>
    public class CoreContext
    {
        /// <summary><c>Xunit.CollectionAttribute</c></summary>
        public INamedTypeSymbol CollectionAttributeType { get; set; }

        /// <summary><c>Xunit.CollectionDefinitionAttribute</c></summary>
        public INamedTypeSymbol CollectionDefinitionAttributeType { get; set; }
    }

    /// <summary>
    /// The v3 core library's types.
    /// </summary>
    public class V3CoreContext
    {
        /// <summary><c>Xunit.CollectionAttribute&lt;T&gt;</c></summary>
        public INamedTypeSymbol CollectionAttributeOfTType { get; set; }
    }
}
