/*
 * Scans a folder tree for .nupkg archives, reads each one's nuspec metadata and saves a single XML
 * list of id, version, authors, license and project URL per package, skipping ids that start with
 * the ignored prefix.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace MeldeVel.NugetThirdPartyLicenseFileGenerator
{
    public class LicenseFileGenerator(string rootDirectory, string generatedFileLocation, string generatedFileName, string ignoredNameSpace)
    {
        public void Generate()
        {
            XElement packages = new XElement("Packages");
            foreach (string nupkg in Directory.GetFiles(rootDirectory, "*.nupkg", SearchOption.AllDirectories))
            {
                XElement metadata;
                using (ZipArchive archive = ZipFile.OpenRead(nupkg))
                using (Stream nuspec = archive.Entries.First(entry => entry.FullName.EndsWith(".nuspec")).Open())
                {
                    // Nuspec files use several XML namespaces, so elements are found by local name.
                    metadata = XDocument.Load(nuspec).Root.Elements().First(element => element.Name.LocalName == "metadata");
                }
                // Yields null when the element is absent, and an XElement given null content is
                // written as an empty element.
                string Value(string name) => metadata.Elements().FirstOrDefault(element => element.Name.LocalName == name)?.Value;

                string id = Value("id");
                // The empty check is needed because every id starts with an empty string, so
                // without it all packages would be skipped.
                if (ignoredNameSpace != "" && id.StartsWith(ignoredNameSpace))
                {
                    continue;
                }
                packages.Add(new XElement("Package",
                    new XElement("Id", id),
                    new XElement("Version", Value("version")),
                    new XElement("Authors", Value("authors")),
                    new XElement("License", Value("license") ?? Value("licenseUrl")),
                    new XElement("ProjectUrl", Value("projectUrl"))));
            }
            packages.Save(Path.Combine(generatedFileLocation, generatedFileName));
        }
    }
}
