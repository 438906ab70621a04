using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace ArcsForGISESRI1061
{
    /// <summary>
    /// ArcMap tool that lets the user draw a polygon on the map
    /// and opens the chart dialog for the drawn area.
    /// </summary>
    public class PartPoly : ESRI.ArcGIS.Desktop.AddIns.Tool
    {
        private bool isPolygonDrawn = false;
        
        public PartPoly()
        {
        }

        /// <summary>
        /// Tracks a polygon on the screen display and opens the chart dialog for its extent.
        /// </summary>
        /// <param name="activeView">parament of activeView type</param>
        public void drawPolygon(IActiveView activeView)
        {
            // Any exception, including a cancelled or failed track, only goes to the console; the
            // dialog does not open.
            try
            {
                if (activeView == null) return;
                IScreenDisplay screenDisplay = activeView.ScreenDisplay;
                // Drawing must sit between StartDrawing and FinishDrawing on the same display; no
                // screen cache, so the outline goes straight to the window.
                screenDisplay.StartDrawing(screenDisplay.hDC, (System.Int16)ESRI.ArcGIS.Display.esriScreenCache.esriNoScreenCache);

                //Define symbol to draw the polygon
                ISimpleLineSymbol lineSymbol = new SimpleLineSymbolClass();
                ISymbol sym = (ISymbol)lineSymbol;

                //Define the polygon interface to track
                IRubberBand rubberPolygon = new RubberPolygonClass();
                // TrackNew blocks until the user finishes the polygon; the result is in the map's
                // current spatial reference.
                IPolygon polygon = rubberPolygon.TrackNew(screenDisplay, sym) as IPolygon;

                // The outline is drawn in the map's own coordinates, before projecting, and the
                // drawing is finished before anything below can throw; a cancelled track is null.
                screenDisplay.SetSymbol(sym);
                if (polygon != null) screenDisplay.DrawPolyline(polygon);
                screenDisplay.FinishDrawing();
                
                // Convert to web mercator projection
                ISpatialReferenceFactory pSpRefFact = new SpatialReferenceEnvironmentClass();
                IProjectedCoordinateSystem pWebMercCS = pSpRefFact.CreateProjectedCoordinateSystem(3857);
                // 3857 is the Web Mercator code; Project changes the polygon in place, so
                // everything after this works in metres of that system.
                polygon.Project(pWebMercCS);

                // get the corner coordinates of the polygon envelope
                IPoint pointLowerLeft = new Point();
                IPoint pointUpperRight = new Point();

                // Only the envelope goes to the dialog, so a concave or slanted polygon is sent as
                // its bounding box.
                pointLowerLeft.X = polygon.Envelope.XMin;
                pointLowerLeft.Y = polygon.Envelope.YMin;
                pointUpperRight.X = polygon.Envelope.XMax;
                pointUpperRight.Y = polygon.Envelope.YMax;

                // The flag is only ever false, so every mouse down starts a new track.
                isPolygonDrawn = false;
                
                activeView.Refresh();
                // deactivate the polygon tool
                ArcMap.Application.CurrentTool = null;

                // The polygon tool opens the chart set to deforestation.
                OpenChartDialog openChartDialog = new OpenChartDialog(pointLowerLeft, pointUpperRight, (int)AreaTypesEnum.deforest, false);
                openChartDialog.ShowDialog();

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        protected override void OnMouseDown(MouseEventArgs arg)
        {
            base.OnMouseDown(arg);
            ESRI.ArcGIS.Framework.IDocument document = ArcMap.Application.Document;
            ESRI.ArcGIS.ArcMapUI.IMxDocument mxDocument = (ESRI.ArcGIS.ArcMapUI.IMxDocument)document;
            if (!isPolygonDrawn)
            {
                drawPolygon(mxDocument.ActiveView);
            }
        }

        /// <summary>
        /// Update the cursor
        /// </summary>
        protected override void OnUpdate()
        {
            Cursor = System.Windows.Forms.Cursors.Cross;
        }
    }

}
