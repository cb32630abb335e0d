/*
 * Handles the chat command that buys a plane in the airport room. The guards check room, argument
 * count, work state and cooldown. They also check that the player has no weapon equipped, is not
 * driving and is not flying. If airport staff are present, the player is only told to ask them.
 * Otherwise the command refuses a plane the player already owns and matches catalog entries by
 * exact name. It then charges the cost, equips the new plane with Volando set and Hangar holding
 * its name, applies its effect, announces the purchase and pushes statistics. Unlike the car
 * purchase, there is no for-sale check and no inventory item.
 */
using System.Linq;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Roleplay = Plus.HabboHotel.Roleplay;

    class ComprarAvionComando : IChatCommand
    {
        public string PermissionRequired => "comando_ventas_comprar_avion";

        public string Parameters => "%avion%";

        public string Description => "Comprar un avion.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetHabbo().CurrentRoomId != Roleplay.Juego.SalaAeropuerto)
            { Session.SendWhisper("Dirigete al aeropuerto para la entrega de tu avion.", 1); return; }

            // Params[0] is the command word, so exactly one plane name is expected.
            if (Params.Length != 2)
            { Session.SendWhisper("Uso del comando - :compraravion %avion%", 1); return; }

            if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
            { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_avion"))
            { Session.GetRoleplay().MultiplesColisiones.Add("comprar_avion", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["comprar_avion"] > 0)
            { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_avion"] + "/30]", 1); return; }

            // Params.Length is 2 at this point, so Params[1] is always used, and only an empty
            // argument gets the not-found whisper.
            string AvionNombre = (Params.Length >= 1) ? Params[1] : "";

            if (string.IsNullOrEmpty(AvionNombre))
            { Session.SendWhisper("No se encontro el avion.", 1); return; }

            // The weapon, driving and flying checks each return early, so none of them starts the
            // cooldown.
            if (Session.GetRoleplay().ArmaEquipada != null)
            { Session.SendWhisper("Para comprar un avion no debes estar usando un arma, retirala por favor.", 1); return; }

            if (Session.GetRoleplay().Conduciendo || Session.GetRoleplay().AutoEquipado != null)
            { Session.SendWhisper("Para comprar un avion no debes estar conduciendo, estacionate por favor.", 1); return; }

            if (Session.GetRoleplay().Volando || Session.GetRoleplay().AvionEquipado != null)
            { Session.SendWhisper("Por favor aterriza antes de realizar una compra.", 0); return; }

            // With staff present nothing is sold, yet the points and cooldown at the end still
            // apply.
            if (Roleplay.Juego.EmpAeropuerto.Count >= 1)
            {
                Session.SendWhisper("Hay empleados en el aeropuerto, pidele a alguno que te venda el avion", 1);

                Roleplay.Juego.Chat(Session, "¡Hey chic@s, quiero comprar un avion!", 2);
            }
            else
            {
                // An exact, case-sensitive name match against the owned planes stops the purchase
                // with a chat line and no cooldown.
                foreach (Roleplay.RolAviones Avion in Session.GetRoleplay().ObAviones)
                {
                    if (Avion.Avion == AvionNombre)
                    {
                        Roleplay.Juego.Chat(Session, "*intento comprar un avion que ya había comprado anteriormente*", 6);

                        return;
                    }
                }

                int AvionReg = 0;

                // The Where clause and the inner test use the same condition. AvionReg counts the
                // matches so that an unknown model can be reported after the loop.
                foreach (Roleplay.Aviones.EstructuraAvion Avion in PlusEnvironment.GetGame().ObAvionesAdministrador().Aviones.Values.Where(x => x.Avion == AvionNombre))
                {
                    if (Avion.Avion == AvionNombre)
                    {
                        AvionReg++;

                        if (Session.GetHabbo().Credits >= Avion.Costo)
                        {
                            // The plane is added before credits are deducted. The following loop
                            // locates the owned entry by name to equip it.
                            Session.GetRoleplay().AgregarAvion(Avion);

                            Session.GetHabbo().Credits -= Avion.Costo;

                            Session.GetRoleplay().ActualizarCreditos();

                            foreach (Roleplay.RolAviones Aviones in Session.GetRoleplay().ObAviones)
                            {
                                if (Aviones.Avion == Avion.Avion)
                                {
                                    Session.GetRoleplay().AvionEquipado = Aviones;

                                    // Hangar receives the plane's name, whereas the car purchase
                                    // stores a numeric id in Garage.
                                    Session.GetRoleplay().Hangar = Aviones.Avion;

                                    Session.GetRoleplay().Volando = true;

                                    Session.GetRoleplay().GetRoomUser.ApplyEffect(Session.GetRoleplay().AvionEquipado.Efecto);
                                }
                            }

                            Roleplay.Juego.Chat(Session, "*firma los papeles y recibe su nuevo avion " + Avion.Avion + "*", 6);

                            if (Session.GetRoleplay().SocketsBarras)
                                Sockets.WebSockets.EnviarEventoID("estadisticas:" + Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);

                            PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                        }
                        else
                            Session.SendWhisper("No tienes el dinero suficiente para la compra de este avion.", 1);
                    }
                }
                // Zero means no catalog entry carried the requested name.
                if (AvionReg == 0)
                    Roleplay.Juego.Chat(Session, "*intento comprar un avion pero el modelo espesificado no existe*", 3);
            }

            Session.GetHabbo().GetStats().AchievementPoints += 15;

            // The counter is set to 30, the denominator shown by the cooldown whisper.
            Session.GetRoleplay().MultiplesColisiones["comprar_avion"] = 30;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
