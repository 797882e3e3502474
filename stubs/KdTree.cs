// Stand-in for the KdTree asset: the same calls, over a plain list that each search walks through.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class KdTree<T> where T : Component {
    protected List<T> Items = new List<T>();

    // Whatever the flag, every search here is a plain one.
    public KdTree(bool plain) {
    }

    public int Count => Items.Count;

    public T this[int index] => Items[index];

    public void Add(T item) {
        Items.Add(item);
    }

    public void RemoveAt(int index) {
        Items.RemoveAt(index);
    }

    public void RemoveAll(Predicate<T> match) {
        Items.RemoveAll(match);
    }

    public void Clear() {
        Items.Clear();
    }

    // Nothing to take in: the searches read the positions as they are now.
    public void UpdatePositions() {
    }

    public T FindClosest(Vector3 position) {
        return Items.OrderBy(item => Vector3.Distance(item.transform.position, position)).FirstOrDefault();
    }

    public void FindRange(Vector3 position, float range, ref List<T> list, T except) {
        list.Clear();
        list.AddRange(Items.Where(item => item != except && Vector3.Distance(item.transform.position, position) <= range)
            .OrderBy(item => Vector3.Distance(item.transform.position, position)));
    }
}
