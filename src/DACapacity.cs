/*
 * Reads and writes capacity records: each static method builds a fresh SqlDatabase from the shared
 * connection setting, binds its arguments as input parameters of one stored procedure and runs it.
 * No state is kept between calls and no transaction spans them, so the insert and the three reads
 * can be called in any order. Each read hands back only the first table of the procedure's result,
 * detached from the connection.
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
    public class DACapacity
    {        
        /// <summary>
        /// Writes one capacity row from the entity; the caller gets no value back, only an
        /// exception if the procedure fails.
        /// </summary>
        public static void Insert(BECapacity oBE)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_InsertarCapacity");
            // The integer fields are passed as their string text while the parameter is declared
            // Int32, so turning them back into numbers is left to the data provider when the
            // command runs; text that is not a whole number fails there, not at this line.
            baseDatos.AddInParameter(comando, "@Cod_Capacity", DbType.Int32, oBE.Cod_Capacity.ToString());
            baseDatos.AddInParameter(comando, "@Cod_Solicitud", DbType.Int32, oBE.Cod_Solicitud.ToString());
            baseDatos.AddInParameter(comando, "@Cod_AQA", DbType.Int32, oBE.Cod_AQA.ToString());
            baseDatos.AddInParameter(comando, "@Total_Dias", DbType.Int32, oBE.Total_Dias.ToString());
            // The eight dates are passed unchanged as DateTime values, in Ini/Fin pairs whose
            // names must match the procedure's parameters.
            baseDatos.AddInParameter(comando, "@Fec_MaxRDC", DbType.DateTime, oBE.Fec_MaxRDC);
            baseDatos.AddInParameter(comando, "@Fec_Ini_Amb", DbType.DateTime, oBE.Fec_Ini_Amb);
            baseDatos.AddInParameter(comando, "@Fec_Fin_Amb", DbType.DateTime, oBE.Fec_Fin_Amb);
            baseDatos.AddInParameter(comando, "@Fec_Ini_Pqa", DbType.DateTime, oBE.Fec_Ini_Pqa);
            baseDatos.AddInParameter(comando, "@Fec_Fin_Pqa", DbType.DateTime, oBE.Fec_Fin_Pqa);
            baseDatos.AddInParameter(comando, "@Fec_Ini_Pusu", DbType.DateTime, oBE.Fec_Ini_Pusu);
            baseDatos.AddInParameter(comando, "@Fec_Fin_Pusu", DbType.DateTime, oBE.Fec_Fin_Pusu);
            baseDatos.AddInParameter(comando, "@Fec_Ini_pp", DbType.DateTime, oBE.Fec_Ini_pp);
            baseDatos.AddInParameter(comando, "@Fec_Fin_pp", DbType.DateTime, oBE.Fec_Fin_pp);
            baseDatos.AddInParameter(comando, "@Estado", DbType.Int32, oBE.Estado.ToString());
            baseDatos.AddInParameter(comando, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion.ToString());
            baseDatos.AddInParameter(comando, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion.ToString());
            baseDatos.ExecuteNonQuery(comando);
        }

        // SELECT ALL
        public static System.Data.DataTable ObtenerTodos(int intCriterio)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerTodosCapacity");

            // The criterio value is bound as an integer; which rows it selects is decided inside
            // the procedure.
            baseDatos.AddInParameter(comando, "@criterio", DbType.Int32, intCriterio);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            // Tables[0] is the first result set, which may hold no rows; if the procedure returned
            // no result set at all, there would be no table at index 0 and the indexer would
            // throw.
            return ds.Tables[0];
        }

        // SELECT X COD_CAPACITY
        public static System.Data.DataTable ObtenerUno(int intCodCapacity)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerUnoCapacity");
            baseDatos.AddInParameter(comando, "@Cod_Capacity", DbType.Int32, intCodCapacity);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }

        // SELECT POR SOLICITUD ID
        public static System.Data.DataTable ObtenerCapacityXSolicitudID(int intCodSol)
        {            
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerCapacityXSolicitudID");
            // The argument goes in as @Cod_Sol, the name this procedure expects, not
            // @Cod_Solicitud as in Insert.
            baseDatos.AddInParameter(comando, "@Cod_Sol", DbType.Int32, intCodSol);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }        
    }
}
