using System.Runtime.CompilerServices;

// The gateway stand-in checks IRmarks with HmrcMessage.Canonicalize.
[assembly: InternalsVisibleTo("GovTalkGateway")]
