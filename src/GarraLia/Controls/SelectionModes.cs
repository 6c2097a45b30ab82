/*
 * Numbered selection modes starting at 1: terrain kinds, a random choice, then field, value,
 * robber, island, treasure and fog modes.
 */
using System;

namespace GarraLia.Controls
{
	public enum SelectionModes
	{
		Water = 1,
		Desert = 2,
		Wood = 3,
		Mountain = 4,
		Farmland = 5,
		Grassland = 6,
		Hill = 7,
		Goldriver = 8,
		Random = 9,
		FieldSelection = 10,
		FieldValueSelection = 11,
		RobberPlacement = 12,
		IslandSelection = 13,
		Random_FieldValue = 14,
		TreasurePlacement = 15,
		FogPlacement = 16,

	}
}
