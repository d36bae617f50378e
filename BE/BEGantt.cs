/*
 * Plain property bag keyed by Cod_Gant and tied to Cod_Sol. It holds DateTime Ini/Fin pairs for
 * Desa, Doc, Hab_QA, Pru_QA, Pru_Usu and PP, a separate Fec_Env_QA, and the integer totals
 * Total_Desa and Total_QA. No property checks another, so an Ini that falls after its Fin is
 * stored as given.
 */
using System;

namespace BE
{
    public class BEGantt
    {
        public int Cod_Gant { get; set; }
        public int Cod_Sol { get; set; }
        public DateTime Ini_Desa { get; set; }
        public DateTime Fin_Desa { get; set; }
        public DateTime Ini_Doc { get; set; }
        public DateTime Fin_Doc { get; set; }
        public DateTime Fec_Env_QA { get; set; }
        public int Total_Desa { get; set; }
        public DateTime Ini_Hab_Qa { get; set; }
        public DateTime Fin_Hab_QA { get; set; }
        public DateTime Ini_Pru_QA { get; set; }
        public DateTime Fin_Pru_QA { get; set; }
        public DateTime Ini_Pru_Usu { get; set; }
        public DateTime Fin_Pru_Usu { get; set; }
        public int Total_QA { get; set; }
        public DateTime Ini_PP { get; set; }
        public DateTime Fin_PP { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
    }
}
