// Stand-in for the test framework's attribute library (its package is its maker's): only the
// collection attributes that the analyzer looks up by name.
using System;

namespace Xunit;

/// <summary>Places a test class in a collection, named or defined by a type.</summary>
public class CollectionAttribute : Attribute
{
	public CollectionAttribute(string name) { }

	public CollectionAttribute(Type type) { }
}

/// <summary>Places a test class in the collection that <typeparamref name="T"/> defines.</summary>
public class CollectionAttribute<T> : Attribute
{ }

/// <summary>Marks a class as a collection's definition, named or unnamed.</summary>
public class CollectionDefinitionAttribute : Attribute
{
	public CollectionDefinitionAttribute() { }

	public CollectionDefinitionAttribute(string name) { }
}
