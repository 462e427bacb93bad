// Stands in for the database creation that the SQL Server Compact provider did for the log database
// on first use (through Entity Framework's migration SQL generator). The SQLite provider that replaces
// it creates no tables and has no migration SQL generator, so this initializer (chosen for the log
// contexts in App.config) creates the tables of the context's model that the database lacks.
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.Linq;

namespace Stubs
{
    /// <summary>
    /// Creates every missing table of the context's store model, with its column types, NOT NULL,
    /// primary key, foreign keys and the model's indexes; existing tables are left as they are.
    /// </summary>
    public class SqliteCreateTablesInitializer<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        private const string _INDEX_ANNOTATION = "http://schemas.microsoft.com/ado/2013/11/edm/customannotation:Index";

        public void InitializeDatabase(TContext context)
        {
            var container = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace
                .GetItems<EntityContainer>(DataSpace.SSpace).Single();
            var constraints = container.AssociationSets.Select(a => a.ElementType.Constraint).ToList();

            foreach (var set in container.EntitySets)
            {
                var table = set.Table ?? set.Name;
                var keys = set.ElementType.KeyProperties;
                var identityKey = keys.Count == 1 && keys[0].IsStoreGeneratedIdentity;
                var lines = new List<string>();

                foreach (var property in set.ElementType.Properties)
                {
                    if (identityKey && property == keys[0])
                    {
                        lines.Add(Quote(property.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT");
                    }
                    else
                    {
                        lines.Add(Quote(property.Name) + " " + ColumnType(property) + (property.Nullable ? "" : " NOT NULL"));
                    }
                }
                if (!identityKey)
                {
                    lines.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(k => Quote(k.Name))) + ")");
                }

                // The dependent end of each relation holds the foreign key columns.
                foreach (var constraint in constraints.Where(c => ((RefType)c.ToRole.TypeUsage.EdmType).ElementType == set.ElementType))
                {
                    var principal = container.EntitySets.Single(s => s.ElementType == ((RefType)constraint.FromRole.TypeUsage.EdmType).ElementType);
                    lines.Add("FOREIGN KEY (" + string.Join(", ", constraint.ToProperties.Select(p => Quote(p.Name))) + ") REFERENCES "
                        + Quote(principal.Table ?? principal.Name) + " (" + string.Join(", ", constraint.FromProperties.Select(p => Quote(p.Name))) + ")"
                        + (constraint.FromRole.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : ""));
                }

                context.Database.ExecuteSqlCommand("CREATE TABLE IF NOT EXISTS " + Quote(table) + " (" + string.Join(", ", lines) + ")");

                // Indexes the model puts on columns (e.g. on every foreign key), grouped by index name.
                var indexes = set.ElementType.Properties
                    .SelectMany(p => p.MetadataProperties.Where(m => m.Name == _INDEX_ANNOTATION).Select(m => m.Value).OfType<IndexAnnotation>()
                        .SelectMany(a => a.Indexes).Select(i => new { Property = p, Index = i }))
                    .GroupBy(x => x.Index.Name ?? "IX_" + x.Property.Name);
                foreach (var index in indexes)
                {
                    context.Database.ExecuteSqlCommand("CREATE " + (index.Any(x => x.Index.IsUnique) ? "UNIQUE " : "") + "INDEX IF NOT EXISTS "
                        + Quote(table + "_" + index.Key) + " ON " + Quote(table)
                        + " (" + string.Join(", ", index.OrderBy(x => x.Index.Order).Select(x => Quote(x.Property.Name))) + ")");
                }
            }
        }

        /// <summary>
        /// The store type as the provider named it, with its length, or its precision and scale.
        /// </summary>
        private static string ColumnType(EdmProperty property)
        {
            if (property.MaxLength.HasValue && !property.IsMaxLengthConstant)
            {
                return property.TypeName + "(" + property.MaxLength + ")";
            }
            if (property.Precision.HasValue && property.Scale.HasValue && !property.IsPrecisionConstant)
            {
                return property.TypeName + "(" + property.Precision + "," + property.Scale + ")";
            }
            return property.TypeName;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
