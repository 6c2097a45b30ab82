/*
 * Loads the field and UI texture atlases and indexes every sprite in them by name in static
 * collections, so drawing code anywhere can look sprites up. Initialize must succeed before
 * GetSprite returns anything. Field types map to fixed sprite names through GetFieldSpriteName.
 */
using System;
using System.Collections.Generic;
using fenrirex;

namespace GarraLia.Content
{
    public class ContentMgr
    {
        private static List<TextureAtlas> _textureAtlases = new List<TextureAtlas>();
        public static List<TextureAtlas> TextureAtlases { get { return _textureAtlases; } }

        private static Dictionary<string, Sprite> _spritesByName = new Dictionary<string, Sprite>();
        private static bool _initialized = false;

        /// <summary>
        /// Plain concatenation, so the application path needs a trailing separator for the Content
        /// folders to resolve.
        /// </summary>
        private static string ResourcePath{get { return Model.AppConfig.ApplicationPath; }}

        public static void Initialize()
        {
            // Cleared first so that a failed load leaves every lookup returning null. The
            // collections themselves are not cleared, so a repeat call re-adds the same sprite
            // names and fails on them.
            _initialized = false;

            try
            {
                AddAtlas(TextureAtlas.Load(ResourcePath + "Content/Field", "field_map.xml"));
                AddAtlas(TextureAtlas.Load(ResourcePath + "Content/UI", "ui.xml"));

                _initialized = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + " " + ex.StackTrace);
            }
        }

        private static void AddAtlas(TextureAtlas atlas)
        {
            Console.WriteLine("Atlas == null: " + (atlas==null));

            _textureAtlases.Add(atlas);

            foreach (Sprite sprite in atlas.Sprites)
            {
                // Dictionary.Add throws on a name already present, which aborts Initialize; sprite
                // names must be unique across all atlases.
                _spritesByName.Add(sprite.Name, sprite);
            }
        }

        public static Sprite GetSprite(string name)
        {
            if (!_initialized)
                return null;

            // An unknown name gives null instead of throwing.
            if (!_spritesByName.ContainsKey(name))
                return null;

            return _spritesByName[name];
        }

        public static Sprite GetFieldSprite(EFieldTypes fieldType)
        {
            return GetSprite(GetFieldSpriteName(fieldType));
        }

        private static string GetFieldSpriteName(EFieldTypes fieldType)
        {
            switch (fieldType)
            {
                case EFieldTypes.EFieldTypes_Water:     return "field_water_0";
                case EFieldTypes.EFieldTypes_Desert:    return "field_desert_0";
                case EFieldTypes.EFieldTypes_Wood:      return "field_wood_0";
                case EFieldTypes.EFieldTypes_Mountain:  return "field_mountain_0";
                case EFieldTypes.EFieldTypes_FarmLand:  return "field_farmland_0";
                case EFieldTypes.EFieldTypes_Grassland: return "field_grassland_0";
                case EFieldTypes.EFieldTypes_Hill:      return "field_hill_0";
                case EFieldTypes.EFieldTypes_Goldriver: return "field_goldriver_0";
                default:
                    // An unmapped value throws here, unlike an unknown sprite name, and the
                    // exception passes through GetFieldSprite uncaught.
                    throw new ArgumentOutOfRangeException("fieldType", "is not mapped to a valid name for a sprite");
            }
        }
    }
}
