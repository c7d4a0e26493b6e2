namespace Belvovan.Utilities.Documents {

  /// <summary>The text alignments a table column can be given by name.</summary>
  public enum DocAlignment {
    Left,
    Right
  }

  public partial class TableColumn {

    /// <summary>Instantiates a new instance of the <see cref="TableColumn"/> class; the alignment is kept by its name, as <see cref="TextAlignment"/> is.</summary>
    public TableColumn(double percentageWidth, DocAlignment textAlignment) : this(percentageWidth, textAlignment.ToString()) {
    }

  }

}
