/*
 * Turns checked CSV rows into objects of type T, either filling a new object from the factory or
 * updating an existing one found by its identity columns. When updates are enabled,
 * UpdateRowMatchedObjects should run before Run, because it stores on each row the match that Run
 * then reuses. For each row, Run checks and converts every column into a pending ImportAction,
 * lets an updateable item Validate that list, and then applies the actions in column order. The
 * finished item goes into AddedItems or UpdatedItems. Any exception empties both lists and is
 * rethrown; success sets the counts and calls OnSuccessAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using Belvovan.Utilities.Importing;
using System.Threading.Tasks;
namespace Belvovan.Utilities.CsvImporting
{
	public class CsvImporter<T> : CsvImporter where T : class
	{
		/// <summary>
		/// Factory used for every checked row whose MatchedObject is not a T.
		/// </summary>
		private readonly Func<T> _createObject;
		/// <summary>
		/// Called again for each checked row in UpdateRowMatchedObjects; the shorter constructors
		/// pass null.
		/// </summary>
		private readonly Func<IEnumerable<T>> _getUpdateableObjects;

		public override Type ImportableType
		{
			get { return typeof(T); }
		}

		/// <summary>
		/// Null until Run is first called, and GetAddedObjects returns this list itself.
		/// </summary>
		public List<T> AddedItems { get; private set; }
		public List<T> UpdatedItems { get; private set; }

		/// <summary>
		/// Checked only for rows with IsAdd, after all properties are assigned; false cancels the
		/// item so it lands in neither list.
		/// </summary>
		public Func<T, bool> CanAddObject { get; set; }

		/// <summary>
		/// Invoked only when Run completes without exception, after the counts are set.
		/// </summary>
		public Action<CsvImporter<T>> OnSuccessAction { get; set; }

		public CsvImporter(IEnumerable<ImportProperty> properties, Func<T> createObject)
			: this(null, properties, createObject, null)
		{
		}

		public CsvImporter(string importableTypeName, IEnumerable<ImportProperty> properties, Func<T> createObject)
			: this(importableTypeName, properties, createObject, null)
		{
		}

		public CsvImporter(IEnumerable<ImportProperty> properties, Func<T> createObject, Func<IEnumerable<T>> getUpdateableObjects)
			: this(null, properties, createObject, getUpdateableObjects)
		{
		}

		/// <summary>
		/// The other constructors delegate here, passing null for the type name or the update
		/// source.
		/// </summary>
		public CsvImporter(
			string importableTypeName,
			IEnumerable<ImportProperty> properties,
			Func<T> createObject,
			Func<IEnumerable<T>> getUpdateableObjects
		)
			: base(importableTypeName, properties)
		{
			_createObject = createObject;
			_getUpdateableObjects = getUpdateableObjects;
		}

		public override IEnumerable<object> GetAddedObjects()
		{
			return AddedItems;
		}

		public override IEnumerable<object> GetUpdatedObjects()
		{
			return UpdatedItems;
		}
		/// <summary>
		/// Column i of importProperties lines up with row.Values[i]; a null entry skips that
		/// column.
		/// </summary>
		public override void UpdateRowMatchedObjects(IEnumerable<CsvRow> rows, List<ImportProperty> importProperties)
		{
			if (!IsUpdateEnabled)
			{
				return;
			}

			// Drops any earlier match from update rows that are not checked.
			foreach (var row in rows
				.Where(e => !e.IsChecked && e.IsUpdate))
			{
				row.MatchedObject = null;
			}

			foreach (var row in rows
				.Where(e => e.IsChecked)
			)
			{
				// Maps each identity property of T to the converted value this row gives for it.
				var dictionary = new Dictionary<PropertyInfo, object>();

				for (int i = 0; i < importProperties.Count; i++)
				{
					var importProperty = importProperties[i];
					if (importProperty != null && importProperty.IsIdentity)
					{
						// Trimmed and coerced exactly as Run does, so both compare the same text;
						// for example " 42 " becomes "42".
						var stringValue = row.Values[i].Trim();
						if (importProperty.CoersionFunction != null)
						{
							stringValue = importProperty.CoersionFunction(stringValue);
						}
						// Resolves AliasForPropertyName when set, otherwise Name, ignoring case; a
						// name with no such property is skipped.
						var propertyInfo = typeof(T).GetProperty
						(
							(importProperty.AliasForPropertyName ?? importProperty.Name),
							BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase			
						);
						if (propertyInfo != null)
						{
							dictionary[propertyInfo] = GetValue(propertyInfo.PropertyType, stringValue);
						}
					}
				}
				// The first candidate whose identity values all match wins, and null means Run
				// will create a new object. A row with no usable identity column never matches,
				// because IsMatch rejects an empty dictionary. Cast throws if a candidate does not
				// implement IUpdateableImportable.
				row.MatchedObject = _getUpdateableObjects().Cast<IUpdateableImportable>().FirstOrDefault(e => IsMatch(e, dictionary));
			}
		}

		/// <summary>
		/// Waits 250 ms, then runs Run on the thread pool; its exceptions surface through the
		/// await.
		/// </summary>
		public override async Task RunAsync(List<CsvRow> rows, List<ImportProperty> importProperties)
		{
			await Task.Delay(250);
			await Task.Run(() => Run(rows, importProperties));
		}

		public override void Run(List<CsvRow> rows, List<ImportProperty> importProperties)
		{
			// Fresh lists on every call, so results from a previous run are discarded.
			AddedItems = new List<T>();
			UpdatedItems = new List<T>();

			try
			{
				foreach (var row in rows.Where(e => e.IsChecked))
				{
					T item = row.MatchedObject as T ?? _createObject();

					// Assignments are deferred so every column of the row is checked before any
					// value is written, and so Validate can see them all first.
					var invokableAction = new List<ImportAction>();
						
					for (int i = 0; i < importProperties.Count; i++)
					{
						var importProperty = importProperties[i];
						if (importProperty != null)
						{
							var stringValue = row.Values[i].Trim();

							if (importProperty.CoersionFunction != null)
							{
								stringValue = importProperty.CoersionFunction(stringValue);
							}

							// Runs after coercion, so a value that coerces to empty fails a
							// required field.
							if (string.IsNullOrEmpty(stringValue) && importProperty.IsRequired)
							{
								throw new ImportFailedException("One or more rows do not have a value provided for the field '" + importProperty.DisplayName + "'. This is a required field.");
							}

							// The pattern is skipped only for an empty value where empty is
							// allowed. It is anchored, so "\d+" rejects "12a".
							if (!importProperty.IsNullOrEmptyAllowed || stringValue.Length > 0)
							{
								if (
									!string.IsNullOrEmpty(importProperty.Pattern)
									&&
									!Regex.IsMatch(stringValue, "^" + importProperty.Pattern + "$")
								)
								{
									throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
								}
							}

							// Runs on the full value, before MaxLength truncation.
							if (importProperty.ValidationFunction != null)
							{
								if (!importProperty.ValidationFunction(stringValue))
								{
									throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
								}
							}

							// Truncates silently instead of failing: MaxLength 3 turns "abcdef"
							// into "abc".
							if (importProperty.MaxLength != null)
							{
								if (stringValue.Length > importProperty.MaxLength.Value)
								{
									stringValue = stringValue.Substring(0, importProperty.MaxLength.Value);
								}
							}

							// An updateable item may redirect a column to another object and
							// property; otherwise the item and T's property named by Name,
							// ignoring case, are used.
							var overridingUpdateInfo = (item as IUpdateableImportable)?.GetOverridingUpdateInfo(importProperty.Name);

							object targetObject = overridingUpdateInfo?.Item1 ?? item;
							PropertyInfo targetPropertyInfo = overridingUpdateInfo?.Item2 ?? typeof(T).GetProperty
							(
								importProperty.Name,
								BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase
							);

							// An empty value creates no entity. The action builds one with the
							// parameterless constructor, sets its import property, links it back
							// to targetObject if it is a related entity, and then applies the
							// defaults.
							if (importProperty is ImportEntity)
							{
								if (stringValue.Length > 0)
								{
									invokableAction.Add
									(
										new ImportAction
										(
											propertyName: null,
											value: null,
											action: () =>
											{
												ImportEntity importEntity = (ImportEntity) importProperty;
												var newEntity = importEntity.ConstructorInfo.Invoke(null);

												try
												{
													importEntity.ImportPropertyInfo.SetValue(newEntity, GetValue(importEntity.ImportPropertyInfo.PropertyType, stringValue), null);
												}
												catch
												{
													throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
												}
												(importEntity as ImportRelatedEntity)?.RelationshipPropertyInfo.SetValue(newEntity, targetObject, null);

												foreach (var pair in importEntity.DefaultPropertyValues)
												{
													pair.Key.SetValue(newEntity, pair.Value, null);
												}
											}
										)
									);
								}
							}
							else if (importProperty is ImportStaticField)
							{
								// Tries AlternateValues first, then enum names or descriptions,
								// then a public static field with that name.
								ImportStaticField importStaticField = (ImportStaticField) importProperty;
								var enumType = importStaticField.OwnerType;
								var valueSet = false;

								if (importStaticField.AlternateValues != null)
								{
									// Matches the value against any alias in each entry's list,
									// ignoring case; Take(1) keeps the first matching entry.
									var alternate = importStaticField.AlternateValues
										.Where
										(
											e => e.Value
												.Any(f => string.Compare(f, stringValue, StringComparison.OrdinalIgnoreCase) == 0)
										)
										.Take(1)
										.ToList();

									if (alternate.Count == 1)
									{
										var value = alternate[0].Key;
										invokableAction.Add
										(
											new ImportAction
											(
												propertyName: targetPropertyInfo.Name,
												value: value,
												action: () => targetPropertyInfo.SetValue(targetObject, value, null)
											)
										);
										valueSet = true;
									}
								}

								if (!valueSet)
								{

									// The first enum value in GetValues order whose name or
									// description equals the text, ignoring case, is used.
									if (enumType.IsEnum)
									{
										foreach (Enum value in Enum.GetValues(enumType))
										{
											if
											(
												string.Equals(stringValue, value.ToString(), StringComparison.OrdinalIgnoreCase)
												||
												string.Equals(stringValue, value.GetDescription(), StringComparison.OrdinalIgnoreCase)
											)
											{
												invokableAction.Add
												(
													new ImportAction
													(
														propertyName: targetPropertyInfo.Name,
														value: value,
														action: () => targetPropertyInfo.SetValue(targetObject, value, null)
													)
												);
												valueSet = true;
												break;
											}
										}
									}
								}

								if (!valueSet)
								{
									// Last resort: a public static field of OwnerType named by the
									// value, ignoring case.
									FieldInfo fieldInfo = enumType.GetField(stringValue, BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Static);
									// The decision is deferred to the action, so an unknown value
									// only throws after Validate, when the actions run. Empty text
									// becomes null for a nullable property if empty is allowed, or
									// becomes FallbackValue if one is set.
									if (fieldInfo == null)
									{
										invokableAction.Add
										(
											new ImportAction
											(
												propertyName: targetPropertyInfo.Name,
												value: null,
												action: () =>
												{
													if (string.IsNullOrEmpty(stringValue) && importProperty.IsNullOrEmptyAllowed && Nullable.GetUnderlyingType(targetPropertyInfo.PropertyType) != null)
													{
														targetPropertyInfo.SetValue(targetObject, null, null);
													}
													else if (string.IsNullOrEmpty(stringValue) && importStaticField.FallbackValue != null)
													{
														targetPropertyInfo.SetValue(targetObject, importStaticField.FallbackValue, null);
													}
													else
													{
														throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
													}
												}
											)
										);
									}
									else
									{
										// For a static field the object argument is ignored.
										var fieldValue = fieldInfo.GetValue(enumType);
										invokableAction.Add
										(
											new ImportAction
											(
												propertyName: targetPropertyInfo.Name,
												value: fieldValue,
												action: () => targetPropertyInfo.SetValue(targetObject, fieldValue, null)
											)
										);
									}
								}
							}
							else if (importProperty is ImportPostProcessValue)
							{
								// Kept only if the target implements IPostProcessImport; otherwise
								// the column is ignored. The action records the line number and
								// stores the converted value under the column Name, creating the
								// dictionary on first use.
								if (targetObject.GetType().GetInterfaces().Contains(typeof(IPostProcessImport)))
								{
									invokableAction.Add
									(
										new ImportAction
										(
											action: () =>
											{
												((IPostProcessImport)targetObject).ImportLineNumber = row.LineNumber;
												if (((IPostProcessImport)targetObject).ImportValues == null)
												{
													((IPostProcessImport)targetObject).ImportValues = new Dictionary<string, object>();
												}
												((IPostProcessImport)targetObject).ImportValues[importProperty.Name] = GetValue(((ImportPostProcessValue)importProperty).Type, stringValue);
											}
										)
									);
								}
							}
							else
							{
								#pragma warning disable RCS1075
								// The conversion happens now, so a bad value fails while actions
								// are being collected and is rethrown with the "is invalid"
								// message. A failure while assigning, inside the action, uses "is
								// not valid". A column naming no property of T also ends in the
								// outer catch, through the null targetPropertyInfo.
								try
								{
                                    // A dynamic target supplies its own member type and is set
                                    // through DynamicUtilities rather than PropertyInfo.
                                    if (targetObject is DynamicObjectWithKnownMemberTypes)
                                    {
                                        var value = GetValue((targetObject as DynamicObjectWithKnownMemberTypes).GetMemberType(importProperty.Name), stringValue);
                                        invokableAction.Add
                                        (
                                                new ImportAction
                                                (
                                                    propertyName: importProperty.Name,
                                                    value: value,
                                                    action: () =>
                                                    {
                                                        try
                                                        {
                                                            DynamicUtilities.SetMember(targetObject as DynamicObjectWithKnownMemberTypes, importProperty.Name, value);
                                                        }
                                                        catch
                                                        {
                                                            throw new ImportFailedException("The value '" + stringValue + "' is not valid for the field '" + importProperty.DisplayName + "'.");
                                                        }
                                                    }
                                                )
                                            );

                                    }
                                    else
                                    {
                                        var value = GetValue(targetPropertyInfo.PropertyType, stringValue);
                                        invokableAction.Add
                                        (
                                            new ImportAction
                                            (
                                                propertyName: targetPropertyInfo.Name,
                                                value: value,
                                                action: () =>
                                                {
                                                    try
                                                    {
                                                        targetPropertyInfo.SetValue(targetObject, value, null);
                                                    }
                                                    catch
                                                    {
                                                        throw new ImportFailedException("The value '" + stringValue + "' is not valid for the field '" + importProperty.DisplayName + "'.");
                                                    }
                                                }
                                            )
                                        );
                                    }
								}
								catch
								{
									throw new ImportFailedException("The value '" + stringValue + "' is invalid for the field '" + importProperty.DisplayName + "'.");
								}
								#pragma warning restore RCS1075
							}
						}
					}

					// Validate receives the full list of pending assignments before any of them
					// runs.
					if (IsUpdateEnabled)
					{
						(item as IUpdateableImportable)?.Validate(invokableAction);
					}

					foreach (var action in invokableAction)
					{
						action.Action();
					}

					// Rows with neither IsAdd nor IsUpdate fall through to AddedItems.
					if (row.IsAdd && CanAddObject != null && !CanAddObject(item))
					{
                        (item as IImportable)?.OnImportCancelled();
					}
                    else if (row.IsUpdate)
					{
						UpdatedItems.Add(item);
					}
					else
					{
						AddedItems.Add(item);
					}
				}
			}
			catch
			{
				// Assignments already made on existing matched objects are not undone here; only
				// the lists are emptied.
				AddedItems.Clear();
				UpdatedItems.Clear();

				throw;
			}
			// Counts are updated only after a fully successful run.
			NumberOfItemsAdded = AddedItems.Count;
			NumberOfItemsUpdated = UpdatedItems.Count;
			OnSuccessAction?.Invoke(this);
		}

		/// <summary>
		/// True only if every identity property equals its value. Strings compare ignoring case, so
		/// "ABC" matches "abc"; other values go through ObjectUtilities.IsEqual.
		/// </summary>
		private static bool IsMatch(IUpdateableImportable importable, Dictionary<PropertyInfo, object> dictionary)
		{
			if (importable == null || dictionary == null || dictionary.Count == 0 || dictionary.Keys.Any(e => e == null))
			{
				return false;
			}

			foreach (var propertyInfo in dictionary.Keys)
			{
				var objLeft = propertyInfo.GetValue(importable);
				var objRight = dictionary[propertyInfo];

				if (objLeft is string && objRight is string)
				{
					if (string.Equals((string) objLeft, (string) objRight, StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}

					return false;
				}

				if (!ObjectUtilities.IsEqual(objLeft, objRight))
				{
					return false;
				}
			}
			return true;
		}
	}
}
