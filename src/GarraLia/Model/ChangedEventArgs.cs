/*
 * Event-argument types for ScenarioController's field, intersection and island events. Each
 * carries the model object the event concerns, set once in its constructor.
 */
using System;
using fenrirex;

namespace GarraLia.Model
{
    public class FieldChangedEventArgs : EventArgs
    {
        /// <summary>
        /// This is the controller's own model object, so handlers see its current values.
        /// </summary>
        public FieldScenarioModel Field { get; private set; }

        public FieldChangedEventArgs(FieldScenarioModel field)
        {
            Field = field;
        }
    }

    public class IntersectionChangedEventArgs : EventArgs
    {
        public IntersectionScenarioModel Intersection { get; private set; }

        public IntersectionChangedEventArgs(IntersectionScenarioModel intersection)
        {
            Intersection = intersection;
        }
    }

    public class IslandChangedEventArgs : EventArgs
    {
        public IslandModel Island { get; private set; }

        public IslandChangedEventArgs(IslandModel island)
        {
            Island = island;
        }
    }
}
