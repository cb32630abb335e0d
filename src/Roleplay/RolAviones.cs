/*
 * Holds one plane's roleplay state. The constructor looks the plane id up in the game's plane
 * catalogue and copies the plane's id, name and three weapon flags from that entry. Fuel,
 * condition, ammunition, room, position, effect, furniture id, upgrade and image come from its
 * arguments.
 */
using System.Collections.Concurrent;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using log4net;
using Plus.Utilities;

namespace Plus.HabboHotel.Roleplay
{
    public class RolAviones
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay");
        public int AvionId, Combustible, Estado, Balas, Misiles, Bombas, SalaId, PosX, PosY, Efecto, FurniId;
        public string Avion, Ataque, Mejora, Imagen;
        public bool Metralletas, Lanzacohetes, LanzaBombas;
        public double PosZ;

        public RolAviones(int AvionId, int rolCombustible, int rolEstado, int rolBalas, int rolMisiles, int rolBombas, int rolSalaId, int rolPosX, int rolPosY, double rolPosZ, int rolEfecto, int rolFurni, string rolMejora, string rolImagen)
        {
            Aviones.EstructuraAvion aviones = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(AvionId);
            // When the lookup returns null, the error is logged and construction stops, so every
            // field keeps its default: zero numbers, false flags and null strings.
            if (aviones == null) {
                log.Error("Error al cargar el avion id " + AvionId + ".");
                return;
            }

            this.AvionId = aviones.Id;
            this.Avion = aviones.Avion;
            this.Combustible = rolCombustible;
            this.Estado = rolEstado;
            this.Metralletas = aviones.Metralletas;
            this.Lanzacohetes = aviones.Lanzacohetes;
            // LanzaBombas is the catalogue's bomb flag, while Bombas below is the bomb count taken
            // from rolBombas.
            this.LanzaBombas = aviones.Bombas;
            this.Balas = rolBalas;
            this.Misiles = rolMisiles;
            this.Bombas = rolBombas;
            this.SalaId = rolSalaId;
            this.PosX = rolPosX;
            this.PosY = rolPosY;
            this.PosZ = rolPosZ;
            this.Efecto = rolEfecto;
            this.FurniId = rolFurni;
            // Ataque is not a constructor argument and always starts empty.
            this.Ataque = "";
            this.Mejora = rolMejora;
            this.Imagen = rolImagen;
        }
    }
}
