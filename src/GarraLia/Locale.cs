/*
 * Holds the editor's user-facing text in two languages and returns it by string id. The static
 * constructor runs once, before first use. It picks the current language from AppConfig.Lang or,
 * when that is empty, from the operating system UI culture. It then fills one table per language
 * and checks that both tables hold exactly the same ids. Get looks an id up in the current
 * language's table and returns a visible placeholder when the language or the id has no entry; its
 * overload with arguments formats that text with String.Format. SetLocale switches the language
 * while running and writes the choice to AppConfig.Lang.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GarraLia.Model;

namespace GarraLia
{
    public static class Locale
    {
        /// <summary>
        /// Maps a language code ("de" or "en") to that language's table of id to text; only the
        /// static constructor fills it.
        /// </summary>
        private static Dictionary<String, Dictionary<String, String>> _localeTable;
        /// <summary>
        /// Code of the language Get reads from; it starts as "en" and the static constructor
        /// replaces it with the stored or detected language.
        /// </summary>
        private static String _currentLang;
        /// <summary>
        /// Read-only; changing the language goes through SetLocale, which keeps AppConfig.Lang in
        /// step.
        /// </summary>
        public static String CurrentLang
        {
            get{ return _currentLang; }
        }

        /// <summary>
        /// Two-step lookup: first the language table, then the id inside it. For example, with "en"
        /// current, Get("fileoption.save") returns "Save", while Get("nosuchid") returns "_ID:
        /// 'nosuchid' NOT FOUND_". A missing id therefore shows up as text in the UI instead of
        /// raising an exception.
        /// </summary>
        public static String Get(String id)
        {
            // Reached when SetLocale was given a code that has no table, such as "fr".
            if(!_localeTable.ContainsKey(_currentLang)){
                return "_CURRENT LANG NOT FOUND_";
            }
            if(!_localeTable[_currentLang].ContainsKey(id)){
                return "_ID: '"+id+"' NOT FOUND_";
            }
            return _localeTable[_currentLang][id];
        }
        /// <summary>
        /// Looks the template up first, then fills its {0}-style slots. For example,
        /// Get("message.execnotfound", "game.exe") in English gives "game.exe not found."
        /// String.Format throws FormatException when the template names a slot index with no
        /// matching argument, so callers must pass as many values as the template uses.
        /// </summary>
        public static String Get(String id, params Object[] content)
        {
            return String.Format(Get(id), content);
        }
        /// <summary>
        /// Does not check lang against the tables. An unknown code is accepted and makes every Get
        /// return "_CURRENT LANG NOT FOUND_" until a known code is set.
        /// </summary>
        public static void SetLocale(String lang)
        {
            _currentLang = lang;
            // AppConfig.Lang is the value the static constructor reads first when choosing the
            // starting language.
            AppConfig.Lang = _currentLang;
        }

        /// <summary>
        /// Runs once, before the first access to any Locale member. The order matters: the language
        /// is chosen before the tables exist, which works because choosing only stores a code. The
        /// tables are added next, and FindMissingLocale runs last because it needs every table
        /// present. An exception thrown here, such as a missing key or a duplicate Add, reaches
        /// callers as a TypeInitializationException and leaves Locale unusable for the rest of the
        /// process.
        /// </summary>
        static Locale()
        {
            _localeTable = new Dictionary<string, Dictionary<string, string>>();
            // Default that stays only if neither branch below replaces it.
            _currentLang = "en";
            
            // An empty AppConfig.Lang means no language has been stored. In that case the detected
            // language goes through SetLocale, which also writes it to AppConfig.Lang. A non-empty
            // stored value is used as is, with no check that a table exists for it.
            if (AppConfig.Lang != "")
            {
                _currentLang = AppConfig.Lang;
            }
            else
            {
                SetLocale(GetUserLocale());
            }

            // Each Add method registers its table under a fixed code. Calling either one a second
            // time would make Dictionary.Add throw ArgumentException for the repeated language
            // key.
            AddGermanLocale();
            AddEnglishLocale();

            // Validates the finished tables, so an id present in one language but not the other
            // fails at startup instead of rendering a placeholder later.
            FindMissingLocale();
        }
        /// <summary>
        /// Reduces the OS UI culture to one of the two codes that have tables.
        /// </summary>
        private static String GetUserLocale()
        {
            // TwoLetterISOLanguageName gives only the language part, so a German culture from any
            // region yields "de".
            String lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            lang = lang.Substring(0, 2);

            // Any other language falls back to English; for example, a French UI culture gives
            // "fr", which becomes "en".
            if(lang != "en" && lang != "de"){
                lang = "en";
            }
            return lang;
        }

        #region Add Locale Methods
        /// <summary>
        /// Builds the German table. Each id may appear only once, because Dictionary.Add throws
        /// ArgumentException on a repeated key. The set of ids must match AddEnglishLocale exactly,
        /// or FindMissingLocale throws.
        /// </summary>
        private static void AddGermanLocale()
        {
            #region GERMAN
            Dictionary<String, String> lang = new Dictionary<string, string>();
            lang.Add("tooltip.editorhelp", "Die Hilfe zum Editor öffnen");
            lang.Add("tooltip.enlang", "Editor auf englisch schalten.");
            lang.Add("tooltip.delang", "Editor auf deutsch schalten.");
            
            lang.Add("message.save.title", "Speichern");
            lang.Add("message.save.overwriteconfirmation", "Möchtest du das vorhandene Szenario überschreiben?");
            lang.Add("message.save.error", "Fehler beim Speichern.");
            // The {0} slot is filled by the formatting Get overload. The English entry must use
            // the same slot numbers so that one call works in both languages.
            lang.Add("message.execnotfound", "{0} wurde nicht gefunden.");

            lang.Add("field.settings.title", "Feldeigenschaften");
            lang.Add("field.settings.shuffledvalue", "Gemischter Wert");
            lang.Add("field.settings.shuffledtype", "Gemischter Typ");
            lang.Add("field.settings.value", "Wert");
            lang.Add("field.settings.type", "Typ");
            lang.Add("field.settings.type.water", "Wasser");
            lang.Add("field.settings.type.desert", "Wüste");
            lang.Add("field.settings.type.wood", "Wald");
            lang.Add("field.settings.type.mountain", "Gebirge");
            lang.Add("field.settings.type.farmland", "Ackerland");
            lang.Add("field.settings.type.grassland", "Weideland");
            lang.Add("field.settings.type.hill", "Hügelland");
            lang.Add("field.settings.type.goldriver", "Goldfluss");
            lang.Add("field.settings.harbortype", "Hafentyp");
            lang.Add("field.settings.harbortype.none", "Kein");
            lang.Add("field.settings.harbortype.generic", "Alle");
            lang.Add("field.settings.harbortype.brick", "Lehm");
            lang.Add("field.settings.harbortype.grain", "Getreide");
            lang.Add("field.settings.harbortype.ore", "Erz");
            lang.Add("field.settings.harbortype.wood", "Holz");
            lang.Add("field.settings.harbortype.wool", "Wolle");
            lang.Add("field.settings.harbororientation", "Hafenorientierung");
            lang.Add("field.settings.fog", "Nebelfeld");

            lang.Add("fileoption.new", "Neu");
            lang.Add("fileoption.load", "Laden");
            lang.Add("fileoption.save", "Speichern");
            lang.Add("fileoption.publish", "Veröffentlichen");
            lang.Add("fileoption.settings", "Einstellungen");
            lang.Add("fileoption.play", "Spielen");

            lang.Add("island.settings.title", "Inseleigenschaften");
            lang.Add("island.settings.startisland", "Startinsel");

            lang.Add("scenario.settings.title", "Szenarioeigenschaften");
            lang.Add("scenario.settings.victorypoints.3", "Siegpunkte (3 Sp)");
            lang.Add("scenario.settings.victorypoints.4", "Siegpunkte (4 Sp)");
            lang.Add("scenario.settings.treasure.tworesources", "Schätze mit zwei Rohstoffen");
            lang.Add("scenario.settings.treasure.roads", "Schätze mit Straßen");
            lang.Add("scenario.settings.treasure.devcards", "Schätze mit Entwicklungskarten");
            lang.Add("scenario.settings.treasure.brickgrainwool", "Schätze m. Lehm/Getr./Wolle");

            lang.Add("terraintoolbar.button.tooltip.randomfieldtype", "Feld beim Start innerhalb der Insel mit anderen Feldern mischen.");
            lang.Add("terraintoolbar.button.tooltip.fog", "Feld mit Nebel verstecken");
            lang.Add("terraintoolbar.button.tooltip.water", "Wasser platzieren");
            lang.Add("terraintoolbar.button.tooltip.goldriver", "Goldflüsse platzieren");
            lang.Add("terraintoolbar.button.tooltip.mountain", "Gebirge platzieren");
            lang.Add("terraintoolbar.button.tooltip.desert", "Wüste platzieren");
            lang.Add("terraintoolbar.button.tooltip.wood", "Wälder platzieren");
            lang.Add("terraintoolbar.button.tooltip.farmland", "Ackerland platzieren");
            lang.Add("terraintoolbar.button.tooltip.hill", "Hügel platzieren");
            lang.Add("terraintoolbar.button.tooltip.grassland", "Weide platzieren");

            lang.Add("toolbar.button.tooltip.treasure", "Schatztruhen verteilen");
            lang.Add("toolbar.button.tooltip.valuechip", "Feldwerte verteilen");
            lang.Add("toolbar.button.tooltip.terrain", "Feldtypen verteilen");
            lang.Add("toolbar.button.tooltip.selectisland", "Eine Insel markieren");
            lang.Add("toolbar.button.tooltip.select", "Ein Feld markieren");

            lang.Add("valuechiptoolbar.button.tooltip.randomfieldvalue", "Felder bestimmen deren Wert gemischt wird.");
            lang.Add("valuechiptoolbar.button.tooltip.value", "Felder bestimmen deren Wert {0} ist.");

            lang.Add("loadscenariowindow.title", "Szenario Laden");
            lang.Add("loadscenariowindow.label.description", "Beschreibung");

            lang.Add("newscenariowindow.label.name", "Name:");
            lang.Add("newscenariowindow.label.size", "Größe:");
            lang.Add("newscenariowindow.label.description", "Beschreibung:");

            lang.Add("newscenariowindow.label.title", "Neues Szenario");
            lang.Add("newscenariowindow.text.defaultscenarioname", "Mein Szenario");
            lang.Add("newscenariowindow.label.seafarerexpansion", "Seefahrer Erweiterung");
            lang.Add("newscenariowindow.label.cakexpansion", "Städte und Ritter Erweiterung");
            lang.Add("newscenariowindow.text.defaultscenariodesc", "Dies ist die Beschreibung von meinem neuen \"Die Siedler von Cyrevio\" Szenario.");
            lang.Add("newscenariowindow.message.title", "Neues Szenario");
            // These two messages expect one argument, the length limit, passed through the
            // formatting Get overload.
            lang.Add("newscenariowindow.message.minlength", "Der Name eines Szenarios muss mindestens {0} Zeichen lang sein.");
            lang.Add("newscenariowindow.message.maxlength", "Der Name eines Szenarios darf nicht mehr als {0} Zeichen lang sein.");

            lang.Add("publishscenariowindow.title", "Veröffentlichen");
            lang.Add("publishscenariowindow.label.username", "Benutzername:");
            lang.Add("publishscenariowindow.label.password", "Kennwort:");
            lang.Add("publishscenariowindow.button.tooltip.register", "Zur Registrierung deines Kontos wirst du auf die Webseite weitergeleitet.");
            lang.Add("publishscenariowindow.button.register", "Anmelden");
            lang.Add("publishscenariowindow.message.upload.title", "Veröffentlichen");
            lang.Add("publishscenariowindow.message.upload.success", "Das Hochladen war erfolgreich. Deine Karte wird jetzt geprüft.");
            lang.Add("publishscenariowindow.message.upload.fail.invaliduser", "Dein Benutzername oder Kennwort ist falsch.");
            lang.Add("publishscenariowindow.message.upload.fail.invalidbinary", "Es gab ein Problem beim Hochladen des Szenarios. Bitte versuche es erneut.");
            lang.Add("publishscenariowindow.message.upload.fail.invalidimage", "Es gab ein Problem beim Hochladen des Szenarios. Bitte versuche es erneut.");
            lang.Add("publishscenariowindow.message.upload.fail.guidtaken", "Dieses Szenario wurde von einem anderen Benutzer erstellt.");
            lang.Add("publishscenariowindow.message.upload.fail.flooding", "Du hast das Zeitlimit erreicht indem Szenarien hochgeladen werden können. Bitte versuche es später erneut.");
            lang.Add("publishscenariowindow.message.upload.fail.noconnection", "Die Verbindung zum Server konnte nicht hergestellt werden.");
            lang.Add("publishscenariowindow.message.upload.fail.else", "Ein Fehler ist aufgetreten: '{0}'.");

            lang.Add("scenariosettingswindow.label.title", "Einstellungen");
            lang.Add("scenariosettingswindow.message.title", "Szenario bearbeiten");

            lang.Add("scenario.validation.requiredfields", "Es müssen mindestens {0} bebaubare Felder platziert werden.");
            // The \n inside the text produces a line break in the shown message.
            lang.Add("scenario.validation.startupisland", "Es muss mindestens eine Insel für den Start ausgewählt werden.\nIn der Summe müssen mindestens 7 Felder in der Startphase bebaubar sein.");
            lang.Add("scenario.validation.filename", "Der Name des Szenarios ist ungültig. Bitte verwende keine Sonderzeichen, sondern nur Buchstaben,\n Zahlen und Leerzeichen.");

            // Registered under "de", the code that GetUserLocale returns for German.
            _localeTable.Add("de", lang);
            #endregion
        }
        /// <summary>
        /// Builds the English table with the same ids as the German one; the same rules on unique
        /// ids and matching {0} slots apply.
        /// </summary>
        private static void AddEnglishLocale()
        {
            #region ENGLISH
            Dictionary<String, String> lang = new Dictionary<string, string>();

            lang.Add("tooltip.editorhelp", "Open editor help");
            lang.Add("tooltip.enlang", "Set editor language to english.");
            lang.Add("tooltip.delang", "Set editor language to german.");

            lang.Add("message.save.title", "Save");
            lang.Add("message.save.overwriteconfirmation", "Do you want to overwrite the existing scenario?");
            lang.Add("message.save.error", "Error during saving.");
            lang.Add("message.execnotfound", "{0} not found.");

            lang.Add("field.settings.title", "Field settings");
            lang.Add("field.settings.shuffledvalue", "Shuffled value");
            lang.Add("field.settings.shuffledtype", "Shuffled type");
            lang.Add("field.settings.value", "Value");
            lang.Add("field.settings.type", "Type");
            lang.Add("field.settings.type.water", "Water");
            lang.Add("field.settings.type.desert", "Desert");
            lang.Add("field.settings.type.wood", "Forest");
            lang.Add("field.settings.type.mountain", "Mountain");
            lang.Add("field.settings.type.farmland", "Fields");
            lang.Add("field.settings.type.grassland", "Pasture");
            lang.Add("field.settings.type.hill", "Hills");
            lang.Add("field.settings.type.goldriver", "Goldriver");
            lang.Add("field.settings.harbortype", "Harbor type");
            lang.Add("field.settings.harbortype.none", "None");
            lang.Add("field.settings.harbortype.generic", "Generic");
            lang.Add("field.settings.harbortype.brick", "Brick");
            lang.Add("field.settings.harbortype.grain", "Grain");
            lang.Add("field.settings.harbortype.ore", "Ore");
            lang.Add("field.settings.harbortype.wood", "Lumber");
            lang.Add("field.settings.harbortype.wool", "Wool");
            lang.Add("field.settings.harbororientation", "Harbor orientation");
            lang.Add("field.settings.fog", "Fogged field");

            lang.Add("fileoption.new", "New");
            lang.Add("fileoption.load", "Load");
            lang.Add("fileoption.save", "Save");
            lang.Add("fileoption.publish", "Publish");
            lang.Add("fileoption.settings", "Settings");
            lang.Add("fileoption.play", "Play");

            lang.Add("island.settings.title", "Island settings");
            lang.Add("island.settings.startisland", "Startup island");

            lang.Add("scenario.settings.title", "Szenario settings");
            lang.Add("scenario.settings.victorypoints.3", "Victory points (3 Pl)");
            lang.Add("scenario.settings.victorypoints.4", "Victory points (4 Pl)");
            lang.Add("scenario.settings.treasure.tworesources", "Treasure with two resources");
            lang.Add("scenario.settings.treasure.roads", "Treasure with roads");
            lang.Add("scenario.settings.treasure.devcards", "Treasure with development cards");
            lang.Add("scenario.settings.treasure.brickgrainwool", "Treasure with brick/grain/wool");

            lang.Add("terraintoolbar.button.tooltip.randomfieldtype", "Shuffle the field within the island.");
            lang.Add("terraintoolbar.button.tooltip.fog", "Hide field in fog");
            lang.Add("terraintoolbar.button.tooltip.water", "Place water");
            lang.Add("terraintoolbar.button.tooltip.goldriver", "Place goldriver");
            lang.Add("terraintoolbar.button.tooltip.mountain", "Place mountain");
            lang.Add("terraintoolbar.button.tooltip.desert", "Place desert");
            lang.Add("terraintoolbar.button.tooltip.wood", "Place forest");
            lang.Add("terraintoolbar.button.tooltip.farmland", "Place fields");
            lang.Add("terraintoolbar.button.tooltip.hill", "Place hills");
            lang.Add("terraintoolbar.button.tooltip.grassland", "Place pasture");

            lang.Add("toolbar.button.tooltip.treasure", "Distribute treasures");
            lang.Add("toolbar.button.tooltip.valuechip", "Distribute field values");
            lang.Add("toolbar.button.tooltip.terrain", "Distribute field types");
            lang.Add("toolbar.button.tooltip.selectisland", "Select islands");
            lang.Add("toolbar.button.tooltip.select", "Select fields");

            lang.Add("valuechiptoolbar.button.tooltip.randomfieldvalue", "Mark shuffled field values.");
            // Needs one value; for example, passing 6 gives "Field with value of 6.".
            lang.Add("valuechiptoolbar.button.tooltip.value", "Field with value of {0}.");

            lang.Add("loadscenariowindow.title", "Load scenario");
            lang.Add("loadscenariowindow.label.description", "Description");

            lang.Add("newscenariowindow.label.name", "Name:");
            lang.Add("newscenariowindow.label.size", "Size:");
            lang.Add("newscenariowindow.label.description", "Description:");

            lang.Add("newscenariowindow.label.title", "New scenario");
            lang.Add("newscenariowindow.text.defaultscenarioname", "My scenario");
            lang.Add("newscenariowindow.label.seafarerexpansion", "Seafarer expansion");
            lang.Add("newscenariowindow.label.cakexpansion", "Cities and Knights expansion");
            lang.Add("newscenariowindow.text.defaultscenariodesc", "This is the description of my \" Cyrevio\" scenario.");
            lang.Add("newscenariowindow.message.title", "New scenario");
            lang.Add("newscenariowindow.message.minlength", "The name of the scenario should be at least {0} characters long.");
            lang.Add("newscenariowindow.message.maxlength", "The name of the scenario should be at not longer than {0} characters.");

            lang.Add("publishscenariowindow.title", "Publish");
            lang.Add("publishscenariowindow.label.username", "Username:");
            lang.Add("publishscenariowindow.label.password", "Password:");
            lang.Add("publishscenariowindow.button.tooltip.register", "You will be redirected to the website to register your account.");
            lang.Add("publishscenariowindow.button.register", "Register");
            lang.Add("publishscenariowindow.message.upload.title", "Publish");
            lang.Add("publishscenariowindow.message.upload.success", "The upload was successful. It will be now reviewed.");
            lang.Add("publishscenariowindow.message.upload.fail.invaliduser", "Your username or password is wrong.");
            lang.Add("publishscenariowindow.message.upload.fail.invalidbinary", "There was a problem during the upload of your scenario. Please try again.");
            lang.Add("publishscenariowindow.message.upload.fail.invalidimage", "There was a problem during the upload of your scenario. Please try again.");
            lang.Add("publishscenariowindow.message.upload.fail.guidtaken", "This scenario was created by another player.");
            lang.Add("publishscenariowindow.message.upload.fail.flooding", "You have to wait until you can upload the next scenario. Please try again in a couple of minutes.");
            lang.Add("publishscenariowindow.message.upload.fail.noconnection", "Could not establish connection to the server.");
            lang.Add("publishscenariowindow.message.upload.fail.else", "An error occurred: '{0}'.");

            lang.Add("scenariosettingswindow.label.title", "Settings");
            lang.Add("scenariosettingswindow.message.title", "Edit scenario");

            lang.Add("scenario.validation.requiredfields", "You have to place at least {0} constructable fields.");
            lang.Add("scenario.validation.startupisland", "You have to choose at least one startup island\n with at least 7 constructable fields during the start phase.");
            lang.Add("scenario.validation.filename", "The name is not valid. Please use only characters, numbers and spaces.");

            // Registered under "en", which is also the default and the fallback code.
            _localeTable.Add("en", lang);
            #endregion
        }
        /// <summary>
        /// Makes two passes over all tables. The first collects the union of every id found in any
        /// language. The second requires each language to contain every id in that union. For
        /// example, if "de" had an id "x" that "en" lacked, the union holds "x" and the second pass
        /// throws "The lang en does not contain the key x". Only the first missing id found is
        /// reported.
        /// </summary>
        private static void FindMissingLocale()
        {
            List<String> keys = new List<String>();
            foreach (KeyValuePair<String,Dictionary<String,String>> lang in _localeTable)
            {
                foreach (KeyValuePair<String,String> content in lang.Value)
                {
                    // The Contains check keeps the union free of duplicates, since the same id
                    // normally appears in every language.
                    if(!keys.Contains(content.Key)){
                        keys.Add(content.Key);
                    }
                }
            }
            foreach (KeyValuePair<String, Dictionary<String, String>> lang in _localeTable)
            {
                foreach (String key in keys)
                {
                    if (!lang.Value.ContainsKey(key))
                    {
                        // Thrown from inside the static constructor, so a gap stops Locale from
                        // initializing instead of reaching the UI as a placeholder.
                        throw new Exception("The lang " + lang.Key + " does not contain the key " + key);
                    }
                }
            }
        }

        #endregion
    }
}
