/*
 * Keeps the scenario being edited and turns every edit into events. Model changes come in through
 * the CallOn methods, which first redo derived data (islands after a field change, treasure counts
 * after an intersection change) and then notify listeners. Initialize builds a water grid with its
 * three-field intersections. GetFieldAtCorner is the hex-neighbour lookup used by grid building,
 * island search and harbour turning. Save checks the editor's rules, then writes the protobuf file
 * and a map picture through the shared RenderContext. A static block keeps the last data read from
 * a running game's remote debug connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using fenrirex;
using GarraLia.Rendering;
using GarraLia.Remote;
using GarraLia.Util;

namespace GarraLia.Model
{
    /// <summary>
    /// Hält das Szenario, das gerade bearbeitet wird, und meldet jede Änderung über seine Events,
    /// damit Views und GUI sich neu aufbauen.
    /// </summary>
    public class ScenarioController
    {
        #region Properties

        /// <summary>
        /// The controller made last.
        /// </summary>
        public static ScenarioController Instance { get; private set; }

        /// <summary>
        /// A field and not a property, because EditorGUI passes it by ref.
        /// </summary>
        public ScenarioModel Scenario;

        /// <summary>
        /// Both read Scenario.info, so they follow whichever scenario Initialize or Load put in
        /// place.
        /// </summary>
        public uint Cols { get { return Scenario.info.columns; } }
        public uint Rows { get { return Scenario.info.rows; } }

        /// <summary>
        /// Both counts apply to non-water fields; Save refuses a scenario below them.
        /// </summary>
        private const int REQUIRED_FIELDS = 7;
        private const int REQUIRED_STARTUP_ISLAND_FIELDS = 7;

        #endregion

        #region Constructor

        /// <summary>
        /// No fields are added here; the grid stays empty until Initialize or Load.
        /// </summary>
        public ScenarioController()
        {
            Scenario = new ScenarioModel();
            Scenario.info = new ScenarioInfoModel();
            Instance = this;
        }

        #endregion

        #region Events

        /// <summary>
        /// Each event is raised only through its CallOn method, which does nothing when no handler
        /// is attached.
        /// </summary>
        public event EventHandler<FieldChangedEventArgs> OnFieldAdded;
        public event EventHandler<FieldChangedEventArgs> OnFieldRemoved;
        public event EventHandler<FieldChangedEventArgs> OnFieldChanged;
        public event EventHandler<IntersectionChangedEventArgs> OnIntersectionAdded;
        public event EventHandler<IntersectionChangedEventArgs> OnIntersectionChanged;
        public event EventHandler<IslandChangedEventArgs> OnIslandChanged;
        public event EventHandler<EventArgs> OnInitialized;
        public event EventHandler<EventArgs> OnClear;
        public event EventHandler<EventArgs> OnLoaded;
        public event EventHandler<EventArgs> OnIslandsRecalculated;
        public event EventHandler<EventArgs> OnScenarioChanged;
        public event EventHandler<EventArgs> OnSaveOverwrite;

        public void CallOnFieldAdded(FieldScenarioModel field)
        {
            if (OnFieldAdded != null)
                OnFieldAdded(this, new FieldChangedEventArgs(field));
        }

        public void CallOnFieldRemoved(FieldScenarioModel field)
        {
            if (OnFieldRemoved != null)
                OnFieldRemoved(this, new FieldChangedEventArgs(field));
        }

        /// <summary>
        /// A field that turned to or from water joins or splits islands, so they are calculated
        /// again before the change is reported.
        /// </summary>
        public void CallOnFieldChanged(FieldScenarioModel field)
        {
            // Islands are rebuilt and announced before OnFieldChanged, so OnFieldChanged handlers
            // already see the new islands.
            CalculateIslands();
            CallOnIslandsRecalculated();

            if (OnFieldChanged != null)
                OnFieldChanged(this, new FieldChangedEventArgs(field));
        }

        public void CallOnIntersectionAdded(IntersectionScenarioModel intersection)
        {
            if (OnIntersectionAdded != null)
                OnIntersectionAdded(this, new IntersectionChangedEventArgs(intersection));
        }

        /// <summary>
        /// A treasure placed or taken away changes the number the treasure counts must reach.
        /// </summary>
        public void CallOnIntersectionChanged(IntersectionScenarioModel intersection)
        {
            // CheckTreasureTypeRatio may raise OnScenarioChanged before OnIntersectionChanged goes
            // out.
            CheckTreasureTypeRatio();

            if (OnIntersectionChanged != null)
                OnIntersectionChanged(this, new IntersectionChangedEventArgs(intersection));
        }

        public void CallOnIslandChanged(IslandModel island)
        {
            if (OnIslandChanged != null)
                OnIslandChanged(this, new IslandChangedEventArgs(island));
        }

        public void CallOnInitialized()
        {
            if (OnInitialized != null)
                OnInitialized(this, EventArgs.Empty);
        }

        public void CallOnClear()
        {
            if (OnClear != null)
                OnClear(this, EventArgs.Empty);
        }

        public void CallOnLoaded()
        {
            if (OnLoaded != null)
                OnLoaded(this, EventArgs.Empty);
        }

        public void CallOnIslandsRecalculated()
        {
            if (OnIslandsRecalculated != null)
                OnIslandsRecalculated(this, EventArgs.Empty);
        }

        public void CallOnScenarioChanged()
        {
            if (OnScenarioChanged != null)
                OnScenarioChanged(this, EventArgs.Empty);
        }

        public void CallOnSaveOverwrite()
        {
            if (OnSaveOverwrite != null)
                OnSaveOverwrite(this, EventArgs.Empty);
        }

        #endregion

        #region Initialize / Clear

        /// <summary>
        /// Erstellt ein neues Szenario aus Wasserfeldern mit allen Kreuzungen, an denen drei Felder
        /// zusammenstoßen.
        /// </summary>
        public void Initialize(uint cols, uint rows)
        {
            // A fresh model replaces the old one instead of being cleared, so nothing of the
            // previous scenario carries over, and OnClear is not raised.
            Scenario = new ScenarioModel();
            Scenario.info = new ScenarioInfoModel();
            Scenario.info.columns = cols;
            Scenario.info.rows = rows;
            Scenario.info.guid = Guid.NewGuid().ToString();
            Scenario.info.creationDate = DateTime.Now.Ticks;

            // Field ids run in row-major order, id = row * cols + col; for example, row 1, col 2
            // of a 5-column grid gets 7. OnFieldAdded fires for each field while the grid is still
            // filling, before any intersection exists.
            uint id = 0;
            for (uint row = 0; row < rows; row++)
            {
                for (uint col = 0; col < cols; col++)
                {
                    FieldScenarioModel field = new FieldScenarioModel();
                    field.id = id++;
                    field.pos = new FieldPositionModel() { row = row, col = col };
                    Scenario.fields.Add(field);
                    CallOnFieldAdded(field);
                }
            }

            // Every corner belongs to one field as its right corner (with the fields to the top
            // right and bottom right) or as its left corner (top left and bottom left).
            id = 0;
            foreach (FieldScenarioModel field in Scenario.fields)
            {
                AddIntersection(field, ECornerTypes.ECornerType_TopRight, ECornerTypes.ECornerType_BottomRight, ref id);
                AddIntersection(field, ECornerTypes.ECornerType_TopLeft, ECornerTypes.ECornerType_BottomLeft, ref id);
            }

            // On an all-water grid this leaves no islands, and OnIslandsRecalculated is not raised
            // here, only the two events below.
            CalculateIslands();

            CallOnInitialized();
            CallOnScenarioChanged();
        }

        /// <summary>
        /// Adds the corner shared by field and its neighbours on sides first and second. An edge
        /// corner with fewer than three fields is skipped without using an id, so intersection ids
        /// stay consecutive. In a 2 x 2 grid only two corners qualify: the left corner of the odd
        /// field at row 0, col 1 (with 0,0 and 1,0) and the right corner of the field at row 1, col
        /// 0 (with 0,1 and 1,1).
        /// </summary>
        private void AddIntersection(FieldScenarioModel field, ECornerTypes first, ECornerTypes second, ref uint id)
        {
            FieldScenarioModel a = GetFieldAtCorner(field, first, Scenario.fields);
            FieldScenarioModel b = GetFieldAtCorner(field, second, Scenario.fields);
            if (a == null || b == null)
            {
                return;
            }

            IntersectionScenarioModel intersection = new IntersectionScenarioModel();
            intersection.id = id++;
            intersection.fields.Add(field.pos);
            intersection.fields.Add(a.pos);
            intersection.fields.Add(b.pos);
            Scenario.intersections.Add(intersection);
            CallOnIntersectionAdded(intersection);
        }

        /// <summary>
        /// Empties the current model's lists in place but keeps Scenario.info, and raises only
        /// OnClear, not OnScenarioChanged.
        /// </summary>
        public void Clear()
        {
            Scenario.fields.Clear();
            Scenario.intersections.Clear();
            Scenario.islands.Clear();
            CallOnClear();
        }

        #endregion

        #region Neighbours

        /// <summary>
        /// Liefert das Feld hinter der Seite [corner] oder null am Rand. Ungerade Spalten liegen
        /// eine halbe Feldhöhe tiefer.
        /// </summary>
        public static FieldScenarioModel GetFieldAtCorner(FieldScenarioModel field, ECornerTypes corner, List<FieldScenarioModel> fields)
        {
            // Row and column are widened to long so that row 0 minus 1 becomes -1 instead of
            // wrapping round as a uint; such a position matches no field and the result is null.
            // For example, the even field at row 3, col 2 has its top-right neighbour at row 2,
            // col 3, while the odd field at row 3, col 3 has it at row 3, col 4.
            long row = field.pos.row;
            long col = field.pos.col;
            bool odd = col % 2 == 1;

            switch (corner)
            {
                case ECornerTypes.ECornerType_Top:
                    row -= 1;
                    break;
                case ECornerTypes.ECornerType_Bottom:
                    row += 1;
                    break;
                case ECornerTypes.ECornerType_TopRight:
                    row += odd ? 0 : -1;
                    col += 1;
                    break;
                case ECornerTypes.ECornerType_BottomRight:
                    row += odd ? 1 : 0;
                    col += 1;
                    break;
                case ECornerTypes.ECornerType_TopLeft:
                    row += odd ? 0 : -1;
                    col -= 1;
                    break;
                case ECornerTypes.ECornerType_BottomLeft:
                    row += odd ? 1 : 0;
                    col -= 1;
                    break;
            }

            // A linear search over the whole list, so each call is one pass over all fields. A
            // corner value not handled by the switch leaves the position unchanged, so the field
            // itself is found.
            foreach (FieldScenarioModel f in fields)
            {
                if (f.pos.row == row && f.pos.col == col)
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Beginning at the harbour's orientation and turning as RotateLeft (true) or RotateRight
        /// (false) does, the first corner that faces a non-water field; null when none does.
        /// </summary>
        public static ECornerTypes? GetNextPossibleHarborCorner(FieldScenarioModel field, List<FieldScenarioModel> fields, bool rotateLeft)
        {
            // The current orientation is tested first, so a harbour that already faces land keeps
            // its corner; six steps test each corner once. With land only on top and at bottom
            // right of the odd field 3,3 and orientation Bottom, turning left gives BottomRight
            // and turning right gives Top.
            ECornerTypes corner = field.harborOrientation;
            for (int i = 0; i < 6; i++)
            {
                FieldScenarioModel neighbour = GetFieldAtCorner(field, corner, fields);
                if (neighbour != null && neighbour.type != EFieldTypes.EFieldTypes_Water)
                {
                    return corner;
                }
                corner = rotateLeft ? EnumUtil.EnumReverse<ECornerTypes>(corner) : EnumUtil.EnumForward<ECornerTypes>(corner);
            }
            return null;
        }

        #endregion

        #region Islands

        /// <summary>
        /// Islands are the connected groups of non-water fields. A new island takes its rules from
        /// the old island it overlaps, so a start-island choice survives painting.
        /// </summary>
        private void CalculateIslands()
        {
            // The old list is copied before clearing so the previous islands are still there to
            // pass their settings on below.
            List<IslandModel> oldIslands = new List<IslandModel>(Scenario.islands);
            Scenario.islands.Clear();

            // This is a breadth-first flood fill. A field is marked visited when it is queued, not
            // when it is dequeued, so no field is queued twice and each non-water field ends up in
            // exactly one island.
            HashSet<FieldScenarioModel> visited = new HashSet<FieldScenarioModel>();
            uint id = 0;
            foreach (FieldScenarioModel start in Scenario.fields)
            {
                if (start.type == EFieldTypes.EFieldTypes_Water || visited.Contains(start))
                {
                    continue;
                }

                IslandModel island = new IslandModel();
                // Island ids restart at 0 on every run and follow the order of the fields list, so
                // an island's id can change when another island before it appears or disappears.
                island.id = id++;
                Queue<FieldScenarioModel> queue = new Queue<FieldScenarioModel>();
                queue.Enqueue(start);
                visited.Add(start);
                while (queue.Count > 0)
                {
                    FieldScenarioModel field = queue.Dequeue();
                    island.fields.Add(new FieldPositionModel() { row = field.pos.row, col = field.pos.col });
                    foreach (ECornerTypes corner in Enum.GetValues(typeof(ECornerTypes)))
                    {
                        FieldScenarioModel neighbour = GetFieldAtCorner(field, corner, Scenario.fields);
                        if (neighbour != null && neighbour.type != EFieldTypes.EFieldTypes_Water && !visited.Contains(neighbour))
                        {
                            visited.Add(neighbour);
                            queue.Enqueue(neighbour);
                        }
                    }
                }

                // The first old island sharing any position is handed to Copy together with the
                // new one. When painting joins two islands, only the first of them in the old list
                // is used; when a split leaves two islands, both can match the same old one. A
                // wholly new island keeps the defaults of new IslandModel.
                IslandModel old = oldIslands.FirstOrDefault(o => o.fields.Any(p => island.fields.Contains(p)));
                if (old != null)
                {
                    old.Copy(island);
                }
                Scenario.islands.Add(island);
            }
        }

        #endregion

        #region Treasures

        /// <summary>
        /// Die vier Schatzarten müssen zusammen so viele sein wie die Schatz-Kreuzungen. Ein Fehlbetrag
        /// geht an brickgrainwool, ein Überschuss wird von brickgrainwool, roads, devcards und
        /// tworesources abgezogen.
        /// </summary>
        public void CheckTreasureTypeRatio()
        {
            ScenarioInfoModel info = Scenario.info;
            // The treasure count is a long, and the four counts are summed starting from a long,
            // so their uint total cannot wrap round.
            long treasures = Scenario.intersections.Count(i => i.type == EIntersectionTypes.EIntersectionType_Treasure);
            long sum = (long)info.treasures_tworesources + info.treasures_roads + info.treasures_devcards + info.treasures_brickgrainwool;

            if (sum == treasures)
            {
                return;
            }

            // Example: 3 treasure intersections, roads 1 and all other counts 0 give sum 1, so
            // brickgrainwool rises by 2.
            if (sum < treasures)
            {
                info.treasures_brickgrainwool += (uint)(treasures - sum);
            }
            else
            {
                // Example: 3 treasures with brickgrainwool 2, roads 1, devcards 2 and tworesources
                // 1 give a surplus of 3; 2 come from brickgrainwool and 1 from roads, leaving 0,
                // 0, 2, 1. Each Take removes no more than the count holds, so no count drops below
                // zero, and the order decides which kinds lose first.
                uint surplus = (uint)(sum - treasures);
                info.treasures_brickgrainwool -= Take(ref surplus, info.treasures_brickgrainwool);
                info.treasures_roads -= Take(ref surplus, info.treasures_roads);
                info.treasures_devcards -= Take(ref surplus, info.treasures_devcards);
                info.treasures_tworesources -= Take(ref surplus, info.treasures_tworesources);
            }

            // This is reached only when a count changed; the equal case returned above without an
            // event.
            CallOnScenarioChanged();
        }

        /// <summary>
        /// Returns min(surplus, available) and lowers surplus by that amount; for example, surplus
        /// 3 and available 2 return 2 and leave surplus 1.
        /// </summary>
        private static uint Take(ref uint surplus, uint available)
        {
            uint taken = Math.Min(surplus, available);
            surplus -= taken;
            return taken;
        }

        #endregion

        #region Save / Load

        /// <summary>
        /// Speichert unter dem Namen des Szenarios in den Szenario-Ordner. Liefert "" oder den
        /// Fehlertext. Liegt dort ein anderes Szenario (andere guid), wird ohne [overwrite] nur
        /// OnSaveOverwrite gemeldet und nichts geschrieben.
        /// </summary>
        public string Save(bool overwrite)
        {
            // The checks run in order, and the first one to fail returns its localized message:
            // the name, then at least REQUIRED_FIELDS non-water fields, then a start island with
            // enough fields. The name becomes the file name below, and only letters, digits and
            // spaces pass; an empty or null name fails.
            string name = Scenario.info.name;
            if (string.IsNullOrEmpty(name) || !name.All(c => char.IsLetterOrDigit(c) || c == ' '))
            {
                return Locale.Get("scenario.validation.filename");
            }

            if (Scenario.fields.Count(f => f.type != EFieldTypes.EFieldTypes_Water) < REQUIRED_FIELDS)
            {
                return Locale.Get("scenario.validation.requiredfields", REQUIRED_FIELDS);
            }

            // Islands are not recalculated here; the list stored by the last field change or by
            // the loaded file is what gets checked.
            if (!Scenario.islands.Any(i => i.isStartupIsland && i.fields.Count >= REQUIRED_STARTUP_ISLAND_FIELDS))
            {
                return Locale.Get("scenario.validation.startupisland");
            }

            string folder = AppConfig.SCENARIO_FOLDER;
            string file = folder + "/" + name + AppConfig.SCENARIO_EXTENSION;
            // A file with the same guid holds this scenario and is overwritten without asking. For
            // a different scenario, listeners get OnSaveOverwrite; the empty return then means no
            // error message, not that the file was written, and Save(true) afterwards writes over
            // it.
            if (!overwrite && File.Exists(file) && ReadScenario(file).info.guid != Scenario.info.guid)
            {
                CallOnSaveOverwrite();
                return "";
            }

            // Validation has passed, so the inner Save always writes and replaces any existing
            // file.
            Save(folder, name, true);
            return "";
        }

        /// <summary>
        /// Writes folder/name.cyrevio and the thumbnail folder/name.png of the whole map. Without
        /// [overwrite] an existing file is left as it is.
        /// </summary>
        public void Save(string folder, string name, bool overwrite)
        {
            // Unlike Save(bool), this skips all validation, and File.Create truncates an existing
            // file, so with overwrite the old content is lost.
            string file = folder + "/" + name + AppConfig.SCENARIO_EXTENSION;
            if (!overwrite && File.Exists(file))
            {
                return;
            }

            using (var stream = File.Create(file))
            {
                ProtoBuf.Serializer.Serialize(stream, Scenario);
            }

            // In screenshot mode the map is drawn half a field in, so the picture holds the last
            // column's right quarter and the lower odd columns.
            int width = Hexagon.GetTotalWidth(Cols) + Hexagon.GetWidth() / 4;
            int height = Hexagon.GetTotalHeight(Rows) + Hexagon.GetHeight() / 2;
            // The picture goes next to the scenario file under the same name with the image
            // extension; GetContext creates the render context if none exists yet.
            RenderContext.GetContext().SaveContext(width, height, folder + "/" + name + AppConfig.SCENARIO_IMAGE_EXTENSION);
        }

        public void Load(string folder, string name)
        {
            Load(ReadScenario(folder + "/" + name + AppConfig.SCENARIO_EXTENSION));
        }

        /// <summary>
        /// The given model replaces the current one as it is; islands and treasure counts are not
        /// recalculated, so the stored ones are used.
        /// </summary>
        public void Load(ScenarioModel scenario)
        {
            Scenario = scenario;
            CallOnLoaded();
            CallOnScenarioChanged();
        }

        private static ScenarioModel ReadScenario(string file)
        {
            // The using block disposes the stream whether deserializing returns or throws.
            using (var stream = File.OpenRead(file))
            {
                return ProtoBuf.Serializer.Deserialize<ScenarioModel>(stream);
            }
        }

        #endregion

        #region Remote (internal tool)

        /// <summary>
        /// Shared by all controllers and kept between calls; the getters below treat its null lists
        /// as empty.
        /// </summary>
        private static RemoteAttractionResult _remoteResult = new RemoteAttractionResult();
        private static RemoteResultBuildingProject _activeBuildingProject = null;

        /// <summary>
        /// Reads the running game's debug data. An empty answer keeps what was read before.
        /// </summary>
        internal static void RemoteUpdateAttractions()
        {
            // Opens a new connection on each call. Attractions (fields, intersections, players)
            // and building projects come as two JSON answers, and each is applied only when it is
            // non-empty, so one part can be newer than the other.
            RemoteConnection connection = new RemoteConnection();

            string attractions = connection.GetJSONAttraction();
            if (attractions.Length > 0)
            {
                RemoteAttractionResult result = Newtonsoft.Json.JsonConvert.DeserializeObject<RemoteAttractionResult>(attractions);
                _remoteResult.fields = result.fields;
                _remoteResult.intersections = result.intersections;
                _remoteResult.player = result.player;
            }

            string projects = connection.GetJSONBuildingProjects();
            if (projects.Length > 0)
            {
                // The projects answer is read with the same result type, and only its projects
                // list is kept.
                _remoteResult.projects = Newtonsoft.Json.JsonConvert.DeserializeObject<RemoteAttractionResult>(projects).projects;
            }
        }

        internal static List<RemoteResultPlayer> GetPlayerWithBuildingProjects()
        {
            if (_remoteResult.player == null)
            {
                return new List<RemoteResultPlayer>();
            }
            // Keeps the players whose slot matches the player of at least one project; the
            // projects list is filtered again for every player.
            return _remoteResult.player.Where(p => GetBuildingProjectsFromPlayer(p.slot).Count > 0).ToList();
        }

        internal static int GetPlayerId(string name)
        {
            RemoteResultPlayer player = _remoteResult.player == null ? null : _remoteResult.player.FirstOrDefault(p => p.name == name);
            // Returns -1 when no data has been read or no player has that name; otherwise it
            // returns the player's slot, which is the id GetBuildingProjectsFromPlayer expects.
            return player == null ? -1 : player.slot;
        }

        internal static List<RemoteResultBuildingProject> GetBuildingProjectsFromPlayer(int id)
        {
            if (_remoteResult.projects == null)
            {
                return new List<RemoteResultBuildingProject>();
            }
            return _remoteResult.projects.Where(p => p.player == id).ToList();
        }

        internal static RemoteResultBuildingProject GetBuildingProjects(int id, int index)
        {
            // The index counts within that player's filtered projects; an index outside them
            // throws ArgumentOutOfRangeException from the list indexer.
            return GetBuildingProjectsFromPlayer(id)[index];
        }

        internal static void SetActiveBuildingProject(RemoteResultBuildingProject project)
        {
            // Nothing checks that the project is one of those read; it stays set until replaced,
            // also across RemoteUpdateAttractions.
            _activeBuildingProject = project;
        }

        internal static RemoteResultBuildingProject ActiveBuildingProject
        {
            get { return _activeBuildingProject; }
        }

        #endregion
    }
}
