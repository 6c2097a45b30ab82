/*
 * Extension kinds, with None as 0 and four extensions numbered 1 to 4.
 */
namespace fenrirex
{
	/// <summary>
	/// The ProtoEnum values are the numbers stored in serialized data, so renumbering a member
	/// would make existing files read back as a different extension.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ECyrevioExtensionTypes")]
	public enum ECyrevioExtensionTypes
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ECyrevioExtensionType_None", Value=0)]
		ECyrevioExtensionType_None = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"ECyrevioExtensionType_Seafarer", Value=1)]
		ECyrevioExtensionType_Seafarer = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ECyrevioExtensionType_CitiesAndKnights", Value=2)]
		ECyrevioExtensionType_CitiesAndKnights = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ECyrevioExtensionType_GreatCanal", Value=3)]
		ECyrevioExtensionType_GreatCanal = 3,
		[global::ProtoBuf.ProtoEnum(Name=@"ECyrevioExtensionType_CursedIsland", Value=4)]
		ECyrevioExtensionType_CursedIsland = 4
	}
}
