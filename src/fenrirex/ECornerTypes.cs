/*
 * Six corner positions, numbered 1 to 6 going clockwise from Top, with no zero member.
 */
namespace fenrirex
{
	/// <summary>
	/// The Name and Value on each member are what protobuf-net reads and writes, so changing them
	/// changes what stored data means.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ECornerTypes")]
	public enum ECornerTypes
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ECornerType_Top", Value=1)]
		ECornerType_Top = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"ECornerType_TopRight", Value=2)]
		ECornerType_TopRight = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"ECornerType_BottomRight", Value=3)]
		ECornerType_BottomRight = 3,
		[global::ProtoBuf.ProtoEnum(Name=@"ECornerType_Bottom", Value=4)]
		ECornerType_Bottom = 4,
		[global::ProtoBuf.ProtoEnum(Name=@"ECornerType_BottomLeft", Value=5)]
		ECornerType_BottomLeft = 5,
		[global::ProtoBuf.ProtoEnum(Name=@"ECornerType_TopLeft", Value=6)]
		ECornerType_TopLeft = 6
	}
}
