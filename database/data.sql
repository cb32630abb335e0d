-- The data the server needs to run: players, rooms, furniture, settings and rights.
SET NAMES utf8mb4;

INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room) VALUES
    (1, 'ana', 1, 'Ciudadano', 'F', 500, 1),
    (2, 'bob', 1, 'Ciudadano', 'M', 500, 1),
    (3, 'carlos', 7, 'Staff', 'M', 5000, 1),
    (4, 'dani', 1, 'Ciudadano', 'M', 500, 1),
    (5, 'eva', 1, 'Ciudadano', 'F', 500, 1);

-- The rooms the settings name (rol.sala.*) follow the street, the hospital and Ana's house.
INSERT INTO rooms (id, caption, description, owner, mapa, width, height, door_x, door_y) VALUES
    (1, 'Calle Principal', 'ciudad calle taxi auto golpes', 3, '1', 12, 12, 0, 0),
    (2, 'Hospital', 'hospital taxi zonasegura', 3, '1', 10, 10, 0, 0),
    (3, 'Casa de Ana', 'casa', 1, '0', 8, 8, 0, 0),
    (4, 'Prision', 'prision', 3, '1', 10, 10, 0, 0),
    (5, 'Armeria', 'armeria taxi robosala', 3, '1', 10, 10, 0, 0),
    (6, 'Automotriz', 'automotriz taxi auto garage', 3, '1', 10, 10, 0, 0),
    (7, 'Aeropuerto', 'aeropuerto taxi avion hangar', 3, '1', 12, 12, 0, 0),
    (8, 'Banco', 'banco taxi robosala', 3, '1', 10, 10, 0, 0),
    (9, 'Biblioteca', 'biblioteca taxi lectura robosala', 3, '1', 10, 10, 0, 0),
    (10, 'Boveda', 'boveda', 3, '0', 8, 8, 0, 0),
    (11, 'Corte', 'corte taxi', 3, '1', 10, 10, 0, 0),
    (12, 'Farmacia', 'farmacia taxi robosala', 3, '1', 10, 10, 0, 0),
    (13, 'Gasolineria', 'gasolineria taxi auto', 3, '1', 10, 10, 0, 0),
    (14, 'Gimnasio', 'gimnasio taxi', 3, '1', 10, 10, 0, 0),
    (15, 'Granja', 'granja taxi', 3, '1', 10, 10, 0, 0),
    (16, 'Herreria', 'herreria taxi', 3, '1', 10, 10, 0, 0),
    (17, 'Iglesia', 'iglesia taxi', 3, '1', 10, 10, 0, 0),
    (18, 'Lago', 'lago taxi', 3, '1', 12, 12, 0, 0),
    (19, 'Museo', 'museo taxi robosala', 3, '1', 10, 10, 0, 0),
    (20, 'Tienda de Ropa', 'ropa taxi robosala', 3, '1', 10, 10, 0, 0),
    (21, 'Taller', 'taller taxi auto', 3, '1', 10, 10, 0, 0),
    (22, 'Tutorial', 'tutorial', 3, '0', 10, 10, 0, 0),
    (23, 'Veterinario', 'veterinario taxi', 3, '1', 10, 10, 0, 0),
    (24, 'Paqueteria', 'paqueteria taxi robosala', 3, '1', 10, 10, 0, 0);

INSERT INTO furniture (id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (1, 'lampara', 'Lampara', 1, 'default', 2),
    (201, 'rol_gasolinera', 'Surtidor', 1, 'default', 1),
    (202, 'rol_territorio', 'Bandera de Territorio', 1, 'default', 1),
    (203, 'rol_piedra', 'Piedra', 1, 'default', 1),
    (204, 'rol_ambulancia', 'Ambulancia', 1, 'default', 1),
    (205, 'rol_patrulla', 'Patrulla', 1, 'default', 1),
    (206, 'rol_camioneta_swat', 'Camioneta Swat', 1, 'default', 1),
    (207, 'rol_patrulla_transito', 'Patrulla de Transito', 1, 'default', 1),
    (208, 'rol_caja_diaria', 'Caja Diaria', 0.5, 'default', 1),
    (209, 'rol_caja_unica', 'Caja Unica', 0.5, 'default', 1),
    (210, 'rol_silla_juicio', 'Silla de Juicio', 1, 'default', 1),
    (211, 'rol_silla_jurado', 'Silla del Jurado', 1, 'default', 1),
    (212, 'rol_camioneta_valores', 'Camioneta de Valores', 1, 'default', 1),
    (213, 'rol_camion_basura', 'Camion de Basura', 1, 'default', 1),
    (214, 'rol_camion_bomberos', 'Camion de Bomberos', 1, 'default', 1),
    (1000001, 'rol_cajero', 'Cajero', 1, 'default', 1);

INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (1, 1, 1, 1, '0', 5, 5, 0, 4);

INSERT INTO permissions_commands (command, group_id, subscription_id) VALUES
    ('comando_automoviles_autos', 1, 0),
    ('comando_casas_cancelar_venta', 1, 0),
    ('comando_combate_armas', 1, 0),
    ('comando_general_ciudadano', 1, 0),
    ('comando_general_conectados', 1, 0),
    ('comando_general_mapa', 1, 0),
    ('comando_general_mochila', 1, 0),
    ('comando_general_precios', 1, 0),
    ('comando_general_salaid', 1, 0),
    ('comando_general_salas_activas', 1, 0),
    ('comando_general_tiempos', 1, 0),
    ('comando_general_yo', 1, 0),
    ('mod_tool', 7, 0);

-- The settings src/Roleplay/Juego.cs reads.
INSERT INTO server_settings (`key`, `value`) VALUES
    ('hotel.nombre', 'Ciudad'),
    ('rol.sala.hospital', '2'),
    ('rol.sala.prision', '4'),
    ('rol.sala.armeria', '5'),
    ('rol.sala.automotriz', '6'),
    ('rol.sala.aeropuerto', '7'),
    ('rol.sala.banco', '8'),
    ('rol.sala.biblioteca', '9'),
    ('rol.sala.boveda', '10'),
    ('rol.sala.corte', '11'),
    ('rol.sala.farmacia', '12'),
    ('rol.sala.gasolineria', '13'),
    ('rol.sala.gimnasio', '14'),
    ('rol.sala.granja', '15'),
    ('rol.sala.herreria', '16'),
    ('rol.sala.iglesia', '17'),
    ('rol.sala.lago', '18'),
    ('rol.sala.museo', '19'),
    ('rol.sala.ropa', '20'),
    ('rol.sala.taller', '21'),
    ('rol.sala.tutorial', '22'),
    ('rol.sala.veterinario', '23'),
    ('rol.sala.paqueteria', '24'),
    ('rol.furni.cajero', '1000001'),
    ('rol.furni.gasolineria', '201'),
    ('rol.furni.territorio', '202'),
    ('rol.furni.piedra', '203'),
    ('rol.furni.ambulancia', '204'),
    ('rol.furni.patrulla', '205'),
    ('rol.furni.camioneta_swat', '206'),
    ('rol.furni.patrulla_transito', '207'),
    ('rol.furni.caja_diaria', '208'),
    ('rol.furni.caja_unica', '209'),
    ('rol.furni.silla_juicio', '210'),
    ('rol.furni.silla_jurado', '211'),
    ('rol.furni.camioneta_valores', '212'),
    ('rol.furni.camion_basura', '213'),
    ('rol.furni.camion_bomberos', '214'),
    ('rol.ropa.prision_hombre', 'lg-280-1323.sh-3016-92.ch-220-1323'),
    ('rol.ropa.prision_mujer', 'lg-710-1323.sh-3016-92.ch-3067-1323'),
    ('rol.ropa.hospital_hombre', 'lg-280-83.ch-215-83'),
    ('rol.ropa.hospital_mujer', 'lg-710-83.ch-635-83'),
    ('rol.otros.cantidad_jurado', '3'),
    ('rol.otros.policias_motin', '2'),
    ('rol.otros.policias_boveda', '2'),
    ('rol.otros.policias_sala', '1'),
    ('rol.otros.policias_fuga', '2'),
    ('rol.otros.policias_museo', '2');

-- Companies are groups too: the group of the same id gives the name and badge.
INSERT INTO `groups` (id, name, badge) VALUES
    (1, 'Policia', 'b0503X'),
    (2, 'Hospital', 'b0101X');

INSERT INTO rol_empresas (id, empresa, sala) VALUES
    (1, 'Policia', '*'),
    (2, 'Hospital', '2');

INSERT INTO rol_empresas_puestos (id_empleo, id_empleo_puesto, puesto_nombre, puesto_mision, ropa_hombre, ropa_mujer, pago, comandos) VALUES
    (1, 1, 'Cadete', 'Cuidar la ciudad', 'ch-3030-110.lg-3023-110', 'ch-3030-110.lg-3023-110', 50, 'policia'),
    (2, 1, 'Enfermero', 'Curar a los heridos', 'ch-3032-1408.lg-3023-1408', 'ch-3032-1408.lg-3023-1408', 40, 'hospital,paramedico');

INSERT INTO rol_mafias (id, nombre, descripcion, placa, fundador, fundacion, color_uno, color_dos) VALUES
    (1, 'Los Lobos', 'La mafia del puerto', 'b0101X', 2, UNIX_TIMESTAMP(), '#000000', '#ff0000');

INSERT INTO rol_mafias_puestos (mafia_id, puesto_id, nombre) VALUES
    (1, 1, 'Reclutado'),
    (1, 2, 'Fundador');

-- Carlos works for the police, Bob founded Los Lobos; Ana carries a glock, a bat and two
-- first-aid kits, Bob owns a car.
INSERT INTO rol_usuarios (id, id_empleo, id_empleo_puesto, id_mafia, id_mafia_puesto, cuenta_bancaria) VALUES
    (1, 0, 0, 0, 0, 1000),
    (2, 0, 0, 1, 2, 0),
    (3, 1, 1, 0, 0, 0);

INSERT INTO rol_estadisticas (id) VALUES (1), (2), (3);

INSERT INTO rol_usuarios_armas (usuario_id, arma_id, balas_cartucho, balas_inv, efecto, imagen, recarga) VALUES
    (1, 1, 12, 24, 164, 'glock.png', 3),
    (1, 7, 0, 0, 170, 'bate.png', 0);

INSERT INTO rol_usuarios_mochila (usuario_id, objeto, cantidad) VALUES
    (1, 'Botiquines', 2);

INSERT INTO rol_usuarios_autos (usuario_id, auto_id, propietario_id, velocidad, efecto, furni_id, imagen) VALUES
    (2, 1, 2, 1, 21, 101, 'sedan.png');

INSERT INTO rol_casas (id, item_id, roomId, owner_id, forsale, price, insideRoom) VALUES
    (1, 0, 1, 1, '1', 20000, 3);

-- Roleplay catalogues, the furniture they name, the in-game clock and the territories.
INSERT INTO furniture (id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (101, 'rol_auto_sedan', 'Sedán Familiar', 1, 'default', 1),
    (102, 'rol_auto_deportivo', 'Deportivo Rojo', 1, 'default', 1),
    (103, 'rol_auto_todoterreno', 'Todoterreno 4x4', 1, 'default', 1),
    (104, 'rol_auto_blindado', 'Camioneta Blindada', 1, 'default', 1),
    (105, 'rol_auto_sedan_turbo', 'Sedán Turbo', 1, 'default', 1),
    (106, 'rol_auto_deportivo_negro', 'Deportivo Negro', 1, 'default', 1),
    (111, 'rol_avion_avioneta', 'Avioneta', 1, 'default', 1),
    (112, 'rol_avion_caza', 'Caza', 1, 'default', 1),
    (113, 'rol_avion_bombardero', 'Bombardero', 1, 'default', 1),
    (114, 'rol_avion_caza_camuflado', 'Caza Camuflado', 1, 'default', 1),
    (120, 'rol_kit_cargador', 'Kit de Cargador Extendido', 0.5, 'default', 1),
    (121, 'rol_kit_recarga', 'Kit de Recarga Rápida', 0.5, 'default', 1),
    (122, 'rol_kit_pintura', 'Kit de Pintura Dorada', 0.5, 'default', 1),
    (130, 'rol_trofeo_dorado', 'Trofeo Dorado', 1, 'default', 1),
    (140, 'rol_carga_joyas', 'Cofre de Joyas', 0.5, 'default', 1),
    (141, 'rol_carga_lingote', 'Lingote de Oro', 0.5, 'default', 1),
    (142, 'rol_carga_documentos', 'Maletín de Documentos', 0.5, 'default', 1),
    (143, 'rol_carga_dinero', 'Saco de Dinero', 0.5, 'default', 1),
    (150, 'rol_robo_sedan', 'Sedán Robado', 1, 'default', 1),
    (151, 'rol_robo_deportivo', 'Deportivo Robado', 1, 'default', 1),
    (152, 'rol_robo_todoterreno', 'Todoterreno Robado', 1, 'default', 1),
    (153, 'rol_robo_blindado', 'Camioneta Blindada Robada', 1, 'default', 1),
    (154, 'rol_robo_avioneta', 'Avioneta Robada', 1, 'default', 1),
    (155, 'rol_robo_cuadro', 'Cuadro Robado', 0.5, 'default', 1),
    (160, 'rol_comida_hamburguesa', 'Hamburguesa', 0.1, 'default', 1),
    (161, 'rol_comida_pizza', 'Pizza', 0.1, 'default', 1),
    (162, 'rol_comida_taco', 'Taco', 0.1, 'default', 1),
    (163, 'rol_bebida_refresco', 'Refresco', 0.1, 'default', 1),
    (164, 'rol_bebida_cafe', 'Café', 0.1, 'default', 1),
    (45453, 'rol_museo_cuadro', 'Cuadro del Museo', 1, 'default', 1);

INSERT INTO rol_armas (id, arma, energia, dan_minimo, dan_maximo, cartucho, tiempo_carga, rango, disparo_rango, explosivo, radio, costo_creditos, costo_roles, balas_costo, efecto, sonido, imagen, descripcion, venta, sala_venta) VALUES
    (1, 'glock', 5, 8, 15, 12, 3, '1', 6, '0', 0, 2500, 0, 5, 164, 'glock', 'glock.png', 'Pistola semiautomática de 9 mm, el arma de la policía.', '1', 5),
    (2, 'paralizadora', 3, 1, 2, 1, 5, '1', 4, '0', 0, 0, 0, 0, 165, 'paralizadora', 'paralizadora.png', 'Pistola eléctrica que paraliza al objetivo. Solo para policías.', '0', 0),
    (3, 'cana', 0, 1, 1, 0, 0, '0', 1, '0', 0, 150, 0, 0, 166, '', 'cana.png', 'Caña de pescar sencilla para el lago.', '0', 0),
    (4, 'supercana', 0, 1, 1, 0, 0, '0', 1, '0', 0, 1500, 5, 0, 167, '', 'supercana.png', 'Caña de pescar profesional, pesca más rápido.', '0', 0),
    (5, 'rpg', 20, 40, 80, 1, 8, '1', 10, '1', 2, 50000, 50, 500, 168, 'rpg', 'rpg.png', 'Lanzacohetes capaz de derribar aviones.', '1', 5),
    (6, 'navaja', 2, 3, 7, 0, 0, '0', 1, '0', 0, 300, 0, 0, 169, 'navaja', 'navaja.png', 'Navaja plegable para el cuerpo a cuerpo.', '1', 5),
    (7, 'bate', 3, 2, 6, 0, 0, '0', 1, '0', 0, 200, 0, 0, 170, 'bate', 'bate.png', 'Bate de béisbol de madera.', '1', 5),
    (8, 'escopeta', 8, 15, 30, 6, 4, '1', 4, '0', 0, 8000, 0, 20, 171, 'escopeta', 'escopeta.png', 'Escopeta de corto alcance y mucho daño.', '1', 5);

INSERT INTO rol_autos (id, auto, combustible, costo, efecto, furni, descripcion, velocidad, imagen, garage, blindaje, venta) VALUES
    (1, 'sedan', '1', 15000, 21, 101, 'Sedán familiar, cómodo y económico.', 1, 'sedan.png', 'Sedán Familiar', 0, '1'),
    (2, 'deportivo', '1', 60000, 22, 102, 'Deportivo rojo, el más rápido de la ciudad.', 4, 'deportivo.png', 'Deportivo Rojo', 0, '1'),
    (3, 'todoterreno', '1', 35000, 23, 103, 'Todoterreno 4x4 para cualquier camino.', 2, 'todoterreno.png', 'Todoterreno 4x4', 10, '1'),
    (4, 'blindado', '1', 120000, 24, 104, 'Camioneta blindada que resiste disparos.', 2, 'blindado.png', 'Camioneta Blindada', 50, '0');

INSERT INTO rol_aviones (id, avion, costo, metralletas, lanzacohetes, bombas, efecto, furni, imagen) VALUES
    (1, 'avioneta', 80000, '0', '0', '0', 31, 111, 'avioneta.png'),
    (2, 'caza', 250000, '1', '1', '0', 32, 112, 'caza.png'),
    (3, 'bombardero', 400000, '1', '0', '1', 33, 113, 'bombardero.png');

INSERT INTO rol_mejoras (id, nombre_mejora, codigo_mejora, id_mejora, base_mejora, categoria, costo_creditos, costo_roles, efecto, furni, sonido, imagen, descripcion, extra) VALUES
    (1, 'Cargador Extendido', 'cargador', 1, 'glock', 'Arma', 3000, 0, 0, 120, '', 'glock_cargador.png', 'La glock lleva 6 balas más por cargador.', 'cartucho:6'),
    (2, 'Recarga Rápida', 'rapida', 2, 'escopeta', 'Arma', 5000, 5, 0, 121, '', 'escopeta_rapida.png', 'La escopeta recarga 2 segundos más rápido.', 'recarga:2'),
    (3, 'Glock Dorada', 'dorada', 3, 'glock', 'Arma', 10000, 20, 172, 122, '', 'glock_dorada.png', 'Pintura dorada para la glock.', ''),
    (4, 'Sedán Turbo', 'turbo', 4, 'sedan', 'Auto', 8000, 0, 25, 105, '', 'sedan_turbo.png', 'Motor turbo para el sedán.', ''),
    (5, 'Deportivo Negro', 'negro', 5, 'deportivo', 'Auto', 12000, 10, 26, 106, '', 'deportivo_negro.png', 'Pintura negra mate para el deportivo.', ''),
    (6, 'Caza Camuflado', 'camuflaje', 6, 'caza', 'Avion', 30000, 25, 34, 114, '', 'caza_camuflado.png', 'Camuflaje militar para el caza.', '');

INSERT INTO rol_cajas (id, premio, tipo, valor, caja) VALUES
    (1, '$500 billetes', 'creditos', '500', 'diaria,unica'),
    (2, '10 diamantes', 'diamantes', '10', 'diaria'),
    (3, '50 duckets', 'duckets', '50', 'diaria'),
    (4, '5 roles', 'roles', '5', 'diaria,unica'),
    (5, 'una glock', 'arma', '1', 'unica'),
    (6, 'un Sedán Familiar', 'auto', '1', 'unica'),
    (7, 'una avioneta', 'avion', '1', 'unica'),
    (8, 'un Trofeo Dorado', 'furni', '130', 'unica');

INSERT INTO rol_cargas (id, carga, sala_entrega, nivel, blindaje, furni, creditos, diamantes, duckets) VALUES
    (1, 'joyas', 2, 1, 10, 140, 500, 0, 0),
    (2, 'lingotes de oro', 1, 2, 25, 141, 1000, 5, 0),
    (3, 'documentos secretos', 3, 3, 40, 142, 1500, 10, 20),
    (4, 'dinero del banco', 2, 3, 50, 143, 2000, 0, 50);

INSERT INTO rol_robos (id, nombre, furni_robo, furni_original, tipo, venta_tipo, venta_min, venta_max, nivel, extra) VALUES
    (1, 'Sedán robado', 150, 101, 'auto', 'creditos', 2000, 5000, 1, '1'),
    (2, 'Deportivo robado', 151, 102, 'auto', 'creditos', 8000, 15000, 2, '2'),
    (3, 'Todoterreno robado', 152, 103, 'auto', 'creditos', 5000, 9000, 2, '3'),
    (4, 'Camioneta blindada robada', 153, 104, 'auto', 'diamantes', 20, 50, 3, '4'),
    (5, 'Avioneta robada', 154, 111, 'avion', 'roles', 10, 30, 3, '1'),
    (6, 'cuadro del museo', 155, 45453, 'furni', 'duckets', 100, 300, 2, '0');

INSERT INTO rol_comida (id, nombre, tipo, item_id, costo, vida, energia, hambre, servir_texto, comer_texto, servida) VALUES
    (1, 'hamburguesa', 'Comida', 160, 15, 10, 5, 30, '*sirve una hamburguesa*', '*se come una hamburguesa*', '1'),
    (2, 'pizza', 'Comida', 161, 20, 15, 5, 40, '*sirve una rebanada de pizza*', '*se come una rebanada de pizza*', '1'),
    (3, 'taco', 'Comida', 162, 10, 5, 3, 20, '*sirve un taco*', '*se come un taco*', '1'),
    (4, 'refresco', 'Bebida', 163, 5, 0, 10, 5, '*sirve un refresco*', '*se toma un refresco*', '1'),
    (5, 'cafe', 'Bebida', 164, 8, 0, 20, 5, '*sirve un café*', '*se toma un café*', '1');

INSERT INTO rol_tiempo (rol_day, rol_month, rol_year, rol_hours, rol_minutes, rol_seconds) VALUES
    (1, 1, 2020, 8, 0, 0);

INSERT INTO rol_territorios (sala_id, mafia_id) VALUES
    (1, 0),
    (3, 0);

-- Jobs and companies, shifts, cash trucks, fishing, firefighters and fires, mafias and territories
-- Pablo manages the cash-truck company and founded Los Halcones; Sergio is a firefighter with a
-- fishing rod; Rosa is a citizen to hire and invite. The truck rooms carry "valores" in their
-- description: the depot (Paqueteria) and the jeweller's every cargo goes to.
INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room) VALUES
    (900, 'pablo', 1, 'Ciudadano', 'M', 5000, 1),
    (901, 'rosa', 1, 'Ciudadano', 'F', 500, 1),
    (902, 'sergio', 1, 'Ciudadano', 'M', 5000, 1);

INSERT INTO rooms (id, caption, description, owner, mapa, width, height, door_x, door_y) VALUES
    (900, 'Joyeria', 'valores taxi', 3, '1', 10, 10, 0, 0),
    (901, 'Estacion de Bomberos', 'bomberos taxi', 3, '1', 10, 10, 0, 0),
    (902, 'Callejon', 'taxi', 3, '1', 10, 10, 0, 0),
    (903, 'Muelle', 'lago taxi', 3, '1', 10, 10, 0, 0);

UPDATE rooms SET description = CONCAT(description, ' valores') WHERE id = 24;
UPDATE rol_cargas SET sala_entrega = 900;

INSERT IGNORE INTO furniture (id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (3530, 'rol_lago_agua', 'Agua del Lago', 0, 'default', 1);
UPDATE furniture SET interaction_type = 'camion' WHERE id IN (212, 214);

-- The cash truck at the depot, the fire engine at the station, a territory flag and the lake.
INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (90000, 3, 212, 24, '0', 1, 1, 0, 2),
    (90001, 3, 214, 901, '0', 1, 1, 0, 2),
    (90002, 3, 202, 902, '0', 2, 2, 0, 0),
    (90003, 3, 3530, 903, '0', 1, 1, 0, 0);

INSERT INTO `groups` (id, name, badge) VALUES
    (900, 'Valores Seguros', 'b0201X'),
    (901, 'Bomberos', 'b0301X');

INSERT INTO rol_empresas (id, empresa, sala) VALUES
    (900, 'Valores Seguros', '24,900'),
    (901, 'Bomberos', '*');

INSERT INTO rol_empresas_puestos (id_empleo, id_empleo_puesto, puesto_nombre, puesto_mision, ropa_hombre, ropa_mujer, supervisor, gerente, pago, comandos) VALUES
    (900, 1, 'Chofer', 'Transportar valores', 'ch-3030-64.lg-3023-64', 'ch-3030-64.lg-3023-64', '0', '0', 30, 'valores'),
    (900, 2, 'Supervisor', 'Vigilar los envios', 'ch-3030-64.lg-3023-64', 'ch-3030-64.lg-3023-64', '1', '0', 45, 'valores'),
    (900, 3, 'Gerente', 'Dirigir la empresa', 'ch-3030-64.lg-3023-64', 'ch-3030-64.lg-3023-64', '0', '1', 60, 'valores'),
    (901, 1, 'Bombero', 'Apagar incendios', 'ch-3030-100.lg-3023-100', 'ch-3030-100.lg-3023-100', '0', '0', 40, 'bomberos');

INSERT INTO rol_mafias (id, nombre, descripcion, placa, fundador, fundacion, color_uno, color_dos) VALUES
    (900, 'Los Halcones', 'La mafia del muelle', 'b0102X', 900, UNIX_TIMESTAMP(), '#0000ff', '#ffffff');

INSERT INTO rol_mafias_puestos (mafia_id, puesto_id, nombre) VALUES
    (900, 1, 'Reclutado'),
    (900, 2, 'Fundador');

INSERT INTO rol_usuarios (id, id_empleo, id_empleo_puesto, id_mafia, id_mafia_puesto, nivel) VALUES
    (900, 900, 3, 900, 2, 3),
    (901, 0, 0, 0, 0, 1),
    (902, 901, 1, 0, 0, 3);

INSERT INTO rol_estadisticas (id) VALUES (900), (901), (902);

INSERT INTO rol_usuarios_armas (usuario_id, arma_id, efecto, imagen) VALUES
    (902, 3, 166, 'cana.png');

INSERT INTO rol_territorios (sala_id, mafia_id) VALUES
    (902, 0);

INSERT IGNORE INTO server_settings (`key`, `value`) VALUES
    ('rol.otros.incendio_tiempo', '22');

INSERT INTO permissions_commands (command, group_id, subscription_id) VALUES
    ('comando_trabajo_trabajar', 1, 0),
    ('comando_trabajo_parar', 1, 0),
    ('comando_trabajo_contratar', 1, 0),
    ('comando_trabajo_despedir', 1, 0),
    ('comando_trabajo_puesto', 1, 0),
    ('comando_trabajo_renunciar', 1, 0),
    ('comando_trabajo_sancion', 1, 0),
    ('comando_empleos_empleados', 1, 0),
    ('comando_empleos_empresas', 1, 0),
    ('comando_empleos_mis_comandos', 1, 0),
    ('comando_empleos_radio', 1, 0),
    ('comando_empresas_cargar', 1, 0),
    ('comando_empresas_descargar', 1, 0),
    ('comando_empresas_pescar', 1, 0),
    ('comando_bomberos_manguera', 1, 0),
    ('comando_mafia_crear', 1, 0),
    ('comando_mafia_invitar', 1, 0),
    ('comando_mafia_expulsar', 1, 0),
    ('comando_mafia_ascender', 1, 0),
    ('comando_mafia_bajar', 1, 0),
    ('comando_mafia_salir', 1, 0),
    ('comando_mafia_eliminar', 1, 0),
    ('comando_mafia', 1, 0),
    ('comando_mafia_chat', 1, 0),
    ('comando_mafia_territorio', 1, 0),
    ('comando_mafia_territorios', 1, 0);
