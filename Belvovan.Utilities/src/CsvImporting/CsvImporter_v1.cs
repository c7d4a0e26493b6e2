/*
 * Reads a CSV file into lists of strings, then builds objects from those rows by reflection,
 * mapping each ImportProperty to the column at the same position. Rows drops blank lines, applies
 * per-column coercions and pads every row to the widest row, so Import can index columns by
 * position. Import reads only rows whose IsChecked is set, and each value passes through trimming,
 * coercion, required and pattern checks, validation and truncation. It is then stored according to
 * the property's kind, with GetValue converting text to the target type. MergeSage is a separate
 * helper that joins two CSV files side by side and overwrites the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Belvovan.Utilities;
using Belvovan.Utilities.Importing;

namespace Belvovan.Utilities.CsvImporting {
    public class CsvImporter_v1 {
        /// <summary>
        /// Coercion functions are keyed by zero-based column index; a row shorter than a key is
        /// padded with empty strings first, so a key of 5 on a 3-field row adds three empties and
        /// the function receives "" at index 5.
        /// </summary>
        public List<CsvRow> Rows(string csvFilePath, Dictionary<int, Func<string, string>> coersionFunctions = null) {
            List<CsvRow> rows = new List<CsvRow>();
            using(CsvReader reader = new CsvReader(csvFilePath)) {
                foreach(string[] row in reader.RowEnumerator) {
                    // All returns true for an empty array, so a row with zero fields is skipped
                    // just like a row of empty fields.
                    if(!row.All(x => x.Length == 0)) {
                        CsvRow newCsvRow = new CsvRow() {
                            Values = row.ToList()
                        };
                        if(coersionFunctions != null) {
                            foreach(KeyValuePair<int, Func<string, string>> coersionFunction in coersionFunctions) {
                                while(newCsvRow.Values.Count <= coersionFunction.Key) {
                                    newCsvRow.Values.Add(string.Empty);
                                }
                                newCsvRow.Values[coersionFunction.Key] = coersionFunction.Value(newCsvRow.Values[coersionFunction.Key]);
                            }
                        }
                        rows.Add(newCsvRow);
                    }
                }
            }
            // Callers therefore never receive an empty list; a file with only blank rows raises
            // NoDataException.
            if(rows.Count == 0) {
                throw new NoDataException();
            }
            // Shorter rows are padded to the widest row, so rows of 4, 6 and 5 fields all end with
            // 6 values; Import relies on this to read column i from any row.
            int maxFieldCount = rows.Max(e => e.Values.Count);
            var offendingRows = rows.Where(e => e.Values.Count < maxFieldCount);
            foreach(CsvRow row in offendingRows) {
                while(row.Values.Count < maxFieldCount) {
                    row.Values.Add(string.Empty);
                }
            }
            return rows;
        }

        /// <summary>
        /// Import runs synchronously on the calling thread, and its result is wrapped in an
        /// already-completed task.
        /// </summary>
        public async Task<List<object>> ImportAsync(List<CsvRow> rows, List<ImportProperty> importProperties, ConstructorInfo constructorInfo, object[] constructorParameters, Func<object,bool> isImportable = null) {
            return await Task.FromResult(Import(rows, importProperties, constructorInfo, constructorParameters, isImportable));
        }

        /// <summary>
        /// Entry i of importProperties reads column i, and a null entry just skips that column. The
        /// list must not be longer than the rows' field count. The first ImportFailedException
        /// aborts the whole call, so objects built for earlier rows are not returned.
        /// </summary>
        public List<object> Import(List<CsvRow> rows, List<ImportProperty> importProperties, ConstructorInfo constructorInfo, object[] constructorParameters, Func<object, bool> isImportable = null) {
            List<object> results = new List<object>();
            foreach(CsvRow row in rows.Where(e => e.IsChecked)) {
                // The same constructorParameters array is passed for every row, so each object
                // gets the same constructor arguments.
                object newObject = constructorInfo.Invoke(constructorParameters);
                Type type = constructorInfo.DeclaringType;
                if(type == null){
                    throw new Exception("Unknown type.");
                }
                int index = 0;
                foreach(ImportProperty importProperty in importProperties){
                    if(importProperty == null){
                        index++;
                        continue;
                    }
                    // Values are trimmed before coercion, so a coercion function never sees
                    // leading or trailing spaces.
                    string stringValue = row.Values[index].Trim();
                    if(importProperty.CoersionFunction != null) {
                        stringValue = importProperty.CoersionFunction(stringValue);
                    }
                    // The required check runs after coercion, so a coercion function can supply a
                    // value for an empty cell.
                    if(string.IsNullOrEmpty(stringValue) && importProperty.IsRequired) {
                        throw new ImportFailedException("One or more rows do not have a value provided for the field '" + importProperty.DisplayName + "'. This is a required field.");
                    }
                    // The pattern is skipped only for an empty value when empty values are
                    // allowed. It is anchored at both ends, so pattern \d+ becomes ^\d+$ and "12a"
                    // fails.
                    if(!importProperty.IsNullOrEmptyAllowed || stringValue.Length > 0) {
                        if(!string.IsNullOrEmpty(importProperty.Pattern)) {
                            if(!Regex.IsMatch(stringValue, "^" + importProperty.Pattern + "$")) {
                                throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
                            }
                        }
                    }
                    // The validation function runs on every value, including empty ones.
                    if(importProperty.ValidationFunction != null && !importProperty.ValidationFunction(stringValue)) {
                        throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
                    }
                    // Truncation comes after all checks, so the pattern and validation see the
                    // full text; with MaxLength 3, "abcdef" is stored as "abc".
                    if(importProperty.MaxLength.HasValue) {
                        if(stringValue.Length > importProperty.MaxLength.Value) {
                            stringValue = stringValue.Substring(0, importProperty.MaxLength.Value);
                        }
                    }
                    // The lookup ignores case and only finds public instance properties. Only the
                    // static-field and plain branches use the result.
                    PropertyInfo propertyInfo = type.GetProperty(importProperty.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    // An entity value creates a separate object through its parameterless
                    // constructor and sets one property on it. For ImportRelatedEntity it points
                    // that object back at newObject, then applies the default values; an empty
                    // value creates no entity.
                    if(importProperty is ImportEntity) {
                        if(stringValue.Length > 0) {
                            ImportEntity entity = (ImportEntity)importProperty;
                            object entityObject = entity.ConstructorInfo.Invoke(null);
                            try {
                                entity.ImportPropertyInfo.SetValue(entityObject, GetValue(entity.ImportPropertyInfo.PropertyType, stringValue), null);
                            } catch {
                                throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
                            }
                            (entity as ImportRelatedEntity)?.RelationshipPropertyInfo.SetValue(entityObject, newObject, null);
                            foreach(KeyValuePair<PropertyInfo, object> spv in entity.DefaultPropertyValues) {
                                spv.Key.SetValue(entityObject, spv.Value, null);
                            }
                        }
                    }else if(importProperty is ImportStaticField) {
                        // The value is resolved in order: alternate value lists, then enum names
                        // or descriptions, then a public static field whose name matches the text,
                        // all ignoring case.
                        ImportStaticField staticField = (ImportStaticField)importProperty;
                        Type ownerType = staticField.OwnerType;
                        bool valueWasSet = false;
                        if(staticField.AlternateValues != null) {
                            // Take(1) keeps the first entry whose string array contains the value,
                            // so overlapping lists resolve to the earlier entry.
                            List<KeyValuePair<object, string[]>> matches = staticField.AlternateValues.Where(e => e.Value.Any(f => string.Compare(f, stringValue, StringComparison.OrdinalIgnoreCase) == 0)).Take(1).ToList();
                            if(matches.Count == 1) {
                                propertyInfo.SetValue(newObject, matches[0].Key, null);
                                valueWasSet = true;
                            }
                        }
                        if(!valueWasSet && ownerType.IsEnum) {
                            foreach(object value in Enum.GetValues(ownerType)) {
                                // An enum member matches either its ToString name or the text
                                // GetDescription returns for it.
                                if(string.Equals(stringValue, value.ToString(), StringComparison.OrdinalIgnoreCase) || string.Equals(stringValue, ((Enum)value).GetDescription(), StringComparison.OrdinalIgnoreCase)) {
                                    propertyInfo.SetValue(newObject, value, null);
                                    valueWasSet = true;
                                    break;
                                }
                            }
                        }
                        if(!valueWasSet) {
                            // Passing ownerType to GetValue has no effect for a static field; the
                            // field's value is read without an instance.
                            FieldInfo fi = ownerType.GetField(stringValue, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Public);
                            if(fi == null) {
                                // An unmatched empty value becomes null only when empty is allowed
                                // and the property type is Nullable<T>; anything else is rejected.
                                if(string.IsNullOrEmpty(stringValue) && importProperty.IsNullOrEmptyAllowed && Nullable.GetUnderlyingType(propertyInfo.PropertyType) != null) {
                                    propertyInfo.SetValue(newObject, null, null);
                                } else {
                                    throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
                                }
                            } else{
                                propertyInfo.SetValue(newObject, fi.GetValue(ownerType), null);
                            }
                        }
                    } else if(importProperty is ImportPostProcessValue) {
                        // The line number and typed value are stored, keyed by property name, on
                        // objects that implement IPostProcessImport. For other objects the value
                        // is silently dropped.
                        if(newObject.GetType().GetInterfaces().Contains(typeof(IPostProcessImport))) {
                            ((IPostProcessImport)newObject).ImportLineNumber = row.LineNumber;
                            if(((IPostProcessImport)newObject).ImportValues == null) {
                                ((IPostProcessImport)newObject).ImportValues = new Dictionary<string, object>();
                            }
                            ((IPostProcessImport)newObject).ImportValues[importProperty.Name] = (GetValue(((ImportPostProcessValue)importProperty).Type, stringValue));
                        }
                    } else {
                        // Any failure from conversion or assignment, such as a FormatException
                        // from parsing, becomes an ImportFailedException that names the field.
                        try{
                            // A DynamicObjectWithKnownMemberTypes supplies its own member type for
                            // conversion, so the reflected propertyInfo is not used for it.
                            if(newObject is DynamicObjectWithKnownMemberTypes) {
                                ((DynamicObjectWithKnownMemberTypes)newObject).SetMember(importProperty.Name, GetValue(((DynamicObjectWithKnownMemberTypes)newObject).GetMemberType(importProperty.Name), stringValue));
                            }else {
                                propertyInfo.SetValue(newObject, GetValue(propertyInfo.PropertyType, stringValue), null);
                            }
                        } catch {
                            throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
                        }
                    }
                    // The index advances only here or at a null entry, keeping it in step with the
                    // property's position.
                    index++;
                }
                // A rejected object is told of the cancellation if it implements IImportable and
                // is left out of the results; the loop moves on to the next row.
                if(isImportable != null && !isImportable(newObject)) {
                    (newObject as IImportable)?.OnImportCancelled();
                    continue;
                } 
                results.Add(newObject);
            }
            return results;
        }

        /// <summary>
        /// Converts text to the given type using current-culture parsing. An empty string gives
        /// null for reference types and Nullable&lt;T&gt;. For other value types it falls through:
        /// numeric parses throw, bool yields false, and DateTime throws.
        /// </summary>
        private static object GetValue(Type type, string stringValue) {
            if(string.IsNullOrEmpty(stringValue)) {
                if(!type.IsValueType || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))) {
                    return null;
                }
            }
            if(type == typeof(string)) {
                return stringValue;
            }
            if(type == typeof(int) || type == typeof(int?)) {
                return int.Parse(stringValue);
            }
            if(type == typeof(decimal) || type == typeof(decimal?)) {
                return decimal.Parse(stringValue);
            }
            if(type == typeof(byte) || type == typeof(byte?)) {
                return byte.Parse(stringValue);
            }
            if(type == typeof(short) || type == typeof(short?)) {
                return short.Parse(stringValue);
            }
            if(type == typeof(ushort) || type == typeof(ushort?)) {
                return ushort.Parse(stringValue);
            }
            if(type == typeof(uint) || type == typeof(uint?)) {
                return uint.Parse(stringValue);
            }
            if(type == typeof(long) || type == typeof(long?)) {
                return long.Parse(stringValue);
            }
            if(type == typeof(ulong) || type == typeof(ulong?)) {
                return ulong.Parse(stringValue);
            }
            if(type == typeof(double) || type == typeof(double?)) {
                return double.Parse(stringValue);
            }
            if(type == typeof(float) || type == typeof(float?)) {
                return float.Parse(stringValue);
            }
            if(type == typeof(bool) || type == typeof(bool?)) {
                bool value;
                if(!bool.TryParse(stringValue, out value)) {
                    // When bool.TryParse fails, only yes, y, 1 or x (ignoring case) count as true;
                    // "Y" gives true while "no" or "2" give false, never an error.
                    value = !string.IsNullOrEmpty(stringValue) && (string.Compare(stringValue, "yes", StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(stringValue, "y", StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(stringValue, "1", StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(stringValue, "x", StringComparison.OrdinalIgnoreCase) == 0);
                }
                return value;
            }
            if(type == typeof(DateTime) || type == typeof(DateTime?)) {
                // Text without a zone is read as UTC, and text with a zone is converted to UTC.
                // Time-only text such as "14:30" gets year 1 instead of today's date, so the check
                // below returns null for it.
                DateTime date = DateTime.Parse(stringValue, System.Globalization.CultureInfo.CurrentCulture, (System.Globalization.DateTimeStyles.AllowWhiteSpaces | System.Globalization.DateTimeStyles.NoCurrentDateDefault | System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal));
                if(date.Year <= 1) {
                    return null;
                }
                return date;
            }
            // Any type not listed above converts to null without an error.
            return null;
        }


        #region Extra Import Functions
        /// <summary>
        /// Special import function used with clinic software to combine 2 sage import files.
        /// </summary>
        public static void MergeSage(string sageFile1, string sageFile2) {
            // The header row loses its trailing empty cells, and every data row is padded or cut
            // to the header's width. Data rows are sorted numerically by their first column, so
            // that column must hold integer text or int.Parse throws.
            List<List<string>> ExtractCsv(string fileName) {
                List<List<string>> results = new List<List<string>>();
                using(CsvReader cs = new CsvReader(fileName)) {
                    results.AddRange(cs.RowEnumerator.Cast<string[]>().Select(e => new List<string>(e)));
                }
                if(results.Count == 0 || results[0].Count == 0) {
                    return results;
                }
                while(string.IsNullOrEmpty(results[0][results[0].Count - 1])) {
                    results[0].RemoveAt(results[0].Count - 1);
                }
                foreach(var set in results.Skip(1)) {
                    while(set.Count < results[0].Count) {
                        set.Add(string.Empty);
                    }
                    while(set.Count > results[0].Count) {
                        set.RemoveAt(set.Count - 1);
                    }
                }
                return new List<List<string>> { results[0] }.Concat(results.Skip(1).OrderBy(e => int.Parse(e[0]))).ToList();
            }
            var firstFileRows = ExtractCsv(sageFile1);
            var secondFileRows = ExtractCsv(sageFile2);
            // Zip pairs rows by position and stops at the shorter file, so headers join with
            // headers and data rows join in sorted order. The joined lines overwrite sageFile1.
            System.IO.File.WriteAllLines(sageFile1, firstFileRows.Zip(secondFileRows, (firstRow, secondRow) => string.Join(",", firstRow.Select(e => CsvUtilities.Escape(e, true))) + "," + string.Join(",", secondRow.Select(e => CsvUtilities.Escape(e, true)))));
        }
        #endregion
    }
}
