/*
 * Sells protection items to a player standing in the armory room. Execute rejects players
 * elsewhere or on any job or vehicle duty, then applies the "comprar_arma" cooldown key. It clamps
 * the requested quantity and charges credits only when the player can pay for all of it. The
 * cooldown of 30 is set after the attempt, whether the purchase succeeded or was refused for lack
 * of money.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ComprarProteccionComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_ventas_comprar_proteccion"; }
        }

        public string Parameters
        {
            get { return "%cantidad%"; }
        }

        public string Description
        {
            get { return "Comprar proteccion."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetHabbo().CurrentRoomId != HabboHotel.Roleplay.Juego.SalaArmeria)
            {
                Session.SendWhisper("Dirigete a la armeria para la entrega de tu arma.", 1);
                return;
            }

            // Any one of these work or vehicle flags blocks buying.
            if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                return;
            }

            // The key is created at zero on first use so the indexer below can be read; a positive
            // value means the wait is still running.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_arma"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("comprar_arma", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["comprar_arma"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_arma"] + "/30]", 1);
                return;
            }

            int Cantidad;
            // The quantity is clamped to 1..50, and a missing or non-numeric value becomes 1; for
            // example "80" buys 50 and "-3" buys 1.
            if (Params.Length > 1 && Int32.TryParse(Params[1], out Cantidad))
            {
                if (Cantidad < 1)
                    Cantidad = 1;
                else if (Cantidad > 50)
                    Cantidad = 50;
            }
            else
            {
                Cantidad = 1;
            }

            // The total is the unit price from PrecioObjeto times the quantity; a unit price of
            // 100 with quantity 5 costs 500. The check below allows the purchase when credits
            // exactly equal the price.
            int Precio = Session.GetRoleplay().PrecioObjeto(ObjetoMochila.Protecciones) * Cantidad;
            if (!(Session.GetHabbo().Credits < Precio))
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*compro " + Cantidad + " proteccion(es) por $" + Precio + "*", 6);
                // Inside the success branch, items are added, credits deducted, ActualizarCreditos
                // called and the backpack saved, in that order.
                Session.GetRoleplay().AgregarObjeto(ObjetoMochila.Protecciones, Cantidad);
                Session.GetHabbo().Credits -= Precio;
                Session.GetRoleplay().ActualizarCreditos();
                Session.GetRoleplay().GuardarMochila();
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1, false);
            }
            else
                Session.SendWhisper("No tienes el dinero suficiente para la compra de " + Cantidad + " proteccion(es).", 1);

            Session.GetRoleplay().MultiplesColisiones["comprar_arma"] = 30;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
