/*
 * A Dictionary under another name, adding no members.
 */
using System.Collections.Generic;

namespace Nireus
{
    public class Map<K, V> : Dictionary<K, V>
    {
    }
}
