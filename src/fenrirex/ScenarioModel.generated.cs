/*
 * Defines the protobuf-net data contracts for a scenario. A ScenarioModel holds its board fields,
 * intersections, islands, an info object and some flags, plus an optional CinematicScenarioInfo
 * with intersection lists and CinematicCamera entries; the whole tree is read and written as one
 * message. Each class carries its wire tags in ProtoMember attributes, and its getter-only lists
 * are filled in place during deserialization. FieldPositionModel, a row and column pair, is the
 * shared key: field equality and intersection equality both come down to comparing positions, so
 * List lookups over these types match by location rather than by reference.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace fenrirex
{
  /// <summary>
  /// The numbers in ProtoMember identify each member on the wire. Renaming a property leaves stored
  /// data readable, but changing or reusing a tag number breaks reading of data already written.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ScenarioModel")]
  public class ScenarioModel : IExtensible
  {
    /// <summary>
    /// _info and _cinematicInfo start as null. With DefaultValue(null) and IsRequired false,
    /// protobuf-net writes them only when they are set, and a message without them leaves them
    /// null, so readers must check before use.
    /// </summary>
    private ScenarioInfoModel _info = null;
    private bool _isForcedToBuildAtCoast = false;
    private bool _DeveloperScenario = false;
    private bool _isCinematicScenario = false;
    private CinematicScenarioInfo _cinematicInfo = null;
    /// <summary>
    /// The three lists are created once and never replaced, and protobuf-net appends decoded items
    /// to the existing instance. A message with no fields entries therefore yields an empty list,
    /// never null.
    /// </summary>
    private readonly List<FieldScenarioModel> _fields = new List<FieldScenarioModel>();
    private readonly List<IntersectionScenarioModel> _intersections = new List<IntersectionScenarioModel>();
    private readonly List<IslandModel> _islands = new List<IslandModel>();

    /// <summary>
    /// Repeated items are written and read back in list order, so the order of fields survives a
    /// round trip.
    /// </summary>
    [ProtoMember(1, Name=@"fields", DataFormat = DataFormat.Default)]
    public List<FieldScenarioModel> fields
    {
      get { return _fields; }
    }
  
    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
    public ScenarioInfoModel info
    {
      get { return _info; }
      set { _info = value; }
    }

    [ProtoMember(3, Name=@"intersections", DataFormat = DataFormat.Default)]
    public List<IntersectionScenarioModel> intersections
    {
      get { return _intersections; }
    }

    [ProtoMember(4, Name=@"islands", DataFormat = DataFormat.Default)]
    public List<IslandModel> islands
    {
      get { return _islands; }
    }

    /// <summary>
    /// DefaultValue makes protobuf-net skip writing a flag whose value equals the default. A false
    /// flag takes no bytes and reads back as false from the field initializer, so the attribute and
    /// the initializer must stay in step.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(101, IsRequired = false, Name=@"isForcedToBuildAtCoast", DataFormat = DataFormat.Default)]
    public bool isForcedToBuildAtCoast
    {
      get { return _isForcedToBuildAtCoast; }
      set { _isForcedToBuildAtCoast = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(102, IsRequired = false, Name=@"DeveloperScenario", DataFormat = DataFormat.Default)]
    public bool DeveloperScenario
    {
      get { return _DeveloperScenario; }
      set { _DeveloperScenario = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(103, IsRequired = false, Name=@"isCinematicScenario", DataFormat = DataFormat.Default)]
    public bool isCinematicScenario
    {
      get { return _isCinematicScenario; }
      set { _isCinematicScenario = value; }
    }

    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(104, IsRequired = false, Name=@"cinematicInfo", DataFormat = DataFormat.Default)]
    public CinematicScenarioInfo cinematicInfo
    {
      get { return _cinematicInfo; }
      set { _cinematicInfo = value; }
    }
    /// <summary>
    /// Holds members whose tags this class does not declare; protobuf-net keeps them while reading
    /// so they can be written back out. GetExtensionObject creates the holder only when
    /// createIfMissing is true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"CinematicScenarioInfo")]
  public class CinematicScenarioInfo : IExtensible
  {
    /// <summary>
    /// All five lists are read-only references filled in place on deserialization. The four
    /// intersection lists reuse IntersectionScenarioModel, so their entries compare by the set of
    /// positions they hold.
    /// </summary>
    private readonly List<IntersectionScenarioModel> _settlements = new List<IntersectionScenarioModel>();
    private readonly List<IntersectionScenarioModel> _cities = new List<IntersectionScenarioModel>();
    private readonly List<IntersectionScenarioModel> _citiesWithWall = new List<IntersectionScenarioModel>();
    private readonly List<IntersectionScenarioModel> _knights = new List<IntersectionScenarioModel>();
    private readonly List<CinematicCamera> _cameraPositions = new List<CinematicCamera>();

    [ProtoMember(1, Name=@"settlements", DataFormat = DataFormat.Default)]
    public List<IntersectionScenarioModel> settlements
    {
      get { return _settlements; }
    }

    [ProtoMember(2, Name=@"cities", DataFormat = DataFormat.Default)]
    public List<IntersectionScenarioModel> cities
    {
      get { return _cities; }
    }

    [ProtoMember(3, Name=@"citiesWithWall", DataFormat = DataFormat.Default)]
    public List<IntersectionScenarioModel> citiesWithWall
    {
      get { return _citiesWithWall; }
    }

    [ProtoMember(4, Name=@"knights", DataFormat = DataFormat.Default)]
    public List<IntersectionScenarioModel> knights
    {
      get { return _knights; }
    }

    [ProtoMember(5, Name=@"cameraPositions", DataFormat = DataFormat.Default)]
    public List<CinematicCamera> cameraPositions
    {
      get { return _cameraPositions; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"CinematicCamera")]
  public class CinematicCamera : IExtensible
  {
    /// <summary>
    /// Holds the camera position and look-at point as six floats, each defaulting to 0. FixedSize
    /// writes each float as a 4-byte value, and a coordinate of exactly 0 is left out of the
    /// message and reads back as 0.
    /// </summary>
    private float _posX = default(float);
    private float _posY = default(float);
    private float _posZ = default(float);
    private float _lookAtX = default(float);
    private float _lookAtY = default(float);
    private float _lookAtZ = default(float);

    [global::System.ComponentModel.DefaultValue(default(float))]
    [ProtoMember(1, IsRequired = false, Name=@"posX", DataFormat = DataFormat.FixedSize)]
    public float posX
    {
      get { return _posX; }
      set { _posX = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(float))]
    [ProtoMember(2, IsRequired = false, Name=@"posY", DataFormat = DataFormat.FixedSize)]
    public float posY
    {
      get { return _posY; }
      set { _posY = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(float))]
    [ProtoMember(3, IsRequired = false, Name=@"posZ", DataFormat = DataFormat.FixedSize)]
    public float posZ
    {
      get { return _posZ; }
      set { _posZ = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(float))]
    [ProtoMember(4, IsRequired = false, Name=@"lookAtX", DataFormat = DataFormat.FixedSize)]
    public float lookAtX
    {
      get { return _lookAtX; }
      set { _lookAtX = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(float))]
    [ProtoMember(5, IsRequired = false, Name=@"lookAtY", DataFormat = DataFormat.FixedSize)]
    public float lookAtY
    {
      get { return _lookAtY; }
      set { _lookAtY = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(float))]
    [ProtoMember(6, IsRequired = false, Name=@"lookAtZ", DataFormat = DataFormat.FixedSize)]
    public float lookAtZ
    {
      get { return _lookAtZ; }
      set { _lookAtZ = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"FieldScenarioModel")]
  public class FieldScenarioModel : IExtensible, IEquatable<FieldScenarioModel>
  {
    private uint _id = default(uint);
    private FieldPositionModel _pos = null;
    /// <summary>
    /// These initializers mirror the DefaultValue attributes below: type Water, value 2, harbor
    /// None, orientation Top, canal exit Bottom. For example, a field saved with value 2 writes no
    /// tag 5, and on reading the initializer supplies 2 again; changing one side without the other
    /// would change values read from existing data.
    /// </summary>
    private EFieldTypes _type = EFieldTypes.EFieldTypes_Water;
    private int _value = (int)2;
    private bool _robberStart = false;
    private EHarborTypes _harborType = EHarborTypes.EHarborType_None;
    private ECornerTypes _harborOrientation = ECornerTypes.ECornerType_Top;
    private bool _isFogged = false;
    private bool _isRandomFieldType = false;
    private bool _isRandomFieldValue = false;
    private EShuffleGroupTypes _shuffleGroup = EShuffleGroupTypes.EShuffleGroupType_None;
    private bool _GreatCanal_isCanalField = false;
    private ECornerTypes _GreatCanal_canalEntry = ECornerTypes.ECornerType_Top;
    private ECornerTypes _GreatCanal_canalExit = ECornerTypes.ECornerType_Bottom;
    private bool _GreatCanal_isDisabledTillCanalComplete = false;
    /// <summary>
    /// TwosComplement writes each card type as a varint of its underlying number. Entries are
    /// appended to this same list on reading.
    /// </summary>
    private readonly List<EProgressCardTypes> _citiesAndKnights_disabledProgressCards = new List<EProgressCardTypes>();

    [global::System.ComponentModel.DefaultValue(default(uint))]
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

    [global::System.ComponentModel.DefaultValue(null)]
    [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.Default)]
    public FieldPositionModel pos
    {
      get { return _pos; }
      set { _pos = value; }
    }

    [global::System.ComponentModel.DefaultValue(EFieldTypes.EFieldTypes_Water)]
    [ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public EFieldTypes type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::System.ComponentModel.DefaultValue((int)2)]
    [ProtoMember(5, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(6, IsRequired = false, Name=@"robberStart", DataFormat = DataFormat.Default)]
    public bool robberStart
    {
      get { return _robberStart; }
      set { _robberStart = value; }
    }

    [global::System.ComponentModel.DefaultValue(EHarborTypes.EHarborType_None)]
    [ProtoMember(7, IsRequired = false, Name=@"harborType", DataFormat = DataFormat.TwosComplement)]
    public EHarborTypes harborType
    {
      get { return _harborType; }
      set { _harborType = value; }
    }

    [global::System.ComponentModel.DefaultValue(ECornerTypes.ECornerType_Top)]
    [ProtoMember(8, IsRequired = false, Name=@"harborOrientation", DataFormat = DataFormat.TwosComplement)]
    public ECornerTypes harborOrientation
    {
      get { return _harborOrientation; }
      set { _harborOrientation = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(9, IsRequired = false, Name=@"isFogged", DataFormat = DataFormat.Default)]
    public bool isFogged
    {
      get { return _isFogged; }
      set { _isFogged = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(101, IsRequired = false, Name=@"isRandomFieldType", DataFormat = DataFormat.Default)]
    public bool isRandomFieldType
    {
      get { return _isRandomFieldType; }
      set { _isRandomFieldType = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(102, IsRequired = false, Name=@"isRandomFieldValue", DataFormat = DataFormat.Default)]
    public bool isRandomFieldValue
    {
      get { return _isRandomFieldValue; }
      set { _isRandomFieldValue = value; }
    }

    [global::System.ComponentModel.DefaultValue(EShuffleGroupTypes.EShuffleGroupType_None)]
    [ProtoMember(103, IsRequired = false, Name=@"shuffleGroup", DataFormat = DataFormat.TwosComplement)]
    public EShuffleGroupTypes shuffleGroup
    {
      get { return _shuffleGroup; }
      set { _shuffleGroup = value; }
    }

    /// <summary>
    /// The canal members default to not being a canal field, entry Top and exit Bottom, and only
    /// values that differ from these defaults are written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(1001, IsRequired = false, Name=@"GreatCanal_isCanalField", DataFormat = DataFormat.Default)]
    public bool GreatCanal_isCanalField
    {
      get { return _GreatCanal_isCanalField; }
      set { _GreatCanal_isCanalField = value; }
    }

    [global::System.ComponentModel.DefaultValue(ECornerTypes.ECornerType_Top)]
    [ProtoMember(1002, IsRequired = false, Name=@"GreatCanal_canalEntry", DataFormat = DataFormat.TwosComplement)]
    public ECornerTypes GreatCanal_canalEntry
    {
      get { return _GreatCanal_canalEntry; }
      set { _GreatCanal_canalEntry = value; }
    }

    [global::System.ComponentModel.DefaultValue(ECornerTypes.ECornerType_Bottom)]
    [ProtoMember(1003, IsRequired = false, Name=@"GreatCanal_canalExit", DataFormat = DataFormat.TwosComplement)]
    public ECornerTypes GreatCanal_canalExit
    {
      get { return _GreatCanal_canalExit; }
      set { _GreatCanal_canalExit = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(bool))]
    [ProtoMember(1004, IsRequired = false, Name=@"GreatCanal_isDisabledTillCanalComplete", DataFormat = DataFormat.Default)]
    public bool GreatCanal_isDisabledTillCanalComplete
    {
      get { return _GreatCanal_isDisabledTillCanalComplete; }
      set { _GreatCanal_isDisabledTillCanalComplete = value; }
    }

    [ProtoMember(602, Name=@"citiesAndKnights_disabledProgressCards", DataFormat = DataFormat.TwosComplement)]
    public List<EProgressCardTypes> citiesAndKnights_disabledProgressCards
    {
      get { return _citiesAndKnights_disabledProgressCards; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Equality rests on the position alone, so two fields at the same row and column compare equal
    /// whatever their terrain, number, harbor or flags. List.Contains and IndexOf on a list of
    /// fields go through this method, so a lookup finds the first entry at that position. Two
    /// fields without a position are equal, and a field without one equals no placed field.
    /// </summary>
    public bool Equals (FieldScenarioModel other)
    {
      // Position comparison goes through FieldPositionModel.Equals, which checks row and col.
      return other.pos == null ? pos == null : other.pos.Equals(pos);
    }
  }

  [Serializable, ProtoContract(Name=@"IntersectionScenarioModel")]
  public class IntersectionScenarioModel : IExtensible, IEquatable<IntersectionScenarioModel>
  {

    /// <summary>
    /// Holds the positions of the fields that meet at this intersection; Equals below treats this
    /// list as an unordered collection.
    /// </summary>
    private readonly List<FieldPositionModel> _fields = new List<FieldPositionModel>();
    private EIntersectionTypes _type = EIntersectionTypes.EIntersectionType_None;
    private uint _id = default(uint);

    [ProtoMember(1, Name=@"fields", DataFormat = DataFormat.Default)]
    public List<FieldPositionModel> fields
    {
      get { return _fields; }
    }

    [global::System.ComponentModel.DefaultValue(EIntersectionTypes.EIntersectionType_None)]
    [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public EIntersectionTypes type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(uint))]
    [ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// True when both intersections hold the same positions, in any order, so {A,B,C} and {A,B}
    /// differ both ways. Type and id take no part.
    /// </summary>
    public bool Equals (IntersectionScenarioModel other)
    {
      // The count check rules out a subset matching a superset, so the loop only has to confirm
      // that each of other's positions appears here. For example, [(1,2),(2,2),(2,3)] against the
      // same three in reverse order passes all three Contains checks and returns true.
      if (other.fields.Count != fields.Count)
        return false;

      // Contains uses FieldPositionModel.Equals through the default equality comparer, so distinct
      // instances with equal row and col match. Only counts and membership are checked, so [A,A,B]
      // and [A,B,B] also compare equal.
      foreach (var field in other.fields)
        if (!fields.Contains(field))
          return false;

      return true;
    }
  }

  [Serializable, ProtoContract(Name=@"FieldPositionModel")]
  public class FieldPositionModel : IExtensible, IEquatable<FieldPositionModel>
  {
    /// <summary>
    /// Row and column default to 0, so a position at (0,0) writes no members at all, and an empty
    /// message decodes to (0,0).
    /// </summary>
    private uint _row = default(uint);
    private uint _col = default(uint);

    [global::System.ComponentModel.DefaultValue(default(uint))]
    [ProtoMember(1, IsRequired = false, Name=@"row", DataFormat = DataFormat.TwosComplement)]
    public uint row
    {
      get { return _row; }
      set { _row = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(uint))]
    [ProtoMember(2, IsRequired = false, Name=@"col", DataFormat = DataFormat.TwosComplement)]
    public uint col
    {
      get { return _col; }
      set { _col = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    public bool Equals (FieldPositionModel other)
    {
      // A null other gives false; otherwise both coordinates must match, so (3,4) equals another
      // (3,4) but not (4,3).
      return other != null && other.row == row && other.col == col;
    }
  }

}
