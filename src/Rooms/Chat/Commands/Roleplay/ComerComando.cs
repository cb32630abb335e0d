/*
 * Lets a player consume a food or drink item placed on the tile directly in front of them. It
 * finds a floor item on that tile that AdmComida recognises, checks its Tipo and the player's
 * Hambre, and charges Costo in credits. It then raises Hambre (capped at 100), Energia (with no
 * cap) and Vida (capped at VidaMaxima). When SocketsBarras is set, the refreshed stats go out over
 * WebSockets, and items flagged Servida are removed from the room. A "comer" entry in
 * MultiplesColisiones, set to 5 after a successful meal, blocks repeat use while it is positive.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay.Comida;
using Plus.Database.Interfaces;
using Plus.Sockets.Eventos;
using Plus.Sockets;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class ComerComando : IChatCommand
    {
        public string PermissionRequired => "comando_comida_comer";
        public string Parameters => "%comida%";
        public string Description => "Servir comida.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comer"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("comer", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["comer"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comer"] + "/5]", 1);
                return;
            }

            int Furni = 0;
            Item Servido = null;
            RoomUser u = Session.GetRoomUser();
            if (u == null) return;

            // If several recognised items share the tile, the last one in GetFloor order wins.
            foreach (Item Objeto in Room.GetRoomItemHandler().GetFloor)
            {
                if (Objeto.GetX == u.SquareInFront.X && Objeto.GetY == u.SquareInFront.Y)
                {
                    // If nothing on the tile matches, Servido stays null, and the check below
                    // reports that no food is there.
                    if (AdmComida.ObComida(Objeto.BaseItem) != null)
                    {
                        Servido = Objeto;
                        Furni = Objeto.BaseItem;
                    }
                }
            }

            Comida Comida = AdmComida.ObComida(Furni);

            if (Comida == null || Servido == null)
            {
                Session.SendWhisper("No hay comida en frente de ti.", 1);
                return;
            }

            // Only the types "Comida" and "Bebida" can be consumed; other entries known to
            // AdmComida are refused.
            if (Comida.Tipo != "Comida" && Comida.Tipo != "Bebida")
            {
                Session.SendWhisper("No puedes comer esto.", 1);
                return;
            }


            // A player whose Hambre is at 100 is refused before any money is taken.
            if (Session.GetRoleplay().Hambre >= 100)
            {
                Session.SendWhisper("Por ahora no tienes hambre.", 1);
                return;
            }

            // Items with a Costo of 0 or less skip payment. Otherwise a player with fewer credits
            // than the cost is refused; for example, 40 credits cannot buy a 50-credit item.
            if (Comida.Costo > 0)
            {
                if (Session.GetHabbo().Credits < Comida.Costo)
                {
                    Session.SendWhisper("No tienes dinero para pagar esta comida.", 1);
                    return;
                }
                else
                {
                    Session.GetHabbo().Credits -= Comida.Costo;
                    Session.GetRoleplay().ActualizarCreditos();
                }
            }

            Juego.Chat(Session, Comida.ComerTexto, 6);

            // Foods whose Hambre is 0 or less add no hunger at all. Otherwise the total is
            // capped at 100; for example 90 + 30 gives 100.
            if (Comida.Hambre > 0)
            {
                int Hambre = Session.GetRoleplay().Hambre + Comida.Hambre;
                if (Hambre >= 100) Session.GetRoleplay().Hambre = 100;
                else Session.GetRoleplay().Hambre = Hambre;
            }

            if (Comida.Energia > 0)
            {
                // Energia is added with no upper bound in this method.
                int Energia = Session.GetRoleplay().Energia + Comida.Energia;
                Session.GetRoleplay().Energia = Energia;
            }

            if (Comida.Vida > 0)
            {
                // Vida is capped at VidaMaxima: with 80 out of a maximum of 100, a food giving 30
                // leaves 100.
                int Vida = Session.GetRoleplay().Vida + Comida.Vida;
                if (Vida >= Session.GetRoleplay().VidaMaxima) Session.GetRoleplay().Vida = Session.GetRoleplay().VidaMaxima;
                else Session.GetRoleplay().Vida = Vida;
            }
            // The stats message is built after all three stats are updated, so it carries the new
            // values.
            if (Session.GetRoleplay().SocketsBarras) WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);

            // Only items marked Servida are taken out of the room; others stay on the tile and can
            // be eaten again.
            if (Comida.Servida) Juego.QuitarFurni(Session, Servido, false, Room, false, 0);

            // The cooldown is set only after a successful meal, because every refusal above
            // returns first.
            Session.GetRoleplay().MultiplesColisiones["comer"] = 5;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
