/*
 * Builds the rows that the DA tests depend on. Each row is inserted through the DA, then found
 * again by a text made unique with a new Guid, so rows left by earlier runs do not match.
 * NuevoUsuario, NuevaSolicitud and NuevaFuente copy the found key onto the object they return.
 * GuardarNuevaRDC chains NuevaSolicitud, NuevaRDC, Fuentes and GuardarRDC to return the key of a
 * saved RDC that has no sources.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using DA;

namespace DA.Tests
{
    /// <summary>
    /// Rows that several tests build on, each made through the DA and found again by a unique text.
    /// </summary>
    public static class Datos
    {
        /// <summary>
        /// Format N gives 32 hex digits without hyphens, so Unico("RDC") yields "RDC", a space and
        /// 32 digits.
        /// </summary>
        public static string Unico(string strPrefijo)
        {
            return strPrefijo + " " + Guid.NewGuid().ToString("N");
        }

        public static Perfil NuevoPerfil()
        {
            Perfil oPerfil = new Perfil { PerfilId = Guid.NewGuid(), Nombres = Unico("Perfil"), Descripcion = "prueba", LogUsuarioId = 1 };
            PerfilDA.InsertarPerfil(oPerfil);
            return oPerfil;
        }

        public static Usuario NuevoUsuario(Guid uidPerfilId)
        {
            // Takes the first 20 of the 32 hex digits, so each call gets a new login exactly 20
            // characters long.
            string strLogin = Guid.NewGuid().ToString("N").Substring(0, 20);
            Usuario oUsuario = new Usuario { Nombres = "Nombre " + strLogin, Login = strLogin, Email = strLogin + "@x.pe", Password = "clave", PerfilId = uidPerfilId, LogUsuarioId = 1, Estado = true };
            UsuarioDA.InsertarUsuario(oUsuario);
            // UsuarioId is read back through a search by Nombres, which contains the login;
            // Rows[0] throws if the search finds nothing.
            oUsuario.UsuarioId = (int)UsuarioDA.ObtenerUsuarios(oUsuario.Nombres).Rows[0]["UsuarioId"];
            return oUsuario;
        }

        public static BESolicitud NuevaSolicitud()
        {
            BESolicitud oBE = new BESolicitud { Fec_Cam = new DateTime(2026, 3, 1), Fec_Sol = new DateTime(2026, 2, 1), Desc_Cam = Unico("Solicitud"), Mot_Cam = "motivo", Est_Sol = 1, Cod_CCNN = 1, usuario_creacion = 1, usuario_modificacion = 1 };
            DASolicitud.Insert(oBE);
            // Single throws unless exactly one row returned by ObtenerTodos(0, 0) has this
            // Desc_Cam, so a failed insert stops the test here.
            oBE.Cod_Sol = (int)DASolicitud.ObtenerTodos(0, 0).Rows.Cast<DataRow>().Single(dr => (string)dr["Desc_Cam"] == oBE.Desc_Cam)["Cod_Sol"];
            return oBE;
        }

        public static BEFuente NuevaFuente()
        {
            BEFuente oBE = new BEFuente { Nom_Fue = Unico("Fuente"), Tipo_Fue = "Clase", Ext_Fue = "cs", Nro_Version = 1, Fec_Ejec = new DateTime(2026, 4, 1), Fec_Pase = new DateTime(2026, 4, 2), Ruta_Destino = "/prod", Est_Fue = 1, Est_Prod = 0 };
            DAFuente.Insert(oBE);
            // The lookup filters by the unique Nom_Fue and copies the Cod_Fue of the first row.
            oBE.Cod_Fue = (int)DAFuente.ObtenerTodos(oBE.Nom_Fue).Rows[0]["Cod_Fue"];
            return oBE;
        }

        public static BERDC NuevaRDC(int intCodSol, int intCodUsu)
        {
            // Only builds the RDC, so callers can change it before GuardarRDC saves it. Cod_CCNN
            // repeats the user code passed in.
            return new BERDC { Cod_Sol = intCodSol, Asunto_Rdc = Unico("RDC"), Tip_Cam = 1, Desc_Cam = "cambio", Fec_Pase = new DateTime(2026, 6, 1), Est_Rdc = 1, Cod_Usu = intCodUsu, Cod_CCNN = intCodUsu, NroIter = 1, fecha_creacion = DateTime.Today, fecha_modificacion = DateTime.Today };
        }

        /// <summary>
        /// The source rows that IngresoRDC reads, one per source code.
        /// </summary>
        public static DataTable Fuentes(params int[] codigos)
        {
            // Column names and types must match what IngresoRDC reads; RDCTests removes Version to
            // make the save fail.
            DataTable dt = new DataTable();
            dt.Columns.Add("Cod_Fue", typeof(int));
            dt.Columns.Add("Version", typeof(int));
            dt.Columns.Add("Ruta_Origen");
            dt.Columns.Add("Fec_Fue", typeof(DateTime));
            dt.Columns.Add("Desc_Cam_Fue");
            // With no codes, the table keeps its columns but has no rows.
            foreach (int intCodFue in codigos)
            {
                dt.Rows.Add(intCodFue, 1, "/src", new DateTime(2026, 5, 1), "cambio");
            }
            return dt;
        }

        /// <summary>
        /// Saves the RDC through IngresoRDC and returns its key, found by its request.
        /// </summary>
        public static int GuardarRDC(BERDC oBE, DataTable dt)
        {
            DARDC.IngresoRDC(oBE, dt);
            // Single requires exactly one RDC for the Cod_Sol, so each new RDC needs its own
            // solicitud. Resaving the same RDC still finds just one.
            return (int)DARDC.ObtenerTodosRDC(oBE.Cod_Sol, 0).Rows.Cast<DataRow>().Single()["Cod_Rdc"];
        }

        public static int GuardarNuevaRDC()
        {
            return GuardarRDC(NuevaRDC(NuevaSolicitud().Cod_Sol, 0), Fuentes());
        }
    }
}
