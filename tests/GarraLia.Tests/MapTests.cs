/*
 * Editor tests that work through the Editor helper. MapEditingTests click toolbar buttons, panel
 * controls and map positions, then check the resulting field, intersection, island and scenario
 * values. MapRuleTests call ScenarioController directly to check neighbour lookup, intersection
 * building, island joining and splitting, model equality, island outlines, harbour turning and
 * treasure counting. Positions are given as row then column, and the map from NewMap has a field
 * at row 8, column 8 but none at column 9.
 */
using System.Linq;
using fenrirex;
using GarraLia.Controls;
using GarraLia.Controls.GUI;
using GarraLia.Model;
using GarraLia.Views;
using Xunit;

namespace GarraLia.Tests
{
    /// <summary>
    /// Editing the map, clicked through the render context into ViewEditor and EditorGUI.
    /// </summary>
    public class MapEditingTests
    {
        [Fact]
        public void TerrainToolbarPaintsAndReleasingReturnsToSelection()
        {
            ScenarioController ctrl = Editor.NewMap();
            Editor.ClickControl("btn_terrain");
            Editor.ClickControl("btn_field_wood");
            Editor.ClickField(3, 3);
            Assert.Equal(EFieldTypes.EFieldTypes_Wood, Editor.Field(3, 3).type);
            // The one non-water field on the all-water map forms an island of its own.
            Assert.Single(ctrl.Scenario.islands);

            Editor.ClickControl("btn_field_fog");
            Editor.ClickField(3, 3);
            Assert.True(Editor.Field(3, 3).isFogged);

            // Clicking the active tool button a second time leaves painting mode; a field click
            // then only selects, so the field stays water and the field panel opens.
            Editor.ClickControl("btn_field_fog");
            Assert.Equal(SelectionModes.FieldSelection, Editor.View.ActiveSelectionMode);
            Editor.ClickField(4, 4);
            Assert.Equal(EFieldTypes.EFieldTypes_Water, Editor.Field(4, 4).type);
            Assert.NotNull(Editor.Gui.GetChild("fieldSettings"));
        }

        [Fact]
        public void ValueChipToolbarSetsTheNumber()
        {
            Editor.NewMap();
            Editor.Paint(EFieldTypes.EFieldTypes_Hill, 3, 3);
            Editor.ClickControl("btn_valuechip");
            // The button id carries the two-digit number the chip sets, here 9.
            Editor.ClickControl("btn_valuechip09");
            Editor.ClickField(3, 3);
            Assert.Equal(9, Editor.Field(3, 3).value);

            // The random-value tool marks the field instead of giving it a number.
            Editor.ClickControl("btn_randomfieldvalue");
            Editor.ClickField(3, 3);
            Assert.True(Editor.Field(3, 3).isRandomFieldValue);
        }

        [Fact]
        public void FieldPanelAndKeysChangeTheSelectedField()
        {
            Editor.NewMap();
            // Row 2, column 3 is the top neighbour of the odd field at row 3, column 3, so that
            // field has land on one side only.
            Editor.Paint(EFieldTypes.EFieldTypes_Wood, 2, 3);
            Editor.ClickField(3, 3);

            // Ids follow RotateControl's pattern, the control's id plus _btn_left or _btn_right,
            // so these clicks reach RotateControl.Clicked.
            Editor.ClickControl("harbor_type_typeSelect_btn_right");
            Assert.Equal(EHarborTypes.EHarborType_Generic, Editor.Field(3, 3).harborType);

            // Left turns to the next corner that faces land: the wood field on top.
            Editor.Field(3, 3).harborOrientation = ECornerTypes.ECornerType_TopRight;
            Editor.ClickControl("harbor_orientation_rotator_btn_left");
            Assert.Equal(ECornerTypes.ECornerType_Top, Editor.Field(3, 3).harborOrientation);
            // Right turns past the water corners too, here round to the same land corner.
            Editor.ClickControl("harbor_orientation_rotator_btn_right");
            Assert.Equal(ECornerTypes.ECornerType_Top, Editor.Field(3, 3).harborOrientation);

            // The key event turns one corner right and lands on TopRight, which faces water here;
            // each of the other key events steps its value once.
            Editor.Context.CallOnHarborRotateRight();
            Assert.Equal(ECornerTypes.ECornerType_TopRight, Editor.Field(3, 3).harborOrientation);
            Editor.Context.CallOnHarborResourceTypeUp();
            Assert.Equal(EHarborTypes.EHarborType_Brick, Editor.Field(3, 3).harborType);
            Editor.Context.CallOnFieldTypeUp();
            Assert.Equal(EFieldTypes.EFieldTypes_Desert, Editor.Field(3, 3).type);
            Editor.Context.CallOnFieldValueUp();
            Assert.Equal(3, Editor.Field(3, 3).value);

            // The fog checkbox sets the flag on the selected field.
            Editor.ClickControl("fog_checkbtn");
            Assert.True(Editor.Field(3, 3).isFogged);
        }

        [Fact]
        public void TreasureModeTogglesATreasureAndTheCountsFollow()
        {
            ScenarioController ctrl = Editor.NewMap();
            Editor.ClickControl("btn_treasure");
            // The first intersection that includes row 3, column 3; clicking at its screen
            // position toggles its treasure.
            IntersectionScenarioModel corner = ctrl.Scenario.intersections.First(i => i.fields.Contains(Editor.Field(3, 3).pos));
            Vector2 pos = IntersectionVisualUtil.GetPositionOfIntersection(corner);

            Editor.Click(pos.X, pos.Y);
            Assert.Equal(EIntersectionTypes.EIntersectionType_Treasure, corner.type);
            // The one treasure leaves the counts 1 short, and CheckTreasureTypeRatio gives the
            // shortfall to brickgrainwool.
            Assert.Equal(1u, ctrl.Scenario.info.treasures_brickgrainwool);

            // Raising roads to 1 makes the sum 2 for 1 treasure, and the surplus of 1 is taken
            // from brickgrainwool first.
            Editor.ClickControl("treasures_roads_typeSelect_btn_right");
            Assert.Equal(1u, ctrl.Scenario.info.treasures_roads);
            Assert.Equal(0u, ctrl.Scenario.info.treasures_brickgrainwool);

            // Removing the treasure leaves 0 treasures and a sum of 1; brickgrainwool is already
            // 0, so roads gives up its 1.
            Editor.Click(pos.X, pos.Y);
            Assert.Equal(EIntersectionTypes.EIntersectionType_None, corner.type);
            Assert.Equal(0u, ctrl.Scenario.info.treasures_roads);
        }

        [Fact]
        public void IslandModeSelectsTheIslandAndItsPanelSetsTheStartIsland()
        {
            ScenarioController ctrl = Editor.NewMap();
            // Row 3, column 4 is the top-right neighbour of the odd field at row 3, column 3, so
            // the two fields form one island.
            Editor.Paint(EFieldTypes.EFieldTypes_Wood, 3, 3, 3, 4);
            Editor.ClickControl("btn_select_island");
            Editor.ClickField(3, 4);
            Assert.NotNull(Editor.Gui.GetChild("islandsettings"));

            Editor.ClickControl("startisland_checkbtn");
            Assert.False(ctrl.Scenario.islands.Single().isStartupIsland);
        }

        [Fact]
        public void ScenarioPanelShowsWhereNoFieldIsAndSetsVictoryPoints()
        {
            ScenarioController ctrl = Editor.NewMap();
            // A click where no field lies opens the scenario panel, and one right step of the
            // four-player control gives 11.
            Editor.Click(1150, 300);
            Editor.ClickControl("victory_points_4sp_typeSelect_btn_right");
            Assert.Equal(11u, ctrl.Scenario.info.victoryPointsFourPlayer);
        }
    }

    public class MapRuleTests
    {
        [Fact]
        public void NeighboursInEvenAndOddColumnsAndAtTheEdge()
        {
            ScenarioController ctrl = Editor.NewMap();
            var fields = ctrl.Scenario.fields;
            FieldScenarioModel even = Editor.Field(3, 2);
            FieldScenarioModel odd = Editor.Field(3, 3);

            // In even column 2, top right is one row up (2,3), bottom right is the same row (3,3)
            // and top left is one row up (2,1). In odd column 3, top right is the same row (3,4),
            // bottom right one row down (4,4) and bottom left one row down (4,2); bottom is always
            // one row down.
            Assert.Same(Editor.Field(2, 3), ScenarioController.GetFieldAtCorner(even, ECornerTypes.ECornerType_TopRight, fields));
            Assert.Same(Editor.Field(3, 3), ScenarioController.GetFieldAtCorner(even, ECornerTypes.ECornerType_BottomRight, fields));
            Assert.Same(Editor.Field(2, 1), ScenarioController.GetFieldAtCorner(even, ECornerTypes.ECornerType_TopLeft, fields));
            Assert.Same(Editor.Field(3, 4), ScenarioController.GetFieldAtCorner(odd, ECornerTypes.ECornerType_TopRight, fields));
            Assert.Same(Editor.Field(4, 4), ScenarioController.GetFieldAtCorner(odd, ECornerTypes.ECornerType_BottomRight, fields));
            Assert.Same(Editor.Field(4, 2), ScenarioController.GetFieldAtCorner(odd, ECornerTypes.ECornerType_BottomLeft, fields));
            Assert.Same(Editor.Field(4, 3), ScenarioController.GetFieldAtCorner(odd, ECornerTypes.ECornerType_Bottom, fields));
            // Row 0 has nothing above, so top and top right of 0,0 both miss; bottom right of the
            // even field 8,8 would be column 9.
            Assert.Null(ScenarioController.GetFieldAtCorner(Editor.Field(0, 0), ECornerTypes.ECornerType_Top, fields));
            Assert.Null(ScenarioController.GetFieldAtCorner(Editor.Field(0, 0), ECornerTypes.ECornerType_TopRight, fields));
            Assert.Null(ScenarioController.GetFieldAtCorner(Editor.Field(8, 8), ECornerTypes.ECornerType_BottomRight, fields));
        }

        /// <summary>
        /// A 2 x 2 grid has two corners where three fields meet; each lies at the corner point.
        /// </summary>
        [Fact]
        public void IntersectionsOfASmallGridLieWhereThreeFieldsMeet()
        {
            ScenarioController ctrl = new ScenarioController();
            // Only the left corner of the odd field at 0,1 and the right corner of the field at
            // 1,0 have three fields.
            ctrl.Initialize(2, 2);
            Assert.Equal(2, ctrl.Scenario.intersections.Count);
            Assert.All(ctrl.Scenario.intersections, i => Assert.Equal(3, i.fields.Count));
            Vector2 rightCorner = Hexagon.GetPositionOfField(1, 0) + Hexagon.GetOffsetOfCorner(2);
            Assert.Contains(ctrl.Scenario.intersections, i => IntersectionVisualUtil.GetPositionOfIntersection(i).Distance(rightCorner) < 1);
        }

        [Fact]
        public void IslandsJoinAndSplitAndKeepTheStartIslandChoice()
        {
            ScenarioController ctrl = Editor.NewMap();
            // Columns 2 and 4 of row 3 do not touch, so there are two islands; the flags are then
            // cleared on both.
            Editor.Paint(EFieldTypes.EFieldTypes_Wood, 3, 2, 3, 4);
            Assert.Equal(2, ctrl.Scenario.islands.Count);
            ctrl.Scenario.islands.ForEach(i => { i.isStartupIsland = false; i.enableCoastBuild_Roads = false; i.enableInnerBuild_Roads = false; });

            // The hill at 3,3 has both as its top-left and top-right neighbours and joins them
            // into one island of three; the cleared flags come over from the old islands.
            Editor.Paint(EFieldTypes.EFieldTypes_Hill, 3, 3);
            Assert.Equal(3, ctrl.Scenario.islands.Single().fields.Count);
            Assert.False(ctrl.Scenario.islands.Single().isStartupIsland);
            Assert.False(ctrl.Scenario.islands.Single().enableCoastBuild_Roads);
            Assert.False(ctrl.Scenario.islands.Single().enableInnerBuild_Roads);

            // Turning it back to water splits the island again, and neither part becomes a start
            // island.
            Editor.Paint(EFieldTypes.EFieldTypes_Water, 3, 3);
            Assert.Equal(2, ctrl.Scenario.islands.Count);
            Assert.All(ctrl.Scenario.islands, i => Assert.False(i.isStartupIsland));
        }

        /// <summary>
        /// Fields match by their whole position, also when one has none; intersections by all
        /// their positions, both ways.
        /// </summary>
        [Fact]
        public void FieldsAndIntersectionsMatchByTheirWholePosition()
        {
            ScenarioController ctrl = Editor.NewMap();
            FieldScenarioModel unplaced = new FieldScenarioModel();
            // An unplaced field matches no field of the map, but two unplaced fields are equal.
            Assert.Equal(-1, ctrl.Scenario.fields.IndexOf(unplaced));
            Assert.False(unplaced.Equals(Editor.Field(3, 3)));
            Assert.False(Editor.Field(3, 3).Equals(unplaced));
            Assert.True(unplaced.Equals(new FieldScenarioModel()));

            IntersectionScenarioModel three = new IntersectionScenarioModel();
            IntersectionScenarioModel two = new IntersectionScenarioModel();
            three.fields.AddRange(new[] { Editor.Field(2, 3).pos, Editor.Field(3, 3).pos, Editor.Field(3, 4).pos });
            two.fields.AddRange(new[] { Editor.Field(3, 4).pos, Editor.Field(3, 3).pos });
            // Intersections with two and with three positions differ in either direction. Once the
            // missing position is added they are equal, even though the positions are in a
            // different order.
            Assert.False(three.Equals(two));
            Assert.False(two.Equals(three));
            two.fields.Add(Editor.Field(2, 3).pos);
            Assert.True(three.Equals(two));
        }

        [Fact]
        public void IslandOutlineRunsAroundTheIsland()
        {
            ScenarioController ctrl = Editor.NewMap();
            Editor.Paint(EFieldTypes.EFieldTypes_Wood, 3, 3);
            var outline = IslandUtility.GetOutlinePointsForIsland(ctrl.Scenario.islands.Single(), ctrl.Scenario.fields, ctrl.Scenario.intersections);
            Vector2 center = Hexagon.GetPositionOfField(3, 3);
            // A lone field's outline is its six corners: outline point i lies at corner i + 1 from
            // the field's centre, within one unit.
            Assert.Equal(6, outline.Count);
            for (int i = 0; i < 6; i++)
            {
                Assert.True(IntersectionVisualUtil.GetPositionOfIntersection(outline[i]).Distance(center + Hexagon.GetOffsetOfCorner(i + 1)) < 1);
            }
        }

        [Fact]
        public void HarbourTurnsToTheNextLandCornerOrHasNone()
        {
            ScenarioController ctrl = Editor.NewMap();
            FieldScenarioModel harbour = Editor.Field(3, 3);
            harbour.harborOrientation = ECornerTypes.ECornerType_Bottom;
            // All neighbours are water, so all six steps fail and the result is null.
            Assert.Null(ScenarioController.GetNextPossibleHarborCorner(harbour, ctrl.Scenario.fields, true));

            // Row 2, column 3 lies on top and row 4, column 4 at bottom right of the odd field
            // 3,3; from Bottom, turning left reaches BottomRight first and turning right reaches
            // Top.
            Editor.Paint(EFieldTypes.EFieldTypes_Wood, 2, 3, 4, 4);
            Assert.Equal(ECornerTypes.ECornerType_BottomRight, ScenarioController.GetNextPossibleHarborCorner(harbour, ctrl.Scenario.fields, true));
            Assert.Equal(ECornerTypes.ECornerType_Top, ScenarioController.GetNextPossibleHarborCorner(harbour, ctrl.Scenario.fields, false));
        }

        [Fact]
        public void TreasureCountsFollowTheTreasuresBothWays()
        {
            ScenarioController ctrl = Editor.NewMap();
            ScenarioInfoModel info = ctrl.Scenario.info;
            // Three treasures with roads 1 and the other counts 0 give sum 1, so brickgrainwool
            // gets the missing 2.
            ctrl.Scenario.intersections.Take(3).ToList().ForEach(i => i.type = EIntersectionTypes.EIntersectionType_Treasure);
            info.treasures_roads = 1;
            ctrl.CheckTreasureTypeRatio();
            Assert.Equal(2u, info.treasures_brickgrainwool);

            // Now 2 + 1 + 2 + 1 = 6 for 3 treasures; the surplus of 3 empties brickgrainwool (2)
            // and roads (1), leaving devcards and tworesources as set.
            info.treasures_devcards = 2;
            info.treasures_tworesources = 1;
            ctrl.CheckTreasureTypeRatio();
            Assert.Equal(new uint[] { 0, 0, 2, 1 }, new[] { info.treasures_brickgrainwool, info.treasures_roads, info.treasures_devcards, info.treasures_tworesources });
        }
    }
}
