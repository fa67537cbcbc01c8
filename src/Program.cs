using System;

namespace MeldeVel.Cli
{
    public class Program
    {
        
        public static void Main(string[] args)
        {
            log4net.Config.BasicConfigurator.Configure();
            // Any exception from parsing or generation is caught here, logged, and ends the program
            // with exit code 1.
            try
            {
                CommandLine cli = new CommandLine(args);
                cli.Run();
            } catch (Exception e)
            {
                log4net.LogManager.GetLogger(typeof(Program)).Error("License file generation failed", e);
                Environment.ExitCode = 1;

            }

        }
    }
}
