/*
 * Connects the shared render context's input and redraw events to a scenario controller. It keeps
 * lists of field, intersection and island visuals in step with the controller's add, load, clear
 * and recalculate events. A mouse press outside the GUI starts a drag that pans the camera. A
 * short, nearly stationary release becomes a click that hit-tests the visuals and then selects or
 * edits a model, depending on ActiveSelectionMode. Edits are reported through ScenarioCtrl's Call…
 * methods, and the controller's change events are answered here with a redraw. The mouse handlers
 * dereference _gui, so they depend on the render context's initialization handler having created
 * it.
 */
using System;
using System.Collections.Generic;
using GarraLia.Model;
using GarraLia.Rendering;
using GarraLia.Controls;
using GarraLia.Controls.GUI;
using System.Drawing;

namespace GarraLia.Views
{
	public class ViewEditor
	{		
		// Ogl Rendering context
		private RenderContext _renderContext = null;
			
		// Current visuals
		private List<FieldVisual> _fields = new List<FieldVisual>();
		/// <summary>
		/// Hit tests walk these lists in order and return the first match, so list order decides
		/// which of two overlapping visuals is picked.
		/// </summary>
		private List<IntersectionVisual> _intersections = new List<IntersectionVisual>();
		private List<IslandVisual> _islands = new List<IslandVisual>();
		
		// Camera pos
		private Vector2 _cameraPos = Vector2.Zero;
		/// <summary>
		/// Passed to every Draw call; ZoomCamera keeps it within 0.5 to 2.
		/// </summary>
		private float _cameraZoom = 1.0f;
		
		// Editor-GUI
		private EditorGUI _gui = null;

		// Size of the render area
		public int Width { get { return (int)_renderContext.GetSize().X; } }
		public int Height { get { return (int)_renderContext.GetSize().Y; } }
		public Vector2 Size { get { return _renderContext.GetSize(); } }
		
		// Current scenario controller
		public ScenarioController ScenarioCtrl { get; set; }
		
		/// <summary>
		/// At most one visual of each kind is selected. The SetXSelection methods keep each
		/// visual's Selected flag in step with these fields, while the load, clear and
		/// island-recalculation handlers reset the fields directly without raising selection
		/// events.
		/// </summary>
		private FieldVisual _selectedField = null;
		private IntersectionVisual _selectedIntersection = null;
		private IslandVisual _selectedIsland = null;

		// Constructor
		public ViewEditor ()
		{
			// The constructor only subscribes; no scenario controller or GUI exists until
			// OnInitialized fires.
			_renderContext = RenderContext.GetContext();
			_renderContext.OnInitialized += _renderContext_OnInitialized;
			_renderContext.OnRedraw += _renderContext_OnRedraw;
			_renderContext.OnMouseMoved += _renderContext_OnMouseMoved;
			_renderContext.OnMousePressed += _renderContext_OnMousePressed;
			_renderContext.OnMouseReleased += _renderContext_OnMouseReleased;
			_renderContext.OnResize += HandleOnResize;
			_renderContext.OnHarborResourceTypeUp += _renderContext_OnHarborResourceTypeUp;
			_renderContext.OnHarborResourceTypeDown += _renderContext_OnHarborResourceTypeDown;
			_renderContext.OnHarborRotateRight += _renderContext_OnHarborRotateRight;
			_renderContext.OnHarborRotateLeft += _renderContext_OnHarborRotateLeft;
			_renderContext.OnFieldValueUp += _renderContext_OnFieldValueUp;
			_renderContext.OnFieldValueDown += _renderContext_OnFieldValueDown;
			_renderContext.OnFieldTypeUp += _renderContext_OnFieldTypeUp;
			_renderContext.OnFieldTypeDown += _renderContext_OnFieldTypeDown;

		}

		/// <summary>
		/// This and the following keyboard-style handlers do nothing unless a field is selected;
		/// each steps one enum member of the selected field's model and then reports the change so
		/// the view redraws.
		/// </summary>
		void _renderContext_OnHarborResourceTypeUp (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				_selectedField.FieldModel.harborType = Util.EnumUtil.EnumForward<fenrirex.EHarborTypes>(_selectedField.FieldModel.harborType);
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);	
			}
		}

		void _renderContext_OnHarborResourceTypeDown (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				_selectedField.FieldModel.harborType = Util.EnumUtil.EnumReverse<fenrirex.EHarborTypes>(_selectedField.FieldModel.harborType);
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);
			}
		}

		void _renderContext_OnHarborRotateRight (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				_selectedField.FieldModel.harborOrientation = Util.EnumUtil.EnumForward<fenrirex.ECornerTypes>(_selectedField.FieldModel.harborOrientation);
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);	
			}
		}

		void _renderContext_OnHarborRotateLeft (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				_selectedField.FieldModel.harborOrientation = Util.EnumUtil.EnumReverse<fenrirex.ECornerTypes>(_selectedField.FieldModel.harborOrientation);
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);
			}
		}

		/// <summary>
		/// Traces: 6 becomes 7 and then 8; 12 becomes 13 and then 2. A value outside 2..12 is not
		/// pulled back into range; for example, 0 becomes 1.
		/// </summary>
		void _renderContext_OnFieldValueUp (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				// Skip 7 and wrap from 12 back to 2
				_selectedField.FieldModel.value += 1;
				if (_selectedField.FieldModel.value == 7)
				{
					_selectedField.FieldModel.value = 8;
				}
				if (_selectedField.FieldModel.value == 13)
				{
					_selectedField.FieldModel.value = 2;
				}
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);
			}
		}

		/// <summary>
		/// Traces: 8 becomes 7 and then 6; 2 becomes 1 and then 12.
		/// </summary>
		void _renderContext_OnFieldValueDown (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				// Skip 7 and wrap from 2 back to 12
				_selectedField.FieldModel.value -= 1;
				if (_selectedField.FieldModel.value == 7)
				{
					_selectedField.FieldModel.value = 6;
				}
				if (_selectedField.FieldModel.value == 1)
				{
					_selectedField.FieldModel.value = 12;
				}
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);
			}
		}

		void _renderContext_OnFieldTypeUp (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				_selectedField.FieldModel.type = Util.EnumUtil.EnumForward<fenrirex.EFieldTypes>(_selectedField.FieldModel.type);
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);
			}
		}

		void _renderContext_OnFieldTypeDown (object sender, EventArgs e)
		{
			if (_selectedField != null)
			{
				_selectedField.FieldModel.type = Util.EnumUtil.EnumReverse<fenrirex.EFieldTypes>(_selectedField.FieldModel.type);
				ScenarioCtrl.CallOnFieldChanged(_selectedField.FieldModel);
			}
		}

		
		/// <summary>
		/// The GUI exists only after initialization, so it is resized only when present, but a
		/// redraw is requested in every case.
		/// </summary>
		private void HandleOnResize (object sender, ResizeEventArgs e)
		{
			if (_gui != null)
			{
				_gui.Resize(new Vector2(e.Width, e.Height));
			}
			_renderContext.Redraw();
		}
		
		/// <summary>
		/// Set only when a press was not consumed by the GUI, which marks the start of a possible
		/// drag or click on the map.
		/// </summary>
		private bool _mouseDown = false;
		/// <summary>
		/// The || short-circuits, so once a map press is in progress the GUI never sees the
		/// release. MouseClick then decides by time and distance whether the release was a click or
		/// the end of a drag.
		/// </summary>
		void _renderContext_OnMouseReleased(object sender, MouseReleasedEventArgs e)
		{
			if (_mouseDown || _gui.MouseUp(e.X, e.Y) == false)
			{
				_mouseDown = false;
				MouseClick(e.X, e.Y);
			} else {
				// GUI inheritted click
			}
				
			// The next mouse-move event is swallowed entirely, including the update of the last
			// mouse position.
			ignoreMouseMove = true;
			_renderContext.Redraw();
		}
		
		/// <summary>
		/// Together with _mousePressStart, this timestamp forms the click test in MouseClick.
		/// </summary>
		private DateTime _mouseDownTimeStamp = DateTime.Now;
		private Vector2 _mousePressStart = Vector2.Empty;
		void _renderContext_OnMousePressed(object sender, MousePressedEventArgs e)
		{
			// The GUI gets first refusal; only a press it does not claim begins map interaction.
			if (_gui.MouseDown(e.X, e.Y) == false)
			{
				_mousePressStart = new Vector2(e.X, e.Y);
				_mouseDown = true;
				_mouseDownTimeStamp = DateTime.Now;
			} else {
				// GUI inheritted click
			}
				
			_renderContext.Redraw();
		}
		
		/// <summary>
		/// Each cleared selection raises its own event with a null model before OnScenarioSelected
		/// is raised.
		/// </summary>
		public void SelectScenario()
		{
			SetFieldSelection(null);
			SetIntersectionSelection(null);
			SetIslandSelection(null);
			CallOnScenarioSelected();
		}

		/// <summary>
		/// A release counts as a click only if it lies within 10 units of the press and comes less
		/// than 250 ms after it. For example, a release 300 ms after the press does nothing here,
		/// because it ends a drag.
		/// </summary>
		private void MouseClick(int x, int y)
		{
			Vector2 pos = new Vector2(x, y);
			// The tick difference is converted to milliseconds and truncated to an int, so 249.9
			// ms becomes 249 and still counts as a click.
			int diff = (int)TimeSpan.FromTicks(DateTime.Now.Ticks - _mouseDownTimeStamp.Ticks).TotalMilliseconds;
			if (_mousePressStart.Distance(pos) < 10 && diff < 250)
			{
				// Deselect all
				SetFieldSelection(null);
				// All selections are cleared before the mode is examined, so every click raises
				// null-selection events before any new selection is raised.
				SetIntersectionSelection(null);
				SetIslandSelection(null);

				// Field visuals
				FieldVisual field = GetFieldAtPos(x, y);
				
				// Intersection visuals
				IntersectionVisual intersection = GetIntersectionAtPos(x, y);

				// Island visuals
				IslandVisual island = GetIslandAtPos(x, y);

				// Selection Mode = Select
				if (ActiveSelectionMode == SelectionModes.FieldSelection)
				{
					// Field selected
					if (field != null)
					{
						SetFieldSelection(field);
					}

					// Pure selection changes no model, so a redraw is requested directly instead
					// of going through a change event.
					FlushRendering();
				} 
				// Selection Mode = Treasure & Guard
				else if (ActiveSelectionMode == SelectionModes.TreasurePlacement)
				{
					// Any type other than Treasure, including Dragon, becomes Treasure; Treasure
					// becomes None.
					if (intersection != null)
					{
						// Selection
						SetIntersectionSelection(intersection);
						
						// Toggle treasure
						if (intersection.IntersectionModel.type != fenrirex.EIntersectionTypes.EIntersectionType_Treasure)
						{
							intersection.IntersectionModel.type = fenrirex.EIntersectionTypes.EIntersectionType_Treasure;
						} else {
							intersection.IntersectionModel.type =   fenrirex.EIntersectionTypes.EIntersectionType_None;
						}
						ScenarioCtrl.CallOnIntersectionChanged(intersection.IntersectionModel);
					}
				} 
				// Selection Mode = FOG
				else if (ActiveSelectionMode == SelectionModes.FogPlacement)
				{
					// Field selected
					if (field != null)
					{
						// The field is selected and its fog flag inverted, so clicking the same
						// field twice restores the flag.
						SetFieldSelection(field);

						field.FieldModel.isFogged = !field.FieldModel.isFogged;
						ScenarioCtrl.CallOnFieldChanged(field.FieldModel);
					}
				} 
				// Selection Mode = Island
				else if (ActiveSelectionMode == SelectionModes.IslandSelection)
				{
					// Island selected
					if (island != null)
					{
						SetIslandSelection(island);
					}
					
					FlushRendering();
				} 
				else if (ActiveSelectionMode == SelectionModes.FieldValueSelection && field != null)
				{
					intersection = null;
					
					// The brush value is written unchanged, without the skip and wrap rules of the
					// value up and down handlers.
					field.FieldModel.value = ActiveFieldValueBrush;
					SetFieldSelection(field);			
					
					ScenarioCtrl.CallOnFieldChanged(field.FieldModel);
				}
				// Selection Mode = Robber
				else if (ActiveSelectionMode == SelectionModes.RobberPlacement && field != null)
				{
					intersection = null;
					
					// Mark robber start
					field.FieldModel.robberStart = true;
					
					// Invoke selection
					SetFieldSelection(field);
					
					// Invoke change
					ScenarioCtrl.CallOnFieldChanged(field.FieldModel);
				} 
				else if (ActiveSelectionMode == SelectionModes.Random && field != null)
				{
					intersection = null;
					
					// Toggle field status
					field.FieldModel.isRandomFieldType = !field.FieldModel.isRandomFieldType;
					
					// Invoke selection
					SetFieldSelection(field);
					
					// Invoke change
					ScenarioCtrl.CallOnFieldChanged(field.FieldModel);
				} 
				else if (ActiveSelectionMode == SelectionModes.Random_FieldValue && field != null)
				{
					intersection = null;
					
					// Toggle field status
					field.FieldModel.isRandomFieldValue = !field.FieldModel.isRandomFieldValue;
					
					// Invoke selection
					SetFieldSelection(field);
					
					// Invoke change
					ScenarioCtrl.CallOnFieldChanged(field.FieldModel);
				} 
				else 
				{
					// Field selected
					if (field != null)
					{
						// Every mode not handled above is treated as a field-type brush, and
						// SelectionMode maps the mode to the model type that is assigned.
						intersection = null;
						
						// Select type
						field.FieldModel.type = SelectionMode.ToFieldModelType(ActiveSelectionMode);
						
						// Invoke selection
						SetFieldSelection(field);
						
						// Invoke change
						ScenarioCtrl.CallOnFieldChanged(field.FieldModel);
					}
					else
					{
						// No element selected
						SetFieldSelection(null);
						SetIntersectionSelection(null);
						FlushRendering();
					}
				}
				
				// Nothing selected, so select scenario
				if (_selectedField == null && _selectedIntersection == null && _selectedIsland == null)
				{
					// Reached, for example, by a click on empty space or, in treasure mode, by a
					// click that hits no intersection.
					CallOnScenarioSelected();
				}		
			}
		}
		
		private bool ignoreMouseMove = false;
		/// <summary>
		/// The handler drops one event after each release and ignores input while a redraw is in
		/// progress. When no drag is active the GUI handles hover; during a drag the camera pans by
		/// the delta from the last position.
		/// </summary>
		private void _renderContext_OnMouseMoved (object sender, MouseMovedEventArgs e)
		{
			if (ignoreMouseMove == true)
			{
				ignoreMouseMove = false;
				return;
			}
			
			if (_ignoreInput)
				return;
			
			// The redraw happens only when the GUI reports that it handled the move.
			if (!_mouseDown && _gui.MouseMove(e.X, e.Y) == true)
			{
				_renderContext.Redraw();
			} else if (_mouseDown == true)
			{
				// For example, a last position of (200,150) and a current position of (210,140)
				// pan the camera by (10,-10).
				Vector2 diff = new Vector2(e.X - _lastMouseX, e.Y - _lastMouseY);
				MoveCamera(diff);
			}			
			
			_lastMouseX = e.X;
			_lastMouseY = e.Y;
		}
		
		/// <summary>
		/// True only for the duration of the redraw handler.
		/// </summary>
		private bool _ignoreInput =  false;
		
		private void _renderContext_OnRedraw(object sender, EventArgs e)
		{
			_ignoreInput = true;
			
			// Screenshot mode draws only the map: there is no background, and the GUI, markers and
			// islands are left out.
			if (_renderContext.ScreenshotMode == false)
				DrawBackground();
			RenderMap();
			if (_renderContext.ScreenshotMode == false)
			{
				if (_gui != null)
					_gui.Draw();
			}
			
			_ignoreInput = false;
		}
		
		/// <summary>
		/// Order matters here: the controller must exist before the GUI is built from this view.
		/// Delayed command-line parameters are parsed last and then cleared, so they run only once.
		/// </summary>
		private void _renderContext_OnInitialized(object sender, EventArgs e)
		{
			// Scenario controller
			CreateScenarioController();
			
			// Creation of default editor window
			ActiveSelectionMode = SelectionModes.FieldSelection;
			
			// Create editor-GUI
			_gui = new EditorGUI(this);

			// Parse delayed command line parameters
			if (Program.DelayedMessage != String.Empty)
			{	
				Program.ParseParameters(Program.DelayedMessage, true);
				Program.DelayedMessage = String.Empty;
			}
		}
		
		/// <summary>
		/// Replaces the current GUI with a fresh instance bound to this view.
		/// </summary>
		public void CreateNewGUI()
		{
			_gui = new EditorGUI(this);
		}
		
		// Creates the scenario controller element
		private void CreateScenarioController()
		{
			// Create default map
			fenrirex.ScenarioInfoModel model = new fenrirex.ScenarioInfoModel();
			
			// Scenario controller
			ScenarioCtrl = new ScenarioController();
			// All handlers are attached before Initialize, so any events raised during
			// initialization reach this view.
			ScenarioCtrl.OnFieldAdded += ScenarioController_OnFieldAdded;
			ScenarioCtrl.OnFieldRemoved += ScenarioController_OnFieldRemoved;
			ScenarioCtrl.OnFieldChanged += ScenarioController_OnFieldChanged;
			ScenarioCtrl.OnIntersectionAdded += ScenarioController_OnIntersectionAdded;
			ScenarioCtrl.OnIntersectionChanged += ScenarioController_OnIntersectionChanged;
			ScenarioCtrl.OnLoaded += ScenarioController_OnLoaded;
			ScenarioCtrl.OnClear += ScenarioController_OnClear;
			ScenarioCtrl.OnIslandsRecalculated += ScenarioController_OnIslandsRecalculated;
			ScenarioCtrl.OnInitialized += ScenarioController_OnInitialized;
			ScenarioCtrl.Initialize(model.columns, model.rows);
		}
		
		#region Selection Events		
		/// <summary>
		/// Each Call method raises its event only when it has subscribers; the field and
		/// intersection selection events may carry a null model to signal deselection.
		/// </summary>
		public event EventHandler<FieldChangedEventArgs> OnFieldSelected;
		private void CallOnFieldSelected(fenrirex.FieldScenarioModel field)
		{
			if (OnFieldSelected != null)
				OnFieldSelected(this, new FieldChangedEventArgs(field));
		}
		
		public event EventHandler<IntersectionChangedEventArgs> OnIntersectionSelected;
		private void CallOnIntersectionSelected(fenrirex.IntersectionScenarioModel intersection)
		{
			if (OnIntersectionSelected != null)
				OnIntersectionSelected(this, new IntersectionChangedEventArgs(intersection));
		}
		
		public event EventHandler<IslandChangedEventArgs> OnIslandSelected;
		private void CallOnIslandSelected(fenrirex.IslandModel island)
		{
			if (OnIslandSelected != null)
				OnIslandSelected(this, new IslandChangedEventArgs(island));
		}
		
		public event EventHandler<EventArgs> OnScenarioSelected;
		private void CallOnScenarioSelected()
		{
			if (OnScenarioSelected != null)
				OnScenarioSelected(this, EventArgs.Empty);
		}
		#endregion
		
		/// <summary>
		/// Chooses the branch that MouseClick takes; ActiveFieldValueBrush is read only in the
		/// field-value mode.
		/// </summary>
		public SelectionModes ActiveSelectionMode { get; set; }
		public int ActiveFieldValueBrush { get; set; }

		// Updates the land Creation process
		private void CreateEditor()
		{			
			// Selection mode = default (fields)
			ActiveSelectionMode = SelectionModes.FieldSelection;
		}
		
		private void ScenarioController_OnInitialized(object sender, EventArgs e)
		{
			FlushRendering();
		}
		
		/// <summary>
		/// Rebuilds the island visuals from the controller's scenario and drops the island
		/// selection, without raising an event or requesting a redraw.
		/// </summary>
		private void ScenarioController_OnIslandsRecalculated(object sender, EventArgs e)
		{
			// Clear island lists
			_islands.Clear();
			_selectedIsland = null;
			
			// Recalculate
			foreach (fenrirex.IslandModel island in ScenarioCtrl.Scenario.islands)
			{
				_islands.Add (new IslandVisual(island, ScenarioCtrl));
			}
		}
		
		/// <summary>
		/// Discards all visuals and selections so that no selected visual refers to a removed
		/// model.
		/// </summary>
		private void ScenarioController_OnClear(object sender, EventArgs e)
		{
			// Reset
			_selectedField = null;
			_selectedIntersection = null;
			_fields.Clear();
			_intersections.Clear();
			
			// Reset isles
			_islands.Clear();
			_selectedIsland = null;
			
			FlushRendering();
		}
		
		/// <summary>
		/// Appends a visual for the new model without redrawing.
		/// </summary>
		private void ScenarioController_OnIntersectionAdded(object sender, IntersectionChangedEventArgs e)
		{
			_intersections.Add(new IntersectionVisual(e.Intersection));
		}
		
		private void ScenarioController_OnIntersectionChanged(object sender, IntersectionChangedEventArgs e)
		{	
			FlushRendering();
		}
		
		/// <summary>
		/// Rebuilds all three visual lists from the loaded scenario. Because the visuals are new,
		/// no Selected flag survives, which is why the selection fields are cleared first.
		/// </summary>
		private void ScenarioController_OnLoaded(object sender, EventArgs e)
		{
			// Clear selection
			_selectedField = null;
			_selectedIntersection = null;
			_selectedIsland = null;
			
			// Clear map
			_fields.Clear();
			foreach (fenrirex.FieldScenarioModel field in ScenarioCtrl.Scenario.fields)
			{
				_fields.Add(new FieldVisual(field, ScenarioCtrl));
			}
			
			_intersections.Clear();
			foreach (fenrirex.IntersectionScenarioModel intersection in ScenarioCtrl.Scenario.intersections)
			{
				_intersections.Add(new IntersectionVisual(intersection));
			}

			// Clear island lists
			_islands.Clear();
			foreach (fenrirex.IslandModel island in ScenarioCtrl.Scenario.islands)
			{
				_islands.Add (new IslandVisual(island, ScenarioCtrl));
			}
			
			FlushRendering();
		}
		
		public void FlushRendering()
		{
			_renderContext.Redraw();
		}
		
		private void ScenarioController_OnFieldChanged(object sender, FieldChangedEventArgs e)
		{
			FlushRendering();
		}
		
		private void ScenarioController_OnFieldRemoved(object sender, FieldChangedEventArgs e)
		{
			
		}

		/// <summary>
		/// Appends a visual for the added model without redrawing.
		/// </summary>
		private void ScenarioController_OnFieldAdded(object sender, FieldChangedEventArgs e)
		{
			_fields.Add(new FieldVisual(e.Field, ScenarioCtrl));
		}

		private void RenderMap()
		{
			// Get boundary
			FieldVisual.GetBoundary(_fields);

			// Screenshot offset
			int xOffset = _renderContext.ScreenshotMode == false ? (int)_cameraPos.X : Hexagon.GetWidth() / 2;
			int yOffset = _renderContext.ScreenshotMode == false ? (int)_cameraPos.Y : Hexagon.GetHeight() / 2;

			// Render all visuals
			foreach (FieldVisual visual in _fields)
			{
				// Render field
				visual.Draw(xOffset, yOffset, _cameraZoom);
			}
			if (_renderContext.ScreenshotMode == false)
			{
				foreach (FieldVisual visual in _fields)
				{
					// Render markers
					visual.DrawMarker(xOffset, yOffset, _cameraZoom);
				}
			}
			foreach (IntersectionVisual visual in _intersections)
			{
				// Render Intersection
				visual.Draw(xOffset, yOffset, _cameraZoom);
			}
			if (_renderContext.ScreenshotMode == false)
			{
				foreach (IslandVisual visual in _islands)
				{
					// Only the selected island is drawn.
					if (visual.Selected)
						visual.Draw(xOffset, yOffset, _cameraZoom);
				}
			}
		}
		
		private void DrawBackground()
		{
			// The eight arguments are two RGBA colors, each channel scaled from 0..255 to 0..1,
			// both fully opaque.
			RenderContext.GetContext().DrawGradientScreenFilled(18f / 255, 81 / 255f, 137 / 255f, 1f,    6 / 255f, 27 / 255f, 46 / 255f, 1f);
		}
		

		/// <summary>
		/// Moves the camera by the given offset and keeps it within the map boundaries
		/// </summary>
		/// <param name="diff"></param>
		private void MoveCamera(Vector2 diff)
		{
			// The position is shifted first and then clamped to a window that depends on the map's
			// total hexagon extent and the render size.
			_cameraPos.X += diff.X;
			_cameraPos.Y += diff.Y;
			
			float fieldWidth = Hexagon.GetTotalWidth(ScenarioCtrl.Cols);
			float fieldHeight = Hexagon.GetTotalHeight(ScenarioCtrl.Rows);

			float mapWidth, mapHeight;
			float maxXScroll, maxFieldNormalX;
			float maxYScroll, maxFieldNormalY;
			
			mapWidth = _renderContext.GetSize().X;
			mapHeight = _renderContext.GetSize().Y;
			
			// Boundaries
			maxXScroll = -fieldWidth + Hexagon.GetWidth() * 1.25f; 
			// This simplifies to mapWidth - width/2. For example, a width of 800, a hexagon width
			// of 100 and a total width of 1000 clamp X to the range -875..750.
			maxFieldNormalX = mapWidth + Hexagon.GetWidth() / 2f - Hexagon.GetWidth();
			
			// Boundaries
			maxYScroll = -fieldHeight + Hexagon.GetHeight();
			maxFieldNormalY = mapHeight + Hexagon.GetHeight() / 2f - Hexagon.GetHeight();
				
			// Camera boundaries
			if (_cameraPos.X < maxXScroll)
			{
				_cameraPos.X =  maxXScroll;
			}
			// The upper bound is applied after the lower one, so on a map small enough that the
			// bounds cross, the upper bound wins.
			if (_cameraPos.X > maxFieldNormalX)
			{
				_cameraPos.X = maxFieldNormalX;
			}
			if (_cameraPos.Y < maxYScroll)
			{
				_cameraPos.Y = maxYScroll;
			}
			if (_cameraPos.Y > maxFieldNormalY)
			{
				_cameraPos.Y = maxFieldNormalY;
			}
		
			_renderContext.Redraw();
		}
		
		private void ZoomCamera(float diff)
		{
			_cameraZoom += diff;
			// For example, 1.9 + 0.3 = 2.2 is clamped to 2, and 0.6 - 0.3 = 0.3 is clamped to 0.5.
			_cameraZoom = Math.Min(2f, Math.Max(0.5f, _cameraZoom));
			_renderContext.Redraw();
		}
		
		private Vector2 GetAbsPos(Vector2 pos)
		{
			// Offsets a screen-space position by the camera position.
			return new Vector2(pos.X + _cameraPos.X, pos.Y + _cameraPos.Y);
		}
		
		private void EditorControl_MouseLeave (object sender, EventArgs e)
		{
			// Clears the drag state, so later moves do not pan and a later release is offered to
			// the GUI first.
			_mouseDown = false;
		}
		
		private int _lastMouseX = 0;
		private int _lastMouseY = 0;
		
		// Logic functions
		private FieldVisual GetFieldAtPos(int x, int y)
		{			
			// The camera position is truncated to ints before the hit test; the first colliding
			// visual in list order wins.
			foreach (FieldVisual visual in _fields)
			{
				if (visual.Collision((int)_cameraPos.X, (int)_cameraPos.Y, x, y) == true)
				{
					return visual;	
				}
			}
			return null;
		}
		
		// Sets the new selection
		private void SetFieldSelection(FieldVisual field)
		{
			// The old flag is cleared before the new one is set, so reselecting the same visual
			// leaves it selected. The event is raised on every call, including with a null model.
			if (_selectedField != null)
			{
				_selectedField.Selected = false;				
			}
			
			_selectedField = field;
			
			if (_selectedField != null)
			{
				_selectedField.Selected = true;
			}
			
			CallOnFieldSelected(field != null ? field.FieldModel : null);			
		}
		
		// Returns the intersection at the given position
		private IntersectionVisual GetIntersectionAtPos(int x, int y)
		{
			foreach (IntersectionVisual visual in _intersections)
			{
				if (visual.Collision((int)_cameraPos.X, (int)_cameraPos.Y, x, y) == true)
				{
					return visual;	
				}
			}
			return null;
		}
		
		private void SetIntersectionSelection(IntersectionVisual intersection)
		{
			if (_selectedIntersection != null)
			{
				_selectedIntersection.Selected = false;				
			}
			
			_selectedIntersection = intersection;
			
			if (_selectedIntersection != null)
			{
				_selectedIntersection.Selected = true;
			}
			
			// The intersection selection event is raised even when the selection did not change.
			CallOnIntersectionSelected(intersection != null ? intersection.IntersectionModel : null);
		}
		
		
		// Returns the island at the given position
		private IslandVisual GetIslandAtPos(int x, int y)
		{
			foreach (IslandVisual visual in _islands)
			{
				if (visual.Collision((int)_cameraPos.X, (int)_cameraPos.Y, x, y) == true)
				{
					return visual;	
				}
			}
			return null;
		}
		
		private void SetIslandSelection(IslandVisual island)
		{
			if (_selectedIsland != null)
			{
				_selectedIsland.Selected = false;				
			}
			
			_selectedIsland = island;
			
			if (_selectedIsland != null)
			{
				_selectedIsland.Selected = true;
			}
			
			// Unlike the other setters, this one reads the stored field rather than the argument;
			// the two are equal at this point.
			CallOnIslandSelected(_selectedIsland != null ? _selectedIsland.IslandModel : null);			
		}
		
#region ContextMenu Events
		private void control_context_Intersection_Item_None_Click(object sender, EventArgs e)
		{
			ChangeSelectedIntersectionType(fenrirex.EIntersectionTypes.EIntersectionType_None);
		}

		private void control_context_Intersection_Item_Treasure_Click(object sender, EventArgs e)
		{
			ChangeSelectedIntersectionType(fenrirex.EIntersectionTypes.EIntersectionType_Treasure);
		}

		private void control_context_Intersection_Item_Dragon_Click(object sender, EventArgs e)
		{
			ChangeSelectedIntersectionType(fenrirex.EIntersectionTypes.EIntersectionType_Dragon);
		}
		
		/// <summary>
		/// Does nothing without a selected intersection; otherwise it writes the type and reports
		/// the change, which leads to a redraw.
		/// </summary>
		private void ChangeSelectedIntersectionType(fenrirex.EIntersectionTypes type)
		{
			if (_selectedIntersection != null)
			{
				_selectedIntersection.IntersectionModel.type = type;
				ScenarioCtrl.CallOnIntersectionChanged(_selectedIntersection.IntersectionModel);
			}
		}
#endregion
	}
}
