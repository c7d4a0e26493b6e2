using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Extension methods for entities that implement IEntityWithAttributes.
    /// </summary>
    /// <remarks>All attributes extension methods are good to go, no editing on additional code changes required for entity classes to 
    /// compile and to use all extensions.</remarks>
    public static class IEntityWithAttributesExtensions
    {
        #region Entity Attribute methods

        /// <summary>
        /// Determines whether the entity has any attributes.
        /// </summary>
        /// <returns>true if there are one or more attributes, else false.</returns>
		public static bool HasAttributes(this IEntityWithAttributes entity)
        {
            if (String.IsNullOrEmpty(entity.Attributes))
                return false;

            // The dictionary is deserialised once and cached on the entity; later calls use the
            // cache until it is reset to null.
            if (entity.AttributesDictionary == null)
                entity.AttributesDictionary = CollectionUtilities.Deserialise(entity.Attributes);
            return entity.AttributesDictionary.Count > 0;
        }

        /// <summary>
        /// Determines whether the entity has the specified attribute.
        /// </summary>
        /// <param name="key">The attribute key.</param>
        /// <returns>true if the key exists, else false.</returns>
		public static bool HasAttribute(this IEntityWithAttributes entity, string key)
        {
            if (String.IsNullOrEmpty(entity.Attributes))
                return false;

            // Deserialise lazily so that a plain key lookup still works on an entity loaded with
            // only its column value.
            if (entity.AttributesDictionary == null)
                entity.AttributesDictionary = CollectionUtilities.Deserialise(entity.Attributes);
            return entity.AttributesDictionary.ContainsKey(key);
        }

        /// <summary>
        /// Gets the value for the specified attribute key.
        /// </summary>
        /// <param name="key">The attribute key.</param>
        /// <returns>The value for the key, or null if no matching key exists.</returns>
		public static object GetAttribute(this IEntityWithAttributes entity, string key)
        {
            if (String.IsNullOrEmpty(entity.Attributes))
                return null;

            if (entity.AttributesDictionary == null)
                entity.AttributesDictionary = CollectionUtilities.Deserialise(entity.Attributes);
            // A missing key gives null, the same as a key whose stored value is null, so
            // HasAttribute is needed to tell them apart.
            if (!entity.AttributesDictionary.ContainsKey(key))
                return null;

            return entity.AttributesDictionary[key];
        }

        /// <summary>
        /// Gets the attributes key-value collection.
        /// </summary>
        /// <returns>The dictionary containing all entries.</returns>
		public static Dictionary<string, object> GetAttributes(this IEntityWithAttributes entity)
        {
            // With no stored attributes and no cached dictionary this returns null rather than an
            // empty dictionary, so callers must check for null.
            if (entity.AttributesDictionary == null && !String.IsNullOrEmpty(entity.Attributes))
                entity.AttributesDictionary = CollectionUtilities.Deserialise(entity.Attributes);
            return entity.AttributesDictionary;
        }

        /// <summary>
        /// Adds the specified attribute to the entity.  If the key exists then the new value overrides the old value.
        /// </summary>
        /// <param name="key">The attribute key.</param>
        /// <param name="value">The value to associate with this key.  The value must be supported by CollectionUtilities.Serialise()</param>
		public static void SetAttribute(this IEntityWithAttributes entity, string key, object value)
        {
            SetAttributes(entity, new Dictionary<string, object>() { { key, value } });
        }

        /// <summary>
        /// Adds the specified attributes to the entity.  If a key exists then the new value overrides the old value.
        /// </summary>
        /// <param name="keysAndValues">The keys and values to associate in the Setting.  On or more items must be specified.</param>
        public static void SetAttributes(this IEntityWithAttributes entity, Dictionary<string, object> keysAndValues)
        {
            if (entity.AttributesDictionary == null)
            {
                // An empty or null column starts a new dictionary, so setting works on an entity
                // that has never had attributes.
                if (String.IsNullOrEmpty(entity.Attributes))
                    entity.AttributesDictionary = new Dictionary<string, object>();
                else
                    entity.AttributesDictionary = CollectionUtilities.Deserialise(entity.Attributes);
            }
            foreach (string key in keysAndValues.Keys)
            {
                entity.AttributesDictionary[key] = keysAndValues[key];
            }
            // The whole dictionary is re-serialised after each change so the Attributes column
            // always matches the cached dictionary.
            entity.Attributes = CollectionUtilities.Serialise(entity.AttributesDictionary, false);
        }

        /// <summary>
        /// Deletes the specified attribute from the entity.
        /// </summary>
        /// <param name="key">The attribute key to delete.</param>
		public static void RemoveAttribute(this IEntityWithAttributes entity, string key)
        {
            // With no stored attributes there is nothing to remove, so this returns without
            // creating a dictionary.
            if (String.IsNullOrEmpty(entity.Attributes))
                return;

            if (entity.AttributesDictionary == null)
                entity.AttributesDictionary = CollectionUtilities.Deserialise(entity.Attributes);
            // The column is rewritten only when a key was actually removed, leaving an unchanged
            // entity unmodified.
            if (entity.AttributesDictionary.Remove(key))
                entity.Attributes = CollectionUtilities.Serialise(entity.AttributesDictionary, false);
        }

        /// <summary>
        /// Deletes all the specified attributes from the entity.
        /// </summary>
        /// <param name="keys">The attribute keys to delete.</param>
		public static void RemoveAttributes(this IEntityWithAttributes entity, params string[] keys)
        {
            if (String.IsNullOrEmpty(entity.Attributes))
                return;

            if (entity.AttributesDictionary == null)
                entity.AttributesDictionary = CollectionUtilities.Deserialise(entity.Attributes);
            // This tracks whether any key was removed, so the column is serialised once at the end
            // rather than for each key.
            bool foundKey = false;
            foreach (string key in keys)
            {
                if (entity.AttributesDictionary.Remove(key))
                    foundKey = true;
            }
            if (foundKey)
                entity.Attributes = CollectionUtilities.Serialise(entity.AttributesDictionary, false);
        }

        /// <summary>
        /// Clears all attributes from the entity.
        /// </summary>
		public static void RemoveAllAttributes(this IEntityWithAttributes entity, string key)
        {
            // Both the cache and the column are cleared, so later reads see no attributes and do
            // not rebuild the old dictionary.
            entity.AttributesDictionary = null;
            entity.Attributes = null;
        }
        #endregion Entity Settings
    }

    public static class NominalLedgerMappingTargetExtensions
    {
        public static bool IsExportEnabled(this NominalLedgerMappingTarget type)
        {
            return true;
        }

        public static bool IsApiEnabled(this NominalLedgerMappingTarget type)
        {
            // all false
            return false;
        }
    }
}
