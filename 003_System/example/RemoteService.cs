namespace Example
{
    /// <summary>
    /// Compiles on netstandard1.1 only because 003_System supplies its base class.
    /// </summary>
    public class RemoteService : System.MarshalByRefObject
    {
    }
}
