using System.Configuration;

namespace BE
{
    /// <summary>
    /// Reads the connection string named "Conexion" from the calling program's configuration file.
    /// </summary>
    public class Configuracion
    {
        public static string GetConnection
        {
            get { return ConfigurationManager.ConnectionStrings["Conexion"].ConnectionString; }
        }
    }
}
