using Xunit;

namespace Example
{
    /// <summary>
    /// Used: <see cref="DatabaseTests"/> names it.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection
    { }

    /// <summary>
    /// Unused: building this project warns X1073 here.
    /// </summary>
    [CollectionDefinition("Network")]
    public class NetworkCollection
    { }

    /// <summary>
    /// Tests that run in the "Database" collection.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests
    { }
}
