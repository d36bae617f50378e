/*
 * Exercises the data-access classes for requests, capacity, Gantt rows, sources and request-source
 * links against a live database. Every test first creates its own rows through the Datos helpers,
 * then writes through the DA classes and reads back through their query methods. Where an insert
 * returns no key, the key is found by querying the rows again. Most tests also keep a second row,
 * so they can show that an update or delete touched only its target. Cell values come back boxed,
 * so asserting against an int or DateTime literal needs the column's stored type to match exactly.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using DA;
using Xunit;

namespace DA.Tests
{
    public class SolicitudTests
    {
        /// <summary>
        /// A fixed day with no time part, so stored date columns compare equal to Dia.AddDays(n)
        /// without any clock drift.
        /// </summary>
        private static readonly DateTime Dia = new DateTime(2026, 5, 4);

        [Fact]
        public void Solicitudes_SeFiltranYCambianDeEstadoYMotivo()
        {
            // Two requests are made so the filters and state changes can be shown not to spill
            // onto the other one.
            int intCodSol = Datos.NuevaSolicitud().Cod_Sol;
            int intOtra = Datos.NuevaSolicitud().Cod_Sol;

            // As these assertions use it, 0 in either argument of ObtenerTodos means no filter.
            // Filtering by code alone gives one row, while (0, 0) gives at least both new rows.
            // Filtering by state 2 gives nothing until the state is changed.
            Assert.Single(DASolicitud.ObtenerTodos(intCodSol, 0).Rows);
            Assert.True(DASolicitud.ObtenerTodos(0, 0).Rows.Count >= 2);
            Assert.Empty(DASolicitud.ObtenerTodos(intCodSol, 2).Rows);

            DASolicitud.ActualizarEstadoSolicitud(intCodSol, 2);
            Assert.Single(DASolicitud.ObtenerTodos(intCodSol, 2).Rows);

            // This single call sets both the state and the reason, as the next three assertions
            // read back.
            DASolicitud.ActualizarMotivoSolicitud(intCodSol, 3, "rechazada");
            DataRow dr = DASolicitud.ObtenerUno(intCodSol).Rows[0];
            Assert.Equal(3, dr["Est_Sol"]);
            Assert.Equal("rechazada", dr["Motivo"]);
            // The untouched request still has state 1, which the assertion treats as the state of
            // a freshly created request.
            Assert.Equal(1, DASolicitud.ObtenerUno(intOtra).Rows[0]["Est_Sol"]);
            Assert.Equal(intCodSol, DASolicitud.ObtenerPresentarSolicitud(intCodSol).Rows.Cast<DataRow>().Single()["Cod_Sol"]);
        }

        [Fact]
        public void Insert_ConClaveActualizaEsaSolicitud()
        {
            BESolicitud oBE = Datos.NuevaSolicitud();
            // The count is taken before the second Insert so that an unchanged total proves the
            // insert updated the row rather than adding one.
            int intTotal = DASolicitud.ObtenerTodos(0, 0).Rows.Count;

            oBE.Desc_Cam = "cambiada";
            DASolicitud.Insert(oBE);

            Assert.Equal(intTotal, DASolicitud.ObtenerTodos(0, 0).Rows.Count);
            Assert.Equal("cambiada", DASolicitud.ObtenerUno(oBE.Cod_Sol).Rows[0]["Desc_Cam"]);
        }

        [Fact]
        public void TiemposDeDesarrolloYQA_SeRegistran()
        {
            BESolicitud oBE = Datos.NuevaSolicitud();
            oBE.Dias_Desa = 5;
            oBE.Ini_Desa = Dia;
            oBE.Fin_Doc = Dia.AddDays(9);
            oBE.Fec_Env_QA = Dia.AddDays(10);
            oBE.Esp_Tec_Desa = "especificacion";
            // The overloads are called in sequence on one row. The later assertions check that the
            // second call and the QA call leave the first call's fields in place. For example,
            // after all three calls Dias_Desa is still 5 while Cod_Desa is 7, Cod_JQA is 9 and
            // Est_Sol is 5.
            DASolicitud.ActualizarTiempoDesarrollo(oBE);
            DASolicitud.ActualizarTiempoDesarrollo(oBE.Cod_Sol, 4, "tecnicas", 7);
            DASolicitud.ActualizarTiempoQA(oBE.Cod_Sol, 9, 5);

            DataRow dr = DASolicitud.ObtenerUno(oBE.Cod_Sol).Rows[0];
            Assert.Equal(5, dr["Dias_Desa"]);
            Assert.Equal(Dia.AddDays(9), dr["Fin_Doc"]);
            Assert.Equal(Dia.AddDays(10), dr["Fec_Env_QA"]);
            Assert.Equal("especificacion", dr["Esp_Tec_Desa"]);
            Assert.Equal("tecnicas", dr["Espec_Tecnicas"]);
            Assert.Equal(7, dr["Cod_Desa"]);
            Assert.Equal(9, dr["Cod_JQA"]);
            Assert.Equal(5, dr["Est_Sol"]);
        }

        [Fact]
        public void Capacity_SeInsertaActualizaYLeePorSolicitud()
        {
            int intCodSol = Datos.NuevaSolicitud().Cod_Sol;
            BECapacity oBE = new BECapacity { Cod_Solicitud = intCodSol, Cod_AQA = 3, Total_Dias = 10, Fec_MaxRDC = Dia, Fec_Fin_pp = Dia.AddDays(10), Estado = 1 };
            DACapacity.Insert(oBE);
            // Insert returns no key, so the generated Cod_Capacity is read back by request. Single
            // also fails if the first insert produced more than one row.
            oBE.Cod_Capacity = (int)DACapacity.ObtenerCapacityXSolicitudID(intCodSol).Rows.Cast<DataRow>().Single()["Cod_Capacity"];

            oBE.Total_Dias = 12;
            // With Cod_Capacity now set, this Insert is expected to update the row, not add one:
            // the count stays at one and Total_Dias becomes 12.
            DACapacity.Insert(oBE);

            Assert.Single(DACapacity.ObtenerTodos(intCodSol).Rows);
            DataRow dr = DACapacity.ObtenerUno(oBE.Cod_Capacity).Rows[0];
            Assert.Equal(12, dr["Total_Dias"]);
            Assert.Equal(Dia.AddDays(10), dr["Fec_Fin_pp"]);
        }

        [Fact]
        public void Gantt_SeInsertaYLee()
        {
            int intCodSol = Datos.NuevaSolicitud().Cod_Sol;
            DAGantt.Insert(new BEGantt { Cod_Sol = intCodSol, Ini_Desa = Dia, Total_Desa = 8, Fin_PP = Dia.AddDays(30), Total_QA = 4 });

            // The Gantt key is found by scanning all rows for this request's code. This fails
            // unless exactly one Gantt row exists for it.
            int intCodGant = (int)DAGantt.ObtenerTodos().Rows.Cast<DataRow>().Single(dr => (int)dr["Cod_Sol"] == intCodSol)["Cod_Gant"];
            DataRow drUno = DAGantt.ObtenerUno(intCodGant).Rows[0];
            Assert.Equal(8, drUno["Total_Desa"]);
            Assert.Equal(Dia.AddDays(30), drUno["Fin_PP"]);
        }

        [Fact]
        public void Fuentes_UpdateYDeleteTocanSoloSuFila()
        {
            BEFuente oBE = Datos.NuevaFuente();
            BEFuente oOtra = Datos.NuevaFuente();

            oBE.Nro_Version = 2;
            DAFuente.Update(oBE);
            Assert.Equal(2, DAFuente.ObtenerUno(oBE.Cod_Fue).Rows[0]["Nro_Version"]);
            Assert.Equal(1, DAFuente.ObtenerUno(oOtra.Cod_Fue).Rows[0]["Nro_Version"]);

            DAFuente.Delete(oBE);
            // Lookup by name, so it only isolates the deleted source if the two helper-made
            // sources have distinct names.
            Assert.Empty(DAFuente.ObtenerTodos(oBE.Nom_Fue).Rows);
            Assert.Single(DAFuente.ObtenerTodos(oOtra.Nom_Fue).Rows);
        }

        [Fact]
        public void SolicitudFuente_YSusFuentes_SeInsertanActualizanYEliminan()
        {
            int intCodSol = Datos.NuevaSolicitud().Cod_Sol;
            DASolicitudFuente.Insert(new BESolicitudFuente { Cod_Sol = intCodSol, Serv_SolFue = "srv1", Ruta_SolFue = "/a", Cod_Desa = 1, Cod_ConCam = 1, Est_Pedido = 1, Est_SolFue = 1 });
            DASolicitudFuente.Insert(new BESolicitudFuente { Cod_Sol = intCodSol, Serv_SolFue = "srv2", Ruta_SolFue = "/b", Cod_Desa = 1, Cod_ConCam = 1, Est_Pedido = 1, Est_SolFue = 1 });
            // The assertion at 130 expects filas[1] to be the "srv2" row, so the rows must come
            // back in insert order.
            DataRow[] filas = DASolicitudFuente.ObtenerTodos().Rows.Cast<DataRow>().Where(dr => (int)dr["Cod_Sol"] == intCodSol).ToArray();
            BESolicitudFuente oBE = new BESolicitudFuente { Cod_SolFue = (int)filas[0]["Cod_SolFue"], Cod_Sol = intCodSol, Serv_SolFue = "srv9", Ruta_SolFue = "/z", Cod_Desa = 2, Cod_ConCam = 2, Est_Pedido = 2, Est_SolFue = 2 };
            // Only the key is set, and it is enough for the ObtenerUno lookups made with this
            // object.
            BESolicitudFuente oOtra = new BESolicitudFuente { Cod_SolFue = (int)filas[1]["Cod_SolFue"] };

            DASolicitudFuente.Update(oBE);
            Assert.Equal("srv9", DASolicitudFuente.ObtenerUno(oBE).Rows[0]["Serv_SolFue"]);
            Assert.Equal("srv2", DASolicitudFuente.ObtenerUno(oOtra).Rows[0]["Serv_SolFue"]);

            int intCodFue = Datos.NuevaFuente().Cod_Fue;
            BEDetalleSolicitudFuente oDet = new BEDetalleSolicitudFuente { Cod_SolFue = oBE.Cod_SolFue, Cod_Fue = intCodFue, Est_FueSol = 1 };
            DADetalleSolicitudFuente.Insert(oDet);
            oDet.Est_FueSol = 2;
            DADetalleSolicitudFuente.Update(oDet);
            Assert.Equal(2, DADetalleSolicitudFuente.ObtenerUno(oDet).Rows[0]["Est_FueSol"]);
            Assert.Contains(DADetalleSolicitudFuente.ObtenerTodos().Rows.Cast<DataRow>(), dr => (int)dr["Cod_Fue"] == intCodFue);

            // The detail row is deleted before its parent request-source. The final assertion
            // checks that the sibling request-source survives.
            DADetalleSolicitudFuente.Delete(oDet);
            Assert.Empty(DADetalleSolicitudFuente.ObtenerUno(oDet).Rows);
            DASolicitudFuente.Delete(oBE);
            Assert.Empty(DASolicitudFuente.ObtenerUno(oBE).Rows);
            Assert.Single(DASolicitudFuente.ObtenerUno(oOtra).Rows);
        }
    }
}
