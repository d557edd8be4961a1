// Replacement for NGUI's BetterList (NGUI UI library): a list with size, an indexer and an enumerator that allows setting items while looping.
using System.Collections.Generic;

public class BetterList<T>
{
    readonly List<T> items = new List<T>();

    public int size => items.Count;
    public T this[int i] { get => items[i]; set => items[i] = value; }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < items.Count; i++) yield return items[i];
    }

    public void Add(T item) => items.Add(item);
    public T[] ToArray() => items.ToArray();
}
