namespace Belvovan.UK.BrightPay.Importing
{
    /// <summary>
    /// A company held in a Qtac database (its key there and its name), offered for import.
    /// </summary>
    public class QtacEmployer
    {
        public int Id { get; }

        public string Name { get; }

        public QtacEmployer(int id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
