using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices.Automation;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.FrontEnd.DiagramUserControls;

namespace DBSchemaViewer.FrontEnd.Main.Helpers
{
    /// <summary>
    /// This class purpose is just to maintain control of the number of dynamic controls
    /// that are created, and wipe them all off the diagram, ie when RESET is requested.
    /// Reasons for this class existance:
    /// 1) Can wipe all Dynamic Controls, - and if this was not here, would have to manually store a list
    /// of all the Dynamic Controls and then call Canvas.Children.Remove(control) for each of them.
    /// 2) Can Retrieve this Component control by its internal ID.
    /// Because we don't want to keep track of all this in the Page.xml.cs, let the responsibility be here.
    /// </summary>
    public class DynamicControlsListHelper
    {
		/// <summary>
		/// Keyed by the entity's InternalID; Add throws on a duplicate ID, so each table or
		/// relationship must be registered once until wiped or removed.
		/// </summary>
		private Dictionary<int, CtlDBTable> _tableControls = new Dictionary<int, CtlDBTable>();
		private Dictionary<int, CtlDBRelationship> _RelationshipControls = new Dictionary<int, CtlDBRelationship>();
		public void AddTableControl(int internalID, CtlDBTable tableControl)
		{
			_tableControls.Add(internalID, tableControl);
		}

		/// <summary>
		/// Throws KeyNotFoundException for an unknown ID rather than returning null.
		/// </summary>
		public CtlDBTable GetTableControlByID(int internalID)
		{
			return _tableControls[internalID];
		}

		/// <summary>
		/// Only drops the dictionary entry; the control stays on the canvas unless the caller
		/// removes it there too.
		/// </summary>
		public void removeTableControl(int internalID)
		{
			_tableControls.Remove(internalID);
		}

		public void removeRelationshipControl(int relationInternalID)
		{
			_RelationshipControls.Remove(relationInternalID);
		}

		public int GetTableCount()
		{
			return _tableControls.Count;
		}

		public void AddRelationshipControl(int internalID, CtlDBRelationship relationshipControl)
		{
			_RelationshipControls.Add(internalID, relationshipControl);
		}

		public CtlDBRelationship GetRelationshipControlByID(int internalID)
		{
			return _RelationshipControls[internalID];
		}

		/// <summary>
		/// Clears the lookups only; the controls themselves must be removed from the canvas
		/// separately, as WipeAllTheDiagramUIControls does.
		/// </summary>
		public void wipeAllDynamicControls()
		{
			_tableControls.Clear();

			_RelationshipControls.Clear();
		}
		/*
		 * Overhaul all the Hit-testing algorithm that was done with Windows Forms, and was used when we needed
		 * to hit-test what was behind the mouse motions, with the Silverlight improvements
		 * http://www.silverlightshow.net/items/Hit-testing-in-Silverlight.aspx
		 * Because there are many things behind the Main Layout Canvas, and the way SL defines what is to test is "VisualTreeHelper.FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree)",
		 * I select the first Control that is a Table.
		 * */
		public CtlDBTable FullTableAreaHit(List<UIElement> hits)
		{
			// Returns null when no table is among the hits, which callers use to fall back to the
			// arrow cursor.
			CtlDBTable myControl = (CtlDBTable)(from p in hits where p is CtlDBTable select p).FirstOrDefault();

			return myControl;
		}

		/// <summary>
		/// Matches only the heading canvas of registered tables, so a hit on a table body returns
		/// null; with several matches the first in dictionary order wins.
		/// </summary>
		public CtlDBTable TableHeaderHit(List<UIElement> hits)
		{
			CtlDBTable myControl = null;
			foreach(CtlDBTable currControl in _tableControls.Values)
			{
                if(hits.Contains(currControl.HeadingCanvas()))
				{
					myControl = currControl;
					break;
				}
			}
			return myControl;
		}
	}
}
