/*
 * Base class for the message parts. Subclasses declare public fields tagged with NodeAttribute,
 * and reflection over those fields maps each object to and from XML. AttachTo walks the fields
 * and, through Append and AppendWithValue, writes elements, attributes or text under a given node,
 * recursing into nested structures and collections. Read does the reverse: it finds children by
 * exact name with FindNode and FindNodes, then converts their text with ReadValue. IsDefined
 * decides whether a nested structure has any content, so empty sub-objects produce no element.
 * Fields without a NodeAttribute are skipped in both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;
using Belvovan.UK.GovTalk.Definitions.ErrorResponse;

namespace Belvovan.UK.GovTalk {
	public abstract class Structure {
		#region Methods

		/// <summary>
		/// Writes each public field of the runtime type under root. The order GetFields returns
		/// them in is the order the nodes appear in the output.
		/// </summary>
		internal void AttachTo(XmlNode root) {
			FieldInfo[] fields = GetType().GetFields();

			foreach (FieldInfo field in fields) {
				Append(root, field);
			}
		}

		/// <summary>
		/// Only the first NodeAttribute on the field is used. Typed collections are flattened, so
		/// each item becomes a sibling node with the same name. Collection&lt;Structure&gt; is
		/// passed whole, because AppendWithValue builds a wrapper element for it.
		/// </summary>
		protected void Append(XmlNode parent, FieldInfo fieldInfo) {
			object[] customAttributes = fieldInfo.GetCustomAttributes(typeof(NodeAttribute), false);

			if (customAttributes.Length == 0)
				return;

			NodeAttribute nodeAttribute = ((NodeAttribute[]) customAttributes)[0];
			object value = fieldInfo.GetValue(this);

			if (fieldInfo.FieldType.GetInterfaces().Contains(typeof(ICollection)) && fieldInfo.FieldType != typeof(Collection<Structure>)) {
				// The cast needs a non-null collection, which is why the definition classes
				// initialise their collection fields.
				foreach (object collectionItem in (ICollection) value) {
					AppendWithValue(parent, nodeAttribute, collectionItem);
				}
			} else {
				AppendWithValue(parent, nodeAttribute, value);
			}
		}

		/// <summary>
		/// Nested structures and Collection&lt;Structure&gt; are handled first and return early, so
		/// IncludeIfNull and StringFormat have no effect on them. Every other value becomes a
		/// string and is emitted as the node kind the attribute names.
		/// </summary>
		static void AppendWithValue(XmlNode parent, NodeAttribute nodeAttribute, object value) {
			string stringValue = "";

			// Null and DateTime.MinValue both leave stringValue empty. The field is then treated
			// as unset and written only when IncludeIfNull is true, as an empty element, attribute
			// or text.
			if (value != null && !(value.GetType() == typeof(DateTime) && (DateTime) value == DateTime.MinValue)) {
				if (value.GetType() == typeof(Collection<Structure>)) {
					Collection<Structure> structureCollection = (Collection<Structure>) value;

					if (structureCollection.Count == 0)
						return;

					XmlElement collectionElement = parent.OwnerDocument.CreateElement(nodeAttribute.Name);
					parent.AppendChild(collectionElement);

					foreach (Structure structureItem in structureCollection) {
						object[] structureCustomAttributes = structureItem.GetType().GetCustomAttributes(typeof(StructureAttribute), false);

						// Items whose class has no StructureAttribute are skipped. The rest are
						// named by DefaultNodeName, not by the field name. An empty collection
						// writes no wrapper.
						if (structureCustomAttributes.Length == 0)
							continue;

						StructureAttribute structureAttribute = ((StructureAttribute[]) structureCustomAttributes)[0];
						XmlElement structureElement = parent.OwnerDocument.CreateElement(structureAttribute.DefaultNodeName);
						collectionElement.AppendChild(structureElement);
						structureItem.AttachTo(structureElement);
					}

					return;
				}

				if (value.GetType().IsSubclassOf(typeof(Structure))) {
					Structure structureValue = (Structure) value;

					// A nested part with nothing set is dropped, e.g. a TaxCode whose Value and
					// both flags are null writes no tag.
					if (!structureValue.IsDefined())
						return;

					XmlElement structureElement = parent.OwnerDocument.CreateElement(nodeAttribute.Name);
					parent.AppendChild(structureElement);
					structureValue.AttachTo(structureElement);
					return;
				}

				// Needs at least one pair; the first pair whose From equals the value replaces
				// it.
				if (nodeAttribute.ValueConverters != null && nodeAttribute.ValueConverters.Length > 0) {
					foreach (object[] valueConverter in nodeAttribute.ValueConverters) {
						if (Equals(valueConverter[0], value)) {
							value = valueConverter[1];
							break;
						}
					}
				}

				// Types not handled below leave stringValue empty. For bool, true writes
				// ValueIfTrue and false writes ValueIfFalse, each empty when unset. Numbers and
				// dates use ToString with the current culture, e.g. "F02" turns 12.5 into 12.50
				// and "00" turns 7 into 07. Enums are written as their member name.
				if (value.GetType() == typeof(string))
					stringValue = (string) value;
				else if (value.GetType() == typeof(bool))
					stringValue = (bool) value ? string.IsNullOrEmpty(nodeAttribute.ValueIfTrue) ? "" : nodeAttribute.ValueIfTrue : string.IsNullOrEmpty(nodeAttribute.ValueIfFalse) ? "" : nodeAttribute.ValueIfFalse;
				else if (value.GetType() == typeof(int))
					stringValue = !string.IsNullOrEmpty(nodeAttribute.StringFormat) ? ((int) value).ToString(nodeAttribute.StringFormat) : ((int) value).ToString();
				else if (value.GetType() == typeof(decimal))
					stringValue = !string.IsNullOrEmpty(nodeAttribute.StringFormat) ? ((decimal) value).ToString(nodeAttribute.StringFormat) : ((decimal) value).ToString();
				else if (value.GetType() == typeof(DateTime))
					stringValue = !string.IsNullOrEmpty(nodeAttribute.StringFormat) ? ((DateTime) value).ToString(nodeAttribute.StringFormat) : ((DateTime) value).ToString();
				else if (value.GetType().IsEnum)
					stringValue = value.ToString();
			}

			// An element always gets a text child, even an empty one, so IncludeIfNull gives an
			// open and close tag pair rather than a self-closing tag.
			if (nodeAttribute.Type == NodeType.Element) {
				if (!string.IsNullOrEmpty(stringValue) || nodeAttribute.IncludeIfNull) {
					XmlElement element = parent.OwnerDocument.CreateElement(nodeAttribute.Name);
					XmlText textNode = parent.OwnerDocument.CreateTextNode(stringValue);
					element.AppendChild(textNode);
					parent.AppendChild(element);
				}
			} else if (nodeAttribute.Type == NodeType.Attribute) {
				if (!string.IsNullOrEmpty(stringValue) || nodeAttribute.IncludeIfNull) {
					// Writing an attribute needs the parent to be an XmlElement; the cast throws
					// for any other node kind.
					XmlElement xmlElement = (XmlElement) parent;
					xmlElement.SetAttribute(nodeAttribute.Name, stringValue);
				}
			} else if (nodeAttribute.Type == NodeType.Text) {
				if (!string.IsNullOrEmpty(stringValue) || nodeAttribute.IncludeIfNull) {
					XmlText textNode = parent.OwnerDocument.CreateTextNode(stringValue);
					parent.AppendChild(textNode);
				}
			}
		}

		/// <summary>
		/// Fills this instance one field at a time. A field whose node is missing or empty keeps
		/// its current value instead of being cleared.
		/// </summary>
		internal void Read(XmlNode xmlNode) {
			FieldInfo[] fields = GetType().GetFields();

			foreach (FieldInfo field in fields) {
				object[] customAttributes = field.GetCustomAttributes(typeof(NodeAttribute), false);

				if (customAttributes.Length == 0)
					continue;

				NodeAttribute nodeAttribute = ((NodeAttribute[]) customAttributes)[0];

				// Items are created only from children named ErrorResponse, and every other child
				// of the wrapper is ignored.
				if (field.FieldType == typeof(Collection<Structure>)) {
					XmlNode collectionNode = FindNode(xmlNode, nodeAttribute.Name);

					if (collectionNode != null && collectionNode.HasChildNodes) {
						IList fieldValues = (IList) field.GetValue(this);

						foreach (XmlNode structureNode in collectionNode.ChildNodes) {
							if (string.CompareOrdinal(structureNode.Name, "ErrorResponse") == 0) {
								ErrorResponse fieldErrorResponse = new ErrorResponse();
								fieldErrorResponse.Read(structureNode);
								fieldValues.Add(fieldErrorResponse);
							}
						}
					}
				} else if (field.FieldType.GetInterfaces().Contains(typeof(ICollection)) && nodeAttribute.Type == NodeType.Element) {
					// Items are added to the existing collection without clearing it, so reading
					// twice into one instance duplicates them.
					IList fieldValues = (IList) field.GetValue(this);
					// The item type is the collection's first generic argument. Structure items
					// are built with a public parameterless constructor and read recursively,
					// while other items are added as the element's InnerText.
					Type elementType = field.FieldType.GetGenericArguments()[0];

					foreach (XmlNode elementNode in FindNodes(xmlNode, nodeAttribute.Name)) {
						if (elementType.IsSubclassOf(typeof(Structure))) {
							object fieldValue = elementType.GetConstructor(Type.EmptyTypes).Invoke(null);
							((Structure) fieldValue).Read(elementNode);
							fieldValues.Add(fieldValue);
						} else {
							fieldValues.Add(elementNode.InnerText);
						}
					}
				} else if (field.FieldType.IsSubclassOf(typeof(Structure)) && nodeAttribute.Type == NodeType.Element) {
					XmlNode structureNode = FindNode(xmlNode, nodeAttribute.Name);

					// Reads into the instance already held by the field, so that field must not be
					// null. A missing element leaves it unchanged.
					if (structureNode != null)
						((Structure) field.GetValue(this)).Read(structureNode);
				} else {
					object fieldValue = ReadValue(xmlNode, nodeAttribute, field.FieldType);

					if (fieldValue != null)
						field.SetValue(this, fieldValue);
				}
			}
		}

		/// <summary>
		/// Returns null when the node or attribute is missing or its text is empty, and Read then
		/// leaves the field unchanged.
		/// </summary>
		static object ReadValue(XmlNode xmlNode, NodeAttribute nodeAttribute, Type type) {
			string stringValue = null;

			if (nodeAttribute.Type == NodeType.Element) {
				XmlNode textNode = FindNode(xmlNode, nodeAttribute.Name);

				if (textNode != null)
					stringValue = textNode.InnerText;
			}
			else if (nodeAttribute.Type == NodeType.Attribute) {
				XmlElement xmlElement = (XmlElement) xmlNode;
				// GetAttribute returns an empty string for a missing attribute, and that leads to
				// the null return below.
				stringValue = xmlElement.GetAttribute(nodeAttribute.Name);
			}
			else if (nodeAttribute.Type == NodeType.Text)
				stringValue = xmlNode.InnerText;

			if (string.IsNullOrEmpty(stringValue))
				return null;

			// Unwraps Nullable<T> to T, so an int? field is parsed as int.
			if (type.IsGenericType)
				type = type.GetGenericArguments()[0];

			if (type == typeof(string))
				return stringValue;

			// Any non-empty text reads as true, e.g. both S and yes come back as true.
			if (type == typeof(bool))
				return true;

			// int.Parse and decimal.Parse use the current culture and throw FormatException on
			// text they cannot parse.
			if (type == typeof(int))
				return int.Parse(stringValue);

			if (type == typeof(decimal))
				return decimal.Parse(stringValue);

			if (type == typeof(DateTime))
				return string.IsNullOrEmpty(nodeAttribute.StringFormat) ? DateTime.Parse(stringValue) : DateTime.ParseExact(stringValue, nodeAttribute.StringFormat, CultureInfo.CurrentCulture);

			// Enum.Parse matches member names case-sensitively and throws for a name that is not a
			// member.
			if (type.IsEnum)
				return Enum.Parse(type, stringValue);

			return null;
		}

		/// <summary>
		/// Returns true at the first public field, tagged or not, that holds content: a non-empty
		/// collection, a defined nested structure, a non-empty string, or any other non-null value.
		/// A nullable bool set to false counts, so a TaxCode with only IsWeek1Month1 = false still
		/// gets an element, although the attribute itself is dropped.
		/// </summary>
		internal bool IsDefined() {
			FieldInfo[] fields = GetType().GetFields();

			foreach (FieldInfo field in fields) {
				object value = field.GetValue(this);

				if (field.FieldType.GetInterfaces().Contains(typeof(ICollection))) {
					if (((ICollection) value).Count > 0)
						return true;

					continue;
				}

				if (field.FieldType.IsSubclassOf(typeof(Structure))) {
					if (((Structure) value).IsDefined())
						return true;

					continue;
				}

				if (field.FieldType == typeof(string)) {
					if (value != null && ((string) value).Length > 0)
						return true;

					continue;
				}

				if (value != null)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Searches direct children only, matching Name, prefix included, with a case-sensitive
		/// ordinal comparison. Returns the first match, or null when nothing matches.
		/// </summary>
		internal static XmlNode FindNode(XmlNode xmlNode, string name) {
			return xmlNode.ChildNodes.Cast<XmlNode>().FirstOrDefault(node => string.CompareOrdinal(node.Name, name) == 0);
		}

		/// <summary>
		/// Collects every direct child with that exact name, in document order, into a new
		/// collection. The collection is empty when nothing matches.
		/// </summary>
		internal static IEnumerable<XmlNode> FindNodes(XmlNode xmlNode, string name) {
			Collection<XmlNode> nodes = new Collection<XmlNode>();

			foreach (XmlNode node in xmlNode.ChildNodes) {
				if (string.CompareOrdinal(node.Name, name) == 0)
					nodes.Add(node);
			}

			return nodes;
		}
		#endregion
	}
}
