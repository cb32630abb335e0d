-- Tables of the server: those of the hotel core's stand-in (users, rooms, furniture, items,
-- server_settings, wordfilter, permissions_commands) and the roleplay's rol_* tables.
SET NAMES utf8mb4;

CREATE TABLE users (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    username VARCHAR(50) NOT NULL UNIQUE,
    `rank` INT NOT NULL DEFAULT 1,
    rank_vip INT NOT NULL DEFAULT 0,
    motto VARCHAR(100) NOT NULL DEFAULT '',
    look VARCHAR(255) NOT NULL DEFAULT 'hr-100-61.hd-180-1.ch-210-66.lg-270-82.sh-290-80',
    gender VARCHAR(1) NOT NULL DEFAULT 'M',
    credits INT NOT NULL DEFAULT 0,
    duckets INT NOT NULL DEFAULT 0,
    diamonds INT NOT NULL DEFAULT 0,
    gotw_points INT NOT NULL DEFAULT 0,
    home_room INT NOT NULL DEFAULT 0,
    account_created DOUBLE NOT NULL DEFAULT 0,
    last_online DOUBLE NOT NULL DEFAULT 0,
    online ENUM('0','1') NOT NULL DEFAULT '0'
);

CREATE TABLE rooms (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    caption VARCHAR(100) NOT NULL,
    description VARCHAR(255) NOT NULL DEFAULT '',
    owner INT NOT NULL DEFAULT 1,
    users_now INT NOT NULL DEFAULT 0,
    mapa ENUM('0','1') NOT NULL DEFAULT '0',
    width INT NOT NULL DEFAULT 10,
    height INT NOT NULL DEFAULT 10,
    door_x INT NOT NULL DEFAULT 0,
    door_y INT NOT NULL DEFAULT 0
);

CREATE TABLE furniture (
    id INT NOT NULL PRIMARY KEY,
    item_name VARCHAR(100) NOT NULL,
    public_name VARCHAR(100) NOT NULL,
    sprite_id INT NOT NULL DEFAULT 0,
    stack_height DOUBLE NOT NULL DEFAULT 1,
    interaction_type VARCHAR(50) NOT NULL DEFAULT 'default',
    interaction_modes_count INT NOT NULL DEFAULT 1
);

CREATE TABLE items (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    user_id INT NOT NULL DEFAULT 1,
    base_item INT NOT NULL,
    room_id INT NOT NULL DEFAULT 0,
    extra_data TEXT NOT NULL DEFAULT '',
    x INT NOT NULL DEFAULT 0,
    y INT NOT NULL DEFAULT 0,
    z DOUBLE NOT NULL DEFAULT 0,
    rot INT NOT NULL DEFAULT 0
);

CREATE TABLE server_settings (
    `key` VARCHAR(100) NOT NULL PRIMARY KEY,
    `value` TEXT NOT NULL
);

-- The chat filter's words, with the user who added each.
CREATE TABLE wordfilter (
    word VARCHAR(100) NOT NULL PRIMARY KEY,
    addedby INT NOT NULL DEFAULT 0
);

-- A right is held from rank group_id and VIP level subscription_id up.
CREATE TABLE permissions_commands (
    command VARCHAR(100) NOT NULL,
    group_id INT NOT NULL DEFAULT 1,
    subscription_id INT NOT NULL DEFAULT 0
);

CREATE TABLE rol_casas (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    item_id INT NOT NULL DEFAULT 0,
    roomId INT NOT NULL DEFAULT 0,
    StarX INT NOT NULL DEFAULT 0,
    StarY INT NOT NULL DEFAULT 0,
    StartX INT NOT NULL DEFAULT 0,
    StartY INT NOT NULL DEFAULT 0,
    EndX INT NOT NULL DEFAULT 0,
    EndY INT NOT NULL DEFAULT 0,
    owner_id INT NOT NULL DEFAULT 0,
    forsale ENUM('0','1') NOT NULL DEFAULT '0',
    price INT NOT NULL DEFAULT 100000,
    enable ENUM('0','1') NOT NULL DEFAULT '1',
    insideRoom INT NOT NULL DEFAULT 0,
    architect_id INT NOT NULL DEFAULT 0,
    type INT NOT NULL DEFAULT 0
);

-- The house doors' teleport pairs, one row each way (Comprar Terreno).
CREATE TABLE room_items_tele_links (
    tele_one_id INT NOT NULL PRIMARY KEY,
    tele_two_id INT NOT NULL
);

ALTER TABLE users
    ADD nombre_color VARCHAR(20) NOT NULL DEFAULT '',
    ADD prefijo VARCHAR(20) NOT NULL DEFAULT '',
    ADD prefijo_color VARCHAR(20) NOT NULL DEFAULT '';

-- Groups: a company's name and badge are those of the group with the company's id.
CREATE TABLE `groups` (
    id INT NOT NULL PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    badge VARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE user_achievements (
    user_id INT NOT NULL,
    `group` VARCHAR(50) NOT NULL,
    progress INT NOT NULL DEFAULT 0,
    PRIMARY KEY (user_id, `group`)
);

-- The roleplay player, one row per user, made at the first login.
CREATE TABLE rol_usuarios (
    id INT NOT NULL PRIMARY KEY,
    id_empleo INT NOT NULL DEFAULT 0,
    id_empleo_puesto INT NOT NULL DEFAULT 0,
    id_mafia INT NOT NULL DEFAULT 0,
    id_mafia_puesto INT NOT NULL DEFAULT 0,
    id_relacion INT NOT NULL DEFAULT 0,
    relacion INT NOT NULL DEFAULT 0,
    nivel INT NOT NULL DEFAULT 1,
    experiencia INT NOT NULL DEFAULT 0,
    vida_actual INT NOT NULL DEFAULT 100,
    vida_maxima INT NOT NULL DEFAULT 100,
    energia INT NOT NULL DEFAULT 100,
    energia_maxima INT NOT NULL DEFAULT 100,
    hambre INT NOT NULL DEFAULT 100,
    cuenta_bancaria INT NOT NULL DEFAULT 0,
    proteccion INT NOT NULL DEFAULT 0,
    conocimiento INT NOT NULL DEFAULT 0,
    fuerza_nivel INT NOT NULL DEFAULT 1,
    fuerza_experiencia INT NOT NULL DEFAULT 0,
    defensa_nivel INT NOT NULL DEFAULT 1,
    defensa_experiencia INT NOT NULL DEFAULT 0,
    libro VARCHAR(100) NOT NULL DEFAULT '',
    ropa VARCHAR(255) NOT NULL DEFAULT '',
    puntos_purga INT NOT NULL DEFAULT 0
);

-- turnos: shifts at the present job; total_* and semanal_*: Rol.TipoEstadistica and
-- Rol.TipoSemanales, by the lower-case name.
CREATE TABLE rol_estadisticas (
    id INT NOT NULL PRIMARY KEY,
    turnos INT NOT NULL DEFAULT 0,
    total_abrazos INT NOT NULL DEFAULT 0,
    total_arrestado INT NOT NULL DEFAULT 0,
    total_arrestos INT NOT NULL DEFAULT 0,
    total_asesinatos INT NOT NULL DEFAULT 0,
    total_asesinatosarma INT NOT NULL DEFAULT 0,
    total_asesinatosgolpe INT NOT NULL DEFAULT 0,
    total_asesinatosmafia INT NOT NULL DEFAULT 0,
    total_curados INT NOT NULL DEFAULT 0,
    total_explosivosdetonados INT NOT NULL DEFAULT 0,
    total_golpesdados INT NOT NULL DEFAULT 0,
    total_golpesrecibidos INT NOT NULL DEFAULT 0,
    total_muertes INT NOT NULL DEFAULT 0,
    total_muertesarma INT NOT NULL DEFAULT 0,
    total_muertesgolpe INT NOT NULL DEFAULT 0,
    total_puntospurga INT NOT NULL DEFAULT 0,
    total_revividos INT NOT NULL DEFAULT 0,
    total_suicidios INT NOT NULL DEFAULT 0,
    total_turnos INT NOT NULL DEFAULT 0,
    semanal_arrestado INT NOT NULL DEFAULT 0,
    semanal_arrestos INT NOT NULL DEFAULT 0,
    semanal_asesinatos INT NOT NULL DEFAULT 0,
    semanal_curados INT NOT NULL DEFAULT 0,
    semanal_muertes INT NOT NULL DEFAULT 0,
    semanal_revividos INT NOT NULL DEFAULT 0,
    semanal_turnos INT NOT NULL DEFAULT 0
);

-- objeto: the name of a Rol.ObjetoMochila.
CREATE TABLE rol_usuarios_mochila (
    usuario_id INT NOT NULL,
    objeto VARCHAR(20) NOT NULL,
    cantidad INT NOT NULL DEFAULT 0,
    PRIMARY KEY (usuario_id, objeto)
);

-- bloqueado_id: a player that usuario_id blocked (:bloquear).
CREATE TABLE rol_usuarios_bloqueados (
    usuario_id INT NOT NULL,
    bloqueado_id INT NOT NULL,
    PRIMARY KEY (usuario_id, bloqueado_id)
);

CREATE TABLE rol_usuarios_armas (
    usuario_id INT NOT NULL,
    arma_id INT NOT NULL,
    balas_cartucho INT NOT NULL DEFAULT 0,
    balas_inv INT NOT NULL DEFAULT 0,
    inventario_balas INT NOT NULL DEFAULT 0,
    efecto INT NOT NULL DEFAULT 0,
    mejora VARCHAR(100) NOT NULL DEFAULT '',
    imagen VARCHAR(255) NOT NULL DEFAULT '',
    tipo_cartucho INT NOT NULL DEFAULT 0,
    recarga INT NOT NULL DEFAULT 0,
    PRIMARY KEY (usuario_id, arma_id)
);

-- usuario_id holds the car now; propietario_id owns it.
CREATE TABLE rol_usuarios_autos (
    usuario_id INT NOT NULL,
    auto_id INT NOT NULL,
    propietario_id INT NOT NULL,
    estado INT NOT NULL DEFAULT 100,
    combustible INT NOT NULL DEFAULT 100,
    velocidad INT NOT NULL DEFAULT 1,
    efecto INT NOT NULL DEFAULT 0,
    sala_id INT NOT NULL DEFAULT 0,
    posicion_x INT NOT NULL DEFAULT 0,
    posicion_y INT NOT NULL DEFAULT 0,
    posicion_z DOUBLE NOT NULL DEFAULT 0,
    furni_id INT NOT NULL DEFAULT 0,
    mejora VARCHAR(100) NOT NULL DEFAULT '',
    imagen VARCHAR(255) NOT NULL DEFAULT '',
    multa INT NOT NULL DEFAULT 0,
    blindaje INT NOT NULL DEFAULT 0
);

CREATE TABLE rol_usuarios_aviones (
    usuario_id INT NOT NULL,
    avion_id INT NOT NULL,
    estado INT NOT NULL DEFAULT 100,
    combustible INT NOT NULL DEFAULT 100,
    balas INT NOT NULL DEFAULT 0,
    misiles INT NOT NULL DEFAULT 0,
    bombas INT NOT NULL DEFAULT 0,
    efecto INT NOT NULL DEFAULT 0,
    sala_id INT NOT NULL DEFAULT 0,
    pos_x INT NOT NULL DEFAULT 0,
    pos_y INT NOT NULL DEFAULT 0,
    pos_z DOUBLE NOT NULL DEFAULT 0,
    furni INT NOT NULL DEFAULT 0,
    mejora VARCHAR(100) NOT NULL DEFAULT '',
    imagen VARCHAR(255) NOT NULL DEFAULT '',
    PRIMARY KEY (usuario_id, avion_id)
);

-- sala: the company's work rooms, a comma list of room ids or '*'.
CREATE TABLE rol_empresas (
    id INT NOT NULL PRIMARY KEY,
    empresa VARCHAR(100) NOT NULL,
    sala VARCHAR(255) NOT NULL DEFAULT '*'
);

-- comandos: the job keywords the rank may use, a lower-case comma list.
CREATE TABLE rol_empresas_puestos (
    id_empleo INT NOT NULL,
    id_empleo_puesto INT NOT NULL,
    puesto_nombre VARCHAR(100) NOT NULL,
    puesto_mision VARCHAR(100) NOT NULL DEFAULT '',
    ropa_hombre VARCHAR(255) NOT NULL DEFAULT '',
    ropa_mujer VARCHAR(255) NOT NULL DEFAULT '',
    supervisor ENUM('0','1') NOT NULL DEFAULT '0',
    gerente ENUM('0','1') NOT NULL DEFAULT '0',
    pago INT NOT NULL DEFAULT 0,
    comandos VARCHAR(255) NOT NULL DEFAULT '',
    PRIMARY KEY (id_empleo, id_empleo_puesto)
);

-- Roleplay catalogues (read whole with SELECT * at start), clock, territories and helper-written tables.

CREATE TABLE rol_armas (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    arma VARCHAR(50) NOT NULL,
    energia INT NOT NULL DEFAULT 0,
    dan_minimo INT NOT NULL DEFAULT 1,
    dan_maximo INT NOT NULL DEFAULT 1,
    cartucho INT NOT NULL DEFAULT 0,
    tiempo_carga INT NOT NULL DEFAULT 0,
    rango ENUM('0','1') NOT NULL DEFAULT '0',
    disparo_rango INT NOT NULL DEFAULT 1,
    explosivo ENUM('0','1') NOT NULL DEFAULT '0',
    radio INT NOT NULL DEFAULT 0,
    costo_creditos INT NOT NULL DEFAULT 0,
    costo_roles INT NOT NULL DEFAULT 0,
    balas_costo INT NOT NULL DEFAULT 0,
    efecto INT NOT NULL DEFAULT 0,
    sonido VARCHAR(100) NOT NULL DEFAULT '',
    imagen VARCHAR(255) NOT NULL DEFAULT '',
    descripcion VARCHAR(255) NOT NULL DEFAULT '',
    venta ENUM('0','1') NOT NULL DEFAULT '0',
    sala_venta INT NOT NULL DEFAULT 0
);

-- auto is the name typed in commands; garage is the name shown in chat.
CREATE TABLE rol_autos (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    auto VARCHAR(50) NOT NULL,
    combustible ENUM('0','1') NOT NULL DEFAULT '1',
    costo INT NOT NULL DEFAULT 0,
    efecto INT NOT NULL DEFAULT 0,
    furni INT NOT NULL DEFAULT 0,
    descripcion VARCHAR(255) NOT NULL DEFAULT '',
    velocidad INT NOT NULL DEFAULT 1,
    imagen VARCHAR(255) NOT NULL DEFAULT '',
    garage VARCHAR(100) NOT NULL DEFAULT '',
    blindaje INT NOT NULL DEFAULT 0,
    venta ENUM('0','1') NOT NULL DEFAULT '0'
);

CREATE TABLE rol_aviones (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    avion VARCHAR(50) NOT NULL,
    costo INT NOT NULL DEFAULT 0,
    metralletas ENUM('0','1') NOT NULL DEFAULT '0',
    lanzacohetes ENUM('0','1') NOT NULL DEFAULT '0',
    bombas ENUM('0','1') NOT NULL DEFAULT '0',
    efecto INT NOT NULL DEFAULT 0,
    furni INT NOT NULL DEFAULT 0,
    imagen VARCHAR(255) NOT NULL DEFAULT ''
);

-- base_mejora = rol_armas.arma / rol_autos.auto / rol_aviones.avion; extra = comma list of key:number.
CREATE TABLE rol_mejoras (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    nombre_mejora VARCHAR(100) NOT NULL,
    codigo_mejora VARCHAR(50) NOT NULL,
    id_mejora INT NOT NULL DEFAULT 0,
    base_mejora VARCHAR(50) NOT NULL DEFAULT '',
    categoria VARCHAR(20) NOT NULL DEFAULT 'Arma',
    costo_creditos INT NOT NULL DEFAULT 0,
    costo_roles INT NOT NULL DEFAULT 0,
    efecto INT NOT NULL DEFAULT 0,
    furni INT NOT NULL DEFAULT 0,
    sonido VARCHAR(100) NOT NULL DEFAULT '',
    imagen VARCHAR(255) NOT NULL DEFAULT '',
    descripcion VARCHAR(255) NOT NULL DEFAULT '',
    extra VARCHAR(255) NOT NULL DEFAULT ''
);

-- caja is a comma list of the boxes that hold the prize (diaria, unica), no spaces.
CREATE TABLE rol_cajas (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    premio VARCHAR(100) NOT NULL,
    tipo VARCHAR(20) NOT NULL,
    valor VARCHAR(50) NOT NULL DEFAULT '0',
    caja VARCHAR(100) NOT NULL DEFAULT 'diaria'
);

CREATE TABLE rol_cargas (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    carga VARCHAR(100) NOT NULL,
    sala_entrega INT NOT NULL DEFAULT 0,
    nivel INT NOT NULL DEFAULT 1,
    blindaje INT NOT NULL DEFAULT 0,
    furni INT NOT NULL DEFAULT 0,
    creditos INT NOT NULL DEFAULT 0,
    diamantes INT NOT NULL DEFAULT 0,
    duckets INT NOT NULL DEFAULT 0
);

-- furni_original = furniture robbed, furni_robo = stolen item given; extra = rol_autos/rol_aviones id.
CREATE TABLE rol_robos (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    nombre VARCHAR(100) NOT NULL,
    furni_robo INT NOT NULL DEFAULT 0,
    furni_original INT NOT NULL DEFAULT 0,
    tipo VARCHAR(20) NOT NULL DEFAULT 'furni',
    venta_tipo VARCHAR(20) NOT NULL DEFAULT 'creditos',
    venta_min INT NOT NULL DEFAULT 0,
    venta_max INT NOT NULL DEFAULT 0,
    nivel INT NOT NULL DEFAULT 1,
    extra VARCHAR(50) NOT NULL DEFAULT '0'
);

-- Keyed in memory by item_id (furniture id); nombre lower case, tipo 'Comida' or 'Bebida'.
CREATE TABLE rol_comida (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    nombre VARCHAR(50) NOT NULL,
    tipo VARCHAR(20) NOT NULL DEFAULT 'Comida',
    item_id INT NOT NULL DEFAULT 0,
    costo INT NOT NULL DEFAULT 0,
    vida INT NOT NULL DEFAULT 0,
    energia INT NOT NULL DEFAULT 0,
    hambre INT NOT NULL DEFAULT 0,
    servir_texto VARCHAR(255) NOT NULL DEFAULT '',
    comer_texto VARCHAR(255) NOT NULL DEFAULT '',
    servida ENUM('0','1') NOT NULL DEFAULT '1'
);

-- The in-game clock: exactly one row, overwritten by an UPDATE without WHERE.
CREATE TABLE rol_tiempo (
    rol_day INT NOT NULL DEFAULT 1,
    rol_month INT NOT NULL DEFAULT 1,
    rol_year INT NOT NULL DEFAULT 2020,
    rol_hours INT NOT NULL DEFAULT 0,
    rol_minutes INT NOT NULL DEFAULT 0,
    rol_seconds INT NOT NULL DEFAULT 0
);

-- mafia_id 0 = the territory is free.
CREATE TABLE rol_territorios (
    sala_id INT NOT NULL PRIMARY KEY,
    mafia_id INT NOT NULL DEFAULT 0
);

CREATE TABLE rol_mafias (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    nombre VARCHAR(50) NOT NULL DEFAULT '',
    descripcion VARCHAR(255) NOT NULL DEFAULT '',
    placa VARCHAR(255) NOT NULL DEFAULT 'b0101X',
    fundador INT NOT NULL DEFAULT 0,
    fundacion INT NOT NULL DEFAULT 0,
    color_uno VARCHAR(20) NOT NULL DEFAULT '',
    color_dos VARCHAR(20) NOT NULL DEFAULT '',
    asesinatos INT NOT NULL DEFAULT 0,
    muertes INT NOT NULL DEFAULT 0,
    puntos INT NOT NULL DEFAULT 0,
    puntos_purga INT NOT NULL DEFAULT 0,
    nivel INT NOT NULL DEFAULT 1,
    experiencia INT NOT NULL DEFAULT 0
);

-- Ranks of a gang: 1 Reclutado and 2 Fundador are created with it.
CREATE TABLE rol_mafias_puestos (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    mafia_id INT NOT NULL DEFAULT 0,
    puesto_id INT NOT NULL DEFAULT 0,
    nombre VARCHAR(50) NOT NULL DEFAULT ''
);

-- placa: 1 vault, 2 ATM, 3 room robbery, 4 territory, 5 car theft; once per gang.
CREATE TABLE rol_mafias_logros (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    mafia INT NOT NULL DEFAULT 0,
    logro VARCHAR(255) NOT NULL DEFAULT '',
    placa INT NOT NULL DEFAULT 0,
    fecha DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE rol_movimientos (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    usuario_uno INT NOT NULL DEFAULT 0,
    usuario_dos INT NOT NULL DEFAULT 0,
    movimiento INT NOT NULL DEFAULT 0
);

CREATE TABLE rol_noticias (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    noticia TEXT NOT NULL DEFAULT '',
    fecha DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE rol_usuarios_historial (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    id_usuario INT NOT NULL DEFAULT 0,
    historial TEXT NOT NULL DEFAULT '',
    fecha DOUBLE NOT NULL DEFAULT 0
);

-- The film shown in a room (salaid); peliculaid is a rol_cine_videos.videoId.
CREATE TABLE rol_cine_peliculas (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    salaid INT NOT NULL DEFAULT 0,
    peliculaid INT NOT NULL DEFAULT 0
);

CREATE TABLE rol_cine_videos (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    videoId INT NOT NULL DEFAULT 0,
    nombrearchivo VARCHAR(255) NOT NULL DEFAULT ''
);

-- Presets are "#rrggbb,intensity,0/1" (the last part: background only).
CREATE TABLE room_items_moodlight (
    item_id INT NOT NULL PRIMARY KEY,
    enabled ENUM('0','1') NOT NULL DEFAULT '0',
    current_preset INT NOT NULL DEFAULT 1,
    preset_one VARCHAR(100) NOT NULL DEFAULT '#000000,255,0',
    preset_two VARCHAR(100) NOT NULL DEFAULT '#000000,255,0',
    preset_three VARCHAR(100) NOT NULL DEFAULT '#000000,255,0'
);

-- id = items.id; data1-3 are hue, saturation, lightness (0-255).
CREATE TABLE room_items_toner (
    id INT NOT NULL PRIMARY KEY,
    enabled ENUM('0','1') NOT NULL DEFAULT '0',
    data1 INT NOT NULL DEFAULT 0,
    data2 INT NOT NULL DEFAULT 0,
    data3 INT NOT NULL DEFAULT 0
);

-- Where :respawn places the service vehicles of each tipo (patrulla, transito, ambulancia, swat).
CREATE TABLE rol_respawn (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    tipo VARCHAR(20) NOT NULL,
    sala_id INT NOT NULL DEFAULT 0,
    pos_x INT NOT NULL DEFAULT 0,
    pos_y INT NOT NULL DEFAULT 0,
    pos_z DOUBLE NOT NULL DEFAULT 0,
    rotacion INT NOT NULL DEFAULT 0
);

-- The automatic events: modo (unovsuno, nascar) opens at hora:minuto of the city's clock.
CREATE TABLE rol_eventos_automaticos (
    modo VARCHAR(20) NOT NULL,
    hora INT NOT NULL DEFAULT 0,
    minuto INT NOT NULL DEFAULT 0
);

-- Bots and pets: ai_type 'tienda' and 'pescador' are loaded with their room (Consola.Bots).
-- Pets (ai_type 'pet') are bots of their owner user_id: in a room at x, y, or in the owner's
-- inventory with room_id 0; bots_petdata (id = bots.id) keeps the roleplay health.
CREATE TABLE bots (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    user_id INT NOT NULL DEFAULT 0,
    room_id INT NOT NULL DEFAULT 0,
    name VARCHAR(100) NOT NULL,
    ai_type VARCHAR(50) NOT NULL DEFAULT 'generic',
    x INT NOT NULL DEFAULT 0,
    y INT NOT NULL DEFAULT 0,
    z DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE bots_petdata (
    id INT NOT NULL PRIMARY KEY,
    vida_actual INT NOT NULL DEFAULT 50,
    vida_maxima INT NOT NULL DEFAULT 50
);
