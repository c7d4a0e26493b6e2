/*
 * Wraps a StringBuilder and adds optional indentation driven by AppendAction flags. An append can
 * first remove one indent level, then write its text, then break the line and indent the next
 * line, one level deeper for IndentAfter. With indentation off, the flags are ignored and text is
 * simply joined.
 */
using System;
using System.Text;

namespace Belvovan.Utilities.Documents
{
   internal class FlowDocumentStringBuilder
   {
      private const string Indent = "   ";
      private int _indentCount;

      #region Public properties

      public bool IsIndentationEnabled { get; set; }
      public bool IsAbbreviationEnabled { get; set; }
      public int Length => _sb.Length;

      #endregion

      private readonly StringBuilder _sb = new StringBuilder();

      public FlowDocumentStringBuilder(bool isIndentationEnabled = false, bool isAbbreviationEnabled = false)
      {
         this.IsIndentationEnabled = isIndentationEnabled;
         this.IsAbbreviationEnabled = isAbbreviationEnabled;
      }

      public void Append(string value, AppendAction action = AppendAction.None)
      {
         // Relies on the previous append having ended with a line break and trailing indents, and
         // removes the last indent. Example: "<a>" with IndentAfter at level 0 leaves "<a>\n   ".
         // Then "</a>" with OutdentBefore removes the three spaces, giving "<a>\n</a>".
         if (IsIndentationEnabled && action.HasFlag(AppendAction.OutdentBefore))
         {
            _sb.Remove(_sb.Length - Indent.Length, Indent.Length);
            _indentCount = Math.Max(0, _indentCount - 1);
         }

         _sb.Append(value);

         if (IsIndentationEnabled
            && (action.HasFlag(AppendAction.LineBreak) || action.HasFlag(AppendAction.IndentAfter)))
         {
            _sb.AppendLine();
            // The count rises before the indent is written, so the line after an IndentAfter
            // starts one level deeper.
            if (action.HasFlag(AppendAction.IndentAfter)) _indentCount++;
            for (int i = 0; i < _indentCount; i++)
               _sb.Append(Indent);
         }
      }

      public void AppendLine() => _sb.AppendLine();

      public override string ToString() => _sb.ToString();
   }
}
