// Stand-in for the SQL Server provider of Entity Framework: an EF6 provider for Mono.Data.Sqlite that
// turns the command trees TestDragDropEntities sends into SQLite SQL, values always as parameters.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace Stubs.Sqlite
{
    /// <summary>
    /// Turns Entity Framework command trees into SQLite SQL on a Mono.Data.Sqlite command.
    /// SqlGenerator writes a query tree as nested SELECTs with alias-qualified columns, and an
    /// insert, update or delete tree as one statement, with each constant becoming a numbered
    /// parameter on that command. SqliteProviderManifest knows only the store types int, bit and
    /// nvarchar.
    /// </summary>
    public sealed class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // A fixed token whatever the connection, unlike the SQL Server provider, which reads
            // the server version from the connection.
            return "3";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteProviderManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand command = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateCommand();
            command.CommandText = new SqlGenerator(command).Generate(commandTree);
            return this.CreateCommandDefinition(command);
        }
    }

    /// <summary>
    /// Writes the SQL for reading an entity set, and for insert (returning the generated key), update
    /// and delete by key.
    /// </summary>
    internal sealed class SqlGenerator
    {
        private readonly DbCommand command;
        private bool qualify;

        public SqlGenerator(DbCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                this.qualify = true;
                return this.Sql(query.Query);
            }
            var modification = (DbModificationCommandTree)tree;
            string table = Table(modification.Target.Expression);
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + table + " (" + string.Join(", ", clauses.Select(c => this.Sql(c.Property))) + ") VALUES ("
                    + string.Join(", ", clauses.Select(c => this.Sql(c.Value))) + ")"
                    + "; SELECT " + this.Columns((DbNewInstanceExpression)insert.Returning) + " FROM " + table + " WHERE rowid = last_insert_rowid()";
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                return "UPDATE " + table + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => this.Sql(c.Property) + " = " + this.Sql(c.Value)))
                    + " WHERE " + this.Sql(update.Predicate);
            }
            return "DELETE FROM " + table + " WHERE " + this.Sql(((DbDeleteCommandTree)tree).Predicate);
        }

        private static string Table(DbExpression scan)
        {
            var set = (EntitySet)((DbScanExpression)scan).Target;
            return Quote(set.Table ?? set.Name);
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private string Columns(DbNewInstanceExpression row)
        {
            var members = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((a, i) => this.Sql(a) + " AS " + Quote(members[i].Name)));
        }

        private string Sql(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    return "SELECT " + this.Columns((DbNewInstanceExpression)project.Projection) + " FROM " + this.From(project.Input);
                case DbExpressionKind.Scan:
                    return Table(e);
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    string column = Quote(property.Property.Name);
                    return this.qualify ? Quote(((DbVariableReferenceExpression)property.Instance).VariableName) + "." + column : column;
                case DbExpressionKind.Constant:
                    DbParameter parameter = this.command.CreateParameter();
                    parameter.ParameterName = "@p" + this.command.Parameters.Count;
                    parameter.Value = ((DbConstantExpression)e).Value;
                    this.command.Parameters.Add(parameter);
                    return parameter.ParameterName;
                case DbExpressionKind.Equals:
                    var comparison = (DbComparisonExpression)e;
                    return "(" + this.Sql(comparison.Left) + " = " + this.Sql(comparison.Right) + ")";
                default:
                    // Every other expression kind throws, so filters other than equality, joins
                    // and ordering are refused, unlike the SQL Server provider, which translates
                    // them.
                    throw new NotSupportedException(e.ExpressionKind.ToString());
            }
        }

        private string From(DbExpressionBinding input)
        {
            string source = input.Expression.ExpressionKind == DbExpressionKind.Scan ? this.Sql(input.Expression) : "(" + this.Sql(input.Expression) + ")";
            return source + " AS " + Quote(input.VariableName);
        }
    }

    /// <summary>
    /// The store types the model uses: int, bit and nvarchar.
    /// </summary>
    internal sealed class SqliteProviderManifest : DbXmlEnabledProviderManifest
    {
        private const string Manifest =
            "<ProviderManifest Namespace=\"SQLite\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>"
            + "<Type Name=\"int\" PrimitiveTypeKind=\"Int32\" /><Type Name=\"bit\" PrimitiveTypeKind=\"Boolean\" />"
            + "<Type Name=\"nvarchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>"
            + "<MaxLength Minimum=\"1\" Maximum=\"2147483647\" DefaultValue=\"2147483647\" Constant=\"false\" />"
            + "<Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" />"
            + "</FacetDescriptions></Type></Types></ProviderManifest>";

        public SqliteProviderManifest()
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return TypeUsage.CreateDefaultTypeUsage(this.StoreTypeNameToEdmPrimitiveType[storeType.EdmType.Name]);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            // Throws, unlike the SQL Server manifest, which maps each EDM type to a store type.
            throw new NotSupportedException();
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException(informationType);
        }
    }
}
