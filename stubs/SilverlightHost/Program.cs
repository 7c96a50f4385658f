// Stand-in for Silverlight's plug-in host, its HTML page and the drawing of Page, none of which run
// here: it starts the controller as App.Application_Startup does, prints one line for each call a
// view receives, loads the XML file named on the command line as the page's script does through
// LoadXMLContentIntoDBSchemaViewer, then reads commands from standard input:
//   move TABLEID X Y    what Page sends while a table's heading is dragged there
//   relate FROMTABLEID FROMFIELDID TOTABLEID TOFIELDID
//                       what Page sends when a relation is dragged from a field to a field
// and at the end prints the stored document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML;
using DBSchemaViewer.Business.Controller;
using DBSchemaViewer.Business.Controller.IViews;
using DBSchemaViewer.Business.Controller.Messages;
using static System.FormattableString;

namespace DBSchemaViewer.Stubs.SilverlightHost
{
    public class PrintingView : IViewMainPage
    {
        public void WipeAllTheDiagramUIControls()
        {
            Console.WriteLine("WipeAllTheDiagramUIControls");
        }

        public void ResetSelectedControl()
        {
            Console.WriteLine("ResetSelectedControl");
        }

        public void UpdateCanvasSize(Size newSize)
        {
            Console.WriteLine(Invariant($"UpdateCanvasSize {newSize.Width} x {newSize.Height}"));
        }

        public void CreateTableControl(EntityTable newTable)
        {
            Console.WriteLine("CreateTableControl " + Describe(newTable));
        }

        public void UpdateTableEntityOnControlButNotUI(EntityTable modifiedTable)
        {
            Console.WriteLine("UpdateTableEntityOnControlButNotUI " + Describe(modifiedTable));
        }

        public void CreateRelationControl(EntityRelation newRelation)
        {
            Console.WriteLine("CreateRelationControl " + Describe(newRelation));
        }

        public void RefreshMainCanvas()
        {
            Console.WriteLine("RefreshMainCanvas");
        }

        public void UpdateRelationControlCanvasPosition(EntityRelation relation)
        {
            Console.WriteLine("UpdateRelationControlCanvasPosition " + Describe(relation));
        }

        private static string Describe(EntityTable table)
        {
            string fields = string.Join(", ", table.Fields.Select(f =>
                $"{f.InternalID} {f.FieldName}{(f.IsPrimaryKey ? " PK" : "")}{(f.IsForeignKey ? " FK" : "")}"));
            return Invariant($"{table.InternalID} {table.Name} at ({table.CanvasCoordinates.X}, {table.CanvasCoordinates.Y}): {fields}");
        }

        private static string Describe(EntityRelation relation)
        {
            string fields = string.Join(", ", relation.RelationFields.Select(f => $"{f.FieldOrigin} -> {f.FieldDestination}"));
            return $"{relation.InternalID}: table {relation.TableOriginID} -> table {relation.TableDestinationID}, fields {fields}";
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SilverlightHost DIAGRAM.xml  (commands on standard input)");
                return 2;
            }

            ControllerRunner controller = new ControllerRunner();
            PrintingView view = new PrintingView();
            controller.AddView(view);

            controller.RunCommand(view, new MsgLoadStringContentIntoDiag(MessageType.LoadStringContentIntoDiag) { xmlContent = File.ReadAllText(args[0]) });

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 4 && words[0] == "move")
                {
                    MsgUpdateTableCanvasPosition msg = new MsgUpdateTableCanvasPosition();
                    msg.MessageType_info = MessageType.UpdateTableCanvasPosition;
                    msg.tableID = int.Parse(words[1]);
                    msg.newPosition = new Point(double.Parse(words[2], CultureInfo.InvariantCulture), double.Parse(words[3], CultureInfo.InvariantCulture));
                    controller.RunCommand(view, msg);
                }
                else if (words.Length == 5 && words[0] == "relate")
                {
                    EntityRelation relation = new EntityRelation();
                    relation.TableOriginID = int.Parse(words[1]);
                    relation.TableDestinationID = int.Parse(words[3]);
                    relation.LstRelationFields = new List<EntityRelationField>() { new EntityRelationField() { FieldOrigin = int.Parse(words[2]), FieldDestination = int.Parse(words[4]) } };
                    controller.RunCommand(view, new MsgCreateRelation(MessageType.CreateRelation) { relation = relation });
                }
                else if (words.Length > 0)
                {
                    Console.Error.WriteLine("unknown command: " + line);
                }
            }

            Console.WriteLine(new DocumentDAL().DocumentContent);
            return 0;
        }
    }
}
