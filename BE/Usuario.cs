/*
 * User tied to a Perfil by PerfilId. Datos.NuevoUsuario reads UsuarioId back after the insert, and
 * the tests expect ValidarUsuario to reject users whose Estado is false.
 */
using System;

namespace BE
{
    public class Usuario
    {
        public int UsuarioId { get; set; }
        public string Nombres { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public Guid PerfilId { get; set; }
        public int LogUsuarioId { get; set; }
        public bool Estado { get; set; }
    }
}
