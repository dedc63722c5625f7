// Stand-in for an Entity Framework 6 provider for PostgreSQL (none is served): the provider manifest
// of the three store types that TestDB uses, and SQL for what the model does, the scan of a table and
// the insert of a row, run through Npgsql with the values as parameters.
namespace StubServer
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using Npgsql;

    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // A fixed token here; the Npgsql provider for Entity Framework takes it from the
            // server's version.
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new Manifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            NpgsqlCommand command = new NpgsqlCommand();
            DbQueryCommandTree query = commandTree as DbQueryCommandTree;
            if (query != null)
            {
                // Only a projection of columns straight from one table is handled here, and only
                // inserts of constant values below; the Npgsql provider writes SQL for the full
                // range of command trees.
                DbProjectExpression project = (DbProjectExpression)query.Query;
                IEnumerable<string> columns = ((DbNewInstanceExpression)project.Projection).Arguments.Select(argument => Quote(((DbPropertyExpression)argument).Property.Name));
                command.CommandText = "SELECT " + string.Join(", ", columns) + " FROM " + Table(project.Input);
            }
            else
            {
                DbInsertCommandTree insert = (DbInsertCommandTree)commandTree;
                List<string> columns = new List<string>();
                foreach (DbSetClause clause in insert.SetClauses)
                {
                    columns.Add(Quote(((DbPropertyExpression)clause.Property).Property.Name));
                    command.Parameters.AddWithValue("p" + command.Parameters.Count, ((DbConstantExpression)clause.Value).Value);
                }
                command.CommandText = "INSERT INTO " + Table(insert.Target) + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", command.Parameters.Cast<NpgsqlParameter>().Select(parameter => "@" + parameter.ParameterName)) + ")";
            }
            return CreateCommandDefinition(command);
        }

        private static string Table(DbExpressionBinding binding)
        {
            return Quote(((DbScanExpression)binding.Expression).Target.Name);
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private class Manifest : DbXmlEnabledProviderManifest
        {
            private const string Types = "<ProviderManifest Namespace=\"Npgsql\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>"
                + "<Type Name=\"float8\" PrimitiveTypeKind=\"Double\" /><Type Name=\"int8\" PrimitiveTypeKind=\"Int64\" /><Type Name=\"varchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>"
                + "<MaxLength Minimum=\"1\" Maximum=\"10485760\" DefaultValue=\"10485760\" Constant=\"false\" /><Unicode DefaultValue=\"true\" Constant=\"true\" /><FixedLength DefaultValue=\"false\" Constant=\"true\" />"
                + "</FacetDescriptions></Type>"
                + "</Types></ProviderManifest>";

            public Manifest() : base(XmlReader.Create(new StringReader(Types)))
            {
            }

            public override TypeUsage GetEdmType(TypeUsage storeType)
            {
                return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
            }

            // Not asked for by what the model does.
            public override TypeUsage GetStoreType(TypeUsage edmType)
            {
                throw new NotSupportedException();
            }

            protected override XmlReader GetDbInformation(string informationType)
            {
                throw new NotSupportedException();
            }
        }
    }
}
