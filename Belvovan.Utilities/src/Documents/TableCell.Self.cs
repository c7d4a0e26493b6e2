namespace Belvovan.Utilities.Documents {

  public partial class TableCell {

    /// <summary>Hands out the current table cell through <paramref name="self"/> and returns it, so a cell built inline can be filled in later.</summary>
    public TableCell Self(out TableCell self) {
      self = this;
      return this;
    }

  }

}
