/*
 * Groups titled instructions and hands out letter labels for referring to intermediate results.
 * All labels come from one rotating sequence shared by the whole set. A label can also be recorded
 * in a named buffer. Reading a buffer joins its labels, for example "A+B+C", and by default
 * discards the buffer. The instruction list and the buffer map are both created on first access.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.UK.Workings {
    public class StepByStepInstructionSet {
        public String Title { get; set; }
        public String Description { get; set; }

        private List<StepByStepInstruction> _instructions;
        public List<StepByStepInstruction> Instructions {
            get {
                return this._instructions ?? (this._instructions = new List<StepByStepInstruction>());
            }
        }

        int _identifierIndex = 0;
        private static readonly String[] Identifiers = { "A", "B", "C", "D", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        private Dictionary<String, List<String>> _identifierBuffers;
        private Dictionary<String, List<String>> IdentifierBuffers {
            get {
                return _identifierBuffers ?? (_identifierBuffers = new Dictionary<string, List<string>>());
            }
        }

        public StepByStepInstructionSet() : this(null, null) {
        }

        public StepByStepInstructionSet(String title) : this(title, null) {
        }

        public StepByStepInstructionSet(String title, String description) {
            this.Title = title;
            this.Description = description;
        }

        public String GetNextIdentifier(Boolean useDefaultBuffer = false) {
            // true records into the default buffer, keyed by the empty string, which the
            // parameterless ReadIdentifierBuffer reads. false passes null, so the label is issued
            // but not recorded.
            return this.GetNextIdentifier(useDefaultBuffer ? String.Empty : null);
        }

        public String GetNextIdentifier(String buffer) {
            String identifier = Identifiers[this._identifierIndex];

            this._identifierIndex = (this._identifierIndex + 1) % Identifiers.Length;
            if(buffer != null) {
                if (!this.IdentifierBuffers.ContainsKey(buffer)) {
                    this.IdentifierBuffers[buffer] = new List<string>();
                }
                this.IdentifierBuffers[buffer].Add(identifier);
            }
            return identifier;
        }

        public String ReadIdentifierBuffer() {
            return this.ReadIdentifierBuffer(String.Empty, "+", false, false);
        }

        public String ReadIdentifierBuffer(String buffer) {
            return this.ReadIdentifierBuffer(buffer, "+", false, false);
        }

        public String ReadIdentifierBuffer(String buffer, Boolean isPersisting) {
            return this.ReadIdentifierBuffer(buffer, "+", false, isPersisting);
        }

        public String ReadIdentifierBuffer(String buffer, String concatenator) {
            return this.ReadIdentifierBuffer(buffer, concatenator, false, false);
        }

        public String ReadIdentifierBuffer(String buffer, String concatenator, Boolean isReverse) {
            return this.ReadIdentifierBuffer(buffer, concatenator, isReverse, false);
        }

        public String ReadIdentifierBuffer(String buffer, String concatenator, Boolean isReverse, Boolean isPersisting) {
            // Testing the backing field first avoids creating the map just to answer no. An
            // unknown buffer, or one already read without persisting, returns null rather than an
            // empty string. Once the map exists, a null buffer name reaches ContainsKey, which
            // throws ArgumentNullException.
            if (this._identifierBuffers == null || !this.IdentifierBuffers.ContainsKey(buffer)) {
                return null;
            }
            String concatenatedIdentifierBuffer = String.Empty;
            for (int i = 0; i < this.IdentifierBuffers[buffer].Count; i++) {
                // The concatenator goes only between entries. With isReverse the list is walked
                // from the end, so recorded A, B, C gives "C+B+A".
                concatenatedIdentifierBuffer += (concatenatedIdentifierBuffer.Length > 0 ? concatenator : null) + this.IdentifierBuffers[buffer][isReverse ? this.IdentifierBuffers[buffer].Count - 1 - i : i];
            }
            // With isPersisting the same buffer can be read again and keeps collecting labels.
            if (!isPersisting) {
                this.IdentifierBuffers[buffer].Clear();
                this.IdentifierBuffers.Remove(buffer);
            }
            return concatenatedIdentifierBuffer;
        }
    }
}
