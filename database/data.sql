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

-- Everyday city commands: bank, phone, relations, houses, taxi, emotes, food, study, gym
-- Fabio is a bank teller, Hector a waiter who serves food but not drinks, Gema a citizen;
-- Fabio and Gema carry a glock.
INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room, account_created) VALUES
    (600, 'fabio', 1, 'Ciudadano', 'M', 5000, 1, UNIX_TIMESTAMP() - 864000),
    (601, 'gema', 1, 'Ciudadano', 'F', 5000, 1, UNIX_TIMESTAMP() - 864000),
    (602, 'hector', 1, 'Ciudadano', 'M', 5000, 1, UNIX_TIMESTAMP() - 864000);

INSERT INTO rooms (id, caption, description, owner, mapa, width, height, door_x, door_y) VALUES
    (600, 'Casa de Fabio', 'casa', 600, '0', 8, 8, 0, 0),
    (601, 'Restaurante', 'restaurante taxi', 3, '0', 10, 10, 0, 0);

INSERT IGNORE INTO furniture (id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (900388, 'rol_pesas', 'Pesas', 1, 'default', 1),
    (9048, 'rol_caminadora', 'Caminadora', 1, 'default', 1);

INSERT INTO furniture (id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (60000, 'rol_table_restaurante', 'Mesa del Restaurante', 1, 'default', 1);

-- An ATM in the bank, the weights and the treadmill in the gym, a table in the restaurant.
INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (60000, 3, 1000001, 8, '0', 8, 8, 0, 0),
    (60001, 3, 900388, 14, '0', 2, 2, 0, 0),
    (60002, 3, 9048, 14, '0', 5, 2, 0, 0),
    (60003, 3, 60000, 601, '0', 3, 3, 0, 0);

INSERT INTO `groups` (id, name, badge) VALUES
    (600, 'Banco', 'b0601X'),
    (601, 'Restaurante', 'b0602X');

INSERT INTO rol_empresas (id, empresa, sala) VALUES
    (600, 'Banco', '8'),
    (601, 'Restaurante', '601');

INSERT INTO rol_empresas_puestos (id_empleo, id_empleo_puesto, puesto_nombre, puesto_mision, pago, comandos) VALUES
    (600, 1, 'Cajero', 'Atender a los clientes del banco', 40, 'banco'),
    (601, 1, 'Mesero', 'Servir la comida', 30, 'servir,comida');

INSERT INTO rol_usuarios (id, id_empleo, id_empleo_puesto, cuenta_bancaria) VALUES
    (600, 600, 1, 2000),
    (601, 0, 0, 1000),
    (602, 601, 1, 0);

INSERT INTO rol_estadisticas (id) VALUES (600), (601), (602);

INSERT INTO rol_usuarios_mochila (usuario_id, objeto, cantidad) VALUES
    (601, 'Botiquines', 2),
    (601, 'Energizantes', 1);

INSERT INTO rol_usuarios_armas (usuario_id, arma_id, balas_cartucho, balas_inv, efecto, imagen, recarga) VALUES
    (600, 1, 12, 10, 164, 'glock.png', 3),
    (601, 1, 12, 24, 164, 'glock.png', 3);

INSERT INTO rol_casas (id, item_id, roomId, owner_id, forsale, price, insideRoom) VALUES
    (600, 0, 1, 600, '0', 0, 600);

INSERT INTO permissions_commands (command, group_id, subscription_id) VALUES
    ('comando_banco_cambiar_moneda', 1, 0),
    ('comando_banco_depositar', 1, 0),
    ('comando_banco_retirar', 1, 0),
    ('comando_banco_saldo', 1, 0),
    ('comando_casas_vender', 1, 0),
    ('comando_comida_comer', 1, 0),
    ('comando_comida_servir', 1, 0),
    ('comando_estudios_leer', 1, 0),
    ('comando_estudios_parar_lectura', 1, 0),
    ('comando_general_buscados', 1, 0),
    ('comando_general_dar', 1, 0),
    ('comando_general_fianza', 1, 0),
    ('comando_general_modo', 1, 0),
    ('comando_general_parar_taxi', 1, 0),
    ('comando_general_policia', 1, 0),
    ('comando_general_poof', 1, 0),
    ('comando_general_recompensa', 1, 0),
    ('comando_general_salir', 1, 0),
    ('comando_general_taxi', 1, 0),
    ('comando_gimnasio_correr', 1, 0),
    ('comando_gimnasio_entrenar', 1, 0),
    ('comando_gimnasio_pesas', 1, 0),
    ('comando_interacciones_abrazo', 1, 0),
    ('comando_interacciones_autografo', 1, 0),
    ('comando_interacciones_besar', 1, 0),
    ('comando_interacciones_bloquear', 1, 0),
    ('comando_interacciones_bofetada', 1, 0),
    ('comando_interacciones_desbloquear', 1, 0),
    ('comando_interacciones_escupir', 1, 0),
    ('comando_interacciones_girar', 1, 0),
    ('comando_interacciones_lamer_pies', 1, 0),
    ('comando_interacciones_moco', 1, 0),
    ('comando_interacciones_patear', 1, 0),
    ('comando_interacciones_respirar', 1, 0),
    ('comando_interacciones_saltar', 1, 0),
    ('comando_interacciones_suicidarse', 1, 0),
    ('comando_interacciones_usar_medicina', 1, 0),
    ('comando_interacciones_vomitar', 1, 0),
    ('comando_movil', 1, 0),
    ('comando_movil_responder', 1, 0),
    ('comando_relaciones_relacion', 1, 0);

-- The web page channel: Walter and Ximena, a square with two plot signs (Ximena's plots for
-- sale: one with its house room 1103, one with no house yet, which the purchase builds with a
-- pair of doors), a market the taxi reaches and an alley it doesn't; Walter is level 3 and
-- carries a glock.
INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room) VALUES
    (1100, 'walter', 1, 'Ciudadano', 'M', 5000, 1100),
    (1101, 'ximena', 1, 'Ciudadano', 'F', 500, 1100);

INSERT INTO rooms (id, caption, description, owner, mapa, width, height, door_x, door_y) VALUES
    (1100, 'Plaza', 'ciudad calle taxi armas', 3, '1', 12, 12, 0, 0),
    (1101, 'Mercado', 'ciudad taxi', 3, '1', 10, 10, 0, 0),
    (1102, 'Callejon', 'ciudad', 3, '1', 8, 8, 0, 0),
    (1103, '[Interior Casa] Número #1100', 'casa', 1101, '0', 8, 8, 0, 0);

INSERT INTO furniture (id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (1100, 'rol_puerta_casa', 'Puerta de Casa', 1, 'default', 1),
    (110000, 'rol_letrero_terreno', 'Letrero de Terreno', 1, 'letrero', 1);

INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (110000, 3, 110000, 1100, '0', 4, 4, 0, 2),
    (110001, 3, 110000, 1100, '0', 8, 8, 0, 2);

INSERT INTO rol_casas (id, item_id, roomId, StartX, StartY, EndX, EndY, owner_id, forsale, price, insideRoom) VALUES
    (1100, 110000, 1100, 4, 4, 7, 6, 1101, '1', 2000, 1103),
    (1101, 110001, 1100, 8, 8, 10, 10, 1101, '1', 3000, 0);

INSERT INTO rol_usuarios (id, nivel) VALUES
    (1100, 3);

INSERT INTO rol_estadisticas (id) VALUES (1100);

INSERT INTO rol_usuarios_armas (usuario_id, arma_id, balas_cartucho, balas_inv, efecto, imagen, recarga) VALUES
    (1100, 1, 12, 24, 164, 'glock.png', 3);

-- Staff commands and events: purge, 1vs1, Nascar, automatic events, the bomb
-- Tomas is the only staff of rank 8, the rank that holds "pruebas" (the unique box, the
-- gunsmith's upgrades, the short room robbery). The Nascar race starts with 40 players: the nine
-- racers and everyone else.
INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room) VALUES
    (1000, 'tomas', 8, 'Staff', 'M', 5000, 1),
    (1001, 'ursula', 1, 'Ciudadano', 'F', 500, 1),
    (1002, 'victor', 1, 'Ciudadano', 'M', 500, 1),
    (1003, 'piloto1', 1, 'Piloto', 'M', 500, 1001),
    (1004, 'piloto2', 1, 'Piloto', 'F', 500, 1001),
    (1005, 'piloto3', 1, 'Piloto', 'M', 500, 1001),
    (1006, 'piloto4', 1, 'Piloto', 'F', 500, 1001),
    (1007, 'piloto5', 1, 'Piloto', 'M', 500, 1001),
    (1008, 'piloto6', 1, 'Piloto', 'F', 500, 1001),
    (1009, 'piloto7', 1, 'Piloto', 'M', 500, 1001),
    (1010, 'piloto8', 1, 'Piloto', 'F', 500, 1001),
    (1011, 'piloto9', 1, 'Piloto', 'M', 500, 1001);

-- :respawn ambulancias places the ambulances in room 30.
INSERT INTO rooms (id, caption, description, owner, mapa, width, height, door_x, door_y) VALUES
    (30, 'Cochera de Ambulancias', 'ambulancias', 3, '0', 10, 10, 0, 0),
    (1000, 'Arena 1vs1', '1vs1 golpes', 3, '1', 10, 10, 0, 0),
    (1001, 'Pista Nascar', 'nascar', 3, '1', 16, 16, 0, 0);

INSERT INTO permissions_commands (command, group_id, subscription_id) VALUES
    ('comando_general_evento', 1, 0),
    ('comando_eventos_participar', 1, 0),
    ('comando_evento_abrir_purga', 7, 0),
    ('comando_evento_cerrar_purga', 7, 0),
    ('comando_iniciar_evento', 7, 0),
    ('comando_terminar_evento', 7, 0),
    ('comando_staff_activar_bomba', 7, 0),
    ('comando_staff_actualizar_usuario', 7, 0),
    ('comando_staff_alerta_hotel', 7, 0),
    ('comando_staff_arresto', 7, 0),
    ('comando_staff_autos_usuario', 7, 0),
    ('comando_staff_cambiar_color', 7, 0),
    ('comando_staff_cambiar_puesto', 7, 0),
    ('comando_staff_cnn', 7, 0),
    ('comando_staff_dar_arma', 7, 0),
    ('comando_staff_dar_auto', 7, 0),
    ('comando_staff_dar_avion', 7, 0),
    ('comando_staff_dar_caja', 7, 0),
    ('comando_staff_dar_estadistica', 7, 0),
    ('comando_staff_dar_municion', 7, 0),
    ('comando_staff_enviar_sala', 7, 0),
    ('comando_staff_enviar_usuario', 7, 0),
    ('comando_staff_estado', 7, 0),
    ('comando_staff_filtro', 7, 0),
    ('comando_staff_incendio_tiempo', 7, 0),
    ('comando_staff_lista_empleados', 7, 0),
    ('comando_staff_matar', 7, 0),
    ('comando_staff_parar_trabajo', 7, 0),
    ('comando_staff_quitar_objeto', 7, 0),
    ('comando_staff_respawn', 7, 0),
    ('comando_staff_revivir_sala', 7, 0),
    ('comando_staff_trabajar', 7, 0),
    ('comando_staff_tu_a_mi', 7, 0),
    ('comando_staff_vip', 7, 0),
    ('comando_staff_yo_a_ti', 7, 0),
    ('command_disconnect', 7, 0),
    ('pruebas', 8, 0);

INSERT INTO rol_respawn (tipo, sala_id, pos_x, pos_y, pos_z, rotacion) VALUES
    ('patrulla', 22, 2, 2, 0, 2),
    ('patrulla', 22, 2, 4, 0, 2),
    ('transito', 22, 5, 2, 0, 2),
    ('swat', 22, 5, 4, 0, 2),
    ('ambulancia', 30, 2, 2, 0, 2),
    ('ambulancia', 30, 2, 4, 0, 2);

INSERT INTO rol_eventos_automaticos (modo, hora, minuto) VALUES
    ('unovsuno', 20, 0),
    ('nascar', 21, 0);

-- Shops, trade, cars and planes
-- Ivan buys, with money and roles (gotw_points) for both armed planes, the caza's camouflage
-- and a golden glock; Julia sells in the shops and works the smithy, garage and airport, Kevin
-- is a traffic officer, Julia2 deals; a petrol pump stands in the petrol station.
INSERT INTO users (id, username, `rank`, motto, gender, credits, gotw_points, home_room) VALUES
    (700, 'ivan', 1, 'Ciudadano', 'M', 1000000, 50, 1),
    (701, 'julia', 1, 'Ciudadano', 'F', 1000, 0, 1),
    (702, 'kevin', 1, 'Ciudadano', 'M', 1000, 0, 1),
    (703, 'julia2', 1, 'Ciudadano', 'F', 0, 0, 1);

INSERT INTO `groups` (id, name, badge) VALUES
    (700, 'Comercio', 'b0901X'),
    (701, 'Transito', 'b0902X'),
    (702, 'Cartel', 'b0903X');

INSERT INTO rol_empresas (id, empresa, sala) VALUES
    (700, 'Comercio', '*'),
    (701, 'Transito', '*'),
    (702, 'Cartel', '*');

INSERT INTO rol_empresas_puestos (id_empleo, id_empleo_puesto, puesto_nombre, puesto_mision, pago, comandos) VALUES
    (700, 1, 'Vendedor', 'Atender las tiendas', 40, 'armeria,automotriz,aeropuerto,farmacia,herreria,taller'),
    (701, 1, 'Agente', 'Vigilar el transito', 40, 'transito'),
    (702, 1, 'Dealer', 'Vender en la calle', 30, 'narco');

INSERT INTO rol_usuarios (id, id_empleo, id_empleo_puesto) VALUES
    (701, 700, 1),
    (702, 701, 1),
    (703, 702, 1);

INSERT INTO rol_estadisticas (id) VALUES (701), (702), (703);

INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (70000, 1, 201, 13, '0', 5, 5, 0, 0);

INSERT INTO permissions_commands (command, group_id, subscription_id) VALUES
    ('comando_aeropuerto_mejorar_avion', 1, 0),
    ('comando_aeropuerto_reparar_avion', 1, 0),
    ('comando_armeria_color_arma', 1, 0),
    ('comando_armeria_mejorar_arma', 1, 0),
    ('comando_automoviles_conducir', 1, 0),
    ('comando_automoviles_estacionarse', 1, 0),
    ('comando_automoviles_garage', 1, 0),
    ('comando_automoviles_gasolina', 1, 0),
    ('comando_aviones_aterrizar', 1, 0),
    ('comando_aviones_ataque', 1, 0),
    ('comando_aviones_disparar', 1, 0),
    ('comando_aviones_hangar', 1, 0),
    ('comando_aviones_saterrizar', 1, 0),
    ('comando_aviones_svolar', 1, 0),
    ('comando_aviones_volar', 1, 0),
    ('comando_taller_mejorar_auto', 1, 0),
    ('comando_taller_reparar_auto', 1, 0),
    ('comando_transito_devolver_auto', 1, 0),
    ('comando_transito_multa', 1, 0),
    ('comando_transito_pagar_multa', 1, 0),
    ('comando_transito_quitar_multa', 1, 0),
    ('comando_ventas_comprar', 1, 0),
    ('comando_ventas_comprar_arma', 1, 0),
    ('comando_ventas_comprar_armamento', 1, 0),
    ('comando_ventas_comprar_auto', 1, 0),
    ('comando_ventas_comprar_avion', 1, 0),
    ('comando_ventas_comprar_medicina', 1, 0),
    ('comando_ventas_comprar_municion', 1, 0),
    ('comando_ventas_comprar_proteccion', 1, 0),
    ('comando_ventas_comprar_tienda', 1, 0),
    ('comando_ventas_oferta', 1, 0),
    ('comando_ventas_rechazar', 1, 0),
    ('comando_ventas_vender_arma', 1, 0),
    ('comando_ventas_vender_auto', 1, 0),
    ('comando_ventas_vender_avion', 1, 0),
    ('comando_ventas_vender_droga', 1, 0),
    ('comando_ventas_vender_medicina', 1, 0);

-- Furniture interactions and bots
INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room) VALUES
    (1200, 'yago', 1, 'Ciudadano', 'M', 1000, 1),
    (1201, 'zoe', 1, 'Ciudadano', 'F', 500, 1);

-- Zoe grows crops for the farm (job permission "narco") and is tired.
INSERT INTO `groups` (id, name, badge) VALUES
    (1200, 'Granja', 'b0701X');

INSERT INTO rol_empresas (id, empresa, sala) VALUES
    (1200, 'Granja', '15');

INSERT INTO rol_empresas_puestos (id_empleo, id_empleo_puesto, puesto_nombre, puesto_mision, ropa_hombre, ropa_mujer, pago, comandos) VALUES
    (1200, 1, 'Cultivador', 'Cultivar la granja', 'ch-3030-82.lg-3023-82', 'ch-3030-82.lg-3023-82', 30, 'narco');

INSERT INTO rol_usuarios (id, id_empleo, id_empleo_puesto, energia) VALUES
    (1201, 1200, 1, 50);

INSERT INTO rol_estadisticas (id) VALUES (1201);

-- Yago caught some fish, and parked his plane in the airport.
INSERT INTO rol_usuarios_mochila (usuario_id, objeto, cantidad) VALUES
    (1200, 'Sardina', 12),
    (1200, 'Trucha', 3);

INSERT INTO rol_usuarios_aviones (usuario_id, avion_id, sala_id, pos_x, pos_y, pos_z, furni, imagen) VALUES
    (1200, 1, 7, 5, 5, 0, 111, 'avioneta.png');

-- Each interactor serves the definitions of its interaction type (Consola.Interactores).
UPDATE furniture SET interaction_type = 'cajero' WHERE id = 1000001;
UPDATE furniture SET interaction_type = 'piedra' WHERE id = 203;
UPDATE furniture SET interaction_type = 'cajas' WHERE id IN (208, 209);
UPDATE furniture SET interaction_type = 'avion' WHERE id IN (111, 112, 113, 114);
UPDATE furniture SET interaction_type = 'objeto_robado' WHERE id IN (150, 151, 152, 153, 154, 155);

INSERT INTO furniture (id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (120001, 'rol_mina', 'Roca de Mina', 1, 'mina', 2),
    (120002, 'rol_maquina_energia', 'Maquina de Energizantes', 1, 'energia', 1),
    (120003, 'rol_bote_basura', 'Bote de Basura', 1, 'basura', 2);

INSERT IGNORE INTO furniture (id, item_name, public_name, sprite_id, stack_height, interaction_type, interaction_modes_count) VALUES
    (77711, 'rol_traga_monedas', 'Maquina Traga Monedas', 0, 1, 'tragamonedas', 1),
    (55854, 'easter13_sshrooms', 'Hongos', 4982, 0.5, 'cultivo', 2),
    (18038256, 'gm_saumuraiono', 'Planta de Marihuana', 18038256, 0.5, 'cultivo', 2),
    (445457, 'rol_rubi', 'Rubi', 0, 0.5, 'default', 1),
    (9680, 'rol_diamante', 'Diamante', 0, 0.5, 'default', 1),
    (1000000010, 'rol_tesoro', 'Cofre del Tesoro', 0, 0.5, 'default', 1),
    (5045, 'rol_corona', 'Corona de Oro', 0, 0.5, 'default', 1);

-- ATM in the bank, mine in the smithy, slot machine and trash can in the street, Yago's boxes
-- and stolen goods in the parcel office, energy machine in the gym, the rock in prison,
-- crops on the farm, Yago's plane and one of the government's in the airport.
INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (120001, 3, 1000001, 8, '0', 3, 3, 0, 4),
    (120002, 3, 120001, 16, '0', 4, 4, 0, 4),
    (120003, 3, 77711, 1, '0', 8, 2, 0, 4),
    (120004, 1200, 208, 24, '0', 2, 2, 0, 4),
    (120005, 1200, 209, 24, '0', 4, 2, 0, 4),
    (120006, 3, 120002, 14, '0', 3, 3, 0, 4),
    (120007, 3, 203, 4, '0', 5, 5, 0, 4),
    (120008, 3, 55854, 15, '0', 3, 3, 0, 4),
    (120009, 3, 18038256, 15, '0', 6, 3, 0, 4),
    (120010, 1200, 111, 7, '0', 5, 5, 0, 2),
    (120011, 3, 112, 7, '0', 8, 8, 0, 2),
    (120012, 3, 120003, 1, '0', 10, 10, 0, 4),
    (120013, 1200, 155, 24, '0', 6, 6, 0, 4),
    (120014, 1200, 152, 24, '0', 8, 6, 0, 4);

-- The gunsmith in the armoury and the fish buyer at the lake.
INSERT INTO bots (id, user_id, room_id, name, ai_type, x, y) VALUES
    (1200, 0, 5, 'Armero', 'tienda', 5, 1),
    (1201, 0, 18, 'Pescador', 'pescador', 6, 1);

-- Police, crime, court, combat, hospital and pets
-- Lucas is a police officer, Lucas2 a SWAT agent and Lucas3 a staff officer; Marta is a nurse
-- and Marta2 a paramedic, Olga a judge and Olga2 a vet. Nico carries a glock, a bat, two
-- protections and mushrooms, and owns the sedan parked in the alley, the dog Rex (in the alley)
-- and the cat Misi (dead, in his inventory); Nico2 carries a bat.
INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room) VALUES
    (800, 'lucas', 1, 'Policia', 'M', 500, 1),
    (801, 'marta', 1, 'Enfermera', 'F', 500, 2),
    (802, 'nico', 1, 'Ciudadano', 'M', 500, 1),
    (803, 'olga', 1, 'Jueza', 'F', 500, 11),
    (804, 'lucas2', 1, 'Swat', 'M', 500, 1),
    (805, 'olga2', 1, 'Veterinaria', 'F', 500, 23),
    (806, 'nico2', 1, 'Ciudadano', 'M', 500, 1),
    (807, 'marta2', 1, 'Paramedico', 'F', 500, 2),
    (808, 'lucas3', 7, 'Staff', 'M', 500, 1);

-- The alley allows punches, weapons and robbing players; the jewellery shop can be robbed.
INSERT INTO rooms (id, caption, description, owner, mapa, width, height, door_x, door_y) VALUES
    (800, 'Callejon', 'ciudad golpes armas robo', 3, '1', 12, 12, 0, 0),
    (801, 'Joyeria', 'joyeria taxi robosala', 3, '1', 10, 10, 0, 0);

-- An ATM and Nico's sedan stand in the alley; cars are floor items of interaction "automovil".
UPDATE furniture SET interaction_type = 'automovil' WHERE id BETWEEN 101 AND 104;
INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (80000, 1, 1000001, 800, '0', 3, 3, 0, 2),
    (80001, 1, 101, 800, '0', 8, 8, 0, 2);

INSERT INTO bots (id, user_id, room_id, name, ai_type, x, y) VALUES
    (800, 802, 800, 'Rex', 'pet', 5, 5),
    (801, 802, 0, 'Misi', 'pet', 0, 0);

INSERT INTO bots_petdata (id, vida_actual, vida_maxima) VALUES
    (800, 50, 50),
    (801, 0, 40);

INSERT INTO `groups` (id, name, badge) VALUES
    (800, 'Corte', 'b0801X'),
    (801, 'Swat', 'b0802X'),
    (802, 'Veterinaria', 'b0803X'),
    (803, 'Ambulancias', 'b0804X');

INSERT INTO rol_empresas (id, empresa, sala) VALUES
    (800, 'Corte', '11'),
    (801, 'Swat', '*'),
    (802, 'Veterinaria', '23'),
    (803, 'Ambulancias', '*');

INSERT INTO rol_empresas_puestos (id_empleo, id_empleo_puesto, puesto_nombre, puesto_mision, ropa_hombre, ropa_mujer, pago, comandos) VALUES
    (800, 1, 'Jueza', 'Dictar sentencia', 'ch-3030-92.lg-3023-92', 'ch-3030-92.lg-3023-92', 60, 'corte'),
    (801, 1, 'Agente', 'Controlar motines', 'ch-3030-1408.lg-3023-1408', 'ch-3030-1408.lg-3023-1408', 60, 'swat'),
    (802, 1, 'Veterinaria', 'Curar mascotas', 'ch-3032-83.lg-3023-83', 'ch-3032-83.lg-3023-83', 40, 'veterinario'),
    (803, 1, 'Paramedico', 'Llevar a los heridos', 'ch-3032-1408.lg-3023-1408', 'ch-3032-1408.lg-3023-1408', 40, 'paramedico');

INSERT INTO rol_usuarios (id, id_empleo, id_empleo_puesto) VALUES
    (800, 1, 1),
    (801, 2, 1),
    (803, 800, 1),
    (804, 801, 1),
    (805, 802, 1),
    (807, 803, 1),
    (808, 1, 1);

INSERT INTO rol_estadisticas (id) VALUES (800), (801), (803), (804), (805), (807), (808);

INSERT INTO rol_usuarios_armas (usuario_id, arma_id, balas_cartucho, balas_inv, efecto, imagen, recarga) VALUES
    (800, 1, 12, 24, 164, 'glock.png', 3),
    (800, 2, 1, 0, 165, 'paralizadora.png', 5),
    (802, 1, 12, 24, 164, 'glock.png', 3),
    (802, 7, 0, 0, 170, 'bate.png', 0),
    (806, 7, 0, 0, 170, 'bate.png', 0);

INSERT INTO rol_usuarios_mochila (usuario_id, objeto, cantidad) VALUES
    (802, 'Protecciones', 2),
    (802, 'Hongos', 2);

-- Nico's sedan is parked in the alley: its room, tile and base item are those of item 80001.
INSERT INTO rol_usuarios_autos (usuario_id, auto_id, propietario_id, velocidad, efecto, sala_id, posicion_x, posicion_y, posicion_z, furni_id, imagen) VALUES
    (802, 1, 802, 1, 21, 800, 8, 8, 0, 101, 'sedan.png');

INSERT INTO permissions_commands (command, group_id, subscription_id) VALUES
    ('comando_combate_disparar', 1, 0),
    ('comando_combate_golpear', 1, 0),
    ('comando_combate_proteccion', 1, 0),
    ('comando_combate_quitar', 1, 0),
    ('comando_combate_recargar', 1, 0),
    ('comando_combate_usar', 1, 0),
    ('comando_corte_decision_juicio', 1, 0),
    ('comando_corte_juicio', 1, 0),
    ('comando_corte_ser_jurado', 1, 0),
    ('comando_corte_votar_juicio', 1, 0),
    ('comando_crimen_fuga', 1, 0),
    ('comando_crimen_motin', 1, 0),
    ('comando_crimen_robar', 1, 0),
    ('comando_crimen_robar_auto', 1, 0),
    ('comando_crimen_robar_boveda', 1, 0),
    ('comando_crimen_robar_cajero', 1, 0),
    ('comando_crimen_robar_sala', 1, 0),
    ('comando_crimen_usar_droga', 1, 0),
    ('comando_hospital_ambulancia', 1, 0),
    ('comando_hospital_curar', 1, 0),
    ('comando_hospital_vida', 1, 0),
    ('comando_mascotas_atacar', 1, 0),
    ('comando_mascotas_dejar_atacar', 1, 0),
    ('comando_mascotas_dejar_pasear', 1, 0),
    ('comando_mascotas_pasear', 1, 0),
    ('comando_policia_apoyo', 1, 0),
    ('comando_policia_arrestar', 1, 0),
    ('comando_policia_buscar', 1, 0),
    ('comando_policia_desparalizar', 1, 0),
    ('comando_policia_eliminar_buscado', 1, 0),
    ('comando_policia_escoltar', 1, 0),
    ('comando_policia_esposar', 1, 0),
    ('comando_policia_liberar', 1, 0),
    ('comando_policia_llevar', 1, 0),
    ('comando_policia_localizar', 1, 0),
    ('comando_policia_paralizar', 1, 0),
    ('comando_swat_bomba_gas', 1, 0),
    ('comando_veterinario_revivir', 1, 0),
    ('comandos_empresas', 7, 0);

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
UPDATE furniture SET interaction_type = 'camion' WHERE id IN (204, 205, 206, 207, 212, 213, 214);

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

-- Every roleplay row keeps its user's look as the clothes a revival puts back (Juego.Poof
-- "poof"), as the row made at the first login does.
UPDATE rol_usuarios JOIN users ON users.id = rol_usuarios.id SET rol_usuarios.ropa = users.look;
