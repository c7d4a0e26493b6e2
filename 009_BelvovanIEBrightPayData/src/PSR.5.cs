using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Psr : EntityObject, IRosSubmissionSource, IOnSaving
    {
    }
}
