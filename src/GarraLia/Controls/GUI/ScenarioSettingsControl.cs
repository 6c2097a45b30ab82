/*
 * Builds the scenario-wide settings panel: victory-point targets for three and four players and
 * four treasure counts. Each is a select row over a fixed list of numbers, seeded from the
 * scenario info. Select writes the choice back into the shared ScenarioModel. Victory points take
 * the chosen value directly, while each treasure count moves by one step and the opposite step is
 * applied to another treasure count. That keeps the four counts' sum fixed as long as a partner
 * count is nonzero. Every Select, Checked or Unchecked call ends by raising OnChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarraLia.Model;
using GarraLia.Util;
using GarraLia.Rendering;
using fenrirex;

namespace GarraLia.Controls.GUI
{
    public class ScenarioSettingsControl : DetailSettingsControl
    {
        public IslandModel islandModel;
        public ScenarioModel scenario;

        public event EventHandler<EventArgs> OnChanged;
        
        public ScenarioSettingsControl(string id, ref ScenarioModel scenarioRef)
            : base(id)
        {
            scenario = scenarioRef;

            this.AddLabelRow("name", Locale.Get("scenario.settings.title"));

            List<TypeSelectControl.TypeDefinition> victoryPoints = new List<TypeSelectControl.TypeDefinition>();

            // Enumerable.Range(8, 8) yields 8 through 15, so both victory-point rows offer those
            // eight values.
            foreach (int i in Enumerable.Range(8, 8))
            {
                victoryPoints.Add(new TypeSelectControl.TypeDefinition(i, i.ToString()));
            }

            // The current value is cast to int to match the int values in the select list, and it
            // becomes the initial selection.
            this.AddLabelSignRow("victory_points_3sp", Locale.Get("scenario.settings.victorypoints.3"), victoryPoints, (int)scenarioRef.info.victoryPointsThreePlayer);

            List<TypeSelectControl.TypeDefinition> victoryPoints4p = new List<TypeSelectControl.TypeDefinition>();

            foreach (int i in Enumerable.Range(8, 8))
            {
                victoryPoints4p.Add(new TypeSelectControl.TypeDefinition(i, i.ToString()));
            }

            this.AddLabelSignRow("victory_points_4sp", Locale.Get("scenario.settings.victorypoints.4"), victoryPoints4p, (int)scenarioRef.info.victoryPointsFourPlayer);

            List<TypeSelectControl.TypeDefinition> twoResourcesCounts = new List<TypeSelectControl.TypeDefinition>();

            // Each treasure row offers the values 0 through 99.
            for (int i = 0; i < 100; i++)
            {
                twoResourcesCounts.Add(new TypeSelectControl.TypeDefinition(i, i.ToString()));
            }

            this.AddLabelSignRow("treasures_tworesources", Locale.Get("scenario.settings.treasure.tworesources"), twoResourcesCounts, (int)scenarioRef.info.treasures_tworesources);


            List<TypeSelectControl.TypeDefinition> roadsCounts = new List<TypeSelectControl.TypeDefinition>();

            for (int i = 0; i < 100; i++)
            {
                roadsCounts.Add(new TypeSelectControl.TypeDefinition(i, i.ToString()));
            }

            this.AddLabelSignRow("treasures_roads", Locale.Get("scenario.settings.treasure.roads"), roadsCounts, (int)scenarioRef.info.treasures_roads);

            List<TypeSelectControl.TypeDefinition> devCardsCounts = new List<TypeSelectControl.TypeDefinition>();

            for (int i = 0; i < 100; i++)
            {
                devCardsCounts.Add(new TypeSelectControl.TypeDefinition(i, i.ToString()));
            }

            this.AddLabelSignRow("treasures_devcards", Locale.Get("scenario.settings.treasure.devcards"), devCardsCounts, (int)scenarioRef.info.treasures_devcards);

            List<TypeSelectControl.TypeDefinition> brickGrainWoolCounts = new List<TypeSelectControl.TypeDefinition>();

            for (int i = 0; i < 100; i++)
            {
                brickGrainWoolCounts.Add(new TypeSelectControl.TypeDefinition(i, i.ToString()));
            }

            this.AddLabelSignRow("treasures_brickgrainwool", Locale.Get("scenario.settings.treasure.brickgrainwool"), brickGrainWoolCounts, (int)scenarioRef.info.treasures_brickgrainwool);
        }

        public override void RotateLeft(string id)
        {


        }

        public override void RotateRight(string id)
        {


        }

        /// <summary>
        /// Rows are told apart by id string, so these ids must match the ones given to
        /// AddLabelSignRow in the constructor.
        /// </summary>
        public override void Select(string id, int value)
        {
            if (id == "victory_points_3sp")
            {
                // Victory-point rows apply the whole difference in one call. The treasure rows
                // below move only a single step.
                int diff = value - (int)scenario.info.victoryPointsThreePlayer;
                scenario.info.victoryPointsThreePlayer += (uint)diff;
            }

            if (id == "victory_points_4sp")
            {
                int diff = value - (int)scenario.info.victoryPointsFourPlayer;
                scenario.info.victoryPointsFourPlayer += (uint)diff;
            }

            // Whatever value is chosen, the count moves by exactly one in that direction, so
            // choosing 7 when the count is 2 still yields 3.
            if (id == "treasures_tworesources")
            {
                int diff = value - (int)scenario.info.treasures_tworesources;

                if (diff > 0)
                {
                    scenario.info.treasures_tworesources += 1;

                    // The step is balanced against the first other count above zero, checked in
                    // the order brick-grain-wool, roads, dev cards. Example: tworesources 2 and
                    // brickgrainwool 3, choosing 3, gives 3 and 2. If all three partners are zero,
                    // only this count rises and the total grows by one.
                    if (scenario.info.treasures_brickgrainwool > 0)
                    {
                        scenario.info.treasures_brickgrainwool -= 1;
                    }
                    else if (scenario.info.treasures_roads > 0)
                    {
                        scenario.info.treasures_roads -= 1;
                    }
                    else if (scenario.info.treasures_devcards > 0)
                    {
                        scenario.info.treasures_devcards -= 1;
                    }
                }
                else if (diff < 0 && scenario.info.treasures_tworesources > 0)
                {
                    scenario.info.treasures_tworesources -= 1;

                    // The freed unit goes to the first other count already above zero, in the same
                    // order. A count at zero never receives it, and if all three are zero the
                    // total drops by one.
                    if (scenario.info.treasures_brickgrainwool > 0)
                    {
                        scenario.info.treasures_brickgrainwool += 1;
                    }
                    else if (scenario.info.treasures_roads > 0)
                    {
                        scenario.info.treasures_roads += 1;
                    }
                    else if (scenario.info.treasures_devcards > 0)
                    {
                        scenario.info.treasures_devcards += 1;
                    }
                }
            }

            // Roads follow the same one-step rule, with partners in the order brick-grain-wool,
            // two-resources, dev cards.
            if (id == "treasures_roads")
            {
                int diff = value - (int)scenario.info.treasures_roads;

                if (diff > 0)
                {
                    scenario.info.treasures_roads += 1;

                    if (scenario.info.treasures_brickgrainwool > 0)
                    {
                        scenario.info.treasures_brickgrainwool -= 1;
                    }
                    else if (scenario.info.treasures_tworesources > 0)
                    {
                        scenario.info.treasures_tworesources -= 1;
                    }
                    else if (scenario.info.treasures_devcards > 0)
                    {
                        scenario.info.treasures_devcards -= 1;
                    }
                }
                else if (diff < 0 && scenario.info.treasures_roads > 0)
                {
                    scenario.info.treasures_roads -= 1;

                    if (scenario.info.treasures_brickgrainwool > 0)
                    {
                        scenario.info.treasures_brickgrainwool += 1;
                    }
                    else if (scenario.info.treasures_tworesources > 0)
                    {
                        scenario.info.treasures_tworesources += 1;
                    }
                    else if (scenario.info.treasures_devcards > 0)
                    {
                        scenario.info.treasures_devcards += 1;
                    }
                }
            }

            // Dev cards use the partner order brick-grain-wool, roads, two-resources.
            if (id == "treasures_devcards")
            {
                int diff = value - (int)scenario.info.treasures_devcards;

                if (diff > 0)
                {
                    scenario.info.treasures_devcards += 1;

                    if (scenario.info.treasures_brickgrainwool > 0)
                    {
                        scenario.info.treasures_brickgrainwool -= 1;
                    }
                    else if (scenario.info.treasures_roads > 0)
                    {
                        scenario.info.treasures_roads -= 1;
                    }
                    else if (scenario.info.treasures_tworesources > 0)
                    {
                        scenario.info.treasures_tworesources -= 1;
                    }
                }
                else if (diff < 0 && scenario.info.treasures_devcards > 0)
                {
                    scenario.info.treasures_devcards -= 1;

                    if (scenario.info.treasures_brickgrainwool > 0)
                    {
                        scenario.info.treasures_brickgrainwool += 1;
                    }
                    else if (scenario.info.treasures_roads > 0)
                    {
                        scenario.info.treasures_roads += 1;
                    }
                    else if (scenario.info.treasures_tworesources > 0)
                    {
                        scenario.info.treasures_tworesources += 1;
                    }
                }
            }

            // Brick-grain-wool cannot be its own partner, so its order is roads, dev cards,
            // two-resources. It is the first partner for every other treasure row.
            if (id == "treasures_brickgrainwool")
            {
                int diff = value - (int)scenario.info.treasures_brickgrainwool;

                if (diff > 0)
                {
                    scenario.info.treasures_brickgrainwool += 1;

                    if (scenario.info.treasures_roads > 0)
                    {
                        scenario.info.treasures_roads -= 1;
                    }
                    else if (scenario.info.treasures_devcards > 0)
                    {
                        scenario.info.treasures_devcards -= 1;
                    }
                    else if (scenario.info.treasures_tworesources > 0)
                    {
                        scenario.info.treasures_tworesources -= 1;
                    }
                }
                else if (diff < 0 && scenario.info.treasures_brickgrainwool > 0)
                {
                    scenario.info.treasures_brickgrainwool -= 1;

                    if (scenario.info.treasures_roads > 0)
                    {
                        scenario.info.treasures_roads += 1;
                    }
                    else if (scenario.info.treasures_devcards > 0)
                    {
                        scenario.info.treasures_devcards += 1;
                    }
                    else if (scenario.info.treasures_tworesources > 0)
                    {
                        scenario.info.treasures_tworesources += 1;
                    }
                }
            }

            // OnChanged is raised after every Select, including ids that match no row and steps
            // that change nothing.
            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The constructor adds no check rows, and Checked and Unchecked change no state. They only
        /// raise OnChanged.
        /// </summary>
        public override void Checked(string id)
        {
            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }

        public override void Unchecked(string id)
        {
            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }
    }
}
