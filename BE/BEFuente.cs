/*
 * Describes one Fuente row. Datos.NuevaFuente inserts it without Cod_Fue, then finds the row by
 * its unique Nom_Fue and copies that key back onto the object.
 */
using System;

namespace BE
{
    public class BEFuente
    {
        public int Cod_Fue { get; set; }
        public string Nom_Fue { get; set; }
        public string Tipo_Fue { get; set; }
        public string Ext_Fue { get; set; }
        public int Nro_Version { get; set; }
        public DateTime Fec_Ejec { get; set; }
        public DateTime Fec_Pase { get; set; }
        public string Ruta_Destino { get; set; }
        public int Est_Fue { get; set; }
        public int Est_Prod { get; set; }
    }
}
