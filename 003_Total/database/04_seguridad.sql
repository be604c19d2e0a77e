-- Seguridad (base TG): menú (módulos, submódulos, vistas), perfiles y sus permisos, usuarios,
-- estaciones por usuario y bitácora de errores. Procedimientos de SeguridadRepository y UsuarioRepository.

CREATE TABLE Modulos (
    Id serial PRIMARY KEY,
    Nombre varchar(100) NOT NULL
);

CREATE TABLE SubModulos (
    Id serial PRIMARY KEY,
    Nombre varchar(100) NOT NULL,
    IdModulo integer NOT NULL REFERENCES Modulos(Id),
    RouteURL varchar(200)
);

-- IdSubModulo NULL: vista colgada directamente del módulo.
CREATE TABLE Vistas (
    Id serial PRIMARY KEY,
    Nombre varchar(100) NOT NULL,
    IdModulo integer NOT NULL REFERENCES Modulos(Id),
    IdSubModulo integer REFERENCES SubModulos(Id),
    RouteURL varchar(200)
);

CREATE TABLE Perfiles (
    Id serial PRIMARY KEY,
    Nombre varchar(100) NOT NULL,
    SuperUser boolean NOT NULL DEFAULT false,
    AdminUser boolean NOT NULL DEFAULT false,
    FechaRegistro timestamp NOT NULL DEFAULT now(),
    PermiteConsultarUnaEstacion boolean NOT NULL DEFAULT false,
    PermiteConsultarMultiplesEstaciones boolean NOT NULL DEFAULT false,
    PermiteConsultarTodasEstaciones boolean NOT NULL DEFAULT false
);

-- Elementos del menú concedidos a un perfil: nivel 1 módulo, 2 submódulo, 3 vista.
CREATE TABLE PerfilPermisos (
    IdPerfil integer NOT NULL REFERENCES Perfiles(Id),
    Nivel integer NOT NULL,
    IdModulo integer NOT NULL,
    IdSubModulo integer,
    IdVista integer
);

-- Password: SHA-256 de la contraseña (varbinary en el modelo, byte[]).
CREATE TABLE Usuarios (
    Id serial PRIMARY KEY,
    Usuario varchar(50) NOT NULL UNIQUE,
    Nombre varchar(200),
    Password bytea NOT NULL,
    Estatus boolean NOT NULL DEFAULT true,
    IdPerfil integer NOT NULL REFERENCES Perfiles(Id)
);

CREATE TABLE UsuarioEstaciones (
    IdUsuario integer NOT NULL REFERENCES Usuarios(Id),
    CodigoEstacion integer NOT NULL REFERENCES Gasolineras(Codigo),
    PRIMARY KEY (IdUsuario, CodigoEstacion)
);

CREATE TABLE BitacoraErrores (
    Id serial PRIMARY KEY,
    Fecha timestamp NOT NULL DEFAULT now(),
    Proceso text,
    MensajeError text,
    Excepcion text,
    StackTrace text
);

-- Usuarios ------------------------------------------------------------------------------------

CREATE FUNCTION sp_usuario_login(usuario text, password text)
RETURNS TABLE("Id" integer, "Usuario" text, "Nombre" text, "Estatus" boolean, "IdPerfil" integer, "PerfilDesc" text,
              "SuperUser" boolean, "PermiteConsultarUnaEstacion" boolean, "PermiteConsultarMultiplesEstaciones" boolean,
              "PermiteConsultarTodasEstaciones" boolean, "Exitoso" boolean)
LANGUAGE sql AS $$
    SELECT u.Id, u.Usuario, u.Nombre, u.Estatus, u.IdPerfil, p.Nombre, p.SuperUser, p.PermiteConsultarUnaEstacion,
           p.PermiteConsultarMultiplesEstaciones, p.PermiteConsultarTodasEstaciones, true
    FROM Usuarios u JOIN Perfiles p ON p.Id = u.IdPerfil
    WHERE u.Usuario = $1 AND u.Password = sha256(convert_to($2, 'UTF8')) AND u.Estatus;
$$;

CREATE FUNCTION sp_cambiar_password(idusuario integer, password text)
RETURNS TABLE("Exitoso" boolean)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF coalesce(password, '') = '' THEN
        RETURN QUERY SELECT false;
        RETURN;
    END IF;
    UPDATE Usuarios u SET Password = sha256(convert_to(password, 'UTF8')) WHERE u.Id = idusuario;
    RETURN QUERY SELECT FOUND;
END $$;

CREATE FUNCTION sp_usuarios(idusuariologeado integer DEFAULT NULL, nombre text DEFAULT NULL)
RETURNS TABLE("Id" integer, "Usuario" text, "Nombre" text, "Estatus" boolean, "IdPerfil" integer, "PerfilDesc" text,
              "SuperUser" boolean, "PermiteConsultarUnaEstacion" boolean, "PermiteConsultarMultiplesEstaciones" boolean,
              "PermiteConsultarTodasEstaciones" boolean)
LANGUAGE sql AS $$
    SELECT u.Id, u.Usuario, u.Nombre, u.Estatus, u.IdPerfil, p.Nombre, p.SuperUser, p.PermiteConsultarUnaEstacion,
           p.PermiteConsultarMultiplesEstaciones, p.PermiteConsultarTodasEstaciones
    FROM Usuarios u JOIN Perfiles p ON p.Id = u.IdPerfil
    WHERE coalesce($2, '') = '' OR u.Nombre ILIKE '%' || $2 || '%' OR u.Usuario ILIKE '%' || $2 || '%'
    ORDER BY u.Nombre, u.Id;
$$;

CREATE FUNCTION sp_usuario(idusuario integer)
RETURNS TABLE("Id" integer, "Usuario" text, "Nombre" text, "Estatus" boolean, "IdPerfil" integer, "PerfilDesc" text,
              "SuperUser" boolean, "PermiteConsultarUnaEstacion" boolean, "PermiteConsultarMultiplesEstaciones" boolean,
              "PermiteConsultarTodasEstaciones" boolean)
LANGUAGE sql AS $$
    SELECT u.Id, u.Usuario, u.Nombre, u.Estatus, u.IdPerfil, p.Nombre, p.SuperUser, p.PermiteConsultarUnaEstacion,
           p.PermiteConsultarMultiplesEstaciones, p.PermiteConsultarTodasEstaciones
    FROM Usuarios u JOIN Perfiles p ON p.Id = u.IdPerfil
    WHERE u.Id = $1;
$$;

-- Id 0: alta. Password NULL o vacío en una edición: se conserva la anterior.
CREATE FUNCTION sp_guardar_usuario(id integer, usuario text, nombre text, password text DEFAULT NULL,
                                   estatus boolean DEFAULT true, idperfil integer DEFAULT NULL)
RETURNS TABLE("Id" integer, "Usuario" text, "Nombre" text, "Estatus" boolean, "IdPerfil" integer, "Exitoso" boolean, "ErrorMensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vid integer := sp_guardar_usuario.id;
BEGIN
    IF coalesce(trim(usuario), '') = '' THEN
        RETURN QUERY SELECT vid, usuario, nombre, estatus, idperfil, false, 'El usuario es obligatorio'::text;
        RETURN;
    END IF;
    IF EXISTS (SELECT 1 FROM Usuarios u WHERE u.Usuario = trim(sp_guardar_usuario.usuario) AND u.Id <> coalesce(vid, 0)) THEN
        RETURN QUERY SELECT vid, usuario, nombre, estatus, idperfil, false, format('El usuario %s ya existe', trim(usuario));
        RETURN;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM Perfiles p WHERE p.Id = idperfil) THEN
        RETURN QUERY SELECT vid, usuario, nombre, estatus, idperfil, false, format('No existe el perfil %s', idperfil);
        RETURN;
    END IF;
    IF coalesce(vid, 0) = 0 THEN
        IF coalesce(password, '') = '' THEN
            RETURN QUERY SELECT vid, usuario, nombre, estatus, idperfil, false, 'La contraseña es obligatoria'::text;
            RETURN;
        END IF;
        INSERT INTO Usuarios AS u (Usuario, Nombre, Password, Estatus, IdPerfil)
        VALUES (trim(usuario), nombre, sha256(convert_to(password, 'UTF8')), coalesce(estatus, true), idperfil)
        RETURNING u.Id INTO vid;
    ELSE
        UPDATE Usuarios u SET Usuario = trim(sp_guardar_usuario.usuario), Nombre = sp_guardar_usuario.nombre,
               Estatus = coalesce(sp_guardar_usuario.estatus, u.Estatus), IdPerfil = sp_guardar_usuario.idperfil,
               Password = CASE WHEN coalesce(password, '') = '' THEN u.Password ELSE sha256(convert_to(password, 'UTF8')) END
        WHERE u.Id = vid;
        IF NOT FOUND THEN
            RETURN QUERY SELECT vid, usuario, nombre, estatus, idperfil, false, format('No existe el usuario %s', vid);
            RETURN;
        END IF;
    END IF;
    RETURN QUERY SELECT u.Id, u.Usuario::text, u.Nombre::text, u.Estatus, u.IdPerfil, true, NULL::text
                 FROM Usuarios u WHERE u.Id = vid;
END $$;

-- XML de UsuarioBusiness: <DSXMLGasolineras><XMLGasolinera><Codigo>n</Codigo></XMLGasolinera>...</DSXMLGasolineras>;
-- '' (no se envió la lista) deja las estaciones como están.
CREATE FUNCTION sp_guardar_usuario_estacion(idusuario integer, xmlgasolineras xml DEFAULT NULL)
RETURNS TABLE("IdUsuario" integer, "Exitoso" boolean, "ErrorMensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Usuarios u WHERE u.Id = idusuario) THEN
        RETURN QUERY SELECT idusuario, false, format('No existe el usuario %s', idusuario);
        RETURN;
    END IF;
    IF coalesce(xmlgasolineras::text, '') <> '' THEN
        DELETE FROM UsuarioEstaciones ue WHERE ue.IdUsuario = idusuario;
        INSERT INTO UsuarioEstaciones (IdUsuario, CodigoEstacion)
        SELECT DISTINCT idusuario, g.Codigo
        FROM XMLTABLE('/DSXMLGasolineras/XMLGasolinera' PASSING xmlgasolineras COLUMNS Codigo integer PATH 'Codigo') g;
    END IF;
    RETURN QUERY SELECT idusuario, true, NULL::text;
END $$;

CREATE FUNCTION sp_consulta_usuario_estacion(idusuario integer)
RETURNS TABLE("IdUsuario" integer, "IdEstacion" integer, "Estacion" text)
LANGUAGE sql AS $$
    SELECT ue.IdUsuario, ue.CodigoEstacion, g.Nombre::text
    FROM UsuarioEstaciones ue JOIN Gasolineras g ON g.Codigo = ue.CodigoEstacion
    WHERE ue.IdUsuario = $1
    ORDER BY ue.CodigoEstacion;
$$;

-- Perfiles y permisos --------------------------------------------------------------------------

CREATE FUNCTION sp_perfiles(idusuariologeado integer DEFAULT NULL, idperfil integer DEFAULT NULL)
RETURNS TABLE("Id" integer, "Nombre" text, "SuperUser" boolean, "AdminUser" boolean, "FechaRegistro" timestamp,
              "PermiteConsultarUnaEstacion" boolean, "PermiteConsultarMultiplesEstaciones" boolean,
              "PermiteConsultarTodasEstaciones" boolean)
LANGUAGE sql AS $$
    SELECT p.Id, p.Nombre, p.SuperUser, p.AdminUser, p.FechaRegistro, p.PermiteConsultarUnaEstacion,
           p.PermiteConsultarMultiplesEstaciones, p.PermiteConsultarTodasEstaciones
    FROM Perfiles p
    WHERE coalesce($2, 0) = 0 OR p.Id = $2
    ORDER BY p.Id;
$$;

-- Menú aplanado (módulo, submódulo, vista) con nivel 1/2/3.
-- permisos = false: el menú que el perfil puede usar (lo concedido);
-- permisos = true: el catálogo completo con isChecked = concedido al perfil (nada marcado si nuevoperfil).
CREATE FUNCTION sp_menu_permisos(idperfil integer DEFAULT NULL, permisos boolean DEFAULT false, nuevoperfil boolean DEFAULT false)
RETURNS TABLE("idModulo" integer, "idSubModulo" integer, "idVista" integer, "isChecked" boolean, nivel integer,
              "Nombre" text, "RouteURL" text)
LANGUAGE sql AS $$
    WITH menu AS (
        SELECT m.Id AS idModulo, NULL::integer AS idSubModulo, NULL::integer AS idVista, 1 AS nivel,
               m.Nombre::text AS Nombre, NULL::text AS RouteURL
        FROM Modulos m
        UNION ALL
        SELECT s.IdModulo, s.Id, NULL, 2, s.Nombre, s.RouteURL FROM SubModulos s
        UNION ALL
        SELECT v.IdModulo, v.IdSubModulo, v.Id, 3, v.Nombre, v.RouteURL FROM Vistas v
    ), marcado AS (
        SELECT menu.*, NOT coalesce($3, false) AND EXISTS (
                   SELECT 1 FROM PerfilPermisos pp
                   WHERE pp.IdPerfil = $1 AND pp.Nivel = menu.nivel AND pp.IdModulo = menu.idModulo
                     AND pp.IdSubModulo IS NOT DISTINCT FROM menu.idSubModulo
                     AND pp.IdVista IS NOT DISTINCT FROM menu.idVista) AS isChecked
        FROM menu
    )
    SELECT idModulo, idSubModulo, idVista, isChecked, nivel, Nombre, RouteURL
    FROM marcado
    WHERE coalesce($2, false) OR isChecked
    ORDER BY idModulo, coalesce(idSubModulo, 0), nivel, coalesce(idVista, 0);
$$;

-- Alta (idperfil 0) o edición de un perfil; los permisos llegan como el XML de SeguridadBusiness:
-- <DSXMLPermisos><XMLPermisos><idModulo/><idSubModulo/><idVista/><isChecked>true|false</isChecked><nivel/></XMLPermisos>...
-- Se guardan los marcados; '' (no se envió la lista) deja los permisos como están.
CREATE FUNCTION sp_guardar_perfil(idperfil integer, nombreperfil text, superuser boolean DEFAULT false, adminuser boolean DEFAULT false,
                                  permiteconsultarunaestacion boolean DEFAULT false,
                                  permiteconsultarmultiplesestaciones boolean DEFAULT false,
                                  permiteconsultartodasestaciones boolean DEFAULT false, xmlpermisos xml DEFAULT NULL)
RETURNS TABLE("IdPerfil" integer, "Exitoso" boolean, "ErrorMensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vid integer := sp_guardar_perfil.idperfil;
BEGIN
    IF coalesce(trim(nombreperfil), '') = '' THEN
        RETURN QUERY SELECT vid, false, 'El nombre del perfil es obligatorio'::text;
        RETURN;
    END IF;
    IF coalesce(vid, 0) = 0 THEN
        INSERT INTO Perfiles AS p (Nombre, SuperUser, AdminUser, PermiteConsultarUnaEstacion,
                                   PermiteConsultarMultiplesEstaciones, PermiteConsultarTodasEstaciones)
        VALUES (trim(nombreperfil), coalesce(superuser, false), coalesce(adminuser, false),
                coalesce(permiteconsultarunaestacion, false), coalesce(permiteconsultarmultiplesestaciones, false),
                coalesce(permiteconsultartodasestaciones, false))
        RETURNING p.Id INTO vid;
    ELSE
        UPDATE Perfiles p SET Nombre = trim(nombreperfil), SuperUser = coalesce(superuser, false),
               AdminUser = coalesce(adminuser, false),
               PermiteConsultarUnaEstacion = coalesce(permiteconsultarunaestacion, false),
               PermiteConsultarMultiplesEstaciones = coalesce(permiteconsultarmultiplesestaciones, false),
               PermiteConsultarTodasEstaciones = coalesce(permiteconsultartodasestaciones, false)
        WHERE p.Id = vid;
        IF NOT FOUND THEN
            RETURN QUERY SELECT vid, false, format('No existe el perfil %s', vid);
            RETURN;
        END IF;
    END IF;
    IF coalesce(xmlpermisos::text, '') <> '' THEN
        DELETE FROM PerfilPermisos pp WHERE pp.IdPerfil = vid;
        INSERT INTO PerfilPermisos (IdPerfil, Nivel, IdModulo, IdSubModulo, IdVista)
        SELECT DISTINCT vid, nullif(x.nivel, '')::integer, nullif(x.idModulo, '')::integer,
               nullif(nullif(x.idSubModulo, '')::integer, 0), nullif(nullif(x.idVista, '')::integer, 0)
        FROM XMLTABLE('/DSXMLPermisos/XMLPermisos' PASSING xmlpermisos
                      COLUMNS idModulo text PATH 'idModulo', idSubModulo text PATH 'idSubModulo', idVista text PATH 'idVista',
                              isChecked text PATH 'isChecked', nivel text PATH 'nivel') x
        WHERE lower(x.isChecked) = 'true';
    END IF;
    RETURN QUERY SELECT vid, true, NULL::text;
END $$;

-- Edición de un perfil existente y sus permisos.
CREATE FUNCTION sp_actualizar_menu_permisos(idperfil integer, nombreperfil text, superuser boolean DEFAULT false,
                                            adminuser boolean DEFAULT false,
                                            permiteconsultarunaestacion boolean DEFAULT false,
                                            permiteconsultarmultiplesestaciones boolean DEFAULT false,
                                            permiteconsultartodasestaciones boolean DEFAULT false, xmlpermisos xml DEFAULT NULL)
RETURNS TABLE("Exitoso" boolean, "ErrorMensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Perfiles p WHERE p.Id = idperfil) THEN
        RETURN QUERY SELECT false, format('No existe el perfil %s', idperfil);
        RETURN;
    END IF;
    RETURN QUERY SELECT g."Exitoso", g."ErrorMensaje"
                 FROM sp_guardar_perfil(idperfil, nombreperfil, superuser, adminuser, permiteconsultarunaestacion,
                                        permiteconsultarmultiplesestaciones, permiteconsultartodasestaciones, xmlpermisos) g;
END $$;

-- Catálogo del menú ----------------------------------------------------------------------------

CREATE FUNCTION sp_consulta_modulos(idperfil integer DEFAULT NULL, idmodulo integer DEFAULT NULL)
RETURNS TABLE("Id" integer, "Nombre" text)
LANGUAGE sql AS $$
    SELECT m.Id, m.Nombre FROM Modulos m WHERE coalesce($2, 0) = 0 OR m.Id = $2 ORDER BY m.Id;
$$;

CREATE FUNCTION sp_consulta_submodulos(idperfil integer DEFAULT NULL, idmodulo integer DEFAULT NULL, idsubmodulo integer DEFAULT NULL)
RETURNS TABLE("Id" integer, "Nombre" text, "IdModulo" integer, "RouteURL" text, "Modulo" text)
LANGUAGE sql AS $$
    SELECT s.Id, s.Nombre, s.IdModulo, s.RouteURL, m.Nombre
    FROM SubModulos s JOIN Modulos m ON m.Id = s.IdModulo
    WHERE (coalesce($2, 0) = 0 OR s.IdModulo = $2) AND (coalesce($3, 0) = 0 OR s.Id = $3)
    ORDER BY s.IdModulo, s.Id;
$$;

CREATE FUNCTION sp_consulta_vistas(idperfil integer DEFAULT NULL, idvista integer DEFAULT NULL)
RETURNS TABLE("Id" integer, "IdModulo" integer, "IdSubModulo" integer, "Nombre" text, "RouteURL" text, "SubModulo" text, "Modulo" text)
LANGUAGE sql AS $$
    SELECT v.Id, v.IdModulo, coalesce(v.IdSubModulo, 0), v.Nombre, v.RouteURL, s.Nombre, m.Nombre
    FROM Vistas v JOIN Modulos m ON m.Id = v.IdModulo LEFT JOIN SubModulos s ON s.Id = v.IdSubModulo
    WHERE coalesce($2, 0) = 0 OR v.Id = $2
    ORDER BY v.IdModulo, v.IdSubModulo, v.Id;
$$;

CREATE FUNCTION sp_guardar_modulo(idmodulo integer DEFAULT NULL, nombre text DEFAULT NULL)
RETURNS TABLE("IdModulo" integer, "Exitoso" boolean, "ErrorMensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vid integer := sp_guardar_modulo.idmodulo;
BEGIN
    IF coalesce(trim(nombre), '') = '' THEN
        RETURN QUERY SELECT vid, false, 'El nombre del módulo es obligatorio'::text;
        RETURN;
    END IF;
    IF coalesce(vid, 0) = 0 THEN
        INSERT INTO Modulos AS m (Nombre) VALUES (trim(nombre)) RETURNING m.Id INTO vid;
    ELSE
        UPDATE Modulos m SET Nombre = trim(sp_guardar_modulo.nombre) WHERE m.Id = vid;
        IF NOT FOUND THEN
            RETURN QUERY SELECT vid, false, format('No existe el módulo %s', vid);
            RETURN;
        END IF;
    END IF;
    RETURN QUERY SELECT vid, true, NULL::text;
END $$;

CREATE FUNCTION sp_guardar_submodulo(idsubmodulo integer DEFAULT NULL, nombre text DEFAULT NULL,
                                     idmodulo integer DEFAULT NULL, routeurl text DEFAULT NULL)
RETURNS TABLE("IdSubModulo" integer, "Exitoso" boolean, "ErrorMensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vid integer := sp_guardar_submodulo.idsubmodulo;
BEGIN
    IF coalesce(trim(nombre), '') = '' THEN
        RETURN QUERY SELECT vid, false, 'El nombre del submódulo es obligatorio'::text;
        RETURN;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM Modulos m WHERE m.Id = idmodulo) THEN
        RETURN QUERY SELECT vid, false, format('No existe el módulo %s', idmodulo);
        RETURN;
    END IF;
    IF coalesce(vid, 0) = 0 THEN
        INSERT INTO SubModulos AS s (Nombre, IdModulo, RouteURL) VALUES (trim(nombre), idmodulo, routeurl)
        RETURNING s.Id INTO vid;
    ELSE
        UPDATE SubModulos s SET Nombre = trim(sp_guardar_submodulo.nombre), IdModulo = sp_guardar_submodulo.idmodulo,
               RouteURL = sp_guardar_submodulo.routeurl
        WHERE s.Id = vid;
        IF NOT FOUND THEN
            RETURN QUERY SELECT vid, false, format('No existe el submódulo %s', vid);
            RETURN;
        END IF;
    END IF;
    RETURN QUERY SELECT vid, true, NULL::text;
END $$;

-- idsubmodulo 0: vista directa del módulo.
CREATE FUNCTION sp_guardar_vista(idvista integer DEFAULT NULL, nombre text DEFAULT NULL, idmodulo integer DEFAULT NULL,
                                 idsubmodulo integer DEFAULT NULL, routeurl text DEFAULT NULL)
RETURNS TABLE("IdVista" integer, "Exitoso" boolean, "ErrorMensaje" text)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    vid integer := sp_guardar_vista.idvista;
    vsub integer := nullif(sp_guardar_vista.idsubmodulo, 0);
BEGIN
    IF coalesce(trim(nombre), '') = '' THEN
        RETURN QUERY SELECT vid, false, 'El nombre de la vista es obligatorio'::text;
        RETURN;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM Modulos m WHERE m.Id = idmodulo) THEN
        RETURN QUERY SELECT vid, false, format('No existe el módulo %s', idmodulo);
        RETURN;
    END IF;
    IF vsub IS NOT NULL AND NOT EXISTS (SELECT 1 FROM SubModulos s WHERE s.Id = vsub AND s.IdModulo = idmodulo) THEN
        RETURN QUERY SELECT vid, false, format('No existe el submódulo %s en el módulo %s', vsub, idmodulo);
        RETURN;
    END IF;
    IF coalesce(vid, 0) = 0 THEN
        INSERT INTO Vistas AS v (Nombre, IdModulo, IdSubModulo, RouteURL) VALUES (trim(nombre), idmodulo, vsub, routeurl)
        RETURNING v.Id INTO vid;
    ELSE
        UPDATE Vistas v SET Nombre = trim(sp_guardar_vista.nombre), IdModulo = sp_guardar_vista.idmodulo,
               IdSubModulo = vsub, RouteURL = sp_guardar_vista.routeurl
        WHERE v.Id = vid;
        IF NOT FOUND THEN
            RETURN QUERY SELECT vid, false, format('No existe la vista %s', vid);
            RETURN;
        END IF;
    END IF;
    RETURN QUERY SELECT vid, true, NULL::text;
END $$;

-- Bitácora de errores --------------------------------------------------------------------------

CREATE FUNCTION sp_guardar_bitacora_errores(proceso text DEFAULT NULL, mensajeerror text DEFAULT NULL,
                                            excepcion text DEFAULT NULL, stacktrace text DEFAULT NULL)
RETURNS TABLE("Id" integer)
LANGUAGE sql AS $$
    INSERT INTO BitacoraErrores (Proceso, MensajeError, Excepcion, StackTrace) VALUES ($1, $2, $3, $4) RETURNING Id;
$$;
