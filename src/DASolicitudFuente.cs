/*
 * Create, read, update and delete for source requests through stored procedures, with one new
 * SqlDatabase from Configuracion.GetConnection per call. Insert and Update both take a
 * BESolicitudFuente but send different identifiers. Insert passes Cod_Sol and no Cod_SolFue, while
 * Update, Delete and ObtenerUno find the row by Cod_SolFue and never send Cod_Sol. Insert returns
 * nothing, so a caller that later updates or deletes needs the Cod_SolFue value from elsewhere,
 * such as ObtenerTodos. Reads return only the first result table.
 */
using System;

using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using BE;

namespace DA
{
    public class DASolicitudFuente
    {

        public static void Insert(BESolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_insertSolicitudFuente");

            // The int casts throw if a property is null, so a missing value fails here before
            // reaching the database.
            db.AddInParameter(dbCommand, "@Cod_Sol", DbType.Int32, (int)oBE.Cod_Sol);
            // The two strings go without a cast; whatever the object holds, null included, is
            // handed to the library as the parameter value.
            db.AddInParameter(dbCommand, "@Serv_SolFue", DbType.String, oBE.Serv_SolFue);
            db.AddInParameter(dbCommand, "@Ruta_SolFue", DbType.String, oBE.Ruta_SolFue);
            db.AddInParameter(dbCommand, "@Cod_Desa", DbType.Int32, (int)oBE.Cod_Desa);
            db.AddInParameter(dbCommand, "@Cod_ConCam", DbType.Int32, (int)oBE.Cod_ConCam);
            db.AddInParameter(dbCommand, "@Est_Pedido", DbType.Int32, (int)oBE.Est_Pedido);
            db.AddInParameter(dbCommand, "@Est_SolFue", DbType.Int32, (int)oBE.Est_SolFue);


            db.ExecuteNonQuery(dbCommand);
        }

        public static void Update(BESolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_updateSolicitudFuente");

            // Cod_SolFue is the row key here, in place of the Cod_Sol that Insert sends. The
            // remaining six values are the same set Insert sends.
            db.AddInParameter(dbCommand, "@Cod_SolFue", DbType.Int32, (int)oBE.Cod_SolFue);
            db.AddInParameter(dbCommand, "@Serv_SolFue", DbType.String, oBE.Serv_SolFue);
            db.AddInParameter(dbCommand, "@Ruta_SolFue", DbType.String, oBE.Ruta_SolFue);
            db.AddInParameter(dbCommand, "@Cod_Desa", DbType.Int32, (int)oBE.Cod_Desa);
            db.AddInParameter(dbCommand, "@Cod_ConCam", DbType.Int32, (int)oBE.Cod_ConCam);
            db.AddInParameter(dbCommand, "@Est_Pedido", DbType.Int32, (int)oBE.Est_Pedido);
            db.AddInParameter(dbCommand, "@Est_SolFue", DbType.Int32, (int)oBE.Est_SolFue);


            db.ExecuteNonQuery(dbCommand);
        }

        public static void Delete(BESolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_deleteSolicitudFuente");

            // Only the key is read, so the object needs no other field set; ObtenerUno works the
            // same way.
            db.AddInParameter(dbCommand, "@Cod_SolFue", DbType.Int32, (int)oBE.Cod_SolFue);


            db.ExecuteNonQuery(dbCommand);
        }

        public static DataTable ObtenerTodos()
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerTodosSolicitudFuente");

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }


        public static DataTable ObtenerUno(BESolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerUnoSolicitudFuente");

            db.AddInParameter(dbCommand, "@Cod_SolFue", DbType.Int32, (int)oBE.Cod_SolFue);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

    }

    
}
