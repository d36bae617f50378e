/*
 * Checks UsuarioDA, PerfilDA and CommonDA: user and profile upkeep, login and password rules, the
 * menu links of a profile, name checks, and the ubigeo and exchange-rate lists. Parallel runs are
 * turned off for the whole assembly, so these tests and those of the other classes run one after
 * another.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using DA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DA.Tests
{
    public class SeguridadTests
    {
        /// <summary>
        /// No test creates these menus; the menu test links them to a profile by these fixed ids.
        /// </summary>
        private static readonly Guid MenuSeguridad = new Guid("8d1f0a10-0001-4000-8000-000000000001");
        private static readonly Guid MenuUsuarios = new Guid("8d1f0a10-0001-4000-8000-000000000002");

        [Fact]
        public void Usuarios_SeInsertanActualizanListanYEliminan()
        {
            Perfil oPerfil = Datos.NuevoPerfil();
            Usuario oUsuario = Datos.NuevoUsuario(oPerfil.PerfilId);

            oUsuario.Email = "nuevo@x.pe";
            // InsertarUsuario with UsuarioId set is expected to update that user. One row still
            // matches the name, and it now carries the new Email.
            UsuarioDA.InsertarUsuario(oUsuario);
            Assert.Single(UsuarioDA.ObtenerUsuarios(oUsuario.Nombres).Rows);
            Assert.Equal("nuevo@x.pe", UsuarioDA.ObtenerDetalleUsuario(oUsuario.UsuarioId).Rows[0]["Email"]);
            Assert.Equal(oUsuario.Login, UsuarioDA.ObtenerUsuariosXPerfilId(oPerfil.PerfilId).Rows[0]["Login"]);

            UsuarioDA.EliminarUsuario(oUsuario.UsuarioId);
            Assert.Empty(UsuarioDA.ObtenerDetalleUsuario(oUsuario.UsuarioId).Rows);
        }

        [Fact]
        public void Login_SoloConClaveCorrecta_YClaveSeCambiaSoloConLaAntigua()
        {
            Usuario oUsuario = Datos.NuevoUsuario(Datos.NuevoPerfil().PerfilId);

            // Only the right password logs in; a wrong one gives an empty first table rather than
            // an error.
            Assert.Single(UsuarioDA.ValidarUsuario(oUsuario.Login, "clave").Tables[0].Rows);
            Assert.Empty(UsuarioDA.ValidarUsuario(oUsuario.Login, "otra").Tables[0].Rows);

            // With a wrong old password, nothing changes and no exception is expected.
            UsuarioDA.ActualizarPassword(oUsuario.Login, "nueva", "equivocada");
            Assert.Equal("clave", UsuarioDA.RecuperarPassword(oUsuario.Login).Rows[0]["Password"]);

            UsuarioDA.ActualizarPassword(oUsuario.Login, "nueva", "clave");
            // The row from RecuperarPassword carries both the Password and the Email of the user.
            DataRow dr = UsuarioDA.RecuperarPassword(oUsuario.Login).Rows[0];
            Assert.Equal("nueva", dr["Password"]);
            Assert.Equal(oUsuario.Email, dr["Email"]);
        }

        [Fact]
        public void Login_UsuarioInactivo_NoEntra()
        {
            Usuario oUsuario = Datos.NuevoUsuario(Datos.NuevoPerfil().PerfilId);
            oUsuario.Estado = false;
            // Resaving with Estado false is enough to stop the right password from logging in.
            UsuarioDA.InsertarUsuario(oUsuario);

            Assert.Empty(UsuarioDA.ValidarUsuario(oUsuario.Login, "clave").Tables[0].Rows);
        }

        [Fact]
        public void Perfiles_SeInsertanActualizanYEliminanSoloSinUsuarios()
        {
            Perfil oPerfil = Datos.NuevoPerfil();
            oPerfil.Descripcion = "cambiada";
            // A second InsertarPerfil with the same PerfilId updates the profile, as the Single
            // lookup by name confirms.
            PerfilDA.InsertarPerfil(oPerfil);
            Assert.Equal("cambiada", PerfilDA.ObtenerPerfiles(oPerfil.Nombres).Rows.Cast<DataRow>().Single()["Descripcion"]);
            // EliminarPerfil returns 1 after it deletes the profile. It returns 0 while a user
            // still points to the profile, and the profile then stays.
            Assert.Equal(1, PerfilDA.EliminarPerfil(oPerfil.PerfilId));
            Assert.Empty(PerfilDA.ObtenerPerfiles(oPerfil.Nombres).Rows);

            Perfil oEnUso = Datos.NuevoPerfil();
            Datos.NuevoUsuario(oEnUso.PerfilId);
            Assert.Equal(0, PerfilDA.EliminarPerfil(oEnUso.PerfilId));
            Assert.Single(PerfilDA.ObtenerPerfiles(oEnUso.Nombres).Rows);
        }

        [Fact]
        public void Menus_SeVinculanYDesvinculanDelPerfil()
        {
            Guid uidPerfilId = Datos.NuevoPerfil().PerfilId;
            // Counting before linking lets the test require exactly two fewer available menus
            // afterwards.
            int intDisponibles = PerfilDA.ObtenerMenuDisponibleXPerfilId(uidPerfilId).Rows.Count;

            PerfilDA.InsertarPerfilUsuario(uidPerfilId, MenuSeguridad);
            PerfilDA.InsertarPerfilUsuario(uidPerfilId, MenuUsuarios);
            Assert.Equal(2, PerfilDA.ObtenerMenuXPerfilId(uidPerfilId).Tables[0].Rows.Count);
            Assert.Equal(intDisponibles - 2, PerfilDA.ObtenerMenuDisponibleXPerfilId(uidPerfilId).Rows.Count);
            // Of the two linked menus, ObtenerMenuPrincipal returns only MenuSeguridad.
            Assert.Equal(MenuSeguridad, PerfilDA.ObtenerMenuPrincipal(uidPerfilId).Rows.Cast<DataRow>().Single()["MenuId"]);

            PerfilDA.EliminarPerfilUsuario(uidPerfilId, MenuUsuarios);
            Assert.Equal(MenuSeguridad, PerfilDA.ObtenerMenuXPerfilId(uidPerfilId).Tables[0].Rows.Cast<DataRow>().Single()["MenuId"]);
        }

        [Fact]
        public void ValidarNombre_FalsoSoloSiOtroLoTiene()
        {
            Perfil oPerfil = Datos.NuevoPerfil();
            Usuario oUsuario = Datos.NuevoUsuario(oPerfil.PerfilId);

            // ValidarNombre is false when another record already has the name: a new Guid with an
            // existing profile name, or UsuarioId 0 with an existing login. It is true for the
            // record's own id and for an unused name.
            Assert.False(CommonDA.ValidarNombre(Guid.NewGuid(), 0, oPerfil.Nombres, "Perfil"));
            Assert.True(CommonDA.ValidarNombre(oPerfil.PerfilId, 0, oPerfil.Nombres, "Perfil"));
            Assert.False(CommonDA.ValidarNombre(Guid.Empty, 0, oUsuario.Login, "Usuario"));
            Assert.True(CommonDA.ValidarNombre(Guid.Empty, oUsuario.UsuarioId, oUsuario.Login, "Usuario"));
            Assert.True(CommonDA.ValidarNombre(Guid.Empty, 0, "Libre " + Guid.NewGuid(), "Perfil"));
        }

        [Fact]
        public void Ubigeo_YTiposDeCambio()
        {
            // Relies on rows already present: the department Lima, its province Lima and the
            // district Miraflores. Single fails if a name is missing or repeated.
            DataRow drLima = CommonDA.ObtenerDepartamentos().Rows.Cast<DataRow>().Single(dr => (string)dr["Nombre"] == "Lima");
            DataRow drProvincia = CommonDA.ObtenerProvincias((Guid)drLima["DepartamentoId"]).Rows.Cast<DataRow>().Single(dr => (string)dr["Nombre"] == "Lima");
            Assert.Contains(CommonDA.ObtenerDistritos((Guid)drProvincia["ProvinciaId"]).Rows.Cast<DataRow>(), dr => (string)dr["Nombre"] == "Miraflores");

            // Every row returned for Euro must carry Moneda Euro.
            Assert.All(CommonDA.ObtenerTodosTipoCambios("Euro").Rows.Cast<DataRow>(), dr => Assert.Equal("Euro", dr["Moneda"]));
            Assert.True(CommonDA.ObtenerTodosTipoCambios("").Rows.Count > CommonDA.ObtenerTodosTipoCambios("Euro").Rows.Count);
        }
    }
}
