/*
 * Holds the type of one map field as a property with System.ComponentModel display attributes; a
 * new field starts as water.
 */
using System;

using fenrirex;
using System.ComponentModel;

namespace GarraLia.Model
{
    public class Field
    {
        [Category("Feldeigenschaften")]
        [DisplayName("Typ")]
        [Description("Type of the field")]
        public EFieldTypes Type { get { return _type; } set { _type = value; } }
        private EFieldTypes _type = EFieldTypes.EFieldTypes_Water;

        public Field() { }
    }
}
