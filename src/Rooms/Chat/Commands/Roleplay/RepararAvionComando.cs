/*
 * Lets an airport employee repair another player's grounded plane, charging the owner twice the
 * missing condition in credits. The same permission gate as the upgrade command applies. Here the
 * 15-unit "reparar_avion" cooldown is checked before the target is looked up. The caller must
 * stand next to a target who is not flying, and must be in the airport room. Each plane in the
 * target's ObAviones with the typed name is briefly placed in AvionEquipado so its Estado can be
 * read and raised to 100. AvionEquipado is then cleared again in every outcome.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms.Chat.Commands;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RepararAvionComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_aeropuerto_reparar_avion"; }
        }

        public string Parameters
        {
            get { return "%usuario% %avion%"; }
        }

        public string Description
        {
            get { return "Reparar avion."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if ((!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas")) && Session.GetRoleplay().Empresa == null) return;
            // As in the upgrade command, the company-command right alone suffices; otherwise the
            // airport job permission and Trabajando are both required.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "aeropuerto") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando -:repararavion %usuario% %avion%", 1);
                }
                else
                {
                    // Unlike the upgrade command, a cooldown above zero blocks even before the
                    // target and distance are checked.
                    if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("reparar_avion")) { Session.GetRoleplay().MultiplesColisiones.Add("reparar_avion", 0); }

                    if (Session.GetRoleplay().MultiplesColisiones["reparar_avion"] > 0)
                    {
                        Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["reparar_avion"] + "/15]", 1);
                    }
                    else
                    {
                        // The length check guarantees Params[1] (target username) and Params[2]
                        // (plane name).
                        var targetUser = (Params.Length >= 1) ? Params[1] : "";
                        var vehicle = (Params.Length >= 2) ? Params[2] : "";

                        int autoEncontrado = 0;

                        var userSender = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(targetUser);
                        var roomPlayer = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                        var roomSender = (userSender != null && userSender.GetHabbo() != null) ? Room.GetRoomUserManager().GetRoomUserByHabbo(userSender.GetHabbo().Id) : null;

                        if (userSender == null || userSender.GetHabbo() == null)
                        {
                            Session.SendWhisper("El usuario no fue encontrado.", 1);
                        }
                        else if (userSender.GetHabbo().Username == Session.GetHabbo().Username)
                        {
                            Session.SendWhisper("No puedes reparar tu mismo tu avión.", 1);
                        }
                        else if (!Session.GetRoleplay().DistanciaUsuario(roomPlayer, roomSender, 1))
                        {
                            Session.SendWhisper("Necesitas estar junto al usuario para reparar su avión.", 1);
                        }
                        else if (userSender.GetRoleplay().Volando || userSender.GetRoleplay().AvionEquipado != null)
                        {
                            Session.SendWhisper("El usuario no debe estar volando ningun avion.", 1);
                        }
                        else if (Session.GetHabbo().CurrentRoomId != Juego.SalaAeropuerto)
                        {
                            Session.SendWhisper("Necesitas estar en el aeropuerto.", 1);
                        }
                        else
                        {
                            // The name must match exactly. Each matching plane is handled in turn,
                            // so duplicates are each checked, charged and counted separately.
                            foreach (RolAviones aviones in userSender.GetRoleplay().ObAviones)
                            {
                                if (aviones.Avion == vehicle)
                                {
                                    autoEncontrado++;
                                    userSender.GetRoleplay().AvionEquipado = aviones;

                                    // A plane already at 100 or more is left unchanged and
                                    // unequipped again without any charge.
                                    if (userSender.GetRoleplay().AvionEquipado.Estado >= 100)
                                    {
                                        Session.SendWhisper("El avion de este usuario no necesita reparacion.", 1);
                                        userSender.GetRoleplay().AvionEquipado = null;
                                    }
                                    else
                                    {
                                        // The price is 2 credits per missing point of condition:
                                        // Estado 65 gives porc 35 and cant 70, and a plane at 0
                                        // costs 200.
                                        int porc = 100 - userSender.GetRoleplay().AvionEquipado.Estado;
                                        int cant = porc * 2;

                                        // The target pays, not the caller; with fewer credits than
                                        // cant the condition is left as it was.
                                        if (userSender.GetHabbo().Credits >= cant)
                                        {
                                            userSender.GetRoleplay().AvionEquipado.Estado = 100;

                                            userSender.GetHabbo().Credits -= cant;
                                            userSender.GetRoleplay().ActualizarCreditos();

                                            Juego.Chat(Session, "*repara el " + aviones.Avion + " de " + userSender.GetHabbo().Username + "*", 6);
                                            userSender.SendWhisper(Session.GetHabbo().Username + " reparo tu avion y te cobro " + cant + " billetes.", 1);

                                            // After a paid repair the target is left grounded with
                                            // nothing equipped and must board the plane again to
                                            // fly.
                                            userSender.GetRoleplay().Volando = false;
                                            userSender.GetRoleplay().AvionEquipado = null;
                                            userSender.SendWhisper("Ya puedes volar en tu avion nuevamente.", 1);
                                            NivelesRol.darExperiencia(Session, 10);
                                        }
                                        else
                                        {
                                            Juego.Chat(Session, "*intento reparar el " + aviones.Avion + " de " + userSender.GetHabbo().Username + " pero no tiene suficiente dinero*", 3);
                                            userSender.SendWhisper("Necesitas " + cant + " para reparar tu avion.", 1);
                                            // Clearing AvionEquipado here undoes the temporary
                                            // assignment made for the price check.
                                            userSender.GetRoleplay().AvionEquipado = null;
                                        }
                                    }
                                }
                            }

                            // The not-found notice goes to the target, while the caller only sees
                            // the chat line.
                            if (autoEncontrado == 0)
                            {
                                Juego.Chat(Session, "*intento reparar un avion de " + userSender.GetHabbo().Username + " pero no se encontro dicho avion*", 3);
                                userSender.SendWhisper("Al parecer el avion que solicitaste su reparación no fue encontrado por el mecanico.", 1);
                            }

                            // The cooldown is set after every attempt that reached the plane
                            // search, found or not, paid or not.
                            Session.GetRoleplay().MultiplesColisiones["reparar_avion"] = 15;
                            Session.GetRoleplay().CheckingMultiCooldown = true;
                        }
                    }
                }
            }
        }

    }
}
