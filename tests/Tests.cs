/*
 * Builds throwaway package archives in temp folders and checks the generated license list, both
 * through the command-line entry point and by calling the generator directly, covering prefix
 * filtering, the licenseUrl fallback and failure reporting.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using MeldeVel.Cli;
using MeldeVel.NugetThirdPartyLicenseFileGenerator;
using Xunit;

public class Tests
{
    /// <summary>
    /// Random file names let several packages share a folder, and returning the folder lets the
    /// first call set up the root.
    /// </summary>
    private static string Pack(string folder, string metadata)
    {
        Directory.CreateDirectory(folder);
        using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, Path.GetRandomFileName() + ".nupkg"), ZipArchiveMode.Create))
        using (StreamWriter nuspec = new StreamWriter(zip.CreateEntry("p.nuspec").Open()))
        {
            // The default namespace on the root exercises the generator's matching by local name.
            nuspec.Write("<package xmlns=\"http://schemas.microsoft.com/packaging/2013/05/nuspec.xsd\"><metadata>" + metadata + "</metadata></package>");
        }
        return folder;
    }

    /// <summary>
    /// Sorted because the directory scan does not fix package order.
    /// </summary>
    private static string[] Licenses(string file) =>
        XDocument.Load(file).Root.Elements("Package").Select(p => p.Element("Id").Value + ":" + p.Element("License").Value).OrderBy(s => s).ToArray();

    [Fact]
    public void MainWritesTheLicenseFileWithoutTheIgnoredNamespaceAndLogsStrayArguments()
    {
        string root = Pack(Directory.CreateTempSubdirectory().FullName, "<id>Alpha</id><license type=\"expression\">MIT</license>");
        // Beta sits in a subfolder, so finding it shows the search is recursive.
        Pack(Path.Combine(root, "sub"), "<id>Beta</id><license>Apache-2.0</license>");
        // Matches the ignored prefix, so it must be missing from the result.
        Pack(root, "<id>MeldeVel.Core</id><license>MIT</license>");
        string output = Directory.CreateTempSubdirectory().FullName;
        StringWriter console = new StringWriter();
        System.Console.SetOut(console);

        Program.Main(new[] { "-r", root, "-o", output, "-n", "L.xml", "-i", "MeldeVel", "stray" });

        Assert.Equal(new[] { "Alpha:MIT", "Beta:Apache-2.0" }, Licenses(Path.Combine(output, "L.xml")));
        Assert.Contains("Extra???????? [stray]", console.ToString());
    }

    [Fact]
    public void MainLogsAFailureAndSetsExitCodeOne()
    {
        StringWriter console = new StringWriter();
        System.Console.SetOut(console);

        // The root is a random path that is never created, so generation must fail.
        Program.Main(new[] { "-r", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) });

        Assert.Equal(1, System.Environment.ExitCode);
        // Reset so the exit code does not leak into later tests.
        System.Environment.ExitCode = 0;
        Assert.Contains("License file generation failed", console.ToString());
    }

    [Fact]
    public void EmptyIgnoredNamespaceKeepsEveryPackageAndLicenseUrlStandsInForLicense()
    {
        string root = Pack(Directory.CreateTempSubdirectory().FullName, "<id>MeldeVel.Core</id><licenseUrl>https://example.org/l</licenseUrl>");

        new LicenseFileGenerator(root, root, "L.xml", "").Generate();

        Assert.Equal(new[] { "MeldeVel.Core:https://example.org/l" }, Licenses(Path.Combine(root, "L.xml")));
    }
}
