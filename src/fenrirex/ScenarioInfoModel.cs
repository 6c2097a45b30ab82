/*
 * Declares two protobuf-net message types, one for scenario-wide settings and one for per-island
 * rules, with each member under a fixed tag number. Each optional scalar's initializer matches its
 * DefaultValue attribute, so a value equal to the default is left out of the written stream, and a
 * missing field reads back as that same initial value. The enum lists are get-only and are filled
 * in place by the serializer. Both types keep fields with unknown tags in an extension object, so
 * those fields survive a read and rewrite. IslandModel.Copy transfers a subset of island rules
 * onto another instance.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace fenrirex {
	/// <summary>
	/// Tags are grouped in ranges: 1–12, 101–102, 201–203, 602, 2001, 3001–3002, 4001–4006 and
	/// 5001–5004. A tag that has been written to stored data must keep its meaning, and a new
	/// member needs a number that is not already in use.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ScenarioInfoModel")]
	public class ScenarioInfoModel : global::ProtoBuf.IExtensible
	{
	  /// <summary>
	  /// protobuf-net can use this parameterless constructor to create the instance before it
	  /// applies stored fields, so every member starts at its initializer.
	  /// </summary>
	  public ScenarioInfoModel () {}
	
		/// <summary>
		/// The initializer and the DefaultValue must stay equal. For example, if the initializer
		/// became "Untitled" while DefaultValue stayed "My Scenario", a saved "My Scenario" would
		/// be skipped on write and reload as "Untitled".
		/// </summary>
		private string _name = "My Scenario";
		[ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("My Scenario")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// This follows the same rule as name: the default text is never written, and an absent tag
		/// 2 yields it.
		/// </summary>
		private string _description = "My scenario description";
		[ProtoMember(2, IsRequired = false, Name = @"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("My scenario description")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}
		/// <summary>
		/// Get-only and readonly, so the serializer adds decoded entries to this existing list
		/// instead of replacing it; merging into an instance that already holds entries appends to
		/// them. TwosComplement writes each enum value as a plain varint, with one entry per
		/// element.
		/// </summary>
		private readonly List<ECyrevioExtensionTypes> _enabledExtensions = new List<ECyrevioExtensionTypes>();
		[ProtoMember(3, Name = @"enabledExtensions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<ECyrevioExtensionTypes> enabledExtensions
		{
			get { return _enabledExtensions; }
		}

		/// <summary>
		/// The grid defaults to 9 columns and 9 rows. TwosComplement on a uint is a plain varint,
		/// so 9 takes one byte, while 128 or more takes two.
		/// </summary>
		private uint _columns = 9;
		[ProtoMember(4, IsRequired = false, Name = @"columns", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)9)]
		public uint columns
		{
			get { return _columns; }
			set { _columns = value; }
		}
		private uint _rows = 9;
		[ProtoMember(5, IsRequired = false, Name = @"rows", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)9)]
		public uint rows
		{
			get { return _rows; }
			set { _rows = value; }
		}
		/// <summary>
		/// There are separate targets for three and four players, both 10 by default; a target left
		/// at 10 is not written at all.
		/// </summary>
		private uint _victoryPointsThreePlayer = 10;
		[ProtoMember(6, IsRequired = false, Name = @"victoryPointsThreePlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)10)]
		public uint victoryPointsThreePlayer
		{
			get { return _victoryPointsThreePlayer; }
			set { _victoryPointsThreePlayer = value; }
		}
		private uint _victoryPointsFourPlayer = 10;
		[ProtoMember(7, IsRequired = false, Name = @"victoryPointsFourPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)10)]
		public uint victoryPointsFourPlayer
		{
			get { return _victoryPointsFourPlayer; }
			set { _victoryPointsFourPlayer = value; }
		}
		/// <summary>
		/// skyBox and waterMaterial are stored as length-prefixed strings; while they hold their
		/// default names, tags 8 and 9 are absent from the stream.
		/// </summary>
		private string _skyBox = "SkyDecoration";
		[ProtoMember(8, IsRequired = false, Name = @"skyBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("SkyDecoration")]
		public string skyBox
		{
			get { return _skyBox; }
			set { _skyBox = value; }
		}
		private string _waterMaterial = "Ocean2_Cg";
		[ProtoMember(9, IsRequired = false, Name = @"waterMaterial", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("Ocean2_Cg")]
		public string waterMaterial
		{
			get { return _waterMaterial; }
			set { _waterMaterial = value; }
		}
		private string _local_title = "";
		[ProtoMember(10, IsRequired = false, Name = @"local_title", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string local_title
		{
			get { return _local_title; }
			set { _local_title = value; }
		}
		private string _local_desc = "";
		[ProtoMember(11, IsRequired = false, Name = @"local_desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string local_desc
		{
			get { return _local_desc; }
			set { _local_desc = value; }
		}
		private string _html_desc = "";
		[ProtoMember(12, IsRequired = false, Name = @"html_desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string html_desc
		{
			get { return _html_desc; }
			set { _html_desc = value; }
		}





		/// <summary>
		/// These booleans default to true, so only false is ever written, and a stream without tag
		/// 101 or 102 reads back as true.
		/// </summary>
		private bool _enableBranchedRoads = true;
		[ProtoMember(101, IsRequired = false, Name = @"enableBranchedRoads", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableBranchedRoads
		{
			get { return _enableBranchedRoads; }
			set { _enableBranchedRoads = value; }
		}
		private bool _enableBranchedShips = true;
		[ProtoMember(102, IsRequired = false, Name = @"enableBranchedShips", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableBranchedShips
		{
			get { return _enableBranchedShips; }
			set { _enableBranchedShips = value; }
		}




		/// <summary>
		/// These flags default to false, so tags 201 and 202 appear only when the flag is set to
		/// true.
		/// </summary>
		private bool _isForcedToBuildAtCoast = false;
		[ProtoMember(201, IsRequired = false, Name = @"isForcedToBuildAtCoast", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(false)]
		public bool isForcedToBuildAtCoast
		{
			get { return _isForcedToBuildAtCoast; }
			set { _isForcedToBuildAtCoast = value; }
		}
		private bool _isForcedToBuildShipAtCoastBuild = false;
		[ProtoMember(202, IsRequired = false, Name = @"isForcedToBuildShipAtCoastBuild", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(false)]
		public bool isForcedToBuildShipAtCoastBuild
		{
			get { return _isForcedToBuildShipAtCoastBuild; }
			set { _isForcedToBuildShipAtCoastBuild = value; }
		}
		/// <summary>
		/// A round count of 2 is omitted on write; any other value, including 0, is written under
		/// tag 203.
		/// </summary>
		private uint _startPhaseRounds = 2;
		[ProtoMember(203, IsRequired = false, Name = @"startPhaseRounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)2)]
		public uint startPhaseRounds
		{
			get { return _startPhaseRounds; }
			set { _startPhaseRounds = value; }
		}
		
		/// <summary>
		/// This list uses the same tag 602 and name as the list in IslandModel; the two belong to
		/// separate messages, so the numbers don't collide. Like enabledExtensions, it is filled in
		/// place and written one varint entry per element.
		/// </summary>
		private readonly List<EProgressCardTypes> _citiesAndKnights_disabledProgressCards = new List<EProgressCardTypes>();
		[ProtoMember(602, Name = @"citiesAndKnights_disabledProgressCards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<EProgressCardTypes> citiesAndKnights_disabledProgressCards
		{
			get { return _citiesAndKnights_disabledProgressCards; }
		}


		/// <summary>
		/// Tag 2001 defaults to true, so only a disabled value is stored.
		/// </summary>
		private bool _enablePirate = true;
		[ProtoMember(2001, IsRequired = false, Name = @"enablePirate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enablePirate
		{
			get { return _enablePirate; }
			set { _enablePirate = value; }
		}
		
		/// <summary>
		/// Both player-count variants default to 6 and are written only when changed.
		/// </summary>
		private uint _cursedIsland_DragonsThreePlayer = 6;
		[ProtoMember(3001, IsRequired = false, Name = @"cursedIsland_DragonsThreePlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)6)]
		public uint cursedIsland_DragonsThreePlayer
		{
			get { return _cursedIsland_DragonsThreePlayer; }
			set { _cursedIsland_DragonsThreePlayer = value; }
		}
		private uint _cursedIsland_DragonsFourPlayer = 6;
		[ProtoMember(3002, IsRequired = false, Name = @"cursedIsland_DragonsFourPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)6)]
		public uint cursedIsland_DragonsFourPlayer
		{
			get { return _cursedIsland_DragonsFourPlayer; }
			set { _cursedIsland_DragonsFourPlayer = value; }
		}
		
		
		
		
		/// <summary>
		/// The three numbers under tags 4001–4003 each default to 0, so the triple 0.0.0 writes
		/// nothing, while for example 1.2.0 writes only tags 4001 and 4002.
		/// </summary>
		private uint _cyrevio_major_version = 0;
		[ProtoMember(4001, IsRequired = false, Name = @"cyrevio_major_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint cyrevio_major_version
		{
			get { return _cyrevio_major_version; }
			set { _cyrevio_major_version = value; }
		}
		private uint _cyrevio_minor_version = 0;
		[ProtoMember(4002, IsRequired = false, Name = @"cyrevio_minor_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint cyrevio_minor_version
		{
			get { return _cyrevio_minor_version; }
			set { _cyrevio_minor_version = value; }
		}
		private uint _cyrevio_revision = 0;
		[ProtoMember(4003, IsRequired = false, Name = @"cyrevio_revision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint cyrevio_revision
		{
			get { return _cyrevio_revision; }
			set { _cyrevio_revision = value; }
		}
		private string _author = "";
		[ProtoMember(4004, IsRequired = false, Name = @"author", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string author
		{
			get { return _author; }
			set { _author = value; }
		}
		private string _guid = "";
		[ProtoMember(4005, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// <summary>
		/// A signed long under TwosComplement is a plain varint, so any negative value takes ten
		/// bytes; 0 equals the DefaultValue and is not written.
		/// </summary>
		private long _creationDate = 0;
		[ProtoMember(4006, IsRequired = false, Name = @"creationDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((long)0)]
		public long creationDate
		{
			get { return _creationDate; }
			set { _creationDate = value; }
		}
		
		
		
		/// <summary>
		/// The four counts under tags 5001–5004 default to 0, and only non-zero counts reach the
		/// stream.
		/// </summary>
		private uint _treasures_tworesources = 0;
		[ProtoMember(5001, IsRequired = false, Name = @"treasures_tworesources", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint treasures_tworesources
		{
			get { return _treasures_tworesources; }
			set { _treasures_tworesources = value; }
		}
		private uint _treasures_roads = 0;
		[ProtoMember(5002, IsRequired = false, Name = @"treasures_roads", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint treasures_roads
		{
			get { return _treasures_roads; }
			set { _treasures_roads = value; }
		}
		private uint _treasures_devcards = 0;
		[ProtoMember(5003, IsRequired = false, Name = @"treasures_devcards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint treasures_devcards
		{
			get { return _treasures_devcards; }
			set { _treasures_devcards = value; }
		}
		private uint _treasures_brickgrainwool = 0;
		[ProtoMember(5004, IsRequired = false, Name = @"treasures_brickgrainwool", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint treasures_brickgrainwool
		{
			get { return _treasures_brickgrainwool; }
			set { _treasures_brickgrainwool = value; }
		}
		/// <summary>
		/// This holds fields whose tags the class doesn't declare, so data from a writer with more
		/// members is kept and written back out.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The Extensible helper creates the extension store on first use only when createIfMissing
		/// is true; otherwise it can return the current, possibly null, reference.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	
	
	/// <summary>
	/// This message holds per-island rules: build permissions, resource yields, harbour access,
	/// citiesAndKnights settings and cursed-island flags. Unlike ScenarioInfoModel, it relies on
	/// the implicit parameterless constructor.
	/// </summary>
	[Serializable, ProtoContract(Name = @"IslandModel")]
	public class IslandModel : global::ProtoBuf.IExtensible
	{	
		/// <summary>
		/// Get-only, so decoded positions are added to this existing list, one entry per element,
		/// in the order they were written.
		/// </summary>
		private readonly List<FieldPositionModel> _fields = new List<FieldPositionModel>();
		[ProtoMember(1, Name = @"fields", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<FieldPositionModel> fields
		{
			get { return _fields; }
		}
		/// <summary>
		/// An id of 0 is never written and reads back as 0, so an island with id 0 and one with no
		/// id tag load the same.
		/// </summary>
		private uint _id = 0;
		[ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Every island counts as a startup island unless false is stored under tag 101.
		/// </summary>
		private bool _isStartupIsland = true;
		[ProtoMember(101, IsRequired = false, Name = @"isStartupIsland", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool isStartupIsland
		{
			get { return _isStartupIsland; }
			set { _isStartupIsland = value; }
		}
		/// <summary>
		/// The six coast flags (tags 201–206) and the six inner flags (tags 301–306) follow the
		/// same piece order: settlement, city, metropole, knight, city wall, roads. All twelve
		/// default to true, so only disabled pieces appear in the stream.
		/// </summary>
		private bool _enableCoastBuild_Settlement = true;
		[ProtoMember(201, IsRequired = false, Name = @"enableCoastBuild_Settlement", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableCoastBuild_Settlement
		{
			get { return _enableCoastBuild_Settlement; }
			set { _enableCoastBuild_Settlement = value; }
		}
		private bool _enableCoastBuild_City = true;
		[ProtoMember(202, IsRequired = false, Name = @"enableCoastBuild_City", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableCoastBuild_City
		{
			get { return _enableCoastBuild_City; }
			set { _enableCoastBuild_City = value; }
		}
		private bool _enableCoastBuild_Metropole = true;
		[ProtoMember(203, IsRequired = false, Name = @"enableCoastBuild_Metropole", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableCoastBuild_Metropole
		{
			get { return _enableCoastBuild_Metropole; }
			set { _enableCoastBuild_Metropole = value; }
		}
		private bool _enableCoastBuild_Knight = true;
		[ProtoMember(204, IsRequired = false, Name = @"enableCoastBuild_Knight", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableCoastBuild_Knight
		{
			get { return _enableCoastBuild_Knight; }
			set { _enableCoastBuild_Knight = value; }
		}
		private bool _enableCoastBuild_CityWall = true;
		[ProtoMember(205, IsRequired = false, Name = @"enableCoastBuild_CityWall", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableCoastBuild_CityWall
		{
			get { return _enableCoastBuild_CityWall; }
			set { _enableCoastBuild_CityWall = value; }
		}
		private bool _enableCoastBuild_Roads = true;
		[ProtoMember(206, IsRequired = false, Name = @"enableCoastBuild_Roads", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableCoastBuild_Roads
		{
			get { return _enableCoastBuild_Roads; }
			set { _enableCoastBuild_Roads = value; }
		}
		/// <summary>
		/// The tag numbers are the coast tags plus 100, e.g. coast roads 206 and inner roads 306.
		/// </summary>
		private bool _enableInnerBuild_Settlement = true;
		[ProtoMember(301, IsRequired = false, Name = @"enableInnerBuild_Settlement", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableInnerBuild_Settlement
		{
			get { return _enableInnerBuild_Settlement; }
			set { _enableInnerBuild_Settlement = value; }
		}
		private bool _enableInnerBuild_City = true;
		[ProtoMember(302, IsRequired = false, Name = @"enableInnerBuild_City", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableInnerBuild_City
		{
			get { return _enableInnerBuild_City; }
			set { _enableInnerBuild_City = value; }
		}
		private bool _enableInnerBuild_Metropole = true;
		[ProtoMember(303, IsRequired = false, Name = @"enableInnerBuild_Metropole", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableInnerBuild_Metropole
		{
			get { return _enableInnerBuild_Metropole; }
			set { _enableInnerBuild_Metropole = value; }
		}
		private bool _enableInnerBuild_Knight = true;
		[ProtoMember(304, IsRequired = false, Name = @"enableInnerBuild_Knight", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableInnerBuild_Knight
		{
			get { return _enableInnerBuild_Knight; }
			set { _enableInnerBuild_Knight = value; }
		}
		private bool _enableInnerBuild_CityWall = true;
		[ProtoMember(305, IsRequired = false, Name = @"enableInnerBuild_CityWall", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableInnerBuild_CityWall
		{
			get { return _enableInnerBuild_CityWall; }
			set { _enableInnerBuild_CityWall = value; }
		}
		private bool _enableInnerBuild_Roads = true;
		[ProtoMember(306, IsRequired = false, Name = @"enableInnerBuild_Roads", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool enableInnerBuild_Roads
		{
			get { return _enableInnerBuild_Roads; }
			set { _enableInnerBuild_Roads = value; }
		}
		


		/// <summary>
		/// The default yields are settlement 1, city 2, metropole 2 and knight 0. A yield equal to
		/// its default is omitted, so a city set to 3 writes tag 402, while a city at 2 writes
		/// nothing.
		/// </summary>
		private uint _resourcesBySettlement = 1;
		[ProtoMember(401, IsRequired = false, Name = @"resourcesBySettlement", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)1)]
		public uint resourcesBySettlement
		{
			get { return _resourcesBySettlement; }
			set { _resourcesBySettlement = value; }
		}
		private uint _resourcesByCity = 2;
		[ProtoMember(402, IsRequired = false, Name = @"resourcesByCity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)2)]
		public uint resourcesByCity
		{
			get { return _resourcesByCity; }
			set { _resourcesByCity = value; }
		}
		private uint _resourcesByMetropole = 2;
		[ProtoMember(403, IsRequired = false, Name = @"resourcesByMetropole", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)2)]
		public uint resourcesByMetropole
		{
			get { return _resourcesByMetropole; }
			set { _resourcesByMetropole = value; }
		}
		private uint _resourcesByKnight = 0;
		[ProtoMember(404, IsRequired = false, Name = @"resourcesByKnight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint resourcesByKnight
		{
			get { return _resourcesByKnight; }
			set { _resourcesByKnight = value; }
		}







		/// <summary>
		/// Settlement, city and metropole default to true and knight defaults to false, so a stream
		/// with none of tags 501–504 yields that same mix.
		/// </summary>
		private bool _harbourTradingBySettlement = true;
		[ProtoMember(501, IsRequired = false, Name = @"harbourTradingBySettlement", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool harbourTradingBySettlement
		{
			get { return _harbourTradingBySettlement; }
			set { _harbourTradingBySettlement = value; }
		}
		private bool _harbourTradingByCity = true;
		[ProtoMember(502, IsRequired = false, Name = @"harbourTradingByCity", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool harbourTradingByCity
		{
			get { return _harbourTradingByCity; }
			set { _harbourTradingByCity = value; }
		}
		private bool _harbourTradingByMetropole = true;
		[ProtoMember(503, IsRequired = false, Name = @"harbourTradingByMetropole", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool harbourTradingByMetropole
		{
			get { return _harbourTradingByMetropole; }
			set { _harbourTradingByMetropole = value; }
		}
		private bool _harbourTradingByKnight = false;
		[ProtoMember(504, IsRequired = false, Name = @"harbourTradingByKnight", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(false)]
		public bool harbourTradingByKnight
		{
			get { return _harbourTradingByKnight; }
			set { _harbourTradingByKnight = value; }
		}
		
		/// <summary>
		/// Tag 601 defaults to true, so only false is stored.
		/// </summary>
		private bool _citiesAndKnights_CountKnightsAsStrength = true;
		[ProtoMember(601, IsRequired = false, Name = @"citiesAndKnights_CountKnightsAsStrength", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(true)]
		public bool citiesAndKnights_CountKnightsAsStrength
		{
			get { return _citiesAndKnights_CountKnightsAsStrength; }
			set { _citiesAndKnights_CountKnightsAsStrength = value; }
		}
		/// <summary>
		/// This list is read and written in the same way as the ScenarioInfoModel list with the
		/// same tag, but it is a separate list for each island.
		/// </summary>
		private readonly List<EProgressCardTypes> _citiesAndKnights_disabledProgressCards = new List<EProgressCardTypes>();
		[ProtoMember(602, Name = @"citiesAndKnights_disabledProgressCards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<EProgressCardTypes> citiesAndKnights_disabledProgressCards
		{
			get { return _citiesAndKnights_disabledProgressCards; }
		}
		
		/// <summary>
		/// This member is signed with a default of -1. Under TwosComplement a negative int takes
		/// ten bytes, but -1 equals the DefaultValue and is not written; any other negative value
		/// is written at full length.
		/// </summary>
		private int _citiesAndKnights_AllowedKnights = -1;
		[ProtoMember(603, IsRequired = false, Name = @"citiesAndKnights_AllowedKnights", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(-1)]
		public int citiesAndKnights_AllowedKnights
		{
			get { return _citiesAndKnights_AllowedKnights; }
			set { _citiesAndKnights_AllowedKnights = value; }
		}
		
		
		
		/// <summary>
		/// Tag 1000 defaults to false; the free-knight-move rule beside it has its own flag under
		/// tag 1001, which also defaults to false.
		/// </summary>
		private bool _isCursedIsland = false;
		[ProtoMember(1000, IsRequired = false, Name = @"isCursedIsland", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(false)]
		public bool isCursedIsland
		{
			get { return _isCursedIsland; }
			set { _isCursedIsland = value; }
		}
		private bool _cursedIslandRule_FreeKnightMove = false;
		[ProtoMember(1001, IsRequired = false, Name = @"cursedIslandRule_FreeKnightMove", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[System.ComponentModel.DefaultValue(false)]
		public bool cursedIslandRule_FreeKnightMove
		{
			get { return _cursedIslandRule_FreeKnightMove; }
			set { _cursedIslandRule_FreeKnightMove = value; }
		}
		/// <summary>
		/// This works the same way as the ScenarioInfoModel extension store: fields with unknown
		/// tags are kept per island and written back out.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }



		/// <summary>
		/// Copies the startup flag, the twelve build-permission flags and
		/// cursedIslandRule_FreeKnightMove onto the target. The target's fields, id, resource
		/// yields, harbour flags, citiesAndKnights settings and isCursedIsland keep their current
		/// values. A null target throws at the first assignment.
		/// </summary>
		public void Copy(IslandModel to)
		{
			to.isStartupIsland = this.isStartupIsland;
			
			to.enableCoastBuild_Settlement = this.enableCoastBuild_Settlement;
			to.enableCoastBuild_City = this.enableCoastBuild_City;
			to.enableCoastBuild_Metropole = this.enableCoastBuild_Metropole;
			to.enableCoastBuild_Knight = this.enableCoastBuild_Knight;
			to.enableCoastBuild_CityWall = this.enableCoastBuild_CityWall;
			to.enableCoastBuild_Roads = this.enableCoastBuild_Roads;

			to.enableInnerBuild_Settlement = this.enableInnerBuild_Settlement;
			to.enableInnerBuild_City = this.enableInnerBuild_City;
			to.enableInnerBuild_Metropole = this.enableInnerBuild_Metropole;
			to.enableInnerBuild_Knight = this.enableInnerBuild_Knight;
			to.enableInnerBuild_CityWall = this.enableInnerBuild_CityWall;
			to.enableInnerBuild_Roads = this.enableInnerBuild_Roads;
			
			to.cursedIslandRule_FreeKnightMove = this.cursedIslandRule_FreeKnightMove;	  
		}
	}
}
