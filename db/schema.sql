-- Tables, reference rows and one procedure per name that the DA files call.
-- Each procedure declares exactly the parameters that its DA method sends, under the same names;
-- columns are qualified with a table alias, since a parameter shadows a column of the same name.

-- ---------------------------------------------------------------- security and lookups

CREATE TABLE Perfil (
    PerfilId CHAR(36) PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    Descripcion VARCHAR(250),
    LogUsuarioId INT
);

CREATE TABLE Usuario (
    UsuarioId INT AUTO_INCREMENT PRIMARY KEY,
    Nombres VARCHAR(150) NOT NULL,
    Login VARCHAR(50) NOT NULL UNIQUE,
    Email VARCHAR(150),
    Password VARCHAR(100) NOT NULL,
    PerfilId CHAR(36) NOT NULL REFERENCES Perfil (PerfilId),
    LogUsuarioId INT,
    Estado BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE Menu (
    MenuId CHAR(36) PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    Url VARCHAR(200),
    PadreId CHAR(36) REFERENCES Menu (MenuId),
    Orden INT NOT NULL
);

CREATE TABLE PerfilMenu (
    PerfilId CHAR(36) NOT NULL REFERENCES Perfil (PerfilId),
    MenuId CHAR(36) NOT NULL REFERENCES Menu (MenuId),
    PRIMARY KEY (PerfilId, MenuId)
);

CREATE TABLE Departamento (
    DepartamentoId CHAR(36) PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL
);

CREATE TABLE Provincia (
    ProvinciaId CHAR(36) PRIMARY KEY,
    DepartamentoId CHAR(36) NOT NULL REFERENCES Departamento (DepartamentoId),
    Nombre VARCHAR(100) NOT NULL
);

CREATE TABLE Distrito (
    DistritoId CHAR(36) PRIMARY KEY,
    ProvinciaId CHAR(36) NOT NULL REFERENCES Provincia (ProvinciaId),
    Nombre VARCHAR(100) NOT NULL
);

CREATE TABLE TipoCambio (
    Cod_TipoCambio INT AUTO_INCREMENT PRIMARY KEY,
    Fecha DATE NOT NULL,
    Moneda VARCHAR(50) NOT NULL,
    Compra DECIMAL(10, 4) NOT NULL,
    Venta DECIMAL(10, 4) NOT NULL
);

INSERT INTO Menu (MenuId, Nombre, Url, PadreId, Orden) VALUES
    ('8d1f0a10-0001-4000-8000-000000000001', 'Seguridad', NULL, NULL, 1),
    ('8d1f0a10-0001-4000-8000-000000000002', 'Usuarios', 'Usuarios.aspx', '8d1f0a10-0001-4000-8000-000000000001', 2),
    ('8d1f0a10-0001-4000-8000-000000000003', 'Perfiles', 'Perfiles.aspx', '8d1f0a10-0001-4000-8000-000000000001', 3),
    ('8d1f0a10-0001-4000-8000-000000000004', 'Solicitudes', 'Solicitudes.aspx', NULL, 4),
    ('8d1f0a10-0001-4000-8000-000000000005', 'RDC', 'RDC.aspx', NULL, 5),
    ('8d1f0a10-0001-4000-8000-000000000006', 'QA', 'PlanPrueba.aspx', NULL, 6);

INSERT INTO Departamento (DepartamentoId, Nombre) VALUES
    ('5a7c0d20-0001-4000-8000-000000000001', 'Lima'),
    ('5a7c0d20-0001-4000-8000-000000000002', 'Arequipa'),
    ('5a7c0d20-0001-4000-8000-000000000003', 'Cusco');

INSERT INTO Provincia (ProvinciaId, DepartamentoId, Nombre) VALUES
    ('5a7c0d20-0002-4000-8000-000000000001', '5a7c0d20-0001-4000-8000-000000000001', 'Lima'),
    ('5a7c0d20-0002-4000-8000-000000000002', '5a7c0d20-0001-4000-8000-000000000001', 'Huaral'),
    ('5a7c0d20-0002-4000-8000-000000000003', '5a7c0d20-0001-4000-8000-000000000001', 'Cañete'),
    ('5a7c0d20-0002-4000-8000-000000000004', '5a7c0d20-0001-4000-8000-000000000002', 'Arequipa'),
    ('5a7c0d20-0002-4000-8000-000000000005', '5a7c0d20-0001-4000-8000-000000000002', 'Camaná'),
    ('5a7c0d20-0002-4000-8000-000000000006', '5a7c0d20-0001-4000-8000-000000000003', 'Cusco'),
    ('5a7c0d20-0002-4000-8000-000000000007', '5a7c0d20-0001-4000-8000-000000000003', 'Urubamba');

INSERT INTO Distrito (DistritoId, ProvinciaId, Nombre) VALUES
    ('5a7c0d20-0003-4000-8000-000000000001', '5a7c0d20-0002-4000-8000-000000000001', 'Miraflores'),
    ('5a7c0d20-0003-4000-8000-000000000002', '5a7c0d20-0002-4000-8000-000000000001', 'San Isidro'),
    ('5a7c0d20-0003-4000-8000-000000000003', '5a7c0d20-0002-4000-8000-000000000001', 'Surco'),
    ('5a7c0d20-0003-4000-8000-000000000004', '5a7c0d20-0002-4000-8000-000000000004', 'Cayma'),
    ('5a7c0d20-0003-4000-8000-000000000005', '5a7c0d20-0002-4000-8000-000000000004', 'Yanahuara'),
    ('5a7c0d20-0003-4000-8000-000000000006', '5a7c0d20-0002-4000-8000-000000000006', 'Wanchaq'),
    ('5a7c0d20-0003-4000-8000-000000000007', '5a7c0d20-0002-4000-8000-000000000007', 'Ollantaytambo');

INSERT INTO TipoCambio (Fecha, Moneda, Compra, Venta) VALUES
    ('2026-12-01', 'Dolar', 3.7350, 3.7420),
    ('2026-12-01', 'Euro', 3.9510, 4.0620),
    ('2026-12-02', 'Dolar', 3.7380, 3.7460),
    ('2026-12-02', 'Euro', 3.9580, 4.0700);

DELIMITER //

CREATE PROCEDURE InsertarUsuario(UsuarioId INT, Nombres VARCHAR(150), Login VARCHAR(50), Email VARCHAR(150),
    Password VARCHAR(100), PerfilId CHAR(36), LogUsuarioId INT, Estado BOOLEAN)
BEGIN
    IF UsuarioId = 0 THEN
        INSERT INTO Usuario (Nombres, Login, Email, Password, PerfilId, LogUsuarioId, Estado)
        VALUES (Nombres, Login, Email, Password, PerfilId, LogUsuarioId, Estado);
    ELSE
        UPDATE Usuario u SET u.Nombres = Nombres, u.Login = Login, u.Email = Email, u.Password = Password,
            u.PerfilId = PerfilId, u.LogUsuarioId = LogUsuarioId, u.Estado = Estado
        WHERE u.UsuarioId = UsuarioId;
    END IF;
END //

CREATE PROCEDURE EliminarUsuario(UsuarioId INT)
BEGIN
    DELETE u FROM Usuario u WHERE u.UsuarioId = UsuarioId;
END //

CREATE PROCEDURE ObtenerUsuarios(Nombre VARCHAR(150))
BEGIN
    SELECT u.UsuarioId, u.Nombres, u.Login, u.Email, u.PerfilId, p.Nombre AS Perfil, u.Estado
    FROM Usuario u JOIN Perfil p ON p.PerfilId = u.PerfilId
    WHERE u.Nombres LIKE CONCAT('%', COALESCE(Nombre, ''), '%')
    ORDER BY u.Nombres;
END //

CREATE PROCEDURE ObtenerUsuariosXPerfilId(PerfilId CHAR(36))
BEGIN
    SELECT u.UsuarioId, u.Nombres, u.Login, u.Email, u.Estado
    FROM Usuario u WHERE u.PerfilId = PerfilId ORDER BY u.Nombres;
END //

CREATE PROCEDURE ObtenerDetalleUsuario(UsuarioId INT)
BEGIN
    SELECT u.UsuarioId, u.Nombres, u.Login, u.Email, u.Password, u.PerfilId, p.Nombre AS Perfil, u.Estado
    FROM Usuario u JOIN Perfil p ON p.PerfilId = u.PerfilId
    WHERE u.UsuarioId = UsuarioId;
END //

-- The active user whose login and password match; no row otherwise.
CREATE PROCEDURE ValidarUsuario(Login VARCHAR(50), Password VARCHAR(100))
BEGIN
    SELECT u.UsuarioId, u.Nombres, u.Login, u.Email, u.PerfilId, p.Nombre AS Perfil
    FROM Usuario u JOIN Perfil p ON p.PerfilId = u.PerfilId
    WHERE u.Login = Login AND u.Password = Password AND u.Estado;
END //

-- Changes the password only when the old one matches.
CREATE PROCEDURE ActualizarPassword(Login VARCHAR(50), PasswordNuevo VARCHAR(100), PasswordAntiguo VARCHAR(100))
BEGIN
    UPDATE Usuario u SET u.Password = PasswordNuevo
    WHERE u.Login = Login AND u.Password = PasswordAntiguo;
END //

CREATE PROCEDURE RecuperarPassword(Login VARCHAR(50))
BEGIN
    SELECT u.Email, u.Password FROM Usuario u WHERE u.Login = Login;
END //

CREATE PROCEDURE InsertarPerfil(PerfilId CHAR(36), Nombre VARCHAR(100), Descripcion VARCHAR(250), LogUsuarioId INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Perfil p WHERE p.PerfilId = PerfilId) THEN
        UPDATE Perfil p SET p.Nombre = Nombre, p.Descripcion = Descripcion, p.LogUsuarioId = LogUsuarioId
        WHERE p.PerfilId = PerfilId;
    ELSE
        INSERT INTO Perfil (PerfilId, Nombre, Descripcion, LogUsuarioId)
        VALUES (PerfilId, Nombre, Descripcion, LogUsuarioId);
    END IF;
END //

-- Deletes nothing while a user holds the profile; selects how many profiles it deleted.
CREATE PROCEDURE EliminarPerfil(PerfilId CHAR(36))
BEGIN
    IF EXISTS (SELECT 1 FROM Usuario u WHERE u.PerfilId = PerfilId) THEN
        SELECT 0;
    ELSE
        DELETE pm FROM PerfilMenu pm WHERE pm.PerfilId = PerfilId;
        DELETE p FROM Perfil p WHERE p.PerfilId = PerfilId;
        SELECT ROW_COUNT();
    END IF;
END //

CREATE PROCEDURE ObtenerPerfiles(Nombre VARCHAR(100))
BEGIN
    SELECT p.PerfilId, p.Nombre, p.Descripcion FROM Perfil p
    WHERE p.Nombre LIKE CONCAT('%', COALESCE(Nombre, ''), '%') ORDER BY p.Nombre;
END //

CREATE PROCEDURE ObtenerMenuXPerfilId(PerfilId CHAR(36))
BEGIN
    SELECT m.MenuId, m.Nombre, m.Url, m.PadreId FROM Menu m
    JOIN PerfilMenu pm ON pm.MenuId = m.MenuId
    WHERE pm.PerfilId = PerfilId ORDER BY m.Orden;
END //

CREATE PROCEDURE ObtenerMenuDisponibleXPerfilId(PerfilId CHAR(36))
BEGIN
    SELECT m.MenuId, m.Nombre, m.Url, m.PadreId FROM Menu m
    WHERE NOT EXISTS (SELECT 1 FROM PerfilMenu pm WHERE pm.MenuId = m.MenuId AND pm.PerfilId = PerfilId)
    ORDER BY m.Orden;
END //

CREATE PROCEDURE InsertarPerfilUsuario(PerfilId CHAR(36), MenuId CHAR(36))
BEGIN
    INSERT IGNORE INTO PerfilMenu (PerfilId, MenuId) VALUES (PerfilId, MenuId);
END //

CREATE PROCEDURE EliminarPerfilUsuario(PerfilId CHAR(36), MenuId CHAR(36))
BEGIN
    DELETE pm FROM PerfilMenu pm WHERE pm.PerfilId = PerfilId AND pm.MenuId = MenuId;
END //

CREATE PROCEDURE ObtenerMenuPrincipal(PerfilId CHAR(36))
BEGIN
    SELECT m.MenuId, m.Nombre, m.Url FROM Menu m
    JOIN PerfilMenu pm ON pm.MenuId = m.MenuId
    WHERE pm.PerfilId = PerfilId AND m.PadreId IS NULL ORDER BY m.Orden;
END //

-- IsValid is false when another profile (Tipo 'Perfil', other than Id) or another user (Tipo 'Usuario',
-- other than IdUsuario, by login or names) already has the name.
CREATE PROCEDURE ValidarNombre(Id CHAR(36), IdUsuario INT, Nombre VARCHAR(150), Tipo VARCHAR(20), OUT IsValid BOOLEAN)
BEGIN
    IF Tipo = 'Perfil' THEN
        SET IsValid = NOT EXISTS (SELECT 1 FROM Perfil p WHERE p.Nombre = Nombre AND p.PerfilId <> Id);
    ELSEIF Tipo = 'Usuario' THEN
        SET IsValid = NOT EXISTS (SELECT 1 FROM Usuario u
            WHERE (u.Login = Nombre OR u.Nombres = Nombre) AND u.UsuarioId <> IdUsuario);
    ELSE
        SET IsValid = TRUE;
    END IF;
END //

CREATE PROCEDURE ObtenerDepartamentos()
BEGIN
    SELECT d.DepartamentoId, d.Nombre FROM Departamento d ORDER BY d.Nombre;
END //

CREATE PROCEDURE ObtenerProvincias(DepartamentoId CHAR(36))
BEGIN
    SELECT p.ProvinciaId, p.Nombre FROM Provincia p WHERE p.DepartamentoId = DepartamentoId ORDER BY p.Nombre;
END //

CREATE PROCEDURE ObtenerDistritos(ProvinciaId CHAR(36))
BEGIN
    SELECT d.DistritoId, d.Nombre FROM Distrito d WHERE d.ProvinciaId = ProvinciaId ORDER BY d.Nombre;
END //

CREATE PROCEDURE sp_ObtenerTodosTipoCambios(criterio VARCHAR(50))
BEGIN
    SELECT t.Cod_TipoCambio, t.Fecha, t.Moneda, t.Compra, t.Venta FROM TipoCambio t
    WHERE t.Moneda LIKE CONCAT('%', COALESCE(criterio, ''), '%') ORDER BY t.Fecha, t.Moneda;
END //

DELIMITER ;

-- ---------------------------------------------------------------- requests, schedules and sources

CREATE TABLE Solicitud (
    Cod_Sol INT AUTO_INCREMENT PRIMARY KEY,
    Fec_Cam DATETIME,
    Fec_Sol DATETIME,
    Desc_Cam TEXT,
    Mot_Cam TEXT,
    Est_Sol INT NOT NULL,
    Cod_CCNN INT,
    Motivo TEXT,
    Dias_Desa INT,
    Ini_Desa DATETIME,
    Fin_Desa DATETIME,
    Ini_Doc DATETIME,
    Fin_Doc DATETIME,
    Fec_Env_QA DATETIME,
    Esp_Tec_Desa TEXT,
    Espec_Tecnicas TEXT,
    Cod_Desa INT,
    Cod_JQA INT,
    usuario_creacion INT,
    usuario_modificacion INT,
    fecha_creacion DATETIME DEFAULT CURRENT_TIMESTAMP,
    fecha_modificacion DATETIME
);

CREATE TABLE Capacity (
    Cod_Capacity INT AUTO_INCREMENT PRIMARY KEY,
    Cod_Solicitud INT NOT NULL,
    Cod_AQA INT,
    Total_Dias INT,
    Fec_MaxRDC DATETIME,
    Fec_Ini_Amb DATETIME,
    Fec_Fin_Amb DATETIME,
    Fec_Ini_Pqa DATETIME,
    Fec_Fin_Pqa DATETIME,
    Fec_Ini_Pusu DATETIME,
    Fec_Fin_Pusu DATETIME,
    Fec_Ini_pp DATETIME,
    Fec_Fin_pp DATETIME,
    Estado INT,
    usuario_creacion INT,
    usuario_modificacion INT
);

CREATE TABLE Gantt (
    Cod_Gant INT AUTO_INCREMENT PRIMARY KEY,
    Cod_Sol INT NOT NULL,
    Ini_Desa DATETIME,
    Fin_Desa DATETIME,
    Ini_Doc DATETIME,
    Fin_Doc DATETIME,
    Fec_Env_QA DATETIME,
    Total_Desa INT,
    Ini_Hab_Qa DATETIME,
    Fin_Hab_QA DATETIME,
    Ini_Pru_QA DATETIME,
    Fin_Pru_QA DATETIME,
    Ini_Pru_Usu DATETIME,
    Fin_Pru_Usu DATETIME,
    Total_QA INT,
    Ini_PP DATETIME,
    Fin_PP DATETIME,
    usuario_creacion INT,
    usuario_modificacion INT
);

CREATE TABLE Fuente (
    Cod_Fue INT AUTO_INCREMENT PRIMARY KEY,
    Nom_Fue VARCHAR(200) NOT NULL,
    Tipo_Fue VARCHAR(50),
    Ext_Fue VARCHAR(20),
    Nro_Version INT,
    Fec_Ejec DATETIME,
    Fec_Pase DATETIME,
    Ruta_Destino VARCHAR(300),
    Est_Fue INT,
    Est_Prod INT
);

CREATE TABLE SolicitudFuente (
    Cod_SolFue INT AUTO_INCREMENT PRIMARY KEY,
    Cod_Sol INT NOT NULL,
    Serv_SolFue VARCHAR(100),
    Ruta_SolFue VARCHAR(300),
    Cod_Desa INT,
    Cod_ConCam INT,
    Est_Pedido INT,
    Est_SolFue INT
);

CREATE TABLE DetalleSolicitudFuente (
    Cod_SolFue INT NOT NULL,
    Cod_Fue INT NOT NULL,
    Est_FueSol INT,
    PRIMARY KEY (Cod_SolFue, Cod_Fue)
);

DELIMITER //

CREATE PROCEDURE sp_InsertarSolicitud(Cod_Sol INT, Fec_Cam DATETIME, Fec_Sol DATETIME, Desc_Cam TEXT, Mot_Cam TEXT,
    Est_Sol INT, Cod_CCNN INT, usuario_creacion INT, usuario_modificacion INT)
BEGIN
    IF Cod_Sol = 0 THEN
        INSERT INTO Solicitud (Fec_Cam, Fec_Sol, Desc_Cam, Mot_Cam, Est_Sol, Cod_CCNN, usuario_creacion, usuario_modificacion)
        VALUES (Fec_Cam, Fec_Sol, Desc_Cam, Mot_Cam, Est_Sol, Cod_CCNN, usuario_creacion, usuario_modificacion);
    ELSE
        UPDATE Solicitud s SET s.Fec_Cam = Fec_Cam, s.Fec_Sol = Fec_Sol, s.Desc_Cam = Desc_Cam, s.Mot_Cam = Mot_Cam,
            s.Est_Sol = Est_Sol, s.Cod_CCNN = Cod_CCNN, s.usuario_modificacion = usuario_modificacion,
            s.fecha_modificacion = NOW()
        WHERE s.Cod_Sol = Cod_Sol;
    END IF;
END //

CREATE PROCEDURE sp_ObtenerTodosSolicitud(SolicitudId INT, Est_Sol INT)
BEGIN
    SELECT s.* FROM Solicitud s
    WHERE (SolicitudId = 0 OR s.Cod_Sol = SolicitudId) AND (Est_Sol = 0 OR s.Est_Sol = Est_Sol)
    ORDER BY s.Cod_Sol;
END //

CREATE PROCEDURE sp_ObtenerUnoSolicitud(Cod_Sol INT)
BEGIN
    SELECT s.* FROM Solicitud s WHERE s.Cod_Sol = Cod_Sol;
END //

CREATE PROCEDURE sp_ActualizarEstadoSolicitud(Cod_Sol INT, Est_Sol INT)
BEGIN
    UPDATE Solicitud s SET s.Est_Sol = Est_Sol, s.fecha_modificacion = NOW() WHERE s.Cod_Sol = Cod_Sol;
END //

CREATE PROCEDURE sp_ActualizarMotivoSolicitud(CodSol INT, Estado INT, Motivo TEXT)
BEGIN
    UPDATE Solicitud s SET s.Est_Sol = Estado, s.Motivo = Motivo, s.fecha_modificacion = NOW() WHERE s.Cod_Sol = CodSol;
END //

-- The request as it is presented, with the names of the users in its roles.
CREATE PROCEDURE sp_ObtenerPresentarSolicitud(SolicitudId INT)
BEGIN
    SELECT s.*, cn.Nombres AS CCNN, de.Nombres AS Desarrollador, jq.Nombres AS JefeQA
    FROM Solicitud s
    LEFT JOIN Usuario cn ON cn.UsuarioId = s.Cod_CCNN
    LEFT JOIN Usuario de ON de.UsuarioId = s.Cod_Desa
    LEFT JOIN Usuario jq ON jq.UsuarioId = s.Cod_JQA
    WHERE SolicitudId = 0 OR s.Cod_Sol = SolicitudId
    ORDER BY s.Cod_Sol;
END //

CREATE PROCEDURE sp_AsignarTiempoDesarrollo(Cod_Sol INT, Dias_Desa INT, Ini_Desa DATETIME, Fin_Desa DATETIME,
    Ini_Doc DATETIME, Fin_Doc DATETIME, Fec_Env_QA DATETIME, Esp_Tec_Desa TEXT)
BEGIN
    UPDATE Solicitud s SET s.Dias_Desa = Dias_Desa, s.Ini_Desa = Ini_Desa, s.Fin_Desa = Fin_Desa, s.Ini_Doc = Ini_Doc,
        s.Fin_Doc = Fin_Doc, s.Fec_Env_QA = Fec_Env_QA, s.Esp_Tec_Desa = Esp_Tec_Desa, s.fecha_modificacion = NOW()
    WHERE s.Cod_Sol = Cod_Sol;
END //

CREATE PROCEDURE sp_ActualizarTiempoDesarrollo(CodSol INT, Estado INT, EspecTecnicas TEXT, CodDesa INT)
BEGIN
    UPDATE Solicitud s SET s.Est_Sol = Estado, s.Espec_Tecnicas = EspecTecnicas, s.Cod_Desa = CodDesa,
        s.fecha_modificacion = NOW()
    WHERE s.Cod_Sol = CodSol;
END //

CREATE PROCEDURE sp_ActualizarTiempoQA(CodSol INT, JefeQA INT, Estado INT)
BEGIN
    UPDATE Solicitud s SET s.Cod_JQA = JefeQA, s.Est_Sol = Estado, s.fecha_modificacion = NOW() WHERE s.Cod_Sol = CodSol;
END //

CREATE PROCEDURE sp_InsertarCapacity(Cod_Capacity INT, Cod_Solicitud INT, Cod_AQA INT, Total_Dias INT,
    Fec_MaxRDC DATETIME, Fec_Ini_Amb DATETIME, Fec_Fin_Amb DATETIME, Fec_Ini_Pqa DATETIME, Fec_Fin_Pqa DATETIME,
    Fec_Ini_Pusu DATETIME, Fec_Fin_Pusu DATETIME, Fec_Ini_pp DATETIME, Fec_Fin_pp DATETIME, Estado INT,
    usuario_creacion INT, usuario_modificacion INT)
BEGIN
    IF Cod_Capacity = 0 THEN
        INSERT INTO Capacity (Cod_Solicitud, Cod_AQA, Total_Dias, Fec_MaxRDC, Fec_Ini_Amb, Fec_Fin_Amb, Fec_Ini_Pqa,
            Fec_Fin_Pqa, Fec_Ini_Pusu, Fec_Fin_Pusu, Fec_Ini_pp, Fec_Fin_pp, Estado, usuario_creacion, usuario_modificacion)
        VALUES (Cod_Solicitud, Cod_AQA, Total_Dias, Fec_MaxRDC, Fec_Ini_Amb, Fec_Fin_Amb, Fec_Ini_Pqa,
            Fec_Fin_Pqa, Fec_Ini_Pusu, Fec_Fin_Pusu, Fec_Ini_pp, Fec_Fin_pp, Estado, usuario_creacion, usuario_modificacion);
    ELSE
        UPDATE Capacity c SET c.Cod_Solicitud = Cod_Solicitud, c.Cod_AQA = Cod_AQA, c.Total_Dias = Total_Dias,
            c.Fec_MaxRDC = Fec_MaxRDC, c.Fec_Ini_Amb = Fec_Ini_Amb, c.Fec_Fin_Amb = Fec_Fin_Amb,
            c.Fec_Ini_Pqa = Fec_Ini_Pqa, c.Fec_Fin_Pqa = Fec_Fin_Pqa, c.Fec_Ini_Pusu = Fec_Ini_Pusu,
            c.Fec_Fin_Pusu = Fec_Fin_Pusu, c.Fec_Ini_pp = Fec_Ini_pp, c.Fec_Fin_pp = Fec_Fin_pp, c.Estado = Estado,
            c.usuario_modificacion = usuario_modificacion
        WHERE c.Cod_Capacity = Cod_Capacity;
    END IF;
END //

CREATE PROCEDURE sp_ObtenerTodosCapacity(criterio INT)
BEGIN
    SELECT c.* FROM Capacity c WHERE criterio = 0 OR c.Cod_Solicitud = criterio ORDER BY c.Cod_Capacity;
END //

CREATE PROCEDURE sp_ObtenerUnoCapacity(Cod_Capacity INT)
BEGIN
    SELECT c.* FROM Capacity c WHERE c.Cod_Capacity = Cod_Capacity;
END //

CREATE PROCEDURE sp_ObtenerCapacityXSolicitudID(Cod_Sol INT)
BEGIN
    SELECT c.* FROM Capacity c WHERE c.Cod_Solicitud = Cod_Sol ORDER BY c.Cod_Capacity;
END //

CREATE PROCEDURE sp_InsertarGantt(Cod_Gant INT, Cod_Sol INT, Ini_Desa DATETIME, Fin_Desa DATETIME, Ini_Doc DATETIME,
    Fin_Doc DATETIME, Fec_Env_QA DATETIME, Total_Desa INT, Ini_Hab_Qa DATETIME, Fin_Hab_QA DATETIME,
    Ini_Pru_QA DATETIME, Fin_Pru_QA DATETIME, Ini_Pru_Usu DATETIME, Fin_Pru_Usu DATETIME, Total_QA INT,
    Ini_PP DATETIME, Fin_PP DATETIME, usuario_creacion INT, usuario_modificacion INT)
BEGIN
    IF Cod_Gant = 0 THEN
        INSERT INTO Gantt (Cod_Sol, Ini_Desa, Fin_Desa, Ini_Doc, Fin_Doc, Fec_Env_QA, Total_Desa, Ini_Hab_Qa, Fin_Hab_QA,
            Ini_Pru_QA, Fin_Pru_QA, Ini_Pru_Usu, Fin_Pru_Usu, Total_QA, Ini_PP, Fin_PP, usuario_creacion, usuario_modificacion)
        VALUES (Cod_Sol, Ini_Desa, Fin_Desa, Ini_Doc, Fin_Doc, Fec_Env_QA, Total_Desa, Ini_Hab_Qa, Fin_Hab_QA,
            Ini_Pru_QA, Fin_Pru_QA, Ini_Pru_Usu, Fin_Pru_Usu, Total_QA, Ini_PP, Fin_PP, usuario_creacion, usuario_modificacion);
    ELSE
        UPDATE Gantt g SET g.Cod_Sol = Cod_Sol, g.Ini_Desa = Ini_Desa, g.Fin_Desa = Fin_Desa, g.Ini_Doc = Ini_Doc,
            g.Fin_Doc = Fin_Doc, g.Fec_Env_QA = Fec_Env_QA, g.Total_Desa = Total_Desa, g.Ini_Hab_Qa = Ini_Hab_Qa,
            g.Fin_Hab_QA = Fin_Hab_QA, g.Ini_Pru_QA = Ini_Pru_QA, g.Fin_Pru_QA = Fin_Pru_QA,
            g.Ini_Pru_Usu = Ini_Pru_Usu, g.Fin_Pru_Usu = Fin_Pru_Usu, g.Total_QA = Total_QA, g.Ini_PP = Ini_PP,
            g.Fin_PP = Fin_PP, g.usuario_modificacion = usuario_modificacion
        WHERE g.Cod_Gant = Cod_Gant;
    END IF;
END //

CREATE PROCEDURE sp_ObtenerTodosGantt()
BEGIN
    SELECT g.* FROM Gantt g ORDER BY g.Cod_Gant;
END //

CREATE PROCEDURE sp_ObtenerUnoGantt(Cod_Gant INT)
BEGIN
    SELECT g.* FROM Gantt g WHERE g.Cod_Gant = Cod_Gant;
END //

CREATE PROCEDURE sp_insertFuente(Nom_Fue VARCHAR(200), Tipo_Fue VARCHAR(50), Ext_Fue VARCHAR(20), Nro_Version INT,
    Fec_Ejec DATETIME, Fec_Pase DATETIME, Ruta_Destino VARCHAR(300), Est_Fue INT, Est_Prod INT)
BEGIN
    INSERT INTO Fuente (Nom_Fue, Tipo_Fue, Ext_Fue, Nro_Version, Fec_Ejec, Fec_Pase, Ruta_Destino, Est_Fue, Est_Prod)
    VALUES (Nom_Fue, Tipo_Fue, Ext_Fue, Nro_Version, Fec_Ejec, Fec_Pase, Ruta_Destino, Est_Fue, Est_Prod);
END //

CREATE PROCEDURE sp_updateFuente(Cod_Fue INT, Nom_Fue VARCHAR(200), Tipo_Fue VARCHAR(50), Ext_Fue VARCHAR(20),
    Nro_Version INT, Fec_Ejec DATETIME, Fec_Pase DATETIME, Ruta_Destino VARCHAR(300), Est_Fue INT, Est_Prod INT)
BEGIN
    UPDATE Fuente f SET f.Nom_Fue = Nom_Fue, f.Tipo_Fue = Tipo_Fue, f.Ext_Fue = Ext_Fue, f.Nro_Version = Nro_Version,
        f.Fec_Ejec = Fec_Ejec, f.Fec_Pase = Fec_Pase, f.Ruta_Destino = Ruta_Destino, f.Est_Fue = Est_Fue,
        f.Est_Prod = Est_Prod
    WHERE f.Cod_Fue = Cod_Fue;
END //

CREATE PROCEDURE sp_deleteFuente(Cod_Fue INT)
BEGIN
    DELETE f FROM Fuente f WHERE f.Cod_Fue = Cod_Fue;
END //

CREATE PROCEDURE sp_ObtenerTodosFuente(criterio VARCHAR(200))
BEGIN
    SELECT f.* FROM Fuente f WHERE f.Nom_Fue LIKE CONCAT('%', COALESCE(criterio, ''), '%') ORDER BY f.Nom_Fue;
END //

CREATE PROCEDURE sp_ObtenerUnoFuente(Cod_Fue INT)
BEGIN
    SELECT f.* FROM Fuente f WHERE f.Cod_Fue = Cod_Fue;
END //

CREATE PROCEDURE sp_insertSolicitudFuente(Cod_Sol INT, Serv_SolFue VARCHAR(100), Ruta_SolFue VARCHAR(300), Cod_Desa INT,
    Cod_ConCam INT, Est_Pedido INT, Est_SolFue INT)
BEGIN
    INSERT INTO SolicitudFuente (Cod_Sol, Serv_SolFue, Ruta_SolFue, Cod_Desa, Cod_ConCam, Est_Pedido, Est_SolFue)
    VALUES (Cod_Sol, Serv_SolFue, Ruta_SolFue, Cod_Desa, Cod_ConCam, Est_Pedido, Est_SolFue);
END //

CREATE PROCEDURE sp_updateSolicitudFuente(Cod_SolFue INT, Serv_SolFue VARCHAR(100), Ruta_SolFue VARCHAR(300),
    Cod_Desa INT, Cod_ConCam INT, Est_Pedido INT, Est_SolFue INT)
BEGIN
    UPDATE SolicitudFuente sf SET sf.Serv_SolFue = Serv_SolFue, sf.Ruta_SolFue = Ruta_SolFue, sf.Cod_Desa = Cod_Desa,
        sf.Cod_ConCam = Cod_ConCam, sf.Est_Pedido = Est_Pedido, sf.Est_SolFue = Est_SolFue
    WHERE sf.Cod_SolFue = Cod_SolFue;
END //

-- The source request goes with its links to sources.
CREATE PROCEDURE sp_deleteSolicitudFuente(Cod_SolFue INT)
BEGIN
    DELETE d FROM DetalleSolicitudFuente d WHERE d.Cod_SolFue = Cod_SolFue;
    DELETE sf FROM SolicitudFuente sf WHERE sf.Cod_SolFue = Cod_SolFue;
END //

CREATE PROCEDURE sp_ObtenerTodosSolicitudFuente()
BEGIN
    SELECT sf.* FROM SolicitudFuente sf ORDER BY sf.Cod_SolFue;
END //

CREATE PROCEDURE sp_ObtenerUnoSolicitudFuente(Cod_SolFue INT)
BEGIN
    SELECT sf.* FROM SolicitudFuente sf WHERE sf.Cod_SolFue = Cod_SolFue;
END //

CREATE PROCEDURE sp_insertDetalleSolicitudFuente(Cod_SolFue INT, Cod_Fue INT, Est_FueSol INT)
BEGIN
    INSERT INTO DetalleSolicitudFuente (Cod_SolFue, Cod_Fue, Est_FueSol) VALUES (Cod_SolFue, Cod_Fue, Est_FueSol);
END //

CREATE PROCEDURE sp_updateDetalleSolicitudFuente(Cod_SolFue INT, Cod_Fue INT, Est_FueSol INT)
BEGIN
    UPDATE DetalleSolicitudFuente d SET d.Est_FueSol = Est_FueSol WHERE d.Cod_SolFue = Cod_SolFue AND d.Cod_Fue = Cod_Fue;
END //

-- Links are keyed by the pair; Est_FueSol is sent but does not pick the row.
CREATE PROCEDURE sp_deleteDetalleSolicitudFuente(Cod_SolFue INT, Cod_Fue INT, Est_FueSol INT)
BEGIN
    DELETE d FROM DetalleSolicitudFuente d WHERE d.Cod_SolFue = Cod_SolFue AND d.Cod_Fue = Cod_Fue;
END //

CREATE PROCEDURE sp_ObtenerTodosDetalleSolicitudFuente()
BEGIN
    SELECT d.Cod_SolFue, d.Cod_Fue, f.Nom_Fue, d.Est_FueSol FROM DetalleSolicitudFuente d
    LEFT JOIN Fuente f ON f.Cod_Fue = d.Cod_Fue ORDER BY d.Cod_SolFue, d.Cod_Fue;
END //

CREATE PROCEDURE sp_ObtenerUnoDetalleSolicitudFuente(Cod_SolFue INT, Cod_Fue INT, Est_FueSol INT)
BEGIN
    SELECT d.Cod_SolFue, d.Cod_Fue, f.Nom_Fue, d.Est_FueSol FROM DetalleSolicitudFuente d
    LEFT JOIN Fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE d.Cod_SolFue = Cod_SolFue AND d.Cod_Fue = Cod_Fue;
END //

DELIMITER ;

-- ---------------------------------------------------------------- change requests (RDC)

CREATE TABLE RDC (
    Cod_Rdc INT AUTO_INCREMENT PRIMARY KEY,
    Cod_Sol INT NOT NULL,
    Asunto_Rdc VARCHAR(300),
    Tip_Cam INT,
    Desc_Cam TEXT,
    Imp_Cam TEXT,
    Mot_Cam TEXT,
    Fec_Pase DATETIME,
    Cod_Cla INT,
    Cod_Sati INT,
    Cond_Prev TEXT,
    Cam_Cont_Oper TEXT,
    Cam_Dba TEXT,
    Cam_Sop_Tec TEXT,
    Cam_Ing_Sist TEXT,
    Act_Pos_Cam TEXT,
    Plan_Vue_Atras TEXT,
    Man_Tec TEXT,
    Man_Usu TEXT,
    Pru_Unit TEXT,
    Doc_Otro TEXT,
    Est_Rdc INT NOT NULL,
    Cod_CCNN INT,
    Cod_JP INT,
    Cod_JQA INT,
    Cod_Desa INT,
    Cod_AQA INT,
    Cod_Usu INT,
    NroIter INT,
    Motivo TEXT,
    Eval_CCNN TEXT,
    Eval_JP TEXT,
    Eval_JQA TEXT,
    Fec_Pase_Prod DATETIME,
    AConsiderar TEXT,
    usuario_creacion INT,
    usuario_modificacion INT,
    fecha_creacion DATETIME,
    fecha_modificacion DATETIME
);

CREATE TABLE DetalleRdc (
    Cod_Rdc INT NOT NULL,
    Cod_Fue INT NOT NULL,
    Version INT,
    Ruta_Origen VARCHAR(300),
    Fec_Fue DATETIME,
    Desc_Cam_Fue TEXT,
    PRIMARY KEY (Cod_Rdc, Cod_Fue)
);

CREATE TABLE ContenidoRDC (
    Nro_Check INT NOT NULL,
    Cod_RDC INT NOT NULL,
    Rspta1 INT, Rspta2 INT, Rspta3 INT, Rspta4 INT, Rspta5 INT,
    Rspta6 INT, Rspta7 INT, Rspta8 INT, Rspta9 INT, Rspta10 INT,
    Estado INT,
    usuario_creacion INT,
    usuario_modificacion INT,
    PRIMARY KEY (Nro_Check, Cod_RDC)
);

DELIMITER //

CREATE PROCEDURE sp_insertRDC(Cod_Rdc INT, Cod_Sol INT, Asunto_Rdc VARCHAR(300), Tip_Cam INT, Desc_Cam TEXT, Imp_Cam TEXT,
    Mot_Cam TEXT, Fec_Pase DATETIME, Cod_Cla INT, Cod_Sati INT, Cond_Prev TEXT, Cam_Cont_Oper TEXT, Cam_Dba TEXT,
    Cam_Sop_Tec TEXT, Cam_Ing_Sist TEXT, Act_Pos_Cam TEXT, Plan_Vue_Atras TEXT, Man_Tec TEXT, Man_Usu TEXT,
    Pru_Unit TEXT, Doc_Otro TEXT, Est_Rdc INT, Cod_CCNN INT, Cod_JP INT, Cod_JQA INT, Cod_Desa INT, Cod_AQA INT,
    Cod_Usu INT, NroIter INT, usuario_creacion INT, usuario_modificacion INT, fecha_creacion DATETIME,
    fecha_modificacion DATETIME)
BEGIN
    IF Cod_Rdc = 0 THEN
        INSERT INTO RDC (Cod_Sol, Asunto_Rdc, Tip_Cam, Desc_Cam, Imp_Cam, Mot_Cam, Fec_Pase, Cod_Cla, Cod_Sati, Cond_Prev,
            Cam_Cont_Oper, Cam_Dba, Cam_Sop_Tec, Cam_Ing_Sist, Act_Pos_Cam, Plan_Vue_Atras, Man_Tec, Man_Usu, Pru_Unit,
            Doc_Otro, Est_Rdc, Cod_CCNN, Cod_JP, Cod_JQA, Cod_Desa, Cod_AQA, Cod_Usu, NroIter, usuario_creacion,
            usuario_modificacion, fecha_creacion, fecha_modificacion)
        VALUES (Cod_Sol, Asunto_Rdc, Tip_Cam, Desc_Cam, Imp_Cam, Mot_Cam, Fec_Pase, Cod_Cla, Cod_Sati, Cond_Prev,
            Cam_Cont_Oper, Cam_Dba, Cam_Sop_Tec, Cam_Ing_Sist, Act_Pos_Cam, Plan_Vue_Atras, Man_Tec, Man_Usu, Pru_Unit,
            Doc_Otro, Est_Rdc, Cod_CCNN, Cod_JP, Cod_JQA, Cod_Desa, Cod_AQA, Cod_Usu, NroIter, usuario_creacion,
            usuario_modificacion, fecha_creacion, fecha_modificacion);
        SELECT LAST_INSERT_ID();
    ELSE
        UPDATE RDC r SET r.Cod_Sol = Cod_Sol, r.Asunto_Rdc = Asunto_Rdc, r.Tip_Cam = Tip_Cam, r.Desc_Cam = Desc_Cam,
            r.Imp_Cam = Imp_Cam, r.Mot_Cam = Mot_Cam, r.Fec_Pase = Fec_Pase, r.Cod_Cla = Cod_Cla, r.Cod_Sati = Cod_Sati,
            r.Cond_Prev = Cond_Prev, r.Cam_Cont_Oper = Cam_Cont_Oper, r.Cam_Dba = Cam_Dba, r.Cam_Sop_Tec = Cam_Sop_Tec,
            r.Cam_Ing_Sist = Cam_Ing_Sist, r.Act_Pos_Cam = Act_Pos_Cam, r.Plan_Vue_Atras = Plan_Vue_Atras,
            r.Man_Tec = Man_Tec, r.Man_Usu = Man_Usu, r.Pru_Unit = Pru_Unit, r.Doc_Otro = Doc_Otro, r.Est_Rdc = Est_Rdc,
            r.Cod_CCNN = Cod_CCNN, r.Cod_JP = Cod_JP, r.Cod_JQA = Cod_JQA, r.Cod_Desa = Cod_Desa, r.Cod_AQA = Cod_AQA,
            r.Cod_Usu = Cod_Usu, r.NroIter = NroIter, r.usuario_modificacion = usuario_modificacion,
            r.fecha_modificacion = fecha_modificacion
        WHERE r.Cod_Rdc = Cod_Rdc;
        SELECT Cod_Rdc;
    END IF;
END //

-- Clears the RDC's source rows, so that IngresoRDC can write the new set.
CREATE PROCEDURE sp_deleteRDC(Cod_Rdc INT)
BEGIN
    DELETE d FROM DetalleRdc d WHERE d.Cod_Rdc = Cod_Rdc;
END //

-- RDCs in which the user holds one of the roles; Cod_Rdc 0 = all of them.
CREATE PROCEDURE sp_ObtenerTodosLogueados(Cod_Usu INT, Cod_Rdc INT)
BEGIN
    SELECT r.* FROM RDC r
    WHERE Cod_Usu IN (r.Cod_Usu, r.Cod_CCNN, r.Cod_JP, r.Cod_JQA, r.Cod_Desa, r.Cod_AQA)
        AND (Cod_Rdc = 0 OR r.Cod_Rdc = Cod_Rdc)
    ORDER BY r.Cod_Rdc;
END //

CREATE PROCEDURE sp_ObtenerRDCPorEstado(Cod_Usu INT, Cod_Rdc INT, Estado INT)
BEGIN
    SELECT r.* FROM RDC r
    WHERE Cod_Usu IN (r.Cod_Usu, r.Cod_CCNN, r.Cod_JP, r.Cod_JQA, r.Cod_Desa, r.Cod_AQA)
        AND (Cod_Rdc = 0 OR r.Cod_Rdc = Cod_Rdc) AND r.Est_Rdc = Estado
    ORDER BY r.Cod_Rdc;
END //

-- The tentative release date of each RDC (criterio: the RDC, 0 = all).
CREATE PROCEDURE sp_ObtenerTodosRDCTentativas(criterio INT)
BEGIN
    SELECT r.Cod_Rdc, r.Cod_Sol, r.Asunto_Rdc, r.Fec_Pase, r.Est_Rdc FROM RDC r
    WHERE criterio = 0 OR r.Cod_Rdc = criterio ORDER BY r.Fec_Pase, r.Cod_Rdc;
END //

CREATE PROCEDURE sp_ObtenerDetalleRDC(Cod_Rdc INT)
BEGIN
    SELECT d.Cod_Rdc, d.Cod_Fue, f.Nom_Fue, d.Version, d.Ruta_Origen, d.Fec_Fue, d.Desc_Cam_Fue
    FROM DetalleRdc d LEFT JOIN Fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE d.Cod_Rdc = Cod_Rdc ORDER BY d.Cod_Fue;
END //

-- The RDC with its request, then its source rows: two result sets.
CREATE PROCEDURE RDCReporte(Cod_Rdc INT)
BEGIN
    SELECT r.*, s.Desc_Cam AS Desc_Solicitud FROM RDC r LEFT JOIN Solicitud s ON s.Cod_Sol = r.Cod_Sol
    WHERE r.Cod_Rdc = Cod_Rdc;
    CALL sp_ObtenerDetalleRDC(Cod_Rdc);
END //

-- The emails of the users who hold a role in the RDC.
CREATE PROCEDURE RDCMails(Cod_Rdc INT)
BEGIN
    SELECT DISTINCT u.UsuarioId, u.Nombres, u.Email FROM RDC r
    JOIN Usuario u ON u.UsuarioId IN (r.Cod_Usu, r.Cod_CCNN, r.Cod_JP, r.Cod_JQA, r.Cod_Desa, r.Cod_AQA)
    WHERE r.Cod_Rdc = Cod_Rdc;
END //

CREATE PROCEDURE sp_ObtenerUnoRDC(Cod_Rdc INT)
BEGIN
    SELECT r.* FROM RDC r WHERE r.Cod_Rdc = Cod_Rdc;
END //

-- criterio: the request, Cod_RDC: the RDC; each 0 = all.
CREATE PROCEDURE sp_ObtenerTodosRDC(criterio INT, Cod_RDC INT)
BEGIN
    SELECT r.* FROM RDC r
    WHERE (criterio = 0 OR r.Cod_Sol = criterio) AND (Cod_RDC = 0 OR r.Cod_Rdc = Cod_RDC)
    ORDER BY r.Cod_Rdc;
END //

-- RDCs with the names of their QA lead and QA analyst (criterio: the RDC, 0 = all).
CREATE PROCEDURE sp_ObtenerTodosRDCQA(criterio INT)
BEGIN
    SELECT r.*, jq.Nombres AS JefeQA, aq.Nombres AS AnalistaQA FROM RDC r
    LEFT JOIN Usuario jq ON jq.UsuarioId = r.Cod_JQA
    LEFT JOIN Usuario aq ON aq.UsuarioId = r.Cod_AQA
    WHERE criterio = 0 OR r.Cod_Rdc = criterio ORDER BY r.Cod_Rdc;
END //

-- RDCs with the QA test dates of their request's latest capacity schedule.
CREATE PROCEDURE sp_ObtenerTodosPruebaQA(criterio INT)
BEGIN
    SELECT r.Cod_Rdc, r.Cod_Sol, r.Asunto_Rdc, r.Est_Rdc, r.Cod_AQA, c.Fec_Ini_Pqa, c.Fec_Fin_Pqa FROM RDC r
    LEFT JOIN Capacity c ON c.Cod_Capacity = (SELECT MAX(c2.Cod_Capacity) FROM Capacity c2 WHERE c2.Cod_Solicitud = r.Cod_Sol)
    WHERE criterio = 0 OR r.Cod_Rdc = criterio ORDER BY r.Cod_Rdc;
END //

-- RDCs with the user test dates of their request's latest capacity schedule.
CREATE PROCEDURE sp_ObtenerTodosPruebaUsuario(criterio INT)
BEGIN
    SELECT r.Cod_Rdc, r.Cod_Sol, r.Asunto_Rdc, r.Est_Rdc, r.Cod_Usu, c.Fec_Ini_Pusu, c.Fec_Fin_Pusu FROM RDC r
    LEFT JOIN Capacity c ON c.Cod_Capacity = (SELECT MAX(c2.Cod_Capacity) FROM Capacity c2 WHERE c2.Cod_Solicitud = r.Cod_Sol)
    WHERE criterio = 0 OR r.Cod_Rdc = criterio ORDER BY r.Cod_Rdc;
END //

-- The checklist answers of the RDCs (criterio: the RDC, 0 = all).
CREATE PROCEDURE sp_ObtenerTodosContenidoRDCQA(criterio INT)
BEGIN
    SELECT c.*, r.Asunto_Rdc FROM ContenidoRDC c JOIN RDC r ON r.Cod_Rdc = c.Cod_RDC
    WHERE criterio = 0 OR c.Cod_RDC = criterio ORDER BY c.Cod_RDC, c.Nro_Check;
END //

CREATE PROCEDURE sp_ActualizarEstadoRDC(Cod_Rdc INT, Est_Rdc INT)
BEGIN
    UPDATE RDC r SET r.Est_Rdc = Est_Rdc, r.fecha_modificacion = NOW() WHERE r.Cod_Rdc = Cod_Rdc;
END //

CREATE PROCEDURE sp_ActualizarMotivoRDC(CodRDC INT, Estado INT, Motivo TEXT)
BEGIN
    UPDATE RDC r SET r.Est_Rdc = Estado, r.Motivo = Motivo, r.fecha_modificacion = NOW() WHERE r.Cod_Rdc = CodRDC;
END //

-- tipoevaluacion 1 stores the text as the business evaluation (Eval_CCNN), 2 as the project lead's
-- (Eval_JP), 3 as the QA lead's (Eval_JQA).
CREATE PROCEDURE sp_ActualizarEvaluacionRDC(tipoevaluacion INT, rdc INT, evaluacion TEXT)
BEGIN
    UPDATE RDC r SET
        r.Eval_CCNN = IF(tipoevaluacion = 1, evaluacion, r.Eval_CCNN),
        r.Eval_JP = IF(tipoevaluacion = 2, evaluacion, r.Eval_JP),
        r.Eval_JQA = IF(tipoevaluacion = 3, evaluacion, r.Eval_JQA),
        r.fecha_modificacion = NOW()
    WHERE r.Cod_Rdc = rdc;
END //

CREATE PROCEDURE sp_ActualizarDatosRDC(Cod_Rdc INT, Cod_AQA INT, Cod_CCNN INT, Cod_JP INT, Cod_JQA INT, Cod_Usu INT,
    Cod_Desa INT)
BEGIN
    UPDATE RDC r SET r.Cod_AQA = Cod_AQA, r.Cod_CCNN = Cod_CCNN, r.Cod_JP = Cod_JP, r.Cod_JQA = Cod_JQA,
        r.Cod_Usu = Cod_Usu, r.Cod_Desa = Cod_Desa, r.fecha_modificacion = NOW()
    WHERE r.Cod_Rdc = Cod_Rdc;
END //

CREATE PROCEDURE sp_ActualizarPaseProduccion(Cod_Rdc INT, Estado INT, FechaPaseProduccion DATETIME, AConsiderar TEXT)
BEGIN
    UPDATE RDC r SET r.Est_Rdc = Estado, r.Fec_Pase_Prod = FechaPaseProduccion, r.AConsiderar = AConsiderar,
        r.fecha_modificacion = NOW()
    WHERE r.Cod_Rdc = Cod_Rdc;
END //

CREATE PROCEDURE sp_insertDetalleRdc(Cod_Rdc INT, Cod_Fue INT, Version INT, Ruta_Origen VARCHAR(300), Fec_Fue DATETIME,
    Desc_Cam_Fue TEXT)
BEGIN
    INSERT INTO DetalleRdc (Cod_Rdc, Cod_Fue, Version, Ruta_Origen, Fec_Fue, Desc_Cam_Fue)
    VALUES (Cod_Rdc, Cod_Fue, Version, Ruta_Origen, Fec_Fue, Desc_Cam_Fue);
END //

CREATE PROCEDURE sp_updateDetalleRdc(Cod_Rdc INT, Cod_Fue INT, Version INT, Ruta_Origen VARCHAR(300), Fec_Fue DATETIME,
    Desc_Cam_Fue TEXT)
BEGIN
    UPDATE DetalleRdc d SET d.Version = Version, d.Ruta_Origen = Ruta_Origen, d.Fec_Fue = Fec_Fue,
        d.Desc_Cam_Fue = Desc_Cam_Fue
    WHERE d.Cod_Rdc = Cod_Rdc AND d.Cod_Fue = Cod_Fue;
END //

CREATE PROCEDURE sp_deleteDetalleRdc(Cod_Rdc INT)
BEGIN
    DELETE d FROM DetalleRdc d WHERE d.Cod_Rdc = Cod_Rdc;
END //

CREATE PROCEDURE sp_ObtenerTodosDetalleRdc()
BEGIN
    SELECT d.* FROM DetalleRdc d ORDER BY d.Cod_Rdc, d.Cod_Fue;
END //

CREATE PROCEDURE sp_ObtenerUnoDetalleRdc(Cod_Rdc INT)
BEGIN
    SELECT d.* FROM DetalleRdc d WHERE d.Cod_Rdc = Cod_Rdc ORDER BY d.Cod_Fue;
END //

-- Answers are kept by Nro_Check and Cod_RDC: a second save of the pair replaces them.
CREATE PROCEDURE sp_InsertarContenidoRDC(Nro_Check INT, Cod_RDC INT, Rspta1 INT, Rspta2 INT, Rspta3 INT, Rspta4 INT,
    Rspta5 INT, Rspta6 INT, Rspta7 INT, Rspta8 INT, Rspta9 INT, Rspta10 INT, Estado INT, usuario_creacion INT,
    usuario_modificacion INT)
BEGIN
    INSERT INTO ContenidoRDC (Nro_Check, Cod_RDC, Rspta1, Rspta2, Rspta3, Rspta4, Rspta5, Rspta6, Rspta7, Rspta8, Rspta9,
        Rspta10, Estado, usuario_creacion, usuario_modificacion)
    VALUES (Nro_Check, Cod_RDC, Rspta1, Rspta2, Rspta3, Rspta4, Rspta5, Rspta6, Rspta7, Rspta8, Rspta9,
        Rspta10, Estado, usuario_creacion, usuario_modificacion)
    ON DUPLICATE KEY UPDATE Rspta1 = VALUES(Rspta1), Rspta2 = VALUES(Rspta2), Rspta3 = VALUES(Rspta3),
        Rspta4 = VALUES(Rspta4), Rspta5 = VALUES(Rspta5), Rspta6 = VALUES(Rspta6), Rspta7 = VALUES(Rspta7),
        Rspta8 = VALUES(Rspta8), Rspta9 = VALUES(Rspta9), Rspta10 = VALUES(Rspta10), Estado = VALUES(Estado),
        usuario_modificacion = VALUES(usuario_modificacion);
END //

CREATE PROCEDURE sp_ObtenerContenidoRDCPorCodRDC(CodRDC INT)
BEGIN
    SELECT c.* FROM ContenidoRDC c WHERE c.Cod_RDC = CodRDC ORDER BY c.Nro_Check;
END //

DELIMITER ;

-- ---------------------------------------------------------------- QA

CREATE TABLE PlanPrueba (
    Cod_Plan INT AUTO_INCREMENT PRIMARY KEY,
    Cod_RDC INT NOT NULL,
    Avance_Real INT,
    Avance_Planif INT,
    Fec_Ini_F1 DATETIME,
    Fec_Fin_F1 DATETIME,
    Fec_Ini_F2 DATETIME,
    Fec_Fin_F2 DATETIME,
    Fec_Ini_F3 DATETIME,
    Fec_Fin_F3 DATETIME,
    Ava_Real_F1 INT,
    Ava_Plan_F1 INT,
    Ava_Real_F2 INT,
    Ava_Plan_F2 INT,
    Ava_Real_F3 INT,
    Ava_Plan_F3 INT,
    usuario_creacion INT,
    usuario_modificacion INT
);

CREATE TABLE DetallePlanPrueba (
    Cod_DetPlan INT AUTO_INCREMENT PRIMARY KEY,
    Cod_Plan INT NOT NULL,
    Fase INT NOT NULL,
    Cod_Subfase INT,
    Cod_Tarea INT,
    Fec_ini DATETIME,
    Fec_Fin DATETIME,
    Duracion INT,
    Desc_Tarea TEXT,
    Amb_Prueba VARCHAR(100),
    Estado INT,
    Avance_Real INT,
    Avance_Planif INT,
    Obs TEXT
);

CREATE TABLE ChecklistPrueba (
    Nro_Check INT AUTO_INCREMENT PRIMARY KEY,
    Cod_RDC INT NOT NULL,
    Cod_Aqa INT,
    Nro_Iter INT,
    usuario_creacion INT,
    usuario_modificacion INT
);

CREATE TABLE DetalleChecklistPrueba (
    Nro_Check INT NOT NULL,
    Nro_Caso INT NOT NULL,
    Fecha_Prueba DATETIME,
    Desc_Caso TEXT,
    Datos_Prueba TEXT,
    Resul_Espe TEXT,
    Criticidad INT,
    Estado INT,
    Obs TEXT,
    Ruta_Doc_Pruebas VARCHAR(300),
    PRIMARY KEY (Nro_Check, Nro_Caso)
);

CREATE TABLE CertificadoPrueba (
    Cod_Certi INT AUTO_INCREMENT PRIMARY KEY,
    Cod_RDC INT NOT NULL,
    Desc_Certi TEXT,
    Tipo_Prueba INT,
    Resultado TEXT,
    Fec_Certi DATETIME,
    Obs_Ries TEXT,
    usuario_creacion INT,
    usuario_modificacion INT
);

CREATE TABLE Observacion (
    Cod_InfObs INT AUTO_INCREMENT PRIMARY KEY,
    Cod_RDC INT NOT NULL,
    Nro_Obs INT,
    Nro_ContCamb INT,
    Nro_Pend INT,
    Nro_Soluc INT,
    Nro_NoAplica INT,
    usuario_creacion INT,
    usuario_modificacion INT
);

CREATE TABLE DetalleObservacion (
    Cod_DetObs INT AUTO_INCREMENT PRIMARY KEY,
    Cod_InfObs INT NOT NULL,
    Nro_Caso INT NOT NULL,
    Fec_Obs DATETIME,
    Modulo INT,
    Desc_Obs TEXT,
    Usuario_Obs INT,
    Tipo INT,
    Estado INT,
    Fec_Sol DATETIME,
    Accion_Tomar TEXT,
    Replica TEXT
);

DELIMITER //

CREATE PROCEDURE sp_insertPlanPrueba(Cod_Plan INT, Cod_RDC INT, Avance_Real INT, Avance_Planif INT, Fec_Ini_F1 DATETIME,
    Fec_Fin_F1 DATETIME, Fec_Ini_F2 DATETIME, Fec_Fin_F2 DATETIME, Fec_Ini_F3 DATETIME, Fec_Fin_F3 DATETIME,
    Ava_Real_F1 INT, Ava_Plan_F1 INT, Ava_Real_F2 INT, Ava_Plan_F2 INT, Ava_Real_F3 INT, Ava_Plan_F3 INT,
    usuario_creacion INT, usuario_modificacion INT)
BEGIN
    IF Cod_Plan = 0 THEN
        INSERT INTO PlanPrueba (Cod_RDC, Avance_Real, Avance_Planif, Fec_Ini_F1, Fec_Fin_F1, Fec_Ini_F2, Fec_Fin_F2,
            Fec_Ini_F3, Fec_Fin_F3, Ava_Real_F1, Ava_Plan_F1, Ava_Real_F2, Ava_Plan_F2, Ava_Real_F3, Ava_Plan_F3,
            usuario_creacion, usuario_modificacion)
        VALUES (Cod_RDC, Avance_Real, Avance_Planif, Fec_Ini_F1, Fec_Fin_F1, Fec_Ini_F2, Fec_Fin_F2,
            Fec_Ini_F3, Fec_Fin_F3, Ava_Real_F1, Ava_Plan_F1, Ava_Real_F2, Ava_Plan_F2, Ava_Real_F3, Ava_Plan_F3,
            usuario_creacion, usuario_modificacion);
        SELECT LAST_INSERT_ID();
    ELSE
        UPDATE PlanPrueba p SET p.Cod_RDC = Cod_RDC, p.Avance_Real = Avance_Real, p.Avance_Planif = Avance_Planif,
            p.Fec_Ini_F1 = Fec_Ini_F1, p.Fec_Fin_F1 = Fec_Fin_F1, p.Fec_Ini_F2 = Fec_Ini_F2, p.Fec_Fin_F2 = Fec_Fin_F2,
            p.Fec_Ini_F3 = Fec_Ini_F3, p.Fec_Fin_F3 = Fec_Fin_F3, p.Ava_Real_F1 = Ava_Real_F1,
            p.Ava_Plan_F1 = Ava_Plan_F1, p.Ava_Real_F2 = Ava_Real_F2, p.Ava_Plan_F2 = Ava_Plan_F2,
            p.Ava_Real_F3 = Ava_Real_F3, p.Ava_Plan_F3 = Ava_Plan_F3, p.usuario_modificacion = usuario_modificacion
        WHERE p.Cod_Plan = Cod_Plan;
        SELECT Cod_Plan;
    END IF;
END //

CREATE PROCEDURE sp_ObtenerTodosPlanPrueba(criterio INT)
BEGIN
    SELECT p.* FROM PlanPrueba p WHERE criterio = 0 OR p.Cod_RDC = criterio ORDER BY p.Cod_Plan;
END //

-- The latest start and end dates among the plan's task lines of one phase.
CREATE PROCEDURE sp_ObtenerFechasMaximas(CodPlan INT, Fase INT)
BEGIN
    SELECT MAX(d.Fec_ini) AS Fec_Ini, MAX(d.Fec_Fin) AS Fec_Fin FROM DetallePlanPrueba d
    WHERE d.Cod_Plan = CodPlan AND d.Fase = Fase;
END //

CREATE PROCEDURE sp_ObtenerUnoPlanPrueba(Cod_Plan INT)
BEGIN
    SELECT p.* FROM PlanPrueba p WHERE p.Cod_Plan = Cod_Plan;
END //

CREATE PROCEDURE sp_insertDetallePlanPrueba(Cod_Plan INT, Fase INT, Cod_Subfase INT, Cod_Tarea INT, Fec_ini DATETIME,
    Fec_Fin DATETIME, Duracion INT, Desc_Tarea TEXT, Amb_Prueba VARCHAR(100), Estado INT, Avance_Real INT,
    Avance_Planif INT, Obs TEXT)
BEGIN
    INSERT INTO DetallePlanPrueba (Cod_Plan, Fase, Cod_Subfase, Cod_Tarea, Fec_ini, Fec_Fin, Duracion, Desc_Tarea,
        Amb_Prueba, Estado, Avance_Real, Avance_Planif, Obs)
    VALUES (Cod_Plan, Fase, Cod_Subfase, Cod_Tarea, Fec_ini, Fec_Fin, Duracion, Desc_Tarea,
        Amb_Prueba, Estado, Avance_Real, Avance_Planif, Obs);
END //

CREATE PROCEDURE sp_ObtenerDetallePlanPrueba(Cod_Plan INT)
BEGIN
    SELECT d.* FROM DetallePlanPrueba d WHERE d.Cod_Plan = Cod_Plan ORDER BY d.Fase, d.Cod_Subfase, d.Cod_Tarea;
END //

CREATE PROCEDURE sp_insertChecklistPrueba(Nro_Check INT, Cod_RDC INT, Cod_Aqa INT, Nro_Iter INT, usuario_creacion INT,
    usuario_modificacion INT)
BEGIN
    IF Nro_Check = 0 THEN
        INSERT INTO ChecklistPrueba (Cod_RDC, Cod_Aqa, Nro_Iter, usuario_creacion, usuario_modificacion)
        VALUES (Cod_RDC, Cod_Aqa, Nro_Iter, usuario_creacion, usuario_modificacion);
        SELECT LAST_INSERT_ID();
    ELSE
        UPDATE ChecklistPrueba c SET c.Cod_RDC = Cod_RDC, c.Cod_Aqa = Cod_Aqa, c.Nro_Iter = Nro_Iter,
            c.usuario_modificacion = usuario_modificacion
        WHERE c.Nro_Check = Nro_Check;
        SELECT Nro_Check;
    END IF;
END //

CREATE PROCEDURE sp_ObtenerTodosChecklistPrueba(criterio INT)
BEGIN
    SELECT c.* FROM ChecklistPrueba c WHERE criterio = 0 OR c.Cod_RDC = criterio ORDER BY c.Nro_Check;
END //

CREATE PROCEDURE sp_ObtenerUnoChecklistPrueba(Nro_Check INT)
BEGIN
    SELECT c.* FROM ChecklistPrueba c WHERE c.Nro_Check = Nro_Check;
END //

-- The RDC's latest checklist.
CREATE PROCEDURE sp_ObtenerUnoChecklistPruebaXCodRDC(CodRDC INT)
BEGIN
    SELECT c.* FROM ChecklistPrueba c WHERE c.Cod_RDC = CodRDC ORDER BY c.Nro_Check DESC LIMIT 1;
END //

CREATE PROCEDURE sp_insertDetalleChecklistPrueba(Nro_Check INT, Nro_Caso INT, Fecha_Prueba DATETIME, Desc_Caso TEXT,
    Datos_Prueba TEXT, Resul_Espe TEXT, Criticidad INT, Estado INT, Obs TEXT, Ruta_Doc_Pruebas VARCHAR(300))
BEGIN
    INSERT INTO DetalleChecklistPrueba (Nro_Check, Nro_Caso, Fecha_Prueba, Desc_Caso, Datos_Prueba, Resul_Espe,
        Criticidad, Estado, Obs, Ruta_Doc_Pruebas)
    VALUES (Nro_Check, Nro_Caso, Fecha_Prueba, Desc_Caso, Datos_Prueba, Resul_Espe,
        Criticidad, Estado, Obs, Ruta_Doc_Pruebas);
END //

CREATE PROCEDURE sp_ObtenerDetalleChecklistPrueba(Nro_Check INT)
BEGIN
    SELECT d.* FROM DetalleChecklistPrueba d WHERE d.Nro_Check = Nro_Check ORDER BY d.Nro_Caso;
END //

CREATE PROCEDURE sp_insertCertificadoPrueba(Cod_Certi INT, Cod_RDC INT, Desc_Certi TEXT, Tipo_Prueba INT,
    Resultado TEXT, Fec_Certi DATETIME, Obs_Ries TEXT, usuario_creacion INT, usuario_modificacion INT)
BEGIN
    IF Cod_Certi = 0 THEN
        INSERT INTO CertificadoPrueba (Cod_RDC, Desc_Certi, Tipo_Prueba, Resultado, Fec_Certi, Obs_Ries,
            usuario_creacion, usuario_modificacion)
        VALUES (Cod_RDC, Desc_Certi, Tipo_Prueba, Resultado, Fec_Certi, Obs_Ries, usuario_creacion, usuario_modificacion);
    ELSE
        UPDATE CertificadoPrueba c SET c.Cod_RDC = Cod_RDC, c.Desc_Certi = Desc_Certi, c.Tipo_Prueba = Tipo_Prueba,
            c.Resultado = Resultado, c.Fec_Certi = Fec_Certi, c.Obs_Ries = Obs_Ries,
            c.usuario_modificacion = usuario_modificacion
        WHERE c.Cod_Certi = Cod_Certi;
    END IF;
END //

CREATE PROCEDURE sp_ObtenerTodosCertificadoPrueba(criterio INT)
BEGIN
    SELECT c.* FROM CertificadoPrueba c WHERE criterio = 0 OR c.Cod_RDC = criterio ORDER BY c.Cod_Certi;
END //

CREATE PROCEDURE sp_ObtenerUnoCertificadoPrueba(Cod_Certi INT)
BEGIN
    SELECT c.* FROM CertificadoPrueba c WHERE c.Cod_Certi = Cod_Certi;
END //

CREATE PROCEDURE sp_insertObservacion(Cod_InfObs INT, Cod_RDC INT, Nro_Obs INT, Nro_ContCamb INT, Nro_Pend INT,
    Nro_Soluc INT, Nro_NoAplica INT, usuario_creacion INT, usuario_modificacion INT)
BEGIN
    IF Cod_InfObs = 0 THEN
        INSERT INTO Observacion (Cod_RDC, Nro_Obs, Nro_ContCamb, Nro_Pend, Nro_Soluc, Nro_NoAplica, usuario_creacion,
            usuario_modificacion)
        VALUES (Cod_RDC, Nro_Obs, Nro_ContCamb, Nro_Pend, Nro_Soluc, Nro_NoAplica, usuario_creacion, usuario_modificacion);
        SELECT LAST_INSERT_ID();
    ELSE
        UPDATE Observacion o SET o.Cod_RDC = Cod_RDC, o.Nro_Obs = Nro_Obs, o.Nro_ContCamb = Nro_ContCamb,
            o.Nro_Pend = Nro_Pend, o.Nro_Soluc = Nro_Soluc, o.Nro_NoAplica = Nro_NoAplica,
            o.usuario_modificacion = usuario_modificacion
        WHERE o.Cod_InfObs = Cod_InfObs;
        SELECT Cod_InfObs;
    END IF;
END //

CREATE PROCEDURE sp_ObtenerTodosObservacion(criterio INT)
BEGIN
    SELECT o.* FROM Observacion o WHERE criterio = 0 OR o.Cod_RDC = criterio ORDER BY o.Cod_InfObs;
END //

CREATE PROCEDURE sp_ObtenerUnoObservacion(Cod_InfObs INT)
BEGIN
    SELECT o.* FROM Observacion o WHERE o.Cod_InfObs = Cod_InfObs;
END //

-- The RDC's latest observation report.
CREATE PROCEDURE sp_ObtenerUnoObservacionXCodRDC(Cod_RDC INT)
BEGIN
    SELECT o.* FROM Observacion o WHERE o.Cod_RDC = Cod_RDC ORDER BY o.Cod_InfObs DESC LIMIT 1;
END //

CREATE PROCEDURE sp_insertDetalleObservacion(Cod_InfObs INT, Nro_Caso INT, Fec_Obs DATETIME, Modulo INT, Desc_Obs TEXT,
    Usuario_Obs INT, Tipo INT, Estado INT, Fec_Sol DATETIME, Accion_Tomar TEXT)
BEGIN
    INSERT INTO DetalleObservacion (Cod_InfObs, Nro_Caso, Fec_Obs, Modulo, Desc_Obs, Usuario_Obs, Tipo, Estado, Fec_Sol,
        Accion_Tomar)
    VALUES (Cod_InfObs, Nro_Caso, Fec_Obs, Modulo, Desc_Obs, Usuario_Obs, Tipo, Estado, Fec_Sol, Accion_Tomar);
END //

CREATE PROCEDURE sp_ObtenerDetalleObservacion(Cod_InfObs INT)
BEGIN
    SELECT d.* FROM DetalleObservacion d WHERE d.Cod_InfObs = Cod_InfObs ORDER BY d.Nro_Caso;
END //

-- The reply goes on every observation row of that case number.
CREATE PROCEDURE sp_ActualizarReplica(NroCaso INT, Replica TEXT)
BEGIN
    UPDATE DetalleObservacion d SET d.Replica = Replica WHERE d.Nro_Caso = NroCaso;
END //

CREATE PROCEDURE sp_ObtenerDatosDetalleObservacion(NroCaso INT)
BEGIN
    SELECT d.* FROM DetalleObservacion d WHERE d.Nro_Caso = NroCaso ORDER BY d.Cod_DetObs;
END //

DELIMITER ;
