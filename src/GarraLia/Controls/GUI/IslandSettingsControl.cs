/*
 * Shows one island's settings as a title row plus a start-island check row, and writes the check
 * state straight into the IslandModel passed in, which the caller keeps sharing. Checked and
 * Unchecked set or clear isStartupIsland only for the "startisland" row, then raise OnChanged. The
 * rotate and select handlers do nothing.
 */
using GarraLia.Model;
using GarraLia.Util;
using System;
using fenrirex;

namespace GarraLia.Controls.GUI
{
    public class IslandSettingsControl : DetailSettingsControl
    {
        public IslandModel islandModel;
        public ScenarioModel scenario;

        public event EventHandler<EventArgs> OnChanged;

        public IslandSettingsControl(string id, IslandModel islandModelRef, ScenarioModel scenarioRef)
            : base(id)
        {
            islandModel = islandModelRef;
            scenario = scenarioRef;

            AddLabelRow("name", Locale.Get("island.settings.title"));
            // The check row starts from the model's current flag, so the box and isStartupIsland
            // agree until the user toggles it.
            AddLabelCheckButtonRow("startisland", Locale.Get("island.settings.startisland"), islandModelRef.isStartupIsland);
        }

        public override void RotateLeft(string id)
        {


        }

        public override void RotateRight(string id)
        {

           
        }

        public override void Select(string id, int value)
        {

        }

        public override void Checked(string id)
        {
            if (id == "startisland")
            {
                islandModel.isStartupIsland = true;
            }

            // OnChanged is raised for every checked id, not just "startisland".
            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }

        public override void Unchecked(string id)
        {
            if (id == "startisland")
            {
                islandModel.isStartupIsland = false;
            }
            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }
    }
}
