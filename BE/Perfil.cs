/*
 * Profile keyed by a Guid that the caller makes, as Datos.NuevoPerfil does.
 */
using System;

namespace BE
{
    public class Perfil
    {
        public Guid PerfilId { get; set; }
        public string Nombres { get; set; }
        public string Descripcion { get; set; }
        public int LogUsuarioId { get; set; }
    }
}
