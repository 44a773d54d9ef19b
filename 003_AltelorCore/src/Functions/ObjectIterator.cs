/*
 * Declares a callback that takes one object and is contravariant in its type.
 */
namespace Altelor.Core.Functions
{
    public delegate void ObjectIterator<in T>(T currentObject);
}
