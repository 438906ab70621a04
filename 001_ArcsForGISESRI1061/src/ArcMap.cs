using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;

namespace ArcsForGISESRI1061
{
    /// <summary>
    /// The running ArcMap, which the add-in's manifest hands to its tools.
    /// </summary>
    internal static class ArcMap
    {
        public static IApplication Application
        {
            get { return new AppRefClass(); }
        }

        public static IMxDocument Document
        {
            get { return Application.Document as IMxDocument; }
        }
    }
}
