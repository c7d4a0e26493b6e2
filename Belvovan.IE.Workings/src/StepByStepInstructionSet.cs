using System;
using System.Collections.Generic;

namespace Belvovan.IE.Workings
{
    /// <summary>
    /// A titled, described list of explanation steps that also hands out step letters and can
    /// gather them into named buffers to build labels such as "A+B+C".
    /// </summary>
    public class StepByStepInstructionSet
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public List<StepByStepInstruction> Instructions
        {
            get
            {
                // Created on first read, so the list is never null for callers.
                return _instructions ?? (_instructions = new List<StepByStepInstruction>());
            }
        }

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
            this.Title = title;
            this.Description = description;
        }

        public string GetNextIdentifier(bool useDefaultBuffer = false)
        {
            // Passing true records the letter in the buffer keyed by the empty string, the one the
            // parameterless ReadIdentifierBuffer reads; false records nothing.
            return this.GetNextIdentifier(useDefaultBuffer ? "" : null);
        }

        public string GetNextIdentifier(string buffer)
        {
            var next = Identifiers[this._identifierIndex];

            this._identifierIndex = (this._identifierIndex + 1) % Identifiers.Length;

            // A null buffer name only advances the letter; any other name, the empty string
            // included, collects it.
            if (buffer != null)
            {
                if (!IdentifierBuffers.ContainsKey(buffer))
                {
                    IdentifierBuffers[buffer] = new List<string>();
                }

                IdentifierBuffers[buffer].Add(next);
            }
            
            return next;
        }

        public string ReadIdentifierBuffer()
        {
            return ReadIdentifierBuffer(String.Empty, "+", false, false);
        }

        public string ReadIdentifierBuffer(string buffer)
        {
            return ReadIdentifierBuffer(buffer, "+", false, false);
        }

        public string ReadIdentifierBuffer(string buffer, bool isPersisting)
        {
            return ReadIdentifierBuffer(buffer, "+", false, isPersisting);
        }

        public string ReadIdentifierBuffer(string buffer, string concatenator)
        {
            return ReadIdentifierBuffer(buffer, concatenator, false, false);
        }

        public string ReadIdentifierBuffer(string buffer, string concatenator, bool isReverse)
        {
            return ReadIdentifierBuffer(buffer, concatenator, isReverse, false);
        }

        public string ReadIdentifierBuffer(string buffer, string concatenator, bool isReverse, bool isPersisting)
        {
            // Checking the field first avoids creating the dictionary just to find it empty. An
            // unknown buffer returns null, not an empty string.
            if (_identifierBuffers == null || !IdentifierBuffers.ContainsKey(buffer))
            {
                return null;
            }

            var text = String.Empty;

            for (var index = 0; index < IdentifierBuffers[buffer].Count; index++)
            {
                // With isReverse the latest letter comes first, e.g. collected A, B, C read as
                // "C+B+A".
                text += (text.Length > 0 ? concatenator : null) + IdentifierBuffers[buffer][isReverse ? IdentifierBuffers[buffer].Count - 1 - index : index];
            }

            // By default reading consumes the buffer, so a second read of the same name returns
            // null until new letters are added.
            if (!isPersisting)
            {
                IdentifierBuffers[buffer].Clear();
                IdentifierBuffers.Remove(buffer);
            }

            return text;
        }

        private List<StepByStepInstruction> _instructions;

        private int _identifierIndex;

        private Dictionary<string, List<string>> _identifierBuffers;

        private static readonly string[] Identifiers
            = { "A", "B", "C", "D", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        private Dictionary<string, List<string>> IdentifierBuffers
        {
            get
            {
                return _identifierBuffers ?? (_identifierBuffers = new Dictionary<string, List<string>>());
            }
        }
    }
}
