using ESRI.ArcGIS.Desktop.AddIns;
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using System.Windows.Forms;

namespace ArcsForGISESRI1061
{
    /// <summary>
    /// ArcMap tool that lets the user drag a rectangle on the map
    /// and opens the chart dialog for the selected area.
    /// </summary>
    public class PartRect : ESRI.ArcGIS.Desktop.AddIns.Tool
    {
        private bool isRectangleDrawn = false;

        public PartRect()
        {
        }
        
        protected override void OnUpdate()
        {
            Cursor = System.Windows.Forms.Cursors.Cross;
        }

        public void GetRectCoordinates(IActiveView activeView)
        {
            try
            {
                if (activeView == null) return;
                IScreenDisplay screenDisplay = activeView.ScreenDisplay;
                // Drawing must sit between StartDrawing and FinishDrawing on the same display; no
                // screen cache, so the outline goes straight to the window.
                screenDisplay.StartDrawing(screenDisplay.hDC, (System.Int16)ESRI.ArcGIS.Display.esriScreenCache.esriNoScreenCache);

                //Define symbol to draw the rectangle
                ISimpleLineSymbol lineSymbol = new SimpleLineSymbolClass();
                ISymbol sym = lineSymbol as ISymbol;

                //Define the rectangle interface to track
                IRubberBand rubberEnv = new RubberEnvelopeClass();
                // TrackNew blocks until the drag ends; the envelope comes back in the map's
                // current spatial reference.
                IGeometry geo = rubberEnv.TrackNew(screenDisplay, sym);

                // The rectangle is drawn in the map's own coordinates, before projecting, and the
                // drawing is finished before anything below can throw; a cancelled drag is null.
                screenDisplay.SetSymbol(sym);
                if (geo != null) screenDisplay.DrawRectangle(geo as IEnvelope);
                screenDisplay.FinishDrawing();
                

                IPoint pointLowerLeft = new Point();
                IPoint pointUpperRight = new Point();

                // Envelope of an envelope is itself, so projecting env also changes geo, which is
                // drawn above, before that.
                IEnvelope env = geo.Envelope;

                // convert to web mercator projection view 

                ISpatialReferenceFactory pSpRefFact = new SpatialReferenceEnvironmentClass();
                IProjectedCoordinateSystem pWebMercCS = pSpRefFact.CreateProjectedCoordinateSystem(3857);

                // 3857 is the Web Mercator code; after projecting, the corners are in metres of
                // that system.
                env.Project(pWebMercCS);
                

                // get the corner coordinates of the envelope
                pointLowerLeft.X = env.XMin;
                pointLowerLeft.Y = env.YMin;
                pointUpperRight.X = env.XMax;
                pointUpperRight.Y = env.YMax;


                // The flag is only ever false, so every mouse down starts a new drag.
                isRectangleDrawn = false;

                activeView.Refresh();
                // deactivate the rectangle tool
                ArcMap.Application.CurrentTool = null;

                // The rectangle tool opens the chart set to harvest.
                OpenChartDialog openChartDialog = new OpenChartDialog(pointLowerLeft, pointUpperRight, (int)AreaTypesEnum.harvest, false);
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
            if (!isRectangleDrawn)
            {
                GetRectCoordinates(mxDocument.ActiveView);
            }

        }
    }

}
