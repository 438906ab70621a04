using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using Npgsql;
using ZedGraph;

namespace ArcsForGISESRI1061
{
    /// <summary>
    /// Dialog with a bar chart of the hectares of one area type per year for the picked box or
    /// place, in Web Mercator metres; the drop-down picks the type.
    /// </summary>
    public class OpenChartDialog : Form
    {
        private readonly double xMin, yMin, xMax, yMax;
        // From the add-in's own config, not the host program's.
        private readonly string connectionString = ConfigurationManager.OpenExeConfiguration(typeof(OpenChartDialog).Assembly.Location)
            .ConnectionStrings.ConnectionStrings["arcs"].ConnectionString;
        private readonly ComboBox typeList = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ZedGraphControl chart = new ZedGraphControl { Dock = DockStyle.Fill };

        /// <summary>
        /// For a box, by its lower left and upper right corners. The last argument is false at every
        /// call and has no effect.
        /// </summary>
        public OpenChartDialog(IPoint pointLowerLeft, IPoint pointUpperRight, int type, bool flag)
            : this(pointLowerLeft.X, pointLowerLeft.Y, pointUpperRight.X, pointUpperRight.Y, type)
        {
        }

        /// <summary>
        /// For one place, a box of no size.
        /// </summary>
        public OpenChartDialog(double x, double y, int type, bool flag)
            : this(x, y, x, y, type)
        {
        }

        private OpenChartDialog(double xMin, double yMin, double xMax, double yMax, int type)
        {
            this.xMin = xMin;
            this.yMin = yMin;
            this.xMax = xMax;
            this.yMax = yMax;
            Text = "Area per year";
            Size = new Size(640, 480);
            Controls.Add(chart);
            Controls.Add(typeList);
            typeList.Items.AddRange(Enum.GetNames(typeof(AreaTypesEnum)));
            typeList.SelectedIndexChanged += (sender, e) => LoadChart();
            typeList.SelectedIndex = type;
        }

        /// <summary>
        /// Sums by year the hectares of the chosen type whose box meets the picked one.
        /// </summary>
        private void LoadChart()
        {
            PointPairList bars = new PointPairList();
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(
                "SELECT year, sum(hectares) FROM areas WHERE type = @type AND x_min <= @xmax AND x_max >= @xmin " +
                "AND y_min <= @ymax AND y_max >= @ymin GROUP BY year ORDER BY year", connection))
            {
                command.Parameters.AddWithValue("type", typeList.SelectedIndex);
                command.Parameters.AddWithValue("xmin", xMin);
                command.Parameters.AddWithValue("ymin", yMin);
                command.Parameters.AddWithValue("xmax", xMax);
                command.Parameters.AddWithValue("ymax", yMax);
                connection.Open();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) bars.Add(reader.GetInt32(0), reader.GetDouble(1));
                }
            }

            GraphPane pane = chart.GraphPane;
            pane.CurveList.Clear();
            pane.Title.Text = "Hectares " + typeList.Text + " per year";
            pane.XAxis.Title.Text = "Year";
            pane.XAxis.Scale.MajorStep = 1;
            pane.YAxis.Title.Text = "Hectares";
            pane.AddBar(typeList.Text, bars, Color.ForestGreen);
            chart.AxisChange();
            chart.Invalidate();
        }
    }
}
