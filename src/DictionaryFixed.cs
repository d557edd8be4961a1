/*
 * A Dictionary subclass that adds no members of its own.
 */
using System.Collections.Generic;

public class DictionaryFixed<K, V> : Dictionary<K, V> {
}
