/*
 * Provides reflection-driven descriptions whose public properties act as named parameters.
 * REXDescription copies, resets, reads and writes those properties by name, following dotted names
 * such as "Outer.Inner" into nested descriptions. It also scales double values, compares instances
 * field by field and flattens them into REXDBParams under their dotted paths. REXDBDescription
 * adds Directory and DBName, which the same reflection walks then treat like any other property.
 * REXDBParams wraps a DTableDataObjectCollection as a name-to-value store whose typed getters fall
 * back to empty or zero.
 */
namespace REX.ContentGenerator.Families
{
  using System;
  using System.Reflection;
  using System.Collections;
  using System.Collections.Generic;
  using System.Data;
  using System.Runtime.Serialization;

  using REX.Common.ADO;
  using REX.ContentGenerator.Converters;

  [Serializable]
  public abstract class REXDescription : SerializableObject, IEnumerable,
                                          IComparable, ICloneable
  {
    #region Protected fields
    /// <summary>
    /// Absolute tolerance used by CompareDoubles. For example, 1.00000005 and 1.0 differ by 5e-8,
    /// which is below 1e-7, so they count as equal.
    /// </summary>
    protected double Epsilon = 0.0000001;
    #endregion Protected fields

    #region Protected constructors
    protected REXDescription( SerializationInfo info, StreamingContext context ) : base( info, context )
    {

    }
    #endregion Protected constructors


    #region Public constructors
    /// <summary>
    /// Copies every public property of this runtime type from the same-named property of pattern. A
    /// property that pattern lacks gives a null PropertyInfo, and that exception, like a failed set
    /// on a read-only target, is caught so the property is simply left unset.
    /// </summary>
    public REXDescription( REXDescription pattern )
    {
      foreach ( PropertyInfo property in this.GetType().GetProperties() )
      {
        try
        {
          PropertyInfo patternProperty = pattern.GetType().GetProperty( property.Name );
          property.SetValue( this, patternProperty.GetValue( pattern, null ), null );
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Routes each entry through SetValue, so dotted column names reach nested descriptions and
    /// unknown names are ignored. Entries typed DBNull are skipped, so they never overwrite a
    /// field.
    /// </summary>
    public REXDescription( DTableDataObjectCollection pattern )
    {
      foreach ( DTableDataObject data in pattern.DataList )
      {
        if ( data.dataType != typeof( DBNull ) )
        {
          this.SetValue( data.column, data.data );
        }
      }
    }

    public REXDescription( DataRow pattern )
    {
      foreach ( PropertyInfo property in this.GetType().GetProperties() )
      {
        try
        {
          // The DataRow indexer throws for a missing column and returns DBNull.Value, not null,
          // for an empty cell. Both cases end in the catch when the property is typed, for example
          // string or double, so the field keeps its default.
          Object val = pattern[property.Name];
          if ( val != null )
          {
            property.SetValue( this, val, null );
          }
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// Description with fields initialized from given REXDBParamsCollection
    /// </summary>
    internal REXDescription( REXDBParams dbdesc )
      : this( dbdesc.ParamsCollection )
    {
    }
    public REXDescription()
    {
    }
    #endregion Public constructors


    #region Internal functions
    /// <summary>
    /// Does nothing here; overrides receive the changed property name and value.
    /// </summary>
    internal virtual void FamilyTypePropertyChanged( string property, object value )
    {

    }
    #endregion Internal functions


    #region Public functions
    public abstract object Clone();

    /// <summary>
    /// Resets all properties to empty or zero values
    /// </summary>
    public virtual void Set2Null()
    {
      // Strings get "" and every other property a boxed int 0. A property that cannot take that
      // value, such as a nested description, throws and is skipped, so nested descriptions are
      // left as they are.
      foreach ( PropertyInfo property in this.GetType().GetProperties() )
      {
        try
        {
          if ( property.PropertyType == typeof( string ) )
          {
            property.SetValue( this, "", null );
          }
          else
          {
            property.SetValue( this, 0, null );
          }
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// Set given value to given parameter
    /// </summary>
    public virtual bool SetValue( string name, Object val )
    {
      try
      {
        // A null name throws here and ends in the catch, which returns false.
        string[] names = name.Split( '.' );
        if ( names.Length > 1 )
        {
          // A fresh list is built on each call because the private overload consumes it by
          // removing segments.
          return this.SetValue( new List<string>( names ), val );
        }
        else
        {
          // For a plain name, the result is false when no such property exists or its setter
          // rejects the value.
          PropertyInfo property = this.GetType().GetProperty( name );
          if ( property != null )
          {
            property.SetValue( this, val, null );
            return true;
          }
        }
      }
      catch
      {
      }
      return false;
    }

    private bool SetValue( List<string> root, Object val )
    {
      // Peels off the first segment at each step. For example, "Outer.Inner" becomes
      // ["Outer","Inner"]; Outer is fetched as a description and receives ["Inner"], which then
      // reaches the plain-name SetValue. The result is false if an intermediate value is not a
      // description.
      if ( root.Count > 1 )
      {
        string subClass = root[0];
        root.RemoveAt( 0 );
        REXDescription des = this.GetValue( subClass ) as REXDescription;
        if ( des != null )
        {
          return des.SetValue( root, val );
        }
      }
      else if ( root.Count == 1 )
      {
        return this.SetValue( root[0], val );
      }
      return false;
    }
    /// <summary>
    /// Returns value of parameter with given name
    /// </summary>
    public virtual object GetValue( string name )
    {
      try
      {
        // Uses the same path handling as SetValue. A null result can mean a missing property, a
        // failed getter or a stored null, and callers cannot tell these apart.
        string[] names = name.Split( '.' );
        if ( names.Length > 1 )
        {
          return this.GetValue( new List<string>( names ) );
        }
        else
        {
          PropertyInfo property = this.GetType().GetProperty( name );
          if ( property != null )
          {
            return property.GetValue( this, null );
          }
        }
      }
      catch
      {
      }
      return null;
    }

    private object GetValue( List<string> root )
    {
      if ( root.Count > 1 )
      {
        string subClass = root[0];
        root.RemoveAt( 0 );
        REXDescription des = this.GetValue( subClass ) as REXDescription;
        if ( des != null )
        {
          return des.GetValue( root );
        }
      }
      else if ( root.Count == 1 )
      {
        return this.GetValue( root[0] );
      }
      return null;
    }
    /// <summary>
    /// Recalculate all properties with given coeff
    /// </summary>
    public virtual void RecalculateParameters( double coeff )
    {
      foreach ( PropertyInfo property in this.GetType().GetProperties() )
      {
        // This read sits outside the try, so an exception from a getter stops the whole
        // recalculation.
        Object val = property.GetValue( this, null );
        REXDescription des = val as REXDescription;
        if ( des != null )
        {
          des.RecalculateParameters( coeff );
        }
        else
        {
          try
          {
            // Unboxing requires an exact double, so int, string and other properties throw and
            // stay unchanged. A double of 0.3 with coeff 1000 becomes 300.
            double d = (double)property.GetValue( this, null );
            d = d * coeff;
            property.SetValue( this, d, null );
          }
          catch
          {
          }
        }
      }
    }
    /// <summary>
    /// IEnumerable implimentation called by foreach cikle
    /// </summary>
    public IEnumerator GetEnumerator()
    {
      // Enumerating a description yields PropertyInfo objects rather than values, which is why
      // callers cast each item with as PropertyInfo.
      return this.GetType().GetProperties().GetEnumerator();
    }

    /// <summary>
    /// IComparable implimentation method for comparing two descriptions
    /// returns 0 if equal, otherwise 1
    /// </summary>
    public virtual int CompareTo( object obj )
    {
      // The result is only 0 or 1, so this tests equality and gives no ordering. A different
      // runtime type is always unequal.
      REXDescription desc = obj as REXDescription;
      if ( desc == null )
      {
        return 1;
      }
      else if ( !this.GetType().Equals( obj.GetType() ) )
      {
        return 1;
      }
      else
      {
        foreach ( PropertyInfo property in this.GetType().GetProperties() )
        {
          Object val1 = property.GetValue( this, null );
          Object val2 = desc.GetValue( property.Name );
          // Two nulls match; a single null does not.
          if ( val1 == null && val2 == null )
          {
            continue;
          }
          else if ( val1 == null || val2 == null )
          {
            return 1;
          }

          // Doubles use the Epsilon tolerance. Other values use IComparable, which for nested
          // descriptions recurses into this method, and fall back to Equals otherwise.
          if ( property.PropertyType == typeof( double ) )
          {
            double val1d = (double)val1;
            double val2d = (double)val2;
            if ( this.CompareDoubles( val1d, val2d ) != 0 )
            {
              return 1;
            }
          }
          else
          {
            IComparable comparable1 = val1 as IComparable;
            IComparable comparable2 = val2 as IComparable;
            if ( comparable1 != null && comparable2 != null )
            {
              if ( comparable1.CompareTo( comparable2 ) != 0 )
              {
                return 1;
              }
            }
            else if ( !val1.Equals( val2 ) )
            {
              return 1;
            }
          }
        }
        return 0;
      }
    }

    public int CompareProperty( string name, REXDescription desc )
    {
      Object val1 = this.GetValue( name );
      Object val2 = desc.GetValue( name );
      // Precondition: name must be a plain property of this runtime type, because GetProperty does
      // not follow dotted paths. For a double property, desc must have the same property, because
      // its value is unboxed.
      if ( this.GetType().GetProperty( name ).PropertyType == typeof( double ) )
      {
        double val1d = (double)val1;
        double val2d = (double)val2;
        if ( this.CompareDoubles( val1d, val2d ) != 0 )
        {
          return 1;
        }
      }
      else
      {
        IComparable comparable1 = val1 as IComparable;
        IComparable comparable2 = val2 as IComparable;
        if ( comparable1 != null && comparable2 != null )
        {
          if ( comparable1.CompareTo( comparable2 ) != 0 )
          {
            return 1;
          }
        }
        else if ( val1 != val2 )
        {
          return 1;
        }
      }
      return 0;
    }

    /// <summary>
    /// Returns 0 within Epsilon; otherwise it returns 1 or -1 according to the sign of d1 - d2.
    /// </summary>
    private int CompareDoubles( double d1, double d2 )
    {
      if ( Math.Abs( d1 - d2 ) < this.Epsilon )
      {
        return 0;
      }
      else if ( d1 > d2 )
      {
        return 1;
      }
      else
      {
        return -1;
      }
    }
    #endregion Public functions


    #region Internal functions
    /// <summary>
    /// Fills given DataBase params collection with params from description
    /// </summary>
    internal virtual void FillDBParams( REXDBParams dbdesc, bool identity, bool characteristic )
    {
      // Starts the walk with no key prefix and an empty root.
      this.FillDBParams( dbdesc, "", identity, characteristic );
    }

    internal virtual void FillDBParams( REXDBParams dbdesc, string addString, bool identity, bool characteristic )
    {
      this.FillDBParams( dbdesc, addString, "", identity, characteristic );
    }

    /// <summary>
    /// Writes every leaf property under addString followed by its dotted path. With addString "p_"
    /// and a nested property Outer holding Inner, the key is "p_Outer.Inner", so the prefix is
    /// added once, not per level. A null nested description is written as a leaf with a null value.
    /// The identity and characteristic flags are only passed along in this walk.
    /// </summary>
    internal virtual void FillDBParams( REXDBParams dbdesc, string addString, string root, bool identity, bool characteristic )
    {
      foreach ( PropertyInfo property in this.GetType().GetProperties() )
      {
        REXDescription val = this.GetValue( property.Name ) as REXDescription;
        if ( val != null )
        {
          string subClassRoot = root;
          if ( !String.IsNullOrEmpty( root ) )
          {
            subClassRoot += ".";
          }
          subClassRoot += property.Name;
          val.FillDBParams( dbdesc, addString, subClassRoot, identity, characteristic );
        }
        else
        {
          string name;
          if ( !String.IsNullOrEmpty( root ) )
          {
            name = root + "." + property.Name;
          }
          else
          {
            name = property.Name;
          }
          dbdesc.SetParam( addString + name, property.GetValue( this, null ) );
        }
      }
    }

    internal virtual REXDBParams GetDBParams( bool identity, bool characteristic )
    {
      REXDBParams col = new REXDBParams();
      this.FillDBParams( col, identity, characteristic );
      return col;
    }

    /// <summary>
    /// By default there is no composite and no filling, and GetName returns an empty name, unless a
    /// subclass overrides these.
    /// </summary>
    internal virtual CompositeLevel GetIdentityComposite()
    {
      return null;
    }

    internal virtual void FillIdentityComposite( CompositeLevel cl )
    {
    }

    public virtual string GetName()
    {
      return "";
    }
    #endregion Internal functions
  }


  [Serializable]
  public class REXDBDescription : REXDescription
  {
    #region Private fields
    private string _dir;
    private string _dbName;
    #endregion Private fields


    #region Public properties
    /// <summary>
    /// This is a public property, so the reflection walks in REXDescription copy, compare and write
    /// it like any subclass property.
    /// </summary>
    public string Directory
    {
      get
      {
        return _dir;
      }
      set
      {
        this._dir = value;
      }
    }

    public string DBName
    {
      get
      {
        return this._dbName;
      }
      set
      {
        this._dbName = value;
      }
    }
    #endregion Public properties


    #region Protected constructors
    protected REXDBDescription( SerializationInfo info, StreamingContext context ) : base( info, context )
    {

    }
    #endregion Protected constructors


    #region Public constructors
    public REXDBDescription() { }
    public REXDBDescription( string dbName )
    {
      this.DBName = dbName;
    }

    /// <summary>
    /// Description with fields initialized from given DTableDataObjectCollection
    /// </summary>
    public REXDBDescription( DTableDataObjectCollection pattern )
      : base( pattern )
    {
    }
    public REXDBDescription( REXDBDescription pattern )
      : base( pattern )
    {
    }

    /// <summary>
    /// Description initialized with given dir, database name
    /// and fields from given DTableDataObjectCollection
    /// </summary>
    public REXDBDescription( string dir, string dbName, DTableDataObjectCollection col )
      : base( col )
    {
      // The base constructor fills fields from col first, so dir and dbName assigned here win over
      // any Directory or DBName entries in col.
      this.Directory = dir;
      this.DBName = dbName;
    }

    /// <summary>
    /// Description initialized with given dir, database name
    /// and fields from given DataRow
    /// </summary>
    public REXDBDescription( string dir, string dbName, DataRow row )
      : base( row )
    {
      // Assigned after the DataRow copy, so these values replace any Directory or DBName columns.
      this.Directory = dir;
      this.DBName = dbName;
    }
    #endregion Public constructors


    #region Public functions
    /// <summary>
    /// Behaves exactly as the base method.
    /// </summary>
    public override object GetValue( string name )
    {
      return base.GetValue( name );
    }

    /// <summary>
    /// Recalculate all properties with given coeff
    /// </summary>
    public override void RecalculateParameters( double coeff )
    {
      base.RecalculateParameters( coeff );
    }

    public override bool SetValue( string name, Object val )
    {
      return base.SetValue( name, val );
    }
    #endregion Public functions


    #region Internal functions
    /// <summary>
    /// The two names match the properties declared in this class; the Version argument does not
    /// change the list.
    /// </summary>
    protected override List<string> GetPropertyStringList( Int64 Version )
    {
      return new List<string> { "DBName", "Directory" };
    }

    public override int CompareTo( object obj )
    {
      REXDBDescription description = obj as REXDBDescription;
      if ( description == null )
      {
        return 1;
      }
      else if ( String.Compare( description._dbName, this._dbName ) != 0 )
      {
        return 1;
      }
      else
      {
        return base.CompareTo( obj );
      }
    }

    /// <summary>
    /// Cloneable interface implementation
    /// REtorns clone of object
    /// </summary>
    public override object Clone()
    {
      // Clones through the copy constructor, which copies property values from this instance by
      // reflection.
      return new REXDBDescription( this );
    }

    internal override void FillDBParams( REXDBParams dbdesc, bool identity, bool characteristic )
    {
      base.FillDBParams( dbdesc, identity, characteristic );
    }

    internal override void FillDBParams( REXDBParams dbdesc, string AddString, bool identity, bool characteristic )
    {
      base.FillDBParams( dbdesc, AddString, identity, characteristic );
    }

    internal override REXDBParams GetDBParams( bool identity, bool characteristic )
    {
      return base.GetDBParams( identity, characteristic );
    }
    #endregion Internal functions
  }



  /// <summary>
  /// Adds nothing to REXDescription beyond constructors. Its parameterless constructor is
  /// protected, so only subclasses create instances.
  /// </summary>
  [Serializable]
  public abstract class REXParamDescription : REXDescription
  {
    #region Protected constructors
    protected REXParamDescription( SerializationInfo info, StreamingContext context ) : base( info, context )
    {

    }
    protected REXParamDescription() { }
    #endregion Protected constructors
  }



  #region REXDBParams
  /// <summary>
  /// All the use of this class must be limited in the Content Generator.
  /// This class it is recommended to use only for internal communication with
  /// the database other classes is not safe to use.
  /// </summary>
  internal class REXDBParams
  {
    #region private fields
    /// <summary>
    /// Backing store for every parameter. The constructor that takes a collection keeps the
    /// caller's instance, so changes made here show up in that collection.
    /// </summary>
    private DTableDataObjectCollection collection;
    #endregion

    #region public constructors
    public REXDBParams()
    {
      this.collection = new DTableDataObjectCollection();
    }

    public REXDBParams( DTableDataObjectCollection col )
    {
      this.collection = col;
    }
    #endregion public constructors

    #region Public functions
    public void Clear()
    {
      this.collection.Clear();
    }

    /// <summary>
    /// Virtual method not to be used in general case.
    /// Return name of symbol in Symbol Collection
    /// </summary>
    public virtual string GetName()
    {
      return "";
    }

    public DTableDataObjectCollection ParamsCollection
    {
      get
      {
        return this.collection;
      }
    }

    /// <summary>
    /// Returns null both for a missing parameter and for one stored as null.
    /// </summary>
    public virtual object GetObject( string param )
    {
      DTableDataObject obj = this.collection.GetObject( param );
      if ( obj != null )
      {
        return obj.data;
      }
      return null;
    }

    /// <summary>
    /// Reports whether an entry exists; val is "" when it does not.
    /// </summary>
    public bool GetString( string param, out string val )
    {
      Object obj = this.GetObject( param );
      val = "";
      if ( obj != null )
      {
        val = obj.ToString();
        return true;
      }
      return false;
    }

    public string GetString( string param )
    {
      Object obj = this.GetObject( param );
      if ( obj != null )
      {
        return obj.ToString();
      }
      return "";
    }

    public bool GetDouble( string param, out double val )
    {
      Object obj = this.GetObject( param );
      val = 0;
      if ( obj != null )
      {
        try
        {
          val = Convert.ToDouble( obj );
          return true;
        }
        catch
        {
          /* Mute... */
        }
      }
      return false;
    }

    /// <summary>
    /// Uses the same conversion as above, returning 0 for missing or unconvertible values, so a
    /// stored 0 and a failure look the same.
    /// </summary>
    public double GetDouble( string param )
    {
      Object obj = this.GetObject( param );
      if ( obj != null )
      {
        try
        {
          return Convert.ToDouble( obj );
        }
        catch
        {
          /* Mute... */
        }
      }
      return 0;
    }

    public bool GetInt( string param, out int val )
    {
      Object obj = this.GetObject( param );
      val = 0;
      if ( obj != null )
      {
        try
        {
          // Convert.ToInt32 rounds doubles to the nearest even integer, so 2.5 gives 2 and 3.5
          // gives 4. Values beyond the Int32 range throw, leaving 0 and returning false.
          val = Convert.ToInt32( obj );
          return true;
        }
        catch
        {
          /* Mute... */
        }
      }
      return false;
    }

    public int GetInt( string param )
    {
      Object obj = this.GetObject( param );
      if ( obj != null )
      {
        try
        {
          return Convert.ToInt32( obj );
        }
        catch
        {
          /* Mute... */
        }
      }
      return 0;
    }

    /// <summary>
    /// Updates an existing entry through SetData and adds a new one only when SetData returns
    /// false.
    /// </summary>
    protected virtual void SetParamObj( string param, Object val )
    {
      if ( !this.collection.SetData( param, val ) )
      {
        this.collection.AddItem2Collection( val, param );
      }
    }

    /// <summary>
    /// Appends directly, with no check for an entry of the same name.
    /// </summary>
    public void AddParam( DTableDataObject obj )
    {
      this.collection.DataList.Add( obj );
    }

    /// <summary>
    /// All SetParam overloads end in SetParamObj; the typed ones only box the value.
    /// </summary>
    public void SetParam( string param, Object val )
    {
      this.SetParamObj( param, val );
    }

    public void SetParam( string param, string val )
    {
      this.SetParamObj( param, val );
    }

    public void SetParam( string param, double val )
    {
      this.SetParamObj( param, val );
    }

    public void SetParam( string param, int val )
    {
      this.SetParamObj( param, val );
    }
    #endregion
  }
  #endregion REXDBParams
}
