/*
 * Plain property bag for one checklist; QATests leaves Nro_Check unset and takes it from the
 * return value of DAChecklistPrueba.Insert.
 */
namespace BE
{
    public class BEChecklistPrueba
    {
        public int Nro_Check { get; set; }
        public int Cod_RDC { get; set; }
        public int Cod_Aqa { get; set; }
        public int Nro_Iter { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
    }
}
