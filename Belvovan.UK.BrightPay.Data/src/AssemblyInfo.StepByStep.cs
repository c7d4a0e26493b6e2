/*
 * Holds the data for a step-by-step explanation: a title, a description, ordered instructions and
 * tables, plus a letter generator for labelling steps. GetNextIdentifier hands out letters from a
 * fixed cycle and can record each one under a named buffer. ReadIdentifierBuffer later joins the
 * letters recorded under that name into one string such as "A+B", and by default discards the
 * buffer. The letter counter is shared by every buffer, so interleaved buffers get non-consecutive
 * letters. The table and column classes describe the tabular parts of the explanation.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System.Collections.Generic;
    using System.Windows;

    public class StepByStepInstructionSet
    {
        private List<StepByStepInstruction> _instructions;
        private List<StepByStepTable> _tables;

        private static readonly string[] Identifiers = new[] {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "J",
            "K",
            "L",
            "M",
            "N",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"
        };

        /// <summary>
        /// Position of the next letter in Identifiers; it starts at 0 and is never reset, not even
        /// when a buffer is read.
        /// </summary>
        private int _identifierIndex;
        /// <summary>
        /// Letters recorded per buffer name, created lazily, so a null field means no letter has
        /// been recorded yet.
        /// </summary>
        private Dictionary<string, List<string>> _identifierBuffers;

        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both lists are created on first access, so callers can add instructions and tables
        /// without null checks.
        /// </summary>
        public List<StepByStepInstruction> Instructions { get { return _instructions ?? (_instructions = new List<StepByStepInstruction>()); } }
        public List<StepByStepTable> Tables { get { return _tables ?? (_tables = new List<StepByStepTable>()); } }

        public string IsEmptyDescription { get; set; }

        private Dictionary<string, List<string>> IdentifierBuffers { get { return _identifierBuffers ?? (_identifierBuffers = new Dictionary<string, List<string>>()); } }

        public StepByStepInstructionSet()
            : this(null, null)
        {
        }

        public StepByStepInstructionSet(string title)
            : this(title, null)
        {
        }

        public StepByStepInstructionSet(string title, string description)
        {
            Title = title;
            Description = description;
        }


        /// <summary>
        /// Passing false gives a null buffer, so the letter is not recorded; true records it under
        /// the empty-string default buffer that the parameterless ReadIdentifierBuffer reads.
        /// </summary>
        public string GetNextIdentifier(bool useDefaultBuffer = false)
        {
            return GetNextIdentifier(useDefaultBuffer ? string.Empty : null);
        }

        public string GetNextIdentifier(string buffer)
        {
            var result = Identifiers[_identifierIndex];

            // Example: after 24 calls the index is back to 0, so the 25th call returns A again.
            _identifierIndex = (_identifierIndex + 1) % Identifiers.Length;

            // A null buffer name means the letter is only returned; any other name, including the
            // empty string, records it in call order.
            if (buffer != null) {
                if (!IdentifierBuffers.ContainsKey(buffer)) {
                    IdentifierBuffers[buffer] = new List<string>();
                }

                IdentifierBuffers[buffer].Add(result);
            }

            return result;
        }

        /// <summary>
        /// Reads the default buffer filled by GetNextIdentifier(true), joins it with "+" and
        /// removes it.
        /// </summary>
        public string ReadIdentifierBuffer()
        {
            return ReadIdentifierBuffer(string.Empty);
        }

        public string ReadIdentifierBuffer(string buffer)
        {
            return ReadIdentifierBuffer(buffer, "+");
        }

        /// <summary>
        /// Joins with "+" in recorded order; isPersisting true keeps the buffer, so it can be read
        /// again and extended.
        /// </summary>
        public string ReadIdentifierBuffer(string buffer, bool isPersisting)
        {
            return ReadIdentifierBuffer(buffer, "+", false, isPersisting);
        }

        public string ReadIdentifierBuffer(string buffer, string concatenator)
        {
            return ReadIdentifierBuffer(buffer, concatenator, false);
        }

        public string ReadIdentifierBuffer(string buffer, string concatenator, bool isReverse)
        {
            return ReadIdentifierBuffer(buffer, concatenator, isReverse, false);
        }

        public string ReadIdentifierBuffer(string buffer, string concatenator, bool isReverse, bool isPersisting)
        {
            // An unknown buffer name, or no buffer recorded at all, gives null rather than an
            // empty string.
            if (_identifierBuffers == null || !IdentifierBuffers.ContainsKey(buffer)) {
                return null;
            }

            var result = string.Empty;

            for (var i = 0; i < IdentifierBuffers[buffer].Count; i++) {
                // The concatenator goes only between letters, and with isReverse the list is
                // walked from its end. Example: A, B and C recorded and joined with "+" give
                // "A+B+C", or "C+B+A" when reversed.
                result += (result.Length > 0 ? concatenator : null) + IdentifierBuffers[buffer][isReverse ? IdentifierBuffers[buffer].Count - 1 - i : i];
            }

            // Clearing and removing the buffer means a later read of the same name returns null
            // until new letters are recorded.
            if (!isPersisting) {
                IdentifierBuffers[buffer].Clear();
                IdentifierBuffers.Remove(buffer);
            }

            return result;
        }
    }

    public class StepByStepTable
    {
        private List<StepByStepResult[]> _rows;

        public string Description { get; set; }
        public List<StepByStepTableColumn> Columns { get; private set; }
        /// <summary>
        /// Rows is created on first access, while Columns is fixed at construction.
        /// </summary>
        public List<StepByStepResult[]> Rows { get { return _rows ?? (_rows = new List<StepByStepResult[]>()); } }

        public StepByStepTable(string description, IEnumerable<StepByStepTableColumn> columns)
        {
            Description = description;
            // The given columns are copied into a new list, so later changes to the caller's
            // sequence do not reach the table; a null sequence makes the List constructor throw.
            Columns = new List<StepByStepTableColumn>(columns);
        }
    }

    public class StepByStepTableColumn
    {
        public string Name { get; set; }
        public TextAlignment TextAlignment { get; set; }

        /// <summary>
        /// Columns default to right alignment.
        /// </summary>
        public StepByStepTableColumn(string name)
            : this(name, TextAlignment.Right)
        {
        }

        public StepByStepTableColumn(string name, TextAlignment textAlignment)
        {
            Name = name;
            TextAlignment = textAlignment;
        }
    }

    public partial class OrderInstruction
    {
        public bool IsReverse { get; set; }
        public bool IsNumberString { get; set; }

        public OrderInstruction(bool isReverse, bool isNumberString = false)
        {
            IsReverse = isReverse;
            IsNumberString = isNumberString;
        }
    }

    public class HmrcPeriodType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
