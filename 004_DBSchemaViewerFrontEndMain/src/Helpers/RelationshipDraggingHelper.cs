/*
 * Works out where a relationship line starts and ends on the canvas, and which connector shapes to
 * draw, from the positions and widths of the table controls. It then passes the result to the
 * relationship control. One entry point handles a relationship being dragged to a free point,
 * where only the origin table is looked up. The other handles a relationship between two placed
 * tables. Both read Canvas.Left and Canvas.Top, add the first relation field's vertical offset,
 * choose a table side with the offset methods, and finally call SetOriginAndDestination.
 */
using System.Windows;
using System.Windows.Controls;
using DBSchemaViewer.FrontEnd.DiagramUserControls;
using DBSchemaViewer.BackEnd.Entities;

namespace DBSchemaViewer.FrontEnd.Main.Helpers
{
    public class RelationshipDraggingHelper
    {
        /// <summary>
        /// Returns the origin table's width when its left edge is left of the destination's right
        /// edge, else 0. For example, origin 100, destination 300, width 80 gives 380 &gt; 100, so
        /// the offset is the origin width.
        /// </summary>
        public double RelationShipControlOriginOffsetX(Point origin, Point destination, double originTableWidth, double destinationTableWidth)
        {
            double OriginOffset = 0;
            if (origin.X < (destination.X + destinationTableWidth))
            {
                OriginOffset += originTableWidth;
            }
            return OriginOffset;
        }

        /// <summary>
        /// Returns the destination width when the origin's right edge passes the destination's left
        /// edge, else 0. For example, origin 300 with width 80 against destination 200 gives 380
        /// &gt; 200, so the line meets the destination's right side.
        /// </summary>
        public double RelationShipControlDestinationOffsetX(Point origin, Point destination, double originTableWidth, double destinationTableWidth)
        {
            double DestinationOffset = 0;
            if ((origin.X + originTableWidth) > destination.X)
            {
                DestinationOffset += destinationTableWidth;
            }
            return DestinationOffset;
        }

        /// <summary>
        /// True when the origin X lies strictly right of the destination table's left edge; equal
        /// values give false.
        /// </summary>
        public bool RelationShipControlShowTwistedFork(
            double OriginX, double destinationTableLeftProperty)
        {
            return (OriginX > destinationTableLeftProperty);
        }

        /// <summary>
        /// True when the origin X lies strictly left of the destination table's right edge.
        /// </summary>
        public bool RelationShipControlDoNotShowTwistedBeginConnector(
            double OriginX, double destinationTableLeftProperty, double destinationTableWidth)
        {
            return (OriginX < (destinationTableLeftProperty + destinationTableWidth));
        }

        public void SetPointOriginAndDestinationFromTemporaryDragRelationship(DynamicControlsListHelper controlListHelper, CtlDBRelationship RelationshipControl, Point destinationPoint)
        {
            Point Origin = new Point();
            Point Destination = destinationPoint;
            
            
            EntityRelation relationshipInfo = RelationshipControl.EntityRelation_info;
            CtlDBTable table1Control = controlListHelper.GetTableControlByID(relationshipInfo.TableOriginID);

            //Retrieve origin (start) info
            Origin.Y = (double)table1Control.GetValue(Canvas.TopProperty);
            // Only RelationFields[0] is read, so the relation needs at least one field; the offset
            // places the line at that field's row rather than the table's top.
            Origin.Y = Origin.Y + table1Control.GetFieldYOffset(relationshipInfo.RelationFields[0].FieldOrigin);
            Origin.X = (double)table1Control.GetValue(Canvas.LeftProperty);

            // A destination width of 0 treats the drag point as a zero-width target, so the origin
            // width is added whenever the table's left edge is left of the pointer.
            double OriginXOffset = RelationShipControlOriginOffsetX(Origin, Destination, table1Control.getTableWidth(), 0);
            Origin.X = Origin.X + OriginXOffset;

            // Both flags come from the same test on the offset-adjusted origin, so they are always
            // equal: true when the origin lies right of the pointer.
            bool DoNotShowTwistedConnector = (Origin.X - Destination.X) > 0;
            bool ShowTwistedFork = (Origin.X - Destination.X) > 0;

            RelationshipControl.SetOriginAndDestination(Origin, Destination, DoNotShowTwistedConnector, ShowTwistedFork);
        }

        public void SetPointOriginAndDestinationFromGivenRelationshipEntity(DynamicControlsListHelper controlListHelper, CtlDBRelationship RelationshipControl)
        {
            Point Origin = new Point();
            Point Destination = new Point();

            EntityRelation relationshipInfo = RelationshipControl.EntityRelation_info;
            CtlDBTable table1Control = controlListHelper.GetTableControlByID(relationshipInfo.TableOriginID);
            CtlDBTable table2Control = controlListHelper.GetTableControlByID(relationshipInfo.TableDestinationID);

            //Retrieve origin (start) info
            Origin.X = (double)table1Control.GetValue(Canvas.LeftProperty);
            Origin.Y = (double)table1Control.GetValue(Canvas.TopProperty);
            Origin.Y = Origin.Y + table1Control.GetFieldYOffset(relationshipInfo.RelationFields[0].FieldOrigin);
            
            //Retrieve destination (end) info
            Destination.X = (double)table2Control.GetValue(Canvas.LeftProperty);
            Destination.Y = (double)table2Control.GetValue(Canvas.TopProperty);
            Destination.Y = Destination.Y + table2Control.GetFieldYOffset(relationshipInfo.RelationFields[0].FieldDestination);

            // Both offsets are computed from the unadjusted positions before either is applied, so
            // moving Origin.X first cannot change the destination test.
            double OriginXOffset = RelationShipControlOriginOffsetX(Origin,Destination,table1Control.getTableWidth(),table2Control.getTableWidth());
            double DestinationXOffset = RelationShipControlDestinationOffsetX(Origin, Destination, table1Control.getTableWidth(), table2Control.getTableWidth());


            Origin.X = Origin.X + OriginXOffset;
            Destination.X = Destination.X + DestinationXOffset;

            // This flag uses the raw left edges of both tables, while the fork flag below uses the
            // offset-adjusted Origin.X.
            bool DoNotShowTwistedConnector = RelationShipControlDoNotShowTwistedBeginConnector((double)table1Control.GetValue(Canvas.LeftProperty), (double)table2Control.GetValue(Canvas.LeftProperty), table2Control.getTableWidth());
            bool ShowTwistedFork = RelationShipControlShowTwistedFork(Origin.X, (double)table2Control.GetValue(Canvas.LeftProperty));

            RelationshipControl.SetOriginAndDestination(Origin, Destination, DoNotShowTwistedConnector, ShowTwistedFork);
        }
    }
}
