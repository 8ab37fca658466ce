/*
 * Declares an empty abstract base class whose only member is its constructor.
 */
namespace System
{
    public abstract class MarshalByRefObject
    {
        /// <summary>
        /// Protected, so only derived classes can invoke it.
        /// </summary>
        protected MarshalByRefObject() { }
    }
}
