/*
 * Checks the DA classes for plans, checklists, certificates and observations. Each test saves a
 * new RDC through Datos.GuardarNuevaRDC and builds a parent row for it. The parent key comes
 * either from the value that Insert returns or from a lookup by Cod_RDC. The test then inserts
 * child rows under that key and reads them back.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using DA;
using Xunit;

namespace DA.Tests
{
    public class QATests
    {
        /// <summary>
        /// A fixed base day, so task dates are whole-day offsets and the expected maximum dates are
        /// exact.
        /// </summary>
        private static readonly DateTime Dia = new DateTime(2026, 8, 3);

        /// <summary>
        /// Adds one task from intDesde to intHasta days after Dia, reusing intDesde as Cod_Tarea
        /// and the gap as Duracion. For example, Tarea(p, 2, 9, 12) covers days 9 to 12 with
        /// Duracion 3.
        /// </summary>
        private static void Tarea(int intCodPlan, int intFase, int intDesde, int intHasta)
        {
            DADetallePlanPrueba.Insert(new BEDetallePlanPrueba { Cod_Plan = intCodPlan, Fase = intFase, Cod_Subfase = 1, Cod_Tarea = intDesde, Fec_ini = Dia.AddDays(intDesde), Fec_Fin = Dia.AddDays(intHasta), Duracion = intHasta - intDesde, Desc_Tarea = "tarea", Amb_Prueba = "QA", Estado = 1 });
        }

        [Fact]
        public void PlanPrueba_DevuelveSuClave_YFechasMaximasPorFase()
        {
            int intCodRdc = Datos.GuardarNuevaRDC();
            BEPlanPrueba oBE = new BEPlanPrueba { Cod_RDC = intCodRdc, Avance_Planif = 10, Fec_Ini_F1 = Dia };
            // Insert returns the new plan key, which is kept on the object for the next call.
            oBE.Cod_Plan = DAPlanPrueba.Insert(oBE);
            oBE.Avance_Planif = 20;
            // A second Insert with Cod_Plan set is expected to update that plan and return the
            // same key. The Single check below confirms that no second plan was added.
            Assert.Equal(oBE.Cod_Plan, DAPlanPrueba.Insert(oBE));

            DataRow dr = DAPlanPrueba.ObtenerUnoPlanPrueba(oBE.Cod_Plan).Rows[0];
            Assert.Equal(intCodRdc, dr["Cod_RDC"]);
            Assert.Equal(20, dr["Avance_Planif"]);
            Assert.Single(DAPlanPrueba.ObtenerTodosPlanPrueba(intCodRdc).Rows);

            Tarea(oBE.Cod_Plan, 1, 0, 5);
            Tarea(oBE.Cod_Plan, 1, 3, 4);
            Tarea(oBE.Cod_Plan, 2, 9, 12);
            Assert.Equal(3, DADetallePlanPrueba.ObtenerDetallePlanPrueba(oBE.Cod_Plan).Rows.Count);
            // Phase 1 has tasks on days 0 to 5 and 3 to 4, so it must give Fec_Ini day 3 and
            // Fec_Fin day 5. These are the latest start and the latest end, each taken from a
            // different task, and the phase 2 task is left out.
            DataRow drFase = DAPlanPrueba.ObtenerFechasMaximas(oBE.Cod_Plan, 1).Tables[0].Rows[0];
            Assert.Equal(Dia.AddDays(3), drFase["Fec_Ini"]);
            Assert.Equal(Dia.AddDays(5), drFase["Fec_Fin"]);
        }

        [Fact]
        public void ChecklistPrueba_DevuelveSuClave_YGuardaSusCasos()
        {
            int intCodRdc = Datos.GuardarNuevaRDC();
            int intNroCheck = DAChecklistPrueba.Insert(new BEChecklistPrueba { Cod_RDC = intCodRdc, Cod_Aqa = 4, Nro_Iter = 1 });

            Assert.Equal(intCodRdc, DAChecklistPrueba.ObtenerUnoChecklistPrueba(intNroCheck).Rows[0]["Cod_RDC"]);
            // The checklist must be found by its own key, listed once under its Cod_RDC, and
            // returned as the checklist of that Cod_RDC.
            Assert.Equal(intNroCheck, DAChecklistPrueba.ObtenerTodos(intCodRdc).Rows.Cast<DataRow>().Single()["Nro_Check"]);
            Assert.Equal(intNroCheck, DAChecklistPrueba.ObtenerUnoChecklistPruebaXCodRDC(intCodRdc).Rows[0]["Nro_Check"]);

            DADetalleChecklistPrueba.Insert(new BEDetalleChecklistPrueba { Nro_Check = intNroCheck, Nro_Caso = 1, Fecha_Prueba = Dia, Desc_Caso = "caso", Criticidad = 2, Estado = 1 });
            Assert.Equal("caso", DADetalleChecklistPrueba.ObtenerDetalleChecklistPrueba(intNroCheck).Rows.Cast<DataRow>().Single()["Desc_Caso"]);
        }

        [Fact]
        public void CertificadoPrueba_SeInsertaYLeePorRDC()
        {
            int intCodRdc = Datos.GuardarNuevaRDC();
            DACertificadoPrueba.Insert(new BECertificadoPrueba { Cod_RDC = intCodRdc, Desc_Certi = "certificado", Tipo_Prueba = 1, Resultado = "aprobado", Fec_Certi = Dia });

            // The result of Insert is not used; the key comes from the one certificate listed for
            // this new RDC.
            int intCodCerti = (int)DACertificadoPrueba.ObtenerTodos(intCodRdc).Rows.Cast<DataRow>().Single()["Cod_Certi"];
            Assert.Equal("aprobado", DACertificadoPrueba.ObtenerUno(intCodCerti).Rows[0]["Resultado"]);
        }

        [Fact]
        public void Observacion_DevuelveSuClave_YSusFilasRecibenLaReplica()
        {
            int intCodRdc = Datos.GuardarNuevaRDC();
            int intCodObs = DAObservacion.Insert(new BEObservacion { Cod_RDC = intCodRdc, Nro_Obs = 2, Nro_Pend = 2 });

            Assert.Equal(2, DAObservacion.ObtenerUnoObservacion(intCodObs).Rows[0]["Nro_Obs"]);
            Assert.Single(DAObservacion.ObtenerTodos(intCodRdc).Rows);
            Assert.Equal(intCodObs, DAObservacion.ObtenerUnoObservacionXCodRDC(intCodRdc).Rows[0]["Cod_InfObs"]);

            // Next excludes its upper bound, so intNroCaso is at most int.MaxValue - 1 and
            // intNroCaso + 1 cannot overflow. A random number keeps these cases apart from those
            // of other runs.
            int intNroCaso = Random.Shared.Next(1000000, int.MaxValue);
            DADetalleObservacion.Insert(new BEDetalleObservacion { Cod_InfObs = intCodObs, Nro_Caso = intNroCaso, Fec_Obs = Dia, Modulo = 1, Desc_Obs = "falla", Usuario_Obs = 1, Tipo = 1, Estado = 1, Fec_Sol = Dia, Accion_Tomar = "corregir" });
            DADetalleObservacion.Insert(new BEDetalleObservacion { Cod_InfObs = intCodObs, Nro_Caso = intNroCaso + 1, Fec_Obs = Dia, Modulo = 1, Desc_Obs = "otra", Usuario_Obs = 1, Tipo = 1, Estado = 1, Fec_Sol = Dia, Accion_Tomar = "corregir" });
            Assert.Equal(2, DADetalleObservacion.ObtenerDetalleObservacion(intCodObs).Rows.Count);

            // ActualizarReplica takes only a Nro_Caso, so only that case gets the Replica and its
            // sibling keeps DBNull.
            DADetalleObservacion.ActualizarReplica(intNroCaso, "corregido");
            Assert.Equal("corregido", DADetalleObservacion.ObtenerDatosDetalleObservacion(intNroCaso).Rows[0]["Replica"]);
            Assert.Equal(DBNull.Value, DADetalleObservacion.ObtenerDatosDetalleObservacion(intNroCaso + 1).Rows[0]["Replica"]);
        }
    }
}
