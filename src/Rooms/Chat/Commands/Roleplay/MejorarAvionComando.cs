/*
 * Lets an airport employee install a catalogued upgrade on another player's plane. The caller
 * needs the company-command right or to be on shift with the airport job permission. The caller
 * must be in the airport room and adjacent to a target who is flying the named plane in good
 * repair. The upgrade is looked up by code and plane name among the "Avion" upgrades, paid from
 * the target's credits and GOTW points, and copied onto the equipped plane. The target is then
 * dismounted and remounted on the plane with the same name from ObAviones. A 15-unit cooldown
 * under "mejorar_avion" is kept on the caller.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mejoras;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Users;
using System.Linq;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MejorarAvionComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_aeropuerto_mejorar_avion"; }
        }

        public string Parameters
        {
            get { return "%usuario% %avion% %mejora%"; }
        }

        public string Description
        {
            get { return "Mejorar avion."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Players with neither the company-command right nor a company get no reply at all.
            if ((!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas")) && Session.GetRoleplay().Empresa == null) return;
            // && binds tighter than ||, so the right alone is enough, while without it both the
            // airport job permission and Trabajando are required.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "aeropuerto") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 4)
                {
                    Session.SendWhisper("Uso del comando - :mejoraravion %usuario% %avion% %mejora%", 1);
                }
                else
                {
                    // Four entries are guaranteed by the length check, so indexes 1 to 3 are
                    // always present: target username, plane name, upgrade code.
                    var targetUser = (Params.Length >= 1) ? Params[1] : "";
                    var avionM = (Params.Length >= 2) ? Params[2] : "";
                    var mejora = (Params.Length >= 3) ? Params[3] : "";

                    int autoEncontrado = 0;
                    int mejoras = 0;

                    var userSender = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(targetUser);
                    var roomPlayer = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                    // roomSender is looked up only when the target has a Habbo, and comes back
                    // null there when the target is not in this room.
                    var roomSender = (userSender != null && userSender.GetHabbo() != null) ? Room.GetRoomUserManager().GetRoomUserByHabbo(userSender.GetHabbo().Id) : null;

                    if (userSender == null || userSender.GetHabbo() == null)
                    {
                        Session.SendWhisper("El usuario no fue encontrado.", 1);
                    }
                    else if (userSender.GetHabbo().Username == Session.GetHabbo().Username)
                    {
                        Session.SendWhisper("No puedes mejorar tu mismo tu auto.", 1);
                    }
                    else if (Session.GetHabbo().CurrentRoomId != Juego.SalaAeropuerto)
                    {
                        Session.SendWhisper("Necesitas estar en el aeropuerto.", 1);
                    }
                    else if (!Session.GetRoleplay().DistanciaUsuario(roomPlayer, roomSender, 1))
                    {
                        Session.SendWhisper("Necesitas estar junto al usuario para mejorar su avion.", 1);
                    }
                    else if (!userSender.GetRoleplay().Volando || userSender.GetRoleplay().AvionEquipado == null)
                    {
                        Session.SendWhisper(userSender.GetHabbo().Username + " debe estar en de su avion para realizar una mejora.", 1);
                    }
                    else
                    {
                        // The cooldown is only checked once all target checks have passed, so
                        // failed lookups never consume it.
                        if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mejorar_avion")) { Session.GetRoleplay().MultiplesColisiones.Add("mejorar_avion", 0); }

                        if (Session.GetRoleplay().MultiplesColisiones["mejorar_avion"] > 0)
                        {
                            Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mejorar_avion"] + "/15]", 1);
                        }
                        else
                        {
                            // Only the currently equipped plane is compared, so autoEncontrado
                            // ends up as 0 or 1; a plane the target owns but is not flying counts
                            // as not found.
                            if (userSender.GetRoleplay().AvionEquipado.Avion == avionM)
                            {
                                autoEncontrado++;

                                // An Estado of 0 blocks upgrades until the plane is repaired.
                                if (userSender.GetRoleplay().AvionEquipado.Estado == 0)
                                {
                                    Session.SendWhisper("El avion de este usuario necesita reparacion.", 1);
                                }
                                else
                                {
                                    // An upgrade applies only when both its code and its
                                    // BaseMejora match the typed plane name, so a code meant for
                                    // another model counts as no upgrade and leaves mejoras at 0.
                                    foreach (EstructuraMejora mej in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Avion"))
                                    {
                                        if (mej.CodigoMejora == mejora && mej.BaseMejora == avionM)
                                        {
                                            mejoras++;

                                            // Both currencies must cover their costs. For example,
                                            // a 100-credit, 5-role upgrade fails for a target with
                                            // 200 credits but 3 GOTW points, and nothing is
                                            // charged.
                                            if (userSender.GetHabbo().Credits < mej.CostoCreditos || userSender.GetHabbo().GOTWPoints < mej.CostoRoles)
                                            {

                                                Juego.Chat(Session, "*intento mejorar el " + avionM + " de " + userSender.GetHabbo().Username + " pero no tiene suficiente dinero*", 3);
                                                userSender.SendWhisper("Necesitas $" + mej.CostoCreditos + " billetes y " + mej.CostoRoles + " roles para adquirir esta mejora.", 1);
                                            }
                                            else if (mej.CodigoMejora == userSender.GetRoleplay().AvionEquipado.Mejora)
                                            {
                                                Juego.Chat(Session, "*intento mejorar el " + avionM + " de " + userSender.GetHabbo().Username + " pero ya tiene esa mejora*", 3);
                                                userSender.SendWhisper("Tu avion ya tiene la mejora " + mej.NombreMejora + ".", 1);
                                            }
                                            else
                                            {
                                                // The caller gains 10 experience before the target's
                                                // record is updated through HacerMejora. The
                                                // upgrade's effect, furni, image and code are then
                                                // copied onto the equipped plane.
                                                NivelesRol.darExperiencia(Session, 10);
                                                userSender.GetRoleplay().HacerMejora(mej);

                                                userSender.GetRoleplay().AvionEquipado.Efecto = mej.Efecto;
                                                userSender.GetRoleplay().AvionEquipado.FurniId = mej.Furni;
                                                userSender.GetRoleplay().AvionEquipado.Imagen = mej.Imagen;
                                                userSender.GetRoleplay().AvionEquipado.Mejora = mej.CodigoMejora;

                                                // Each currency is only deducted and refreshed when
                                                // its cost is positive, so free components send no
                                                // update.
                                                if (mej.CostoCreditos > 0)
                                                {
                                                    userSender.GetHabbo().Credits -= mej.CostoCreditos;
                                                    userSender.GetRoleplay().ActualizarCreditos();
                                                }
                                                if (mej.CostoRoles > 0)
                                                {
                                                    userSender.GetHabbo().GOTWPoints -= mej.CostoRoles;
                                                    // The notification carries the new GOTW total and a
                                                    // negative delta equal to the cost.
                                                    userSender.SendPacket(new HabboActivityPointNotificationComposer(userSender.GetHabbo().GOTWPoints, 0 - mej.CostoRoles, 103));
                                                }
                                                Juego.Chat(Session, "*realizo una mejora al avion de " + userSender.GetHabbo().Username + "*", 6);

                                                // Thread.Sleep blocks the command's thread for half
                                                // a second before the dismount and again before the
                                                // remount.
                                                Thread.Sleep(500);
                                                userSender.GetRoleplay().AvionEquipado = null;
                                                userSender.GetRoleplay().Volando = false;

                                                userSender.GetHabbo().Effects().ApplyEffect(0);

                                                Thread.Sleep(500);

                                                // The remount searches ObAviones by the typed plane
                                                // name. Each match becomes AvionEquipado with
                                                // Volando set and its Efecto applied, so with
                                                // duplicate names the last one ends up equipped.
                                                foreach (RolAviones aviones in userSender.GetRoleplay().ObAviones)
                                                {
                                                    if (aviones.Avion == avionM)
                                                    {
                                                        userSender.GetRoleplay().AvionEquipado = aviones;
                                                        userSender.GetRoleplay().Volando = true;

                                                        Juego.Chat(userSender, "*se sube a su " + mej.NombreMejora + "*", 25);
                                                        userSender.GetHabbo().Effects().ApplyEffect(aviones.Efecto);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Not found only means the equipped plane's name differed; when it
                            // matched but no catalogue entry fit, the second message is sent
                            // instead.
                            if (autoEncontrado == 0)
                            {
                                Juego.Chat(Session, "*intento realizar una mejora a un avion de " + userSender.GetHabbo().Username + " pero no se encontro dicho avion*", 3);
                                Session.SendWhisper("El avion '" + avionM + "' no fue econtrado.", 1);
                            }
                            else if (mejoras == 0)
                            {
                                Juego.Chat(Session, "*intento realizar una mejora a un avion de " + userSender.GetHabbo().Username + " pero no se encontraron mejoras para este modelo*", 3);
                                Session.SendWhisper("El avion '" + avionM + "' no tiene mejoras.", 1);
                            }

                            // The cooldown is set whenever this branch is reached, whether the
                            // upgrade succeeded, was refused for money or duplication, or found
                            // nothing.
                            Session.GetRoleplay().MultiplesColisiones["mejorar_avion"] = 15;
                            Session.GetRoleplay().CheckingMultiCooldown = true;
                        }
                    }
                }
            }
        }

    }
}
