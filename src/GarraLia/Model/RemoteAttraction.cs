/*
 * Plain data holders with public fields and no behaviour. Together they describe a result made of
 * field values, intersections with their attraction lists, players, and prioritized building
 * projects. A building project embeds a full intersection record rather than an index.
 */
using System;
using System.Collections.Generic;

namespace GarraLia.Model
{
    class RemoteAttractionResult
    {
        public List<RemoteResultField> fields;
        public List<RemoteResultIntersection> intersections;
        public List<RemoteResultPlayer> player;
        public List<RemoteResultBuildingProject> projects;
    }

    class RemoteResultField
    {
        public UInt32 col;
        public UInt32 row;
        public int type;
        public int value;
    }

    class RemoteResultIntersection
    {
        public UInt32 col;
        public UInt32 row;
        public UInt32 corner;
        public List<Int32> attractions;
        /// <summary>
        /// A list of lists, one inner Int32 list per entry, kept separate from the flat attractions
        /// list.
        /// </summary>
        public List<List<Int32>> progressattractions;

    }

    class RemoteResultPlayer
    {
        public string name;
        public int color;
        public int slot;
    }

    class RemoteResultBuildingProject
    {
        public int player;
        public int type;
        public int priority;
        public RemoteResultIntersection intersection;
    }


    class IntersectionRemoteInformation
    {
        public List<Int32> attactions;
    }
}
