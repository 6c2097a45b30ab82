/*
 * Converts a SelectionModes value to EFieldTypes by its underlying numeric value; FieldSelection
 * has no field type and throws instead.
 */
using System;

using fenrirex;

namespace GarraLia.Controls
{
    public class SelectionMode
    {
        public static EFieldTypes ToFieldModelType(SelectionModes mode)
        {
            if (mode == SelectionModes.FieldSelection)
            {
                // Exception
                throw new Exception("Not convertable");
            }
            else
            {
                return (EFieldTypes)mode;
            }
        }
    }
}
