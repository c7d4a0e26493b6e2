namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// An employer held in an HMRC Basic PAYE Tools database (its id there and its name), offered for import.
    /// </summary>
    public class HmrcBasicToolsEmployer
    {
        public int Id { get; }

        public string Name { get; }

        public HmrcBasicToolsEmployer(int id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
