/*
 * Gives the entity's tracking state through the interface, writes the stored content to a
 * temporary file, and deletes a handbook together with its sections in one context.
 */
using System.Data;
using System.Data.Objects;
using System.IO;
using System.Linq;

namespace Belvovan.IE.BrightContracts.Data
{
    public partial class ArchivedHandbook : IEntityWithId
    {
        #region Properties
        EntityState IEntity.EntityState
        {
            get
            {
                return this.EntityState;
            }
        }
        #endregion

        #region Methods
        public string CreateTemporaryXpsDocument()
        {
            // Nothing here removes the temporary file; it stays until the caller deletes it.
            string path = Path.GetTempFileName();

            File.WriteAllBytes(path, this.BinaryContent);

            return path;
        }
        public void Delete(Entities context)
        {
            // The sections are copied with ToList first, because deleting each one changes the
            // collection being looped over.
            foreach (var section in this.HandbookSections.ToList())
            {
                context.DeleteObject(section);
            }

            // The handbook is marked for deletion only after its sections.
            context.DeleteObject(this);
        }
        #endregion
    }
}
