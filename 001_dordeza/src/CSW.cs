using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

public static class CSW
{
    /// <summary>
    /// Major SolidWorks Api version ( = top value in the supported SolidWorks year table) used to build this addin.
    /// </summary>
    public const int SolidWorksTargetVersion = 2025;

    /// <summary>
    /// Minimum the SolidWorks Api version ( = lowest value in the supported SolidWorks year table) used to build this addin.
    /// </summary>
    public const int SolidWorksMinTargetVersion = 0;

    /// <summary>
    /// The version of the .NET framework to be targeted by galnozoSOLIDWORKS .NET applications.
    /// </summary>
    public const string DotNetTargetVersion = "v4.7.2";

    /// <summary>
    /// Path to binaries of galnozoWORKS framework. Empty if debug mode is disabled.
    /// </summary>
    public const string GalnozoWorksBinaryDir = "C:/dev/galnozoWORKS-Build/VC14/dynamic/x64/bin";

    /// <summary>
    /// Path to data of galnozoWORKS framework. Empty if debug mode is disabled.
    /// </summary>
    public const string GalnozoWorksDataDir = "";

    /// <summary>
    /// Url to http/https get request that should return the currently active Publisher version and download location.
    /// </summary>
    public const string PublishHttpGetUrl = "https://www.publisher.example/downloads/addin/Publisher.xml";

    /// <summary>
    /// Url to http/https get request that should return the currently active Publisher library version and download location.
    /// </summary>
    public const string PublishLibraryHttpGetUrl = "";

    /// <summary>
    /// Filename of License Template resource. Ignored if empty.
    /// </summary>
    public const string LicenseTemplateResourceFile = "";

    /// <summary>
    /// Current environment where the new Publisher version is published. Invalid if empty.
    /// </summary>
    public const string PublishEnvironment = "PRODUCTION";

    // *** The following variables are only to be modified by galnozoSOLIDWORKS Deploy when deploying an installation!
    public const string ProductInstallationsDir = "C:/dev/galnozoSOLIDWORKS-Deploy/installations/dordeZa/2025";
    /// <summary>
    /// If in debug mode: Returns the absolute path to the galnozoWORKS framework to allow using a custom build.
    /// If in release mode: Returns the path to the subdirectory as specified by the parameter relative to the executing assembly (DordeZa.dll).
    /// </summary>
    /// <param name="subDir">The subdirectory containing the galnozoWORKS released framework.</param>
    /// <returns>The galnozoWORKS framework location</returns>
    public static string GetGalnozoWorksLocation(string subDir = "galnozoWORKS")
    {
        // Starts from the folder holding the executing assembly; both branches below overwrite
        // this value before it is returned.
        string ciWorksLocation = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        // With a debugger attached the fixed build directory is used, so a custom framework build
        // can be loaded without copying it next to the addin.
        if (Debugger.IsAttached)
        {
            ciWorksLocation = GalnozoWorksBinaryDir;
        }
        else
        {
            // GetFullPath normalises the combined path, so a subDir holding ".." segments resolves
            // to an absolute folder.
            ciWorksLocation = System.IO.Path.GetFullPath(System.IO.Path.Combine(ciWorksLocation, subDir));
        }

        return ciWorksLocation;
    }

    /// <summary>
    /// Returns false and leaves PATH unchanged when the framework folder does not exist, so callers
    /// can stop before native loads fail.
    /// </summary>
    public static bool SetDllDirectory(string subDir = "galnozoWORKS")
    {
        string ciWorksLocation = GetGalnozoWorksLocation(subDir);
        if (!System.IO.Directory.Exists(ciWorksLocation))
        {
            return false;
        }
        string currentPath = Environment.GetEnvironmentVariable("PATH");
        // Appends to this process's PATH only, so the framework's native libraries can be found
        // when loaded; repeated calls append the folder again.
        Environment.SetEnvironmentVariable("PATH", currentPath + ";" + ciWorksLocation);
        return true;
    }
}
