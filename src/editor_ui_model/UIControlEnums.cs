using ProtoBuf;

namespace editor_ui_model
{
	/// <summary>
	/// コントロールの種類の一覧
	/// </summary>
	[ProtoContract (Name = "EControlTypes")]
	public enum EControlTypes
	{
		/// <summary>
		/// 何のコントロールも設定されていない状態
		/// </summary>
		[ProtoEnum( Name="EControlType_None", Value=1 )]		EControlType_None = 1,

		/// <summary>
		/// 画像
		/// </summary>
		[ProtoEnum( Name="EControlType_Image", Value=2 )]		EControlType_Image = 2
	}

	/// <summary>
	/// 水平のアライメントの種類
	/// </summary>
	[ProtoContract (Name="EHorizontalAlignmentTypes")]
	public enum EHorizontalAlignmentTypes
	{
		/// <summary>
		/// 水平アライメントが設定されていない。
		/// </summary>
		[ProtoEnum( Name="EHorizontalAlignmentType_None", Value=1 )]		EHorizontalAlignmentType_None = 1,

		/// <summary>
		/// 左揃え
		/// </summary>
		[ProtoEnum( Name="EHorizontalAlignmentType_Left", Value=2 )]		EHorizontalAlignmentType_Left = 2,

		/// <summary>
		/// 中央揃え
		/// </summary>
		[ProtoEnum( Name="EHorizontalAlignmentType_Center", Value=3 )]		EHorizontalAlignmentType_Center = 3,

		/// <summary>
		/// 右揃え
		/// </summary>
		[ProtoEnum( Name="EHorizontalAlignmentType_Right", Value=4 )]		EHorizontalAlignmentType_Right = 4
	}

	/// <summary>
	/// 垂直のアライメントの種類
	/// </summary>
	[ProtoContract (Name="EVerticalAlignmentTypes")]
	public enum EVerticalAlignmentTypes
	{
		/// <summary>
		/// 垂直アライメントが設定されていない状態。
		/// </summary>
		[ProtoEnum( Name="EVerticalAlignmentType_None", Value=1 )]		EVerticalAlignmentType_None = 1,

		/// <summary>
		/// 上揃え
		/// </summary>
		[ProtoEnum( Name="EVerticalAlignmentType_Top", Value=2 )]		EVerticalAlignmentType_Top = 2,

		/// <summary>
		/// 中央揃え
		/// </summary>
		[ProtoEnum( Name="EVerticalAlignmentType_Center", Value=3 )]		EVerticalAlignmentType_Center = 3,

		/// <summary>
		/// 下揃え
		/// </summary>
		[ProtoEnum( Name="EVerticalAlignmentType_Bottom", Value=4 )]		EVerticalAlignmentType_Bottom = 4
	}
}
