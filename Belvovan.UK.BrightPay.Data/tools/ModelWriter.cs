// Writes the BrightPayModel metadata (BrightPay.csdl, .ssdl, .msl) and the SQLite schema
// (BrightPay.sql) from the attributes of the entity types in Belvovan.UK.BrightPay.Data.dll, so
// that they always agree with the classes the attribute-based mapping loads.
// Build and run from Belvovan.UK.BrightPay.Data after "dotnet build" (then build again, so the
// new files are embedded, and remake 011's EngineTest.bpuk14 with Entities.CreateDataFile: tools/EngineTestFile.cs):
//   mcs -r:bin/Debug/EntityFramework.dll -r:System.Xml.Linq.dll -r:System.Xml.dll tools/ModelWriter.cs -out:bin/Debug/ModelWriter.exe
//   (cd bin/Debug && mono ModelWriter.exe $PWD/Belvovan.UK.BrightPay.Data.dll ../../edmxResourcesToEmbed)
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

internal static class ModelWriter
{
    private const string Ns = "BrightPayModel";
    private static readonly XNamespace Csdl = "http://schemas.microsoft.com/ado/2009/11/edm";
    private static readonly XNamespace Ssdl = "http://schemas.microsoft.com/ado/2009/11/edm/ssdl";
    private static readonly XNamespace Msl = "http://schemas.microsoft.com/ado/2009/11/mapping/cs";
    private static readonly XNamespace Store = "http://schemas.microsoft.com/ado/2009/02/edm/annotation";

    private class Entity
    {
        public Type Type;
        public string Name;
        public string Set;
        public List<Tuple<PropertyInfo, EdmScalarPropertyAttribute>> Scalars;
        public List<Tuple<PropertyInfo, EdmRelationshipNavigationPropertyAttribute>> Navigations;
    }

    private static int Main(string[] args)
    {
        Assembly assembly = Assembly.LoadFrom(args[0]);
        string outputDirectory = args[1];
        Directory.CreateDirectory(outputDirectory);

        Type context = assembly.GetTypes().First(t => t.Name == "Entities" && typeof(ObjectContext).IsAssignableFrom(t));
        Dictionary<Type, string> sets = context.GetProperties()
            .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(ObjectSet<>))
            .ToDictionary(p => p.PropertyType.GetGenericArguments()[0], p => p.Name);

        List<Entity> entities = assembly.GetTypes()
            .Where(t => t.GetCustomAttribute<EdmEntityTypeAttribute>() != null && sets.ContainsKey(t))
            .OrderBy(t => t.Name)
            .Select(t => new Entity
            {
                Type = t,
                Name = t.GetCustomAttribute<EdmEntityTypeAttribute>().Name ?? t.Name,
                Set = sets[t],
                Scalars = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Select(p => Tuple.Create(p, p.GetCustomAttribute<EdmScalarPropertyAttribute>())).Where(e => e.Item2 != null)
                    .OrderByDescending(e => e.Item2.EntityKeyProperty).ThenBy(e => e.Item1.Name).ToList(),
                Navigations = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Select(p => Tuple.Create(p, p.GetCustomAttribute<EdmRelationshipNavigationPropertyAttribute>())).Where(e => e.Item2 != null)
                    .OrderBy(e => e.Item1.Name).ToList()
            }).ToList();

        List<Type> enums = assembly.GetTypes().Where(t => t.IsEnum && t.GetCustomAttribute<EdmEnumTypeAttribute>() != null).OrderBy(t => t.Name).ToList();
        List<EdmRelationshipAttribute> relationships = assembly.GetCustomAttributes<EdmRelationshipAttribute>()
            .Where(r => entities.Any(e => e.Type == r.Role1Type) && entities.Any(e => e.Type == r.Role2Type))
            .OrderBy(r => r.RelationshipName).ToList();

        // conceptual model

        XElement conceptual = new XElement(Csdl + "Schema", new XAttribute("Namespace", Ns), new XAttribute("Alias", "Self"));
        XElement container = new XElement(Csdl + "EntityContainer", new XAttribute("Name", context.Name));
        conceptual.Add(container);
        foreach (Entity entity in entities)
        {
            container.Add(new XElement(Csdl + "EntitySet", new XAttribute("Name", entity.Set), new XAttribute("EntityType", Ns + "." + entity.Name)));
            XElement type = new XElement(Csdl + "EntityType", new XAttribute("Name", entity.Name),
                new XElement(Csdl + "Key", entity.Scalars.Where(e => e.Item2.EntityKeyProperty).Select(e => new XElement(Csdl + "PropertyRef", new XAttribute("Name", e.Item1.Name)))));
            foreach (var scalar in entity.Scalars)
            {
                XElement property = new XElement(Csdl + "Property", new XAttribute("Name", scalar.Item1.Name), new XAttribute("Type", ConceptualType(scalar.Item1.PropertyType)), new XAttribute("Nullable", scalar.Item2.IsNullable ? "true" : "false"));
                if (scalar.Item2.EntityKeyProperty && entity.Scalars.Count(e => e.Item2.EntityKeyProperty) == 1)
                {
                    property.Add(new XAttribute(Store + "StoreGeneratedPattern", "Identity"));
                }
                type.Add(property);
            }
            foreach (var navigation in entity.Navigations)
            {
                EdmRelationshipAttribute relationship = relationships.First(r => r.RelationshipName == navigation.Item2.RelationshipName);
                string fromRole = relationship.Role1Name == navigation.Item2.TargetRoleName ? relationship.Role2Name : relationship.Role1Name;
                type.Add(new XElement(Csdl + "NavigationProperty", new XAttribute("Name", navigation.Item1.Name), new XAttribute("Relationship", Ns + "." + relationship.RelationshipName),
                    new XAttribute("FromRole", fromRole), new XAttribute("ToRole", navigation.Item2.TargetRoleName)));
            }
            conceptual.Add(type);
        }
        foreach (Type enumType in enums)
        {
            XElement element = new XElement(Csdl + "EnumType", new XAttribute("Name", enumType.GetCustomAttribute<EdmEnumTypeAttribute>().Name ?? enumType.Name),
                new XAttribute("UnderlyingType", EdmPrimitive(Enum.GetUnderlyingType(enumType))), new XAttribute("IsFlags", enumType.GetCustomAttribute<FlagsAttribute>() != null ? "true" : "false"));
            foreach (string name in Enum.GetNames(enumType))
            {
                element.Add(new XElement(Csdl + "Member", new XAttribute("Name", name), new XAttribute("Value", Convert.ToInt64(Enum.Parse(enumType, name)))));
            }
            conceptual.Add(element);
        }

        // store model and mapping

        XElement storage = new XElement(Ssdl + "Schema", new XAttribute("Namespace", Ns + ".Store"), new XAttribute("Alias", "Self"),
            new XAttribute("Provider", "System.Data.SQLite"), new XAttribute("ProviderManifestToken", "ISO8601"));
        XElement storeContainer = new XElement(Ssdl + "EntityContainer", new XAttribute("Name", Ns + "StoreContainer"));
        storage.Add(storeContainer);
        XElement mappingContainer = new XElement(Msl + "EntityContainerMapping", new XAttribute("StorageEntityContainer", Ns + "StoreContainer"), new XAttribute("CdmEntityContainer", context.Name));
        StringBuilder sql = new StringBuilder();
        sql.AppendLine("-- The tables of a UK data file (written by tools/ModelWriter.cs from the entity classes).");

        foreach (Entity entity in entities)
        {
            storeContainer.Add(new XElement(Ssdl + "EntitySet", new XAttribute("Name", entity.Set), new XAttribute("EntityType", Ns + ".Store." + entity.Set), new XAttribute("Table", entity.Set)));
            XElement type = new XElement(Ssdl + "EntityType", new XAttribute("Name", entity.Set),
                new XElement(Ssdl + "Key", entity.Scalars.Where(e => e.Item2.EntityKeyProperty).Select(e => new XElement(Ssdl + "PropertyRef", new XAttribute("Name", e.Item1.Name)))));
            XElement fragment = new XElement(Msl + "MappingFragment", new XAttribute("StoreEntitySet", entity.Set));
            List<string> columns = new List<string>();
            List<string> keys = entity.Scalars.Where(e => e.Item2.EntityKeyProperty).Select(e => e.Item1.Name).ToList();
            foreach (var scalar in entity.Scalars)
            {
                XElement property = new XElement(Ssdl + "Property", new XAttribute("Name", scalar.Item1.Name), new XAttribute("Type", StoreType(scalar.Item1.PropertyType)), new XAttribute("Nullable", scalar.Item2.IsNullable ? "true" : "false"));
                if (scalar.Item2.EntityKeyProperty && keys.Count == 1)
                {
                    property.Add(new XAttribute("StoreGeneratedPattern", "Identity"));
                    columns.Add(string.Format("    [{0}] integer PRIMARY KEY AUTOINCREMENT NOT NULL", scalar.Item1.Name));
                }
                else
                {
                    columns.Add(string.Format("    [{0}] {1}{2}", scalar.Item1.Name, StoreType(scalar.Item1.PropertyType), scalar.Item2.IsNullable ? string.Empty : " NOT NULL"));
                }
                type.Add(property);
                fragment.Add(new XElement(Msl + "ScalarProperty", new XAttribute("Name", scalar.Item1.Name), new XAttribute("ColumnName", scalar.Item1.Name)));
            }
            storage.Add(type);
            mappingContainer.Add(new XElement(Msl + "EntitySetMapping", new XAttribute("Name", entity.Set),
                new XElement(Msl + "EntityTypeMapping", new XAttribute("TypeName", Ns + "." + entity.Name), fragment)));

            // a key of several columns (an association of two entities) is one primary key
            if (keys.Count > 1)
            {
                columns.Add(string.Format("    PRIMARY KEY ({0})", string.Join(", ", keys.Select(e => "[" + e + "]"))));
            }

            // foreign keys of the relationships this entity is the dependent end of
            foreach (EdmRelationshipAttribute relationship in relationships.Where(r => r.IsForeignKey && DependentType(r) == entity.Type))
            {
                Entity principal = entities.First(e => e.Type == PrincipalType(relationship));
                columns.Add(string.Format("    FOREIGN KEY ([{0}]) REFERENCES [{1}] ([Id])", ForeignKey(relationship, principal.Name), principal.Set));
            }
            sql.AppendLine(string.Format("CREATE TABLE [{0}] (", entity.Set));
            sql.AppendLine(string.Join("," + Environment.NewLine, columns));
            sql.AppendLine(");");
        }

        foreach (EdmRelationshipAttribute relationship in relationships)
        {
            Entity principal = entities.First(e => e.Type == PrincipalType(relationship));
            Entity dependent = entities.First(e => e.Type == DependentType(relationship));
            string principalRole = PrincipalRole(relationship);
            string dependentRole = principalRole == relationship.Role1Name ? relationship.Role2Name : relationship.Role1Name;
            string key = ForeignKey(relationship, principal.Name);
            conceptual.Add(Association(Csdl, relationship.RelationshipName, Ns, relationship, principal.Name, dependent.Name, principalRole, dependentRole, key));
            container.Add(new XElement(Csdl + "AssociationSet", new XAttribute("Name", relationship.RelationshipName), new XAttribute("Association", Ns + "." + relationship.RelationshipName),
                new XElement(Csdl + "End", new XAttribute("Role", relationship.Role1Name), new XAttribute("EntitySet", entities.First(e => e.Type == relationship.Role1Type).Set)),
                new XElement(Csdl + "End", new XAttribute("Role", relationship.Role2Name), new XAttribute("EntitySet", entities.First(e => e.Type == relationship.Role2Type).Set))));
            storage.Add(Association(Ssdl, relationship.RelationshipName, Ns + ".Store", relationship, principal.Set, dependent.Set, principalRole, dependentRole, key));
            storeContainer.Add(new XElement(Ssdl + "AssociationSet", new XAttribute("Name", relationship.RelationshipName), new XAttribute("Association", Ns + ".Store." + relationship.RelationshipName),
                new XElement(Ssdl + "End", new XAttribute("Role", relationship.Role1Name), new XAttribute("EntitySet", entities.First(e => e.Type == relationship.Role1Type).Set)),
                new XElement(Ssdl + "End", new XAttribute("Role", relationship.Role2Name), new XAttribute("EntitySet", entities.First(e => e.Type == relationship.Role2Type).Set))));
        }

        new XDocument(conceptual).Save(Path.Combine(outputDirectory, "BrightPay.csdl"));
        new XDocument(storage).Save(Path.Combine(outputDirectory, "BrightPay.ssdl"));
        new XDocument(new XElement(Msl + "Mapping", new XAttribute("Space", "C-S"), mappingContainer)).Save(Path.Combine(outputDirectory, "BrightPay.msl"));
        File.WriteAllText(Path.Combine(outputDirectory, "BrightPay.sql"), sql.ToString());
        return 0;
    }

    // A relationship is a foreign key relationship: the end of multiplicity One or ZeroOrOne is the
    // principal, and the other end holds its key in the property <principal type>Id (or <principal role>Id).
    private static bool IsPrincipalRole1(EdmRelationshipAttribute r)
    {
        return r.Role1Multiplicity != RelationshipMultiplicity.Many && (r.Role2Multiplicity == RelationshipMultiplicity.Many || r.Role1Multiplicity == RelationshipMultiplicity.One);
    }

    // Where one type is the principal of several relationships to the same dependent type, each
    // foreign key is named after the principal role: <principal role>Id.
    private static string ForeignKey(EdmRelationshipAttribute r, string principalName)
    {
        string byRole = PrincipalRole(r) + "Id";
        return DependentType(r).GetProperty(byRole, BindingFlags.Public | BindingFlags.Instance)?.GetCustomAttribute<EdmScalarPropertyAttribute>() != null ? byRole : principalName + "Id";
    }

    private static Type PrincipalType(EdmRelationshipAttribute r) => IsPrincipalRole1(r) ? r.Role1Type : r.Role2Type;
    private static Type DependentType(EdmRelationshipAttribute r) => IsPrincipalRole1(r) ? r.Role2Type : r.Role1Type;
    private static string PrincipalRole(EdmRelationshipAttribute r) => IsPrincipalRole1(r) ? r.Role1Name : r.Role2Name;

    private static XElement Association(XNamespace x, string name, string ns, EdmRelationshipAttribute r, string principalType, string dependentType, string principalRole, string dependentRole, string key)
    {
        bool isRole1Principal = principalRole == r.Role1Name;
        return new XElement(x + "Association", new XAttribute("Name", name),
            new XElement(x + "End", new XAttribute("Role", r.Role1Name), new XAttribute("Type", ns + "." + (isRole1Principal ? principalType : dependentType)), new XAttribute("Multiplicity", Multiplicity(r.Role1Multiplicity))),
            new XElement(x + "End", new XAttribute("Role", r.Role2Name), new XAttribute("Type", ns + "." + (isRole1Principal ? dependentType : principalType)), new XAttribute("Multiplicity", Multiplicity(r.Role2Multiplicity))),
            new XElement(x + "ReferentialConstraint",
                new XElement(x + "Principal", new XAttribute("Role", principalRole), new XElement(x + "PropertyRef", new XAttribute("Name", "Id"))),
                new XElement(x + "Dependent", new XAttribute("Role", dependentRole), new XElement(x + "PropertyRef", new XAttribute("Name", key)))));
    }

    private static string Multiplicity(RelationshipMultiplicity m)
    {
        return m == RelationshipMultiplicity.Many ? "*" : m == RelationshipMultiplicity.One ? "1" : "0..1";
    }

    private static string ConceptualType(Type type)
    {
        Type t = Nullable.GetUnderlyingType(type) ?? type;
        if (t.IsEnum)
        {
            return Ns + "." + (t.GetCustomAttribute<EdmEnumTypeAttribute>()?.Name ?? t.Name);
        }
        return EdmPrimitive(t);
    }

    private static string EdmPrimitive(Type t)
    {
        if (t == typeof(long)) return "Int64";
        if (t == typeof(int)) return "Int32";
        if (t == typeof(short)) return "Int16";
        if (t == typeof(byte)) return "Byte";
        if (t == typeof(bool)) return "Boolean";
        if (t == typeof(decimal)) return "Decimal";
        if (t == typeof(double)) return "Double";
        if (t == typeof(DateTime)) return "DateTime";
        if (t == typeof(string)) return "String";
        if (t == typeof(byte[])) return "Binary";
        if (t == typeof(Guid)) return "Guid";
        throw new NotSupportedException(t.FullName);
    }

    private static string StoreType(Type type)
    {
        Type t = Nullable.GetUnderlyingType(type) ?? type;
        if (t.IsEnum) t = Enum.GetUnderlyingType(t);
        if (t == typeof(long)) return "integer";
        if (t == typeof(int) || t == typeof(short) || t == typeof(byte)) return "int";
        if (t == typeof(bool)) return "bit";
        if (t == typeof(decimal)) return "decimal";
        if (t == typeof(double)) return "real";
        if (t == typeof(DateTime)) return "datetime";
        if (t == typeof(string)) return "nvarchar";
        if (t == typeof(byte[])) return "blob";
        if (t == typeof(Guid)) return "uniqueidentifier";
        throw new NotSupportedException(t.FullName);
    }
}
