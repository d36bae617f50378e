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
