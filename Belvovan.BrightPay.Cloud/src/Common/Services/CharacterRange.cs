using System;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// A range of characters given by its first and last character (see TextService.GetCharacterRanges).
    /// </summary>
    public class CharacterRange
    {
        public string Start { get; set; }
        public string End { get; set; }
    }
}
