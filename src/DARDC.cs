/*
 * Saves and reads RDC records through SQL Server stored procedures, each called through Enterprise
 * Library's SqlDatabase built from the Configuracion.GetConnection connection string. IngresoRDC
 * is the one multi-step write. It opens a single connection and transaction and hands both to
 * Insert, Delete, ActualizarEstadoSolicitud and InsertDRDC, so the header, the request-state
 * change and the detail rows commit or roll back together. Each method without a SqlDatabase
 * parameter creates its own database object, runs one procedure outside any transaction, and
 * returns the first result table, the whole DataSet or nothing. The class has no fields, so calls
 * share no state here.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using BE;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DA
{
    public class DARDC
    {
        /// <summary>
        /// Writes one RDC header and its detail rows as a single unit. Steps run in a fixed order:
        /// insert the header to get its new code, run sp_deleteRDC with that code, set the request
        /// state, then insert one detail row per entry in dt. An empty dt still commits the header
        /// and the state change. A null dt throws inside the try, so the whole unit is rolled back.
        /// </summary>
        public static void IngresoRDC(BERDC oBERDC, DataTable dt)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            // The using block disposes the connection even when the catch rethrows. The
            // transaction is bound to this connection, so every helper must receive this same
            // sqlClient and oTx.
            using (DbConnection oConn = sqlClient.CreateConnection())
            {
                oConn.Open();
                // BeginTransaction needs an open connection, so Open has to come first.
                DbTransaction oTx = oConn.BeginTransaction();
                try
                {
                    // The returned code is the key that links the delete, the detail inserts and
                    // the rest of the unit. Insert supplies it from the scalar the procedure
                    // returns.
                    int intCodRDC = Insert(oBERDC, sqlClient, oTx);
                    // This runs after the header insert and before any detail insert. Whatever
                    // sp_deleteRDC removes for this code therefore cannot include the detail rows
                    // added below in this same call.
                    Delete(intCodRDC, sqlClient, oTx);
                    // Sets the request named by oBERDC.Cod_Sol to the fixed state value 12.
                    // Because it runs inside the transaction, the state change is undone if any
                    // later detail insert fails.
                    ActualizarEstadoSolicitud(oBERDC.Cod_Sol, 12, sqlClient, oTx);

                    // One stored-procedure call per row. If any row lacks an expected column or is
                    // rejected by the database, the exception goes to the catch and no rows are
                    // kept.
                    foreach (DataRow dr in dt.Rows)
                    {
                        InsertDRDC(dr, intCodRDC, sqlClient, oTx);
                    }

                    // Commit happens only after every detail row succeeds. For example, with three
                    // rows where the third fails, the header and the first two rows are rolled
                    // back.
                    oTx.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback runs before the rethrow, so the connection is disposed with nothing
                    // pending.
                    oTx.Rollback();
                    // Callers receive a plain Exception that carries only the original message
                    // text, not the original exception type.
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Maps every BERDC property to a same-named procedure parameter with an explicit DbType.
        /// It runs on the caller's transaction, so it is only meaningful inside a unit such as
        /// IngresoRDC that commits or rolls back. Parameter names must match sp_insertRDC exactly,
        /// because parameters are bound by name.
        /// </summary>
        public static int Insert(BERDC oBE, SqlDatabase sqlClient, DbTransaction oTx)
        {
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_insertRDC");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc);
            sqlClient.AddInParameter(oComm, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            sqlClient.AddInParameter(oComm, "@Asunto_Rdc", DbType.String, oBE.Asunto_Rdc);
            sqlClient.AddInParameter(oComm, "@Tip_Cam", DbType.Int32, oBE.Tip_Cam);
            sqlClient.AddInParameter(oComm, "@Desc_Cam", DbType.String, oBE.Desc_Cam);
            sqlClient.AddInParameter(oComm, "@Imp_Cam", DbType.String, oBE.Imp_Cam);
            sqlClient.AddInParameter(oComm, "@Mot_Cam", DbType.String, oBE.Mot_Cam);
            sqlClient.AddInParameter(oComm, "@Fec_Pase", DbType.DateTime, oBE.Fec_Pase);
            sqlClient.AddInParameter(oComm, "@Cod_Cla", DbType.Int32, oBE.Cod_Cla);
            sqlClient.AddInParameter(oComm, "@Cod_Sati", DbType.Int32, oBE.Cod_Sati);
            sqlClient.AddInParameter(oComm, "@Cond_Prev", DbType.String, oBE.Cond_Prev);
            sqlClient.AddInParameter(oComm, "@Cam_Cont_Oper", DbType.String, oBE.Cam_Cont_Oper);
            sqlClient.AddInParameter(oComm, "@Cam_Dba", DbType.String, oBE.Cam_Dba);
            sqlClient.AddInParameter(oComm, "@Cam_Sop_Tec", DbType.String, oBE.Cam_Sop_Tec);
            sqlClient.AddInParameter(oComm, "@Cam_Ing_Sist", DbType.String, oBE.Cam_Ing_Sist);
            sqlClient.AddInParameter(oComm, "@Act_Pos_Cam", DbType.String, oBE.Act_Pos_Cam);
            sqlClient.AddInParameter(oComm, "@Plan_Vue_Atras", DbType.String, oBE.Plan_Vue_Atras);
            sqlClient.AddInParameter(oComm, "@Man_Tec", DbType.String, oBE.Man_Tec);
            sqlClient.AddInParameter(oComm, "@Man_Usu", DbType.String, oBE.Man_Usu);
            sqlClient.AddInParameter(oComm, "@Pru_Unit", DbType.String, oBE.Pru_Unit);
            sqlClient.AddInParameter(oComm, "@Doc_Otro", DbType.String, oBE.Doc_Otro);
            sqlClient.AddInParameter(oComm, "@Est_Rdc", DbType.Int32, oBE.Est_Rdc);
            sqlClient.AddInParameter(oComm, "@Cod_CCNN", DbType.Int32, oBE.Cod_CCNN);
            sqlClient.AddInParameter(oComm, "@Cod_JP", DbType.Int32, oBE.Cod_JP);
            sqlClient.AddInParameter(oComm, "@Cod_JQA", DbType.Int32, oBE.Cod_JQA);
            sqlClient.AddInParameter(oComm, "@Cod_Desa", DbType.Int32, oBE.Cod_Desa);
            sqlClient.AddInParameter(oComm, "@Cod_AQA", DbType.Int32, oBE.Cod_AQA);
            sqlClient.AddInParameter(oComm, "@Cod_Usu", DbType.Int32, oBE.Cod_Usu);
            sqlClient.AddInParameter(oComm, "@NroIter", DbType.Int32, oBE.NroIter);
            sqlClient.AddInParameter(oComm, "@usuario_creacion", DbType.Int32, oBE.Usuario_creacion);
            sqlClient.AddInParameter(oComm, "@usuario_modificacion", DbType.Int32, oBE.Usuario_modificacion);
            sqlClient.AddInParameter(oComm, "@fecha_creacion", DbType.DateTime, oBE.fecha_creacion);
            sqlClient.AddInParameter(oComm, "@fecha_modificacion", DbType.DateTime, oBE.fecha_modificacion);

            // ExecuteScalar returns the first column of the first row the procedure selects, which
            // is taken as the new RDC code. If the procedure selects a database NULL,
            // Convert.ToInt32 throws, and IngresoRDC then rolls back.
            return Convert.ToInt32(sqlClient.ExecuteScalar(oComm, oTx));
        }

        /// <summary>
        /// Inserts one detail row for the RDC code intRDC. The row's cells are passed as they are,
        /// so DBNull values reach the procedure as SQL NULL. dr must contain the columns Cod_Fue,
        /// Version, Ruta_Origen, Fec_Fue and Desc_Cam_Fue. A missing column makes the DataRow
        /// indexer throw before anything executes.
        /// </summary>
        public static void InsertDRDC(DataRow dr, int intRDC, SqlDatabase sqlClient, DbTransaction oTx)
        {
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_insertDetalleRdc");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, intRDC);
            sqlClient.AddInParameter(oComm, "@Cod_Fue", DbType.Int32, dr["Cod_Fue"]);
            sqlClient.AddInParameter(oComm, "@Version", DbType.Int32, dr["Version"]);
            sqlClient.AddInParameter(oComm, "@Ruta_Origen", DbType.String, dr["Ruta_Origen"]);
            sqlClient.AddInParameter(oComm, "@Fec_Fue", DbType.DateTime, dr["Fec_Fue"]);
            sqlClient.AddInParameter(oComm, "@Desc_Cam_Fue", DbType.String, dr["Desc_Cam_Fue"]);

            sqlClient.ExecuteNonQuery(oComm, oTx);
        }

        /// <summary>
        /// Runs inside the caller's transaction. IngresoRDC always passes the state 12 here.
        /// </summary>
        public static void ActualizarEstadoSolicitud(int Cod_Sol, int Est_Sol, SqlDatabase sqlClient, DbTransaction oTx)
        {
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ActualizarEstadoSolicitud");
            sqlClient.AddInParameter(oComm, "@Cod_Sol", DbType.Int32, Cod_Sol);
            sqlClient.AddInParameter(oComm, "@Est_Sol", DbType.Int32, Est_Sol);
            sqlClient.ExecuteNonQuery(oComm, oTx);
        }

        /// <summary>
        /// Takes the caller's transaction, so its effect is committed or undone together with the
        /// rest of IngresoRDC.
        /// </summary>
        public static void Delete(int Cod_Rdc, SqlDatabase sqlClient, DbTransaction oTx)
        {
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_deleteRDC");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            sqlClient.ExecuteNonQuery(oComm, oTx);
        }

        /// <summary>
        /// Like the other readers below, this opens its own database object and uses no
        /// transaction. It therefore does not see uncommitted work from an IngresoRDC call that is
        /// still running.
        /// </summary>
        public static DataTable ObtenerTodosLogueados(int Cod_Usu,int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerTodosLogueados");
            sqlClient.AddInParameter(oComm, "@Cod_Usu", DbType.Int32, Cod_Usu);
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            // Only the first result set is returned. If the procedure returns no result set,
            // Tables[0] throws instead of returning an empty table.
            return dsCol.Tables[0];
        }

        public static DataTable ObtenerRDCPorEstado(int Cod_Usu,int Cod_Rdc, int intEstado)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerRDCPorEstado");
            sqlClient.AddInParameter(oComm, "@Cod_Usu", DbType.Int32, Cod_Usu);
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            sqlClient.AddInParameter(oComm, "@Estado", DbType.Int32, intEstado);
            DataSet dsCol=sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        public static DataTable ObtenerTodosRDCTentativas(int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerTodosRDCTentativas");
            sqlClient.AddInParameter(oComm, "@criterio", DbType.Int32, Cod_Rdc);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        public static DataTable ObtenerDetalleRDC(int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerDetalleRDC");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        /// <summary>
        /// Returns the whole DataSet rather than Tables[0], so a caller can read every result set
        /// the report procedure produces, in order.
        /// </summary>
        public static DataSet RDCReporte(int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("RDCReporte");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            return sqlClient.ExecuteDataSet(oComm);
        }

        /// <summary>
        /// Returns only the first table that RDCMails produces.
        /// </summary>
        public static DataTable RDCMails(int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("RDCMails");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            return sqlClient.ExecuteDataSet(oComm).Tables[0];
        }

        public static DataTable ObtenerUno(int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerUnoRDC");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        /// <summary>
        /// Runs as its own statement with no transaction, so it commits on its own, independently
        /// of any other update in this class.
        /// </summary>
        public static void ActualizarEstadoRDC(int Cod_Rdc, int Est_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ActualizarEstadoRDC");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            sqlClient.AddInParameter(oComm, "@Est_Rdc", DbType.Int32, Est_Rdc);
            sqlClient.ExecuteNonQuery(oComm);
        }

        public static void ActualizarMotivoRDC(int Cod_Rdc, int Est_Rdc, string strMotivo)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ActualizarMotivoRDC");
            sqlClient.AddInParameter(oComm, "@CodRDC", DbType.Int32, Cod_Rdc);
            sqlClient.AddInParameter(oComm, "@Estado", DbType.Int32, Est_Rdc);
            sqlClient.AddInParameter(oComm, "@Motivo", DbType.String, strMotivo);
            sqlClient.ExecuteNonQuery(oComm);
        }

        public static DataTable ObtenerContenidoRDCPorCodRDC(int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerContenidoRDCPorCodRDC");
            sqlClient.AddInParameter(oComm, "@CodRDC", DbType.Int32, Cod_Rdc);
            DataSet ds = sqlClient.ExecuteDataSet(oComm);
            return ds.Tables[0];
        }

        /// <summary>
        /// Sends both a criterio value and an RDC code. Rows are filtered inside
        /// sp_ObtenerTodosRDC, not here.
        /// </summary>
        public static DataTable ObtenerTodosRDC(int intCriterio, int Cod_Rdc)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerTodosRDC");
            sqlClient.AddInParameter(oComm, "@criterio", DbType.Int32, intCriterio);
            sqlClient.AddInParameter(oComm, "@Cod_RDC", DbType.Int32, Cod_Rdc);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        /// <summary>
        /// intTipoEvaluacion is passed unchanged. Any meaning of its values lies in the procedure,
        /// and no check is done in this method.
        /// </summary>
        public static void ActualizarEvaluacionRDC(int intTipoEvaluacion, int Cod_Rdc, string strEvaluacion)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ActualizarEvaluacionRDC");
            sqlClient.AddInParameter(oComm, "@tipoevaluacion", DbType.Int32, intTipoEvaluacion);
            sqlClient.AddInParameter(oComm, "@rdc", DbType.Int32, Cod_Rdc);
            sqlClient.AddInParameter(oComm, "@evaluacion", DbType.String, strEvaluacion);
            sqlClient.ExecuteNonQuery(oComm);
        }

        public static DataTable ObtenerTodosRDCQA(int intCriterio)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerTodosRDCQA");
            sqlClient.AddInParameter(oComm, "@criterio", DbType.Int32, intCriterio);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        public static DataTable ObtenerTodosPruebaQA(int intCriterio)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerTodosPruebaQA");
            sqlClient.AddInParameter(oComm, "@criterio", DbType.Int32, intCriterio);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        public static DataTable ObtenerTodosContenidoRDCQA(int intCriterio)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerTodosContenidoRDCQA");
            sqlClient.AddInParameter(oComm, "@criterio", DbType.Int32, intCriterio);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        public static DataTable ObtenerTodosPruebaUsuario(int intCriterio)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ObtenerTodosPruebaUsuario");
            sqlClient.AddInParameter(oComm, "@criterio", DbType.Int32, intCriterio);
            DataSet dsCol = sqlClient.ExecuteDataSet(oComm);
            return dsCol.Tables[0];
        }

        /// <summary>
        /// Updates the person-code fields of an existing RDC in one call outside any transaction.
        /// Every parameter is sent, so the procedure receives all seven values each time.
        /// </summary>
        public static void ActualizarDatosRDC(int intCodRDC, int intCodAQA, int intCodCCNN, int intCodJP, int intCodJQA, int intCodUsu,int intCodDesa)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ActualizarDatosRDC");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, intCodRDC);
            sqlClient.AddInParameter(oComm, "@Cod_AQA", DbType.Int32, intCodAQA);
            sqlClient.AddInParameter(oComm, "@Cod_CCNN", DbType.Int32, intCodCCNN);
            sqlClient.AddInParameter(oComm, "@Cod_JP", DbType.Int32, intCodJP);
            sqlClient.AddInParameter(oComm, "@Cod_JQA", DbType.Int32, intCodJQA);
            sqlClient.AddInParameter(oComm, "@Cod_Usu", DbType.Int32, intCodUsu);
            sqlClient.AddInParameter(oComm, "@Cod_Desa", DbType.Int32, intCodDesa);
            sqlClient.ExecuteNonQuery(oComm);
        }

        /// <summary>
        /// Sends the state, the production-pass date and the free text strConsiderar together in
        /// one auto-committed call. A DateTime argument always carries a value, so this method
        /// never sends a NULL date.
        /// </summary>
        public static void ActualizarPaseProduccion(int intCodRDC, int intEstado, DateTime dtFechaPaseProduccion, string strConsiderar)
        {
            SqlDatabase sqlClient = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oComm = sqlClient.GetStoredProcCommand("sp_ActualizarPaseProduccion");
            sqlClient.AddInParameter(oComm, "@Cod_Rdc", DbType.Int32, intCodRDC);
            sqlClient.AddInParameter(oComm, "@Estado", DbType.Int32, intEstado);
            sqlClient.AddInParameter(oComm, "@FechaPaseProduccion", DbType.DateTime, dtFechaPaseProduccion);
            sqlClient.AddInParameter(oComm, "@AConsiderar", DbType.String, strConsiderar);
            sqlClient.ExecuteNonQuery(oComm);
        }

    }
}
