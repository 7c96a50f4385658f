/*
 * Draws a relationship connector between two points as six lines. A short stub leaves the origin,
 * a main line runs to the destination, and a fork (one vertical bar plus three prongs) sits at the
 * destination end. SetOriginAndDestination positions all of them. Select and unSelect recolour
 * every line and track the selected flag. A left click on a line is passed on to subscribers as a
 * custom event that carries the mouse position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.FrontEnd.DiagramUserControls.CustomEvents;

namespace DBSchemaViewer.FrontEnd.DiagramUserControls
{
    public partial class CtlDBRelationship : UserControl, FrontEnd.DiagramUserControls.Interfaces.ISelectable
    {
        private EntityRelation _entityRelation_info = null;

        public EntityRelation EntityRelation_info
        {
            get { return _entityRelation_info; }
            set { _entityRelation_info = value; }
        }

        // Bubbling events
        public delegate void LButtonDownBubblingEventHandler(object o, RelationCtlMouseOperationBubblingArgs e);
        /// <summary>
        /// Private backing delegate for LButtonDownBubbled. The explicit add/remove accessors route
        /// subscriptions here, so the click handler can test it for null before invoking it.
        /// </summary>
        private LButtonDownBubblingEventHandler LButtonDownBubblingEvent;
        public event LButtonDownBubblingEventHandler LButtonDownBubbled
        {
            add { LButtonDownBubblingEvent += value; }
            remove { LButtonDownBubblingEvent -= value; }
        }

        private Point _origin, _destination;
        /// <summary>
        /// _offsetXOriginMainLine is the length of the origin stub. _sizeYForkVertical is the full
        /// height of the fork, split half above and half below the destination Y.
        /// _offsetXForkHorizontal is the length of each fork prong.
        /// </summary>
        private Double _offsetXOriginMainLine = 5,
                       _sizeYForkVertical = 10,
                       _offsetXForkHorizontal = 5;
        Boolean _isObjectSelected = false;

        public CtlDBRelationship()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Moves only the origin stub and the start of the main line, always with the positive
        /// offset, so the stub extends to the right. The fork and the destination are left as they
        /// were.
        /// </summary>
        public Point Origin
        {
            get { return _origin; }
            set
            {
                _origin = value;
                lnOriginEndPoint.X1 = _origin.X;
                lnOriginEndPoint.Y1 = _origin.Y;
                lnOriginEndPoint.X2 = _origin.X + _offsetXOriginMainLine;
                lnOriginEndPoint.Y2 = _origin.Y;

                lnMainLine.X1 = _origin.X + _offsetXOriginMainLine;
                lnMainLine.Y1 = _origin.Y;
            }
        }

        /// <summary>
        /// Read-only; it changes only through SetDestination.
        /// </summary>
        public Point Destination
        {
            get { return _destination; }
        }
        #endregion


        #region Updaters
        /// <summary>
        /// Picks the side of the origin point the stub is drawn on. The multiplier is 1, pointing
        /// right, when twisting is suppressed or the destination lies to the right. Otherwise it is
        /// -1. Example: origin (100,50), destination (40,80), flag false gives -1, so the stub runs
        /// from X 100 to X 95 and the main line starts at 95.
        /// </summary>
        protected void SetOrigin(Point ptOrigin, Point ptDestination, Boolean doNotShowTwistedBeginConnector)
        {
            var orientationMultiplier = ((doNotShowTwistedBeginConnector) ||
                                         (ptOrigin.X < ptDestination.X))
                ? 1
                : -1;

            // Connector origins
            _origin = ptOrigin;
            lnOriginEndPoint.X1 = _origin.X;
            lnOriginEndPoint.Y1 = _origin.Y;
            lnOriginEndPoint.X2 = _origin.X + (_offsetXOriginMainLine * orientationMultiplier);
            lnOriginEndPoint.Y2 = _origin.Y;

            lnMainLine.X1 = _origin.X + (_offsetXOriginMainLine * orientationMultiplier);
            lnMainLine.Y1 = _origin.Y;
        }

        /// <summary>
        /// Reads _origin, so SetOrigin must run first for the orientation to match the current
        /// origin. The multiplier is 1 only when no twisted fork is requested and the origin lies
        /// left of the destination. Example: origin X 100, destination (300,80), flag false gives
        /// 1. The bar is at X 295 from Y 75 to 85, the prongs run from 295 to 300 at Y 75, 80 and
        /// 85, and the main line ends at (295,80).
        /// </summary>
        protected void SetDestination(Point ptDestination, Boolean showTwistedFork)
        {
            var orientationMultiplier = ((!showTwistedFork) &&
                                         (_origin.X < ptDestination.X))
                ? 1
                : -1;

            // Connector endings (fork)
            _destination = ptDestination;
            lnForkVertical.X1 = _destination.X - (_offsetXForkHorizontal * orientationMultiplier);
            lnForkVertical.Y1 = _destination.Y - _sizeYForkVertical / 2;
            lnForkVertical.X2 = _destination.X - (_offsetXForkHorizontal * orientationMultiplier);
            lnForkVertical.Y2 = _destination.Y + _sizeYForkVertical / 2;

            lnForkUpper.X1 = _destination.X - (_offsetXForkHorizontal * orientationMultiplier);
            lnForkUpper.Y1 = _destination.Y - _sizeYForkVertical / 2;
            lnForkUpper.X2 = _destination.X;
            lnForkUpper.Y2 = _destination.Y - _sizeYForkVertical / 2;

            lnForkMiddle.X1 = _destination.X - (_offsetXForkHorizontal * orientationMultiplier);
            lnForkMiddle.Y1 = _destination.Y;
            lnForkMiddle.X2 = _destination.X;
            lnForkMiddle.Y2 = _destination.Y;

            lnForkLower.X1 = _destination.X - (_offsetXForkHorizontal * orientationMultiplier);
            lnForkLower.Y1 = _destination.Y + _sizeYForkVertical / 2;
            lnForkLower.X2 = _destination.X;
            lnForkLower.Y2 = _destination.Y + _sizeYForkVertical / 2;

            lnMainLine.X2 = _destination.X - (_offsetXForkHorizontal * orientationMultiplier);
            lnMainLine.Y2 = _destination.Y;
        }       

        /// <summary>
        /// Call this rather than the two protected setters separately, because the order matters:
        /// the destination's orientation depends on the origin just stored.
        /// </summary>
        public void SetOriginAndDestination(Point ptOrigin, Point ptDestination, Boolean doNotShowTwistedBeginConnector, Boolean showTwistedFork)
        {
            SetOrigin(ptOrigin, ptDestination, doNotShowTwistedBeginConnector);
            SetDestination(ptDestination, showTwistedFork);
        }
        #endregion


        #region ISelectable Members


        public bool IsSelected
        {
            get { return _isObjectSelected; }  
        }

        public void Select()
        {
            // Every line of the connector is recoloured, so the whole relationship appears
            // highlighted.
            colorFullConector(Colors.Red);

            _isObjectSelected = true;
        }

        public void unSelect()
        {
            colorFullConector(Colors.Black);

            _isObjectSelected = false;
        }

        /// <summary>
        /// A new brush is created for each line, so changing one line's stroke later never affects
        /// the others.
        /// </summary>
        private void colorFullConector(Color color)
        {
            lnOriginEndPoint.Stroke = new SolidColorBrush(color);
            lnForkUpper.Stroke = new SolidColorBrush(color);
            lnForkMiddle.Stroke = new SolidColorBrush(color);
            lnForkLower.Stroke = new SolidColorBrush(color);
            lnForkVertical.Stroke = new SolidColorBrush(color);
            lnMainLine.Stroke = new SolidColorBrush(color);
        }

        #endregion
       
        /// <summary>
        /// Nothing is fired and the mouse is not captured when no one has subscribed. Capturing
        /// keeps later mouse events coming to this control even if the pointer leaves the thin
        /// line.
        /// </summary>
        private void lnConnector_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LButtonDownBubblingEvent != null)
            {
                FireLButtonDownBubbledCustomEvent(e);
                this.CaptureMouse();
            }
        }

        private void FireLButtonDownBubbledCustomEvent(MouseButtonEventArgs e)
        {
            // Get the mouse position to pass to the event
            var mousePosition = new Point(e.GetPosition(null).X,
                                           e.GetPosition(null).Y);

            LButtonDownBubblingEvent(this,
                                        new RelationCtlMouseOperationBubblingArgs(mousePosition));
        }

    }
}
