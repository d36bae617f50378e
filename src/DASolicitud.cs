/*
 * Reads and writes solicitud rows through stored procedures: inserting them, listing and fetching
 * them, and updating their state, reason, development times and QA assignment. Each method opens
 * its own SqlDatabase from BE.Configuracion.GetConnection, so no connection or transaction is
 * shared. Two updates called one after another are committed independently. Parameter names differ
 * between procedures (@Cod_Sol in some, @CodSol in others), and each name must match the procedure
 * it is bound to. Database errors propagate to the caller uncaught.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DA
{
    public class DASolicitud
    {
        /// <summary>
        /// Cod_Sol is passed in, so the key comes from the caller rather than being generated here,
        /// and nothing is returned.
        /// </summary>
        public static void Insert(BE.BESolicitud oBE)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la inserción
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_InsertarSolicitud");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            // Parameters for a stored procedure command are matched by name, so the order of these
            // AddInParameter calls does not matter, but each spelling does.
            baseDeDatos.AddInParameter(comando, "@Fec_Cam", DbType.DateTime, oBE.Fec_Cam);
            baseDeDatos.AddInParameter(comando, "@Fec_Sol", DbType.DateTime, oBE.Fec_Sol);
            baseDeDatos.AddInParameter(comando, "@Desc_Cam", DbType.String, oBE.Desc_Cam);
            baseDeDatos.AddInParameter(comando, "@Mot_Cam", DbType.String, oBE.Mot_Cam);
            baseDeDatos.AddInParameter(comando, "@Est_Sol", DbType.Int32, oBE.Est_Sol);
            baseDeDatos.AddInParameter(comando, "@Cod_CCNN", DbType.Int32, oBE.Cod_CCNN);
            baseDeDatos.AddInParameter(comando, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion.ToString());
            baseDeDatos.AddInParameter(comando, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion.ToString());

            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }

        /// <summary>
        /// Stores development dates and the technical spec from a BESolicitud using
        /// sp_AsignarTiempoDesarrollo. The overload below with the same name calls a different
        /// procedure, sp_ActualizarTiempoDesarrollo. Which one runs depends on whether a
        /// BESolicitud or four scalar arguments are passed.
        /// </summary>
        public static void ActualizarTiempoDesarrollo(BE.BESolicitud oBE)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la actualización
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_AsignarTiempoDesarrollo");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            // Dias_Desa is sent alongside Ini_Desa and Fin_Desa and is not derived from them in
            // this method.
            baseDeDatos.AddInParameter(comando, "@Dias_Desa", DbType.Int32, oBE.Dias_Desa);
            baseDeDatos.AddInParameter(comando, "@Ini_Desa", DbType.DateTime, oBE.Ini_Desa);
            baseDeDatos.AddInParameter(comando, "@Fin_Desa", DbType.DateTime, oBE.Fin_Desa);
            baseDeDatos.AddInParameter(comando, "@Ini_Doc", DbType.DateTime, oBE.Ini_Doc);
            baseDeDatos.AddInParameter(comando, "@Fin_Doc", DbType.DateTime, oBE.Fin_Doc);
            baseDeDatos.AddInParameter(comando, "@Fec_Env_QA", DbType.DateTime, oBE.Fec_Env_QA);
            baseDeDatos.AddInParameter(comando, "@Esp_Tec_Desa", DbType.String, oBE.Esp_Tec_Desa);
            
            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);            
        }

        public static DataTable ObtenerTodos(int intCriterio, int Est_Sol)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la consulta
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ObtenerTodosSolicitud");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@SolicitudId", DbType.Int32, intCriterio);
            baseDeDatos.AddInParameter(comando, "@Est_Sol", DbType.Int32, Est_Sol);

            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

        /// <summary>
        /// A code with no match is not reported as an error here. It shows up only in whatever rows
        /// the procedure returns in its first table.
        /// </summary>
        public static DataTable ObtenerUno(int Cod_Sol)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la consulta
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ObtenerUnoSolicitud");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Cod_Sol", DbType.Int32, Cod_Sol);

            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }


        /// <summary>
        /// Sets the state of one solicitud with a non-query. Unlike ActualizarMotivoSolicitud it
        /// sends no reason text, and the two methods call different procedures with different
        /// parameter names.
        /// </summary>
        public static void ActualizarEstadoSolicitud(int Cod_Sol, int Est_Sol)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la actualización
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ActualizarEstadoSolicitud");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Cod_Sol", DbType.Int32, Cod_Sol);
            baseDeDatos.AddInParameter(comando, "@Est_Sol", DbType.Int32, Est_Sol);

            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }

        public static void ActualizarMotivoSolicitud(int Cod_Sol, int Est_Sol, string strMotivo)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la actualización
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ActualizarMotivoSolicitud");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@CodSol", DbType.Int32, Cod_Sol);
            baseDeDatos.AddInParameter(comando, "@Estado", DbType.Int32, Est_Sol);
            baseDeDatos.AddInParameter(comando, "@Motivo", DbType.String, strMotivo);

            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }

        public static DataTable ObtenerPresentarSolicitud(int intCriterio)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la consulta
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ObtenerPresentarSolicitud");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@SolicitudId", DbType.Int32, intCriterio);

            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

        public static void ActualizarTiempoDesarrollo(int Cod_Sol, int Est_Sol, string strEspecTecnicas, int intCodDesa)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la actualización
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ActualizarTiempoDesarrollo");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@CodSol", DbType.Int32, Cod_Sol);
            baseDeDatos.AddInParameter(comando, "@Estado", DbType.Int32, Est_Sol);
            baseDeDatos.AddInParameter(comando, "@EspecTecnicas", DbType.String, strEspecTecnicas);
            baseDeDatos.AddInParameter(comando, "@CodDesa", DbType.String, intCodDesa);

            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }

        /// <summary>
        /// Passes the solicitud code, the QA lead code and a new state. Nothing is returned, so
        /// success is known only by the absence of an exception.
        /// </summary>
        public static void ActualizarTiempoQA(int Cod_Sol, int intJefeQA, int intEstado)
        {
            // Definir Base de datos
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            // Determinar el programa que realizará la actualización
            DbCommand comando = baseDeDatos.GetStoredProcCommand("sp_ActualizarTiempoQA");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@CodSol", DbType.Int32, Cod_Sol);
            baseDeDatos.AddInParameter(comando, "@JefeQA", DbType.String, intJefeQA);
            baseDeDatos.AddInParameter(comando, "@Estado", DbType.Int32, intEstado);

            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }
    }
}
