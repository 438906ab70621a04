/*
 * Removes an ArcGIS Desktop add-in for the current user by deleting five named files from the
 * add-in folder for the installed ArcGIS version. The version comes from the machine registry, and
 * the folder is the user's Documents ArcGIS AddIns folder plus that version.
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace UninstallPlugin
{
    class Program
    {
        static void Main(string[] args)
        {
            string _pluginFolder = "";
            RegistryKey regArcSoft = Registry.LocalMachine;
            regArcSoft = regArcSoft.OpenSubKey("SOFTWARE\\WOW6432Node\\ESRI\\ArcGIS");
            object objArcSoftVersion = regArcSoft.GetValue("RealVersion");
           
            //C:\Users\<user>\Documents\ArcGIS\AddIns\Desktop10.6
            string _pluginAppFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\ArcGIS\\AddIns";
            if (Directory.Exists(_pluginAppFolder))
            {
                // Only the first two dot-separated parts of the version are used, so a RealVersion
                // of "10.6.1" gives "...\ArcGIS\AddIns\Desktop10.6".
                _pluginFolder = _pluginAppFolder + "\\Desktop" + objArcSoftVersion.ToString().Split('.')[0] + "." + objArcSoftVersion.ToString().Split('.')[1];
            }

            // If the AddIns folder is absent, the path is still the empty string, which
            // Directory.Exists reports as false, so nothing is deleted.
            if (Directory.Exists(_pluginFolder))
            {
                // Each file is checked before it is deleted, so files that are already gone are
                // skipped.
                if (File.Exists(_pluginFolder + "\\ArcsForGISESRI1061.dll"))
                    File.Delete(_pluginFolder + "\\ArcsForGISESRI1061.dll");
                if (File.Exists(_pluginFolder + "\\ArcsForGISESRI1061.esriAddIn"))
                    File.Delete(_pluginFolder + "\\ArcsForGISESRI1061.esriAddIn");
                if (File.Exists(_pluginFolder + "\\ARCSLicenseChecker.dll"))
                    File.Delete(_pluginFolder + "\\ARCSLicenseChecker.dll");
                if (File.Exists(_pluginFolder + "\\ArcsForGISESRI1061.dll.config"))
                    File.Delete(_pluginFolder + "\\ArcsForGISESRI1061.dll.config");
                if (File.Exists(_pluginFolder + "\\Npgsql.dll"))
                    File.Delete(_pluginFolder + "\\Npgsql.dll");
            }

        }
    }
}
