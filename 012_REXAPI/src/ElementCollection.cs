using System;
using System.Collections.Generic;
using System.Linq;

namespace REX.API
{
  public delegate bool ElementCompareDelegate(IElement element1, IElement element2);
  public delegate int ElementHashDelegate(IElement element);

  /// <summary>
  /// Declares type of elements
  /// </summary>
  [Flags]
  public enum ElementType
  {
    /// <summary>
    /// Unknown or not supported element type.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Beam
    /// </summary>
    Beam = 1,
    /// <summary>
    /// Column
    /// </summary>
    Column = 2,
    /// <summary>
    /// Isolated footing (spread)
    /// </summary>
    SpreadFooting = 4,
    /// <summary>
    /// Continuous footing
    /// </summary>
    ContinuousFooting = 8,
    /// <summary>
    /// Parapet
    /// </summary>
    Parapet = 16,
    /// <summary>
    /// Pile
    /// </summary>
    Pile = 32,
    /// <summary>
    /// Pile cap
    /// </summary>
    PileCap = 64,
    /// <summary>
    /// Retaining wall
    /// </summary>
    RetainingWall = 128,
    /// <summary>
    /// Slab corner
    /// </summary>
    SlabCorner = 256,
    /// <summary>
    /// Opening in slab
    /// </summary>
    SlabOpening = 512,
    /// <summary>
    /// Wall
    /// </summary>
    Wall = 1024,
    /// <summary>
    /// Wall corner
    /// </summary>
    WallCorner = 2048
  };

  /// <summary>
  /// Declares main interface of the Element
  /// </summary>
  public interface IElement
  {
    /// <summary>
    /// Get element data.
    /// </summary>
    ElementType ElementType { get; }

    /// <summary>
    /// Get Mark of element.
    /// </summary>
    string Mark { get; }
    /// <summary>
    /// Returns true if element is a reinforced element.
    /// </summary>
    bool ReinforcementExist { get; }
    /// <summary>
    /// Returns volume of the reinforcement.
    /// </summary>
    double ReinforcementVolume { get; }
    /// <summary>
    /// Returns true if element which has REX reinforcement data.
    /// </summary>
    bool REXDataExist { get; }

    /// <summary>
    /// Get collection of element Id
    /// </summary>
    System.Collections.ObjectModel.ReadOnlyCollection<object> ElementID { get; }

    /// <summary>
    /// Get name of element
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Get collection of levels
    /// </summary>
    System.Collections.ObjectModel.ReadOnlyCollection<object> Levels { get; }

    /// <summary>
    /// Get elements data
    /// </summary>
    object REXData { get; }

    /// <summary>
    /// Get material of element
    /// </summary>
    object Material { get; }

    /// <summary>
    /// Get reinforcement mapping data
    /// </summary>
    object ReinfMappingData { get; }

    /// <summary>
    /// Get element geometrical data
    /// </summary>
    object GeometricalData { get; }

    /// <summary>
    /// Get list with object
    /// </summary>
    System.Collections.ObjectModel.ReadOnlyCollection<object> Elements { get; }
  }

  /// <summary>
  /// Declares main interfaces of the Element Group
  /// </summary>
  public interface IElementGroup
  {
    /// <summary>
    /// Get name of group
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Get list with elements
    /// </summary>
    System.Collections.ObjectModel.ReadOnlyCollection<IElement> Elements { get; }
  }

  /// <summary>
  /// Declares main interface of the Element Collection
  /// </summary>
  public interface IElementCollection
  {
    /// <summary>
    /// Sets elements which will be available through this object.
    /// </summary>
    /// <param name="elements">The collection of elements which will be available</param>
    void SetAllElements(IEnumerable<IElement> elements);

    /// <summary>
    /// Get collection of groups of elements
    /// </summary>
    System.Collections.ObjectModel.ReadOnlyCollection<IElementGroup> Groups { get; }

    /// <summary>
    /// Get and set method which checks equality of two elements from the element collection.
    /// By default uses instance comparison.
    /// </summary>
    ElementCompareDelegate Compare { get; set; }

    /// <summary>
    /// Get and set method for the hash value of an element from the element collection.
    /// Hash is a unique number which does not change when the value of content of the object changes.
    /// By default uses instance pointer to compute hash.
    /// </summary>
    ElementHashDelegate Hash { get; set; }
  }
}
