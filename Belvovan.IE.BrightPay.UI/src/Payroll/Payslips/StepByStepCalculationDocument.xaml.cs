/*
 * Builds a WPF flow document that lays out a step-by-step calculation as headings, text paragraphs
 * and, for each instruction set, a three-column table of description, result and calculation. Each
 * Add method appends to the end of Blocks, so content appears in the order the caller adds it.
 * Paragraph styles and the alternate row brush are looked up by resource key with FindResource, so
 * the markup loaded by the constructor must define them or the lookup throws. The calculation
 * string of each instruction is split character by character into separately styled runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// Interaction logic for StepByStepCalculationDocument.xaml
    /// </summary>
    public partial class StepByStepCalculationDocument : FlowDocument
    {
        #region Initialisation

        /// <summary>
        /// Parameterless constructor for use with factories and reflection.
        /// </summary>
        public StepByStepCalculationDocument() : base()
        {
            // Loads the markup that holds the styles and brushes the Add methods look up, so it
            // has to run before any content is added.
            InitializeComponent();
        }

        #endregion

        #region Content Public Methods

        /// <summary>
        /// Add a title to the document.
        /// </summary>
        /// <param name="title">Title of the document</param>
        public void AddTitle(string title)
        {
            // With a null subtitle only the title goes in; if the title is also empty, an empty
            // heading paragraph is still appended.
            this.AddTitle(title, null);
        }

        /// <summary>
        /// Add a title and optional subtitle to the document.
        /// </summary>
        /// <param name="title">Title of the document</param>
        /// <param name="subtitle">Subtitle of the document</param>
        public void AddTitle(string title, string subtitle)
        {
            var titleParagraph = new Paragraph()
            {
                Style = (Style)this.FindResource("Heading1Paragraph")
            };
            if (!string.IsNullOrEmpty(title))
            {
                titleParagraph.Inlines.Add(title);
            }
            // The separating space is only added when both parts are present, so a lone title or
            // subtitle gets no stray space.
            if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(subtitle))
            {
                titleParagraph.Inlines.Add(" ");
            }
            if (!string.IsNullOrEmpty(subtitle))
            {
                titleParagraph.Inlines.Add(new Run(subtitle) { Style = (Style)this.FindResource("SubtitleRun") });
            }
            // The paragraph is appended even when both strings are empty.
            this.Blocks.Add(titleParagraph);
        }

        /// <summary>
        /// Add text to the document.
        /// </summary>
        /// <param name="text">Text to add</param>
        public void AddText(string text)
        {
            // Each call makes its own paragraph after whatever blocks are already there.
            this.Blocks.Add(new Paragraph(new Run(text)) { Style = (Style)this.FindResource("TextParagraph") });
        }

        /// <summary>
        /// Add each of the given instruction sets to the document.
        /// </summary>
        /// <param name="instructionSets">Instruction set data</param>
        public void AddInstructionSets(IEnumerable<StepByStepInstructionSet> instructionSets)
        {
            // Sets are added in enumeration order, each getting its own heading, description and
            // table.
            foreach (var set in instructionSets)
            {
                this.AddInstructionSet(set);
            }
        }

        /// <summary>
        /// Add an instruction set to the calculation table.
        /// </summary>
        /// <param name="instructionSet">Instruction set containing instruction for the set</param>
        public void AddInstructionSet(StepByStepInstructionSet instructionSet)
        {
            // Title and description are each skipped when null or empty, so a set may contribute
            // nothing but its table.
            if (!string.IsNullOrEmpty(instructionSet.Title))
            {
                this.Blocks.Add(new Paragraph(new Run(instructionSet.Title)) { Style = (Style)this.FindResource("Heading2Paragraph") });
            }
            if (!string.IsNullOrEmpty(instructionSet.Description))
            {
                this.Blocks.Add(new Paragraph(new Run(instructionSet.Description)) { Style = (Style)this.FindResource("DescriptionParagraph") });
            }
            // A set with no instructions adds no table at all.
            if (instructionSet.Instructions.Any())
            {
                var newTable = new Table();
                // The star widths give a 3:1:1 split, so the description takes three fifths of the
                // width, or three quarters when the calculation column collapses.
                newTable.Columns.Add(new TableColumn()
                {
                    Width = new GridLength(3, GridUnitType.Star),
                });
                newTable.Columns.Add(new TableColumn()
                {
                    Width = new GridLength(1, GridUnitType.Star),
                });
                // When no instruction has a calculation, this column is set to zero pixels, but
                // every row still adds a third cell to it.
                newTable.Columns.Add(new TableColumn()
                {
                    Width = instructionSet.Instructions.Any(e => !string.IsNullOrEmpty(e.Calculation)) ? new GridLength(1, GridUnitType.Star) : new GridLength(0, GridUnitType.Pixel),
                });
                this.Blocks.Add(newTable);

                var instructionRowGroup = new TableRowGroup();
                newTable.RowGroups.Add(instructionRowGroup);

                int count = 0;
                foreach (var instruction in instructionSet.Instructions)
                {
                    var tableRow = new TableRow();
                    if (instruction.IsBold)
                    {
                        tableRow.FontWeight = FontWeights.Bold;
                    }
                    if (instruction.IsItalic)
                    {
                        tableRow.FontStyle = FontStyles.Italic;
                    }
                    // The counter is incremented before the test, so the first row keeps the
                    // default background and the second, fourth and so on get the alternate brush.
                    if ((++count) % 2 == 0)
                    {
                        tableRow.Background = (Brush)this.FindResource("AlternateBackgroundBrush");
                    }
                    instructionRowGroup.Rows.Add(tableRow);

                    var description = new TableCell();
                    tableRow.Cells.Add(description);
                    var descriptionParagraph = new Paragraph() { TextAlignment = TextAlignment.Left } ;
                    if (instruction.IsIndented)
                    {
                        // Indented instructions are shifted 15 device-independent units to the
                        // right within the description cell.
                        descriptionParagraph.Margin = new System.Windows.Thickness(15, 0, 0, 0);
                    }
                    description.Blocks.Add(descriptionParagraph);
                    descriptionParagraph.Inlines.Add(new Run(instruction.Description));
                    if (!string.IsNullOrEmpty(instruction.Notes))
                    {
                        // Notes are forced to normal weight so they stay plain even in a bold row;
                        // the leading space separates them from the description.
                        descriptionParagraph.Inlines.Add(new Run(" " + instruction.Notes) { FontWeight = FontWeights.Normal });
                    }

                    var result = new TableCell();
                    tableRow.Cells.Add(result);
                    // The cell is left empty only when Result.Value is null. Any non-null value
                    // is shown using its own ToString.
                    if (instruction.Result.Value != null)
                    {
                        result.Blocks.Add(new Paragraph(new Run(instruction.Result.Value.ToString())) { TextAlignment = TextAlignment.Right });
                    }

                    var calculation = new TableCell() { Padding = new System.Windows.Thickness(10, 2, 10, 2) };
                    tableRow.Cells.Add(calculation);
                    if (!string.IsNullOrEmpty(instruction.Calculation))
                    {
                        // Weight and style are reset so the row's bold or italic settings do not
                        // spill into the calculation text.
                        var calculationParagraph = new Paragraph() { TextAlignment = TextAlignment.Left, FontWeight = FontWeights.Normal, FontStyle = FontStyles.Normal };
                        calculation.Blocks.Add(calculationParagraph);

                        // The operand flag is never cleared within one calculation, so every
                        // letter after the first colon is styled as an operand.
                        bool operandWas = false;
                        bool isInQuote = false;
                        foreach (char letter in instruction.Calculation)
                        {
                            // Apostrophes only toggle quoted mode and are never shown themselves.
                            if (letter == '\'')
                            {
                                isInQuote = !isInQuote;
                            }
                            else
                            {
                                // Colon triggers the next set of visible characters to be operands
                                if (letter == ':')
                                {
                                    // This test comes before the quote check, so a colon inside
                                    // quotes also switches later letters to operands.
                                    operandWas = true;
                                }

                                // Quoted characters and digits are shown as they are, one run per
                                // character.
                                if (isInQuote || (letter >= '0' && letter <= '9'))
                                {
                                    calculationParagraph.Inlines.Add(new Run() { Text = string.Format("{0}", letter) });
                                }
                                else if ((letter >= 'A' && letter <= 'Z') || (letter >= 'a' && letter <= 'z'))
                                {
                                    // Letters outside quotes are lower-cased and styled by whether
                                    // a colon came before them.
                                    calculationParagraph.Inlines.Add(new Run() { Text = letter.ToString().ToLower(), Style = (Style)this.FindResource(operandWas ? "OperandRun" : "VariableRun") });
                                }
                                else
                                {
                                    // Every other character is padded with a space on each side,
                                    // so 'a*b:x' becomes variable a, ' * ', variable b, ' : ',
                                    // operand x, and '1.5' shows as '1 . 5'.
                                    calculationParagraph.Inlines.Add(new Run() { Text = string.Format(" {0} ", letter) });
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
