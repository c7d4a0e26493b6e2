using System;

namespace Belvovan.Utilities.Exporting
{
	/// <summary>
	/// An exported column whose value is worked out from the exported object rather than read from a
	/// property of that name.
	/// </summary>
	public class ExportEvaluation : ExportProperty
	{
		public Func<object, object> Evaluate { get; private set; }

		/// <summary>
		/// Values written in place of particular evaluated values (for example an id by its name).
		/// </summary>
		public System.Collections.Generic.Dictionary<object, object> OverridingValues { get; set; }

		public ExportEvaluation(string name, Func<object, object> evaluate)
			: base(name)
		{
			Evaluate = evaluate;
		}

		public ExportEvaluation(string name, bool isSelectedByDefault, Func<object, object> evaluate)
			: base(name, isSelectedByDefault)
		{
			Evaluate = evaluate;
		}

		public ExportEvaluation(string name, string displayName, Func<object, object> evaluate)
			: base(name, displayName)
		{
			Evaluate = evaluate;
		}

		public ExportEvaluation(string name, string displayName, bool isSelectedByDefault, Func<object, object> evaluate)
			: base(name, displayName, isSelectedByDefault)
		{
			Evaluate = evaluate;
		}
	}

	/// <summary>
	/// An exported column holding a value of a fixed set (an enum or a class of static fields), written
	/// by its description.
	/// </summary>
	public class ExportStaticField : ExportProperty
	{
		public Type StaticFieldType { get; private set; }

		public bool IsExportedByDefault
		{
			get { return IsSelectedByDefault; }
			set { IsSelectedByDefault = value; }
		}

		public ExportStaticField(string name, string displayName, Type staticFieldType)
			: base(name, displayName)
		{
			StaticFieldType = staticFieldType;
		}
	}
}
