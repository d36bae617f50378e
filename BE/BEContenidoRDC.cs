/*
 * Holds ten integer answers, Rspta1 to Rspta10, for one Nro_Check and Cod_RDC pair. RDCTests
 * inserts the same object twice and expects one stored row carrying the second set of values.
 */
namespace BE
{
    public class BEContenidoRDC
    {
        public int Nro_Check { get; set; }
        public int Cod_RDC { get; set; }
        public int Rspta1 { get; set; }
        public int Rspta2 { get; set; }
        public int Rspta3 { get; set; }
        public int Rspta4 { get; set; }
        public int Rspta5 { get; set; }
        public int Rspta6 { get; set; }
        public int Rspta7 { get; set; }
        public int Rspta8 { get; set; }
        public int Rspta9 { get; set; }
        public int Rspta10 { get; set; }
        public int Estado { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
    }
}
