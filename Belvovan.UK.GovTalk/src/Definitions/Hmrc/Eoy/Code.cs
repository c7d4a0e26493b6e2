/*
 * Holds a tax code text value checked against a pattern, plus an optional week or month attribute.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class Code : Structure
    {
        /// <summary>
        /// For example, 1257L matches the first alternative, K475 the second and BR the third.
        /// </summary>
        [Node(Type = NodeType.Text, Pattern = "([1-9][0-9]{0,5}[TLPVY])|(K[1-9][0-9]{0,5})|(BR|0T|D0|NT|FT)")]
        public string Value;
        [Node(Type = NodeType.Attribute, Name = "W1M1Ind", Pattern = "(week)|(month)")]
        public string W1M1Ind;
    }
}
