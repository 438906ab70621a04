using ESRI.ArcGIS.Desktop.AddIns;
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;

namespace ArcsForGISESRI1061
{
    /// <summary>
    /// ArcMap tool that lets the user click a point on the map
    /// and opens the chart dialog for that location.
    /// </summary>
    public class PointSelector : ESRI.ArcGIS.Desktop.AddIns.Tool
    {
        public PointSelector()
        {
        }

        protected override void OnMouseDown(MouseEventArgs arg)
        {
            // Any failure, such as no active view, only goes to the console and no dialog opens.
            try
            {
                // get current active view
                IActiveView activeView = ArcMap.Document.ActiveView;
                // get the screen display and display transformation.
                IScreenDisplay screenDisplay = activeView.ScreenDisplay;

                // get the point from the displayTranformation object with 
                // specific mouse coordintes
                IPoint point = screenDisplay.DisplayTransformation.ToMapPoint(arg.X, arg.Y);

                // Convert to web mercator projection

                ISpatialReferenceFactory pSpRefFact = new SpatialReferenceEnvironmentClass();
                IProjectedCoordinateSystem pWebMercCS = pSpRefFact.CreateProjectedCoordinateSystem(3857);

                // 3857 is Web Mercator; Project changes point in place, so X and Y below are
                // metres in that system.
                point.Project(pWebMercCS);

                // The tool is cleared before the modal dialog so one click opens one dialog.
                ArcMap.Application.CurrentTool = null;


                // The point tool opens the chart set to thinning.
                OpenChartDialog openChartDialog = new OpenChartDialog(point.X, point.Y, (int)AreaTypesEnum.thin, false);
                openChartDialog.ShowDialog();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        protected override void OnUpdate()
        {
            Cursor = System.Windows.Forms.Cursors.Cross;
        }
    }

}
