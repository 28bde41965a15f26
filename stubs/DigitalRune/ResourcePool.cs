// Stand-in for DigitalRune.Collections.ResourcePool<T> (DigitalRune Base): a pool of reusable objects.
using System;
using System.Collections.Generic;

namespace DigitalRune.Collections
{
  public class ResourcePool<T> where T : class
  {
    private readonly Stack<T> _items = new Stack<T>();
    private readonly Func<T> _create;
    private readonly Action<T> _initialize;
    private readonly Action<T> _uninitialize;

    public ResourcePool(Func<T> create, Action<T> initialize, Action<T> uninitialize)
    {
      if (create == null)
        throw new ArgumentNullException("create");
      _create = create;
      _initialize = initialize;
      _uninitialize = uninitialize;
    }

    public T Obtain()
    {
      T item = _items.Count > 0 ? _items.Pop() : _create();
      if (_initialize != null)
        _initialize(item);
      return item;
    }

    public void Recycle(T item)
    {
      if (item == null)
        return;
      if (_uninitialize != null)
        _uninitialize(item);
      _items.Push(item);
    }
  }
}
