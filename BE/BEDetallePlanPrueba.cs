/*
 * One task row of a plan, linked by Cod_Plan and grouped by Fase. QATests sets Duracion to the day
 * gap between Fec_ini and Fec_Fin, and DAPlanPrueba.ObtenerFechasMaximas reads these dates per
 * Fase.
 */
using System;

namespace BE
{
    public class BEDetallePlanPrueba
    {
        public int Cod_Plan { get; set; }
        public int Fase { get; set; }
        public int Cod_Subfase { get; set; }
        public int Cod_Tarea { get; set; }
        public DateTime Fec_ini { get; set; }
        public DateTime Fec_Fin { get; set; }
        public int Duracion { get; set; }
        public string Desc_Tarea { get; set; }
        public string Amb_Prueba { get; set; }
        public int Estado { get; set; }
        public int Avance_Real { get; set; }
        public int Avance_Planif { get; set; }
        public string Obs { get; set; }
    }
}
