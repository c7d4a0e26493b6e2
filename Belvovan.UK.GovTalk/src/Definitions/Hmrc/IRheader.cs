/*
 * Header for these submissions, holding a required period end and sender along with optional keys,
 * principal, agent, currency, manifest and IRmark. Each child structure is created up front, so it
 * is never null until something reassigns it.
 */
using System;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc {
    public class IRheader : Structure {
        /// <summary>
        /// The date is written with the custom pattern yyyy-MM-dd, so any time-of-day part is
        /// dropped.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "PeriodEnd", IsRequired = true, StringFormat = "yyyy-MM-dd")]
        public DateTime? PeriodEnd;

        /// <summary>
        /// This has no default, so it stays null until a caller sets it.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "Sender", IsRequired = true)]
        public SenderType? Sender;

        [Node(Type = NodeType.Element, Name = "Keys")]
        public Keys Keys = new Keys();

        [Node(Type = NodeType.Element, Name = "Principal")]
        public Principal Principal = new Principal();

        [Node(Type = NodeType.Element, Name = "Agent")]
        public Agent Agent = new Agent();

        /// <summary>
        /// This starts as GBP, so the element has a value unless a caller sets it to null.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "DefaultCurrency")]
        public Currency? DefaultCurrency = Currency.GBP;

        [Node(Type = NodeType.Element, Name = "Manifest")]
        public Manifest Manifest = new Manifest();

        [Node(Type = NodeType.Element, Name = "IRmark")]
        public IRmark IRmark = new IRmark();
    }
}
