/*
 * Create, read, update and delete for rows of three integers, Cod_SolFue, Cod_Fue and Est_FueSol,
 * each through a stored procedure on a new SqlDatabase from Configuracion.GetConnection. Every
 * method that takes a BEDetalleSolicitudFuente sends all three values, Delete and ObtenerUno
 * included. Which row those two touch is therefore decided by the procedure from the full set.
 * Reads return only the first result table, and calls share no transaction.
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
    public class DADetalleSolicitudFuente
    {

        public static void Insert(BEDetalleSolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_insertDetalleSolicitudFuente");

            db.AddInParameter(dbCommand, "@Cod_SolFue", DbType.Int32, (int)oBE.Cod_SolFue);
            db.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, (int)oBE.Cod_Fue);
            db.AddInParameter(dbCommand, "@Est_FueSol", DbType.Int32, (int)oBE.Est_FueSol);


            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Passes the same three values as Insert and no separate old key, so the procedure has to
        /// locate the row from the values given here.
        /// </summary>
        public static void Update(BEDetalleSolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_updateDetalleSolicitudFuente");

            db.AddInParameter(dbCommand, "@Cod_SolFue", DbType.Int32, (int)oBE.Cod_SolFue);
            db.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, (int)oBE.Cod_Fue);
            db.AddInParameter(dbCommand, "@Est_FueSol", DbType.Int32, (int)oBE.Est_FueSol);


            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Est_FueSol is cast and sent here as well, so a Delete needs the state filled in even
        /// though it only names a row to remove.
        /// </summary>
        public static void Delete(BEDetalleSolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_deleteDetalleSolicitudFuente");

            db.AddInParameter(dbCommand, "@Cod_SolFue", DbType.Int32, (int)oBE.Cod_SolFue);
            db.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, (int)oBE.Cod_Fue);
            db.AddInParameter(dbCommand, "@Est_FueSol", DbType.Int32, (int)oBE.Est_FueSol);


            db.ExecuteNonQuery(dbCommand);
        }

        public static DataTable ObtenerTodos()
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerTodosDetalleSolicitudFuente");

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }


        public static DataTable ObtenerUno(BEDetalleSolicitudFuente oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerUnoDetalleSolicitudFuente");

            // As with Delete, all three values go to the lookup, so a caller who knows only the
            // two codes still has to supply the state.
            db.AddInParameter(dbCommand, "@Cod_SolFue", DbType.Int32, (int)oBE.Cod_SolFue);
            db.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, (int)oBE.Cod_Fue);
            db.AddInParameter(dbCommand, "@Est_FueSol", DbType.Int32, (int)oBE.Est_FueSol);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

    }

}
