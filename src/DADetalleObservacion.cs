/*
 * Stores and reads detail rows of an observation report through stored procedures, with a new
 * SqlDatabase from Configuracion.GetConnection for each call. Two keys are in play.
 * ObtenerDetalleObservacion selects by report code (@Cod_InfObs), while ActualizarReplica and
 * ObtenerDatosDetalleObservacion act on a single case number (@NroCaso). Each call runs on its
 * own, with no shared transaction.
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
    public class DADetalleObservacion
    {

        /// <summary>
        /// The casts make every date and number required; a null one throws before the
        /// procedure runs.
        /// </summary>
        public static void Insert(BEDetalleObservacion oBE)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_insertDetalleObservacion");

            db.AddInParameter(dbCommand, "@Cod_InfObs", DbType.Int32, (int)oBE.Cod_InfObs);
            db.AddInParameter(dbCommand, "@Nro_Caso", DbType.Int32, (int)oBE.Nro_Caso);
            // Fec_Obs and Fec_Sol are sent as DbType.DateTime, so the full date and time reach the
            // procedure, not only the day.
            db.AddInParameter(dbCommand, "@Fec_Obs", DbType.DateTime, (DateTime)oBE.Fec_Obs);
            db.AddInParameter(dbCommand, "@Modulo", DbType.Int32, (int)oBE.Modulo);
            db.AddInParameter(dbCommand, "@Desc_Obs", DbType.String, oBE.Desc_Obs);
            db.AddInParameter(dbCommand, "@Usuario_Obs", DbType.Int32, (int)oBE.Usuario_Obs);
            db.AddInParameter(dbCommand, "@Tipo", DbType.Int32, (int)oBE.Tipo);
            db.AddInParameter(dbCommand, "@Estado", DbType.Int32, (int)oBE.Estado);
            db.AddInParameter(dbCommand, "@Fec_Sol", DbType.DateTime, (DateTime)oBE.Fec_Sol);
            db.AddInParameter(dbCommand, "@Accion_Tomar", DbType.String, oBE.Accion_Tomar);


            db.ExecuteNonQuery(dbCommand);
        }
        public static DataTable ObtenerDetalleObservacion(int intCodObs)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerDetalleObservacion");
            db.AddInParameter(dbCommand, "@Cod_InfObs", DbType.Int32, intCodObs);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }
        /// <summary>
        /// Takes plain values instead of a BE object and sends only the case number and the reply
        /// text. Nothing is returned, so the caller cannot tell from this method whether a row
        /// matched.
        /// </summary>
        public static void ActualizarReplica(int intNroCaso, string strReplica)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ActualizarReplica");
            db.AddInParameter(dbCommand, "@NroCaso", DbType.Int32, intNroCaso);
            db.AddInParameter(dbCommand, "@Replica", DbType.String, strReplica);
            db.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Reads one case by its number, unlike ObtenerDetalleObservacion, which lists by report
        /// code. Only the first result table is returned.
        /// </summary>
        public static DataTable ObtenerDatosDetalleObservacion(int intNroCaso)
        {

            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerDatosDetalleObservacion");
            db.AddInParameter(dbCommand, "@NroCaso", DbType.Int32, intNroCaso);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

    }

}
