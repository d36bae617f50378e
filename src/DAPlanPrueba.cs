/*
 * Wraps four stored procedures for test plans behind static methods that each open their own
 * SqlDatabase from BE.Configuracion.GetConnection, sharing no state and needing no call order.
 * Insert maps a BEPlanPrueba to input parameters, including start and end dates and real and
 * planned progress for the three phases F1 to F3, and returns the scalar the procedure yields. Two
 * readers return only the first result table, while ObtenerFechasMaximas returns the whole DataSet
 * for a plan and phase.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DA
{
    public class DAPlanPrueba
    {
        #region Public Methods

        /// <summary>
        /// The returned int comes from ExecuteScalar, the first column of the first row the
        /// procedure selects; Convert.ToInt32 turns a null result into 0, so a procedure that
        /// selects no row yields 0, but a DBNull value throws.
        /// </summary>
        public static int Insert(BE.BEPlanPrueba oBE)
        {
            SqlDatabase sqlDB = new SqlDatabase(BE.Configuracion.GetConnection);
            
            DbCommand insertCommand = sqlDB.GetStoredProcCommand("sp_insertPlanPrueba");

            sqlDB.AddInParameter(insertCommand, "@Cod_Plan", DbType.Int32, oBE.Cod_Plan);
            sqlDB.AddInParameter(insertCommand, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            sqlDB.AddInParameter(insertCommand, "@Avance_Real", DbType.Int32, oBE.Avance_Real);
            sqlDB.AddInParameter(insertCommand, "@Avance_Planif", DbType.Int32, oBE.Avance_Planif);            
            sqlDB.AddInParameter(insertCommand, "@Fec_Ini_F1", DbType.DateTime, oBE.Fec_Ini_F1);
            sqlDB.AddInParameter(insertCommand, "@Fec_Fin_F1", DbType.DateTime, oBE.Fec_Fin_F1);            
            sqlDB.AddInParameter(insertCommand, "@Fec_Ini_F2", DbType.DateTime, oBE.Fec_Ini_F2);
            sqlDB.AddInParameter(insertCommand, "@Fec_Fin_F2", DbType.DateTime, oBE.Fec_Fin_F2);            
            sqlDB.AddInParameter(insertCommand, "@Fec_Ini_F3", DbType.DateTime, oBE.Fec_Ini_F3);
            sqlDB.AddInParameter(insertCommand, "@Fec_Fin_F3", DbType.DateTime, oBE.Fec_Fin_F3);            
            sqlDB.AddInParameter(insertCommand, "@Ava_Real_F1",DbType.Int32,oBE.Ava_Real_F1);
            sqlDB.AddInParameter(insertCommand, "@Ava_Plan_F1",DbType.Int32,oBE.Ava_Plan_F1);           
            sqlDB.AddInParameter(insertCommand, "@Ava_Real_F2",DbType.Int32,oBE.Ava_Real_F2);
            sqlDB.AddInParameter(insertCommand, "@Ava_Plan_F2",DbType.Int32,oBE.Ava_Plan_F2);            
            sqlDB.AddInParameter(insertCommand, "@Ava_Real_F3",DbType.Int32,oBE.Ava_Real_F3);
            sqlDB.AddInParameter(insertCommand, "@Ava_Plan_F3",DbType.Int32,oBE.Ava_Plan_F3);
            sqlDB.AddInParameter(insertCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            sqlDB.AddInParameter(insertCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);    

            return Convert.ToInt32(sqlDB.ExecuteScalar(insertCommand));
        }
        public static DataTable ObtenerTodosPlanPrueba(int intCriterio)
        {
            SqlDatabase sqlDB = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand selectCommand = sqlDB.GetStoredProcCommand("sp_ObtenerTodosPlanPrueba");
            sqlDB.AddInParameter(selectCommand, "@criterio", DbType.Int32, intCriterio);
            return sqlDB.ExecuteDataSet(selectCommand).Tables[0];
        }

        public static DataSet ObtenerFechasMaximas(int intCodPlan,int intFase)
        {
            SqlDatabase sqlDB = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand selectCommand = sqlDB.GetStoredProcCommand("sp_ObtenerFechasMaximas");
            sqlDB.AddInParameter(selectCommand, "@CodPlan", DbType.Int32, intCodPlan);
            sqlDB.AddInParameter(selectCommand, "@Fase", DbType.Int32, intFase);
            return sqlDB.ExecuteDataSet(selectCommand);
        }
        
        public static DataTable ObtenerUnoPlanPrueba(int intCodPlan)
        {
            SqlDatabase sqlDB = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand selectCommand = sqlDB.GetStoredProcCommand("sp_ObtenerUnoPlanPrueba");
            sqlDB.AddInParameter(selectCommand, "@Cod_Plan", DbType.Int32, intCodPlan);           
            return sqlDB.ExecuteDataSet(selectCommand).Tables[0];
        }
        #endregion
    }
}
