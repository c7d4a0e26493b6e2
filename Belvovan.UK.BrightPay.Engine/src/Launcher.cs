/*
 * Parses the command line into CommandLineOptions. Only when --console is given does it run the
 * requested actions, in a fixed order: app-domain info, then a dump of the input file, then the
 * gateway test. Start and end messages go to standard error, and any exception is printed to
 * standard output.
 */
namespace Belvovan.UK.BrightPay.Engine
{
    using System;
    using System.IO;
    using System.Data.Entity;
    using CommandLine;

    public class Launcher
    {
        public static void StartEngine(string[] args)
        {
            try
            {
                LogToStderr("UK BrightPay Engine is initialising...");

                CommandLineOptions options = null;

                // WithParsed assigns options only on success, so checking Tag against Parsed keeps
                // options non-null inside the block. On a parse failure nothing else runs.
                if (CommandLine.Parser.Default.ParseArguments<CommandLineOptions>(args).WithParsed(parsed => options = parsed).Tag == CommandLine.ParserResultType.Parsed)
                {
                    if (options.Console)
                    {
                        Developer developer = new Developer();

                        if (options.AppDomain)
                        {
                            Console.WriteLine(string.Format("{0}", developer.AppDomainInfo()));
                        }

                        if (options.Output)
                        {
                            string inputFile = options.InputFile;
                            Mechanic.DumpDataFileToConsole(inputFile, null);
                        }

                        if (options.Test)
                        {
                            EngineTest engineTest = new EngineTest(options.InputFile);
                            engineTest.Run();
                        }

                        Console.WriteLine("Any key to exit...");
                        // ReadLine returns once a line is entered, which keeps the process alive
                        // while the test's handlers may still print.
                        Console.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception initialising UK BrightPay Engine: {0}", ex.ToString());
            }
            finally
            {
                // Runs alike on success, on parse failure and after an exception.
                Launcher.LogToStderr("UK BrightPay Engine initialised.");
            }
        }

        public static void LogToStderr(string msg)
        {
            System.IO.TextWriter stderr = System.Console.Error;
            stderr.WriteLine(msg);
        }
    }
}
