/*
 * Handles profile and menu-permission data keyed by Guid profile ids. Profiles are created,
 * deleted and searched by name; a profile's menus are read, both those assigned and those still
 * available, and a profile-menu link is added or removed one pair at a time. Each method opens a
 * fresh SqlDatabase from the configured connection and runs one stored procedure. Assigning
 * several menus therefore takes one call and one round trip per menu, with no transaction around
 * them.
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
    public class PerfilDA
    {
        public static void InsertarPerfil(Perfil oPerfil)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("InsertarPerfil");
            // The PerfilId comes from the entity, so the caller must create the Guid before
            // inserting; the Nombres property feeds the @Nombre parameter.
            baseDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, oPerfil.PerfilId);
            baseDatos.AddInParameter(comando, "@Nombre", DbType.String, oPerfil.Nombres);
            baseDatos.AddInParameter(comando, "@Descripcion", DbType.String, oPerfil.Descripcion);
            baseDatos.AddInParameter(comando, "@LogUsuarioId", DbType.Int32, oPerfil.LogUsuarioId);
            baseDatos.ExecuteNonQuery(comando);
        }

        public static int EliminarPerfil(Guid uidPerfilId)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("EliminarPerfil");
            baseDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, uidPerfilId);
            // The procedure's scalar result becomes the return value: a null result gives 0 and a
            // DBNull throws, so what the number means rests on what the procedure selects.
            return Convert.ToInt32(baseDatos.ExecuteScalar(comando));
        }

        public static System.Data.DataTable ObtenerPerfiles(string strNombre)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("ObtenerPerfiles");
            // The name is passed unchanged; how it matches, exactly or partly, is decided inside
            // the procedure.
            baseDatos.AddInParameter(comando, "@Nombre", DbType.String, strNombre);
            DataSet ds = baseDatos.ExecuteDataSet(comando);
            return ds.Tables[0];
        }

        public static DataSet ObtenerMenuXPerfilId(Guid uidPerfilId)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("ObtenerMenuXPerfilId");
            baseDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, uidPerfilId);
            // Returns the whole DataSet rather than Tables[0], so callers can read every result
            // set the procedure produces.
            return baseDatos.ExecuteDataSet(comando);
        }

        public static DataTable ObtenerMenuDisponibleXPerfilId(Guid uidPerfilId)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("ObtenerMenuDisponibleXPerfilId");
            baseDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, uidPerfilId);
            // Only the first result set is kept here, unlike ObtenerMenuXPerfilId.
            return baseDatos.ExecuteDataSet(comando).Tables[0];
        }

        public static void InsertarPerfilUsuario(Guid uidPerfilId, Guid uidMenuId)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            // Binds a profile id and a menu id; calling twice with the same pair sends the same
            // insert twice, and any duplicate check lies in the procedure.
            DbCommand comando = baseDatos.GetStoredProcCommand("InsertarPerfilUsuario");
            baseDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, uidPerfilId);
            baseDatos.AddInParameter(comando, "@MenuId", DbType.Guid, uidMenuId);
            baseDatos.ExecuteNonQuery(comando);
        }

        public static void EliminarPerfilUsuario(Guid uidPerfilId, Guid uidMenuId)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("EliminarPerfilUsuario");
            // Takes the same two parameters as InsertarPerfilUsuario, so one call removes one
            // profile-menu pair.
            baseDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, uidPerfilId);
            baseDatos.AddInParameter(comando, "@MenuId", DbType.Guid, uidMenuId);
            baseDatos.ExecuteNonQuery(comando);
        }

        public static DataTable ObtenerMenuPrincipal(Guid uidPerfilId)
        {
            SqlDatabase baseDatos = new SqlDatabase(Configuracion.GetConnection);
            DbCommand comando = baseDatos.GetStoredProcCommand("ObtenerMenuPrincipal");
            baseDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, uidPerfilId);
            // Keeps only the first table of the procedure's result for the given profile.
            return baseDatos.ExecuteDataSet(comando).Tables[0];
        }
    }
}
