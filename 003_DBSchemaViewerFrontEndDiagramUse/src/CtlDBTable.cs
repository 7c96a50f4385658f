/*
 * Displays one database table as a diagram box: a title header plus a grid of field rows bound to
 * an EntityTable. Setting EntityTable_info fills the header and grid and then sizes the control
 * from the field count, using the same row arithmetic that GetFieldYOffset exposes. Mouse presses
 * on the header or on a field's text are re-raised as custom down/up events. Each event carries a
 * command (drag the table or create a relation) and the field's InternalID. GetFieldIDFromMouseHit
 * maps a point back to a field ID.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.FrontEnd.DiagramUserControls.CustomEvents;
using System.Collections.Generic;

namespace DBSchemaViewer.FrontEnd.DiagramUserControls
{
    public partial class CtlDBTable : UserControl, FrontEnd.DiagramUserControls.Interfaces.ISelectable
    {
        private EntityTable _entityTable_info = null;

        public EntityTable EntityTable_info
        {
            get { return _entityTable_info; }
            // The value must not be null, since its Name is read at once. Sizing runs last because
            // it needs the new Fields list to compute heights.
            set
            {
                _entityTable_info = value;
                tbTitleHeaderText.Text = _entityTable_info.Name;

                dgFields.ItemsSource = _entityTable_info.Fields;

                RecalculateColumnsWidth();

                ResizeControlToFitContent();
            }
        }

        // Bubbling events
        public delegate void LButtonDownBubblingEventHandler(object o, TableCtlMouseOperationBubblingArgs e);
        private LButtonDownBubblingEventHandler LButtonDownBubblingEvent;
        public event LButtonDownBubblingEventHandler LButtonDownBubbled
        {
            add { LButtonDownBubblingEvent += value; }
            remove { LButtonDownBubblingEvent -= value; }
        }

        public delegate void LButtonUpBubblingEventHandler(object o, TableCtlMouseOperationBubblingArgs e);
        private LButtonUpBubblingEventHandler LButtonUpBubblingEvent;
        public event LButtonUpBubblingEventHandler LButtonUpBubbled
        {
            add { LButtonUpBubblingEvent += value; }
            remove { LButtonUpBubblingEvent -= value; }
        }

        private Boolean _isDraggingTable = false;
        private Boolean _isObjectSelected = false;

        public CtlDBTable()
        {
            InitializeComponent();
        }

        private void RecalculateColumnsWidth()
        {
        }

        public Canvas HeadingCanvas()
        {
            return cvTitleHeader;
        }

        /// <summary>
        /// A header press means dragging the whole table, so -1 is sent as the field ID. The mouse
        /// is captured so moves keep arriving while dragging.
        /// </summary>
        private void Heading_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LButtonDownBubblingEvent != null)
            {
                FireLButtonDownBubbledCustomEvent(e, TableCtlMouseOperationBubblingArgs.MouseOperationCommandsEnum.DRAG_TABLE, -1);
                _isDraggingTable = true;
                this.CaptureMouse();
            }
        }

        /// <summary>
        /// The sender must be a field TextBlock whose DataContext is an EntityTableFieldEntry,
        /// because its InternalID is what the listener receives. The hand cursor marks the start of
        /// a relation drag.
        /// </summary>
        private void FieldTextBoxColumn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LButtonDownBubblingEvent != null)
            {
                this.Cursor = System.Windows.Input.Cursors.Hand;

                var currTextBlock = sender as TextBlock;
                var currField = (EntityTableFieldEntry)currTextBlock.DataContext;

                var currFieldID = currField.InternalID;

                FireLButtonDownBubbledCustomEvent(e, TableCtlMouseOperationBubblingArgs.MouseOperationCommandsEnum.CREATE_RELATION, currFieldID);
            }
        }

        /// <summary>
        /// Pairs with the press handler: the release over a field reports the target field's ID
        /// under the same CREATE_RELATION command, and the cursor goes back to the arrow.
        /// </summary>
        private void FieldTextBoxColumn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (LButtonUpBubblingEvent != null)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;

                var currTextBlock = sender as TextBlock;
                var currField = (EntityTableFieldEntry)currTextBlock.DataContext;

                var currFieldID = currField.InternalID;

                FireLButtonUpBubbledCustomEvent(e, TableCtlMouseOperationBubblingArgs.MouseOperationCommandsEnum.CREATE_RELATION, currFieldID);
            }
        }

        /// <summary>
        /// Hit-tests this control's subtree at a host-coordinate point and walks the hits in order.
        /// It stops at the first TextBlock named txFieldName or txKeyInfo whose field is also in
        /// this table's Fields. It returns that field's InternalID, or -1 when nothing matches,
        /// such as a point over the title header.
        /// </summary>
        public int GetFieldIDFromMouseHit(Point mousePoint)
        {
            var currElemID = -1;
            var i = 0;

            // Workaround for reliable grid item identification 
            var hitTestList = (List<UIElement>)VisualTreeHelper.FindElementsInHostCoordinates(mousePoint, this);

            while (currElemID == -1 &&
                   i < hitTestList.Count)
            {
                var textBlockElem = hitTestList[i] as TextBlock;
                if (textBlockElem != null)
                {
                    if (textBlockElem.Name == "txFieldName" || textBlockElem.Name == "txKeyInfo")
                    {
                        var currField = (EntityTableFieldEntry)textBlockElem.DataContext;

                        if (currField != null)
                        {
                            currElemID = this._entityTable_info.Fields.FirstOrDefault<EntityTableFieldEntry>(p => p.InternalID == currField.InternalID) != null ? currField.InternalID : -1; // -1 is the default case - no selection made
                        }
                    }
                }

                i++;
            }

            return currElemID;
        }

        private void FireLButtonDownBubbledCustomEvent(MouseButtonEventArgs e, TableCtlMouseOperationBubblingArgs.MouseOperationCommandsEnum command, int fieldID)
        {
            // Get the mouse position to pass to the event
            var mousePosition = new Point( e.GetPosition(null).X,
                                           e.GetPosition(null).Y);

            LButtonDownBubblingEvent(this,
                                        new TableCtlMouseOperationBubblingArgs(mousePosition,
                                                                               command,
                                                                               fieldID));
        }

        private void FireLButtonUpBubbledCustomEvent(MouseButtonEventArgs e, TableCtlMouseOperationBubblingArgs.MouseOperationCommandsEnum command, int fieldID)
        {
            // Get the mouse position to pass to the event
            var mousePosition = new Point(e.GetPosition(null).X,
                                           e.GetPosition(null).Y);

            LButtonUpBubblingEvent(this,
                                     new TableCtlMouseOperationBubblingArgs(mousePosition,
                                                                            command,
                                                                            fieldID));
        }

        /// <summary>
        /// Returns the explicit Width property, which is NaN unless a width has been set.
        /// </summary>
        public Double getTableWidth()
        {
            return this.Width;
        }

        /// <summary>
        /// Does nothing for a table with no fields. Otherwise the height runs to the bottom of the
        /// last row. Example: Canvas.Top 30, bottom border 1, RowHeight 20 and three fields give an
        /// offset of 30+1+5+20+10+2*21 = 108, so the total height is 128. The fields area is then
        /// 128 minus the header height minus 10, and the grid row is 5 less than that.
        /// </summary>
        private void ResizeControlToFitContent()
        {
            var lastField = (this._entityTable_info.Fields.Count == 0)
                ? null
                : _entityTable_info.Fields.Last();

            if (lastField != null)
            {
                var fieldYOffset = this.GetFieldYOffset(lastField.InternalID);
                fieldYOffset += dgFields.RowHeight;

                bdBorder.Height = fieldYOffset;
                LayoutRoot.Height = fieldYOffset;

                grFields.Height = fieldYOffset - cvTitleHeader.Height - 10;
                grFields.RowDefinitions[0].Height = new GridLength(grFields.Height - 5);
                dgFields.Height = grFields.RowDefinitions[0].Height.Value;
            }
        }

        /// <summary>
        /// Sums fixed parts from the top: the grid's Canvas.Top, the bottom border thickness plus
        /// 5, one row height and half a row. It then adds RowHeight+1 for each field before the one
        /// with the given ID. An unknown ID steps past every field. With no fields, only the first
        /// parts are counted.
        /// </summary>
        public Double GetFieldYOffset(int fieldInternalID)
        {
            var currHeight = 0.0d;

            currHeight += (Double)grFields.GetValue(Canvas.TopProperty);
            currHeight += bdBorder.BorderThickness.Bottom + 5;

            if (_entityTable_info.Fields.Count > 0)
            {
                currHeight += dgFields.RowHeight;
                currHeight += (dgFields.RowHeight / 2);

                var fieldHeight = dgFields.RowHeight + 1;

                for (int i = 0,
                         count = _entityTable_info.Fields.Count;
                     i < count &&
                     _entityTable_info.Fields[i].InternalID != fieldInternalID;
                     i++)
                {
                    currHeight += fieldHeight;
                }
            }

            return currHeight;
        }

        #region ISelectable Members

        public Boolean IsSelected 
        {
            get { return _isObjectSelected; }
        }

        /// <summary>
        /// Only the border colour marks selection. The flag is what IsSelected reports.
        /// </summary>
        public void Select()
        {
            bdBorder.BorderBrush = new SolidColorBrush(Colors.Red);
            _isObjectSelected = true;
        }

        public void unSelect()
        {
            bdBorder.BorderBrush = new SolidColorBrush(Colors.Black);
            _isObjectSelected = false;
        }

        #endregion
    }
}
