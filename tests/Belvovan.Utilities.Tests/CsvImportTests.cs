using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Belvovan.Utilities.CsvImporting;
using Belvovan.Utilities.Importing;
using Xunit;

namespace Belvovan.Utilities.Tests
{
	public class CsvImportTests
	{
		public enum Frequency
		{
			Weekly,
			[Description("Four Weekly")]
			FourWeekly
		}

		public class Worker
		{
			public string Name { get; set; }
			public int Age { get; set; }
			public decimal? Rate { get; set; }
			public Frequency Frequency { get; set; }
		}

		public class KnownWorker : Worker, IUpdateableImportable
		{
			public bool IsCancelled { get; private set; }

			public void OnImportCancelled()
			{
				IsCancelled = true;
			}

			public Tuple<object, System.Reflection.PropertyInfo> GetOverridingUpdateInfo(string propertyName)
			{
				return null;
			}

			public void Validate(System.Collections.Generic.List<ImportAction> actions)
			{
			}
		}

		private static readonly ImportProperty[] Properties =
		{
			new ImportProperty("Name", "Name") { IsRequired = true, MaxLength = 5 },
			new ImportProperty("Age", "Age"),
			new ImportProperty("Rate", "Rate"),
			new ImportStaticField("Frequency", "Frequency", typeof(Frequency))
		};

		private static System.Collections.Generic.List<CsvRow> ReadRows(string csv, System.Collections.Generic.Dictionary<int, Func<string, string>> coersionFunctions = null)
		{
			var path = Path.GetTempFileName();
			try
			{
				File.WriteAllText(path, csv);
				var rows = new CsvImporter_v1().Rows(path, coersionFunctions);
				rows[0].IsChecked = false; // the header row
				return rows;
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void RowsOfACsvFileAreSetOntoNewObjects()
		{
			var rows = ReadRows("Name,Age,Rate,Frequency\r\n\"Smith, J\",41,12.50,weekly\r\nAnn,30,,Four Weekly\r\n");
			var importer = new CsvImporter<Worker>(Properties, () => new Worker());

			importer.Run(rows, Properties.ToList());

			Assert.Equal(2, importer.NumberOfItemsAdded);
			var first = importer.AddedItems[0];
			Assert.Equal("Smith", first.Name);
			Assert.Equal(41, first.Age);
			Assert.Equal(12.50m, first.Rate);
			Assert.Equal(Frequency.Weekly, first.Frequency);
			Assert.Null(importer.AddedItems[1].Rate);
			Assert.Equal(Frequency.FourWeekly, importer.AddedItems[1].Frequency);
		}

		[Fact]
		public void ABadRowIsReportedAndNothingIsImported()
		{
			var rows = ReadRows("Name,Age,Rate,Frequency\r\nAnn,30,1,Weekly\r\nBob,old,2,Weekly\r\n");
			var importer = new CsvImporter<Worker>(Properties, () => new Worker());

			var exception = Assert.Throws<ImportFailedException>(() => importer.Run(rows, Properties.ToList()));

			Assert.Equal("The value 'old' is invalid for the field 'Age'.", exception.Message);
			Assert.Empty(importer.AddedItems);
		}

		[Fact]
		public void RowsMatchingAnIdentityUpdateTheExistingObjectAndRefusedNewObjectsAreCancelled()
		{
			var properties = new[] { new ImportProperty("Name", "Name") { IsIdentity = true }, new ImportProperty("Age", "Age") };
			var existing = new KnownWorker { Name = "Ann", Age = 30 };
			var created = new System.Collections.Generic.List<KnownWorker>();
			var rows = ReadRows("Name,Age\r\nANN,31\r\nBob,50\r\n");
			var importer = new CsvImporter<KnownWorker>(properties, () => { var worker = new KnownWorker(); created.Add(worker); return worker; }, () => new[] { existing })
			{
				CanAddObject = e => e.Age < 50
			};

			importer.UpdateRowMatchedObjects(rows, properties.ToList());
			importer.Run(rows, properties.ToList());

			Assert.Same(existing, rows[1].MatchedObject);
			Assert.Equal(31, existing.Age);
			Assert.Equal(1, importer.NumberOfItemsUpdated);
			Assert.Equal(0, importer.NumberOfItemsAdded);
			Assert.True(created.Single().IsCancelled);
		}

		[Fact]
		public void ShortRowsArePaddedAndAFileWithoutDataIsRefused()
		{
			var rows = ReadRows("A,B,C\r\n1\r\n,,\r\n2,3\r\n");

			Assert.Equal(3, rows.Count);
			Assert.All(rows, e => Assert.Equal(3, e.Values.Count));
			Assert.Throws<NoDataException>(() => ReadRows(",\r\n\r\n"));

			// a coercion function keyed past the end of a short row gets an empty cell
			rows = ReadRows("A,B,C\r\n1\r\n", new System.Collections.Generic.Dictionary<int, Func<string, string>> { { 2, e => e + "!" } });
			Assert.Equal(new[] { "1", "", "!" }, rows[1].Values);
		}
	}
}
