/*
 * Lets a staff member or on-shift blacksmith paint another player's equipped weapon with a colour
 * or design from the upgrade catalogue, and charges the target. Execute runs a chain of guards
 * first: permission, exact argument count, target found, not self, adjacent, in the blacksmith
 * room, and cooldown. It then scans the "Arma" entries of ObMejorasAdministrador for one whose
 * code matches the colour argument and whose base matches the weapon. A match with a non-zero
 * Efecto is applied and paid for, and the weapon is unequipped and re-equipped. Two counters
 * decide which failure message follows.
 */
using System.Linq;
using Plus.HabboHotel.Roleplay.Mejoras;
using Plus.HabboHotel.Roleplay;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ColorArmaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_armeria_color_arma"; }
        }

        public string Parameters
        {
            get { return "%usuario% %arma% %color%"; }
        }

        public string Description
        {
            get { return "Pintar arma."; }
        }

        public void Execute(HabboHotel.GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Players with neither the company-commands right nor an Empresa leave silently, with
            // no whisper at all.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
                return;

            // The right alone is enough. Without it, the blacksmith job permission and being on
            // shift are both needed, because && binds tighter than || and so the shift check
            // belongs only to the job branch.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "herreria") && Session.GetRoleplay().Trabajando)
            {
                // The arguments are read from Params[1] to Params[3], so exactly four entries are
                // required. Any other count only whispers the usage.
                if (Params.Length != 4)
                {
                    Session.SendWhisper(":colorarma %usuario% %arma% %color%");
                    return;
                }

                string Usuario = Params.Length >= 1 ? Params[1] : "";
                string Arma = Params.Length >= 2 ? Params[2] : "";
                string Color = Params.Length >= 3 ? Params[3] : "";

                // CArmas becomes 1 once the weapon name matches the target's equipped weapon.
                // CMejoras counts catalogue entries that fit that weapon and colour.
                int CArmas = 0;
                int CMejoras = 0;

                // The target is looked up by username across the whole server. The room user
                // lookups below are only used for the distance check.
                GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);
                RoomUser usuarioactual = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                RoomUser TargetUser = (TargetClient != null && TargetClient.GetHabbo() != null) ? Room.GetRoomUserManager().GetRoomUserByHabbo(TargetClient.GetHabbo().Id) : null;

                if (TargetClient == null || TargetClient.GetHabbo() == null)
                    Session.SendWhisper("El usuario no fue encontrado.");
                else
                {
                    // Names are compared exactly, so a player cannot paint their own weapon.
                    if (TargetClient.GetHabbo().Username == Session.GetHabbo().Username)
                        Session.SendWhisper("No puedes mejorar tu mismo tu arma.");
                    else
                    {
                        if (!Session.GetRoleplay().DistanciaUsuario(usuarioactual, TargetUser, 1))
                            Session.SendWhisper("Necesitas estar junto al usuario para mejorar su arma.");
                        else
                        {
                            if (Session.GetRoleplay().ArmaEquipada != null)
                                Session.SendWhisper("" + TargetClient.GetHabbo().Username + " debe retirar su arma para realizar una mejora.");
                            else
                            {
                                // The target must be standing in the room Juego.SalaHerreria,
                                // whatever room the employee is in.
                                if (TargetClient.GetHabbo().CurrentRoomId != Juego.SalaHerreria)
                                    Session.SendWhisper("El usuario no se encuentra en la sala.");
                                else
                                {
                                    if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mejorar_arma"))
                                    {
                                        Session.GetRoleplay().MultiplesColisiones.Add("mejorar_arma", 0);
                                    }
                                    // A non-zero "mejorar_arma" counter blocks the command and
                                    // whispers the remaining count out of 15.
                                    if (Session.GetRoleplay().MultiplesColisiones["mejorar_arma"] > 0)
                                        Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mejorar_arma"] + "/15]");
                                    else
                                    {                                                                          
                                        // The named weapon must be the one the target has
                                        // equipped.
                                        if (TargetClient.GetRoleplay().ArmaEquipada != null && TargetClient.GetRoleplay().ArmaEquipada.Arma == Arma)
                                        {
                                            CArmas++;
                                            // Only catalogue entries in category "Arma" are
                                            // scanned. Each one whose CodigoMejora equals the
                                            // colour argument and whose BaseMejora equals the
                                            // weapon name counts in CMejoras, even when a later
                                            // check refuses it.
                                            foreach (EstructuraMejora i in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Arma"))
                                            {
                                               
                                                if (i.CodigoMejora == Color && i.BaseMejora == Arma)
                                                {                                
                                                    CMejoras++;
                                                    // Both balances must cover their costs: Credits
                                                    // against CostoCreditos and GOTWPoints against
                                                    // CostoRoles. Example: with costs 500 and 2, a
                                                    // target holding 600 credits but 1 role point is
                                                    // refused.
                                                    if (TargetClient.GetHabbo().Credits < i.CostoCreditos || TargetClient.GetHabbo().GOTWPoints < i.CostoRoles)
                                                    {
                                                        Juego.Chat(Session, "*intento mejorar el " + Arma + " de " + TargetClient.GetHabbo().Username + " pero no tiene suficiente dinero*", 3);
                                                        TargetClient.SendWhisper("Necesitas $" + i.CostoCreditos + " billetes y " + i.CostoRoles + " roles para adquirir esta mejora.");
                                                    }
                                                    else
                                                    {
                                                        // Applying the design the weapon already carries is
                                                        // refused, so the target is not charged again for
                                                        // it.
                                                        if (i.CodigoMejora == TargetClient.GetRoleplay().ArmaEquipada.Mejora)
                                                        {
                                                            Juego.Chat(Session, "*intento mejorar el " + Arma + " de " + TargetClient.GetHabbo().Username + " pero ya tiene esa mejora*", 3);
                                                            TargetClient.SendWhisper("Tu arma ya tiene la mejora " + i.NombreMejora);
                                                        }
                                                        else
                                                        {
                                                            // Entries with Efecto 0 are refused here, with a
                                                            // whisper that the code belongs to an upgrade rather
                                                            // than a colour or design.
                                                            if(i.Efecto == 0)
                                                            {
                                                                Session.SendWhisper("El código ingresado peretenece a una mejora, no a un color o diseño.", 0);
                                                            }
                                                            else
                                                            {
                                                                // The employee earns 10 experience through
                                                                // NivelesRol.darExperiencia. HacerMejora is then
                                                                // called on the target with the chosen entry.
                                                                NivelesRol.darExperiencia(Session, 10);
                                                                TargetClient.GetRoleplay().HacerMejora(i);
                                                                Juego.Chat(Session, "*realizo una mejora a la " + TargetClient.GetRoleplay().ArmaEquipada.Arma + " de " + TargetClient.GetHabbo().Username + "*", 6);
                                                                // Mejora is always overwritten. Efecto and Imagen
                                                                // are only replaced when the entry supplies a
                                                                // positive effect or a non-empty image, otherwise
                                                                // the weapon keeps its previous values.
                                                                TargetClient.GetRoleplay().ArmaEquipada.Mejora = i.CodigoMejora;

                                                                if (i.Efecto > 0)
                                                                    TargetClient.GetRoleplay().ArmaEquipada.Efecto = i.Efecto;

                                                                if (i.Imagen != "")
                                                                    TargetClient.GetRoleplay().ArmaEquipada.Imagen = i.Imagen;

                                                                // Each cost is deducted only when positive. Credits
                                                                // are pushed through ActualizarCreditos. Roles are
                                                                // reported with the new total and the change as a
                                                                // negative amount: spending 3 from 10 sends 7 and
                                                                // -3.
                                                                if (i.CostoCreditos > 0)
                                                                {
                                                                    TargetClient.GetHabbo().Credits -= i.CostoCreditos;
                                                                    TargetClient.GetRoleplay().ActualizarCreditos();
                                                                }

                                                                if (i.CostoRoles > 0)
                                                                {
                                                                    TargetClient.GetHabbo().GOTWPoints -= i.CostoRoles;
                                                                    TargetClient.SendPacket(new HabboActivityPointNotificationComposer(TargetClient.GetHabbo().GOTWPoints, 0 - i.CostoRoles, 103));
                                                                }
				
                                                                // Thread.Sleep blocks the thread running this
                                                                // command for half a second. It runs twice here,
                                                                // once around unequipping and once before
                                                                // re-equipping.
                                                                Thread.Sleep(500);
                                                                // The visible effect is cleared only when the whole
                                                                // condition holds. Otherwise the old effect stays
                                                                // until re-equipping applies a new one.
                                                                TargetClient.GetRoleplay().ArmaEquipada = null;
                                                                if (TargetClient.GetRoleplay().AutoEquipado == null && !TargetClient.GetRoleplay().Conduciendo && TargetClient.GetRoleplay().Patrulla && TargetClient.GetRoleplay().Ambulancia == false)
                                                                    TargetClient.GetHabbo().Effects().ApplyEffect(0);

                                                                Thread.Sleep(500);
                                                                // The weapon comes back, and the achievement points
                                                                // are added, only if nothing equipped a weapon
                                                                // during the pause.
                                                                if (TargetClient.GetRoleplay().ArmaEquipada == null)
                                                                {
                                                                    // Every ObArmas entry whose Arma equals the weapon
                                                                    // name is equipped in turn. With duplicate names the
                                                                    // last one stays equipped, and the chat line and
                                                                    // effect repeat for each.
                                                                    foreach (RolArmas ar in TargetClient.GetRoleplay().ObArmas)
                                                                    {
                                                                        if (ar.Arma == Arma)
                                                                        {
                                                                            TargetClient.GetRoleplay().ArmaEquipada = ar;
                                                                            Juego.Chat(TargetClient, "*equipa su nueva " + i.NombreMejora + "*", 25);
                                                                            TargetClient.GetHabbo().Effects().ApplyEffect(ar.Efecto);
                                                                        }
                                                                    }
                                                                    //achievements
                                                                    Session.GetHabbo().GetStats().AchievementPoints += 5;
                                                                    // The employee gets 5 achievement points and the
                                                                    // target gets 3.
                                                                    TargetClient.GetHabbo().GetStats().AchievementPoints += 3;                                                                
                                                                }
                                                            }                                                                                                                        
                                                        }                                                    
                                                    }
                                                }
                                            }
                                        }
                                        // This check runs whether or not the upgrade applied.
                                        // CArmas 0 means the target had no weapon equipped, or a
                                        // different one. CMejoras 0 with CArmas 1 means no
                                        // catalogue entry paired that colour with that weapon.
                                        // Refusals inside the loop leave both counters non-zero
                                        // and add no message here.
                                        if (CArmas == 0)
                                        {
                                            Juego.Chat(Session, "*intento realizar una mejora al arma de " + TargetClient.GetHabbo().Username + " pero no se encontro dicha arma*", 3);
                                            Session.SendWhisper("El arma '" + Arma + "' no fue encontrada.");
                                        }
                                        else
                                        {                        
                                            if (CMejoras == 0)
                                            {
                                                Juego.Chat(Session, "*intento realizar una mejora a una arma de " + TargetClient.GetHabbo().Username + " pero no se encontraron mejoras*", 3);
                                                Session.SendWhisper("El arma '" + Arma + "' no tiene mejoras.");
                                            }
                                        }
        
                                        // The 15 cooldown is set on every path past the cooldown
                                        // check, failures included. A mistyped colour therefore
                                        // also locks the command while the counter stays above
                                        // zero.
                                        Session.GetRoleplay().MultiplesColisiones["mejorar_arma"] = 15;
                                        Session.GetRoleplay().CheckingMultiCooldown = true;

                                    }
                                }
                            }                            
                        }
                    }
                }
            }
        }
    }
}
