namespace Belvovan.UK.BrightPay.Engine
{
    using CommandLine;
    using CommandLine.Text;

    public class CommandLineOptions
    {
        /// <summary>
        /// Console must be set for the other switches to have any effect.
        /// </summary>
        [Option('c', "console", 
            Required = false, 
            Default = false,
            HelpText = "Run in console mode.")]
        public bool Console { get; set; }

        /// <summary>
        /// Without -i, the file EngineTest.bpuk14 is used, resolved against the working directory.
        /// </summary>
        [Option('i', "input",
            Required = false,
            Default = "EngineTest.bpuk14",
            HelpText = "Input file to be processed.")]
        public string InputFile { get; set; }

        [Option('o', "output",
            Default = false,
            HelpText = "Output entity data.")]
        public bool Output { get; set; }

        [Option('a', "appdomain",
            Default = false,
            HelpText = "Display app domain info.")]
        public bool AppDomain { get; set; }

        /// <summary>
        /// Defaults and Verbose are parsed but not read by the launcher.
        /// </summary>
        [Option('d', "defaults",
            Default = false,
            HelpText = "Display defaults.")]
        public bool Defaults { get; set; }

        [Option('v', "verbose",
            Default = false,
            HelpText = "Verbose output.")]
        public bool Verbose { get; set; }

        [Option('t', "test",
            Default = false,
            HelpText = "Run test.")]
        public bool Test { get; set; }

        // The parser state and the usage text with its parsing errors (GetUsage) are built by
        // CommandLineParser 2 itself, which writes them to the console on --help or an error.
    }
}
