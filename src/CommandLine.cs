/*
 * Parses -r, -o, -n and -i into static settings, then runs the license file generator with them.
 * The constructor fills the fields and logs any unrecognised arguments and the final values; Run
 * passes the four values to LicenseFileGenerator and calls Generate. Options left out keep their
 * defaults.
 */
using NDesk.Options;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MeldeVel.Cli
{
    public class CommandLine
    {

        private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(Program));

        


        private static string GeneratedFileName = "ThirdPartyLicenses.xml";
        /// <summary>
        /// Takes the entry assembly's folder, e.g. "C:\tools\gen.exe" gives "C:\tools".
        /// </summary>
        private static string RootDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
        /// <summary>
        /// Copied once at type initialization, so -r alone leaves the output in the assembly
        /// folder; only -o moves it.
        /// </summary>
        private static string GeneratedFileLocation = RootDirectory;
        private static string IgnoredNameSpace = "";

        OptionSet commandLineOptions;

        public CommandLine(string[] args)
        {

            // A trailing "=" makes each option take a value; the lambdas write to static fields,
            // so settings persist across instances.
            this.commandLineOptions = new NDesk.Options.OptionSet()
   {
       { "r=", "Root ", parameter => CommandLine.RootDirectory = parameter },
       { "o=", "Output location", parameter => CommandLine.GeneratedFileLocation = parameter },
       { "n=", "Output name", parameter => CommandLine.GeneratedFileName = parameter  },
       { "i=", "ignore me", parameter => CommandLine.IgnoredNameSpace = parameter  },
   };
            // Parse returns the arguments it could not match; these are only logged, so a mistyped
            // option does not stop the run.
            List<string> unknownCommandLineArguments =  this.commandLineOptions.Parse(args);

            foreach (string unknownCommandLineArgument in unknownCommandLineArguments)
            {
                LOG.Info(string.Format("Extra???????? [{0}]", unknownCommandLineArgument));
            }
            LOG.Info(string.Format("Looking for Nupkg files in root directory [{0}]", RootDirectory));
            LOG.Info(string.Format("Output location set to [{0}]", GeneratedFileLocation));
            LOG.Info(string.Format("Output file set to [{0}]", GeneratedFileName));
            LOG.Info(string.Format("Ignored namespace set to [{0}]", IgnoredNameSpace));
    }

        public void Run()
        {
            // With no arguments the values are the assembly folder twice, "ThirdPartyLicenses.xml"
            // and an empty string.
            MeldeVel.NugetThirdPartyLicenseFileGenerator.LicenseFileGenerator licenseFileGenerator = new NugetThirdPartyLicenseFileGenerator.LicenseFileGenerator(
                RootDirectory,
                GeneratedFileLocation,
                GeneratedFileName,
                IgnoredNameSpace
            );

            licenseFileGenerator.Generate();

        }

    }
}
