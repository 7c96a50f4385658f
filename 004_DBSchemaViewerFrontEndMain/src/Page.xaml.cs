/*
 * Hosts the diagram page: it sizes the scroll viewer to the plug-in, lets browser script load
 * content and zoom, and turns mouse input into table moves, relation creation and selection. Table
 * controls report presses and releases through bubbled events; the page records drag state in its
 * fields, and the diagram view's move and release handlers act on that state until the button goes
 * up. Model changes are not made here but sent as messages to the application's controller, while
 * the public create, update and remove methods change the controls on the canvas. Every created
 * table or relation control is also registered by internal ID in the list helper, which later
 * lookups and hit tests go through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.Business.Controller;
using DBSchemaViewer.Business.Controller.IViews;
using DBSchemaViewer.Business.Controller.Messages;
using DBSchemaViewer.FrontEnd.DiagramUserControls;
using DBSchemaViewer.FrontEnd.DiagramUserControls.CustomEvents;
using DBSchemaViewer.FrontEnd.DiagramUserControls.Interfaces;
using DBSchemaViewer.FrontEnd.Main.Helpers;
using System.Windows.Interop;
using System.Windows.Browser;

using DBSchemaViewer.FrontEnd.Main.AppUserControls;

namespace DBSchemaViewer.FrontEnd.Main
{
    [ScriptableType]
	public partial class Page : UserControl, IViewMainPage
    {
        #region Fields
		/// <summary>
		/// Registry of the table and relation controls on the canvas, keyed by internal ID; it must
		/// stay in step with the canvas children.
		/// </summary>
		public DynamicControlsListHelper _dynamicCOntrolsListHelper = new DynamicControlsListHelper();
        public RelationshipDraggingHelper _relationshipDraggingHelper = new RelationshipDraggingHelper();
        public MainPageHelper _mainPageHelper = new MainPageHelper();
        public const int __MarginXRelationDragVsMouse = 5;

        //Draggin menus vars
		protected double _TableMoveByDraggingMouseBeginX = 0.0;
		/// <summary>
		/// Last mouse position seen while a table drag runs, in plug-in coordinates; each move
		/// event measures its delta from here and then overwrites it.
		/// </summary>
		protected double _TableMoveByDraggingMouseBeginY = 0.0;
		/// <summary>
		/// True only between a DRAG_TABLE press and the next button release.
		/// </summary>
		protected bool _TableMoveByDraggingTrackingMouse = false;
        /// <summary>
        /// The table being dragged; it holds mouse capture while the drag lasts.
        /// </summary>
        protected CtlDBTable _TableMoveByDraggingTableObject = null;

        //Relationship creation variables

        protected bool _CreateRelationByDraggingTrackingMouse = false;
        /// <summary>
        /// Line that follows the pointer during relation creation; null whenever no relation drag
        /// is running.
        /// </summary>
        protected CtlDBRelationship _temporaryRelationControlToShowMotionWhenDragging = null;
        /// <summary>
        /// Relation under construction: origin set on press, destination filled in on release over
        /// a table field.
        /// </summary>
        protected EntityRelation _relationByDragging = null;

        //Table selection variables
        private ISelectable _currSelectedControl = null;

		#endregion
		public Page()
        {
            InitializeComponent();

            // Keeps the page and scroll viewer matched to the plug-in size; a 1024x768 host gives
            // a viewer of 1009x733.
            Application.Current.Host.Content.Resized += delegate(object s, EventArgs e)
            {
                this.Width = Application.Current.Host.Content.ActualWidth;
                this.Height = Application.Current.Host.Content.ActualHeight;

                double ourActualHeight = Application.Current.Host.Content.ActualHeight;
                double ourActualWidth = Application.Current.Host.Content.ActualWidth;

                ctlDiagramView.ScrViewer.Width = ourActualWidth - 15;
                ctlDiagramView.ScrViewer.Height = ourActualHeight - 35;
            };

        }

		#region Control Events
		/// <summary>
		/// Wires the diagram view's move and release events, then registers this page for script
		/// before announcing the load, so the script type created next can already call the
		/// scriptable members.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
            ctlDiagramView.MouseMove += DiagramView_OnMouseMove;
            ctlDiagramView.MouseLeftButtonUp += DiagramView_OnMouseLBUp;
            // Script reaches LoadXMLContentIntoDBSchemaViewer and ExecuteZoomOperation through the
            // name plDBSchemaViewer.
            HtmlPage.RegisterScriptableObject("plDBSchemaViewer", this);
            
            HtmlWindow w = HtmlPage.Window;
            // Asks the browser window to create an instance of the script type
            // SL_DbSchemaViewer_Loaded as the load notice.
            w.CreateInstance("SL_DbSchemaViewer_Loaded");

		}
		
		
		/// <summary>
		/// The page parses nothing itself; the XML string is wrapped in a message for the
		/// controller to process.
		/// </summary>
		[ScriptableMember]
		public void LoadXMLContentIntoDBSchemaViewer(string strXmlContent)
		{
            ((App)Application.Current).Controller.RunCommand(this, new MsgLoadStringContentIntoDiag(MessageType.LoadStringContentIntoDiag) { xmlContent = strXmlContent } );
		}

		
		[ScriptableMember]
        public void ExecuteZoomOperation(bool zoomIn)
        {
			// Zoom moves in steps of 0.2 on both axes, but only ScaleX is tested against the
			// limits.
			double incrementDecrement = zoomIn ? 0.2 : -0.2;

			// Starting from 1.0, zooming out gives 0.8, 0.6, 0.4 and about 0.2, after which this
			// test fails and further zoom-out is ignored.
			bool condZoomingOutGreaterThan40 = !zoomIn && ctlDiagramView.stCurrentZoom.ScaleX >= 0.4;

			// Zooming in is allowed while the scale is at most 2, so the largest scale reached is
			// about 2.2.
			bool condZoomingInLessThan200 = zoomIn && ctlDiagramView.stCurrentZoom.ScaleX <= 2;

			if (condZoomingOutGreaterThan40 || condZoomingInLessThan200)
			{
				ctlDiagramView.stCurrentZoom.ScaleX += incrementDecrement;
				ctlDiagramView.stCurrentZoom.ScaleY += incrementDecrement;
				// After the scale changes, the view re-evaluates scroll bar visibility and pulls
				// the offsets back so the zoomed canvas stays in view.
				ctlDiagramView.CheckForScrollBarsVisibility();
			}
        }


        /// <summary>
        /// Clicking a relation line only selects it; relations are not dragged.
        /// </summary>
        private void RelationshipControl_LButtonDownBubbled(object o, RelationCtlMouseOperationBubblingArgs e)
        {
            CtlDBRelationship relationshipCtl = (o as CtlDBRelationship);
            if (relationshipCtl != null)
            {
                SelectNewControl(relationshipCtl);
            }
        }

        /// <summary>
        /// Keeps at most one selected control: the previous one is unselected before the new one is
        /// stored and selected, so reselecting the same control runs unSelect then Select on it.
        /// </summary>
        private void SelectNewControl(ISelectable controlToSelect)
        {
            if (_currSelectedControl != null)
            {
                _currSelectedControl.unSelect();
            }

            _currSelectedControl = controlToSelect;
            _currSelectedControl.Select();
        }

		
		private void TableControl_LButtonDownBubbled(object o, TableCtlMouseOperationBubblingArgs e)
        {
			/* CaptureMouse(), contrary to Win Forms is just a global control. 
             * The old trick using a flag and only doing stuff when the motion was not on the same control no longer works.
             * */

			//Store first point when the LeftButtonDown Event in the Ctl implifies we want to move the entire Table
			//We are working in a concept a bit like "Move by Dragging"
			_TableMoveByDraggingMouseBeginX = e.mousePosition.X;
			_TableMoveByDraggingMouseBeginY = e.mousePosition.Y;
			CtlDBTable tableCtl = (o as CtlDBTable);

            // A press selects the table whatever the command, before the drag or relation work
            // starts.
            SelectNewControl(tableCtl);

			switch (e.mouseCommand)
			{
			case TableCtlMouseOperationBubblingArgs.MouseOperationCommandsEnum.DRAG_TABLE:
				
				_TableMoveByDraggingTableObject = tableCtl;
				// Capture keeps move and release events arriving while the pointer leaves the
				// table.
				_TableMoveByDraggingTableObject.CaptureMouse();
				_TableMoveByDraggingTrackingMouse = true;

                Cursor = Cursors.Hand;

				break;
			// A relation drag does not set the table-drag flag, so hover cursor logic keeps
			// running while the line follows the mouse.
			case TableCtlMouseOperationBubblingArgs.MouseOperationCommandsEnum.CREATE_RELATION:

				//The relation starts on the pressed field; its destination is set when a field is released
				_relationByDragging = new EntityRelation();
				_relationByDragging.TableOriginID = tableCtl.EntityTable_info.InternalID;
				_relationByDragging.LstRelationFields = new List<EntityRelationField>() { new EntityRelationField() { FieldOrigin = e.fieldID } };

				// The start point is turned into unscaled canvas coordinates, the same space the
				// table positions use.
				_temporaryRelationControlToShowMotionWhenDragging = CreateTemporaryRelationControl(_relationByDragging, SumToolBarAddScrollAndZoomOffsetsToCurrentMousePosition(e.mousePosition));
				_CreateRelationByDraggingTrackingMouse = true;

				break;
			default:
				break;
			}
        }

		/// <summary>
		/// Drives both drags: a table drag moves the captured table, otherwise the cursor reflects
		/// what lies under the pointer, and in either case a running relation drag moves its
		/// temporary line.
		/// </summary>
		private void DiagramView_OnMouseMove(object sender, MouseEventArgs e)
		{
			double currXposition = 0.00;
			double currYposition = 0.00;
            // Position relative to the plug-in root, the same space the bubbled press positions
            // are recorded in.
            currXposition = e.GetPosition(null).X;
            currYposition = e.GetPosition(null).Y;

			/*Move by Dragging */
			if (_TableMoveByDraggingTrackingMouse)
			{
				// The screen delta is divided by the zoom to get canvas units: at scale 2.0 a 10
				// px mouse move shifts the table by 5.
				double horizontalOffsetToCanvasPosition = (currXposition - this._TableMoveByDraggingMouseBeginX) / ctlDiagramView.stCurrentZoom.ScaleX;
				double verticalOffsetToCanvasPosition = (currYposition - this._TableMoveByDraggingMouseBeginY) / ctlDiagramView.stCurrentZoom.ScaleY;

				// Resetting the start point each event makes every move apply only its own
				// increment, not the total since the press.
				this._TableMoveByDraggingMouseBeginX = currXposition;
				this._TableMoveByDraggingMouseBeginY = currYposition;

				/*
				 * Previous state of the Control, before setting the new left/top position which matches the animation
				 * thus update of visual tree and finally update of my entity info, that stores unscaled for persistance besause of zooming.
				 * */
				double currTableTop = (double)_TableMoveByDraggingTableObject.GetValue(Canvas.TopProperty);
				double currTableLeft = (double)_TableMoveByDraggingTableObject.GetValue(Canvas.LeftProperty);
				

				double finalTableTop = currTableTop + verticalOffsetToCanvasPosition;
				double finalTableLeft = currTableLeft + horizontalOffsetToCanvasPosition;

				bool InBoundsTop = false;
				bool InBoundsLeft = false;
				// Each axis is checked on its own, so a table blocked at one edge can still slide
				// along it.
				IsTableDraggingInBounds(_TableMoveByDraggingTableObject, finalTableLeft , finalTableTop, out InBoundsTop, out InBoundsLeft);

				//If next top position won't get the Table outside canvas, change object top.
				if (InBoundsTop)
				{
					currTableTop = finalTableTop;
					_TableMoveByDraggingTableObject.SetValue(Canvas.TopProperty, currTableTop);
				}

				//If next left position won't get the Table outside canvas, change object left.
				if (InBoundsLeft)
				{
					currTableLeft=finalTableLeft;
					_TableMoveByDraggingTableObject.SetValue(Canvas.LeftProperty, currTableLeft);
				}

				/*Update the EntityTable info*/
				_TableMoveByDraggingTableObject.EntityTable_info.CanvasCoordinates = new Point(currTableLeft, currTableTop);
				//Notify the application that has changed
				MsgUpdateTableCanvasPosition msg = new MsgUpdateTableCanvasPosition();
				// The message goes out on every move event, carrying the current position even
				// when both axes were blocked.
				msg.MessageType_info = MessageType.UpdateTableCanvasPosition;
				msg.tableID = _TableMoveByDraggingTableObject.EntityTable_info.InternalID;
				msg.newPosition = _TableMoveByDraggingTableObject.EntityTable_info.CanvasCoordinates;
				((App)Application.Current).Controller.RunCommand(this, msg);
				
			}
			else // simple mouse motion shown state 
			{
                Point motionPosition = new Point(currXposition, currYposition);
                // The header check runs only when some table is under the pointer; the hand cursor
                // marks where a drag can start.
                CtlDBTable tableControlHit = GetFirstTableHitFromPointPosition(motionPosition);
                if (tableControlHit != null)
                {
                    CtlDBTable tableHeaderControlhit = GetFirstTableHeaderHitFromPointPosition(motionPosition);
                    if (tableHeaderControlhit != null)
                        Cursor = Cursors.Hand;
                    else
                        Cursor = Cursors.Arrow;
                }
                else
                {
                    Cursor = Cursors.Arrow;
                }
			}

            if (_temporaryRelationControlToShowMotionWhenDragging != null)
            {
                // The destination is taken relative to this page and, like the origin, converted
                // through scroll offsets and zoom.
                Point destinationHandle = e.GetPosition(this);
                destinationHandle = SumToolBarAddScrollAndZoomOffsetsToCurrentMousePosition(destinationHandle);

                _relationshipDraggingHelper.SetPointOriginAndDestinationFromTemporaryDragRelationship(_dynamicCOntrolsListHelper, _temporaryRelationControlToShowMotionWhenDragging, destinationHandle);
            }
		}

        /// <summary>
        /// Handles releases anywhere on the diagram, including those outside any field, so both
        /// drags always end and the cursor is restored.
        /// </summary>
        private void DiagramView_OnMouseLBUp(object sender, MouseEventArgs e)
		{
			if (this._TableMoveByDraggingTrackingMouse)
			{
				// Capture is released before the flag is cleared, while the dragged table is still
				// referenced.
				_TableMoveByDraggingTableObject.ReleaseMouseCapture();
				_TableMoveByDraggingTrackingMouse = false;
			}
			EndRelationByDragging();
			Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// A release on a table field completes a relation drag: the destination table and field
		/// are filled in and a create message is sent; the controller decides what is created.
		/// </summary>
		private void TableControl_LButtonUpBubbled(object o, TableCtlMouseOperationBubblingArgs e)
		{
			CtlDBTable tableCtl = (o as CtlDBTable);

			if (_CreateRelationByDraggingTrackingMouse)
			{
				_relationByDragging.TableDestinationID = tableCtl.EntityTable_info.InternalID;
				_relationByDragging.RelationFields[0].FieldDestination = e.fieldID;
				((App)Application.Current).Controller.RunCommand(this, new MsgCreateRelation(MessageType.CreateRelation) { relation = _relationByDragging });
			}
			// Ending twice is harmless, since EndRelationByDragging checks for null and just
			// clears the flag.
			EndRelationByDragging();
		}

		/// <summary>
		/// Any release ends a relation drag: the temporary line leaves the canvas.
		/// </summary>
		private void EndRelationByDragging()
		{
			// The temporary line never becomes a real relation; it is removed and the controller's
			// result is drawn separately.
			if (_temporaryRelationControlToShowMotionWhenDragging != null)
			{
				ctlDiagramView.LayoutRoot.Children.Remove(_temporaryRelationControlToShowMotionWhenDragging);
				_temporaryRelationControlToShowMotionWhenDragging = null;
			}
			_CreateRelationByDraggingTrackingMouse = false;
		}
		#endregion

		#region isTableInBounds flags uses
		/// <summary>
		/// Left is in bounds when it is at least 0 and the right edge stays strictly inside the
		/// canvas: on a 1200 wide canvas a 200 wide table may sit at left 0 up to just under 1000.
		/// Top works the same way with heights.
		/// </summary>
		private void IsTableDraggingInBounds(CtlDBTable tableControl, double finalLeftValue, double finalTopValue, out bool topInBounds, out bool leftInBounds)
        {
			// The canvas size set through UpdateCanvasSize is used, not its rendered size, so the
			// test is in unscaled canvas units.
			double currCanvasActualWidth = ctlDiagramView.LayoutRoot.Width;
			double currCanvasActualHeight = ctlDiagramView.LayoutRoot.Height;
			double currUserControlActualWidth = tableControl.ActualWidth;
			double currUserControlActualHeight = tableControl.ActualHeight;

			leftInBounds = (finalLeftValue >= 0 && (finalLeftValue + currUserControlActualWidth) < currCanvasActualWidth);
			topInBounds = (finalTopValue >= 0 && (finalTopValue + currUserControlActualHeight) < currCanvasActualHeight);
        }
		#endregion

        #region Relationship Creation temp control management
		/// <summary>
		/// Builds the line that follows the pointer during relation creation; it is added to the
		/// canvas but not registered in the list helper.
		/// </summary>
		public CtlDBRelationship CreateTemporaryRelationControl(EntityRelation newRelation, Point destination)
        {
            CtlDBRelationship newRelationshipControl = new CtlDBRelationship();
            ctlDiagramView.LayoutRoot.Children.Add(newRelationshipControl);

            newRelationshipControl.EntityRelation_info = newRelation;

            // Z-index 5 draws the temporary line above tables (3) and permanent relations (2).
            newRelationshipControl.SetValue(Canvas.ZIndexProperty, 5);
            // Kept out of hit testing, so the release reaches the field under the pointer.
            newRelationshipControl.IsHitTestVisible = false;

            _relationshipDraggingHelper.SetPointOriginAndDestinationFromTemporaryDragRelationship(_dynamicCOntrolsListHelper, newRelationshipControl, destination);

            return newRelationshipControl;
        }
		/// <summary>
		/// offsets mouse position relatively to ScrollViewer windows
		/// </summary>
        private Point AddMousePositionDestinationCurrentScrollViewOffsets(Point mousePosition)
        {
			// Point is a value type, so the caller's point is not changed; (100,50) with offsets
			// (300,0) becomes (400,50).
			Point ret = mousePosition;
			ret.X += ctlDiagramView.ScrViewer.HorizontalOffset;
			ret.Y += ctlDiagramView.ScrViewer.VerticalOffset;
			return ret;
        }

        private double GetDiagramCanvasYTopPosition()
        {
			// Always 0, so the Y subtraction in the mouse conversion leaves the point unchanged.
			return 0.0;
        }

		public CtlDBTable GetFirstTableHeaderHitFromPointPosition(Point position)
        {
			// Collects every element of this page under the point; the helper then checks them
			// against the registered tables' heading canvases.
			var hits = VisualTreeHelper.FindElementsInHostCoordinates(position, this).ToList<UIElement>();
			CtlDBTable myTableControlHit = _dynamicCOntrolsListHelper.TableHeaderHit(hits);
			return myTableControlHit;
        }

		public CtlDBTable GetFirstTableHitFromPointPosition(Point position)
        {

			// Any table area counts here, body or header; the first table in the hit list is
			// returned, or null when none.
			var hits = VisualTreeHelper.FindElementsInHostCoordinates(position, this).ToList<UIElement>();

			CtlDBTable myTableControlHit = _dynamicCOntrolsListHelper.FullTableAreaHit(hits);

			return myTableControlHit;
        }
        #endregion

        #region Diagram controls management
        /// <summary>
        /// Both the ID registry and the canvas children are cleared, so later ID lookups cannot
        /// return controls that left the canvas.
        /// </summary>
        public void WipeAllTheDiagramUIControls()
        {
			this._dynamicCOntrolsListHelper.wipeAllDynamicControls();
            ctlDiagramView.WipeChildControls();
        }

        public void CreateRelationControl(EntityRelation newRelation)
        {
            CtlDBRelationship newRelationshipControl = new CtlDBRelationship();
            ctlDiagramView.LayoutRoot.Children.Add(newRelationshipControl);

            newRelationshipControl.EntityRelation_info = newRelation;

            // Z-index 2 keeps relation lines beneath tables, which use 3.
            newRelationshipControl.SetValue(Canvas.ZIndexProperty, 2);

            _relationshipDraggingHelper.SetPointOriginAndDestinationFromGivenRelationshipEntity(_dynamicCOntrolsListHelper, newRelationshipControl);

            //Propagate event of mouse L button so that we can detect selection
            newRelationshipControl.LButtonDownBubbled +=new CtlDBRelationship.LButtonDownBubblingEventHandler(RelationshipControl_LButtonDownBubbled);

            // Registered by internal ID; Dictionary.Add throws if that ID is already present.
            this._dynamicCOntrolsListHelper.AddRelationshipControl(newRelation.InternalID, newRelationshipControl);
        }

        /// <summary>
        /// RefreshMainCanvas
        /// </summary>
        public void RefreshMainCanvas()
        {
            // Forces a synchronous layout pass so sizes and positions are current before they are
            // read.
            ctlDiagramView.UpdateLayout();
        }

        /// <summary>
        /// This size bounds table dragging and feeds the zoom-scaled size used for scroll bars.
        /// </summary>
        public void UpdateCanvasSize(Size newSize)
        {
            ctlDiagramView.LayoutRoot.Width = newSize.Width;
            ctlDiagramView.LayoutRoot.Height = newSize.Height;
        }

        public void ResetSelectedControl()
        {
            // Forgets the selection without calling unSelect on the control.
            _currSelectedControl = null;
        }

        public void UpdateRelationControlCanvasPosition(EntityRelation relation)
        {
            // The lookup uses the dictionary indexer, so an ID that was never registered throws
            // KeyNotFoundException.
            CtlDBRelationship relationCtl = this._dynamicCOntrolsListHelper.GetRelationshipControlByID(relation.InternalID);
            this._relationshipDraggingHelper.SetPointOriginAndDestinationFromGivenRelationshipEntity(_dynamicCOntrolsListHelper, relationCtl);
        }


        /// <summary>
        /// Swaps the entity on the table control; position and visuals are not updated here.
        /// </summary>
        public void UpdateTableEntityOnControlButNotUI(EntityTable modifiedTable)
        {
            CtlDBTable tableCtl = this._dynamicCOntrolsListHelper.GetTableControlByID(modifiedTable.InternalID);
            if (tableCtl != null) // Canvas has the control 
            {
                tableCtl.EntityTable_info = modifiedTable;
            }
        }

        public void RemoveRelationControl(int relationInternalID)
        {
            CtlDBRelationship relationCtl = this._dynamicCOntrolsListHelper.GetRelationshipControlByID(relationInternalID);
			
			// The control leaves the canvas first, then the registry, keeping the two in step.
			this.ctlDiagramView.LayoutRoot.Children.Remove(relationCtl);

			this._dynamicCOntrolsListHelper.removeRelationshipControl(relationInternalID);
        }

		/// <summary>
		/// Places a new table control at its entity's canvas coordinates, which are unscaled
		/// because zoom is applied by the view's transform.
		/// </summary>
		public void CreateTableControl(EntityTable newTable)
		{
			CtlDBTable tableControl = new CtlDBTable();
            
			ctlDiagramView.LayoutRoot.Children.Add(tableControl);

            //Update position from the Position Info on the Entity itself
			tableControl.SetValue(Canvas.LeftProperty, newTable.CanvasCoordinates.X);
			tableControl.SetValue(Canvas.TopProperty, newTable.CanvasCoordinates.Y);

			// Z-index 3 puts tables above relation lines (2) and below the temporary drag line
			// (5).
			tableControl.SetValue(Canvas.ZIndexProperty, 3);

			//Assign Table Info
			tableControl.EntityTable_info = newTable;

            //Propagate
            tableControl.LButtonDownBubbled +=new CtlDBTable.LButtonDownBubblingEventHandler(TableControl_LButtonDownBubbled);
            // The press handler starts drags and the release handler completes relation creation.
            tableControl.LButtonUpBubbled +=new CtlDBTable.LButtonUpBubblingEventHandler(TableControl_LButtonUpBubbled);

			//Store InternalID inside dictionary with given the table control index
			this._dynamicCOntrolsListHelper.AddTableControl(newTable.InternalID, tableControl);
		}

		#endregion

		/// <summary>
		/// Turns a page mouse point into unscaled canvas coordinates: add scroll offsets, subtract
		/// the canvas top, divide by zoom. Mouse (100,50), offsets (300,0), zoom 2 give (400,50),
		/// then (200,25).
		/// </summary>
		private Point SumToolBarAddScrollAndZoomOffsetsToCurrentMousePosition(Point mouseposition)
		{
            //Transforts the position firstly to ScrollView scene
            //Next pass the mouse position to the scene MAIN FORM
			mouseposition = AddMousePositionDestinationCurrentScrollViewOffsets(mouseposition);
            mouseposition.Y -= GetDiagramCanvasYTopPosition();

			//Next Transform the mouse position which is acurrent ZOOM scalled position
			mouseposition = ScaleMousePositionToCurrentZoomingScale(mouseposition);
			return mouseposition;
		}

		/// <summary>
		/// The function is very simple but clarifies that nonetheless the Offsets are done relatively to the zooming.
		/// </summary>
		private Point ScaleMousePositionToCurrentZoomingScale(Point mousePosition)
		{
			// Dividing by the scale undoes the zoom; at scale 0.5 the coordinates double.
			mousePosition.X = mousePosition.X / ctlDiagramView.stCurrentZoom.ScaleX;
			mousePosition.Y = mousePosition.Y / ctlDiagramView.stCurrentZoom.ScaleY;
			return mousePosition;
		}
    }
}
