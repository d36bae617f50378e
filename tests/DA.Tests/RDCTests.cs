/*
 * Checks DARDC and its related DA classes. IngresoRDC must save an RDC with its source rows,
 * replace them on a second save, and leave nothing behind when a source row fails. The tests also
 * cover the read queries by user, state and RDC, the single-field updates, and the DetalleRdc and
 * ContenidoRDC tables. Each test starts from a new solicitud, so lookups by Cod_Sol see only its
 * own rows.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using DA;
using Xunit;

namespace DA.Tests
{
    public class RDCTests
    {
        [Fact]
        public void IngresoRDC_GuardaSusFuentesYPasaLaSolicitudA12_YAlGuardarDeNuevoLasReemplaza()
        {
            int intCodSol = Datos.NuevaSolicitud().Cod_Sol;
            int intFue1 = Datos.NuevaFuente().Cod_Fue, intFue2 = Datos.NuevaFuente().Cod_Fue, intFue3 = Datos.NuevaFuente().Cod_Fue;
            BERDC oBE = Datos.NuevaRDC(intCodSol, 0);

            // The first save links two sources, so ObtenerDetalleRDC must list two rows.
            oBE.Cod_Rdc = Datos.GuardarRDC(oBE, Datos.Fuentes(intFue1, intFue2));
            Assert.Equal(oBE.Asunto_Rdc, DARDC.ObtenerUno(oBE.Cod_Rdc).Rows[0]["Asunto_Rdc"]);
            Assert.Equal(2, DARDC.ObtenerDetalleRDC(oBE.Cod_Rdc).Rows.Count);
            // Saving the RDC must move the Est_Sol of the solicitud from 1, as
            // Datos.NuevaSolicitud sets it, to 12.
            Assert.Equal(12, DASolicitud.ObtenerUno(intCodSol).Rows[0]["Est_Sol"]);

            oBE.Asunto_Rdc = "segunda";
            // oBE now holds its Cod_Rdc, so this save must keep that key, update Asunto_Rdc and
            // leave intFue3 as the only source.
            Assert.Equal(oBE.Cod_Rdc, Datos.GuardarRDC(oBE, Datos.Fuentes(intFue3)));
            Assert.Equal("segunda", DARDC.ObtenerUno(oBE.Cod_Rdc).Rows[0]["Asunto_Rdc"]);
            Assert.Equal(intFue3, DARDC.ObtenerDetalleRDC(oBE.Cod_Rdc).Rows.Cast<DataRow>().Single()["Cod_Fue"]);
        }

        [Fact]
        public void IngresoRDC_SiUnaFilaFalla_NoQuedaNada()
        {
            int intCodSol = Datos.NuevaSolicitud().Cod_Sol;
            int intCodFue = Datos.NuevaFuente().Cod_Fue;
            DataTable dt = Datos.Fuentes(intCodFue, Datos.NuevaFuente().Cod_Fue);
            // Without Version, the source rows no longer match what IngresoRDC reads, and the call
            // is expected to throw.
            dt.Columns.Remove("Version");

            Assert.ThrowsAny<Exception>(() => DARDC.IngresoRDC(Datos.NuevaRDC(intCodSol, 0), dt));

            // The failure must leave nothing behind: no RDC for the solicitud, no DetalleRdc row
            // for the first source, and Est_Sol still 1.
            Assert.Empty(DARDC.ObtenerTodosRDC(intCodSol, 0).Rows);
            Assert.DoesNotContain(DADetalleRdc.ObtenerTodos().Rows.Cast<DataRow>(), dr => (int)dr["Cod_Fue"] == intCodFue);
            Assert.Equal(1, DASolicitud.ObtenerUno(intCodSol).Rows[0]["Est_Sol"]);
        }

        [Fact]
        public void Lecturas_PorUsuarioEstadoYRDC()
        {
            // The RDC names a new user in Cod_Usu. A second RDC for another solicitud is also
            // saved, so the per-user queries must leave it out.
            Usuario oUsuario = Datos.NuevoUsuario(Datos.NuevoPerfil().PerfilId);
            int intCodFue = Datos.NuevaFuente().Cod_Fue;
            int intCodRdc = Datos.GuardarRDC(Datos.NuevaRDC(Datos.NuevaSolicitud().Cod_Sol, oUsuario.UsuarioId), Datos.Fuentes(intCodFue));
            Datos.GuardarNuevaRDC();

            Assert.Equal(intCodRdc, DARDC.ObtenerTodosLogueados(oUsuario.UsuarioId, 0).Rows.Cast<DataRow>().Single()["Cod_Rdc"]);
            Assert.Single(DARDC.ObtenerRDCPorEstado(oUsuario.UsuarioId, intCodRdc, 1).Rows);
            // With RDC code 0 and state 2 nothing matches, since the only RDC of this user has
            // Est_Rdc 1.
            Assert.Empty(DARDC.ObtenerRDCPorEstado(oUsuario.UsuarioId, 0, 2).Rows);
            Assert.Equal(oUsuario.Email, DARDC.RDCMails(intCodRdc).Rows.Cast<DataRow>().Single()["Email"]);

            // RDCReporte gives two tables, the second holding the source rows of the RDC.
            DataSet ds = DARDC.RDCReporte(intCodRdc);
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal(intCodFue, ds.Tables[1].Rows[0]["Cod_Fue"]);
            Assert.Equal(intCodFue, DARDC.ObtenerDetalleRDC(intCodRdc).Rows[0]["Cod_Fue"]);
            // A 0 argument leaves that filter off. The query gives one row for this Cod_Rdc, and
            // (0, 0) gives at least the two RDCs saved here.
            Assert.Single(DARDC.ObtenerTodosRDC(0, intCodRdc).Rows);
            Assert.True(DARDC.ObtenerTodosRDC(0, 0).Rows.Count >= 2);
            Assert.Single(DARDC.ObtenerTodosRDCTentativas(intCodRdc).Rows);
            Assert.Single(DARDC.ObtenerTodosRDCQA(intCodRdc).Rows);
            Assert.Single(DARDC.ObtenerTodosPruebaQA(intCodRdc).Rows);
            Assert.Single(DARDC.ObtenerTodosPruebaUsuario(intCodRdc).Rows);
        }

        [Fact]
        public void Actualizaciones_DeEstadoMotivoEvaluacionRolesYPase()
        {
            int intCodRdc = Datos.GuardarNuevaRDC();

            DARDC.ActualizarEstadoRDC(intCodRdc, 3);
            Assert.Equal(3, DARDC.ObtenerUno(intCodRdc).Rows[0]["Est_Rdc"]);
            DARDC.ActualizarMotivoRDC(intCodRdc, 4, "observada");
            // Evaluation 2 is expected to fill Eval_JP and leave Eval_CCNN null.
            DARDC.ActualizarEvaluacionRDC(2, intCodRdc, "conforme");
            // The six codes go to Cod_AQA, Cod_CCNN, Cod_JP, Cod_JQA, Cod_Usu and Cod_Desa in
            // argument order, as the Select check below confirms.
            DARDC.ActualizarDatosRDC(intCodRdc, 901, 902, 903, 904, 905, 906);
            // The final Est_Rdc must be the 5 set by this call, whatever the earlier calls set.
            DARDC.ActualizarPaseProduccion(intCodRdc, 5, new DateTime(2026, 7, 1), "de noche");

            DataRow dr = DARDC.ObtenerUno(intCodRdc).Rows[0];
            Assert.Equal("observada", dr["Motivo"]);
            Assert.Equal("conforme", dr["Eval_JP"]);
            Assert.Equal(DBNull.Value, dr["Eval_CCNN"]);
            Assert.Equal(new[] { 901, 902, 903, 904, 905, 906 }, new[] { "Cod_AQA", "Cod_CCNN", "Cod_JP", "Cod_JQA", "Cod_Usu", "Cod_Desa" }.Select(c => (int)dr[c]));
            Assert.Equal(5, dr["Est_Rdc"]);
            Assert.Equal(new DateTime(2026, 7, 1), dr["Fec_Pase_Prod"]);
            Assert.Equal("de noche", dr["AConsiderar"]);
        }

        [Fact]
        public void DetalleRdc_SeInsertaActualizaLeeYElimina()
        {
            int intCodRdc = Datos.GuardarNuevaRDC();
            // The same object is passed to Insert, Update, ObtenerUno and Delete, so Update must
            // change the row that Insert wrote.
            BEDetalleRdc oBE = new BEDetalleRdc { Cod_Rdc = intCodRdc, Cod_Fue = Datos.NuevaFuente().Cod_Fue, Version = 1, Ruta_Origen = "/a", Fec_Fue = new DateTime(2026, 5, 2), Desc_Cam_Fue = "uno" };

            DADetalleRdc.Insert(oBE);
            oBE.Version = 2;
            DADetalleRdc.Update(oBE);

            Assert.Equal(2, DADetalleRdc.ObtenerUno(oBE).Rows.Cast<DataRow>().Single()["Version"]);
            Assert.Contains(DADetalleRdc.ObtenerTodos().Rows.Cast<DataRow>(), dr => (int)dr["Cod_Rdc"] == intCodRdc);
            DADetalleRdc.Delete(oBE);
            Assert.Empty(DADetalleRdc.ObtenerUno(oBE).Rows);
        }

        [Fact]
        public void ContenidoRDC_SeGuardaPorChecklistYRDC()
        {
            int intCodRdc = Datos.GuardarNuevaRDC();
            // Nro_Check is a fixed 1, not a key from a saved checklist. After the second Insert,
            // one row must remain, with Rspta10 equal to 3.
            BEContenidoRDC oBE = new BEContenidoRDC { Nro_Check = 1, Cod_RDC = intCodRdc, Rspta1 = 1, Rspta10 = 2, Estado = 1 };

            DAContenidoRDC.Insert(oBE);
            oBE.Rspta10 = 3;
            DAContenidoRDC.Insert(oBE);

            Assert.Equal(3, DAContenidoRDC.ObtenerContenidoRDCPorCodRDC(intCodRdc).Rows.Cast<DataRow>().Single()["Rspta10"]);
            // DARDC reads the same content by Cod_RDC, and Rspta1 is still 1 after the second
            // insert.
            Assert.Equal(1, DARDC.ObtenerContenidoRDCPorCodRDC(intCodRdc).Rows[0]["Rspta1"]);
            Assert.Single(DARDC.ObtenerTodosContenidoRDCQA(intCodRdc).Rows);
        }
    }
}
