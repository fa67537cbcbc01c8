using System;

namespace MeldeVel.Cli
{
    public class Program
    {
        
        public static void Main(string[] args)
        {
            log4net.Config.BasicConfigurator.Configure();
            // Any exception from parsing or generation is caught here, so the program ends without
            // reporting it.
            try
            {
                JalraFen cli = new JalraFen(args);
                cli.Run();
            } catch (Exception)
            {


            }

        }
    }
}
