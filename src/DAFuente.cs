/*
 * Create, update, delete and read operations for fuente records, each a single stored procedure
 * call on a fresh SqlDatabase built from the shared connection setting. Insert and Update bind the
 * same nine fields, with Update adding the Cod_Fue key that picks the row, while Delete reads only
 * that key from the entity. The two reads return the first table of their procedure's result, so
 * callers receive a DataTable that may be empty and is detached from the connection.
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
    public class DAFuente
    {      

        // Métodos Públicos
        // INSERT
        public static void Insert(BEFuente oBE)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            // Cod_Fue is not bound and ExecuteNonQuery returns nothing to the caller, so this
            // insert gives no way to learn the new row's key.
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_insertFuente");
            baseDatos.AddInParameter(comando, "@Nom_Fue", DbType.String, oBE.Nom_Fue);
            baseDatos.AddInParameter(comando, "@Tipo_Fue", DbType.String, oBE.Tipo_Fue);
            baseDatos.AddInParameter(comando, "@Ext_Fue", DbType.String, oBE.Ext_Fue);
            
            baseDatos.AddInParameter(comando, "@Nro_Version", DbType.Int32, oBE.Nro_Version);
            baseDatos.AddInParameter(comando, "@Fec_Ejec", DbType.DateTime, oBE.Fec_Ejec);
            baseDatos.AddInParameter(comando, "@Fec_Pase", DbType.DateTime, oBE.Fec_Pase);
            baseDatos.AddInParameter(comando, "@Ruta_Destino", DbType.String, oBE.Ruta_Destino);
            baseDatos.AddInParameter(comando, "@Est_Fue", DbType.Int32, oBE.Est_Fue);
            baseDatos.AddInParameter(comando, "@Est_Prod", DbType.Int32, oBE.Est_Prod);

            baseDatos.ExecuteNonQuery(comando);
        }

        // UPDATE
        public static void Update(BEFuente oBE)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_updateFuente");
            // Cod_Fue picks the row; all nine other fields are sent too, so a caller should load
            // the full record before changing it, otherwise whatever the entity holds is what the
            // procedure receives.
            baseDatos.AddInParameter(comando, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
            baseDatos.AddInParameter(comando, "@Nom_Fue", DbType.String, oBE.Nom_Fue);
            baseDatos.AddInParameter(comando, "@Tipo_Fue", DbType.String, oBE.Tipo_Fue);
            baseDatos.AddInParameter(comando, "@Ext_Fue", DbType.String, oBE.Ext_Fue);

            baseDatos.AddInParameter(comando, "@Nro_Version", DbType.Int32, oBE.Nro_Version);
            baseDatos.AddInParameter(comando, "@Fec_Ejec", DbType.DateTime, oBE.Fec_Ejec);
            baseDatos.AddInParameter(comando, "@Fec_Pase", DbType.DateTime, oBE.Fec_Pase);
            baseDatos.AddInParameter(comando, "@Ruta_Destino", DbType.String, oBE.Ruta_Destino);
            baseDatos.AddInParameter(comando, "@Est_Fue", DbType.Int32, oBE.Est_Fue);
            baseDatos.AddInParameter(comando, "@Est_Prod", DbType.Int32, oBE.Est_Prod);

            baseDatos.ExecuteNonQuery(comando);
        }

        // DELETE
        public static void Delete(BEFuente oBE)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_deleteFuente");

            // Only Cod_Fue is read from the entity; its other fields may be left unset.
            baseDatos.AddInParameter(comando, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue); 

            baseDatos.ExecuteNonQuery(comando);
        }

        // SELECT ALL
        public static System.Data.DataTable ObtenerTodos(string strCriterio)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerTodosFuente");

            // Here criterio is bound as a string, unlike the integer criterio in the other
            // classes' ObtenerTodos; how it filters is up to the procedure.
            baseDatos.AddInParameter(comando, "@criterio", DbType.String, strCriterio);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }

        // SELECT
        public static System.Data.DataTable ObtenerUno(int Cod_Fue)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerUnoFuente");
            // An unknown Cod_Fue gives a table with no rows rather than null, as long as the
            // procedure still returns its result set.
            baseDatos.AddInParameter(comando, "@Cod_Fue", DbType.Int32, Cod_Fue);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }
    }
}
