// The jobs as a user runs them: install and uninstall as processes, the tools through ArcMap's Main.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using Xunit;
using ZedGraph;

public class Jobs
{
    static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

    static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    /// <summary>
    /// Runs the program under mono with HOME and MONO_REGISTRY_PATH pointed at the given folders,
    /// so each run sees its own home and registry. It waits for the process to end and returns its
    /// exit code.
    /// </summary>
    static int Run(string program, string home, string registry)
    {
        var start = new ProcessStartInfo("mono", Path.Combine(Bin, program)) { UseShellExecute = false };
        start.EnvironmentVariables["HOME"] = home;
        start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (Process process = Process.Start(start))
        {
            process.WaitForExit();
            return process.ExitCode;
        }
    }

    [Fact]
    public void InstallsReplacesAndUninstallsTheFiveFiles()
    {
        // The registry folder supplies ArcGIS Desktop's key, which the installer needs before it
        // copies anything.
        string home = NewFolder(), registry = Path.Combine(Bin, "../stubs/registry");
        string folder = Path.Combine(home, "ArcGIS/AddIns/Desktop10.6");
        string[] files = { "ArcsForGISESRI1061.dll", "ArcsForGISESRI1061.esriAddIn", "ARCSLicenseChecker.dll", "ArcsForGISESRI1061.dll.config", "Npgsql.dll" };
        Assert.Equal(0, Run("InstallPlugin.exe", home, registry));
        Assert.Equal(files.OrderBy(f => f), Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
        // Spoiling one installed file shows that a second install replaces files that already
        // exist. The next check compares them byte for byte with the build output.
        File.WriteAllText(Path.Combine(folder, "Npgsql.dll"), "earlier build");
        Run("InstallPlugin.exe", home, registry);
        Assert.Equal(File.ReadAllBytes(Path.Combine(Bin, "Npgsql.dll")), File.ReadAllBytes(Path.Combine(folder, "Npgsql.dll")));
        Run("UninstallPlugin.exe", home, registry);
        Assert.Empty(Directory.GetFiles(folder));

        // Without ArcGIS Desktop's key nothing is installed, and the installer fails.
        string bare = NewFolder();
        // A new empty folder as the registry has no ArcGIS Desktop key.
        Assert.Equal(1, Run("InstallPlugin.exe", bare, NewFolder()));
        Assert.False(Directory.Exists(Path.Combine(bare, "ArcGIS")));
    }

    /// <summary>Runs TOOL in ArcMap on the track; at idle reads the dialog (after picking the type switchTo, if any) and closes it.</summary>
    static (string type, string bars) Pick(string tool, int? switchTo, params string[] track)
    {
        string type = null, bars = null;
        EventHandler read = null;
        // Runs at each idle of the UI message loop and does nothing until an OpenChartDialog form
        // is open. It then unhooks itself, so the dialog is read only once.
        read = (sender, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "OpenChartDialog");
            if (dialog == null) return;
            Application.Idle -= read;
            ComboBox list = dialog.Controls.OfType<ComboBox>().Single();
            // Setting SelectedIndex raises SelectedIndexChanged, which makes the dialog reload its
            // chart, so the points read below are for the new type.
            if (switchTo != null) list.SelectedIndex = switchTo.Value;
            // LoadChart clears CurveList before it adds its bar, so exactly one curve is expected.
            IPointList points = dialog.Controls.OfType<ZedGraphControl>().Single().GraphPane.CurveList.Single().Points;
            type = list.Text;
            // Each bar becomes "year:hectares", joined by spaces. With no rows this gives the
            // empty string.
            bars = string.Join(" ", Enumerable.Range(0, points.Count).Select(i => points[i].X + ":" + points[i].Y));
            dialog.Close();
        };
        Application.Idle += read;
        ArcMapApplication.Main(new[] { Path.Combine(Bin, "ArcsForGISESRI1061.esriAddIn"), tool }.Concat(track).ToArray());
        // Unhooks the handler again in case no dialog ever opened.
        Application.Idle -= read;
        return (type, bars);
    }

    /// <summary>
    /// Tracks are in display pixels, which the stub maps to degrees as -180 + 0.36x and 90 - 0.36y.
    /// For example, pixel 332,278 becomes -60.48, -10.08 degrees before the tool projects it to Web
    /// Mercator.
    /// </summary>
    [Theory]
    [InlineData("PartPoly", "deforest", "2016:1200 2017:1850 2018:3000", "320 270 340 270 330 285")]
    [InlineData("PartRect", "harvest", "2016:800 2017:950 2019:400", "330 280 340 290")]
    [InlineData("PointSelector", "thin", "2017:300 2018:450 2020:700", "332 278")]
    public void EachToolOpensTheChartOfItsTypeForThePickedPlace(string tool, string type, string bars, string track)
    {
        Assert.Equal((type, bars), Pick(tool, null, track.Split(' ')));
    }

    [Fact]
    public void AnotherTypeReloadsTheChartAndAPlaceWithNoRowsGivesNoBars()
    {
        // Index 0 is deforest, the first name in the drop-down, so the point tool's chart is
        // reloaded for that type at the same place.
        Assert.Equal(("deforest", "2016:1200 2017:1850 2018:2400"), Pick("PointSelector", 0, "332", "278"));
        // Pixel 500,250 maps to 0,0 degrees, where no rows match. The type stays thin and the bar
        // list is empty.
        Assert.Equal(("thin", ""), Pick("PointSelector", null, "500", "250"));
    }
}
