/*
 * Stores and reads the answer rows tied to a Cod_RDC. Insert sends ten numbered answers plus
 * status and user fields to one stored procedure, and the read returns the rows the procedure
 * yields for a given Cod_RDC. Each call builds its own SqlDatabase from the configured connection,
 * so the two methods share nothing and need no call order.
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
    public class DAContenidoRDC
    {
        public static void Insert(BEContenidoRDC oBE)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_InsertarContenidoRDC");
            // Unlike the capacity insert, values are bound directly rather than as text, so they
            // reach the provider already typed.
            baseDatos.AddInParameter(comando, "@Nro_Check", DbType.Int32, oBE.Nro_Check);
            baseDatos.AddInParameter(comando, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            baseDatos.AddInParameter(comando, "@Rspta1", DbType.Int32, oBE.Rspta1);
            baseDatos.AddInParameter(comando, "@Rspta2", DbType.Int32, oBE.Rspta2);
            baseDatos.AddInParameter(comando, "@Rspta3", DbType.Int32, oBE.Rspta3);
            baseDatos.AddInParameter(comando, "@Rspta4", DbType.Int32, oBE.Rspta4);
            baseDatos.AddInParameter(comando, "@Rspta5", DbType.Int32, oBE.Rspta5);
            baseDatos.AddInParameter(comando, "@Rspta6", DbType.Int32, oBE.Rspta6);
            baseDatos.AddInParameter(comando, "@Rspta7", DbType.Int32, oBE.Rspta7);
            baseDatos.AddInParameter(comando, "@Rspta8", DbType.Int32, oBE.Rspta8);
            baseDatos.AddInParameter(comando, "@Rspta9", DbType.Int32, oBE.Rspta9);
            baseDatos.AddInParameter(comando, "@Rspta10", DbType.Int32, oBE.Rspta10);
            // Estado and both user fields are sent on insert and nothing here fills them, so the
            // caller must set them on the entity first.
            baseDatos.AddInParameter(comando, "@Estado", DbType.Int32, oBE.Estado);
            baseDatos.AddInParameter(comando, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            baseDatos.AddInParameter(comando, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);
            baseDatos.ExecuteNonQuery(comando);
        }

        public static System.Data.DataTable ObtenerContenidoRDCPorCodRDC(int intCodRDC)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("sp_ObtenerContenidoRDCPorCodRDC");

            // The parameter is named @CodRDC without an underscore, unlike @Cod_RDC in Insert;
            // each name must match its own procedure.
            baseDatos.AddInParameter(comando, "@CodRDC", DbType.Int32, intCodRDC);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }
    }
}
