/*
 * Edits one map field of a scenario. The constructor builds rows showing the field's current
 * shuffle flags, number, terrain, harbor and fog, and each row event writes straight into the
 * shared FieldScenarioModel. The model is held by reference, so the rest of the program sees
 * changes at once. OnChanged fires after every row event. A harbor rotation steps the orientation
 * one corner and then moves it on to a corner ScenarioController accepts; the scenario's field
 * list is kept for that check.
 */
using System;
using fenrirex;
using GarraLia.Model;
using GarraLia.Util;

namespace GarraLia.Controls.GUI
{
    public class FieldSettingsControl : DetailSettingsControl
    {
        public event EventHandler<EventArgs> OnChanged;

        /// <summary>
        /// The same object the caller passed in; edits here change it in place.
        /// </summary>
        public FieldScenarioModel fieldModel;
        public ScenarioModel scenario;
        public FieldSettingsControl(string id, FieldScenarioModel fieldModelRef, ScenarioModel scenarioRef)
            : base(id)
        {
            fieldModel = fieldModelRef;
            scenario = scenarioRef;

            AddLabelRow("name", Locale.Get("field.settings.title"));
            AddLabelCheckButtonRow("random_value", Locale.Get("field.settings.shuffledvalue"), fieldModelRef.isRandomFieldValue);
            AddLabelCheckButtonRow("random_type", Locale.Get("field.settings.shuffledtype"), fieldModelRef.isRandomFieldType);

            // Each entry's id equals the number it shows, and the list has no 7.
            var values = new System.Collections.Generic.List<TypeSelectControl.TypeDefinition>();
            values.Add(new TypeSelectControl.TypeDefinition(2, "2"));
            values.Add(new TypeSelectControl.TypeDefinition(3, "3"));
            values.Add(new TypeSelectControl.TypeDefinition(4, "4"));
            values.Add(new TypeSelectControl.TypeDefinition(5, "5"));
            values.Add(new TypeSelectControl.TypeDefinition(6, "6"));
            values.Add(new TypeSelectControl.TypeDefinition(8, "8"));
            values.Add(new TypeSelectControl.TypeDefinition(9, "9"));
            values.Add(new TypeSelectControl.TypeDefinition(10, "10"));
            values.Add(new TypeSelectControl.TypeDefinition(11, "11"));
            values.Add(new TypeSelectControl.TypeDefinition(12, "12"));
            AddLabelSignRow("value", Locale.Get("field.settings.value"), values, fieldModelRef.value);

            var fieldTypes = new System.Collections.Generic.List<TypeSelectControl.TypeDefinition>();
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_Water,    Locale.Get("field.settings.type.water")));
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_Desert,   Locale.Get("field.settings.type.desert")));
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_Wood,     Locale.Get("field.settings.type.wood")));
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_Mountain, Locale.Get("field.settings.type.mountain")));
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_FarmLand, Locale.Get("field.settings.type.farmland")));
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_Grassland,Locale.Get("field.settings.type.grassland")));
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_Hill,     Locale.Get("field.settings.type.hill")));
            fieldTypes.Add(new TypeSelectControl.TypeDefinition((int)EFieldTypes.EFieldTypes_Goldriver,Locale.Get("field.settings.type.goldriver")));
            // Enum values are cast to int as ids and Select casts them back, so the ids and enum
            // members stay in step.
            AddLabelArrowRow("types", Locale.Get("field.settings.type"), fieldTypes, (int)fieldModelRef.type);

            var harborTypes = new System.Collections.Generic.List<TypeSelectControl.TypeDefinition>();
            harborTypes.Add(new TypeSelectControl.TypeDefinition((int)EHarborTypes.EHarborType_None,     Locale.Get("field.settings.harbortype.none")));
            harborTypes.Add(new TypeSelectControl.TypeDefinition((int)EHarborTypes.EHarborType_Generic,  Locale.Get("field.settings.harbortype.generic")));
            harborTypes.Add(new TypeSelectControl.TypeDefinition((int)EHarborTypes.EHarborType_Brick,    Locale.Get("field.settings.harbortype.brick")));
            harborTypes.Add(new TypeSelectControl.TypeDefinition((int)EHarborTypes.EHarborType_Grain,    Locale.Get("field.settings.harbortype.grain")));
            harborTypes.Add(new TypeSelectControl.TypeDefinition((int)EHarborTypes.EHarborType_Ore,      Locale.Get("field.settings.harbortype.ore")));
            harborTypes.Add(new TypeSelectControl.TypeDefinition((int)EHarborTypes.EHarborType_Wood,     Locale.Get("field.settings.harbortype.wood")));
            harborTypes.Add(new TypeSelectControl.TypeDefinition((int)EHarborTypes.EHarborType_Wool,     Locale.Get("field.settings.harbortype.wool")));
            AddLabelArrowRow("harbor_type", Locale.Get("field.settings.harbortype"), harborTypes, (int)fieldModelRef.harborType);
            // The rotate row keeps no state of its own; the orientation lives only in fieldModel.
            AddLabelRotateRow("harbor_orientation", Locale.Get("field.settings.harbororientation"));

            AddLabelCheckButtonRow("fog", Locale.Get("field.settings.fog"), fieldModelRef.isFogged);
        }

        public override void RotateLeft(string id)
        {
            if (id == "harbor_orientation")
            {
                // The rotated orientation is written into the model before FitHarborCorner, which
                // reads it from fieldModel.
                fieldModel.harborOrientation = EnumUtil.EnumReverse<ECornerTypes>(fieldModel.harborOrientation);
                FitHarborCorner(true);
            }

            // Raised for any id, including ones this method does not handle.
            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }

        public override void RotateRight(string id)
        {
            if (id == "harbor_orientation")
            {
                // EnumForward is the counterpart of EnumReverse in RotateLeft, and FitHarborCorner
                // gets false so its search continues in the same direction.
                fieldModel.harborOrientation = EnumUtil.EnumForward<ECornerTypes>(fieldModel.harborOrientation);
                FitHarborCorner(false);
            }

            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Turns the harbor on, from its rotated orientation in the same direction, to the next
        /// corner with land.
        /// </summary>
        private void FitHarborCorner(bool rotateLeft)
        {
            //test if there is enough space, else use another direction (or remove the harbor)
            ECornerTypes? newCornerValue = ScenarioController.GetNextPossibleHarborCorner(fieldModel, scenario.fields, rotateLeft);
            // With no fitting corner the harbor type is cleared, while the rotated orientation
            // stays in the model.
            if (newCornerValue == null)
                fieldModel.harborType = EHarborTypes.EHarborType_None;
            else
                fieldModel.harborOrientation = (ECornerTypes)newCornerValue;
        }

        public override void Select(string id, int value)
        {
            if (id == "types")
            {
                // value arrives as the id of the chosen entry, so the cast gives back the enum
                // member used to build the list.
                fieldModel.type = (EFieldTypes)value;
            }
            else if (id == "value")
            {
                // Stored as the number itself: choosing 8 sets value to 8.
                fieldModel.value = value;
            }
            else if (id == "harbor_type")
            {
                // Only the type changes here; the orientation is not refitted.
                fieldModel.harborType = (EHarborTypes)value;
            }

            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }

        public override void Checked(string id)
        {
            // Ids not matched here change nothing but still raise OnChanged below.
            if (id == "robber")
            {
                fieldModel.robberStart = true;
            }
            else if (id == "random_value")
            {
                fieldModel.isRandomFieldValue = true;
            }
            else if (id == "random_type")
            {
                fieldModel.isRandomFieldType = true;
            }
            else if (id == "fog")
            {
                fieldModel.isFogged = true;
            }

            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }

        public override void Unchecked(string id)
        {
            // Mirrors Checked: the same ids, with each flag set to false.
            if (id == "robber")
            {
                fieldModel.robberStart = false;
            }
            else if (id == "random_value")
            {
                fieldModel.isRandomFieldValue = false;
            }
            else if (id == "random_type")
            {
                fieldModel.isRandomFieldType = false;
            }
            else if (id == "fog")
            {
                fieldModel.isFogged = false;
            }

            if (OnChanged != null)
            {
                OnChanged(this, EventArgs.Empty);
            }
        }
    }
}
