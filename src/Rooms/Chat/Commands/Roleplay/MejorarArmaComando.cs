/*
 * Implements the weapon-upgrade chat command. A smithy worker on duty, or a holder of
 * comandos_empresas, applies a catalogue upgrade to the weapon another player has equipped while
 * that player stands beside them in Juego.SalaHerreria. Execute checks the caller, the three
 * arguments and both players, then searches the upgrade catalogue for "Arma" entries whose code
 * and base weapon match. The target is checked for enough credits and roles points. A matching
 * upgrade is applied to the equipped weapon together with its "key:value" extras, and the target
 * pays for it. The weapon is then unequipped and re-equipped from ObArmas. A cooldown of 15 under
 * "mejorar_arma" starts whenever the search runs.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mejoras;
using System;
using System.Linq;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Class MejorarArmaComando.
    /// </summary>
    class MejorarArmaComando : IChatCommand
    {
        /// <summary>
        /// Gets the permission required.
        /// </summary>
        /// <value>The permission required.</value>
        public string PermissionRequired
        {
            get { return "comando_armeria_mejorar_arma"; }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public string Parameters
        {
            get { return "%usuario% %arma% %mejora%"; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "Mejorar arma."; }
        }

        /// <summary>
        /// Executes the specified session.
        /// </summary>
        /// <param name="Session">The session.</param>
        /// <param name="Room">The room.</param>
        /// <param name="Params">The parameters.</param>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "herreria") && Session.GetRoleplay().Trabajando)
            {
                // Four entries are required: the command word, the target's username, the weapon
                // name and the upgrade code.
                if (Params.Length != 4)
                {
                    Session.SendWhisper(":colorarma %usuario% %arma% %mejora%", 1);
                    return;
                }
                string username = ((Params.Length >= 1) ? Params[1] : "");
                string arma = ((Params.Length >= 2) ? Params[2] : "");
                string mejora = ((Params.Length >= 3) ? Params[3] : "");
                // ArmaExiste and MejoraExiste count matches during the search. When nothing
                // matches they stay at 0, and the messages at the end use them to pick the reason.
                int ArmaExiste = 0;
                int MejoraExiste = 0;

                GameClient User = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(username);

                RoomUser UserEnSala = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                // The target's room user is looked up only when the client and its Habbo exist.
                // The chain below tests for a missing target before any distance is measured.
                RoomUser UserQueGetMejora = (User == null || User.GetHabbo() == null) ? null : Room.GetRoomUserManager().GetRoomUserByHabbo(User.GetHabbo().Id);

                if (User == null || User.GetHabbo() == null)
                {
                    Session.SendWhisper("El usuario no fue encontrado.", 1);
                }
                else if (User.GetHabbo().Username == Session.GetHabbo().Username)
                {
                    Session.SendWhisper("No puedes mejorar tu mismo tu arma.", 1);
                }
                else if (!Session.GetRoleplay().DistanciaUsuario(UserEnSala, UserQueGetMejora, 1))
                {
                    // DistanciaUsuario is called with a range of 1 between the caller's and the
                    // target's room users.
                    Session.SendWhisper("Necesitas estar junto al usuario para mejorar su arma.", 1);
                }
                else if (Session.GetRoleplay().ArmaEquipada != null)
                {
                    // The upgrader must not have a weapon equipped.
                    Session.SendWhisper("Denes retirar tu arma para realizar una mejora a alguien.", 1);
                }
                else if (User.GetHabbo().CurrentRoomId != Juego.SalaHerreria)
                {
                    // The target must be in Juego.SalaHerreria.
                    Session.SendWhisper("El usuario no se encuentra en la sala.", 1);
                }
                else
                {
                    // The "mejorar_arma" entry is seeded with 0 on first use. A positive value
                    // blocks the command and is shown against 15.
                    if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mejorar_arma"))
                    {
                        Session.GetRoleplay().MultiplesColisiones.Add("mejorar_arma", 0);
                    }
                    if (Session.GetRoleplay().MultiplesColisiones["mejorar_arma"] > 0)
                    {
                        Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mejorar_arma"] + "/15]", 1);
                        return;
                    }
                    else
                    {
                        // The named weapon must be the target's equipped weapon, compared by exact
                        // Arma string. Any other weapon leaves ArmaExiste at 0.
                        if (User.GetRoleplay().ArmaEquipada != null && User.GetRoleplay().ArmaEquipada.Arma == arma)
                        {
                            ArmaExiste++;
                            // Only catalogue entries in category "Arma" are scanned, and an entry
                            // is used only when both its CodigoMejora and its BaseMejora match the
                            // arguments.
                            foreach (EstructuraMejora emj in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Arma"))
                            {
                                if (emj.CodigoMejora == mejora && emj.BaseMejora == arma)
                                {
                                    MejoraExiste++;
                                    // The target pays, not the caller, and both currencies must
                                    // cover the cost. For example, CostoCreditos 500 against 300
                                    // credits is refused even when the roles cost is met.
                                    if (User.GetHabbo().Credits < emj.CostoCreditos || User.GetHabbo().GOTWPoints < emj.CostoRoles)
                                    {
                                        Juego.Chat(Session, "*intento mejorar el " + arma + " de " + User.GetHabbo().Username + " pero no tiene suficiente dinero*", 3);
                                        User.SendWhisper("Necesitas $" + emj.CostoCreditos + " billetes y " + emj.CostoRoles + " roles para adquirir esta mejora.", 1);
                                    }
                                    else if (emj.CodigoMejora == User.GetRoleplay().ArmaEquipada.Mejora)
                                    {
                                        // An upgrade whose code equals the weapon's current Mejora
                                        // is not applied again.
                                        Juego.Chat(Session, "*intento mejorar el " + arma + " de " + User.GetHabbo().Username + " pero ya tiene esa mejora*", 3);
                                        User.SendWhisper("Tu arma ya tiene la mejora " + emj.NombreMejora, 1);
                                    }
                                    else if (string.Join("", emj.Extra) == "")
                                    {
                                        // An entry with empty Extra text is treated as a colour or
                                        // design entry, which this command refuses.
                                        Session.SendWhisper("El código ingresado peretenece a un color o diseño, no a una mejora.");
                                    }
                                    else
                                    {
                                        NivelesRol.darExperiencia(Session, 10);

                                        // HacerMejora receives the catalogue entry first; the
                                        // fields below are then written directly onto the equipped
                                        // weapon.
                                        User.GetRoleplay().HacerMejora(emj);

                                        Juego.Chat(Session, "*realizo una mejora a la " + User.GetRoleplay().ArmaEquipada.Arma + " de " + User.GetHabbo().Username + "*", 6);

                                        User.GetRoleplay().ArmaEquipada.Mejora = emj.CodigoMejora;

                                        // Efecto and Imagen are overwritten only when the entry
                                        // supplies them; 0 or an empty string keeps the current
                                        // value.
                                        if (emj.Efecto > 0) User.GetRoleplay().ArmaEquipada.Efecto = emj.Efecto;
                                        if (emj.Imagen != "") User.GetRoleplay().ArmaEquipada.Imagen = emj.Imagen;
                                        foreach (string Extra in emj.Extra)
                                        {
                                            // Each extra is a "key:value" pair whose integer value
                                            // is added to a weapon stat. For example, "balas:5"
                                            // adds 5 to TipoCartucho and "recarga:-2" adds -2 to
                                            // Recarga. Keys outside the two case groups are
                                            // ignored.
                                            string[] ExtraArray = Extra.Split(':');
                                            switch (ExtraArray[0])
                                            {
                                                case "cartucho":
                                                case "balas":
                                                case "municion":
                                                    User.GetRoleplay().ArmaEquipada.TipoCartucho += Convert.ToInt32(ExtraArray[1]);
                                                    if (Convert.ToInt32(ExtraArray[1]) > 0)
                                                    {
                                                        User.SendWhisper("Tu arma ahora tiene la capacidad de " + Convert.ToInt32(ExtraArray[1]) + " bala(s) más.");
                                                    }
                                                    else
                                                    {
                                                        User.SendWhisper("Tu arma ahora tiene la capacidad de " + Convert.ToInt32(ExtraArray[1]) + " bala(s) menos.");
                                                    }
                                                    break;
                                                case "recarga":
                                                case "carga":
                                                case "velocidad":
                                                    User.GetRoleplay().ArmaEquipada.Recarga += Convert.ToInt32(ExtraArray[1]);
                                                    if (Convert.ToInt32(ExtraArray[1]) > 0)
                                                    {
                                                        User.SendWhisper("Tu arma ahora recarga " + Convert.ToInt32(ExtraArray[1]) + " segundo(s) más rapido.");
                                                    }
                                                    else
                                                    {
                                                        User.SendWhisper("Tu arma ahora recarga " + Convert.ToInt32(ExtraArray[1]) + " segundo(s) menos rapido.");
                                                    }
                                                    break;
                                            }
                                        }
                                        // Costs are deducted only after the weapon has been
                                        // changed. The credit change is pushed by
                                        // ActualizarCreditos, and the roles change by an
                                        // activity-point notification carrying the negative
                                        // amount.
                                        if (emj.CostoCreditos > 0)
                                        {
                                            User.GetHabbo().Credits -= emj.CostoCreditos;
                                            User.GetRoleplay().ActualizarCreditos();
                                        }
                                        if (emj.CostoRoles > 0)
                                        {
                                            User.GetHabbo().GOTWPoints -= emj.CostoRoles;
                                            User.SendPacket(new HabboActivityPointNotificationComposer(User.GetHabbo().GOTWPoints, 0 - emj.CostoRoles, 103));
                                        }

                                        // Each Thread.Sleep blocks the thread running the command
                                        // for 500 ms, so the unequip and the re-equip happen about
                                        // a second apart.
                                        Thread.Sleep(500);
                                        User.GetRoleplay().ArmaEquipada = null;

                                        // The visual effect is reset only when no car is equipped,
                                        // the target is not driving, Patrulla is set and the
                                        // target is not in an ambulance.
                                        if (User.GetRoleplay().AutoEquipado == null && !User.GetRoleplay().Conduciendo && User.GetRoleplay().Patrulla && !User.GetRoleplay().Ambulancia) User.GetHabbo().Effects().ApplyEffect(0);

                                        Thread.Sleep(500);

                                        // The re-equip takes the target's ObArmas entry with the
                                        // same name. If several entries match, each one posts the
                                        // chat line and applies its effect, and the last one stays
                                        // equipped.
                                        if (User.GetRoleplay().ArmaEquipada == null)
                                        {
                                            foreach (RolArmas RoleArma in User.GetRoleplay().ObArmas)
                                            {
                                                if (RoleArma.Arma == arma)
                                                {
                                                    User.GetRoleplay().ArmaEquipada = RoleArma;
                                                    Juego.Chat(User, "*equipa su nueva " + emj.NombreMejora + "*", 25);
                                                    User.GetHabbo().Effects().ApplyEffect(RoleArma.Efecto);
                                                }
                                            }
                                            // Both players receive their points after the loop,
                                            // whether or not any ObArmas entry matched.
                                            Session.GetHabbo().GetStats().AchievementPoints += 5;
                                            User.GetHabbo().GetStats().AchievementPoints += 3;
                                        }
                                    }
                                }
                            }
                        }
                        // ArmaExiste 0 means the equipped weapon did not match. MejoraExiste 0
                        // means it matched but no catalogue entry had this code for it.
                        if (ArmaExiste == 0)
                        {
                            Juego.Chat(Session, "*intento realizar una mejora al arma de " + User.GetHabbo().Username + " pero no se encontro dicha arma*", 3);
                            Session.SendWhisper("El arma '" + arma + "' no fue encontrada.", 1);
                        }
                        else if (MejoraExiste == 0)
                        {
                            Juego.Chat(Session, "*intento realizar una mejora a una arma de " + User.GetHabbo().Username + " pero no se encontraron mejoras*", 3);
                            Session.SendWhisper("El arma '" + arma + "' no tiene mejoras.", 1);
                        }

                        // The cooldown is set after every search, including searches that found
                        // nothing or were refused for lack of money.
                        Session.GetRoleplay().MultiplesColisiones["mejorar_arma"] = 15;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                }
            }
        }
    }
}
