/*
 * Writes and reads the detail rows of a test plan through two stored procedures. Both methods
 * build a fresh SqlDatabase from the connection string in BE.Configuracion.GetConnection, bind
 * input parameters by name and run the procedure. Nothing is held between calls, so the methods
 * can be called in any order.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DA
{
    public class DADetallePlanPrueba
    {
        /// <summary>
        /// Sends one detail row per call. The row count from ExecuteNonQuery is discarded, so the
        /// caller gets no confirmation or new key. A database error reaches the caller as an
        /// exception because nothing here catches it.
        /// </summary>
        public static void Insert(BE.BEDetallePlanPrueba oBE)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la inserción
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_insertDetallePlanPrueba");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Cod_Plan", DbType.Int32, oBE.Cod_Plan);
            baseDeDatos.AddInParameter(comando, "@Fase", DbType.Int32, oBE.Fase);
            baseDeDatos.AddInParameter(comando, "@Cod_Subfase", DbType.Int32, oBE.Cod_Subfase);
            baseDeDatos.AddInParameter(comando, "@Cod_Tarea", DbType.Int32, oBE.Cod_Tarea);
            // Both dates go as DbType.DateTime. Duracion is sent as its own value and is not
            // computed from these dates here, so keeping the three consistent is left to the
            // caller or the procedure.
            baseDeDatos.AddInParameter(comando, "@Fec_ini", DbType.DateTime, oBE.Fec_ini);
            baseDeDatos.AddInParameter(comando, "@Fec_Fin", DbType.DateTime, oBE.Fec_Fin);
            baseDeDatos.AddInParameter(comando, "@Duracion", DbType.Int32, oBE.Duracion);
            baseDeDatos.AddInParameter(comando, "@Desc_Tarea", DbType.String, oBE.Desc_Tarea);
            baseDeDatos.AddInParameter(comando, "@Amb_Prueba", DbType.String, oBE.Amb_Prueba);
            baseDeDatos.AddInParameter(comando, "@Estado", DbType.Int32, oBE.Estado);
            baseDeDatos.AddInParameter(comando, "@Avance_Real", DbType.Int32, oBE.Avance_Real);
            baseDeDatos.AddInParameter(comando, "@Avance_Planif", DbType.Int32, oBE.Avance_Planif);
            baseDeDatos.AddInParameter(comando, "@Obs", DbType.String, oBE.Obs);

            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }


        /// <summary>
        /// Returns the first result set of the procedure for the given plan code. Indexing
        /// Tables[0] presumes the procedure returns at least one result set, even when it has no
        /// rows.
        /// </summary>
        public static DataTable ObtenerDetallePlanPrueba(int intCodPlan)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la consulta
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ObtenerDetallePlanPrueba");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Cod_Plan", DbType.Int32, intCodPlan);

            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

    }
}
