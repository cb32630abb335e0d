-- Tables of the server: those of the hotel core's stand-in (users, rooms, furniture, items,
-- server_settings, permissions_commands) and the roleplay's rol_* tables.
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
    sprite_id INT NOT NULL DEFAULT 0,
    item_name VARCHAR(100) NOT NULL,
    public_name VARCHAR(100) NOT NULL,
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
