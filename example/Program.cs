/*
 * Inserts a profile and a user through the DA and logs in with that user, printing the matching
 * rows. It then prints the provinces of the first department returned.
 */
using System;
using System.Data;
using BE;
using DA;

namespace Example
{
    /// <summary>
    /// Creates a profile and a user through the DA, logs in with them and lists the provinces of a
    /// department.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // Adding DateTime.Now.Ticks makes the login differ on every run, so each run works
            // with its own user.
            string strLogin = "ejemplo" + DateTime.Now.Ticks;
            Perfil oPerfil = new Perfil { PerfilId = Guid.NewGuid(), Nombres = "Analista " + strLogin, Descripcion = "Perfil de ejemplo", LogUsuarioId = 1 };
            PerfilDA.InsertarPerfil(oPerfil);
            UsuarioDA.InsertarUsuario(new Usuario { Nombres = "Usuario de ejemplo", Login = strLogin, Email = strLogin + "@example.com", Password = "clave", PerfilId = oPerfil.PerfilId, LogUsuarioId = 1, Estado = true });

            // Only the first table of the DataSet is read; it holds no rows if the login or
            // password does not match.
            DataTable dtUsuario = UsuarioDA.ValidarUsuario(strLogin, "clave").Tables[0];
            foreach (DataRow dr in dtUsuario.Rows)
            {
                Console.WriteLine("Usuario: {0} {1} ({2}), perfil {3}", dr["UsuarioId"], dr["Nombres"], dr["Login"], dr["Perfil"]);
            }

            // Rows[0] throws IndexOutOfRangeException if no department is returned.
            DataRow drDepartamento = CommonDA.ObtenerDepartamentos().Rows[0];
            Console.WriteLine("Provincias de {0}:", drDepartamento["Nombre"]);
            foreach (DataRow dr in CommonDA.ObtenerProvincias((Guid)drDepartamento["DepartamentoId"]).Rows)
            {
                Console.WriteLine("  {0}", dr["Nombre"]);
            }
        }
    }
}
