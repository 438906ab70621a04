// Stand-in for the ArcObjects types the add-in uses (ArcGIS Desktop is not rebuilt): called members only.
// The map display is 1000 x 500 pixels showing the world in WGS 84 degrees; drawing draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Desktop.AddIns
{
    public abstract class Tool : ICommandItem
    {
        public System.Windows.Forms.Cursor Cursor { get; set; }
        protected internal virtual void OnMouseDown(System.Windows.Forms.MouseEventArgs arg) { }
        protected internal virtual void OnUpdate() { }
    }
}

namespace ESRI.ArcGIS.Framework
{
    public interface ICommandItem { }
    public interface IDocument { }
    public interface IApplication
    {
        IDocument Document { get; }
        ICommandItem CurrentTool { get; set; }
    }

    /// <summary>Answers with the application the host runs.</summary>
    public class AppRefClass : IApplication
    {
        public IDocument Document => ArcMapApplication.Running.Document;
        public ICommandItem CurrentTool { get => ArcMapApplication.Running.CurrentTool; set => ArcMapApplication.Running.CurrentTool = value; }
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    public interface IMxDocument { IActiveView ActiveView { get; } }
}

namespace ESRI.ArcGIS.Carto
{
    public interface IActiveView
    {
        IScreenDisplay ScreenDisplay { get; }
        void Refresh();
    }
}

namespace ESRI.ArcGIS.Display
{
    public enum esriScreenCache { esriNoScreenCache = -2 }
    public interface ISymbol { }
    public interface ISimpleLineSymbol { }
    public class SimpleLineSymbolClass : ISimpleLineSymbol, ISymbol { }

    public interface IDisplayTransformation { IPoint ToMapPoint(int x, int y); }

    public interface IScreenDisplay
    {
        int hDC { get; }
        IDisplayTransformation DisplayTransformation { get; }
        void StartDrawing(int hDC, short cacheID);
        void FinishDrawing();
        void SetSymbol(ISymbol symbol);
        void DrawPolyline(IGeometry geometry);
        void DrawRectangle(IEnvelope envelope);
    }

    public interface IRubberBand { IGeometry TrackNew(IScreenDisplay display, ISymbol symbol); }

    /// <summary>The polygon through the points the user tracked.</summary>
    public class RubberPolygonClass : IRubberBand
    {
        public IGeometry TrackNew(IScreenDisplay display, ISymbol symbol) => new Polygon(ArcMapApplication.Tracked(display));
    }

    /// <summary>The envelope of the points the user tracked.</summary>
    public class RubberEnvelopeClass : IRubberBand
    {
        public IGeometry TrackNew(IScreenDisplay display, ISymbol symbol) => new Polygon(ArcMapApplication.Tracked(display)).Envelope;
    }
}

namespace ESRI.ArcGIS.Geometry
{
    public interface IProjectedCoordinateSystem { }
    public interface ISpatialReferenceFactory { IProjectedCoordinateSystem CreateProjectedCoordinateSystem(int code); }

    public class SpatialReferenceEnvironmentClass : ISpatialReferenceFactory
    {
        public IProjectedCoordinateSystem CreateProjectedCoordinateSystem(int code)
        {
            // This stub accepts only code 3857 and throws NotSupportedException for any other
            // code, whereas ArcObjects creates many other projected coordinate systems from their
            // codes.
            if (code != WebMercator.Code) throw new NotSupportedException("only " + WebMercator.Code);
            return new WebMercator();
        }
    }

    /// <summary>Spherical Web Mercator (code 3857): metres from WGS 84 degrees.</summary>
    internal class WebMercator : IProjectedCoordinateSystem
    {
        internal const int Code = 3857;
        const double Radius = 6378137;
        internal static double X(double longitude) => Radius * longitude * Math.PI / 180;
        internal static double Y(double latitude) => Radius * Math.Log(Math.Tan(Math.PI / 4 + latitude * Math.PI / 360));
    }

    public interface IGeometry
    {
        IEnvelope Envelope { get; }
        void Project(IProjectedCoordinateSystem system);
    }

    public interface IPoint : IGeometry { double X { get; set; } double Y { get; set; } }
    public interface IPolygon : IGeometry { }
    public interface IEnvelope : IGeometry { double XMin { get; set; } double YMin { get; set; } double XMax { get; set; } double YMax { get; set; } }

    public class Point : IPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public IEnvelope Envelope => new EnvelopeClass { XMin = X, YMin = Y, XMax = X, YMax = Y };
        /// <summary>
        /// This stub ignores its argument and always converts X and Y as WGS 84 degrees into Web
        /// Mercator metres, whereas ArcObjects projects from the geometry's own spatial reference
        /// into the system passed.
        /// </summary>
        public void Project(IProjectedCoordinateSystem system) { X = WebMercator.X(X); Y = WebMercator.Y(Y); }
    }

    public class EnvelopeClass : IEnvelope
    {
        public double XMin { get; set; }
        public double YMin { get; set; }
        public double XMax { get; set; }
        public double YMax { get; set; }
        /// <summary>
        /// This stub returns the envelope itself, so changes to it change this geometry, whereas
        /// ArcObjects returns a copy of the envelope.
        /// </summary>
        public IEnvelope Envelope => this;
        public void Project(IProjectedCoordinateSystem system)
        {
            XMin = WebMercator.X(XMin); XMax = WebMercator.X(XMax);
            YMin = WebMercator.Y(YMin); YMax = WebMercator.Y(YMax);
        }
    }

    internal class Polygon : IPolygon
    {
        readonly List<IPoint> vertices;
        internal Polygon(IEnumerable<IPoint> points) { vertices = points.ToList(); }
        public IEnvelope Envelope => new EnvelopeClass { XMin = vertices.Min(p => p.X), YMin = vertices.Min(p => p.Y), XMax = vertices.Max(p => p.X), YMax = vertices.Max(p => p.Y) };
        public void Project(IProjectedCoordinateSystem system) { foreach (IPoint p in vertices) p.Project(system); }
    }
}
