/*
 * Lookup lists and a name check, each one a single stored-procedure call over a SqlDatabase built
 * fresh from Configuracion.GetConnection. The lists cascade: first departments, then provinces
 * filtered by a department Guid, then districts filtered by a province Guid. A caller therefore
 * passes a Guid from one result into the next call. No state is kept between calls, and no call
 * shares a transaction with another.
 */
using System;
using System.Security.Cryptography;

using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using BE;

namespace DA
{
    public class CommonDA
    {
        public static bool ValidarNombre(Guid uidId, int intUsuarioId, string strNombre, string strTipo)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ValidarNombre");
            db.AddInParameter(dbCommand, "@Id", DbType.Guid, uidId);
            db.AddInParameter(dbCommand, "@IdUsuario", DbType.Int32, intUsuarioId);
            db.AddInParameter(dbCommand, "@Nombre", DbType.String, strNombre);
            db.AddInParameter(dbCommand, "@Tipo", DbType.String, strTipo);
            // The output value is read only after ExecuteNonQuery runs. If the procedure leaves
            // @IsValid unset, it comes back as DBNull, and Convert.ToBoolean throws on that
            // instead of returning false.
            db.AddOutParameter(dbCommand, "@IsValid", DbType.Boolean, 1);

            db.ExecuteNonQuery(dbCommand);

            return Convert.ToBoolean(db.GetParameterValue(dbCommand, "@IsValid"));
        }

        public static DataTable ObtenerDepartamentos()
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerDepartamentos");

            // Tables[0] takes only the first result set, and the same holds for every list method
            // here. If the procedure returns no result set, the indexer throws.
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerTodosTipoCambios(string strCriterio)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerTodosTipoCambios");
            db.AddInParameter(dbCommand, "@criterio", DbType.String, strCriterio);


            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerProvincias(Guid uidDepartamentoId)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerProvincias");
            db.AddInParameter(dbCommand, "@DepartamentoId", DbType.Guid, uidDepartamentoId);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerDistritos(Guid uidProvinciaId)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerDistritos");
            db.AddInParameter(dbCommand, "@ProvinciaId", DbType.Guid, uidProvinciaId);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }
    }
}
