/*
 * Nullable property bag tying a Cod_Sol to Serv_SolFue and Ruta_SolFue, with Cod_Desa, Cod_ConCam
 * and the Est_Pedido and Est_SolFue codes.
 */
namespace BE
{
    public class BESolicitudFuente
    {
        public int? Cod_SolFue { get; set; }
        public int? Cod_Sol { get; set; }
        public string Serv_SolFue { get; set; }
        public string Ruta_SolFue { get; set; }
        public int? Cod_Desa { get; set; }
        public int? Cod_ConCam { get; set; }
        public int? Est_Pedido { get; set; }
        public int? Est_SolFue { get; set; }
    }
}
