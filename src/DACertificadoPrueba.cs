/*
 * Wraps three stored procedures for test certificate records behind static methods. Each method
 * builds its own SqlDatabase from BE.Configuracion.GetConnection, so no connection or command is
 * shared between calls and no call order is needed. Insert sends every field of a
 * BECertificadoPrueba as an input parameter, and the two readers each pass one integer key and
 * hand back the first result table.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DA
{
    public class DACertificadoPrueba
    {
        #region Public Methods

        /// <summary>
        /// Runs the procedure without reading any result, so nothing the procedure generates comes
        /// back to the caller; Cod_Certi is sent as supplied rather than read back afterwards.
        /// </summary>
        public static void Insert(BE.BECertificadoPrueba oBE)
        {
            SqlDatabase sqlDB = new SqlDatabase(BE.Configuracion.GetConnection);
            
            DbCommand insertCommand = sqlDB.GetStoredProcCommand("sp_insertCertificadoPrueba");

            sqlDB.AddInParameter(insertCommand, "@Cod_Certi", DbType.Int32, oBE.Cod_Certi);
            sqlDB.AddInParameter(insertCommand, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            sqlDB.AddInParameter(insertCommand, "@Desc_Certi", DbType.String, oBE.Desc_Certi);
            sqlDB.AddInParameter(insertCommand, "@Tipo_Prueba", DbType.Int32, oBE.Tipo_Prueba);
            sqlDB.AddInParameter(insertCommand, "@Resultado", DbType.String, oBE.Resultado);
            sqlDB.AddInParameter(insertCommand, "@Fec_Certi", DbType.DateTime, oBE.Fec_Certi);            
            sqlDB.AddInParameter(insertCommand, "@Obs_Ries", DbType.String, oBE.Obs_Ries);
            sqlDB.AddInParameter(insertCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            sqlDB.AddInParameter(insertCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);                        

            sqlDB.ExecuteNonQuery(insertCommand);
        }
        public static DataTable ObtenerTodos(int intCodRDC)
        {
            SqlDatabase sqlDB = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand selectCommand = sqlDB.GetStoredProcCommand("sp_ObtenerTodosCertificadoPrueba");
            sqlDB.AddInParameter(selectCommand, "@criterio", DbType.Int32, intCodRDC);
            return sqlDB.ExecuteDataSet(selectCommand).Tables[0];
        }
        
        public static DataTable ObtenerUno(int intCodCerti)
        {
            SqlDatabase sqlDB = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand selectCommand = sqlDB.GetStoredProcCommand("sp_ObtenerUnoCertificadoPrueba");
            sqlDB.AddInParameter(selectCommand, "@Cod_Certi", DbType.Int32, intCodCerti);           
            return sqlDB.ExecuteDataSet(selectCommand).Tables[0];
        }
        #endregion
    }
}
