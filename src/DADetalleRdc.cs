/*
 * Create, read, update and delete for detail rows, each method opening a new SqlDatabase from
 * Configuracion.GetConnection and calling one stored procedure. Insert and Update send the same
 * six values from a BEDetalleRdc. Delete and ObtenerUno send only Cod_Rdc, so the object's other
 * properties are ignored there. The read methods return just the first table of the result, and no
 * call shares a transaction with another.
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
    public class DADetalleRdc
    {

        public static void Insert(BEDetalleRdc oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_insertDetalleRdc");

            db.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, (int)oBE.Cod_Rdc);
            db.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, (int)oBE.Cod_Fue);
            db.AddInParameter(dbCommand, "@Version", DbType.Int32, (int)oBE.Version);
            db.AddInParameter(dbCommand, "@Ruta_Origen", DbType.String, oBE.Ruta_Origen);
            db.AddInParameter(dbCommand, "@Fec_Fue", DbType.DateTime, (DateTime)oBE.Fec_Fue);
            db.AddInParameter(dbCommand, "@Desc_Cam_Fue", DbType.String, oBE.Desc_Cam_Fue);


            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Sends the same parameters as Insert, so a caller changing one field must first fill in
        /// the others, since each is passed with whatever the object holds.
        /// </summary>
        public static void Update(BEDetalleRdc oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_updateDetalleRdc");

            db.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, (int)oBE.Cod_Rdc);
            db.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, (int)oBE.Cod_Fue);
            db.AddInParameter(dbCommand, "@Version", DbType.Int32, (int)oBE.Version);
            db.AddInParameter(dbCommand, "@Ruta_Origen", DbType.String, oBE.Ruta_Origen);
            db.AddInParameter(dbCommand, "@Fec_Fue", DbType.DateTime, (DateTime)oBE.Fec_Fue);
            db.AddInParameter(dbCommand, "@Desc_Cam_Fue", DbType.String, oBE.Desc_Cam_Fue);


            db.ExecuteNonQuery(dbCommand);
        }

        public static void Delete(BEDetalleRdc oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_deleteDetalleRdc");

            // Only Cod_Rdc is read, so an object carrying just that key is enough here and in
            // ObtenerUno.
            db.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, (int)oBE.Cod_Rdc);


            db.ExecuteNonQuery(dbCommand);
        }

        public static DataTable ObtenerTodos()
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerTodosDetalleRdc");

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }


        public static DataTable ObtenerUno(BEDetalleRdc oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerUnoDetalleRdc");

            db.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, (int)oBE.Cod_Rdc);

            // Returns the first result table as it is; the caller maps its columns back to a
            // BEDetalleRdc if needed.
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

    }

}
