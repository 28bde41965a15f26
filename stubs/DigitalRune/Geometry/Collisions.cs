// Stand-in for DigitalRune.Geometry.Collisions (DigitalRune Geometry): CollisionObject, contacts, the collision
// filter and a CollisionDomain whose queries compute contacts on demand from the objects' current poses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Geometry.Collisions
{
  public enum CollisionObjectType
  {
    /// <summary>Collides and takes part in the collision response.</summary>
    Default,
    /// <summary>Reports contacts but never pushes bodies.</summary>
    Trigger,
  }

  public class CollisionObject
  {
    public IGeometricObject GeometricObject { get; set; }
    public int CollisionGroup { get; set; }
    public CollisionObjectType Type { get; set; }
    public bool Enabled { get; set; }
    internal CollisionDomain Domain { get; set; }

    public CollisionObject(IGeometricObject geometricObject)
    {
      GeometricObject = geometricObject;
      Enabled = true;
    }
  }

  public class Contact
  {
    public Vector3F Position { get; set; }
    /// <summary>Unit normal pointing from object A to object B.</summary>
    public Vector3F Normal { get; set; }
    /// <summary>Overlap depth; for rays the distance from the ray origin to the hit.</summary>
    public float PenetrationDepth { get; set; }
    public Vector3F PositionALocal { get; set; }
    public Vector3F PositionBLocal { get; set; }
    internal Vector3F PositionAWorld { get { return Position - Normal * (PenetrationDepth / 2); } }
    internal Vector3F PositionBWorld { get { return Position + Normal * (PenetrationDepth / 2); } }
  }

  public class ContactSet
  {
    private readonly List<Contact> _contacts = new List<Contact>();

    public CollisionObject ObjectA { get; private set; }
    public CollisionObject ObjectB { get; private set; }
    public int Count { get { return _contacts.Count; } }
    public Contact this[int index] { get { return _contacts[index]; } }

    internal ContactSet(CollisionObject objectA, CollisionObject objectB)
    {
      ObjectA = objectA;
      ObjectB = objectB;
    }

    internal void Add(Contact contact) { _contacts.Add(contact); }
  }

  public interface ICollisionFilter
  {
    /// <summary>Enables or disables collisions between two collision groups.</summary>
    void Set(int groupA, int groupB, bool enabled);
    /// <summary>Whether the pair may collide (groups only; Enabled is checked by the domain).</summary>
    bool Filter(CollisionObject objectA, CollisionObject objectB);
  }

  public class CollisionFilter : ICollisionFilter
  {
    private readonly HashSet<long> _disabledPairs = new HashSet<long>();

    private static long Key(int a, int b)
    {
      return a <= b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
    }

    public void Set(int groupA, int groupB, bool enabled)
    {
      if (enabled)
        _disabledPairs.Remove(Key(groupA, groupB));
      else
        _disabledPairs.Add(Key(groupA, groupB));
    }

    public bool Get(int groupA, int groupB) { return !_disabledPairs.Contains(Key(groupA, groupB)); }

    public bool Filter(CollisionObject objectA, CollisionObject objectB)
    {
      return Get(objectA.CollisionGroup, objectB.CollisionGroup);
    }
  }

  public class CollisionDetection
  {
    public ICollisionFilter CollisionFilter { get; set; }

    public CollisionDetection() { CollisionFilter = new CollisionFilter(); }

    /// <summary>Whether two objects may collide: both enabled, with geometry, and allowed by the filter.</summary>
    public bool CanCollide(CollisionObject objectA, CollisionObject objectB)
    {
      if (objectA == null || objectB == null || objectA == objectB)
        return false;
      if (!objectA.Enabled || !objectB.Enabled || objectA.GeometricObject == null || objectB.GeometricObject == null)
        return false;
      return CollisionFilter == null || CollisionFilter.Filter(objectA, objectB);
    }

    /// <summary>The contact set of the pair from the current poses, or null when they do not touch.</summary>
    public ContactSet GetContacts(CollisionObject objectA, CollisionObject objectB)
    {
      if (!CanCollide(objectA, objectB))
        return null;
      return NarrowPhase.Compute(objectA, objectB);
    }
  }

  public class CollisionObjectCollection : Collection<CollisionObject>
  {
    private readonly CollisionDomain _domain;

    internal CollisionObjectCollection(CollisionDomain domain) { _domain = domain; }

    protected override void InsertItem(int index, CollisionObject item)
    {
      if (item == null)
        throw new ArgumentNullException("item");
      if (item.Domain != null)
        throw new InvalidOperationException("The collision object is already in a collision domain.");
      item.Domain = _domain;
      base.InsertItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
      this[index].Domain = null;
      base.RemoveItem(index);
    }
  }

  public class CollisionDomain
  {
    public CollisionDetection CollisionDetection { get; private set; }
    public CollisionObjectCollection CollisionObjects { get; private set; }

    public CollisionDomain()
    {
      CollisionDetection = new CollisionDetection();
      CollisionObjects = new CollisionObjectCollection(this);
    }

    /// <summary>
    /// Contacts of the object (in the domain or not) with every object of the domain. The object is ObjectA of
    /// each set. A ray with StopsAtFirstHit yields only the nearest hit.
    /// </summary>
    public IEnumerable<ContactSet> GetContacts(CollisionObject collisionObject)
    {
      var result = new List<ContactSet>();
      if (collisionObject == null)
        return result;
      var ray = collisionObject.GeometricObject != null ? collisionObject.GeometricObject.Shape as RayShape : null;
      foreach (var other in CollisionObjects.ToArray())
      {
        ContactSet set = CollisionDetection.GetContacts(collisionObject, other);
        if (set != null)
          result.Add(set);
      }
      if (ray != null)
      {
        result.Sort((a, b) => a[0].PenetrationDepth.CompareTo(b[0].PenetrationDepth));
        if (ray.StopsAtFirstHit && result.Count > 1)
          result.RemoveRange(1, result.Count - 1);
      }
      return result;
    }

    public ContactSet GetContacts(CollisionObject objectA, CollisionObject objectB)
    {
      return CollisionDetection.GetContacts(objectA, objectB);
    }

    public bool HasContact(CollisionObject collisionObject)
    {
      foreach (var other in CollisionObjects.ToArray())
        if (CollisionDetection.GetContacts(collisionObject, other) != null)
          return true;
      return false;
    }

    public IEnumerable<CollisionObject> GetContactObjects(CollisionObject collisionObject)
    {
      return GetContacts(collisionObject).Select(set => set.ObjectA == collisionObject ? set.ObjectB : set.ObjectA);
    }
  }
}
