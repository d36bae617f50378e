/*
 * Manages users through one stored procedure call per method: inserting, deleting, listing and
 * looking them up, checking login credentials, and changing or retrieving passwords. Each method
 * creates its own SqlDatabase from BE.Configuracion.GetConnection, binds inputs by name and runs
 * the procedure, and nothing is cached between calls. Profiles are keyed by Guid and users by int.
 * The reads return the first result table, except ValidarUsuario, which returns the whole DataSet.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DA {
    public class UsuarioDA {
        // Metodo de insertar un usuario
        public static void InsertarUsuario(BE.Usuario oUsuario) {
            // UsuarioId is supplied by the caller, and LogUsuarioId travels as a separate int. The
            // procedure therefore receives both the user being written and a second user id.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("InsertarUsuario");
            // llamar a parametros
            baseDeDatos.AddInParameter(comando, "@UsuarioId", DbType.Int32, oUsuario.UsuarioId);
            baseDeDatos.AddInParameter(comando, "@Nombres", DbType.String, oUsuario.Nombres);
            baseDeDatos.AddInParameter(comando, "@Login", DbType.String, oUsuario.Login);
            baseDeDatos.AddInParameter(comando, "@Email", DbType.String, oUsuario.Email);
            baseDeDatos.AddInParameter(comando, "@Password", DbType.String, oUsuario.Password);
            // PerfilId is sent as DbType.Guid, matching the Guid key used by
            // ObtenerUsuariosXPerfilId. Estado is sent as DbType.Boolean.
            baseDeDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, oUsuario.PerfilId);
            baseDeDatos.AddInParameter(comando, "@LogUsuarioId", DbType.Int32, oUsuario.LogUsuarioId);
            baseDeDatos.AddInParameter(comando, "@Estado", DbType.Boolean, oUsuario.Estado);
            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }

        // Método de eliminar usuario
        public static void EliminarUsuario(int intUsuarioId) {
            // Deletion is by id only. Whether the row is removed or flagged is decided by the
            // EliminarUsuario procedure.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("EliminarUsuario");
            // Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@UsuarioId", DbType.Int32, intUsuarioId);
            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }

        // Método de obtener todos los usuarios
        public static DataTable ObtenerUsuarios(string strNombres) {
            // The argument strNombres is bound to @Nombre, singular. The procedure decides how
            // that text matches user names.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("ObtenerUsuarios");
            //Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Nombre", DbType.String, strNombres);
            //Ejecutar            
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

        // Método de obtener los usuarios de un perfil
        public static DataTable ObtenerUsuariosXPerfilId(Guid uidPerfilId) {
            // Filters users by profile Guid. A profile with no users is not an error here.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("ObtenerUsuariosXPerfilId");
            //Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@PerfilId", DbType.Guid, uidPerfilId);
            //Ejecutar            
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

        // Metodo que valida el login de usuario
        public static DataSet ValidarUsuario(string strLogin, string strPassword) {
            // Returns the full DataSet rather than Tables[0], so a caller can read more than one
            // result set. The caller must also check whether any table or row came back before
            // treating the login as valid.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("ValidarUsuario");
            //Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Login", DbType.String, strLogin);
            baseDeDatos.AddInParameter(comando, "@Password", DbType.String, strPassword);
            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando);
        }

        // Metodo que actualiza el password
        public static void ActualizarPassword(string strLogin, string strPasswordNuevo, string strPasswordAntiguo) {
            // Sends the login with both the new and the old password. Nothing is returned, so a
            // wrong old password reaches the caller only if the procedure raises an error.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("ActualizarPassword");
            //Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Login", DbType.String, strLogin);
            baseDeDatos.AddInParameter(comando, "@PasswordNuevo", DbType.String, strPasswordNuevo);
            baseDeDatos.AddInParameter(comando, "@PasswordAntiguo", DbType.String, strPasswordAntiguo);
            //Ejecutar
            baseDeDatos.ExecuteNonQuery(comando);
        }

        // Metodos que recupera el password del usuario
        public static DataTable RecuperarPassword(string strLogin) {
            // Looks up by login alone and returns the first result table as the procedure produces
            // it.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("RecuperarPassword");
            //Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@Login", DbType.String, strLogin);
            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }

        // Metodo que obtiene el detalle de un usuario
        public static DataTable ObtenerDetalleUsuario(int intUsuarioId) {
            // Returns the first result table for one user id. Like the other reads, it presumes
            // the procedure yields at least one result set.
            SqlDatabase baseDeDatos = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand comando = baseDeDatos.GetStoredProcCommand("ObtenerDetalleUsuario");
            //Llamar a parametros
            baseDeDatos.AddInParameter(comando, "@UsuarioId", DbType.Int32, intUsuarioId);
            //Ejecutar
            return baseDeDatos.ExecuteDataSet(comando).Tables[0];
        }
    }
}
