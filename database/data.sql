-- The data the server needs to run: players, rooms, furniture, settings and rights.
SET NAMES utf8mb4;

INSERT INTO users (id, username, `rank`, motto, gender, credits, home_room, account_created) VALUES
    (1, 'ana', 1, 'Ciudadano', 'F', 500, 1, UNIX_TIMESTAMP()),
    (2, 'bob', 1, 'Ciudadano', 'M', 500, 1, UNIX_TIMESTAMP()),
    (3, 'carlos', 7, 'Staff', 'M', 5000, 1, UNIX_TIMESTAMP());

INSERT INTO rooms (id, caption, description, owner, width, height, door_x, door_y) VALUES
    (1, 'Calle Principal', 'ciudad calle taxi', 1, 12, 12, 0, 0),
    (2, 'Hospital', 'hospital taxi', 3, 10, 10, 0, 0),
    (3, 'Casa de Ana', 'casa', 1, 8, 8, 0, 0);

INSERT INTO furniture (id, sprite_id, item_name, public_name, stack_height, interaction_type, interaction_modes_count) VALUES
    (1, 1, 'lampara', 'Lampara', 1, 'default', 2);

INSERT INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES
    (1, 1, 1, 1, '0', 5, 5, 0, 4);

INSERT INTO permissions_commands (command, group_id, subscription_id) VALUES
    ('comando_general_salaid', 1, 0),
    ('comando_casas_cancelar_venta', 1, 0);

INSERT INTO rol_casas (id, item_id, roomId, owner_id, forsale, price, insideRoom) VALUES
    (1, 0, 1, 1, '1', 20000, 3);
