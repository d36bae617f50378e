using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DA
{
    /// <summary>
    /// Data access for test checklists; every method wraps one stored procedure.
    /// </summary>
    public class DAChecklistPrueba
    {
        /// <summary>
        /// Returns the procedure's first column of the first row as an int, so it depends on the
        /// procedure selecting a value.
        /// </summary>
        public static int Insert(BE.BEChecklistPrueba oBE)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la inserción
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_insertChecklistPrueba");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Nro_Check", DbType.Int32, oBE.Nro_Check);
            // The checklist is tied to a request code and an Aqa code, each passed as Int32.
            baseDeDatos.AddInParameter(comando, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            baseDeDatos.AddInParameter(comando, "@Cod_Aqa", DbType.Int32, oBE.Cod_Aqa);
            baseDeDatos.AddInParameter(comando, "@Nro_Iter", DbType.Int32, oBE.Nro_Iter);
            // Both creation and modification users are sent on insert, so the caller sets both.
            baseDeDatos.AddInParameter(comando, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            baseDeDatos.AddInParameter(comando, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            //Ejecutar
            return Convert.ToInt32(baseDeDatos.ExecuteScalar(comando));
        }

        /// <summary>
        /// Only Tables[0] is read; any other result sets from the procedure are dropped.
        /// </summary>
        public static DataTable ObtenerTodos(int intCriterio)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la consulta
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ObtenerTodosChecklistPrueba");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@criterio", DbType.Int32, intCriterio);

            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

        public static DataTable ObtenerUnoChecklistPrueba(int intNroCheck)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la consulta
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ObtenerUnoChecklistPrueba");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Nro_Check", DbType.Int32, intNroCheck);

            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

        public static DataTable ObtenerUnoChecklistPruebaXCodRDC(int intCodRDC)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la consulta
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ObtenerUnoChecklistPruebaXCodRDC");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@CodRDC", DbType.Int32, intCodRDC);

            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

    }
}
