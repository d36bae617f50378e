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
        public static string Unico(string strPrefijo)
        {
            return strPrefijo + " " + Guid.NewGuid().ToString("N");
        }

        public static BESolicitud NuevaSolicitud()
        {
            BESolicitud oBE = new BESolicitud { Fec_Cam = new DateTime(2026, 3, 1), Fec_Sol = new DateTime(2026, 2, 1), Desc_Cam = Unico("Solicitud"), Mot_Cam = "motivo", Est_Sol = 1, Cod_CCNN = 1, usuario_creacion = 1, usuario_modificacion = 1 };
            DASolicitud.Insert(oBE);
            oBE.Cod_Sol = (int)DASolicitud.ObtenerTodos(0, 0).Rows.Cast<DataRow>().Single(dr => (string)dr["Desc_Cam"] == oBE.Desc_Cam)["Cod_Sol"];
            return oBE;
        }

        public static BEFuente NuevaFuente()
        {
            BEFuente oBE = new BEFuente { Nom_Fue = Unico("Fuente"), Tipo_Fue = "Clase", Ext_Fue = "cs", Nro_Version = 1, Fec_Ejec = new DateTime(2026, 4, 1), Fec_Pase = new DateTime(2026, 4, 2), Ruta_Destino = "/prod", Est_Fue = 1, Est_Prod = 0 };
            DAFuente.Insert(oBE);
            oBE.Cod_Fue = (int)DAFuente.ObtenerTodos(oBE.Nom_Fue).Rows[0]["Cod_Fue"];
            return oBE;
        }
    }
}
