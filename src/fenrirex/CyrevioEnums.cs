/*
 * Declares the enumerations that the fenrirex model serializes with protobuf-net: the terrain of a
 * tile, the kind of harbor, what stands on an intersection, the progress card kinds, and the
 * colour group used for dice shuffling. Each member carries a ProtoEnum attribute whose Name and
 * Value repeat the C# name and number. The number is what reaches the wire, so renumbering a
 * member changes how stored or sent data is read back. Every enum here starts at 1 except
 * EProgressCardTypes, which starts at 0. A zero-initialised card field therefore reads as the
 * politic bishop card, not as an unset value.
 */
using ProtoBuf;

namespace fenrirex
{
	/// <summary>記載されているタイル（surface property）</summary>
	[ProtoContract (Name = "EFieldTypes")]
	public enum EFieldTypes
	{
		/// <summary>
		/// Numbering starts at 1 and there is no None member, so default(EFieldTypes), which is 0,
		/// names no tile. A field of this type that was never assigned holds that undefined value,
		/// Enum.IsDefined returns false for it, and ToString gives "0" rather than a name.
		/// </summary>
		[ProtoEnum( Name = "EFieldTypes_Water", Value = 1 )]							EFieldTypes_Water = 1,
		/// <summary>
		/// The Value in each attribute repeats the member's number, and the two must be changed
		/// together, since that number is what protobuf-net writes for a tile. A mismatch would
		/// make the serialized number differ from the one the rest of the code compares against.
		/// </summary>
		[ProtoEnum( Name = "EFieldTypes_Desert", Value = 2 )]							EFieldTypes_Desert = 2,
		/// <summary>
		/// Wood here is a terrain and shares only its name with EHarborType_Wood, which has a
		/// different number. Converting between the two enums through the integer maps wrongly:
		/// (EHarborTypes)(int)EFieldTypes_Wood is 3, which is EHarborType_Brick, so the conversion
		/// has to go member by member.
		/// </summary>
		[ProtoEnum( Name = "EFieldTypes_Wood", Value = 3 )]							EFieldTypes_Wood = 3,
		/// <summary>
		/// The members run without a gap from 1 to 8, so a check of 1 &lt;= value &lt;= 8 accepts
		/// exactly the defined tiles. A member added after Goldriver keeps that true only if it
		/// takes 9.
		/// </summary>
		[ProtoEnum( Name = "EFieldTypes_Mountain", Value = 4 )]							EFieldTypes_Mountain = 4,
		/// <summary>
		/// Every value is written out explicitly, so a member inserted in the middle of the list
		/// does not shift the numbers of the members after it; only editing a Value does. FarmLand
		/// stays 5 wherever new lines are placed.
		/// </summary>
		[ProtoEnum( Name = "EFieldTypes_FarmLand", Value = 5 )]							EFieldTypes_FarmLand = 5,
		/// <summary>
		/// Enum.GetValues(typeof(EFieldTypes)) returns the members in ascending numeric order,
		/// Water first and Goldriver last. Any list or menu built from it puts Grassland sixth,
		/// regardless of the order of the lines in the source.
		/// </summary>
		[ProtoEnum( Name = "EFieldTypes_Grassland", Value = 6 )]							EFieldTypes_Grassland = 6,
		/// <summary>丘</summary>
		[ProtoEnum( Name = "EFieldTypes_Hill", Value = 7 )]							EFieldTypes_Hill = 7,
		/// <summary>金鉱</summary>
		[ProtoEnum( Name = "EFieldTypes_Goldriver", Value = 8 )]							EFieldTypes_Goldriver = 8
	}
	/// <summary>記載されている港の一覧</summary>
	[ProtoContract (Name = "EHarborTypes")]
	public enum EHarborTypes
	{
		/// <summary>港なし</summary>
		[ProtoEnum( Name = "EHarborType_None", Value = 1 )]							EHarborType_None = 1,
		/// <summary>任意の資源に対応する港。</summary>
		[ProtoEnum( Name = "EHarborType_Generic", Value = 2 )]							EHarborType_Generic = 2,
		/// <summary>港（レンガ）</summary>
		[ProtoEnum( Name = "EHarborType_Brick", Value = 3 )]							EHarborType_Brick = 3,
		/// <summary>港（小麦）</summary>
		[ProtoEnum( Name = "EHarborType_Grain", Value = 4 )]							EHarborType_Grain = 4,
		/// <summary>港（鉱石）</summary>
		[ProtoEnum( Name = "EHarborType_Ore", Value = 5 )]							EHarborType_Ore = 5,
		/// <summary>港（材木）</summary>
		[ProtoEnum( Name = "EHarborType_Wood", Value = 6 )]							EHarborType_Wood = 6,
		/// <summary>港（羊毛）</summary>
		[ProtoEnum( Name = "EHarborType_Wool", Value = 7 )]							EHarborType_Wool = 7
	}
	/// <summary>
	/// 交点の種類。村、都市、財宝、騎士、要塞都市、ドラゴン
	/// </summary>
	[ProtoContract (Name = "EIntersectionTypes")]
	public enum EIntersectionTypes
	{
		/// <summary>
		/// 空き
		/// </summary>
		[ProtoEnum( Name = "EIntersectionType_None", Value = 1 )]							EIntersectionType_None = 1,
		/// <summary>
		/// 宝の山
		/// </summary>
		[ProtoEnum( Name = "EIntersectionType_Treasure", Value = 2 )]							EIntersectionType_Treasure = 2,
		/// <summary>
		/// ドラゴン
		/// </summary>
		[ProtoEnum( Name = "EIntersectionType_Dragon", Value = 3 )]							EIntersectionType_Dragon = 3,
		/// <summary>
		/// 村
		/// </summary>
		[ProtoEnum( Name = "EIntersectionType_Settlement", Value = 4 )]							EIntersectionType_Settlement = 4,
		/// <summary>
		/// 都市
		/// </summary>
		[ProtoEnum( Name = "EIntersectionType_City", Value = 5 )]							EIntersectionType_City = 5,
		/// <summary>
		/// 要塞都市
		/// </summary>
		[ProtoEnum( Name = "EIntersectionType_CityWithWall", Value = 6 )]							EIntersectionType_CityWithWall = 6,
		/// <summary>
		/// 騎士
		/// </summary>
		[ProtoEnum( Name = "EIntersectionType_Knight", Value = 7 )]							EIntersectionType_Knight = 7
	}
	/// <summary>
	/// 発明カードの種類。
	/// </summary>
	[ProtoContract (Name = "EProgressCardTypes")]
	public enum EProgressCardTypes
	{

		/// <summary>
		/// 発明カード_政治_司教
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Bishop", Value = 0 )]							EProgressCardType_Politic_Bishop = 0,
		/// <summary>
		/// 発明カード_政治_外交
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Diplomacy", Value = 1 )]							EProgressCardType_Politic_Diplomacy = 1,
		/// <summary>
		/// 発明カード_政治_内戦
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Warlord", Value = 2 )]							EProgressCardType_Politic_Warlord = 2,
		/// <summary>
		/// 発明カード_政治_婚姻
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Wedding", Value = 3 )]							EProgressCardType_Politic_Wedding = 3,
		/// <summary>
		/// 発明カード_政治_陰謀
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Intrigue", Value = 4 )]							EProgressCardType_Politic_Intrigue = 4,
		/// <summary>
		/// 発明カード_政治_スパイ（攻撃用）
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Saboteur", Value = 5 )]							EProgressCardType_Politic_Saboteur = 5,
		/// <summary>
		/// 発明カード_政治_スパイ（守備用）
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Spy", Value = 6 )]							EProgressCardType_Politic_Spy = 6,
		/// <summary>
		/// 発明カード_政治_逃亡兵
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Deserter", Value = 7 )]							EProgressCardType_Politic_Deserter = 7,
		/// <summary>
		/// 発明カード_政治_憲法
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Politic_Constitution", Value = 8 )]							EProgressCardType_Politic_Constitution = 8,


		/// <summary>
		/// 発明カード_科学_錬金術師
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Alchemist", Value = 9 )]							EProgressCardType_Science_Alchemist = 9,
		/// <summary>
		/// 発明カード_科学_クレーン
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Crane", Value = 10 )]							EProgressCardType_Science_Crane = 10,
		/// <summary>
		/// 発明カード_科学_採掘
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Mining", Value = 11 )]							EProgressCardType_Science_Mining = 11,
		/// <summary>
		/// 発明カード_科学_灌漑
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Irrigation", Value = 12 )]							EProgressCardType_Science_Irrigation = 12,
		/// <summary>
		/// 発明カード_科学_印刷
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Printer", Value = 13 )]							EProgressCardType_Science_Printer = 13,
		/// <summary>
		/// 発明カード_科学_発明家
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Inventor", Value = 14 )]							EProgressCardType_Science_Inventor = 14,
		/// <summary>
		/// 発明カード_科学_エンジニア
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Engineer", Value = 15 )]							EProgressCardType_Science_Engineer = 15,
		/// <summary>
		/// 発明カード_科学_医学
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Medicine", Value = 16 )]							EProgressCardType_Science_Medicine = 16,
		/// <summary>
		/// 発明カード_科学_鍛冶
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_Smith", Value = 17 )]							EProgressCardType_Science_Smith = 17,
		/// <summary>
		/// 発明カード_科学_道路建築
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Science_RoadBuilding", Value = 18 )]							EProgressCardType_Science_RoadBuilding = 18,

		/// <summary>
		/// 発明カード_貿易_商人
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Trade_Merchant", Value = 19 )]							EProgressCardType_Trade_Merchant = 19,
		/// <summary>
		/// 発明カード_貿易_通商
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Trade_CommercialHarbor", Value = 20 )]							EProgressCardType_Trade_CommercialHarbor = 20,
		/// <summary>
		/// 発明カード_貿易_商船
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Trade_MerchantFleet", Value = 21 )]							EProgressCardType_Trade_MerchantFleet = 21,
		/// <summary>
		/// 発明カード_貿易_大商人
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Trade_MasterMerchant", Value = 22 )]							EProgressCardType_Trade_MasterMerchant = 22,
		/// <summary>
		/// 発明カード_貿易_交易独占
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Trade_TradeMonopoly", Value = 23 )]							EProgressCardType_Trade_TradeMonopoly = 23,
		/// <summary>
		/// 発明カード_貿易_資源独占
		/// </summary>
		[ProtoEnum( Name = "EProgressCardType_Trade_ResourceMonopoly", Value = 24 )]							EProgressCardType_Trade_ResourceMonopoly = 24,
	}
	/// <summary>
	/// ダイスシャフル用グループ
	/// </summary>
	[ProtoContract (Name = "EShuffleGroupTypes")]
	public enum EShuffleGroupTypes
	{
		/// <summary>
		/// 属していない
		/// </summary>
		[ProtoEnum( Name = "EShuffleGroupType_None", Value = 1 )]							EShuffleGroupType_None = 1,
		/// <summary>
		/// 赤
		/// </summary>
		[ProtoEnum( Name = "EShuffleGroupType_Red", Value = 2 )]							EShuffleGroupType_Red = 2,
		/// <summary>
		/// 緑
		/// </summary>
		[ProtoEnum( Name = "EShuffleGroupType_Green", Value = 3 )]							EShuffleGroupType_Green = 3,
		/// <summary>
		/// 青
		/// </summary>
		[ProtoEnum( Name = "EShuffleGroupType_Blue", Value = 4 )]							EShuffleGroupType_Blue = 4
	}

}
