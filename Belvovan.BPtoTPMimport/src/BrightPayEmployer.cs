/*
 * Wraps an employer name, given to the constructor, in one public field.
 */
using System.Linq;

namespace Belvovan.BPtoTPMimport
{
    class BrightPayEmployer
    {
        public string Name;

        /// <summary>
        /// Constructor from name
        /// </summary>
        public BrightPayEmployer(string name)
        {
            // Stored unchecked; null or empty names pass through.
            this.Name = name;
        }

    }
}
