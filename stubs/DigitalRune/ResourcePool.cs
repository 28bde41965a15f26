// Stand-in for DigitalRune.Collections.ResourcePool<T> (DigitalRune Base): Obtain makes each object with the create
// function and passes it to initialize.
using System;

namespace DigitalRune.Collections
{
  public class ResourcePool<T> where T : class
  {
    private readonly Func<T> _create;
    private readonly Action<T> _initialize;

    public ResourcePool(Func<T> create, Action<T> initialize, Action<T> uninitialize)
    {
      if (create == null)
        throw new ArgumentNullException("create");
      _create = create;
      _initialize = initialize;
    }

    public T Obtain()
    {
      T item = _create();
      if (_initialize != null)
        _initialize(item);
      return item;
    }
  }
}
