/*
 * Writes and reads the per-case rows of a test checklist through two stored procedures, opening a
 * new SqlDatabase from Configuracion.GetConnection for each call. Insert sends one row built from
 * a BEDetalleChecklistPrueba. ObtenerDetalleChecklistPrueba returns the rows for one checklist
 * number as the first table of the result.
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
    public class DADetalleChecklistPrueba
    {
        public static void Insert(BEDetalleChecklistPrueba oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_insertDetalleChecklistPrueba");

            // Nro_Check ties the row to its checklist and is the same value
            // ObtenerDetalleChecklistPrueba later filters on through @Nro_Check. If these
            // properties are nullable, a null value makes the cast throw before the procedure
            // runs.
            db.AddInParameter(dbCommand, "@Nro_Check", DbType.Int32, (int)oBE.Nro_Check);
            db.AddInParameter(dbCommand, "@Nro_Caso", DbType.Int32, (int)oBE.Nro_Caso);
            db.AddInParameter(dbCommand, "@Fecha_Prueba", DbType.DateTime, (DateTime)oBE.Fecha_Prueba);
            db.AddInParameter(dbCommand, "@Desc_Caso", DbType.String, oBE.Desc_Caso);
            db.AddInParameter(dbCommand, "@Datos_Prueba", DbType.String, oBE.Datos_Prueba);
            db.AddInParameter(dbCommand, "@Resul_Espe", DbType.String, oBE.Resul_Espe);
            db.AddInParameter(dbCommand, "@Criticidad", DbType.Int32, (int)oBE.Criticidad);
            db.AddInParameter(dbCommand, "@Estado", DbType.Int32, (int)oBE.Estado);
            db.AddInParameter(dbCommand, "@Obs", DbType.String, oBE.Obs);
            db.AddInParameter(dbCommand, "@Ruta_Doc_Pruebas", DbType.String, oBE.Ruta_Doc_Pruebas);


            db.ExecuteNonQuery(dbCommand);
        }
        public static DataTable ObtenerDetalleChecklistPrueba(int intCheckId)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerDetalleChecklistPrueba");
            db.AddInParameter(dbCommand, "@Nro_Check", DbType.Int32, intCheckId);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }
    }
}
