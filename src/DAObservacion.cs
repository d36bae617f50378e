/*
 * Handles observation records per Cod_RDC: an insert that returns a number read from the
 * procedure's result, and three reads that filter by criterio, by Cod_InfObs or by Cod_RDC. Every
 * call opens its own SqlDatabase from the configured connection and runs one stored procedure, so
 * no state or transaction carries over between them.
 */
using System;
using System.Web;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using BE;
using System.Data.Sql;
using System.Data.SqlClient;

namespace DA
{
    public class DAObservacion
    {
        // Métodos Públicos
        // INSERT
        public static int Insert(BEObservacion oBE)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_insertObservacion");
            // Cod_InfObs is bound on insert as well, so the caller supplies this value.
            baseDatos.AddInParameter(comando, "@Cod_InfObs", DbType.Int32, oBE.Cod_InfObs);
            baseDatos.AddInParameter(comando, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            baseDatos.AddInParameter(comando, "@Nro_Obs", DbType.Int32, oBE.Nro_Obs);
            baseDatos.AddInParameter(comando, "@Nro_ContCamb", DbType.Int32, oBE.Nro_ContCamb);
            baseDatos.AddInParameter(comando, "@Nro_Pend", DbType.Int32, oBE.Nro_Pend);
            baseDatos.AddInParameter(comando, "@Nro_Soluc", DbType.Int32, oBE.Nro_Soluc);
            baseDatos.AddInParameter(comando, "@Nro_NoAplica", DbType.Int32, oBE.Nro_NoAplica);
            baseDatos.AddInParameter(comando, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            baseDatos.AddInParameter(comando, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);
            // ExecuteScalar reads the first column of the first row; if the procedure selects 57,
            // the method returns 57. Convert.ToInt32 gives 0 when the result is null, as when no
            // row comes back, and throws if the value is DBNull.
            return Convert.ToInt32(baseDatos.ExecuteScalar(comando));
        }

        // SELECT ALL
        public static System.Data.DataTable ObtenerTodos(int intCodRDC)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerTodosObservacion"); 

            // The RDC code is bound under the name @criterio, so the procedure decides how it
            // filters.
            baseDatos.AddInParameter(comando, "@criterio", DbType.Int32, intCodRDC);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }

        // SELECT
        public static System.Data.DataTable ObtenerUnoObservacion(int intCodObs)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerUnoObservacion");
            // intCodObs is sent as @Cod_InfObs, the same field that Insert fills.
            baseDatos.AddInParameter(comando, "@Cod_InfObs", DbType.Int32, intCodObs);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }
        
        // SELECT POR Cod_RDC
        public static System.Data.DataTable ObtenerUnoObservacionXCodRDC(int intCodRDC)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerUnoObservacionXCodRDC");
            // Filters by the same Cod_RDC that Insert binds; only the first result set is
            // returned.
            baseDatos.AddInParameter(comando, "@Cod_RDC", DbType.Int32, intCodRDC);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }
    }
}
