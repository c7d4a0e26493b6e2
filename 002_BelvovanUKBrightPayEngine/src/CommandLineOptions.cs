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
            DefaultValue = false,
            HelpText = "Run in console mode.")]
        public bool Console { get; set; }

        /// <summary>
        /// Without -i, the file EngineTest.bpuk14 is used, resolved against the working directory.
        /// </summary>
        [Option('i', "input",
            Required = false,
            DefaultValue = "EngineTest.bpuk14",
            HelpText = "Input file to be processed.")]
        public string InputFile { get; set; }

        [Option('o', "output",
            DefaultValue = false,
            HelpText = "Output entity data.")]
        public bool Output { get; set; }

        [Option('a', "appdomain",
            DefaultValue = false,
            HelpText = "Display app domain info.")]
        public bool AppDomain { get; set; }

        /// <summary>
        /// Defaults and Verbose are parsed but not read by the launcher.
        /// </summary>
        [Option('d', "defaults",
            DefaultValue = false,
            HelpText = "Display defaults.")]
        public bool Defaults { get; set; }

        [Option('v', "verbose",
            DefaultValue = false,
            HelpText = "Verbose output.")]
        public bool Verbose { get; set; }

        [Option('t', "test",
            DefaultValue = false,
            HelpText = "Run test.")]
        public bool Test { get; set; }

        /// <summary>
        /// Filled in by the parser with errors, which DefaultParsingErrorsHandler adds to the help
        /// text.
        /// </summary>
        [ParserState]
        public IParserState LastParserState { get; set; }

        [HelpOption]
        public string GetUsage()
        {
            return HelpText.AutoBuild(this, (HelpText current) => HelpText.DefaultParsingErrorsHandler(this, current), false);
        }
    }
}
