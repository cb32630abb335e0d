/*
 * Lets a server on shift place a food or drink item on the tile in front of them. Without
 * comandos_empresas, the caller needs an Empresa, the "servir" job permission and to be working; a
 * "servir" cooldown of 10 then applies. The named item is found with AdmComida.ObBebidasYComida
 * and must pass AdmComida.PuedeServir for the caller's room user. It must also match the caller's
 * "comida" or "bebida" permission and be marked Servida. It is then placed with Juego.PonerFurni
 * on top of the highest item on that tile.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay.Comida;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class ServirComando : IChatCommand
    {
        public string PermissionRequired => "comando_comida_servir";
        public string Parameters => "%comida%";
        public string Description => "Servir comida.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
            {
                if (Session.GetRoleplay().Empresa == null)
                {
                    return;
                }
            }
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
            {
                if (!Juego.EmpleoPermiso(Session, "servir"))
                {
                    return;
                }
                if (!Session.GetRoleplay().Trabajando)
                {
                    return;
                }
            }

            // Exactly one argument is expected, the food name, which is read from Params[1].
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :servir %comando%", 1);
                return;
            }

            // The cooldown is checked only after the permission and argument checks, so those
            // refusals never touch it.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("servir"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("servir", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["servir"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["servir"] + "/10]", 1);
                return;
            }

            string msj = Params.Length >= 1 ? Params[1] : "";

            Comida ComidaS = AdmComida.ObBebidasYComida(msj);
            RoomUser Usuario = Session.GetHabbo().GetRoomUser();

            if (ComidaS == null)
            {
                Session.SendWhisper("No se encontro la comida.", 1);
                return;
            }
            if (!AdmComida.PuedeServir(Usuario))
            {
                Session.SendWhisper("Busca un lugar para servir", 1);
                return;
            }
            // Comida needs the "comida" permission and Bebida needs the "bebida" one. A refused
            // player gets the list from ObComidaServir.
            if (ComidaS.Tipo == "Comida" && !Juego.EmpleoPermiso(Session, "comida"))
            {
                Session.SendWhisper("Puedes servir: " + AdmComida.ObComidaServir(Session), 1);
                return;
            }
            if (ComidaS.Tipo == "Bebida" && !Juego.EmpleoPermiso(Session, "bebida"))
            {
                Session.SendWhisper("Puedes servir: " + AdmComida.ObComidaServir(Session), 1);
                return;
            }
            // Items not marked Servida cannot be placed; both branches send the same message.
            if (!ComidaS.Servida)
            {
                if (ComidaS.Tipo == "Bebida") Session.SendWhisper("Puedes servir: " + AdmComida.ObComidaServir(Session), 1);
                else Session.SendWhisper("Puedes servir: " + AdmComida.ObComidaServir(Session), 1);
                return;
            }

            // The item starts at floor level 0. If the tile in front holds items, the new one sits
            // at the highest item's TotalHeight; on a counter 1.2 high, for example, it is placed
            // at 1.2.
            double MaximaAltura = 0;

            Item Highest;
            if (Room.GetGameMap().GetHighestItemForSquare(Usuario.SquareInFront, out Highest))
            {
                if (Highest != null) MaximaAltura = Highest.TotalHeight;
            }

            Juego.Chat(Session, ComidaS.ServirTexto, 6);
            Juego.PonerFurni(Session, ComidaS.ItemId, 0, Usuario.SquareInFront.X, Usuario.SquareInFront.Y, MaximaAltura, Usuario.RotBody, false, Room.Id, true, "0", true);

            Session.GetHabbo().GetStats().AchievementPoints += 5;
            // The cooldown is set only after a successful placement, because all refusals return
            // earlier.
            Session.GetRoleplay().MultiplesColisiones["servir"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
