// Stand-in for the ArcMap host program: `ArcMap.exe PACKAGE TOOL X Y [X Y ...]` loads the add-in from its
// .esriAddIn, makes the tool whose class is TOOL current and clicks it at the first point; all the points,
// in display pixels, are the track the user made. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Framework
{
    public class ArcMapApplication : IApplication, IDocument, IMxDocument, IActiveView, IScreenDisplay, IDisplayTransformation
    {
        internal static ArcMapApplication Running;
        readonly List<System.Drawing.Point> track;

        ArcMapApplication(List<System.Drawing.Point> track) { this.track = track; }

        public static void Main(string[] args)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ZipFile.ExtractToDirectory(args[0], folder);
            XElement addIn = XDocument.Load(Path.Combine(folder, "config.xml")).Descendants().First(e => e.Name.LocalName == "AddIn");
            Assembly library = Assembly.LoadFrom(Path.Combine(folder, "Install", (string)addIn.Attribute("library")));
            Tool tool = (Tool)Activator.CreateInstance(library.GetType(addIn.Attribute("namespace").Value + "." + args[1], true));
            var track = new List<System.Drawing.Point>();
            for (int i = 2; i + 1 < args.Length; i += 2) track.Add(new System.Drawing.Point(int.Parse(args[i]), int.Parse(args[i + 1])));
            Running = new ArcMapApplication(track) { CurrentTool = tool };
            tool.OnUpdate();
            tool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, track[0].X, track[0].Y, 0));
        }

        /// <summary>The track the user made on this display, in map degrees.</summary>
        internal static IEnumerable<IPoint> Tracked(IScreenDisplay display)
        {
            var app = (ArcMapApplication)display;
            return app.track.Select(p => app.ToMapPoint(p.X, p.Y));
        }

        public IDocument Document => this;
        public ICommandItem CurrentTool { get; set; }
        public IActiveView ActiveView => this;
        public IScreenDisplay ScreenDisplay => this;
        public void Refresh() { }
        public int hDC => 0;
        public IDisplayTransformation DisplayTransformation => this;
        public void StartDrawing(int hDC, short cacheID) { }
        public void FinishDrawing() { }
        public void SetSymbol(ISymbol symbol) { }
        public void DrawPolyline(IGeometry geometry) { }
        public void DrawRectangle(IEnvelope envelope) { }
        public IPoint ToMapPoint(int x, int y) => new Point { X = -180 + 0.36 * x, Y = 90 - 0.36 * y };
    }
}
